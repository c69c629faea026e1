/*
 * Plays background music and one-shot sound effects using clips loaded from Resources by name. It
 * uses two AudioSources, reached through the static Instance that Start assigns.
 */
using UnityEngine;
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance; // 代表本类本身，单例模式规定本类只能产生一个
    public AudioSource MusicPlayer;
    public AudioSource SoundPlayer;
    // Start is called before the first frame update
    void Start()
    {
        Instance = this; // 将声音管理类本身引用赋给单例实例
    }
    public void PlayerMusic(string name)
    {
        // A new track loads only when nothing is playing, so calls made during playback are
        // ignored.
        if (MusicPlayer.isPlaying == false)
        {
            AudioClip ac = Resources.Load<AudioClip>(name);
            MusicPlayer.clip = ac;
            MusicPlayer.Play();
        }
    }
    public void StopMusic()
    {
        MusicPlayer.Stop();
    }
    public void PlaySound(string name)
    {
        AudioClip ac = Resources.Load<AudioClip>(name);
        SoundPlayer.PlayOneShot(ac);
    }

}
