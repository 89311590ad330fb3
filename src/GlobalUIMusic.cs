/*
 * Plays the game's sounds through the object's single AudioSource. Start sets the background clip
 * looping, and each play method passes its clip to playAudio as a one-shot.
 */
using UnityEngine;

/// <summary>
/// The game's sounds, on the Main Camera: background music, and one clip a play...Audio method,
/// played only while IsPlaySound is on.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class GlobalUIMusic : MonoBehaviour
{
    public AudioClip bgMusic;
    public AudioClip btnClickAudio;
    public AudioClip codeClickAudio;
    public AudioClip fivecleanAudio;
    public AudioClip tencleanAudio;
    public AudioClip gameStartAudio;
    public AudioClip getCoinAudio;
    public AudioClip hummerAudio;
    public AudioClip redPackCodeCleanAudio;
    public AudioClip redPackOpenAudio;
    public AudioClip resetCodeAudio;
    public AudioClip scoreOkAudio;

    private AudioSource audioSource;

    private bool isPlaySound = true;
    /// <summary>
    /// The switch only gates one-shot clips; background music keeps playing while it is off.
    /// </summary>
    public bool IsPlaySound { get => isPlaySound; set => isPlaySound = value; }

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    void Start()
    {
        // Music starts in Start, after Awake has fetched the AudioSource.
        playBgMusic();
    }

    //背景音乐
    public void playBgMusic()
    {
        audioSource.clip = bgMusic;
        audioSource.loop = true;
        audioSource.Play();
    }

    public void stopPlayBgMusic()
    {
        // Stop halts the whole source, including the looping background clip.
        audioSource.Stop();
    }

    private void playAudio(AudioClip clip)
    {
        if (isPlaySound)
        {
            // PlayOneShot layers the clip over the background music without replacing the source's
            // looping clip.
            audioSource.PlayOneShot(clip);
        }
    }

    public void playBtnClickAudio() { playAudio(btnClickAudio); }
    public void playCodeClickAudio() { playAudio(codeClickAudio); }
    public void playFivecleanAudio() { playAudio(fivecleanAudio); }
    public void playTencleanAudio() { playAudio(tencleanAudio); }
    public void playGameStartAudio() { playAudio(gameStartAudio); }
    public void playGetCoinAudio() { playAudio(getCoinAudio); }
    public void playHummerAudio() { playAudio(hummerAudio); }
    public void playRedPackCodeCleanAudio() { playAudio(redPackCodeCleanAudio); }
    public void playRedPackOpenAudio() { playAudio(redPackOpenAudio); }
    public void playResetCodeAudio() { playAudio(resetCodeAudio); }
    public void playScoreOkAudio() { playAudio(scoreOkAudio); }
}
