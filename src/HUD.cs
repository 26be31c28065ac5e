/*
 * Runs the in-game HUD and the health model behind it. HUD.Start finds the scrolling inner image
 * and the bar mask by child position, keeps the mask's starting width as full health, and puts a
 * fresh Health in the static field that PlayerHit and playerController read. Update then sizes the
 * mask from normalized health each frame, and the public methods change health and open or close
 * the map, toggling the player's cutscene flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HUD : MonoBehaviour
{
    public GameObject[] playerIcons;
    public GameObject player;
    public GameObject Map;
    private RawImage hudInner;
    private RectTransform Mask;
    private float MaskWidth;
    public static Health health;

    void Start()
    {
        // Both lookups depend on the exact child layout under this object: the image is five
        // levels down on first children, and the mask is four.
        hudInner = transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<RawImage>();
        Mask = transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<RectTransform>();
        MaskWidth = Mask.sizeDelta.x;
        // Built again on every Start, so each scene load resets health to the maximum for all
        // readers of the static field.
        health = new Health();
    }

    void Update()
    {
        if(!player.GetComponent<playerController>().isCutscene)
            playerIcons[SceneManager.GetActiveScene().buildIndex - 2].SetActive(true);

        Rect uvRect = hudInner.uvRect;
        // Scrolls the image 0.2 UV units per second to the left.
        uvRect.x -= 0.2f * Time.deltaTime;
        hudInner.uvRect = uvRect;
        Vector2 tempSize = Mask.sizeDelta;
        // For example, with a 300 wide mask and 70 health, the width becomes 0.7 × 300 = 210.
        tempSize.x = health.getHealthNormalized() * MaskWidth;
        Mask.sizeDelta = tempSize;
    }

    public void decreaseHealth()
    {
        health.decreaseHealth(10);
    }

    public void openMap()
    {
        player.GetComponent<playerController>().setCutscence();
        Map.SetActive(true);
    }

    public void closeMap()
    {
        player.GetComponent<playerController>().setCutscence();
        // The map is not deactivated here; this only fires the close trigger on the map's first
        // child.
        Map.transform.GetChild(0).GetComponent<Animator>().SetTrigger("close");
    }
}

public class Health
{
    public const int HEALTHMAX = 100;
    private float healthAmount;
    public Health()
    {
        healthAmount = HEALTHMAX;
    }
    
    public void decreaseHealth (int amount)
    {
        if(healthAmount >= 0)
            healthAmount = Mathf.Max(healthAmount - amount, 0);
    }

    public float getHealth()
    {
        return healthAmount;
    }
    public float getHealthNormalized()
    {
        // The division is in float because healthAmount is a float, so 70 gives 0.7.
        return healthAmount/HEALTHMAX;
    }
}
