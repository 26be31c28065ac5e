/*
 * Same hooks as guard for this enemy model: Death shows the effect and destroys the parent after
 * 1.5 seconds, and canAttack and cantAttack open and close PlayerHit's damage window.
 */
using UnityEngine;

public class kato : MonoBehaviour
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

    public void cantAttack()
    {
        PlayerHit.canDamage = false;
    }
}
