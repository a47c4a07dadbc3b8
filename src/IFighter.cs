/*
 * Base for both fighters: it holds health, score, facing and animation state, and implements
 * attacks, damage and the animation state machine. attack picks a ranged or close strike by
 * distance. Close strikes damage the opponent at once. Ranged ones wait for SpecialStrikes.adhreb
 * to set ahmed, then spawn a ParticleScript projectile whose onStrikeHandler reaches distantHit on
 * the fighter it touches. Damage credits the attacker's score and updates the health bar; at zero
 * or below it raises the static onDeathHandler that GameManager listens to. setTarget must run
 * before attacking or taking damage.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public delegate void onAttaking();
public delegate void onAttakingFinished();
public delegate void onDistantStrike(GameObject obj,float dst);
public delegate void onPlayerDeath();
public enum FighterStates {idle,walk,atkrp1,atkrp2,atkad1,atkad2 ,gardeBas ,gardeHaut,reaction,esquive,loose,win};
public abstract class IFighter : MonoBehaviour
{
    public const int MAX_HEALTH = 100;
    /// <summary>
    /// States in this list may be re-entered every frame. Any other state runs once, and it blocks
    /// new animations until the Animator leaves it.
    /// </summary>
    private FighterStates[] commonActions = { FighterStates.idle, FighterStates.walk, FighterStates.gardeBas, FighterStates.gardeHaut };
    public bool ahmed = false;
    private Text myScoreLabel;
    private int health = MAX_HEALTH;
    private int score = 0;
    private bool farAttack = false;
    protected float speed_ = 4f;
    protected int vec = 1;
    private GameObject[] special;
    public static event onPlayerDeath onDeathHandler;

    private AudioClip[] sounds_;
    private AudioSource source_;

    protected Transform target;
    protected Animator anim;
    protected SpriteRenderer EnemyMesh;
    protected Image healthBar;

    protected bool isAttacking = false;
    protected bool isLeft = false;
    protected FighterStates CharacterAnimationState;
    protected FighterStates PrevAnimationState;
    public void setScoreLabel(Text label)
    {
        myScoreLabel = label;
    }
    public void setHealthBar(Image healthBar)
    {
        this.healthBar = healthBar;
    }
    /// <summary>
    /// Facing is fixed here: a fighter to the right of its opponent gets isLeft true and vec -1;
    /// otherwise the defaults false and 1 remain.
    /// </summary>
    public void setTarget(Transform target)
    {
        this.target = target;
        EnemyMesh = target.GetComponent<SpriteRenderer>();

        if(transform.position.x > target.position.x)
        {
            isLeft = true;
            vec = -1;
        }
    }
    public void addScore(int sc)
    {
        score += sc;
        // The label shows ten times the raw score, the same factor GameManager uses for the final
        // score.
        myScoreLabel.text = (score * 10).ToString();
    }
    public int getHealth()
    {
        return health;
    }
    public int getScore()
    {
        return score;
    }
    public void endOfGame(bool win)
    {
        if (win== false)
        {
            CharacterAnimationState = FighterStates.loose;

        }
        else
        {
            CharacterAnimationState = FighterStates.win;

        }
        anim.CrossFade(CharacterAnimationState.ToString(), 0.0f);
    }

    protected void attack()
    {
        isAttacking = true;
        // At 1.5 units or more the strike is ranged, and below that it is close. r picks one of
        // the two animations of each kind with equal chance.
        float dst = Vector2.Distance(target.position, transform.position);
        int r = Random.Range(0, 2);

        // PrevAnimationState is reset to idle so that playAnimation doesn't treat the last attack
        // as still running and skip the new one.
        PrevAnimationState = FighterStates.idle;
        if (dst >= 1.5f)
        {
            if (r==0)
            {
                CharacterAnimationState = FighterStates.atkad1;
                // A fighter named aziza plays its first ranged move with no sound and spawns no
                // projectile.
                if (name == "aziza")
                {
                    farAttack = true;
                }
                else
                {
                    source_.PlayOneShot(sounds_[0], 1f);

                    StartCoroutine(particleEffect(dst, FighterStates.atkad1));
                }
            }
            else
            {

                source_.PlayOneShot(sounds_[1], 1f);
                CharacterAnimationState = FighterStates.atkad2;
                StartCoroutine(particleEffect(dst, FighterStates.atkad2));

            }
        }
        else
        {
            // The opponent's sprite is hidden during a close strike. PlayerScript.Update shows it
            // again once its own animation is back at idle.
            EnemyMesh.enabled = false;
            // Damage goes through the opponent's takeDamage, so its guard check and the score
            // crediting both apply.
            EnemyMesh.GetComponent<IFighter>().takeDamage(3);
            if (r==0)
            {
                CharacterAnimationState = FighterStates.atkrp1;

            }
            else
            {
                CharacterAnimationState = FighterStates.atkrp2;

            }
        }
    }
    /// <summary>
    /// Example: once atkrp1 starts, PrevAnimationState is atkrp1. While the Animator still reports
    /// atkrp1, each call returns early, so walk or idle input can't cut the attack short.
    /// </summary>
    protected void playAnimation()
    {
        // A repeated non-common state, such as an attack or a reaction, isn't restarted.
        if (commonActions != null && PrevAnimationState == CharacterAnimationState)
        {
            if (System.Array.IndexOf(commonActions, PrevAnimationState) <= -1)
            {
                return;
            }
        }
        if (PrevAnimationState != FighterStates.idle)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsName(PrevAnimationState.ToString()))
            {
                return;
            }
        }
        // Only non-common states are remembered in PrevAnimationState, because common ones may be
        // interrupted freely.
        if (System.Array.IndexOf(commonActions, CharacterAnimationState) <= -1 && CharacterAnimationState != FighterStates.idle)
        {
            PrevAnimationState = CharacterAnimationState;
        }

        anim.CrossFade(CharacterAnimationState.ToString(), 0.0f);


    }
    public void freezeAnimation()
    {
        anim.speed = 0;
    }
    /// <summary>
    /// Requires SpecialStrikes, AudioSource and SpecialSound on the same object. Subclasses call
    /// base.Awake before they set anim.
    /// </summary>
    protected virtual void Awake()
    {
        special =  GetComponent<SpecialStrikes>().specials;
        source_ = GetComponent<AudioSource>();
        sounds_ = GetComponent<SpecialSound>().sounds_;

        foreach (var item in sounds_)
        {
            print("b    "+item.name);
        }
    }
    IEnumerator particleEffect(float dst,FighterStates state)
    {
        // Waits until SpecialStrikes.adhreb sets the flag, then clears it so that the next ranged
        // attack waits again.
        yield return new WaitUntil(() => ahmed);
        ahmed = false;
        GameObject instance = state == FighterStates.atkad1 ? special[0] : special[1];
        var obj = Instantiate(instance);

        // Parenting lets ParticleScript.Start place the projectile relative to this fighter and
        // copy its tag.
        obj.transform.parent = transform;
        ParticleScript part = obj.GetComponent<ParticleScript>();
        // ParticleScript moves along Vector2.left times vec, so vec 1 sends the projectile left
        // toward an opponent on the left, and -1 sends it right.
        part.vec = (transform.position.x > target.position.x) ? 1 : -1;
        part.dst = dst;
    }
    protected void OnEnable()
    {
        ParticleScript.onStrikeHandler += distantHit;
    }
    protected void OnDisable()
    {
        ParticleScript.onStrikeHandler -= distantHit;
    }
    /// <summary>
    /// Every fighter receives every strike; this check keeps only the one that was hit.
    /// </summary>
    void distantHit(GameObject obj,float dst)
    {
        if (obj != gameObject)
        {
            return;
        }
        isAttacking = false;
        CharacterAnimationState = FighterStates.reaction;
        playAnimation();
        // Damage grows with launch distance: dst 3 gives ceil(5 × 1.5) = 8, and dst 1.5 gives
        // ceil(3.75) = 4.
        takeDamage(Mathf.CeilToInt(5f*(dst/2f)));
    }
    public void takeDamage(int dmg)
    {
        // Either guard state blocks the whole hit: no health is lost and the attacker gains no
        // score.
        if(anim.GetCurrentAnimatorStateInfo(0).IsName("gardeBas")|| anim.GetCurrentAnimatorStateInfo(0).IsName("gardeHaut") )
        { 
            return;
        }
        target.GetComponent<IFighter>().addScore(dmg);

        health -= dmg;
        // Example: health 37 gives a fillAmount of 0.37.
        healthBar.fillAmount = (float)health / MAX_HEALTH;
        if(health <= 0)
        {
            onDeathHandler();
        }
    }
}
