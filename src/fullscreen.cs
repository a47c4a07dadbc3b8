/*
 * Toggles between fullscreen at the monitor's current resolution and a window at the size captured
 * in Awake. It can also quit the application on request.
 */
using UnityEngine;

public class fullscreen : MonoBehaviour
{
    int defWidth;
    int defHeight;
    // Use this for initialization
    void Awake()
    {
        defWidth = Screen.width;
        defHeight = Screen.height;
    }

    public void ChangeFullScreen()
    {
        if (!Screen.fullScreen)
        {
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
        else
        {
            Screen.SetResolution(defWidth, defHeight, false);
        }
    }

    public void exit()
    {
        Application.Quit ();
    }
}
