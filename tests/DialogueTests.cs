/*
 * Dialogue tests: a TextManager with two short lines is built under a dialog panel in the
 * Introduction scene and driven with frames and Space presses, checking the typed text, the static
 * TextManager.index, the click sound and the panel, then the Introduction and transition scripts
 * that lead to CPUIntro.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DialogueTests : Host
{
    private readonly GameObject panel;
    private readonly TextManager manager;

    public DialogueTests()
    {
        // LoadScene first destroys every object left by earlier tests.
        SceneManager.LoadScene("Introduction");
        panel = Make("dialog");
        manager = Add<TextManager>("text", panel);
        manager.gameObject.AddComponent<AudioSource>();
        manager.textDisplay = manager.gameObject.AddComponent<TextMeshProUGUI>();
        manager.sentences = new[] { "abc", "de" };
        manager.typingSpeed = 0.05f;
        manager.nextButton = Make("next", Add<Button>("button", Make("frame", Make("box", panel))).gameObject);
    }

    private string Shown => manager.textDisplay.text;

    [Fact]
    public void TypesEachLineAndMovesOnWithSpaceUntilTheEnd()
    {
        // The first frame already shows one letter, and each further 0.05 s (3 frames) adds one.
        Engine.Frame();
        Assert.Equal("a", Shown);
        Engine.Run(0.05f);
        Assert.Equal("ab", Shown);
        Engine.Run(0.05f);
        Assert.Equal("abc", Shown);
        Assert.False(manager.GetComponent<AudioSource>().isPlaying);

        Press(KeyCode.Space);
        Assert.True(manager.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, TextManager.index);
        Assert.Equal("d", Shown);

        // Space during typing must show the whole line at once, and more frames add nothing.
        Press(KeyCode.Space);
        Assert.Equal("de", Shown);
        Engine.Run(0.2f);
        Assert.Equal("de", Shown);

        // Past the last line the index stops at 2 and the panel is hidden; further Space changes
        // nothing.
        Press(KeyCode.Space);
        Assert.Equal(2, TextManager.index);
        Assert.False(panel.activeSelf);
        Press(KeyCode.Space);
        Assert.Equal(2, TextManager.index);
    }

    [Fact]
    public void StopHaltsTypingAndStartTypesTheCurrentLine()
    {
        Engine.Frame();
        manager.stopCoroutine();
        Engine.Run(0.5f);
        Assert.Equal("a", Shown);

        TextManager.index = 1;
        manager.startCoroutine();
        Engine.Run(0.5f);
        Assert.Equal("de", Shown);
    }

    [Fact]
    public void IntroductionShowsTheTransitionAtLineSixAndItLeadsToCPUIntro()
    {
        // Both are switched off so the manager does not type while the transition is tested.
        panel.SetActive(false);
        manager.gameObject.SetActive(false);
        GameObject fade = Make("transition", active: false);
        var step = fade.AddComponent<transition>();
        step.dialog = panel;
        step.textMgr = manager.gameObject;
        Add<Introduction>("Introduction").transition = fade;

        // The transition must appear at index 6 and not at 5.
        TextManager.index = 5;
        Engine.Frame();
        Assert.False(fade.activeSelf);
        TextManager.index = 6;
        Engine.Frame();
        Assert.True(fade.activeSelf);

        step.startDialog();
        Assert.True(step.dialog.activeSelf && step.textMgr.activeSelf);
        Assert.False(fade.activeSelf);
        step.toCPUArea();
        Assert.Equal("CPUIntro", SceneManager.GetActiveScene().name);
    }
}
