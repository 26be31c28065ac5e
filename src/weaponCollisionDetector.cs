/*
 * Resizes an enemy health bar when a weapon trigger touches an object tagged "enemy". It reads
 * that enemy's current health and sets the bar mask's width to that fraction of the mask's
 * starting width. The maximum health used for the fraction comes from the object's name: 2 for
 * names containing "enemy" and 8 for names containing "guard". When health is 0 or less, the bar
 * is hidden.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class weaponCollisionDetector : MonoBehaviour
{
    public TextMeshProUGUI enemyName;
    public GameObject player;
    public GameObject EnemyHealth;
    private Animator anim;
    public RectTransform Mask;
    /// <summary>
    /// Full mask width, captured once in Start before any hit shrinks it, so every resize is
    /// measured against the full bar.
    /// </summary>
    private float MaskWidth;
    private int enemyhealth;
    public static bool attacking;
    void Start()
    {   
        MaskWidth = Mask.sizeDelta.x;
        attacking = false;
        anim = player.GetComponent<Animator>();
        
    }
    private void OnTriggerEnter(Collider other) 
    {
        if (other.CompareTag("enemy"))
        {
            enemyhealth = other.gameObject.GetComponent<enemy>().health;
            // An enemy already at 0 or less hides the bar instead of drawing an empty one. Its
            // name and width are left as they were.
            if(other.gameObject.GetComponent<enemy>().health <= 0)
            {
                EnemyHealth.SetActive(false);
            }
            else
            {
                // A later living enemy brings back a bar that was hidden by a dead one.
                if(!EnemyHealth.activeSelf)
                {
                    EnemyHealth.SetActive(true);
                }
                if(other.gameObject.name.Contains("enemy"))
                {
                    enemyName.text = "Overgrown Bug";
                    Vector2 temp = Mask.sizeDelta;
                    // Example: health 1 of max 2 with a 200-wide mask gives 1/2*200 = 100, so the
                    // bar is half width.
                    temp.x = healthBarWidth(enemyhealth,2,MaskWidth);
                    Mask.sizeDelta = temp;
                    Debug.Log(enemyhealth + "/2*" + MaskWidth + " = " + temp.x);
                    Debug.Log(healthBarWidth(enemyhealth,2,MaskWidth));
                }
                else if(other.gameObject.name.Contains("guard"))
                {
                    enemyName.text = "Corrupted Guard";
                    Vector2 temp = Mask.sizeDelta;
                    // Example: health 6 of max 8 with a 200-wide mask gives 150.
                    temp.x = healthBarWidth(enemyhealth,8,MaskWidth);
                    Mask.sizeDelta = temp;
                    Debug.Log(enemyhealth + "/8*" + MaskWidth + " = " + temp.x);
                    Debug.Log(healthBarWidth(enemyhealth,8,MaskWidth));
                }
            }
        }
        
    }
    private float healthBarWidth(int health, int maxhealth, float width)
    {
        // health is cast to float first, because integer division would turn 1/2 into 0 and
        // empty the bar.
        return (((float)health / maxhealth)*width);   
    }   
}
