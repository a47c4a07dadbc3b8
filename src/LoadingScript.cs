/*
 * Loads the Combat scene asynchronously and draws ProgressBar from the screen centre at 100 pixels
 * per whole tenth of progress. Progress 0.45 gives i = 4 and a width of 400.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class LoadingScript : MonoBehaviour {

    private AsyncOperation async;
    public Texture2D ProgressBar;
    private int i;
    void Start()
    {
        StartCoroutine(LoadLevel("Combat"));
    }
    IEnumerator LoadLevel(string Level)
    {
        async = SceneManager.LoadSceneAsync(Level);
        yield return async;
    }
	void OnGUI ()
    {
        if (async != null)
        {
            i = (int)(async.progress * 10);
            GUI.DrawTexture(new Rect(Screen.width / 2, Screen.height / 2, 100 * i, 1000), ProgressBar);
        }


    }
}
