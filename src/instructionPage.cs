/*
 * Pages through four instruction images, indices 0 to 3, with next and previous buttons that stop
 * at the ends and dim the arrow on an edge page.
 */
using UnityEngine;
using UnityEngine.UI;

public class instructionPage : MonoBehaviour {
    public Sprite[] MobileInsctruction;
    public Sprite[] WebInsctruction;
    public Image sprites;

    public int CurrentPage;

    public GameObject leftRow;
    public GameObject RigthRow;
    // Use this for initialization
	void Start () {
        CurrentPage = 0;
        AfficherInstruction();

	}
    public void NextBtn()
    {
        if (CurrentPage < 3)
        {
            CurrentPage++;
        }
        AfficherInstruction();
    }

    public void PrevBtn()
    {
        if (CurrentPage > 0)
        {
            CurrentPage--;
        }
        AfficherInstruction();
    }

    /// <summary>
    /// An edge page dims only its own arrow, and both arrows return to full opacity on a middle
    /// page. Images always come from MobileInsctruction, which needs at least four entries.
    /// </summary>
    void AfficherInstruction()
    {
        if (CurrentPage <= 0)
        {
            leftRow.GetComponent<Image>().canvasRenderer.SetAlpha(0.5f);
        }
        else if (CurrentPage >= 3)
        {
            RigthRow.GetComponent<Image>().canvasRenderer.SetAlpha(0.5f);
        }
        else
        {
            leftRow.GetComponent<Image>().canvasRenderer.SetAlpha(1f);
            RigthRow.GetComponent<Image>().canvasRenderer.SetAlpha(1f);
        }
        sprites.sprite = MobileInsctruction[CurrentPage];

    }
    // Update is called once per frame
    void Update () {
		
	}
}
