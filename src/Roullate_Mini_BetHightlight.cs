/*
 * A component with no members; it only marks its object.
 */
using UnityEngine;

public class Roullate_Mini_BetHightlight : MonoBehaviour
{
}
