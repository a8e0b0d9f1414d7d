/*
 * Plays a one-shot sound effect, chosen by its index in the clip array, through one audio source
 * kept across scenes.
 */
using UnityEngine;

public class Lucky12_SoundManager : MonoBehaviour
{
    public static Lucky12_SoundManager Inst;
    [SerializeField] AudioSource SFX_Source;
    [SerializeField] AudioClip[] SFX_Clips;

    void Awake()
    {
        Inst = this;
        DontDestroyOnLoad(gameObject);
    }

    public void PlaySFX(int i)
    {
        SFX_Source.PlayOneShot(SFX_Clips[i]);
    }
}
