/*
 * Drives the player in three modes. In gameplay, Update handles attack input, movement of the
 * PlayerContainer, dashing and the switch to death. In cutscenes it hides the HUD and decides by
 * scene and TextManager.index when to return to gameplay. The remaining public methods are hooks
 * that play sounds, flip the cutscene flag, handle death screen buttons, and open or close the
 * attack and dash windows. Those windows share canDash, isAttacking, the animator's canRun flag
 * and the static weaponCollisionDetector.attacking flag with the enemies.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class playerController : MonoBehaviour
{
    public GameObject PlayerContainer;
    public GameObject deathScreen;
    public GameObject HuD;
    private Animator anim;
    private string previousScene;
    private AudioSource swordAud;
    public AudioClip[] playerFX;
    private float moveHorizontal, moveVertical;
    private Vector3 movement;
    private Vector3 dontMove;
    public float movementSpeed;
    private float dashSpeed;
    private float resetSpeed;
    private bool canDash;
    public bool isCutscene, isAttacking;


    void Start()
    {
        // Sets gravity for the whole physics scene, not just the player.
        Physics.gravity = new Vector3(0, -500, 0);
        swordAud = gameObject.GetComponent<AudioSource>();
        canDash = true;
        resetSpeed = movementSpeed;
        // For example, a movementSpeed of 8 gives a dash speed of 18, and resetSpeed keeps 8 so
        // the dash can be undone.
        dashSpeed = movementSpeed * 2.25f;
        isAttacking = false;
        anim = GetComponent<Animator>();
        transform.position = PlayerContainer.transform.position;
        // Every scene starts in cutscene mode with the dialog index at 0.
        TextManager.index = 0;
        isCutscene = true;
    }

    void Update()
    {
        moveHorizontal = Input.GetAxisRaw("Horizontal");
        moveVertical = Input.GetAxisRaw("Vertical");
        movement = new Vector3(moveHorizontal, 0, moveVertical);

        if (!isCutscene)
        {
            Debug.Log(HUD.health.getHealth());
            if (!HuD.activeSelf)
            {
                HuD.SetActive(true);
            }
            if(HUD.health.getHealth() <= 0 && !deathScreen.activeSelf)
            {
                // Entering cutscene mode stops input and hides the HUD on the next frame, while
                // the die animation plays.
                isCutscene = true;
                anim.SetBool("die", true);
            }
            if (!isAttacking)
            {
                // Attacks are ignored while a click lands on UI, so HUD buttons don't swing the
                // weapon.
                if ((Input.GetKeyDown(KeyCode.RightShift) || (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())))
                {
                    canDash = false;
                    movementSpeed = resetSpeed;
                    anim.SetTrigger("attack");
                }
            }

            if ((movement != Vector3.zero) && (HUD.health.getHealth() > 0))
            {
                dontMove = Vector3.zero;
                if (Input.GetKeyDown(KeyCode.Space) && canDash && (anim.GetBool("canRun")))
                {
                    canDash = false;
                    anim.SetTrigger("dash");
                    // A dash needs a fresh key press, canDash, and the animator's canRun flag.
                    // resetCanDash restores the normal speed afterwards.
                    movementSpeed = dashSpeed;
                }

                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(movement), 0.5f);
                if (!isAttacking && anim.GetBool("canRun"))
                {
                    anim.SetBool("isRunning", true);
                    // Normalizing keeps diagonals as fast as straight moves. For example, input
                    // (1, 1) moves the container along (-1, 0, 1)/√2 at movementSpeed.
                    PlayerContainer.transform.position -= ((new Vector3(moveVertical, 0, -moveHorizontal)).normalized) * movementSpeed * Time.deltaTime;
                }
            }
            else
            {
                // Vector3.zero marks "no position saved yet". The first idle frame records the
                // container's position and later idle frames pin it there, until a move clears the
                // mark.
                if (dontMove == Vector3.zero)
                    dontMove = PlayerContainer.transform.position;
                PlayerContainer.transform.position = dontMove;
                anim.SetBool("isRunning", false);
            }
        }
        else
        {
            anim.SetBool("isRunning", false);
            if (HuD.activeSelf)
            {
                HuD.SetActive(false);
            }
            Scene currScene = SceneManager.GetActiveScene();
            switch(currScene.name)
            {
                case "CPUIntro":
                    if(TextManager.index == 19)
                    {
                        // The cameraFollow sits on child 0 of this object's grandparent. Setting
                        // the index to -1 makes it reset the view.
                        transform.parent.parent.GetChild(0).GetComponent<cameraFollow>().tutorial.SetActive(true);
                        TextManager.index = -1;
                    }else
                    {
                        // Stays in cutscene mode until another path clears the flag.
                        isCutscene = true;
                    }
                    break;
                
                case "RamArea":
                    // Gameplay in RamArea resumes only at index 28. cameraFollow also clears the
                    // flag at earlier indices there.
                    if(TextManager.index == 28)
                        isCutscene = false;
                    break;
                    
                
                default:
                    // In other scenes the HUD follows health, and gameplay resumes on the next
                    // frame while health is above zero. At zero health the player stays in
                    // cutscene mode with the HUD hidden.
                    HuD.SetActive(HUD.health.getHealth() > 0);
                    if(HuD.activeSelf)
                        if(isCutscene && HUD.health.getHealth() > 0)
                            isCutscene = false;
                    break;
                    
            }
        }
    }

    /// <summary>
    /// The three clip methods need at least three clips in playerFX: 0 is the dash, 1 the scythe
    /// and 2 footsteps.
    /// </summary>
    public void playFootstep()
    {
        swordAud.clip = playerFX[2];
        swordAud.Play();
    }

    public void playScythe()
    {
        swordAud.clip = playerFX[1];
        swordAud.Play();
    }

    public void playDash()
    {
        swordAud.clip = playerFX[0];
        swordAud.Play();
    }

    public void setCutscence()
    {
        // A toggle, so calls must come in pairs, as HUD.openMap and closeMap do.
        isCutscene = !isCutscene;
    }
    public void deathScreenButtons()
    {
        // Continue reloads the current scene, and quit goes to MainMenu. Any other button name
        // does nothing.
        string eventButton = EventSystem.current.currentSelectedGameObject.name;
        switch(eventButton)
        {
            case "continue":
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;
            case "quit":
                SceneManager.LoadScene("MainMenu");
                break;
        }
    }

    public void showDeathScreen()
    {
        // Clears die so the animation doesn't restart, then swaps the HUD for the death screen.
        anim.SetBool("die", false);
        deathScreen.SetActive(true);
        HuD.SetActive(false);
    }

    public void notattack()
    {
        // Closes the attack window: enemies stop counting hits, and running and dashing are
        // allowed again.
        canDash = true;
        anim.ResetTrigger("attack");
        anim.SetBool("canRun", true);
        weaponCollisionDetector.attacking = false;
        isAttacking = false;
    }

    public void canAttack()
    {
        // Opens the attack window: enemies count weapon hits, and running and dashing are blocked
        // until notattack.
        canDash = false;
        anim.SetBool("isRunning", false);
        anim.SetBool("canRun", false);
        weaponCollisionDetector.attacking = true;
        isAttacking = true;
    }

    public void resetCanDash()
    {
        // Ends a dash: the speed goes back to the saved normal value and dashing is allowed again.
        canDash = true;
        anim.ResetTrigger("dash"); 
        movementSpeed = resetSpeed;
        isAttacking = false;
    }
}
