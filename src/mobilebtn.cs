/*
 * Activates the assigned HUD object when this component starts.
 */
using UnityEngine;

public class mobilebtn : MonoBehaviour {

	public GameObject hud;

	void Start () {

            hud.SetActive(true);


	}
}
