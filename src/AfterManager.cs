/*
 * Shows the result screen from PlayerPrefs values written earlier: Player is the side picked in
 * the menu, and Winner and Score come from the match. When they are equal, the score is posted
 * through FBHolder and index 1 of that side's array is shown; otherwise index 0 is shown. The
 * label shows Score. Replay reloads the match and Leave returns to the menu.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AfterManager : MonoBehaviour {

    public GameObject[] Chadleya;
    public Animator[] ChadleyaAnim;
    public GameObject[] Monjeya;
    public Animator[] MonjeyaAnim;
    public Text score;
    // Use this for initialization
    void Awake ()
    {
        print("Player  "+PlayerPrefs.GetInt("Player"));
        print("Winner  "+PlayerPrefs.GetInt("Winner"));
        if (PlayerPrefs.GetInt("Player") == PlayerPrefs.GetInt("Winner"))
        {
            FBHolder.instance.StartCoroutine(FBHolder.instance.PostScore(PlayerPrefs.GetInt("Score")));
            if (PlayerPrefs.GetInt("Winner") == 0)
            {
                Chadleya[1].SetActive(true);
            }
            else
            {
                Monjeya[1].SetActive(true);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("Player") ==0)
            {
                Chadleya[0].SetActive(true);
            }
            else
            {
                Monjeya[0].SetActive(true);
            }
        }

        score.text = PlayerPrefs.GetInt("Score").ToString ();
	}
    public void Replay()
    {
        SceneManager.LoadScene("Combat");

    }
    public void Leave()
    {
        SceneManager.LoadScene("Menu");
    }
}
