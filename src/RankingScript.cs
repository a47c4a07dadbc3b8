/*
 * Leaderboard panel reached through the static instance. MenuScript.Ranking calls getRank, which
 * downloads urlScore, parses the reply into Players and calls Affichage to fill the slots. nextBtn
 * and prevBtn move firstRow by six and redraw. Each redraw starts one picture download per visible
 * row, and loadingSprite shows until callback swaps in the image. exitBtn plays the exit
 * animation, asks MenuScript to restore its panel and hides this panel after 0.4 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Leaderboard shown six rows at a time, from the row at index firstRow. The UI arrays hold the
/// six row slots.
/// </summary>
public class RankingScript : MonoBehaviour {

    public GameObject leftRow, RigthRow;
    public GameObject rankObj, inscOj;
    public Animator rankAnim;
    public string urlScore;
    public Sprite loadingSprite;
    /// <summary>
    /// nbreElement equals Players.Count after each successful load.
    /// </summary>
    int pageNb , firstRow, nbreElement;
    private bool request =false;
    public static RankingScript instance ;
    [SerializeField]
    private Image[] pic = new Image[6];
    [SerializeField]
    private GameObject[] contents = new GameObject[6];
    [SerializeField]
    private Text[] names = new Text[6];
    [SerializeField]
    private Text[] scores = new Text[6];

    List<Sprite> sprites = new List<Sprite>();
    List<PlayerInfo> Players = new List<PlayerInfo>();
    public void Awake()
    {

        // The RankingScript that wakes last becomes the instance that MenuScript.Ranking calls.
        instance = this;
    }
    public void nextBtn()
    {

        // Pages only move forward while rows remain. With 14 rows, firstRow goes 0, 6, 12 and
        // stops.
        if (firstRow + 6 < nbreElement)
            firstRow += 6;
        Affichage();
        
    }
    public void prevBtn()
    {
        // firstRow only changes by six or resets to zero, so this never goes negative: from 12 it
        // goes to 6, then to 0.
        if (firstRow > 0)
            firstRow -=6;
        Affichage();
       
    }
    public void exitBtn(MenuScript menu)
    {
        // Only the active panel, rankObj or inscOj, gets an exit animation, and corCla hides that
        // same panel after the delay.
        if (rankObj.activeSelf)
        {
            rankAnim.CrossFade("classExit", 0.0f);

        }
        else if (inscOj.activeSelf)
        {
            inscOj.GetComponent<Animator>().CrossFade("exitUI", 0.0f);

        }
        menu.activateScene();
        StartCoroutine(corCla()); // coroutine en cours

    }
    public IEnumerator corCla() // coroutine en cours
    {
        yield return new WaitForSeconds(0.4f); // delai de l'attente en seconde
        if (rankObj.activeSelf)
        {
            rankObj.SetActive(false);

        }
        else if (inscOj.activeSelf)
        {
            inscOj.SetActive(false);

        }
    }
    void Start()
    {
    }
    public void getRank()
    {
        StartCoroutine(GetScore());

    }
    IEnumerator GetScore()
    {
        WWW www = new WWW(urlScore);
        yield return www;

        // After a failed request, the old Players list and page stay as they were.
        if (www.error != null)
        {
            print("There was an error: " + www.error);
        }
        else
        {
            // The reply holds rows separated by ';', each with name, id and score separated by
            // ','. Empty pieces, such as one after a trailing ';', are skipped, so
            // "A,7,300;B,9,250;" gives two rows.
            nbreElement = 0;
            Players.Clear();
            foreach (var item in www.text.Split(';'))
            {
                if (item.Length > 0)
                {
                    var info = item.Split(',');
                    PlayerInfo player = new PlayerInfo();
                    player.id = info[1];
                    player.name = info[0];
                    player.score =  info[2];
                    Players.Add(player);
                    nbreElement++;
                }
                // Every new download starts again on the first page.
                firstRow = 0;
            }
            Affichage();
        }
    }

    void preAffichage()
    {
        for (int i = 0; i < 6; i++)
        {
            names[i].enabled = false;
            scores[i].enabled = false;
            pic[i].enabled = false;
            
            
        }
    }
    /// <summary>
    /// An arrow is dimmed to half alpha at either end of the list. Rows shown run from firstRow
    /// to min(firstRow + 6, nbreElement). For example, with 14 rows and firstRow 12, slots 0
    /// and 1 show rows 13 and 14, and slots 2 to 5 stay hidden.
    /// </summary>
    void Affichage()
    {
        leftRow.GetComponent<Image>().canvasRenderer.SetAlpha(1);
        RigthRow.GetComponent<Image>().canvasRenderer.SetAlpha(1);
        if(firstRow <=0)
        {
            leftRow.GetComponent<Image>().canvasRenderer.SetAlpha(0.5f);
        }
        if(firstRow +6 >= nbreElement)
        {
            RigthRow.GetComponent<Image>().canvasRenderer.SetAlpha(0.5f);
        }
        // All six slots are hidden first, so the slots past the last row stay empty.
        preAffichage();
        int j = 0;
        for (int i = firstRow; i < ((firstRow+6 > nbreElement )? nbreElement : firstRow+6);i++, j++)
        {
            names[j].enabled = true;
            names[j].text = (i+1) + "." + Players[i].name;
            scores[j].enabled = true;
            scores[j].text = Players[i].score + " Pts";
            pic[j].enabled = true;
            pic[j].sprite = loadingSprite;
            // The slot's Image travels with its download, so each picture lands in its own slot
            // even when downloads finish out of order.
            StartCoroutine(LoadPictureEnumerator("https://graph.facebook.com/" + Players[i].id + "/picture?type=large", pic[j] , callback));

        }
      
    }
    delegate void LoadPictureCallback(Texture texture,Image image);
    void callback(Texture texture,Image image)
    {
        // Uses the 128×128 region at the texture's bottom-left corner, with the pivot at that
        // corner.
        image.sprite = Sprite.Create((Texture2D)texture, new Rect(0f, 0f,128f, 128f), new Vector2());

    }

    IEnumerator LoadPictureEnumerator(string url, Image image, LoadPictureCallback callback)
    {
        WWW www = new WWW(url);
        yield return www;
        // On a download error the slot keeps loadingSprite.
        if (www.error == null)
            callback(www.texture, image);


    }

}
