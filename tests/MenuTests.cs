/*
 * Drives the main menu's MainMenu component through its single Onclick handler and checks music,
 * sound effects, scene changes, quitting and hover highlights. Before each call the test selects
 * the button it wants. The constructor builds the menu's audio sources, icon sprites, an inactive
 * transition object and five named buttons, each with an Image child whose sprite shows the toggle
 * state. It then runs one frame so the menu's startup code sees them all.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Host
{
    private readonly MainMenu menu;
    /// <summary>
    /// Maps each button name to its object, so Click can select it and Icon can read the sprite on
    /// its first child.
    /// </summary>
    private readonly Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();

    public MenuTests()
    {
        SceneManager.LoadScene("MainMenu");
        menu = Add<MainMenu>("MainMenu");
        // The music source starts playing, so the first Music click has something to pause.
        menu.gameObject.AddComponent<AudioSource>().Play();
        menu.SFXObjects = new[] { Make("sfx 0"), Make("sfx 1"), Make("sfx 2") };
        foreach (GameObject source in menu.SFXObjects)
            source.AddComponent<AudioSource>();
        menu.music = new[] { new Sprite(), new Sprite() };
        menu.sfx = new[] { new Sprite(), new Sprite() };
        menu.transition = Make("transition", active: false);
        foreach (string name in new[] { "Music", "sfx", "newGame", "credits", "quitGame" })
            Add<Image>("icon", buttons[name] = Make(name));
        Engine.Frame();
    }

    private void Click(string button)
    {
        // Onclick takes no argument, so the chosen button reaches it through the event system's
        // current selection.
        EventSystem.current.currentSelectedGameObject = buttons[button];
        menu.Onclick();
    }

    private Sprite Icon(string button) => buttons[button].transform.GetChild(0).GetComponent<Image>().sprite;

    [Fact]
    public void MusicPausesThenResumes()
    {
        var music = menu.GetComponent<AudioSource>();
        Click("Music");
        Assert.False(music.isPlaying);
        // Sprite index 1 marks the muted state and index 0 the playing state; the sfx toggle uses
        // the same pairing.
        Assert.Same(menu.music[1], Icon("Music"));
        Click("Music");
        Assert.True(music.isPlaying);
        Assert.Same(menu.music[0], Icon("Music"));
    }

    [Fact]
    public void SfxTurnsOffThenOn()
    {
        Click("sfx");
        // Switching effects off is checked through playOnAwake on every effects source rather than
        // through whether they play.
        Assert.All(menu.SFXObjects, o => Assert.False(o.GetComponent<AudioSource>().playOnAwake));
        Assert.Same(menu.sfx[1], Icon("sfx"));
        Click("sfx");
        Assert.All(menu.SFXObjects, o => Assert.True(o.GetComponent<AudioSource>().playOnAwake));
        Assert.Same(menu.sfx[0], Icon("sfx"));
    }

    [Fact]
    public void NewGameShowsTheTransitionAndLoadsIntroductionTwoSecondsLater()
    {
        Click("newGame");
        Assert.True(menu.transition.activeSelf);
        // Running 1.9 s and then 0.1 s pins the load to two seconds: the scene is still MainMenu
        // at 1.9 s and Introduction, at build index 1, at 2.0 s.
        Engine.Run(1.9f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Engine.Run(0.1f);
        Assert.Equal("Introduction", SceneManager.GetActiveScene().name);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void CreditsOpensAndClosesBackToTheMenu()
    {
        Click("credits");
        Assert.Equal("credits", SceneManager.GetActiveScene().name);
        // Closing credits is checked by calling onClose on a freshly added credits component,
        // which must load MainMenu again.
        Add<credits>("credits").onClose();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void QuitQuitsTheApplication()
    {
        int quits = 0;
        Action quit = () => quits++;
        // Counting calls through the quitting event shows Application.Quit was reached exactly
        // once; the handler is removed so later quits are not counted.
        Application.quitting += quit;
        Click("quitGame");
        Application.quitting -= quit;
        Assert.Equal(1, quits);
    }

    [Fact]
    public void HoverShowsTheHighlight()
    {
        // The highlight is a child added inactive; pointer enter must show it and pointer exit
        // hide it.
        var hover = Add<MenuButtons>("button");
        GameObject highlight = Make("highlight", hover.gameObject, active: false);
        hover.OnPointerEnter(new PointerEventData());
        Assert.True(highlight.activeSelf);
        hover.OnPointerExit(new PointerEventData());
        Assert.False(highlight.activeSelf);
    }
}
