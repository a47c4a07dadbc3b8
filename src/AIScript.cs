/*
 * Drives an AI fighter that walks toward target until it is within 3.5 units, attacks when a
 * background coroutine raises a flag, and reacts to the player's static events by walking,
 * guarding or going idle. The shared state (isAttacking, the animation state, speed_, target) and
 * playAnimation come from IFighter, and every branch here calls playAnimation after it changes the
 * state.
 */
using UnityEngine;
using System.Collections;

public class AIScript : IFighter {

    /// <summary>
    /// Set by attackThread and consumed once by Update. Update only reads it while not attacking,
    /// so a flag raised during an attack lapses after 1.5 s.
    /// </summary>
    private bool attackNow = false;

    private Rigidbody2D rb;
    /// <summary>
    /// Cached so that OnDisable removes the same delegate instance OnEnable added. A fresh lambda
    /// would not match, so it would stay subscribed.
    /// </summary>
    private onAttaking attackFinished;
    protected override void Awake()
    {
        base.Awake();
        this.gameObject.tag = "Enemy";
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
    }

    void Start()
    {
        StartCoroutine("attackThread");
    }

    void Update()
    {
        if (!isAttacking)
        {
            if (Vector2.Distance(transform.position, target.position) >= 3.5f)
            {
                
                rb.MovePosition((Vector2)transform.position + Vector2.right * vec * speed_ * Time.deltaTime);
                
                CharacterAnimationState = FighterStates.walk;

            }
            if (attackNow)
            {
                attackNow = false;
                attack();
            }
            playAnimation();
        }
        else if (anim.GetCurrentAnimatorStateInfo(0).IsName("idle"))
        {
            isAttacking = false;
            EnemyMesh.enabled = true;
        }
        
    }

    IEnumerator attackThread()
    {
        while (true)
        {
            // Uses the float overload, so each gap between attack windows is anywhere from 2.5 to
            // 5 seconds.
            float rand = Random.Range( 2.5f, 5f);
            yield return new WaitForSeconds(rand);
            attackNow = true;
            yield return new WaitForSeconds(1.5f);
            attackNow = false;
            
        }
    }

    void playerWalking()
    {
        rb.MovePosition((Vector2)transform.position + Vector2.left * vec * speed_ * Time.deltaTime);
        CharacterAnimationState = FighterStates.walk;
        playAnimation();
    }

    void enemyIsAttacking()
    {
        // The integer overload excludes 3, so low guard, high guard and idle each come up one time
        // in three.
        int rand = Random.Range(0, 3);
        if(rand == 0)
            CharacterAnimationState = FighterStates.gardeBas;
        else if(rand == 1)
            CharacterAnimationState = FighterStates.gardeHaut;
        else
            CharacterAnimationState = FighterStates.idle;
        playAnimation();
    }

    void OnEnable()
    {
        base.OnEnable();
        PlayerScript.onAttackHandler += enemyIsAttacking;
        if (attackFinished == null)
            attackFinished = () => { CharacterAnimationState = FighterStates.idle; };
        PlayerScript.onAttackFinishedHandler += attackFinished;
        PlayerScript.onPlayerWalkingHandler += playerWalking;
        
    }

    void OnDisable()
    {
        base.OnDisable();
        PlayerScript.onAttackHandler -= enemyIsAttacking;
        PlayerScript.onAttackFinishedHandler -= attackFinished;
        PlayerScript.onPlayerWalkingHandler -= playerWalking;
    }
}
