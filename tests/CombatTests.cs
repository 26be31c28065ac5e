/*
 * Combat tests in a RamArea level built by Host, with the player at the origin and the cutscene
 * flag cleared. Each test places enemies with Host.Enemy, then runs frames or sends trigger
 * contacts and animation events by hand through SendMessage. It checks the agent, the Animator
 * parameters on the enemy's child body, health values and the weapon detector's health bar.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class CombatTests : Host
{
    public CombatTests()
    {
        Level("RamArea");
        controller.isCutscene = false;
    }

    [Fact]
    public void EnemyWalksToThePlayerThenAttacksEveryOnePointTwoSeconds()
    {
        enemy bug = Enemy("enemy", 2, new Vector3(5, 1, 0));
        GameObject body = bug.transform.GetChild(0).gameObject;
        Engine.Frame();
        Assert.True(Anim(body, "isWalking"));
        // The destination expected is the player's x and z at the enemy's height of 1.
        Near(new Vector3(0, 1, 0), bug.agent.destination);

        // From (1.5, 1, 0) the player at the origin is about 1.80 away, inside the attack distance
        // of 2 from Host.Enemy, so the enemy should stop, attack and face level along -x.
        bug.transform.position = new Vector3(1.5f, 1, 0);
        Engine.Frame();
        Assert.True(bug.agent.isStopped);
        Assert.False(Anim(body, "isWalking"));
        Assert.True(Anim(body, "attack"));
        Near(new Vector3(-1, 0, 0), Forward(bug.gameObject));
        // The trigger is cleared by hand; no new attack by 1.1 s but one by 1.3 s brackets the 1.2
        // s interval.
        body.GetComponent<Animator>().ResetTrigger("attack");
        Engine.Run(1.1f);
        Assert.False(Anim(body, "attack"));
        Engine.Run(0.2f);
        Assert.True(Anim(body, "attack"));
    }

    [Fact]
    public void EnemyRestsWhenFarAwayDeadOrInACutscene()
    {
        enemy bug = Enemy("enemy", 2, new Vector3(5, 1, 0));
        GameObject body = bug.transform.GetChild(0).gameObject;
        Engine.Frame();
        // Twenty units is beyond the distanceBetweenPlayer of 10.
        bug.transform.position = new Vector3(20, 1, 0);
        Engine.Frame();
        Assert.False(Anim(body, "isWalking"));
        Assert.True(bug.agent.isStopped);

        body.GetComponent<Animator>().SetTrigger("attack");
        controller.isCutscene = true;
        Engine.Frame();
        Assert.False(Anim(body, "attack"));

        controller.isCutscene = false;
        bug.health = 0;
        Engine.Frame();
        Assert.True(bug.agent.isStopped && Anim(body, "die"));
    }

    [Fact]
    public void EnemyLosesHealthOnlyToASwingingWeapon()
    {
        enemy bug = Enemy("enemy", 2, new Vector3(20, 1, 0));
        // Only a contact tagged weapon while weaponCollisionDetector.attacking is set is expected
        // to cost one health.
        bug.gameObject.SendMessage("OnTriggerEnter", Touch("weapon"));
        Assert.Equal(2, bug.health);
        weaponCollisionDetector.attacking = true;
        bug.gameObject.SendMessage("OnTriggerEnter", Touch("enemy"));
        Assert.Equal(2, bug.health);
        bug.gameObject.SendMessage("OnTriggerEnter", Touch("weapon"));
        Assert.Equal(1, bug.health);
    }

    [Fact]
    public void HealthBarShowsTheTouchedEnemy()
    {
        var detector = Add<weaponCollisionDetector>("scythe", player);
        detector.player = player;
        detector.enemyName = Add<TextMeshProUGUI>("enemy name");
        detector.EnemyHealth = Make("enemy health", active: false);
        detector.Mask = Make("mask").GetComponent<RectTransform>();
        detector.Mask.sizeDelta = new Vector2(200, 10);
        // Both carry the enemy tag; out of the 200 full width, the expected bar is 150 for the
        // guard with 6 health and 100 for the bug with 1.
        enemy bug = Enemy("enemy", 1, new Vector3(20, 0, 0)), guard = Enemy("guard", 6, new Vector3(20, 0, 0));
        enemy dead = Enemy("enemy", 0, new Vector3(20, 0, 0));
        Engine.Frame();

        void Hit(enemy target) => detector.gameObject.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
        Hit(guard);
        Assert.True(detector.EnemyHealth.activeSelf);
        Assert.Equal(("Corrupted Guard", 150f), (detector.enemyName.text, detector.Mask.sizeDelta.x));
        Hit(bug);
        Assert.Equal(("Overgrown Bug", 100f), (detector.enemyName.text, detector.Mask.sizeDelta.x));
        // A touched enemy with 0 health hides the bar, and a live one shows it again.
        Hit(dead);
        Assert.False(detector.EnemyHealth.activeSelf);
        Hit(bug);
        Assert.True(detector.EnemyHealth.activeSelf);
    }

    [Fact]
    public void EnemyWeaponsHurtOnlyDuringTheirSwingAndADeadEnemyGoes()
    {
        GameObject group = Make("group");
        GameObject bug = Enemy("enemy", 2, new Vector3(20, 0, 0), group).transform.GetChild(0).gameObject;
        GameObject guardBody = Enemy("guard", 8, new Vector3(20, 0, 0)).transform.GetChild(0).gameObject;
        var spider = bug.AddComponent<kato>();
        // The spider script sits on the bug's child body, so its Parent is set to the enemy root,
        // the group's first child.
        spider.Parent = group.transform.GetChild(0);
        spider.deathEffect = Make("effect", active: false);
        guardBody.AddComponent<guard>();
        Engine.Frame();

        // Hits go to the container, which holds PlayerHit; the player starts at 100 health.
        void Hit(string weapon) => container.SendMessage("OnTriggerEnter", Touch(weapon));
        Hit("spiderWeapon");
        Assert.Equal(100, HUD.health.getHealth());
        // canAttack and cantAttack are sent as the animation events would be; two spider hits
        // after canAttack leave 98, and one guard hit costs 10.
        bug.SendMessage("canAttack");
        Hit("spiderWeapon");
        Hit("spiderWeapon");
        Assert.Equal(98, HUD.health.getHealth());
        bug.SendMessage("canAttack");
        bug.SendMessage("cantAttack");
        Hit("spiderWeapon");
        Assert.Equal(98, HUD.health.getHealth());
        guardBody.SendMessage("canAttack");
        Hit("guardWeapon");
        Assert.Equal(88, HUD.health.getHealth());
        guardBody.SendMessage("canAttack");
        guardBody.SendMessage("cantDamage");
        Hit("guardWeapon");
        Assert.Equal(88, HUD.health.getHealth());

        bug.SendMessage("Death");
        Assert.True(spider.deathEffect.activeSelf);
        // Removal is expected between 1.4 s and 1.6 s after Death, taking the enemy root out of
        // the group.
        Engine.Run(1.4f);
        Assert.Equal(1, group.transform.childCount);
        Engine.Run(0.2f);
        Assert.Equal(0, group.transform.childCount);
        Assert.False(spider.Parent);
    }
}
