/*
 * Takes damage from enemy weapons that enter this trigger, and only while the shared canDamage
 * flag is open.
 */
using UnityEngine;

public class PlayerHit : MonoBehaviour
{
    private GameObject player;
    /// <summary>
    /// Opened and closed by guard and kato through their public methods. Each hit closes it, so one
    /// opening deals damage at most once.
    /// </summary>
    public static bool canDamage;

    void Start()
    {
        player = transform.GetChild(1).gameObject;
    }

    private void OnTriggerEnter(Collider collision)
    {
        if(collision.CompareTag("spiderWeapon"))
        {
            if(canDamage)
            {
                // A spider weapon costs 2 health and a guard weapon costs 10.
                HUD.health.decreaseHealth(2);
                canDamage = false;
            }
        }
        if(collision.CompareTag("guardWeapon"))
        {
            if(canDamage)
            {
                HUD.health.decreaseHealth(10);
                canDamage = false;
            }
        }

    }
}
