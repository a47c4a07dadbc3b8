using UnityEngine;
using UnityEngine.SceneManagement;


public class instanciateSondScript : MonoBehaviour {
	public GameObject music ;
	/// <summary>
	/// Static, so the count survives scene loads and is shared by every instance.
	/// </summary>
	public static  int levelsLoaded = 0;
	// Use this for initialization
	void Awake () {

		// Survives scene loads, so OnLevelWasLoaded keeps counting.
		DontDestroyOnLoad (this);

		// Music starts only while fewer than two scene loads have been counted.
		if (levelsLoaded <= 1) {
			Camera.main.GetComponent<AudioSource> ().Play ();
			Instantiate (music, this.transform.position, Quaternion.identity);
		}
	}

	// Update is called once per frame
	void Update () {

	}
	void OnLevelWasLoaded(int level) { 
		levelsLoaded++;
	}


}
