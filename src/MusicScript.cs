using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Persists across scenes. mute is 1 for on and 0 for off, and it is used directly as the volume.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MusicScript : MonoBehaviour
{
    private AudioSource music;
    private static MusicScript instance;
    private static float mute = 1;



    void Awake()
    {
        music = GetComponent<AudioSource>();
        instance = this;
        DontDestroyOnLoad(this);
        // Music starts 2 s after Awake.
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
        mute = (mute == 0) ? 1 : 0;
        music.volume = mute;
        AlphaChange(SoundBtnScript.getInstance());
    }
   /// <summary>
   /// The button turns half-transparent while muted.
   /// </summary>
   public  static void AlphaChange(Image img)
    {
        Color tempColor = img.color;
        tempColor.a = (mute == 1) ? 1f : 0.5f;
        img.color = tempColor;

    }
}
