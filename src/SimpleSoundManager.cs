/*
 * Plays short sound effects through one AudioSource at 0.4 volume, picking the clip whose index
 * equals the SeIds value, and plays nothing while Commons.isEnableClickSound is off.
 */
using UnityEngine;

public class SimpleSoundManager : SingletonMonoBehaviour<SimpleSoundManager>
{
    public enum SeIds { Subject, Object, Verb, ButtonClick, VerbSlide };

    /// <summary>
    /// The clip order must follow SeIds, from Subject = 0 to VerbSlide = 4.
    /// </summary>
    [SerializeField, Header("オーディオクリップ")] private AudioClip[] audioClips;
    [SerializeField, Header("ソース")] private AudioSource audioSource;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void SePlay(SeIds seId)
    {
        if (Commons.isEnableClickSound)
        {
            audioSource.PlayOneShot(audioClips[(int)seId], 0.4f);
        }
    }

    public void ButtonClickSePlay()
    {
        if (Commons.isEnableClickSound)
        {
            SePlay(SeIds.ButtonClick);
        }
    }
}
