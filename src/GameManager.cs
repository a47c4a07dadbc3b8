/*
 * Runs one match between two fighters. Awake attaches PlayerScript to the side stored in
 * PlayerPrefs "Player" and AIScript to the other. It then gives each IFighter its score label, its
 * health bar and the opponent as its target. Start runs a 100-second clock. The match ends in
 * gameOver, either when the clock reaches zero or when a fighter raises IFighter.onDeathHandler.
 * gameOver picks the winner, disables both fighters and writes the score; after a delay it stores
 * Winner and loads AfterGame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GameManager : MonoBehaviour
{

    private float gameTime = 100f;
    [SerializeField]
    private Text[] scoreLabels = new Text[2];
    [SerializeField]
    private GameObject special;
    [SerializeField]
    private Text clock;
    [SerializeField]
    private GameObject[] players = new GameObject[2];
    [SerializeField]
    private Image[] healthBar = new Image[2];
    [SerializeField]
    private Image info;

    private  List<IFighter> fighters = new List<IFighter>();
    int winner;
    [SerializeField]
    Text[] stats = new Text[3];

    void Awake()
    {

        // The fighter components are added here rather than placed in the scene, so
        // GetComponent<IFighter> below finds whichever one was chosen for each side.
        if (PlayerPrefs.GetInt("Player") == 0)
        {
            players[0].AddComponent<PlayerScript>();
            players[1].AddComponent<AIScript>();
        }
        else
        {
            players[0].AddComponent<AIScript>();
            players[1].AddComponent<PlayerScript>();
        }
        int i = 0;
        foreach (var playerGO in players)
        {
            IFighter player = playerGO.GetComponent<IFighter>();
            // i++ pairs players[0] with scoreLabels[0] and players[1] with scoreLabels[1].
            player.setScoreLabel(scoreLabels[i++]);
            fighters.Add(player);
        }
        fighters[0].setTarget(fighters[1].transform);
        fighters[1].setTarget(fighters[0].transform);
        fighters[0].setHealthBar(healthBar[0]);
        fighters[1].setHealthBar(healthBar[1]);

    }
    void Start()
    {

        StartCoroutine("clocking");
    }

    /// <summary>
    /// Counts down from 100 once per second.
    /// </summary>
    IEnumerator clocking()
    {
        clock.text = gameTime.ToString();

        while (gameTime > 0)
        {
            yield return new WaitForSeconds(1);
            gameTime--;
            clock.text = gameTime.ToString();
        }
        gameOver();
    }
    IEnumerator endGame()
    {
        // The one-second wait lets the win and lose animations started by endOfGame play before
        // freezeAnimation stops them.
        yield return new WaitForSeconds(1f);
        foreach (var fighter in fighters)
        {
            fighter.freezeAnimation();

        }
        info.enabled = true;
        PlayerPrefs.SetInt("Winner", winner);
        yield return new WaitForSeconds(5f);


        SceneManager.LoadScene("AfterGame");
    }

    void OnEnable()
    {
        // Static event: a fighter whose health reaches zero or below triggers gameOver.
        // Unsubscribing in OnDisable stops a disabled manager from still being called.
        IFighter.onDeathHandler += gameOver;
    }
    void OnDisable()
    {
        IFighter.onDeathHandler -= gameOver;

    }
    void gameOver()
    {
        // Stops the clock coroutine so it can't reach its own gameOver call after this one.
        StopAllCoroutines();

        // Ties go to fighter 1, because only a strictly higher health makes fighter 0 the winner.
        if (fighters[0].getHealth() > fighters[1].getHealth())
        {
            winner = 0;
            fighters[0].endOfGame(true);
            fighters[1].endOfGame(false);
        }
        else
        {
            winner = 1;
            fighters[1].endOfGame(true);
            fighters[0].endOfGame(false);
        }
        foreach (var fighter in fighters)
        {
            fighter.enabled = false;

        }
        setStats();
        StartCoroutine("endGame");


    }
    void setStats()
    {
        foreach (Text p in stats)
        {
            p.enabled = true;

        }
        IFighter playerF = fighters[PlayerPrefs.GetInt("Player")];
        // The score is ten times the sum of seconds left, damage dealt and health left. For
        // example, 40 seconds, 12 points dealt and 55 health give 400 + 120 + 550 = 1070.
        int score = (int)gameTime * 10 + playerF.getScore()*10 + playerF.getHealth()*10;
        PlayerPrefs.SetInt("Score", score);
        

        stats[0].text = ((int)gameTime *10).ToString();
        stats[1].text = ((playerF.getScore()) * 10).ToString();
        stats[2].text = ((playerF.getHealth()) * 10).ToString();
    }
}
