/*
 * Drives the menu panels: scenes[0] is home, scenes[1] is the character choice and scenes[2] is
 * shown while loading; the ranking and instruction pages are separate. Each button plays an exit
 * animation on anims[0] or anims[1], and a coroutine swaps the panels after a short delay.
 * Choosing a side stores it in PlayerPrefs "Player" and enables LoadingScript. actualScene
 * remembers which panel activateScene restores when RankingScript.exitBtn calls it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Facebook.Unity;
using LitJson;
using UnityEngine.Networking;

public class MenuScript : MonoBehaviour {

    public Image[] hideOnRanking;
    public GameObject rankingPage;
    public GameObject instructionPage;
    public GameObject[] scenes;
    public Animator[] anims;
    private LoadingScript loading;
    /// <summary>
    /// Index into scenes of the current panel: 1 after corAnim, 2 after corChoix, and 0 by default.
    /// </summary>
    private int actualScene;

    private WWW data_form;
    private string resultat_ = string.Empty;
    private bool autorise_ = true;
    public string urlPhp = "http://www.scores-host.example/getinfo.php";
    public static string[] dataR;

    void Awake ()
    {
        loading = GetComponent<LoadingScript>();


    }
	
    public void Chadleya()
    {
        // Side 0 here and side 1 in Monjeya are the values that GameManager and AfterManager read
        // back from "Player".
        ChoosePlayer(0);
    }
    public void Monjeya()
    {
        ChoosePlayer(1);
    }
    void ChoosePlayer(int p)
    {
        anims[1].CrossFade("choixExit", 0.0f);

        StartCoroutine (corChoix(p)); 
    }
    public IEnumerator corChoix(int a) // coroutine en cours
    {
        // The half-second delay gives the choixExit animation time to play before the panels
        // switch.
        yield return new WaitForSeconds(0.5f); 
        // Restores the default cursor, which MouseScript may have replaced on hover.
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        PlayerPrefs.SetInt("Player", a);
        // Enabling LoadingScript lets its Start run, which begins loading Combat.
        loading.enabled = true;
        scenes[1].SetActive(false);
        scenes[2].SetActive(true);
        actualScene = 2;
    }
    IEnumerator PostData()
    {
        yield return data_form;

        if (data_form.error == null)
        {
            Debug.Log("ok  "+data_form.text);

            if (data_form.text == "error")
            {
                resultat_ = "ko";
                Debug.Log("ko  " +data_form.error);
                autorise_ = true;

            }
            else
            {
                resultat_ = "ok";
                dataR = data_form.text.Split(","[0]); ;
                anims[0].CrossFade("homeExit", 0.0f);
                StartCoroutine("corAnim");
                autorise_ = true;

            }

        }
        else
        {
            resultat_ = "ko";
            Debug.Log("ko  " +data_form.error);
            autorise_ = true;
        }

    }
    public void FightyBtn()
    {
        if (!autorise_)
            return;

        anims[0].CrossFade("homeExit", 0.0f);
        StartCoroutine("corAnim");
    }
    public IEnumerator corAnim() // coroutine en cours
    {
        yield return new WaitForSeconds(0.3f); // delai de l'attente en seconde
        scenes[0].SetActive(false);
        scenes[1].SetActive(true);
        actualScene = 1;
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }

    public IEnumerator corClass() // coroutine en cours
    {
        yield return new WaitForSeconds(0.4f); // delai de l'attente en seconde
        foreach (var scene in scenes)
        {
            scene.SetActive(false);


        }
        foreach (var image in hideOnRanking)
        {
            image.enabled = false;
        }
        rankingPage.SetActive(true);
    }

    public void Ranking()
    {
        // Only the visible panel, home or choice, gets an exit animation; corClass then hides
        // every panel either way.
        if (scenes[0].activeSelf)
        {
            anims[0].CrossFade("homeExit", 0.0f);

        }
        else if(scenes[1].activeSelf)
        {
            anims[1].CrossFade("choixExit", 0.0f);

        }
        StartCoroutine("corClass");
        // The leaderboard request starts at once, alongside the 0.4-second panel switch.
        RankingScript.instance.getRank();
    }


    public IEnumerator instructionClass() // coroutine en cours
    {
        yield return new WaitForSeconds(0.4f); // delai de l'attente en seconde
        foreach (var scene in scenes)
        {
            scene.SetActive(false);


        }
        foreach (var image in hideOnRanking)
        {
            image.enabled = false;
        }
        instructionPage.SetActive(true);
    }


    public void instruction()
    {

        // Resets the instruction pager to its first page before the page is shown.
        instructionPage.GetComponent<instructionPage>().CurrentPage = 0;
        if (scenes[0].activeSelf)
        {
            anims[0].CrossFade("homeExit", 0.0f);

        }
        else if (scenes[1].activeSelf)
        {
            anims[1].CrossFade("choixExit", 0.0f);

        }

        StartCoroutine("instructionClass");



    }
    public void Reglement()
    {
        Application.OpenURL("http://www.game-rules.example/reglement.pdf");

    }



    public void activateScene()
    {
        print("activateScene");
        StartCoroutine("corMen");
    }

    /// <summary>
    /// The 0.4-second wait matches RankingScript.corCla, so the menu panel returns as the ranking
    /// or inscOj panel is hidden.
    /// </summary>
    public IEnumerator corMen() // coroutine en cours
    {
        yield return new WaitForSeconds(0.4f); // delai de l'attente en seconde
        // Only the panel recorded in actualScene comes back, while homeAnim is played on anims[0]
        // whichever panel that is.
        scenes[actualScene].SetActive(true);
        anims[0].CrossFade("homeAnim", 0.0f);

        foreach (var image in hideOnRanking)
        {
            image.enabled = true;
        }
        print("activateScene " + actualScene);

    }

}
