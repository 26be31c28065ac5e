/*
 * Base of the test classes, doing the part of the engine and scene files: its constructor resets
 * static state that outlives a test, and Level loads a scene, builds the player, camera, HUD, map,
 * tutorial and dialogue objects with the fields the scripts need, then runs one frame. Helpers
 * make tagged objects, press keys for one frame, build enemies and contacts, and read rotations
 * and Animator parameters. Tests run one at a time because they all share the static lists of
 * Engine, Input and Time and the scripts' static fields.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Does the host's part, as the engine and a scene file would: builds the objects that the scripts look up.
public abstract class Host
{
    protected GameObject player, container, camera, hud, map, dialog, tutorialObject, deathScreen;
    protected playerController controller;
    protected cameraFollow follow;
    protected TextManager text;

    /// <summary>
    /// Statics keep their values from the previous test, so keys, the pointer flag and the scripts'
    /// static fields are cleared here.
    /// </summary>
    protected Host()
    {
        Input.held.Clear();
        Input.down.Clear();
        EventSystem.current.pointerOverGameObject = false;
        // The build order, and one more level that is neither CPUIntro nor RamArea.
        SceneManager.buildScenes = new[] { "MainMenu", "Introduction", "CPUIntro", "RamArea", "credits", "Arena" };
        TextManager.index = 0;
        PlayerHit.canDamage = false;
        weaponCollisionDetector.attacking = false;
    }

    /// <summary>
    /// The tag is set before parenting and the active flag last; a null parent leaves the object at
    /// the root.
    /// </summary>
    protected static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.SetParent(parent?.transform);
        made.SetActive(active);
        return made;
    }

    protected static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    /// <summary>
    /// The key is down for exactly the one frame run here, since Engine.Frame clears Input.down at
    /// its end.
    /// </summary>
    protected static void Press(KeyCode key)
    {
        Input.down.Add(key);
        Engine.Frame();
    }

    /// <summary>
    /// Passes when the two points are less than 0.001 apart.
    /// </summary>
    protected static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, $"expected {expected.x} {expected.y} {expected.z}, was {actual.x} {actual.y} {actual.z}");

    /// <summary>
    /// The body's local +z axis in world space.
    /// </summary>
    protected static Vector3 Forward(GameObject body) => body.transform.rotation * new Vector3(0, 0, 1);

    /// <summary>
    /// A parameter never set reads as false.
    /// </summary>
    protected static bool Anim(GameObject body, string parameter) => body.GetComponent<Animator>().GetBool(parameter);

    // A level: one root with the camera at child 0 and the "Player" container at child 1, whose child 1 is the
    // player; the HUD with its five-deep chain, the map, the tutorial, the dialogue and the death screen.
    protected void Level(string scene)
    {
        SceneManager.LoadScene(scene);
        GameObject root = Make("level");
        camera = Make("camera", root);
        // Tagged Player so scripts can find it with FindGameObjectWithTag, which returns the first
        // active object with that tag.
        container = Make("PlayerContainer", root, "Player");
        container.AddComponent<PlayerHit>();
        Make("shadow", container);
        player = Make("player", container);
        controller = player.AddComponent<playerController>();
        player.AddComponent<Animator>().SetBool("canRun", true);
        player.AddComponent<AudioSource>();
        controller.PlayerContainer = container;
        controller.movementSpeed = 6;
        controller.playerFX = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
        controller.deathScreen = deathScreen = Make("death screen", active: false);

        controller.HuD = hud = Make("HUD");
        var bar = hud.AddComponent<HUD>();
        GameObject mask = Make("mask", Make("c", Make("b", Make("a", hud))));
        mask.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 20);
        Add<RawImage>("inner", mask);
        bar.player = player;
        bar.playerIcons = Enumerable.Range(0, 4).Select(i => Make("icon", active: false)).ToArray();
        bar.Map = map = Make("Map", active: false);
        GameObject panel = Make("panel", map);
        panel.AddComponent<Animator>();
        panel.AddComponent<AudioSource>();
        panel.AddComponent<map>();
        for (int i = 0; i < 4; i++)
            Make("location", panel);

        tutorialObject = Make("tutorial", active: false);
        var guide = tutorialObject.AddComponent<tutorial>();
        guide.tutorialPlayer = tutorialObject.AddComponent<VideoPlayer>();
        guide.tutorialClip = new[] { new VideoClip(), new VideoClip(), new VideoClip() };
        guide.instructions = new[] { "move", "dash", "attack" };
        guide.instruction = Add<TextMeshProUGUI>("instruction");
        guide.player = player;
        guide.Camera = camera;

        dialog = Make("dialog");
        GameObject frame = Make("frame", Make("box", dialog));
        text = Add<TextManager>("text", dialog);
        text.gameObject.AddComponent<AudioSource>();
        text.textDisplay = text.gameObject.AddComponent<TextMeshProUGUI>();
        text.sentences = Enumerable.Range(0, 30).Select(i => "line " + i).ToArray();
        text.nextButton = Make("next", Add<Button>("button", frame).gameObject);

        follow = camera.AddComponent<cameraFollow>();
        camera.AddComponent<Animator>();
        follow.player = player;
        follow.delay = 30;
        follow.tutorial = tutorialObject;
        follow.Map = map;
        follow.locations = Enumerable.Range(0, 5).Select(i => Add<Button>("location")).ToArray();
        foreach (Button location in follow.locations)
            location.gameObject.AddComponent<Animator>();
        follow.nameHolder = Make("name holder");
        follow.charName = follow.nameHolder.AddComponent<TextMeshProUGUI>();
        follow.charImages = Enumerable.Range(0, 5).Select(i => new Sprite()).ToArray();
        follow.charImageContainer = new[] { Add<Image>("portrait", frame).gameObject, Add<Image>("portrait", frame).gameObject };
        // One frame runs every Start before the test body and advances Time by 1/60 s.
        Engine.Frame();
    }

    /// <summary>
    /// The enemy root is tagged enemy and carries the collider, the script with
    /// distanceBeforeAttack 2 and distanceBetweenPlayer 10, and an agent; its only child kato holds
    /// the Animator that tests reach through GetChild(0).
    /// </summary>
    protected static enemy Enemy(string name, int health, Vector3 position, GameObject parent = null)
    {
        GameObject body = Make(name, parent, "enemy");
        // Set after parenting, so the position is in world space.
        body.transform.position = position;
        body.AddComponent<Collider>();
        var script = body.AddComponent<enemy>();
        script.health = health;
        script.distanceBeforeAttack = 2;
        script.distanceBetweenPlayer = 10;
        script.agent = body.AddComponent<NavMeshAgent>();
        Make("kato", body).AddComponent<Animator>();
        return script;
    }

    /// <summary>
    /// A new root object whose name and tag are both the given tag, returning its collider for
    /// OnTriggerEnter.
    /// </summary>
    protected static Collider Touch(string tag) => Make(tag, tag: tag).AddComponent<Collider>();
}
