/*
 * Connects the game to Facebook and to a score web service. Awake initializes the SDK and logs app
 * activation, and every resume repeats that. bntconnect hides the connect button and starts a
 * read-permission login. Its callback fetches the "me" profile with up to three attempts, then
 * starts PostInfo to upload the id and name and calls FightyBtn on the menu that bntconnect
 * stored. bntconnect must therefore run before the login completes, and PostScore needs a
 * successful fetch because it reads profile["id"].
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using System.Security.Cryptography;
using System.Text;
using System.IO;

public class FBHolder : MonoBehaviour
{
    public GameObject buttonconnect;
    /// <summary>
    /// Static handle to the last FBHolder whose Awake ran, so other scripts can reach it across
    /// scenes.
    /// </summary>
    public static FBHolder instance;
    private List<object> friends = null;
    /// <summary>
    /// Filled only by APICallback with the profile fields as strings, and null until then.
    /// </summary>
    private Dictionary<string, string> profile = null;
    string meQueryString = "me";
    int apiTries;
    MenuScript menuSc;

    public string secretKey = "mySecretKey";
    public string addInfoURL = "http://localhost/unity_test/addscore.php?";
    public string addScoreURL = "http://localhost/unity_test/display.php";

    public void Awake()
    {
        Debug.Log("Running on Apple Device.");
        FB.Init(OnInitComplete, OnHideUnity);
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            // If Init has not finished yet, Init is requested again with a callback that logs the
            // activation once the SDK is ready.
            FB.Init(delegate ()
            {
                FB.ActivateApp();
            });
        }
        instance = this;

        // Keeps this object alive through scene loads, so instance and profile survive menu
        // changes.
        DontDestroyOnLoad(this);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
            }
            else
            {
                FB.Init(delegate ()
                {
                    FB.ActivateApp();
                });
            }
        }
    }


    private void CallFBLogin()
    {
        List<string> perms = new List<string>() { "public_profile", "email" };
        FB.LogInWithReadPermissions(perms, OnFBLogin);
    }

    void OnFBLogin(IResult result)
    {
        if (FB.IsLoggedIn)
        {
            OnLoggedIn();
        }
        else
        {
            Debug.Log("erreur connexion");
            // Showing the button again lets the player retry after a cancelled or failed login.
            buttonconnect.SetActive(true);
        }
    }



    public void bntconnect(MenuScript menuScript)
    {

        menuSc = menuScript;
        buttonconnect.SetActive(false);
        CallFBLogin();
    }

    private void OnInitComplete()
    {
        Debug.Log("Success - Check log for details");
        Debug.Log("Success Response: OnInitComplete Called\n");
        string logMessage = string.Format(
            "OnInitCompleteCalled IsLoggedIn='{0}' IsInitialized='{1}'",
            FB.IsLoggedIn,
            FB.IsInitialized);
        Debug.Log(logMessage);
        if (AccessToken.CurrentAccessToken != null)
        {
            Debug.Log(AccessToken.CurrentAccessToken.ToString());
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        Debug.Log("Success - Check log for details");
        Debug.Log("Success Response: OnHideUnity Called " + string.Format("{0}\n", isGameShown));
        Debug.Log("Is game shown: " + isGameShown);
        // The SDK reports false while its own UI covers the game; timeScale 0 freezes time-based
        // updates until it reports true again.
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }

    private void OnLoggedIn()
    {
        apiTries = 0;
        FB.API(meQueryString, HttpMethod.GET, APICallback);
    }

    private void APICallback(IResult result)
    {
        Util.Log("APICallback");
        if (result.Error != null)
        {
            Util.LogError(result.Error);

            // Pre-increment allows three requests in total: the first two errors raise apiTries to
            // 1 and 2 and retry, and the third error reaches 3 and shows the connect button
            // instead.
            if (++apiTries < 3)
                FB.API(meQueryString, HttpMethod.GET, APICallback);
            else
                buttonconnect.SetActive(true);

            return;
        }
        Debug.Log(result.ResultDictionary);
        profile = Util.DeserializeJSONProfile((Dictionary<string, object>)result.ResultDictionary);

        Debug.Log(profile["id"]);
        Debug.Log(profile["name"]);
        // The upload runs as a coroutine, so FightyBtn is called at once without waiting for the
        // server's answer.
        StartCoroutine(PostInfo());
        menuSc.FightyBtn();
    }

    /// <summary>
    /// Must be run with StartCoroutine. The hash is the lowercase MD5 hex of the score's decimal
    /// text followed by secretKey. For example, score 250 hashes "250" plus the key, so a server
    /// holding the same key can recompute it.
    /// </summary>
    public IEnumerator PostScore(int score)
    {
        WWWForm form = new WWWForm();
        form.AddField("id", profile["id"]);
        string hash = Md5Sum(score.ToString() + secretKey).ToLower();

        form.AddField("score", score);
        form.AddField("hash", hash);

        Dictionary<string, string> headers = form.headers;
        byte[] rawData = form.data;
        WWW www = new WWW(addScoreURL, rawData, headers);
        yield return www;
        if (www.error != null)
        {
            print("There was an error: " + www.error);
        }
        else
        {
            Debug.Log(www.text);
        }
    }
    /// <summary>
    /// Encodes input as ASCII and hashes it into 16 bytes. Each byte is written as two uppercase
    /// hex digits, giving a 32-character string that PostScore lowercases.
    /// </summary>
    public string Md5Sum(string input)
    {
        // Use input string to calculate MD5 hash
        MD5 md5 = System.Security.Cryptography.MD5.Create();
        byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
        byte[] hash = md5.ComputeHash(inputBytes);

        // Convert the byte array to hexadecimal string
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            sb.Append(hash[i].ToString("X2"));
        }
        return sb.ToString();
    }

    IEnumerator PostInfo()
    {
        WWWForm form = new WWWForm();
        form.AddField("id", profile["id"]);
        string name = string.Empty;
        profile.TryGetValue("name", out name);
        // The name field is added only when the profile holds a non-empty name.
        if (name.CompareTo(string.Empty) != 0)
        {
            form.AddField("name", profile["name"]);
            Debug.Log("-------->" + profile["name"]);
        }
        Dictionary<string, string> headers = form.headers;
        byte[] rawData = form.data;
        WWW www = new WWW(addInfoURL, rawData, headers);
        yield return www;
        if (www.error != null)
        {
            print("There was an error: " + www.error);
        }
        else
        {
            Debug.Log(www.text);
        }
    }
}
