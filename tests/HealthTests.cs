/*
 * Checks the health scripts: contact damage with knockback and a colour flash, the targets that
 * enemy-owned effects leave alone, what running out of health does to an enemy, the boss and the
 * player, and the flag that keeps a spent object in the scene. The asserts treat 12 as the
 * starting health that HasHealthRework gives when none is set.
 */
using UnityEngine;
using Xunit;

public class HealthTests
{
    [Fact]
    public void TouchingAnEnemyHurtsKnocksBackAlongTheMainAxisAndFlashes()
    {
        Scene.New();
        GameObject player = Scene.Player(0, 0.2f);
        var output = Scene.Listen();
        // The enemy is 0.8 away on x and the player only 0.2 off on y, so x is the main axis: the
        // knockback must carry the player to about -2.1 on x while y stays at 0.2.
        GameObject enemy = Scene.Trigger("Keese", 0.8f, 0, "enemy");
        enemy.Add<AlterHealthOnTouch>(("changeAmount", -2f), ("belongToEnemy", true));

        Host.Frame();
        Assert.Equal(10, player.GetComponent<HasHealthRework>().GetHealth());
        Assert.Equal(1, output.Count("play player_hit"));
        Host.Frame(7);
        // The player must be red 8 frames after the hit and white again by frame 38.
        Assert.Equal(Color.red, player.GetComponent<SpriteRenderer>().material.color);
        Host.Frame(30);
        Assert.Equal(-2.1f, player.transform.position.x, 1);
        Assert.Equal(0.2f, player.transform.position.y, 3);
        Assert.Equal(Color.white, player.GetComponent<SpriteRenderer>().material.color);
    }

    [Fact]
    public void EnemyOwnedEffectsSkipEnemiesAndTheBoss()
    {
        Scene.New();
        GameObject enemy = Scene.Make("Goriya", 0, 0, "enemy");
        enemy.Add<Collider>();
        enemy.Add<HasHealthRework>();
        GameObject boss = Scene.Make("Aquamentas", 3, 0, "aquamentas");
        boss.Add<Collider>();
        boss.Add<HasHealthRework>();
        // Each hazard overlaps one target, the boomerang the enemy at 0 and the bullet the boss at
        // 3; both targets must keep 12 health because the effects belong to an enemy.
        Scene.Trigger("Boomerang", 0.5f, 0).Add<AlterHealthOnTouch>(("belongToEnemy", true));
        Scene.Trigger("Bullet", 3.5f, 0).Add<AlterHealthOnTouch>(("belongToEnemy", true));
        Host.Frame();
        Assert.Equal(12, enemy.GetComponent<HasHealthRework>().GetHealth());
        Assert.Equal(12, boss.GetComponent<HasHealthRework>().GetHealth());
    }

    [Fact]
    public void ABulletPassesTheBossAndIsRemovedByAWall()
    {
        Scene.New();
        GameObject boss = Scene.Make("Aquamentas", 0, 0, "aquamentas");
        boss.Add<Collider>();
        GameObject bullet = Scene.Trigger("Bullet", 0.5f, 0, "bullet");
        bullet.Add<AlterHealthOnTouch>(("destroyOnCollision", true), ("belongToEnemy", true));
        Host.Frame();
        // Touching the boss must not remove the bullet; only the wall added next does, which makes
        // Unity's bool conversion of the destroyed object false.
        Assert.True(bullet);

        Scene.Make("Wall", 1.2f, 0).Add<Collider>();
        Host.Frame();
        Assert.False(bullet);
    }

    [Fact]
    public void AtNoHealthEnemiesDropAndVanishTheBossDropsAHeartAndThePlayerDies()
    {
        Scene.New();
        var output = Scene.Listen();
        GameObject key = Host.Prefab(Scene.Make("Key", 0, 0, "key"));
        GameObject rupee = Host.Prefab(Scene.Make("Rupee", 0, 0, "rupee"));
        GameObject enemy = Scene.Make("Stalfos", 2, 3, "enemy");
        enemy.Add<HasHealthRework>(("health", 1f), ("enemy_die", new AudioClip { name = "enemy_die" }));
        enemy.Add<KeyDropper>(("keyPrefab", key));
        enemy.Add<CollectibleDropper>(("collectibles", new[] { rupee }), ("dropChance", 1f));
        Host.Frame();
        // Going from 1 health to 0 must remove the enemy by the next frame, play its die clip
        // once, leave the key where it stood at (2, 3) and, with a drop chance of 1, exactly one
        // rupee.
        enemy.GetComponent<HasHealthRework>().AlterHealth(-1);
        Host.Frame();
        Assert.True(enemy == null);
        Assert.Equal(1, output.Count("play enemy_die"));
        Assert.Equal(new Vector3(2, 3, 0), GameObject.FindGameObjectWithTag("key").transform.position);
        Assert.Single(GameObject.FindGameObjectsWithTag("rupee"));

        GameObject heart = Host.Prefab(Scene.Make("Heart", 0, 0, "heart"));
        GameObject boss = Scene.Make("Aquamentas", -1, 0, "aquamentas");
        boss.Add<HasHealthRework>(("health", 1f));
        boss.Add<DropExtraHeart>(("extraHeart", heart));
        Host.Frame();
        // Taking 3 from a boss with 1 health still counts as no health: the boss is removed and
        // the heart is left at its position (-1, 0).
        boss.GetComponent<HasHealthRework>().AlterHealth(-3);
        Host.Frame();
        Assert.True(boss == null);
        Assert.Equal(new Vector3(-1, 0, 0), GameObject.FindGameObjectWithTag("heart").transform.position);

        GameObject player = Scene.Player(0, 0);
        var health = player.GetComponent<HasHealthRework>();
        Host.Frame();
        // Raising the max takes both health and max health from 12 to 16; losing all 16 must keep
        // the player object but take away control and show the sprite named dead.
        health.IncreaseMaxHealth();
        Assert.Equal(16, health.GetHealth());
        Assert.Equal(16, health.GetMaxHealth());
        health.AlterHealth(-16);
        Host.Frame();
        Assert.True(player);
        Assert.False(player.GetComponent<ArrowKeyMovement>().playerCanControl);
        Assert.Equal("dead", player.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void WithoutDestroyOnNoHealthAnObjectStays()
    {
        Scene.New();
        GameObject statue = Scene.Make("Statue", 0, 0, "enemy");
        // With destroyOnNoHealth off, reaching zero health leaves the object in the scene.
        statue.Add<HasHealthRework>(("health", 1f), ("destroyOnNoHealth", false));
        Host.Frame();
        statue.GetComponent<HasHealthRework>().AlterHealth(-1);
        Host.Frame();
        Assert.True(statue);
    }
}
