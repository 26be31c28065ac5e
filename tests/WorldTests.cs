/*
 * Checks small world scripts one at a time: the scrolling matrix background and credits, scene
 * portals, the out-of-bounds trigger, the interact prompt, hiding a datum and the example wheel.
 * WorldTests starts in the credits scene and TriggerTests in CPUIntro, so a scene load shows up as
 * a change of active scene. Triggers are fired by sending OnTriggerEnter or OnTriggerExit with a
 * collider carrying whatever tag the test needs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WorldTests : Host
{
    public WorldTests() => SceneManager.LoadScene("credits");

    [Fact]
    public void MatrixScrollsTheBackgroundWithTime()
    {
        var background = Add<RawImage>("background");
        background.gameObject.AddComponent<Matrix>();
        Engine.Run(0.5f);
        Vector2 offset = background.material.mainTextureOffset;
        Assert.Equal(0, offset.x);
        // Only the y offset moves, at half a unit per second of Time.time.
        Assert.Equal(Time.time * 0.5f, offset.y);
    }

    [Fact]
    public void CreditsScrollUpAHundredPerSecond()
    {
        var content = Add<scroll>("content").GetComponent<RectTransform>();
        Engine.Run(1.5f);
        // 100 units per second for 1.5 s gives 150.
        Assert.Equal(150, content.anchoredPosition.y, 2);
    }
}

public class TriggerTests : Host
{
    public TriggerTests() => SceneManager.LoadScene("CPUIntro");

    private static void Enter(Component target, string tag) => target.gameObject.SendMessage("OnTriggerEnter", Touch(tag));

    [Fact]
    public void PortalLoadsItsSceneAQuarterSecondAfterThePlayerEnters()
    {
        var portal = Add<Portal>("portal");
        portal.SceneToLoad = "RamArea";
        Enter(portal, "enemy");
        // An enemy entering does nothing, even after half a second.
        Engine.Run(0.5f);
        Assert.Equal("CPUIntro", SceneManager.GetActiveScene().name);
        Enter(portal, "Player");
        // The player's entry loads RamArea after 0.25 s: the scene is still CPUIntro at 0.2 s and
        // RamArea at 0.25 s.
        Engine.Run(0.2f);
        Assert.Equal("CPUIntro", SceneManager.GetActiveScene().name);
        Engine.Run(0.05f);
        Assert.Equal("RamArea", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BeyondTheBoundaryThePlayerRestartsTheScene()
    {
        var boundary = Add<beyondBoundary>("boundary");
        Enter(boundary, "weapon");
        // A weapon leaves the boundary in place; the player destroys it and reloads the current
        // scene, which stays CPUIntro.
        Assert.True(boundary);
        Enter(boundary, "Player");
        Assert.False(boundary);
        Assert.Equal("CPUIntro", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void InteractPromptShowsWhileThePlayerIsNearAndFacesTheCamera()
    {
        var prompt = Add<InteractButton>("prompt");
        GameObject label = Make("label", prompt.gameObject, active: false);
        prompt.Camera = Make("camera").transform;
        prompt.Camera.position = new Vector3(0, 10, -10);
        Engine.Frame();
        // With the camera at (0, 10, -10), the prompt's forward of (0, 1, -1) normalized points
        // from the origin toward it.
        Near(new Vector3(0, 1, -1).normalized, Forward(prompt.gameObject));
        Enter(prompt, "Player");
        Assert.True(label.activeSelf);
        prompt.gameObject.SendMessage("OnTriggerExit", Touch("Player"));
        Assert.False(label.activeSelf);
    }

    [Fact]
    public void DeleteMeHidesItsObject()
    {
        var datum = Add<data>("datum");
        datum.gameObject.SendMessage("deleteMe");
        Assert.False(datum.gameObject.activeSelf);
    }

    [Fact]
    public void WheelSpinsWithTheArrowsAndBlursWithinBounds()
    {
        var wheel = Add<ExampleWheelController>("wheel");
        var body = wheel.gameObject.AddComponent<Rigidbody>();
        wheel.acceleration = 600;
        wheel.motionVectorRenderer = Add<Renderer>("blur");
        Material blur = wheel.motionVectorRenderer.material;
        int motion = Shader.PropertyToID("_MotionAmount");
        Input.held.Add(KeyCode.UpArrow);
        Engine.Frame();
        // With up held, acceleration 600 gives -10 after one frame and levels off at -100 after a
        // second; down mirrors this to +100.
        Assert.Equal(-10, body.angularVelocity.x, 3);
        // The blur amount tracks velocity divided by -100, so -10 gives 0.1, and it is clamped to
        // ±0.25, as the -100 case shows.
        Assert.Equal(0.1f, blur.GetFloat(motion), 3);
        Engine.Run(1);
        Assert.Equal(-100, body.angularVelocity.x, 3);
        Assert.Equal(0.25f, blur.GetFloat(motion));

        Input.held.Clear();
        Input.held.Add(KeyCode.DownArrow);
        Engine.Run(1);
        Assert.Equal(100, body.angularVelocity.x, 3);
        Assert.Equal(-0.25f, blur.GetFloat(motion));
        // A last frame with no renderer checks that the wheel still updates without one.
        wheel.motionVectorRenderer = null;
        Engine.Frame();
    }
}
