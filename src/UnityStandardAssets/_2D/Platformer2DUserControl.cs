/*
 * Turns player input into calls on PlatformerCharacter2D. UI buttons only set one-shot flags, and
 * Update consumes them each frame by picking a random ranged or close attack or firing a guard
 * trigger. An up stick above 0.9 requests a jump. Loop runs every 0.1 s: it measures the forward
 * gap to a Player, checks for a border within 4 units, then calls Move with the horizontal axis
 * and the pending jump before clearing it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets._2D
{
    [RequireComponent(typeof (PlatformerCharacter2D))]
    public class Platformer2DUserControl : MonoBehaviour
    {
        /// <summary>
        /// Written by Loop and read by Update to decide whether an attack can reach.
        /// </summary>
        public float lastDistance;
        public LayerMask layer;
        private PlatformerCharacter2D m_Character;
        private bool m_Jump;
        bool m_attack,m_attackA;

        float h;
        bool borderAhead;
        bool btnAttakPressed,btnAttakApPressed,btnGardePressed,btnGardeDownPressed;
        private void Start()
        {
           
          
            m_Character = GetComponent<PlatformerCharacter2D>();
            StartCoroutine("Loop");

        }
      

        private void Update()
        {
            float y = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical");
            if (y > 0.9)
            {
                m_Jump = true;

            }
            // The flag is cleared only inside this block. A press made with a border ahead
            // therefore stays pending and fires once the border ray is clear.
            if (btnAttakPressed && !borderAhead)
            {
                if (!m_Character.lockAttack && !m_Character.otherAttack && !m_Character.garde)
                {
                    int attackRandom = Random.Range(0, 2);
                    


                    // Both branches need lastDistance above m_distanceAttackAp; the random 0 or 1
                    // only chooses attak1 or attak2.
                    if (attackRandom < 1)
                    {
                        if (lastDistance > m_Character.m_distanceAttackAp)
                        {
                            m_Character.Attack(true, false, false, false, lastDistance);

                        }
                    }
                    else if (attackRandom >= 1)
                    {
                       
                        if (lastDistance > m_Character.m_distanceAttackAp)
                        {

                            m_Character.Attack(false, true, false, false, lastDistance);
                        }
                    }
                  
                }
                btnAttakPressed = false;
            }
            if (btnAttakApPressed && !borderAhead)
            {
                // Close attacks are blocked while the opponent's animation marks it as jumping.
                // PlatformerCharacter2D.Attack further requires lastDistance below
                // m_distanceAttackAp.
                if (!m_Character.lockAttackAP && !m_Character.m_otherPlayer.GetComponent<PlatformerCharacter2D>().jump)
                {
                    int attackRandom = Random.Range(0, 2);

                    if (attackRandom < 1)
                    {
                        m_Character.Attack(false, false, true, false, lastDistance);

                    }
                    else {
                        m_Character.Attack(false, false, false, true, lastDistance);

                    }
                  
                   
                }
                btnAttakApPressed = false;
            }
            if (btnGardePressed)
            {
                GetComponent<Animator>().SetTrigger("garde");
                btnGardePressed = false;
            }
            if (btnGardeDownPressed)
            {
                GetComponent<Animator>().SetTrigger("gardeDown");
                btnGardeDownPressed = false;
            }
        }

        IEnumerator Loop()
        {
            while (true)
            {

                RaycastHit2D HitForward = Physics2D.Raycast(m_Character.RayTransformForward.position, transform.localScale.x == -1 ? -Vector2.right : Vector2.right);
                // Limited to 4 units and to layer, so only a nearby border on those layers sets
                // borderAhead.
                RaycastHit2D HitBordure = Physics2D.Raycast(m_Character.RayTransformForward.position, transform.localScale.x == -1 ? -Vector2.right : Vector2.right,4,layer);

                if(HitBordure && HitBordure.collider.tag == "bordure")
                {
                    
                    borderAhead = true;
                }
                else
                {
                    
                    borderAhead = false;
                }

                if (HitForward && HitForward.collider.tag == "Player")
                {
                    lastDistance = Mathf.Abs(transform.position.x - HitForward.collider.transform.position.x);
                }

                
                h = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal");

                m_Character.Move(h, m_Jump);
               
                // Clearing after Move makes each jump request apply on one tick only.
                m_Jump = false;
                m_attackA = false;
                m_attack = false;
                yield return new WaitForSeconds(.1f);
            }
        }

        public void UpBtn()
        {
            btnGardePressed = true;
        }
        public void DownBtn()
        {
            btnGardeDownPressed = true;
        }

        public void AttackBtn()
        {
            btnAttakPressed = true;
        }
        public void AttackAPBtn()
        {
            Debug.Log("ok");
            btnAttakApPressed = true;
        }
    }
}
