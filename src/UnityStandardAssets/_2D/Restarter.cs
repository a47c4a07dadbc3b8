/*
 * Reloads the first loaded scene whenever an object tagged Player enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
namespace UnityStandardAssets._2D
{
    public class Restarter : MonoBehaviour
    {
        void OnTriggerEnter2D(Collider2D other)
        {
            if(other.tag == "Player")
                SceneManager.LoadScene(SceneManager.GetSceneAt(0).path);
        }
    }
}
