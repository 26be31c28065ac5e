/*
 * Moves the camera after the player and stages the dialog scenes. Update copies the player's
 * cutscene flag, and LateUpdate uses it. Outside cutscenes LateUpdate uses a fixed offset. In a
 * cutscene it switches on the scene name and TextManager.index, and may change the offset, the
 * speaker name and portraits, the map's location highlights, or end the dialog. Then it eases the
 * camera toward the player plus the offset. The index cases run on every frame while the index
 * holds that value, so each one only sets state and is safe to repeat.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class cameraFollow : MonoBehaviour
{
    public GameObject tutorial;
    public GameObject Map;
    public Button[] locations;
    public GameObject[] charImageContainer;
    public GameObject player;
    public GameObject nameHolder;
    public Sprite[] charImages;
    public TextMeshProUGUI charName;
    public float delay;
    public Vector3 offset;
    public bool isCutScene;
    private Animator cameraAnim;
    private RectTransform holder;
    private Animator locationAnim;
    
    private void Start()
    {
        holder = nameHolder.GetComponent<RectTransform>();
        cameraAnim = gameObject.GetComponent<Animator>();
        // Snaps the camera straight to its target so the first frames don't ease in from the
        // scene's starting position.
        transform.position = player.transform.position + offset;
    }
    private void Update()
    {
        // Read in Update so that LateUpdate, which runs after every Update, sees the flag for this
        // frame.
        isCutScene = player.GetComponent<playerController>().isCutscene;
    }
    private void LateUpdate()
    {
        if (!isCutScene)
        {
            offset = new Vector3(2.4f, 30, 0);
        }
        else
        {
            Scene currScene = SceneManager.GetActiveScene();
            switch (currScene.name)
            {
                case "CPUIntro":
                    switch (TextManager.index)
                    {
                        // The player sets index -1 when the CPUIntro tutorial opens. This restores
                        // the default view and hides both portraits.
                        case -1:
                            offset = new Vector3(2.4f, 30, 0);
                            charImageContainer[0].SetActive(false);
                            charImageContainer[1].SetActive(false);
                            break;
                        case 1:
                            // The name holder width follows the character count: "Daeta" has 5.
                            adjustNameHolder(5);
                            charName.text = "Daeta";
                            charImageContainer[1].SetActive(false);
                            charImageContainer[0].SetActive(true);
                            charImageContainer[0].GetComponent<Image>().sprite = charImages[1];
                            break;
                        case 2:
                            adjustNameHolder(4);
                            charName.text = "????";
                            charImageContainer[0].SetActive(false);
                            charImageContainer[1].SetActive(true);
                            charImageContainer[1].GetComponent<Image>().sprite = charImages[2];
                            // Changes the view for the "????" speaker, and the portrait moves to
                            // the second container.
                            offset = new Vector3(-38, 30, -1.5f);
                            break;
                        case 4:
                            adjustNameHolder(13);
                            charName.text = "Master Rubrix";
                            break;
                        case 7:
                            offset = new Vector3(-22, 35, 0f);
                            break;
                        case 11:
                            // Locks every location button and hides map children 0, 2 and 3 while
                            // the locations are shown in turn, starting with location 2 blinking.
                            foreach (Button moveButton in locations)
                            {
                                moveButton.interactable = false;
                            }
                            Map.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                            Map.transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
                            Map.transform.GetChild(0).GetChild(3).gameObject.SetActive(false);
                            Map.SetActive(true);
                            locationAnim = locations[2].gameObject.GetComponent<Animator>();
                            locationAnim.SetBool("isBlink", true);
                            break;
                        case 12:
                            // Stops the location that case 11 started. This case needs case 11 to
                            // have run first, or locationAnim is still unset.
                            locationAnim.SetBool("isBlink", false);
                            locationAnim = locations[3].gameObject.GetComponent<Animator>();
                            locationAnim.SetBool("isBlink", true);
                            break;
                        case 13:
                            // Same hand-off as the last case: location 3 stops blinking and
                            // location 4 starts.
                            locationAnim.SetBool("isBlink", false);
                            locationAnim = locations[4].gameObject.GetComponent<Animator>();
                            locationAnim.SetBool("isBlink", true);
                            break;
                        case 14:
                            // Location 4 stops and location 0 starts, which ends the blinking
                            // sequence.
                            locationAnim.SetBool("isBlink", false);
                            locationAnim = locations[0].gameObject.GetComponent<Animator>();
                            locationAnim.SetBool("isBlink", true);
                            break;
                        case 15:
                            foreach (Button moveButton in locations)
                            {
                                // Undoes case 11: the buttons and the hidden map children come
                                // back, and the map plays its close trigger.
                                moveButton.interactable = true;
                            }
                            Map.transform.GetChild(0).GetComponent<Animator>().SetTrigger("close");
                            Map.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                            Map.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
                            Map.transform.GetChild(0).GetChild(3).gameObject.SetActive(true);
                            offset = new Vector3(-38, 30, -1.5f);
                            break;
                        case 17:
                            offset = new Vector3(-12, 15, 0);
                            break;
                    }
                    break;
                case "RamArea":
                    switch (TextManager.index)
                    {
                        case 1:
                            adjustNameHolder(5);
                            charName.text = "Daeta";
                            // In RamArea the first speaker again uses the first portrait container
                            // with sprite 1.
                            charImageContainer[1].SetActive(false);
                            charImageContainer[0].SetActive(true);
                            charImageContainer[0].GetComponent<Image>().sprite = charImages[1];
                            break;
                        case 2:
                            offset = new Vector3(-9.5f, 20, 0);
                            adjustNameHolder(4);
                            charName.text = "????";
                            charImageContainer[0].SetActive(false);
                            charImageContainer[1].SetActive(true);
                            // The second speaker here uses sprite 3, which case 5 later swaps to
                            // sprite 4.
                            charImageContainer[1].GetComponent<Image>().sprite = charImages[3];
                            break;
                        case 5:
                            charImageContainer[1].GetComponent<Image>().sprite = charImages[4];
                            break;
                        case 9:
                            // Cases 9, 11, 13 and 15 each end the dialog in the same way. Gameplay
                            // resumes, the TextManager on child 1 of the dialog root (three
                            // parents above the first portrait) has its coroutine stopped, and
                            // that root and both portraits are hidden.
                            player.GetComponent<playerController>().isCutscene = false;
                            charImageContainer[0].transform.parent.parent.parent.transform.GetChild(1).GetComponent<TextManager>().stopCoroutine();
                            charImageContainer[0].transform.parent.parent.parent.gameObject.SetActive(false);
                            charImageContainer[0].SetActive(false);
                            charImageContainer[1].SetActive(false);
                            break;
                        case 11:
                            player.GetComponent<playerController>().isCutscene = false;
                            charImageContainer[0].transform.parent.parent.parent.transform.GetChild(1).GetComponent<TextManager>().stopCoroutine();
                            charImageContainer[0].transform.parent.parent.parent.gameObject.SetActive(false);
                            charImageContainer[0].SetActive(false);
                            charImageContainer[1].SetActive(false);
                            break;
                        case 13:
                            player.GetComponent<playerController>().isCutscene = false;
                            charImageContainer[0].transform.parent.parent.parent.transform.GetChild(1).GetComponent<TextManager>().stopCoroutine();
                            charImageContainer[0].transform.parent.parent.parent.gameObject.SetActive(false);
                            charImageContainer[0].SetActive(false);
                            charImageContainer[1].SetActive(false);
                            break;
                        case 15:
                            player.GetComponent<playerController>().isCutscene = false;
                            charImageContainer[0].transform.parent.parent.parent.transform.GetChild(1).GetComponent<TextManager>().stopCoroutine();
                            charImageContainer[0].transform.parent.parent.parent.gameObject.SetActive(false);
                            charImageContainer[0].SetActive(false);
                            charImageContainer[1].SetActive(false);
                            break;
                        case 16:
                            adjustNameHolder(4);
                            charName.text = "????";
                            charImageContainer[0].SetActive(false);
                            charImageContainer[1].SetActive(true);
                            // The second speaker comes back with sprite 4.
                            charImageContainer[1].GetComponent<Image>().sprite = charImages[4];
                            break;
                        case 19:
                            adjustNameHolder(4);
                            // The holder is sized for 4 characters, which matches "Data".
                            charName.text = "Data";
                            break;
                    }
                    break;
            }
        }

        // Each frame moves a fraction delay × deltaTime of the remaining distance. With delay 5 at
        // 50 fps, that is 10% per frame.
        transform.position = Vector3.Lerp(transform.position, player.transform.position + offset, delay * Time.deltaTime);
    }
    private void adjustNameHolder(int nameLength)
    {
        Vector2 tempSize = holder.sizeDelta;
        // For example, 5 characters give 5 × 50 + 60 = 310.
        tempSize.x = (nameLength * 50) + 60;
        holder.sizeDelta = tempSize;
    }
}
