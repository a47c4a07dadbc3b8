/*
 * Shows a randomly chosen remote picture in a UI Image, then reports which picture was shown and
 * keeps the server's reply as the link that video() opens. Start picks the index, the download
 * coroutine turns the texture into a sprite, and only a successful download starts PostInfo, so
 * urlbanne stays unset until both requests succeed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class banner : MonoBehaviour {

    public string url;
    public string urlpost;
    public Image image;
    public int i;
    private string urlbanne;

    delegate void LoadPictureCallback(Texture texture, Image image);
    public static int levelsLoaded = 0;
    
    void Start () {
        // levelsLoaded is static, so it survives scene loads and is shared by all banners; after
        // two loads the banner stays hidden.
        if (levelsLoaded>1)
            gameObject.SetActive(false);
        if (gameObject.activeSelf)
        {
            // The integer Range excludes its maximum, so i is 1 or 2; with i = 2 the request goes
            // to url + "2.jpg".
            i = UnityEngine.Random.Range(1, 3);

            StartCoroutine(
            LoadPictureEnumerator(url + i + ".jpg", image, callback)
             );
        }
    }

    public void video()
    {
        Application.OpenURL(urlbanne);
    }


    void callback(Texture texture, Image image)
    {
        // Cuts a fixed 1024 by 768 region from the origin, so the downloaded image must be at
        // least that size.
        image.sprite = Sprite.Create((Texture2D)texture, new Rect(0f, 0f, 1024f, 768f), new Vector2());
    }

    // загрузка картинки
    IEnumerator LoadPictureEnumerator(string url, Image image, LoadPictureCallback callback)
    {
        WWW www = new WWW(url);
        yield return www;

        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            callback(www.texture, image);
            Debug.Log(www.texture);

            StartCoroutine(PostInfo());
        }
    }

    IEnumerator PostInfo()
    {
        WWWForm form = new WWWForm();

        form.AddField("id", i.ToString());

        Dictionary<string, string> headers = form.headers;
        byte[] rawData = form.data;

        // Supplying form data makes this a POST carrying id = i.
        WWW www = new WWW(urlpost, rawData, headers);

        yield return www;

        if (www.error != null)
        {
            MonoBehaviour.print("There was an error: " + www.error);
        }
        else
        {
            // The response body becomes the address for video().
            urlbanne = www.text;

            Debug.Log(urlbanne);
        }
    }
    void OnLevelWasLoaded(int level)
    {
        levelsLoaded++;
    }
}
