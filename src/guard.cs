/*
 * Gives the guard public hooks: Death shows an effect and destroys the parent 1.5 seconds later,
 * and the other two open and close the shared PlayerHit damage window.
 */
using UnityEngine;

public class guard : MonoBehaviour
{
    public GameObject deathEffect;
    public Transform Parent;
    
    public void Death()
    {
        deathEffect.SetActive(true);
        Destroy(Parent.gameObject, 1.5f);
    }

    public void canAttack()
    {
        PlayerHit.canDamage = true;
    }

    public void cantDamage()
    {
        PlayerHit.canDamage = false;
    }
}
