/*
 * Keeps the match state for two fighters: health, scores, gauges and a countdown clock, reached by
 * other scripts through the static Instance. Each damage call lowers health, credits the opponent,
 * redraws the gauge and checks for a knockout. The first knockout freezes both fighters and uses
 * Invoke to schedule the lose pose, the winner's celebration, the stats panel and the load of the
 * AfterGame scene. The final score and the winner are written to PlayerPrefs for later scenes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets._2D;

public class score : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so it must be set before any hit is reported. If several instances exist, the
    /// last one to run Awake wins.
    /// </summary>
    public static score Instance;
    public Text timeGame;

    public int monjeyaHealth = 100;
    public Image jaugeMonjeya;

    public int ChadliaaHealth = 100;
    public Image jaugeChadlia;

    public Text scoreTextMonjeya;
    public Text scoreTextChadlia;
    public Image panel;
    public Text puissanceText;
    public Text resistanceText;
    public Text temptext;

    public GameObject monjeya;
    public GameObject chadlia;

    public AudioClip monjeyaWinSound;
    public AudioClip chadliaWinSound;
    public GameObject KO;
    public AudioClip KOSound;

    public int ScoreMonjeya;
    public int ScoreChadlia;
    public int CoutMonjeya;
    public int CoutChadlia;
    /// <summary>
    /// Counts down from 100, once per second.
    /// </summary>
    int  gameTime;
    bool isGameOver;

    void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start () {
        StartGame();
    }

    void setLoseAnimation()
    {
        // Checks Monjeya first, as gameOver does, so only one fighter gets the lose flag.
        if (monjeyaHealth <= 0)
        {
            monjeya.GetComponent<Animator>().SetBool("lose", true);
        }
        else if (ChadliaaHealth <= 0)
        {
            chadlia.GetComponent<Animator>().SetBool("lose", true);
        }
    }
    /// <summary>
    /// Called after every hit. Health is never clamped; the knockout sequence runs once, for the
    /// first hit that ends the match.
    /// </summary>
    void gameOver()
    {
        if (isGameOver)
            return;
        if (monjeyaHealth <= 0)
        {
            isGameOver = true;
            disable();
            // Stops the timeCount coroutine. The Invoke calls scheduled below are not coroutines,
            // so they still run.
            StopAllCoroutines();
            monjeya.GetComponent<Animator>().SetBool("Ground", true);
            monjeya.GetComponent<Animator>().SetFloat("Speed", 0);
            monjeya.GetComponent<Animator>().SetTrigger("GameOver");

            chadlia.GetComponent<Animator>().SetBool("Ground", true);
            chadlia.GetComponent<Animator>().SetFloat("Speed", 0);
            chadlia.GetComponent<Animator>().SetTrigger("GameOver");

            // Shifts the loser one unit along x, with the sign picked from the way its scale
            // faces.
            monjeya.transform.Translate(monjeya.transform.localScale.x == -1 ? 1 : -1, 0, 0);
            Invoke("setLoseAnimation", 0.5f);

            monjeya.GetComponent<SpriteRenderer>().sortingOrder = 0;

            // Winner is stored as 0 when Monjeya's health ran out and as 1 when Chadlia's did.
            PlayerPrefs.SetInt("Winner", 0);
            GetComponent<AudioSource>().clip = KOSound;
            GetComponent<AudioSource>().Play();
            KO.GetComponent<Image>().enabled = true;
            KO.GetComponent<Animator>().SetTrigger("ko");
            Invoke("rire", 2f);
            Invoke("setStats", 3f);
            Invoke("loadaAfterGame", 7f);
        }
        else if (ChadliaaHealth <= 0)
        {
            isGameOver = true;
            disable();
            StopAllCoroutines();
            chadlia.GetComponent<Animator>().SetBool("Ground", true);
            chadlia.GetComponent<Animator>().SetFloat("Speed", 0);
            chadlia.GetComponent<Animator>().SetTrigger("GameOver");
            monjeya.GetComponent<Animator>().SetBool("Ground", true);
            monjeya.GetComponent<Animator>().SetFloat("Speed", 0);
            monjeya.GetComponent<Animator>().SetTrigger("GameOver");


            chadlia.transform.Translate(chadlia.transform.localScale.x == -1 ? 1 : -1, 0, 0);
            Invoke("setLoseAnimation", 0.5f);

            chadlia.GetComponent<SpriteRenderer>().sortingOrder = 0;
            PlayerPrefs.SetInt("Winner", 1);
            GetComponent<AudioSource>().clip = KOSound;
            GetComponent<AudioSource>().Play();
            KO.GetComponent<Image>().enabled = true;
            KO.GetComponent<Animator>().SetTrigger("ko");
            Invoke("rire", 2f);
            // This branch schedules the stats and the scene load one second later than the Monjeya
            // branch.
            Invoke("setStats", 4f);
            Invoke("loadaAfterGame", 8f);
        }
    }

    void rire()
    {
        // Decides the winner the same way: if Monjeya is out, Chadlia celebrates, and otherwise
        // Monjeya does.
        if (monjeyaHealth <= 0)
        {
            chadlia.GetComponent<Animator>().SetBool("Ground", true);
            chadlia.GetComponent<Animator>().SetBool("win", true);
            GetComponent<AudioSource>().clip = chadliaWinSound;
            GetComponent<AudioSource>().Play();
        }
        else
        {
            monjeya.GetComponent<Animator>().SetBool("Ground", true);
            monjeya.GetComponent<Animator>().SetBool("win", true);
            GetComponent<AudioSource>().clip = monjeyaWinSound;
            GetComponent<AudioSource>().Play();
        }

    }

    void loadaAfterGame()
    {
        SceneManager.LoadScene("AfterGame");
    }

    void disable()
    {
        // AI coroutines and invokes are halted only if the AI component is enabled. Both fighters
        // must carry AiEnemy, Platformer2DUserControl and PlatformerCharacter2D.
        if (monjeya.GetComponent<AiEnemy>().enabled)
        {
            monjeya.GetComponent<AiEnemy>().StopAllCoroutines();
            monjeya.GetComponent<AiEnemy>().CancelInvoke();
        }
        monjeya.GetComponent<Platformer2DUserControl>().StopAllCoroutines();
        monjeya.GetComponent<Platformer2DUserControl>().enabled = false;
        monjeya.GetComponent<PlatformerCharacter2D>().StopAllCoroutines();
        if (chadlia.GetComponent<AiEnemy>().enabled)
        {
            chadlia.GetComponent<AiEnemy>().StopAllCoroutines();
            chadlia.GetComponent<AiEnemy>().CancelInvoke();
        }
        chadlia.GetComponent<Platformer2DUserControl>().StopAllCoroutines();
        chadlia.GetComponent<Platformer2DUserControl>().enabled = false;
        chadlia.GetComponent<PlatformerCharacter2D>().StopAllCoroutines();
    }

    public void monjeyaDammage()
    {
        monjeyaHealth -= 5;
        ScoreChadlia += 50;
        scoreTextChadlia.text = "score:" + ScoreChadlia.ToString();
        // Float division keeps the fraction: health 85 gives a fill of 0.85, and health 0 gives an
        // empty gauge.
        jaugeMonjeya.fillAmount = monjeyaHealth / 100.0f;
        gameOver();
    }
    public void ChadliaDammage()
    {
        ChadliaaHealth -= 5;
        ScoreMonjeya += 50;
        scoreTextMonjeya.text = "score:" + ScoreMonjeya.ToString();
        jaugeChadlia.fillAmount = ChadliaaHealth / 100.0f;
        gameOver();
    }

    /// <summary>
    /// Heavier variant: twice the damage and twice the score of monjeyaDammage.
    /// </summary>
    public void monjeyaDammageAP()
    {
        monjeyaHealth -= 10;
        jaugeMonjeya.fillAmount = monjeyaHealth / 100.0f;
        ScoreChadlia += 100;
        scoreTextChadlia.text = "score:" + ScoreChadlia.ToString();
        gameOver();
    }
    public void ChadliaDammageAP()
    {
        ChadliaaHealth -= 10;
        jaugeChadlia.fillAmount = ChadliaaHealth / 100.0f;
        ScoreMonjeya += 100;
        scoreTextMonjeya.text = "score:" + ScoreMonjeya.ToString();
        gameOver();
    }

    void setStats()
    {
        KO.GetComponent<Image>().enabled = false;
        panel.enabled = true;

        temptext.enabled = true;
        puissanceText.enabled = true;
        resistanceText.enabled = true;

        // Player 0 is scored on Chadlia's numbers, and any other value on Monjeya's.
        if (PlayerPrefs.GetInt("Player") == 0)
        {
            // Example: gameTime 40, ScoreChadlia 600 and health 70 give 600 + 6000 + 700 = 7300. A
            // negative total is raised to 0.
            int score = ( 100 -gameTime) * 10 + ScoreChadlia * 10  + ChadliaaHealth * 10;
            if(score <0)    
            {
                score = 0;
            }
            PlayerPrefs.SetInt("Score", score);
            // 100 - gameTime is the number of seconds elapsed. Before the first tick it is 0, and
            // the text shows +100.
            if (100 - gameTime > 0)
            {
                temptext.text = (100 - gameTime).ToString();
            }
            else
            {
                temptext.text = "+100";
            }
            puissanceText.text = (ScoreChadlia * 10).ToString();
            resistanceText.text = (ChadliaaHealth * 10).ToString();
        }
        else
        {
            // Uses the remaining clock, gameTime, directly: 40 s left, ScoreMonjeya 300 and health
            // 50 give 400 + 3000 + 500 = 3900.
            int score = gameTime * 10 + ScoreMonjeya * 10 + monjeyaHealth * 10;
            PlayerPrefs.SetInt("Score", score);
            if (100 - gameTime > 0)
            {
                temptext.text = (100 - gameTime).ToString();
            }
            else
            {
                temptext.text = "+100";
            }
            temptext.text = (gameTime * 10).ToString();
            puissanceText.text = (ScoreMonjeya * 10).ToString();
            resistanceText.text = (monjeyaHealth * 10).ToString();
        }
    }

    public void StartGame()
    {
        // Resets the clock and both scores. Health is not reset here.
        gameTime = 100;
        ScoreMonjeya = 0;
        ScoreChadlia = 0;
        scoreTextChadlia.text = "score:" + ScoreChadlia.ToString();
        scoreTextMonjeya.text = "score:" + ScoreMonjeya.ToString();
        StartCoroutine(timeCount());
    }

    public IEnumerator timeCount()
    {
        while (true)
        {
            // At zero the loop keeps waiting without decrementing. It ends only when the
            // coroutines are stopped.
            if (gameTime > 0)
            {
                gameTime--;
                timeGame.text = gameTime.ToString();
            }
            yield return new WaitForSeconds(1);
        }
    }
}
