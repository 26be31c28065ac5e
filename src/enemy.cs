/*
 * Moves a NavMesh enemy through three distance bands around the player and counts down its health
 * on weapon hits. Update does nothing but clear the attack trigger while the player is in a
 * cutscene. Otherwise it stops at zero health and sets the die flag. If alive, it chases, stands
 * and attacks on a cooldown, or idles, by distance. OnTriggerEnter takes one health per weapon
 * entry, but only while the player's shared attacking flag is set.
 */
using UnityEngine;
using UnityEngine.AI;

public class enemy : MonoBehaviour
{
    private Transform Player;
    public float distanceBeforeAttack;
    public float distanceBetweenPlayer;
    public float speed;
    public int health;
    private GameObject kato;
    private Animator enemyAnim;
    private float attackDelay = 1.2f;
    private float attackCooldown;
    public NavMeshAgent agent;

    void Start()
    {
        // The tagged object is a container, and Update reads the player controller from its child
        // 1.
        Player = GameObject.FindGameObjectWithTag("Player").transform;
        attackCooldown = 0;
        kato = transform.GetChild(0).gameObject;
        enemyAnim = kato.GetComponent<Animator>();
    }

    void Update()
    {
        if(!Player.GetChild(1).gameObject.GetComponent<playerController>().isCutscene)
        {
            agent.isStopped = false;
            if (health <= 0)
            {
                agent.isStopped = true;
                if (!enemyAnim.GetBool("die"))
                    enemyAnim.SetBool("die", true);
            }
            else
            {
                // Keeps the enemy's own height so that LookAt turns it level. The distance checks
                // still use the player's full 3D position.
                Vector3 tempPlayerPos = new Vector3(Player.position.x, transform.position.y, Player.position.z);
                // With distanceBeforeAttack 2 and distanceBetweenPlayer 10, the enemy chases at 6,
                // attacks at 1.5 and idles at 12. A distance of exactly 2 falls through to idle.
                if (Vector3.Distance(transform.position, Player.position) < distanceBetweenPlayer && Vector3.Distance(transform.position, Player.position) > distanceBeforeAttack)
                {
                    // Leaving attack range clears the cooldown, so the enemy attacks at once when
                    // it next comes close.
                    attackCooldown = 0;
                    enemyAnim.SetBool("isWalking", true);
                    agent.SetDestination(tempPlayerPos);
                }
                else if (Vector3.Distance(transform.position, Player.position) < distanceBeforeAttack)
                {
                    agent.isStopped = true;
                    transform.LookAt(tempPlayerPos);
                    enemyAnim.SetBool("isWalking", false);
                    if (attackCooldown <= 0)
                    {
                        Debug.Log("attack!");
                        // Waits 1.2 seconds between attacks. The timer only counts down while the
                        // player stays in attack range.
                        attackCooldown = attackDelay;
                        enemyAnim.SetTrigger("attack");
                    }
                    else
                        attackCooldown -= Time.deltaTime;
                }
                else
                {
                    agent.isStopped = true;
                    enemyAnim.SetBool("isWalking", false);
                }
            }
        }
        else
        {
            enemyAnim.ResetTrigger("attack");
        }
    }

    private void OnTriggerEnter(Collider hit)
    {
        // weaponCollisionDetector.attacking is set and cleared by playerController's attack window
        // methods.
        if(weaponCollisionDetector.attacking && hit.gameObject.CompareTag("weapon"))
        {
            health--;
            Debug.Log("Enemy is hit!");
        }
    }
}
