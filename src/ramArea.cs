/*
 * Runs a cutscene sequence that is driven by the shared static TextManager.index. Each frame,
 * datum characters 7 to 13 are turned to face the player, and each character's animation state is
 * set from the current dialogue index. The scene moves in stages. When dialogue reaches index 9,
 * 11 or 13 and the matching enemyHolder group has no children left, the matching cell opens, the
 * gate is released, the player enters cutscene mode and the next dialogue line is typed. A final
 * stage at index 15 runs only after isEnding has been called.
 */
using UnityEngine;

public class ramArea : MonoBehaviour
{
    public GameObject[] enemyHolder;
    public GameObject dialogThings;
    public GameObject player;
    /// <summary>
    /// Needs at least 14 entries. Each entry's first child holds the character's body Animator, and
    /// some roots hold a movement Animator too.
    /// </summary>
    public GameObject[] datum;
    public GameObject gate;
    public GameObject[] cellgates;
    /// <summary>
    /// Reused as scratch for whichever Animator is being set. It is fetched again each time instead
    /// of being cached.
    /// </summary>
    private Animator dataAnim;
    private Animator gateAnim;
    private Animator cellGateAnim;
    /// <summary>
    /// Set only through isEnding. It gates the final dialogue stage at index 15.
    /// </summary>
    private bool ending = false;
    void Start()
    {
        // Only the gate Animator is cached. The cell gate and datum Animators are fetched where
        // they are used.
        gateAnim = gate.GetComponent<Animator>();
        
    }
    // Update is called once per frame
    void Update()
    {
        
        // Runs every frame, so these seven characters keep turning to follow the player as it
        // moves.
        datum[7].transform.LookAt(player.transform);
        datum[8].transform.LookAt(player.transform);
        datum[9].transform.LookAt(player.transform);
        datum[10].transform.LookAt(player.transform);
        datum[11].transform.LookAt(player.transform);
        datum[12].transform.LookAt(player.transform);
        datum[13].transform.LookAt(player.transform);
        // Sets the starting poses while the first line shows: datum 0 runs, datum 1 to 6 are
        // afraid, and datum 7 to 13 celebrate.
        if (TextManager.index == 0)
            {
                dataAnim = datum[0].transform.GetChild(0).GetComponent<Animator>();
                dataAnim.SetBool("isRunning",true);
                dataAnim = datum[1].transform.GetChild(0).GetComponent<Animator>();
                dataAnim.SetBool("isAfraid", true);
                dataAnim = datum[2].transform.GetChild(0).GetComponent<Animator>();
                dataAnim.SetBool("isAfraid", true);
                dataAnim = datum[3].transform.GetChild(0).GetComponent<Animator>();
                dataAnim.SetBool("isAfraid", true);
                dataAnim = datum[4].transform.GetChild(0).GetComponent<Animator>();
                dataAnim.SetBool("isAfraid", true);
                dataAnim = datum[5].transform.GetChild(0).GetComponent<Animator>();
                dataAnim.SetBool("isAfraid", true);
                dataAnim = datum[6].transform.GetChild(0).GetComponent<Animator>();
                dataAnim.SetBool("isAfraid", true);
                dataAnim = datum[7].transform.GetChild(0).GetComponent<Animator>();
                dataAnim.SetBool("isCelebrating", true);
                dataAnim = datum[8].transform.GetChild(0).GetComponent<Animator>();
                dataAnim.SetBool("isCelebrating", true);
                dataAnim = datum[9].transform.GetChild(0).GetComponent<Animator>();
                dataAnim.SetBool("isCelebrating", true);
                dataAnim = datum[10].transform.GetChild(0).GetComponent<Animator>();
                dataAnim.SetBool("isCelebrating", true);
                dataAnim = datum[11].transform.GetChild(0).GetComponent<Animator>();
                dataAnim.SetBool("isCelebrating", true);
                dataAnim = datum[12].transform.GetChild(0).GetComponent<Animator>();
                dataAnim.SetBool("isCelebrating", true);
                dataAnim = datum[13].transform.GetChild(0).GetComponent<Animator>();
                dataAnim.SetBool("isCelebrating", true);
            }
        // This runs before the index-9 check below, so at index 9 datum 0's isRunning is first
        // cleared and then set true again in the same frame. Moving the checks around would change
        // which value wins.
        if(TextManager.index >= 1)
        {
            dataAnim = datum[0].transform.GetChild(0).GetComponent<Animator>();
            dataAnim.SetBool("isRunning",false);
            dataAnim.SetBool("isAfraid", true);
        }
        if(TextManager.index == 9)
        {
            dataAnim = datum[0].GetComponent<Animator>();
            dataAnim.SetBool("isRunningAway", true);
            dataAnim = datum[0].transform.GetChild(0).GetComponent<Animator>();
            dataAnim.SetBool("isRunning", true);
        }
        // An empty enemyHolder group means the first enemy group is cleared. Bumping the index
        // from 9 to 10 inside the block makes it fire only once.
        if (enemyHolder[0].transform.childCount == 0 && TextManager.index == 9)
        {
            cellGateAnim = cellgates[0].GetComponent<Animator>();
            cellGateAnim.SetBool("openCell", true);
            gateAnim.SetBool("gateClose", false);
            player.GetComponent<playerController>().isCutscene = true;
            TextManager.index+=1;
            dialogThings.SetActive(true);
            // The dialogue panel's second child must carry the TextManager. After the increment,
            // typing starts on the sentence at the new index.
            dialogThings.transform.GetChild(1).GetComponent<TextManager>().startCoroutine();
            // Datum 1 and 2, the prisoners in the first cell, are sent running through
            // both their root and body Animators.
            dataAnim = datum[1].GetComponent<Animator>();
            dataAnim.SetBool("runAway",true);
            dataAnim = datum[1].transform.GetChild(0).GetComponent<Animator>();
            dataAnim.SetBool("isRunning", true);
            dataAnim = datum[2].GetComponent<Animator>();
            dataAnim.SetBool("runAway", true);
            dataAnim = datum[2].transform.GetChild(0).GetComponent<Animator>();
            dataAnim.SetBool("isRunning", true);
            
        }
        // Second group: fires at index 11 and moves it to 12. This requires the dialogue to have
        // been advanced from 10 to 11 first.
        if (enemyHolder[1].transform.childCount == 0 && TextManager.index == 11)
        {
            cellGateAnim = cellgates[1].GetComponent<Animator>();
            cellGateAnim.SetBool("openCell", true);
            gateAnim.SetBool("gateClose", false);
            player.GetComponent<playerController>().isCutscene = true;
            TextManager.index+=1;
            dialogThings.SetActive(true);
            dialogThings.transform.GetChild(1).GetComponent<TextManager>().startCoroutine();
            dataAnim = datum[3].GetComponent<Animator>();
            dataAnim.SetBool("runAway",true);
            dataAnim = datum[3].transform.GetChild(0).GetComponent<Animator>();
            dataAnim.SetBool("isRunning", true);
            dataAnim = datum[4].GetComponent<Animator>();
            dataAnim.SetBool("runAway", true);
            dataAnim = datum[4].transform.GetChild(0).GetComponent<Animator>();
            dataAnim.SetBool("isRunning", true);
        }
        // Third group: fires at index 13, moves it to 14 and releases datum 5 and 6.
        if (enemyHolder[2].transform.childCount == 0 && TextManager.index == 13)
        {
            cellGateAnim = cellgates[2].GetComponent<Animator>();
            cellGateAnim.SetBool("openCell", true);
            gateAnim.SetBool("gateClose", false);
            player.GetComponent<playerController>().isCutscene = true;
            TextManager.index+=1;
            dialogThings.SetActive(true);
            dialogThings.transform.GetChild(1).GetComponent<TextManager>().startCoroutine();
            dataAnim = datum[5].GetComponent<Animator>();
            dataAnim.SetBool("runAway",true);
            dataAnim = datum[5].transform.GetChild(0).GetComponent<Animator>();
            dataAnim.SetBool("isRunning", true);
            dataAnim = datum[6].GetComponent<Animator>();
            dataAnim.SetBool("runAway", true);
            dataAnim = datum[6].transform.GetChild(0).GetComponent<Animator>();
            dataAnim.SetBool("isRunning", true);
        }
        // Final stage: fires only if isEnding has already been called and the dialogue sits at
        // index 15. It moves the index to 16 and starts that line.
        if(ending && TextManager.index == 15)
        {
            player.GetComponent<playerController>().isCutscene = true;
            TextManager.index+=1;
            dialogThings.SetActive(true);
            dialogThings.transform.GetChild(1).GetComponent<TextManager>().startCoroutine();
        }
    }
    public void isEnding()
    {
        ending = true;
    }
}
