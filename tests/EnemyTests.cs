/*
 * Exercises enemy behaviour in a fresh scene per test: a blade trap that lunges along a clear line
 * at the player and comes back, the boss's three-bullet spread and its click-driven attack
 * sprites, and the wall hand that appears where the player nears a wall. Each test builds objects
 * with the Scene helpers, advances time with Host.Frame or Scene.Until, and then checks positions,
 * tags and sprites.
 */
using UnityEngine;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void TheBladeTrapStrikesAPlayerInLineAndReturns()
    {
        Scene.New();
        GameObject player = Scene.Player(3, 0);
        GameObject trap = Scene.Make("Bladetrap", 0, 0);
        trap.Add<Collider>();
        trap.Add<Bladetrap>();
        // Waits up to 80 frames for the trap to pass x 4.95; the assert below expects it to stop
        // between 4.95 and 5, beyond the player at x 3.
        Scene.Until(() => trap.transform.position.x > 4.95f, 80);
        Assert.InRange(trap.transform.position.x, 4.95f, 5f);
        // With the player off the trap's row and column, 155 frames must be enough for the trap to
        // get back to its start at the origin.
        player.transform.position = new Vector3(-3, 3, 0);
        Host.Frame(155);
        Assert.Equal(Vector3.zero, trap.transform.position);
    }

    [Fact]
    public void SomethingBetweenTheTrapAndThePlayerStopsTheStrike()
    {
        Scene.New();
        Scene.Player(3, 0);
        // The block at x 1.5 lies between the trap at 0 and the player at 3, so after 30 frames
        // the trap must still be at the origin.
        Scene.Make("Block", 1.5f, 0).Add<Collider>();
        GameObject trap = Scene.Make("Bladetrap", 0, 0);
        trap.Add<Bladetrap>();
        Host.Frame(30);
        Assert.Equal(Vector3.zero, trap.transform.position);
    }

    [Fact]
    public void TheBossFiresThreeBulletsAtThePlayerAndShowsItsAttackSpritesOnAClick()
    {
        Scene.New();
        Scene.Player(0, -4);
        GameObject bullet = Scene.Make("Bullet", 0, 0, "bullet");
        bullet.Add<AquamentasBulletMovement>();
        GameObject boss = Scene.Make("Aquamentas", 0, 0, "aquamentas");
        boss.Add<SpriteRenderer>();
        boss.Add<AquamentasAttack>(("aquamentasBullet", Host.Prefab(bullet)));
        var idle = new Sprite { name = "idle" };
        var attack = new Sprite { name = "attack" };
        boss.Add<AquamentasAnim>(("idleSprites", new[] { idle }), ("attackSprites", new[] { attack }));

        Scene.Until(() => GameObject.FindGameObjectsWithTag("bullet").Length > 0, 60);
        GameObject[] bullets = GameObject.FindGameObjectsWithTag("bullet");
        Assert.Equal(3, bullets.Length);
        Host.Frame(10);
        // The ratio of |x| to the distance from the origin is the sine of the bullet's angle off
        // the vertical; 0.7071 means 45 degrees, so two bullets fan out mirrored left and right of
        // a third that flies straight down toward the player at y -4.
        float side = Mathf.Abs(bullets[0].transform.position.x) / bullets[0].transform.position.magnitude;
        Assert.Equal(0.7071f, side, 3);
        Assert.Equal(bullets[0].transform.position.x, -bullets[1].transform.position.x, 4);
        Assert.Equal(0f, bullets[2].transform.position.x, 4);
        Assert.True(bullets[2].transform.position.y < 0);

        // With the left button held, the attack sprite must show within 2 frames, still show 43
        // frames later, and give way to the idle sprite 2 frames after that.
        Input.SetMouseButton(0, true);
        Host.Frame(2);
        Assert.Same(attack, boss.GetComponent<SpriteRenderer>().sprite);
        Host.Frame(43);
        Assert.Same(attack, boss.GetComponent<SpriteRenderer>().sprite);
        Host.Frame(2);
        Assert.Same(idle, boss.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void NearingAWallSpawnsOneHandThereFlippedTowardTheRoom()
    {
        Scene.New();
        GameObject player = Scene.Player(77, 45);
        GameObject hand = Scene.Make("Wallmaster", 0, 0, "wallmaster");
        hand.Add<SpriteRenderer>();
        hand.Add<WallMasterAnim>(("my_sprite", new Sprite[0]));
        Scene.Make("Controller", 0, 0).Add<WallMasterController>(("Wallmaster", Host.Prefab(hand)), ("waitTime", 0));
        // The trigger sits on the player at (77, 45) and waitTime is 0, so a hand must appear
        // within 2 frames at x 78, with y in 43 to 48, flipped on both axes.
        Scene.Trigger("RightWall", 77, 45, size: 3).Add<WallMasterTrigger>(("wallDirection", "right"));
        Host.Frame(2);

        GameObject spawned = GameObject.FindGameObjectWithTag("wallmaster");
        Assert.Equal(78f, spawned.transform.position.x);
        Assert.InRange(spawned.transform.position.y, 43f, 48f);
        Assert.True(spawned.GetComponent<SpriteRenderer>().flipX);
        Assert.True(spawned.GetComponent<SpriteRenderer>().flipY);

        // Leaving and re-entering the trigger must not add a second hand while one tagged
        // wallmaster is still there.
        player.transform.position = new Vector3(70, 45, 0);
        Host.Frame();
        player.transform.position = new Vector3(77, 45, 0);
        Host.Frame();
        Assert.Single(GameObject.FindGameObjectsWithTag("wallmaster"));
    }
}
