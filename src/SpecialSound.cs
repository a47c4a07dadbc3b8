/*
 * Holds the clips IFighter plays for its two ranged attacks.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SpecialSound : MonoBehaviour
{

    public AudioClip[] sounds_;

}
