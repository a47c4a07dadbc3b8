/*
 * Holds the two projectile prefabs; adhreb releases a ranged attack waiting in
 * IFighter.particleEffect.
 */
using UnityEngine;

public class SpecialStrikes : MonoBehaviour {

    public GameObject[] specials;
    public void adhreb()
    {
        GetComponent<IFighter>().ahmed = true;
    }
}
