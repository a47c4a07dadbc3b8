/*
 * Human-controlled fighter. Each frame it reads the Horizontal and Vertical axes and the h key,
 * moves through its Rigidbody2D, and passes states to IFighter.playAnimation. During an attack it
 * ignores input until the Animator is back at idle; it then raises onAttackFinishedHandler and
 * shows the opponent's sprite again. Its static events announce attacks and steps toward the
 * opponent.
 */
using UnityEngine;
public delegate void onPlayerWalking();
public class PlayerScript : IFighter {
    public static event onAttaking onAttackHandler;
    public static event onAttaking onAttackFinishedHandler;
    public static event onPlayerWalking onPlayerWalkingHandler;

    Rigidbody2D rb;
    // Use this for initialization

    protected override void Awake()
    {
        base.Awake();
        // ParticleScript.Start copies this tag onto the projectiles this fighter spawns.
        gameObject.tag = "Player";
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
    }
    // Update is called once per frame
    void Update () {
        if (isAttacking == false)
        {
            playerControl();
            playAnimation();
        }
        else
        {
            if(anim.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            {
                if (isAttacking == true)
                {
                    onAttackFinishedHandler();
                }
                isAttacking = false;
                EnemyMesh.enabled = true;
            }
        }
        
        
    }
    void playerControl()
    {
        // Horizontal movement takes priority over guarding. The ±0.1 dead zone keeps small axis
        // values at idle.
        if (Input.GetAxis("Horizontal") > 0.1)
        {
            CharacterAnimationState = FighterStates.walk;
            rb.MovePosition((Vector2)transform.position + Vector2.right * speed_ * Time.deltaTime);
            // onPlayerWalkingHandler fires only when stepping toward the opponent: rightward for a
            // fighter on the left, leftward for one on the right.
            if (isLeft == false)
            {
                onPlayerWalkingHandler();
            }
        }
        else if (Input.GetAxis("Horizontal") < -0.1)
        {
            CharacterAnimationState = FighterStates.walk;

            rb.MovePosition((Vector2)transform.position + Vector2.left * speed_ * Time.deltaTime);
            if (isLeft == true)
            {
                onPlayerWalkingHandler();
            }
        }
        else if (Input.GetAxis("Vertical") < -0.1)
        {
            CharacterAnimationState = FighterStates.gardeBas;
        }
        else if (Input.GetAxis("Vertical") > 0.1)
        {
            CharacterAnimationState = FighterStates.gardeHaut;
        }
        else
        {
            CharacterAnimationState = FighterStates.idle;
        }
        // The h key is checked after the state has been set, so it attacks even while walking or
        // guarding, and attack replaces that state.
        if (Input.GetKeyDown("h"))
        {
            onAttackHandler();
            attack();
        }


    }
}
