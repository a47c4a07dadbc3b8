/*
 * Steers a computer-controlled fighter through its PlatformerCharacter2D. Loop runs every 0.1 s,
 * casting rays behind and ahead and recording the gap to a Player in front. It then jumps away
 * from a close wall behind, backs off, advances or stands still, and standing starts a repeating
 * Attack call. Attack reads the lastDistance and playerHited values that Loop writes and picks
 * random moves. Update copies the current animation clip into lock and guard flags each frame.
 * Attakinvoke stops InvokeRepeating from being started twice, and every movement branch cancels
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace UnityStandardAssets._2D
{
    public class AiEnemy : MonoBehaviour
    {
        public int playerId;

        public Transform RayTransformBack;
        public Transform RayTransformForward;

        public Transform positionAttak1;
        public Transform positionAttak2;

        PlatformerCharacter2D m_Character;
        private bool m_Jump;

        public bool lockAttack, lockAttackAP, otherAttack, garde;
        bool m_attack1,m_attack2;
        bool m_attackA1, m_attackA2;
        bool Attakinvoke, playerHited;
        /// <summary>
        /// Last measured gap to the player, kept while the player is out of sight. It starts at 0,
        /// so before the first sighting the loop chooses moveBack.
        /// </summary>
        float lastDistance;
        float speedWalk;
        int id;
        // Use this for initialization
        void Start()
        {
           
            m_Character = GetComponent<PlatformerCharacter2D>();
            StartCoroutine("Loop");
        }
       

        public IEnumerator Loop()
        {
            while (true)
            {
                // 100 stands for nothing behind, so the wall-jump test below (distance < 3) fails
                // when the back ray hits nothing.
                float distance = 100;

                // An x scale of exactly -1 marks facing left. The back ray points opposite the
                // facing direction, and the forward ray points along it.
                RaycastHit2D Hit = Physics2D.Raycast(RayTransformBack.position, transform.localScale.x == -1 ? Vector2.right : -Vector2.right);
                if (Hit)
                {
                    distance = Mathf.Abs(Hit.collider.transform.position.x - transform.position.x);
                }
                RaycastHit2D HitForward = Physics2D.Raycast(RayTransformForward.position, transform.localScale.x == -1 ? -Vector2.right : Vector2.right);
              

                if (HitForward && HitForward.collider.tag=="Player")
                {
                    lastDistance = Mathf.Abs(transform.position.x - HitForward.collider.transform.position.x);
                    playerHited = true;
                }
                else {
                    // Losing sight of the player stops the attack schedule, so no attacks are
                    // thrown while nobody is in front.
                    playerHited = false;

                    CancelInvoke("Attack");
                    Attakinvoke = false;
                }
                // When both rays hit a border and neither fighter is mid-jump, the fighter is
                // nudged one unit along x on its facing side.
                if (Hit && HitForward && Hit.collider.tag == "bordure" && HitForward.collider.tag == "bordure" && !m_Character.m_otherPlayer.GetComponent<PlatformerCharacter2D>().jump && !m_Character.jump)
                {
                    transform.Translate(transform.localScale.x == -1 ? -1 : 1, 0, 0);
                }


                if (Hit && Hit.collider.tag == "bordure" && distance < 3)
                {
                    m_Jump = true;
                }
                else
                {
                    m_Jump = false;
                }

                // Branches are checked in priority order. For example, lastDistance 1.5 backs off,
                // 4 advances, and 2.5 falls through to StopWalk, which schedules Attack every 0.3
                // s.
                if (m_Jump)
                {
                    jumpAndMoveBack();
                    CancelInvoke("Attack");
                    Attakinvoke = false;
                }
                else if(lastDistance<1.8f)
                {
                    moveBack();
                    CancelInvoke("Attack");

                }
                else if(lastDistance > 3.5f)
                {
                    moveForward();
                    CancelInvoke("Attack");


                }
                else
                {
                   
                    StopWalk();
                }
               




                
                yield return new WaitForSeconds(.1f);

            }
        }


        void moveForward()
        {
            Attakinvoke = false;
            CancelInvoke("Attack");
            // 0.5 is half input. With the AI's max speed of 8 set in PlatformerCharacter2D.Awake,
            // this gives 4 units per second toward the facing side.
            m_Character.Move(transform.localScale.x == -1 ? -0.5f : 0.5f, m_Jump);

        }

        void moveBack()
        {
            Attakinvoke = false;
            CancelInvoke("Attack");
            m_Character.Move(transform.localScale.x == -1 ? 0.5f : -0.5f, m_Jump);

        }

        void StopWalk()
        {
           
            if(speedWalk > 0)
            {
                speedWalk -= .05f;
                CancelInvoke("Attack");
            }
            else if(speedWalk<0)
            {
                CancelInvoke("Attack");

                speedWalk -= .05f;

            }
            else
            {
                speedWalk = 0;

            }
            m_Character.Move(speedWalk, m_Jump);


            // Attack is scheduled only while no schedule is running and the character is neither
            // held by the opponent nor guarding.
            if (!Attakinvoke && !m_Character.otherAttack && !m_Character.garde)
            {
                Attakinvoke = true;
                InvokeRepeating("Attack", 0,.3f);

            }
        }


        void jumpAndMoveBack()
        {
            // Moves toward the facing side, away from the wall found behind. It passes m_Jump,
            // which is true here, so Move also applies the jump force when grounded.
            m_Character.Move(transform.localScale.x == -1 ? -0.8f : 0.8f, m_Jump);

        }


        void Attack()
        {
            if (playerHited)
            {
                float aleat = Random.Range(0.0f, 1.0f);
                // About 30% of calls act and the rest do nothing, which spaces attacks out beyond
                // the 0.3 s repeat.
                if (aleat > .7f)
                {
                    if (lastDistance > 2 && !lockAttack && !otherAttack && !garde)
                    {

                        // The integer Range excludes 2, so this is 0 or 1 with equal chance and
                        // picks attak1 or attak2.
                        int attackRandom = Random.Range(0, 2);
                        if (attackRandom < 1)
                        {
                            m_Character.Attack(true, false, false, false, lastDistance);

                        }
                        else if (attackRandom >= 1)
                        {
                            m_Character.Attack(false, true, false, false, lastDistance);

                        }

                    }
                    else if (lastDistance < 2)
                    {

                        //AttackAp1
                        int attackRandom = Random.Range(0, 2);
                        if (attackRandom < 1)
                        {
                            // 0.18 is below the default m_distanceAttackAp of 0.2, so
                            // PlatformerCharacter2D.Attack accepts it as a close attack whatever
                            // the real gap is. A lastDistance of exactly 2 matches neither branch.
                            m_Character.Attack(false, false, true, false, .18f);

                        }
                        else if (attackRandom >= 1)
                        {
                            //AttackAp2
                            m_Character.Attack(false, false, false, true, .18f);

                        }
                    }

                }
            }

        }

        void Update()
        {
            checkAnimationState();
        }
        /// <summary>
        /// Sets lockAttack, lockAttackAP or garde from the clip names on animator layer 0. Any
        /// other clip clears all three, and when several clips play the last one decides.
        /// </summary>
        private void checkAnimationState()
        {
            AnimatorClipInfo[] myAnimatorClip = GetComponent<Animator>().GetCurrentAnimatorClipInfo(0);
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
                    case "diffence":
                        garde = true;

                        break;

                    default:
                        lockAttack = false;
                        lockAttackAP = false;
                        garde = false;
                        break;

                }




            }
        }
    }
}
