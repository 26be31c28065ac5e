/*
 * Plays the Arena and CPUIntro levels through simulated keys, frames and animation-event messages,
 * and checks the player controller's movement, dashing, attacking, death screen and sounds, plus
 * the HUD's health bar and map. Each test loads a level through the shared base, which exposes the
 * player, its container, controller, HUD and map objects. Held keys stay down across frames, while
 * Press sends a single press. Animation events are replayed with SendMessage, which calls the
 * receiving method by name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : Host
{
    [Fact]
    public void PlayerMovesTurnsAndDashes()
    {
        Level("Arena");
        Assert.False(controller.isCutscene);
        Assert.True(hud.activeSelf);
        Input.held.Add(KeyCode.D);
        Engine.Run(1);
        // One second with D held moves the container six units along z, matching the movementSpeed
        // of 6 checked below, while the model turns to face +x.
        Near(new Vector3(0, 0, 6), container.transform.position);
        Near(new Vector3(1, 0, 0), Forward(player));
        Assert.True(Anim(player, "isRunning"));

        Input.held.Clear();
        Input.held.Add(KeyCode.W);
        Engine.Run(0.5f);
        // Half a second of W then moves it three units along -x from where the first leg ended.
        Near(new Vector3(-3, 0, 6), container.transform.position);
        Press(KeyCode.Space);
        Assert.True(Anim(player, "dash"));
        // A dash multiplies the base speed of 6 by 2.25, giving 13.5, until resetCanDash restores
        // 6.
        Assert.Equal(6 * 2.25f, controller.movementSpeed);
        controller.resetCanDash();
        Assert.Equal(6, controller.movementSpeed);

        Input.held.Clear();
        Vector3 stop = container.transform.position;
        Engine.Run(0.5f);
        // With no key held the container stays put and the running flag clears.
        Near(stop, container.transform.position);
        Assert.False(Anim(player, "isRunning"));
    }

    [Fact]
    public void AttackByKeyOrByAClickNotOverTheUI()
    {
        Level("Arena");
        Input.held.Add(KeyCode.D);
        Press(KeyCode.Space);
        Press(KeyCode.RightShift);
        Assert.True(Anim(player, "attack"));
        // After Space and RightShift the attack trigger is set and movementSpeed reads 6, not the
        // 13.5 of a dash.
        Assert.Equal(6, controller.movementSpeed);

        player.GetComponent<Animator>().ResetTrigger("attack");
        // A mouse click counts as an attack only while the pointer is not over a UI element.
        EventSystem.current.pointerOverGameObject = true;
        Press(KeyCode.Mouse0);
        Assert.False(Anim(player, "attack"));
        EventSystem.current.pointerOverGameObject = false;
        Press(KeyCode.Mouse0);
        Assert.True(Anim(player, "attack"));

        // canAttack and notattack bracket the swing; between them Space neither moves the
        // container nor sets the dash trigger, and running is blocked.
        player.SendMessage("canAttack");
        Assert.True(weaponCollisionDetector.attacking && controller.isAttacking);
        Assert.False(Anim(player, "canRun"));
        Vector3 at = container.transform.position;
        player.GetComponent<Animator>().ResetTrigger("dash");
        Press(KeyCode.Space);
        Engine.Run(0.25f);
        Near(at, container.transform.position);
        Assert.False(Anim(player, "dash"));

        player.SendMessage("notattack");
        Assert.False(weaponCollisionDetector.attacking || controller.isAttacking);
        Assert.True(Anim(player, "canRun"));
    }

    [Fact]
    public void DeathShowsTheDeathScreenWhoseButtonsReloadOrQuit()
    {
        Level("Arena");
        // Taking 100 damage through the static health reference kills the player on the next frame
        // and starts the death cutscene.
        HUD.health.decreaseHealth(100);
        Engine.Frame();
        Assert.True(controller.isCutscene && Anim(player, "die"));

        player.SendMessage("showDeathScreen");
        Engine.Frame();
        Assert.True(deathScreen.activeSelf);
        Assert.False(hud.activeSelf);
        // deathScreenButtons acts on the selected object: continue destroys the player and reloads
        // Arena, and quit goes to MainMenu.
        EventSystem.current.currentSelectedGameObject = Make("continue");
        controller.deathScreenButtons();
        Assert.False(player);
        Assert.Equal("Arena", SceneManager.GetActiveScene().name);
        EventSystem.current.currentSelectedGameObject = Make("quit");
        controller.deathScreenButtons();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AnimationEventsPlayThePlayerSounds()
    {
        Level("Arena");
        var source = player.GetComponent<AudioSource>();
        // Each event name is paired with the playerFX index whose clip it must load into the
        // player's source and start.
        foreach ((string animationEvent, int clip) in new[] { ("playFootstep", 2), ("playScythe", 1), ("playDash", 0) })
        {
            player.SendMessage(animationEvent);
            Assert.Same(controller.playerFX[clip], source.clip);
            Assert.True(source.isPlaying);
        }
    }

    [Fact]
    public void HudShowsHealthAndTheAreaAndOpensTheMap()
    {
        Level("CPUIntro");
        var bar = hud.GetComponent<HUD>();
        Transform mask = hud.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0);
        var inner = mask.GetChild(0).GetComponent<RawImage>();
        // Index -1 and a cleared cutscene flag take the intro dialogue out of the way, so the HUD
        // updates as in normal play.
        TextManager.index = -1;
        controller.isCutscene = false;
        Engine.Run(1);
        Assert.True(bar.playerIcons[0].activeSelf);
        // After one second the inner image has scrolled to -0.2, while the mask is 200 wide at
        // full health.
        Assert.Equal(-0.2f, inner.uvRect.x, 3);
        Assert.Equal(200, mask.GetComponent<RectTransform>().sizeDelta.x);
        bar.decreaseHealth();
        Engine.Frame();
        // One default decreaseHealth shrinks the mask from 200 to 180, a tenth of its width.
        Assert.Equal(180, mask.GetComponent<RectTransform>().sizeDelta.x, 3);

        GameObject panel = map.transform.GetChild(0).gameObject;
        // Opening the map freezes the player through isCutscene. Closing it lifts the freeze at
        // once but only triggers the panel's close animation; that animation's events PlaySound
        // and closeThis then finish closing the map.
        bar.openMap();
        Assert.True(controller.isCutscene && map.activeSelf);
        bar.closeMap();
        Assert.False(controller.isCutscene);
        Assert.True(Anim(panel, "close"));
        Engine.Frame();
        panel.SendMessage("PlaySound");
        Assert.True(panel.GetComponent<AudioSource>().isPlaying);
        panel.SendMessage("closeThis");
        Assert.False(map.activeSelf);

        HUD.health.decreaseHealth(95);
        Engine.Frame();
        // The further 95 points leave the mask at zero width.
        Assert.Equal(0, mask.GetComponent<RectTransform>().sizeDelta.x);
    }
}
