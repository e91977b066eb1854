/*
 * Publishes itself on Awake and plays a given clip once through audioSource, so button sounds can
 * overlap.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager self;
    /// <summary>
    /// 界面按钮音效
    /// </summary>
    public AudioClip[] uiBtnAudioClip;
    public AudioSource audioSource;

    void Awake()
    {
        self = this;
    }

    public void SetPlayUIBtnSound(AudioClip clip)
    {
        audioSource.PlayOneShot(clip);
    }
}
