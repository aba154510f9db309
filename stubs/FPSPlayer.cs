// Stands in for the parts of the Realistic FPS Prefab asset that the game's scripts call.
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public GameObject playerObj;
}

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints = 100f;
    public WeaponEffects WeaponEffectsComponent;

    public void ApplyDamage(float damage, Transform attacker, bool isMeleeAttack)
    {
        hitPoints = Mathf.Clamp(hitPoints - damage, 0f, hitPoints);
    }
}

public class WeaponEffects : MonoBehaviour
{
    public void ExplosionEffect(Vector3 position)
    {
        Debug.Log("Explosion at " + position);
    }
}
