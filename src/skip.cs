/*
 * Loads the scene named Menu whenever skipMovie is called. Start does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class skip : MonoBehaviour {
	// Use this for initialization
	public void Start () {
		
	}

	public void skipMovie(){
		SceneManager.LoadScene ("Menu");
	}
		
}
