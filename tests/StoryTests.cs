/*
 * Steps the CPUIntro and RamArea cutscenes by setting the static dialogue index and running
 * frames, then checks what the camera follower, map, tutorial and RamArea cutscene script do at
 * each line. The follower must pick the speaker's name, name-holder width, portrait slot, sprite
 * and camera offset from the index alone. RamArea builds a cutscene object by hand with three
 * enemy groups, fourteen datum objects and the gates. Its two tests check that a cell opens and
 * dialogue resumes only when a group is beaten and the index has reached that group's line.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests : Host
{
    /// <summary>
    /// Reads the sprite shown in portrait slot i; different speakers use slot 0 and slot 1.
    /// </summary>
    private Sprite Portrait(int i) => follow.charImageContainer[i].GetComponent<Image>().sprite;
    private float HolderWidth => follow.nameHolder.GetComponent<RectTransform>().sizeDelta.x;

    [Fact]
    public void CPUIntroCameraShowsEachSpeakerAndFollowsThePlayer()
    {
        Level("CPUIntro");
        TextManager.index = 1;
        Engine.Frame();
        // The holder width follows the speaker: 310 for Daeta, 260 for ????, and 710 for Master
        // Rubrix.
        Assert.Equal(("Daeta", 310f), (follow.charName.text, HolderWidth));
        Assert.True(follow.charImageContainer[0].activeSelf);
        Assert.Same(follow.charImages[1], Portrait(0));

        TextManager.index = 2;
        Vector3 from = camera.transform.position;
        Engine.Frame();
        Assert.Equal(("????", 260f), (follow.charName.text, HolderWidth));
        Assert.False(follow.charImageContainer[0].activeSelf);
        Assert.Same(follow.charImages[2], Portrait(1));
        Near(new Vector3(-38, 30, -1.5f), follow.offset);
        // In one frame the camera covers half the way from its last position to the player plus
        // the offset, so it lands on the midpoint of the two.
        Near((from + player.transform.position + follow.offset) * 0.5f, camera.transform.position);

        TextManager.index = 4;
        Engine.Frame();
        Assert.Equal(("Master Rubrix", 710f), (follow.charName.text, HolderWidth));
        foreach ((int index, Vector3 offset) in new[] { (7, new Vector3(-22, 35, 0)), (17, new Vector3(-12, 15, 0)) })
        {
            TextManager.index = index;
            Engine.Frame();
            Near(offset, follow.offset);
        }
        controller.isCutscene = false;
        Engine.Frame();
        Near(new Vector3(2.4f, 30, 0), follow.offset);
    }

    [Fact]
    public void MapLessonBlinksEachLocationThenGivesTheMapBack()
    {
        Level("CPUIntro");
        Transform panel = map.transform.GetChild(0);
        // Reads whether each of the panel's first four children is active.
        bool[] Shown() => Enumerable.Range(0, 4).Select(i => panel.GetChild(i).gameObject.activeSelf).ToArray();
        TextManager.index = 11;
        Engine.Frame();
        Assert.All(follow.locations, b => Assert.False(b.interactable));
        Assert.True(map.activeSelf);
        Assert.Equal(new[] { false, true, false, false }, Shown());
        Assert.True(Anim(follow.locations[2].gameObject, "isBlink"));
        foreach ((int index, int from, int to) in new[] { (12, 2, 3), (13, 3, 4), (14, 4, 0) })
        {
            TextManager.index = index;
            Engine.Frame();
            Assert.False(Anim(follow.locations[from].gameObject, "isBlink"));
            Assert.True(Anim(follow.locations[to].gameObject, "isBlink"));
        }
        TextManager.index = 15;
        Engine.Frame();
        Assert.All(follow.locations, b => Assert.True(b.interactable));
        Assert.True(Anim(panel.gameObject, "close"));
        Assert.Equal(new[] { true, true, true, true }, Shown());
    }

    [Fact]
    public void TutorialPagesThroughItsClipsThenHandsBackControl()
    {
        Level("CPUIntro");
        var guide = tutorialObject.GetComponent<tutorial>();
        TextManager.index = 19;
        Engine.Frame();
        Assert.True(tutorialObject.activeSelf);
        // Opening the tutorial resets the dialogue index to -1; the first clip is checked a frame
        // later.
        Assert.Equal(-1, TextManager.index);
        Engine.Frame();
        Assert.Same(guide.tutorialClip[0], guide.tutorialPlayer.clip);

        // D pages forward and A pages back; the second A still leaves clip 0, so paging stops at
        // the first clip.
        Press(KeyCode.D);
        Assert.Same(guide.tutorialClip[1], guide.tutorialPlayer.clip);
        Assert.Equal("dash", guide.instruction.text);
        Press(KeyCode.A);
        Press(KeyCode.A);
        Assert.Same(guide.tutorialClip[0], guide.tutorialPlayer.clip);
        Assert.Equal("move", guide.instruction.text);

        // Two hints on from the move page reach the attack page; D there closes the tutorial,
        // clears both cutscene flags and shows the HUD.
        guide.OnNextHint();
        guide.OnNextHint();
        Assert.Equal("attack", guide.instruction.text);
        Assert.True(controller.isCutscene);
        Press(KeyCode.D);
        Assert.False(follow.isCutScene || controller.isCutscene || tutorialObject.activeSelf);
        Assert.True(hud.activeSelf);
    }

    /// <summary>
    /// Builds the RamArea cutscene: three groups with one enemy each, placed 50 units out, and
    /// fourteen datum objects along z = 5 with x equal to their index. Each datum has a body child
    /// holding an Animator, and the gate and three cell gates are added. Only the first seven datum
    /// objects get an Animator of their own, which carries their runAway trigger. A frame runs so
    /// the script's start code sees all of it.
    /// </summary>
    private ramArea RamArea()
    {
        Level("RamArea");
        var ram = Add<ramArea>("cutscene");
        ram.player = player;
        ram.dialogThings = dialog;
        ram.enemyHolder = Enumerable.Range(0, 3).Select(i => Make("group")).ToArray();
        foreach (GameObject group in ram.enemyHolder)
            Enemy("enemy", 2, new Vector3(50, 0, 0), group);
        ram.datum = Enumerable.Range(0, 14).Select(i => Make("datum")).ToArray();
        for (int i = 0; i < 14; i++)
        {
            ram.datum[i].transform.position = new Vector3(i, 0, 5);
            Add<Animator>("body", ram.datum[i]);
            if (i < 7)
                ram.datum[i].AddComponent<Animator>();
        }
        ram.gate = Add<Animator>("gate").gameObject;
        ram.cellgates = Enumerable.Range(0, 3).Select(i => Add<Animator>("cell").gameObject).ToArray();
        Engine.Frame();
        return ram;
    }

    /// <summary>
    /// Reads a parameter on a datum's body child rather than on the datum itself.
    /// </summary>
    private bool Body(ramArea ram, int datum, string parameter) => Anim(ram.datum[datum].transform.GetChild(0).gameObject, parameter);

    [Fact]
    public void RamAreaOpensTheFirstCellOnceItsGroupIsBeaten()
    {
        ramArea ram = RamArea();
        Assert.True(Body(ram, 0, "isRunning"));
        Assert.All(Enumerable.Range(1, 6), i => Assert.True(Body(ram, i, "isAfraid")));
        Assert.All(Enumerable.Range(7, 7), i => Assert.True(Body(ram, i, "isCelebrating")));
        // Datum 7 sits at (7, 0, 5), so a forward of (-7, 0, -5) normalized points it at the
        // origin.
        Near(new Vector3(-7, 0, -5).normalized, Forward(ram.datum[7]));

        var gateTrigger = Add<gateTrigger>("gate trigger");
        gateTrigger.gates = ram.gate;
        Engine.Run(0.5f);
        // The gate closes when the container's collider enters the trigger half a second in.
        gateTrigger.gameObject.SendMessage("OnTriggerEnter", container.AddComponent<Collider>());
        Assert.True(Anim(ram.gate, "gateClose"));

        TextManager.index = 8;
        text.textDisplay.text = "line 8";
        Press(KeyCode.Space);
        Engine.Run(0.5f);
        Assert.Equal(9, TextManager.index);
        Assert.False(controller.isCutscene || dialog.activeSelf || Anim(ram.cellgates[0], "openCell"));
        Assert.Equal("l", text.textDisplay.text);

        Object.Destroy(ram.enemyHolder[0].transform.GetChild(0).gameObject);
        // Two frames are needed because Object.Destroy removes the enemy only at the end of the
        // frame, so the group shows as empty on the next one.
        Engine.Frame();
        Engine.Frame();
        Assert.True(Anim(ram.cellgates[0], "openCell"));
        Assert.False(Anim(ram.gate, "gateClose"));
        Assert.True(controller.isCutscene && dialog.activeSelf);
        Assert.Equal(10, TextManager.index);
        Assert.All(new[] { 1, 2 }, i => Assert.True(Anim(ram.datum[i], "runAway") && Body(ram, i, "isRunning")));
        Engine.Run(0.5f);
        Assert.Equal("line 10", text.textDisplay.text);
    }

    [Fact]
    public void RamAreaOpensLaterCellsAndTheEndingOnlyInTurn()
    {
        ramArea ram = RamArea();
        foreach (GameObject group in ram.enemyHolder.Skip(1))
            Object.Destroy(group.transform.GetChild(0).gameObject);
        TextManager.index = 10;
        Engine.Run(0.1f);
        Assert.False(Anim(ram.cellgates[1], "openCell"));
        foreach ((int index, int cell, int datum) in new[] { (11, 1, 3), (13, 2, 5) })
        {
            TextManager.index = index;
            Engine.Frame();
            Assert.True(Anim(ram.cellgates[cell], "openCell"));
            Assert.Equal(index + 1, TextManager.index);
            Assert.True(Anim(ram.datum[datum], "runAway") && Anim(ram.datum[datum + 1], "runAway"));
        }

        TextManager.index = 15;
        Engine.Run(0.1f);
        Assert.Equal(15, TextManager.index);
        var ending = Add<endingTrigger>("ending");
        ending.cutsceneScript = ram.gameObject;
        // The ending trigger ignores an enemy collider and advances from 15 to 16 only for the
        // container's collider.
        ending.gameObject.SendMessage("OnTriggerEnter", Touch("enemy"));
        Engine.Frame();
        Assert.Equal(15, TextManager.index);
        ending.gameObject.SendMessage("OnTriggerEnter", container.AddComponent<Collider>());
        Engine.Frame();
        Assert.Equal(16, TextManager.index);
        Assert.True(controller.isCutscene && dialog.activeSelf);

        TextManager.index = 28;
        Engine.Frame();
        Assert.False(controller.isCutscene);
    }

    [Fact]
    public void RamAreaCameraShowsEachSpeaker()
    {
        RamArea();
        // Each row gives a dialogue line, the speaker name, the portrait slot and the charImages
        // index that slot must show.
        foreach ((int index, string name, int portrait, int image) in
                 new[] { (1, "Daeta", 0, 1), (2, "????", 1, 3), (5, "????", 1, 4), (16, "????", 1, 4), (19, "Data", 1, 4) })
        {
            TextManager.index = index;
            Engine.Frame();
            Assert.Equal(name, follow.charName.text);
            Assert.True(follow.charImageContainer[portrait].activeSelf);
            Assert.Same(follow.charImages[image], Portrait(portrait));
        }
    }
}
