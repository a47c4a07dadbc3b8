using UnityEngine;

public class DestroyFX : MonoBehaviour {

	public float time;
	// Use this for initialization
	void Start () {
		// Destroys this object time seconds after Start runs.
		Destroy (gameObject,time);
	}
}
