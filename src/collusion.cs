/*
 * Handles hits on a fighter from objects tagged seau, spon, pong or kobk. Unless the fighter is
 * guarding, it takes damage with an impact effect and sound, and a fighter flagged Enemy instead
 * blocks about seven hits in ten at random. Update rereads the animator clips every frame to
 * refresh the guarding flag and whether the other player is attacking. Damage goes to
 * score.Instance, and playerId picks which fighter's damage method is called. The projectile is
 * destroyed whether it was blocked or not.
 */
using UnityEngine;
using UnityStandardAssets._2D;

public class collusion : MonoBehaviour
{
    public AudioClip[] dammageSound;
    public AudioClip[] skiveSound;
    public GameObject FxSabouna;
    public GameObject FxPong;
    public AudioSource source;
    private PlatformerCharacter2D m_Character        = null;
    private Animator anim;

    bool OtherAttack;
    /// <summary>
    /// Refreshed in Update, so each hit is judged against the animation state seen by the latest
    /// Update.
    /// </summary>
    bool garde;


    // Use this for initialization
    void Start()
    {
        m_Character = GetComponent<PlatformerCharacter2D>();
        anim = GetComponent<Animator>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "seau" || other.tag == "spon" || other.tag == "pong" || other.tag == "kobk")
        {
            if (m_Character.Enemy)
            {  
                if (!garde)
                {
					// Values above 0.3 block, so roughly 70% of unguarded hits on an Enemy-flagged
					// fighter become a guard instead of damage.
					float i = Random.Range (0.0f, 1.0f);
					if (i > 0.3f) {
						anim.SetFloat("Speed", 0);
						GetComponent<Animator> ().SetTrigger ("garde");

						// Integer Random.Range excludes the upper bound, so any clip can be
						// picked. The array must not be empty.
						source.clip = skiveSound [Random.Range (0, skiveSound.Length)];
						source.Play ();
					} 
					else 
					{ 
						ApplyDammage ();
						if (other.tag == "spon" || other.tag == "kobk") {
							GameObject g = Instantiate (FxSabouna, other.transform.position, Quaternion.identity);
							// Mirrors the effect opposite to this fighter: a scale.x of -1 gives
							// (1,1,1), and any other value gives (-1,1,1).
							g.transform.localScale = transform.localScale.x == -1 ? new Vector3 (1, 1, 1) : new Vector3 (-1, 1, 1);
						} else if (other.tag == "pong" || other.tag == "seau") {
							GameObject g = Instantiate (FxPong, other.transform.position, Quaternion.identity);
							g.transform.localScale = transform.localScale.x == -1 ? new Vector3 (1, 1, 1) : new Vector3 (-1, 1, 1);
						}
						source.clip = dammageSound [Random.Range (0, dammageSound.Length)];
						source.Play ();

					}
                }
            }
            else
            {
                if (!garde)
                {
                    ApplyDammage();
                    if (other.tag == "spon" || other.tag == "kobk")
                    {
                        GameObject g = Instantiate(FxSabouna, other.transform.position, Quaternion.identity);
                        g.transform.localScale = transform.localScale.x == -1 ? new Vector3(1,1,1) : new Vector3(-1,1,1);
                    }
                    else if(other.tag == "pong" || other.tag == "seau")
                    {
                        GameObject g = Instantiate(FxPong, other.transform.position, Quaternion.identity);
                        g.transform.localScale = transform.localScale.x == -1 ? new Vector3(1,1,1) : new Vector3(-1,1,1);
                    }
                    source.clip = dammageSound[Random.Range(0, dammageSound.Length)];
                    source.Play();
                }
            }
            Destroy(other.gameObject);
        }
    }

    void ApplyDammage()
    {
        anim.SetFloat("Speed", 0);
        if (!m_Character.lockAttack)
        {
            anim.SetTrigger("reaction");
        }
        // playerId 0 reports Chadlia damage, and any other id reports Monjeya damage, through the
        // score singleton.
        if (m_Character.playerId == 0)
        {
            score.Instance.ChadliaDammage();
        }
        else
        {
            score.Instance.monjeyaDammage();
        }
    }
    void Update()
    {
        checkMyAnimationState();
        checkAnimationState();
    }
    void checkAnimationState()
    {
        AnimatorClipInfo[] clipInfo = m_Character.m_otherPlayer.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0);

        for (int i = 0; i < clipInfo.Length; i++)
        {
            // Each clip overwrites the flag, so when several clips play, only the last one in the
            // array decides.
            switch (clipInfo[i].clip.name)
            {
                case "attak1":
                    OtherAttack = true;
                    break;
                case "attak2":
                    OtherAttack = true;
                    break;
                default:
                    OtherAttack = false;
                    break;
            }
        }
    }
    void checkMyAnimationState()
    {
        AnimatorClipInfo[] clipInfo = GetComponent<Animator>().GetCurrentAnimatorClipInfo(0);

        for (int i = 0; i < clipInfo.Length; i++)
        {
            switch (clipInfo[i].clip.name)
            {
                case "diffence":
                    garde = true;
                    break;
                case "diffenceDown":
                    garde = true;
                    break;
                default:
                    garde = false;
                    break;
            }
        }
    }
}
