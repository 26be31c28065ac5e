/*
 * The start: does the host's part that the engine and the scene files would do. It builds the objects of the
 * MainMenu and Introduction scenes that their scripts look up, runs frames, clicks New game, plays through the
 * dialogue with Space and ends once CPUIntro is loaded.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The same array is handed to the TextManager below, so the loop can compare the shown text with
// lines[TextManager.index] to tell when a line is fully typed.
string[] lines =
{
    "Hello? Can you hear me?", "You have been asleep for a long time.", "The system is failing.",
    "Something has taken over its parts.", "Only you can reach them now.", "Follow the light.", "Go!",
};
MainMenu menu = null;
GameObject newGame = null, fade = null;
TextMeshProUGUI text = null;

// Set before the first LoadScene, which looks the name up here to fill buildIndex.
SceneManager.buildScenes = new[] { "MainMenu", "Introduction", "CPUIntro", "RamArea", "credits" };
// Runs inside every LoadScene call, after the previous scene's objects are destroyed, and stores
// the menu, newGame, text and fade objects that the code below reads.
SceneManager.sceneLoaded += scene =>
{
    Console.WriteLine("Scene: " + scene.name);
    if (scene.name == "MainMenu")
    {
        menu = Make("MainMenu").AddComponent<MainMenu>();
        menu.gameObject.AddComponent<AudioSource>().Play();
        menu.SFXObjects = new GameObject[3];
        for (int i = 0; i < 3; i++)
            (menu.SFXObjects[i] = Make("SFX")).AddComponent<AudioSource>();
        menu.music = new[] { new Sprite(), new Sprite() };
        menu.sfx = new[] { new Sprite(), new Sprite() };
        menu.transition = Make("transition", null, false);
        foreach (string name in new[] { "Music", "sfx", "newGame", "credits", "quitGame" })
        {
            GameObject button = Make(name);
            Make("icon", button.transform).AddComponent<Image>();
            if (name == "newGame")
                newGame = button;
        }
    }
    else if (scene.name == "Introduction")
    {
        GameObject dialog = Make("dialog");
        Transform button = Make("button", Make("frame", Make("box", dialog.transform).transform).transform).transform;
        button.gameObject.AddComponent<Button>();
        var manager = Make("textManager", dialog.transform).AddComponent<TextManager>();
        manager.gameObject.AddComponent<AudioSource>();
        manager.nextButton = Make("next", button);
        manager.textDisplay = text = manager.gameObject.AddComponent<TextMeshProUGUI>();
        manager.sentences = lines;
        manager.typingSpeed = 0.03f;
        fade = Make("transition", null, false);
        var step = fade.AddComponent<transition>();
        step.dialog = dialog;
        step.textMgr = manager.gameObject;
        Make("Introduction").AddComponent<Introduction>().transition = fade;
    }
};

SceneManager.LoadScene("MainMenu");
// One frame lets the MainMenu script's Start run before the click.
Engine.Frame();
// The click is simulated by marking newGame as the selected object and calling Onclick.
EventSystem.current.currentSelectedGameObject = newGame;
menu.Onclick();
// Frames keep running until Introduction is active; its sceneLoaded branch has then filled text
// and fade.
while (SceneManager.GetActiveScene().name != "Introduction")
    Engine.Frame();
while (true)
{
    // TextManager.index is static; frames run until the current sentence is fully shown.
    while (text.text != lines[TextManager.index])
        Engine.Frame();
    Console.WriteLine("  " + text.text);
    // Once the transition object is active the dialogue is over and no further Space is pressed.
    if (fade.activeSelf)
        break;
    // The key counts as pressed for exactly one frame, because Engine.Frame clears Input.down at
    // its end.
    Input.down.Add(KeyCode.Space);
    Engine.Frame();
}
// The exit code is 0 only if toCPUArea made CPUIntro the active scene.
fade.GetComponent<transition>().toCPUArea();
return SceneManager.GetActiveScene().name == "CPUIntro" ? 0 : 1;

// Inactive objects get no Start or Update from Engine.Frame; a null parent leaves the object at
// the root.
static GameObject Make(string name, Transform parent = null, bool active = true)
{
    var made = new GameObject(name);
    made.transform.SetParent(parent);
    made.SetActive(active);
    return made;
}
