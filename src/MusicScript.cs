/*
 * Plays background music that survives scene loads, starting two seconds after Awake. The on/off
 * state lives in the static volume, so a new instance keeps it. MusicBtn flips the state and dims
 * or restores the sound button through AlphaChange.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Persists across scenes. volume is 1 for on and 0 for off.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MusicScript : MonoBehaviour
{
    private AudioSource music;
    private static MusicScript instance;
    private static float volume = 1;



    void Awake()
    {
        music = GetComponent<AudioSource>();
        instance = this;
        DontDestroyOnLoad(this);
        Invoke("PlayMusic", 2);
    }

    public void PlayMusic()
    {
            music.Play();

    }
    public static MusicScript getInstance()
    {
        return instance;
    }
    public void MusicBtn()
    {
        volume = (volume == 0) ? 1 : 0;
        music.volume = volume;
        AlphaChange(SoundBtnScript.getInstance());
    }
   public  static void AlphaChange(Image img)
    {
        Color tempColor = img.color;
        tempColor.a = (volume == 1) ? 1f : 0.5f;
        img.color = tempColor;

    }
}
