/*
 * Projectile spawned by IFighter.particleEffect. It copies its parent's tag, starts at a fixed
 * offset and moves at 10 units per second along vec. It is destroyed after three seconds or on its
 * first trigger contact, which raises onStrikeHandler with the touched object and the launch
 * distance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticleScript : MonoBehaviour {
    float speed = 10f;
    public int vec = 1;
    public float dst=1f;

    public static event onDistantStrike onStrikeHandler;
    void Start()
    {
        transform.tag = transform.parent.tag;
        transform.localPosition = new Vector2(1.25f, 2.5f);

        StartCoroutine("destroyAuto");
    }
    IEnumerator destroyAuto()
    {
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
    }

    void Update()
    {

        transform.Translate(Vector2.left * vec * speed * Time.deltaTime);

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        try
        {

            onStrikeHandler(other.gameObject,dst);

        }
        catch (System.Exception exception)
        {
            // Any exception from the event call is printed, and the finally block destroys the
            // projectile in every case.
            print("object destroyed : " + exception.Message);
        }
        finally
        {
            Destroy(gameObject);

        }
    }

}
