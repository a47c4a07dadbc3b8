/*
 * Body of one fighter, driven by either Platformer2DUserControl or AiEnemy. Awake compares the
 * saved "Player" choice with playerId and enables one of the two controllers with its own speed
 * settings. Move and Attack turn requests into Rigidbody2D velocity, jump force, animator
 * triggers, sounds, effects, delayed projectiles and immediate close-range damage through
 * score.Instance. Every frame, Update reads the current clip to set lock and jump flags. During
 * grapple clips it also hides the opponent and sets its otherAttack, so the opponent ignores Move
 * and Attack. FixedUpdate refreshes the grounded state that both of those require.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandardAssets._2D
{
    [RequireComponent(typeof(AudioSource))]

    public class PlatformerCharacter2D : MonoBehaviour
    {
        public bool Enemy;
        public int playerId;
        public GameObject attack1Object;
        public GameObject attack2Object;
        public Transform attakApPos;
        public GameObject attack1effect;
        public GameObject attackAp11effect;
      
        public GameObject attackAp2effect;
       
        public Color effecColortAttack1;
        public Transform RayTransformForward;
        public Transform RayTransformBack;

        public Transform positionAttak1;
        public Transform positionAttak2;

        public AudioClip attack1Sound;
        public AudioClip attack2Sound;
        public AudioClip attackA1Sound;
        public AudioClip attackA2Sound;
        public AudioClip winSound;
        /// <summary>
        /// Must carry a SpriteRenderer and a PlatformerCharacter2D, since syncAnimation and both
        /// controllers read them every tick.
        /// </summary>
        public GameObject m_otherPlayer;

        [SerializeField] private float m_MaxSpeed = 10f;                    // The fastest the player can travel in the x axis.
        [SerializeField] private float m_JumpForce = 400f;                  // Amount of force added when the player jumps.
        [SerializeField] private bool m_AirControl = false;                 // Whether or not a player can steer while jumping;
        [SerializeField] private LayerMask m_WhatIsGround;                  // A mask determining what is ground to the character

        /// <summary>
        /// Splits attacks by range: attak1 and attak2 need lastDistance above it, attakA1 and
        /// attakA2 need it below, and a distance exactly equal triggers nothing.
        /// </summary>
        public float m_distanceAttackAp = .2f;
        public float m_timeEnableOtherPlaye = .2f;
        private Transform m_GroundCheck;    // A position marking where to check if the player is grounded.
        const float k_GroundedRadius = .2f; // Radius of the overlap circle to determine if grounded
        private bool m_Grounded;            // Whether or not the player is grounded.
        private Animator m_Anim;            // Reference to the player's animator component.
        private Rigidbody2D m_Rigidbody2D;
        private bool m_FacingRight = true;  // For determining which way the player is currently facing.
        AudioSource sourceAudio;
        /// <summary>
        /// lockAttack, lockAttackAP and jump are rewritten each frame from the animation clip;
        /// otherAttack is written by the opponent's syncAnimation.
        /// </summary>
        public bool lockAttack, lockAttackAP, otherAttack, playerHited,jump,garde;
        bool synCtrl;
        float moveP;
        int countAttack;
        int id;

        private void Awake()
        {
            // PlayerPrefs.GetInt returns 0 when the key is missing, so without a saved choice the
            // fighter with playerId 0 is the human one. Both controller components must be on the
            // GameObject.
            if (PlayerPrefs.GetInt("Player") != playerId )
            {
                Enemy = true;
                // The AI gets max speed 8 without air control; the human gets 4 with air control.
                m_MaxSpeed = 8;
                m_AirControl = false;
                GetComponent<Platformer2DUserControl>().enabled =false;
                GetComponent<AiEnemy>().enabled =true;
                

            }
            else
            {
                m_MaxSpeed = 4;
                m_AirControl = true;
                GetComponent<Platformer2DUserControl>().enabled =true;
                GetComponent<AiEnemy>().enabled =false;

               

            }
            // Setting up references.
            m_GroundCheck = transform.Find("GroundCheck");
            m_Anim = GetComponent<Animator>();
            m_Rigidbody2D = GetComponent<Rigidbody2D>();
            sourceAudio = GetComponent<AudioSource>();
        }



        private void Update()
        {
            syncAnimation();
            checkAnimationState();

            // A Player found behind makes the fighter turn round. After Flip the back ray points
            // the other way, so it turns once per crossing.
            RaycastHit2D Hit = Physics2D.Raycast(RayTransformBack.position, transform.localScale.x == -1 ? Vector2.right : -Vector2.right);

            if (Hit.collider != null && Hit.collider.tag == "Player")
            {
                Flip();
            }
           
        }

        private void FixedUpdate()
        {
            // Grounded is recomputed every physics step. It is true if any collider on
            // m_WhatIsGround other than this object lies within 0.2 of GroundCheck.
            m_Grounded = false;

            // The player is grounded if a circlecast to the groundcheck position hits anything designated as ground
            // This can be done using layers instead but Sample Assets will not overwrite your project settings.
            Collider2D[] colliders = Physics2D.OverlapCircleAll(m_GroundCheck.position, k_GroundedRadius, m_WhatIsGround);
            for (int i = 0; i < colliders.Length; i++)
            {
              
                if (colliders[i].gameObject != gameObject)
                    m_Grounded = true;
                
            }
            m_Anim.SetBool("Ground", m_Grounded);
        

            // Set the vertical animation
            m_Anim.SetFloat("vSpeed", m_Rigidbody2D.velocity.y);
        }



        public void Move(float move, bool jump)
        {

            // While the opponent holds this fighter in a grapple, walking and jumping are both
            // ignored.
            if (!otherAttack)
            {
                moveP = move;

                //only control the player if grounded or airControl is turned on
                if (m_Grounded || m_AirControl)
                {
                    // Horizontal control is skipped while an attack animation holds a lock.
                    // Otherwise velocity.x becomes move times m_MaxSpeed, for example 0.5 × 8 = 4,
                    // and the vertical velocity is kept.
                    if (!lockAttack && !lockAttackAP)
                    {
                        // Speed is given relative to facing, so the animator sees a positive value
                        // when moving forward.
                        m_Anim.SetFloat("Speed", m_FacingRight ? moveP : moveP * -1);

                        // Move the character
                        m_Rigidbody2D.velocity = new Vector2(moveP * m_MaxSpeed, m_Rigidbody2D.velocity.y);
                    }


                }
                // If the player should jump...
                if (m_Grounded && jump && m_Anim.GetBool("Ground"))
                {
                    // Add a vertical force to the player.
                    m_Grounded = false;

                    // Clearing the animator flag as well stops a second call before the next
                    // FixedUpdate from jumping again.
                    m_Anim.SetBool("Ground", false);
                    m_Rigidbody2D.AddForce(new Vector2(0f, m_JumpForce));
                }
            }
        }


        /// <summary>
        /// Negates the x scale and turns the ray origins and attack spawn points 180 degrees, so
        /// rays and projectiles point the new way. Both controllers read the -1 scale as facing
        /// left.
        /// </summary>
        private void Flip()
        {
            // Switch the way the player is labelled as facing.
            m_FacingRight = !m_FacingRight;

            // Multiply the player's x local scale by -1.
            Vector3 theScale = transform.localScale;
            theScale.x *= -1;
            transform.localScale = theScale;
            RayTransformForward.Rotate(0, 180, 0);
            RayTransformBack.Rotate(0, 180, 0);

            positionAttak1.Rotate(0, 180, 0);
            positionAttak2.Rotate(0, 180, 0);

        }

        /// <summary>
        /// Acts only when grounded, free of attack locks, not held by the opponent and not
        /// guarding. The first flag whose distance test passes wins: ranged attacks start a timed
        /// projectile, and close attacks apply damage at once.
        /// </summary>
        public void Attack(bool attak1, bool attak2, bool attakA1, bool attakA2,float lastDistance)
        {


            if (m_Grounded && !lockAttack && !otherAttack && !lockAttackAP && !garde )
            {
              
                // Clearing the guard triggers stops a queued guard from playing after the attack.
                m_Anim.ResetTrigger("garde");
                m_Anim.ResetTrigger("gardeDown");
                if (attak1 && lastDistance > m_distanceAttackAp)
                {
                    moveP = 0;
                    m_Anim.SetTrigger("attak1");
                    sourceAudio.clip = attack1Sound;
                    sourceAudio.Play();
                    id = 1;
                    // The tint marks attack1 until instanciateObject restores white.
                    GetComponent<SpriteRenderer>().color = effecColortAttack1;
                    GameObject vfx = Instantiate(attack1effect, transform.position, Quaternion.identity);
                    Destroy(vfx, .8f);
                    vfx.transform.parent = transform;
                    // id tells instanciateObject which projectile to spawn. The delay here is 0.3
                    // s for playerId 0 and 0.6 s otherwise; attack2 below uses 0.4 s and 0.3 s.
                    Invoke("instanciateObject", playerId == 0 ? .3f : .6f);

                }
                else if (attak2 && lastDistance > m_distanceAttackAp)
                {
                    moveP = 0;
                    m_Anim.SetTrigger("attak2");
                    sourceAudio.clip = attack2Sound;
                    sourceAudio.Play();
                    id = 2;
                    Invoke("instanciateObject", playerId == 0 ? .4f : .3f);

                }
                else if (attakA1 && lastDistance < m_distanceAttackAp)
                {
                    moveP = 0;
                    GameObject vfx = Instantiate(attackAp11effect, attakApPos.position, Quaternion.identity);
                    Destroy(vfx, .5f);
                    m_Anim.SetTrigger("attackA1");

                    // Close attacks call score.Instance right away, with the method chosen by
                    // playerId.
                    if (playerId == 0)
                    {
                        score.Instance.monjeyaDammageAP();
                    }
                    else
                    {
                        score.Instance.ChadliaDammageAP();

                    }

                    sourceAudio.clip = attackA1Sound;
                    sourceAudio.Play();

                }
                else if (attakA2 && lastDistance < m_distanceAttackAp)
                {
                    moveP = 0;
                    GameObject vfx = Instantiate(attackAp2effect, attakApPos.position, Quaternion.identity);
                    Destroy(vfx, .5f);
                    m_Anim.SetTrigger("attackA2");
                    if (playerId == 0)
                    {
                        score.Instance.monjeyaDammageAP();
                    }
                    else
                    {
                        score.Instance.ChadliaDammageAP();
                    }
                    sourceAudio.clip = attackA2Sound;
                    sourceAudio.Play();

                }




            }


        }

        /// <summary>
        /// Spawns attack1Object at positionAttak1 when id is 1, otherwise attack2Object at
        /// positionAttak2. It pushes the projectile with 700 units of force toward the facing side
        /// and clears the attack tint. The prefabs need a Rigidbody2D.
        /// </summary>
        void instanciateObject()
        {
                    GameObject instaObj = Instantiate(id == 1 ? attack1Object : attack2Object, id == 1 ? positionAttak1.position : positionAttak2.position, Quaternion.identity);

                    instaObj.GetComponent<Rigidbody2D>().AddForce(new Vector2(transform.localScale.x == -1 ? -700 : 700, 0));

               
           GetComponent<SpriteRenderer>().color = Color.white;

        }
      
        /// <summary>
        /// Shows the opponent again and lifts this fighter's ranged attack lock.
        /// </summary>
        public void Enable()
        {
           
            m_otherPlayer.GetComponent<SpriteRenderer>().enabled = true;
            lockAttack = false;
        }

        /// <summary>
        /// Reads clip names on animator layer 0. Any clip without a case clears jump, both locks
        /// and garde, and when several clips play the last one decides.
        /// </summary>
        private void checkAnimationState()
        {
            AnimatorClipInfo[] myAnimatorClip = m_Anim.GetCurrentAnimatorClipInfo(0);
            for (int i = 0; i < myAnimatorClip.Length; i++)
            {
              
                switch (myAnimatorClip[i].clip.name)
                {
                    case "attak1":
                        lockAttack = true;

                        break;
                    case "attak2":
                        lockAttack = true;

                        break;
                    case "attackRpA1":
                        lockAttackAP = true;

                        break;
                    case "attackRpA2":
                        lockAttackAP = true;

                        break;
                    case "jump3":
                        jump = true;
                        break;
                    case "jump2":
                        jump = true;
                        break;
                    default:
                        jump = false;
                        lockAttack = false;
                        lockAttackAP = false;
                        garde = false;

                        break;

                }




            }
        }
        /// <summary>
        /// Runs before checkAnimationState each frame. While this fighter plays attackRpA1 or
        /// attackRpA2, the opponent's sprite is hidden and its otherAttack is set; any other clip
        /// restores both.
        /// </summary>
        private void syncAnimation()
        {
            AnimatorClipInfo[] myAnimatorClip = GetComponent<Animator>().GetCurrentAnimatorClipInfo(0);
            for (int i = 0; i < myAnimatorClip.Length; i++)
            {
             
                switch (myAnimatorClip[i].clip.name)
                {
                    case "attackRpA1":
                        m_otherPlayer.GetComponent<SpriteRenderer>().enabled = false;

                        m_otherPlayer.GetComponent<PlatformerCharacter2D>().otherAttack = true;


                        break;
                    case "attackRpA2":
                        m_otherPlayer.GetComponent<SpriteRenderer>().enabled = false;

                        m_otherPlayer.GetComponent<PlatformerCharacter2D>().otherAttack = true;

                        break;

                    default:
                        m_otherPlayer.GetComponent<SpriteRenderer>().enabled = true;
                        m_otherPlayer.GetComponent<PlatformerCharacter2D>().otherAttack = false;
                        break;

                }
            }
        }

    }
}
