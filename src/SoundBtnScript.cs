/*
 * Exposes its Image statically so that MusicScript can dim it. It applies the current music state
 * on Awake and forwards clicks to MusicScript.MusicBtn.
 */
using UnityEngine;

public class SoundBtnScript : MonoBehaviour {


    void Awake()
    {
        DontDestroyOnLoad(this);
        instance = GetComponent<UnityEngine.UI.Image>();
        MusicScript.AlphaChange(instance);
    }
    public void soundHandler()
    {
        MusicScript.getInstance().MusicBtn();

    }
    static UnityEngine.UI.Image instance = null;
    public static UnityEngine.UI.Image getInstance()
    {
        return instance;
    }
 }
