/*
 * Holds the double-quote character as a shared trim set for stripping quotes from JSON values.
 */
using UnityEngine;

public class BasicStuff : MonoBehaviour
{
    public static char[] trim_char_arry = new char[] { '"' };
}
