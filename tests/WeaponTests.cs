/*
 * Tests weapons and projectiles: the bomb placed with Z and its timed blast, the enemy boomerang
 * thrown and caught, Explodeable passing nearby colliders to its weapon, and FlyingObject reaching
 * a target. Bomber builds a player with a bomb count and a bomb prefab whose dust child starts
 * inactive, and RecordingWeapon records collisions in a list instead of acting on them.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WeaponTests
{
    /// <summary>A weapon that writes down what its objects hit.</summary>
    class RecordingWeapon : Weapon
    {
        /// <summary>
        /// Holds each object reported hit, in the order HandleCollision is called.
        /// </summary>
        public readonly List<GameObject> hits = new List<GameObject>();
        public override void Attack(Direction direction) { }
        public override void HandleCollision(GameObject collidedWith, GameObject weaponObject) => hits.Add(collidedWith);
    }

    static GameObject Bomber(int bombs)
    {
        GameObject player = Scene.Player(0, 0);
        player.Add<HasInventory>(("bombs", bombs));
        GameObject bomb = Scene.Make("Bomb", 0, 0, "bomb");
        GameObject dust = Scene.Make("Dust", 0, 0, "dust", bomb);
        // While inactive the dust is not found by FindGameObjectWithTag, so its appearance marks
        // the explosion.
        dust.SetActive(false);
        bomb.Add<BombExplodeController>(("explodeDust", dust), ("bomb_explode_audio_clip", new AudioClip { name = "explode" }));
        Scene.Make("Bombs", 0, 0, parent: player).Add<BombController>(("bombPrefab", Host.Prefab(bomb)),
            ("drop_bomb_audio_clip", new AudioClip { name = "drop" }));
        return player;
    }

    [Fact]
    public void ZPlacesABombThatBlastsEnemiesWithinReachASecondLater()
    {
        Scene.New();
        GameObject player = Bomber(2);
        GameObject near = Scene.Make("Near", 1.5f, 0, "enemy");
        near.Add<HasHealthRework>();
        near.Add<Rigidbody>();
        GameObject other = Scene.Make("Other", -1.5f, 0, "enemy");
        other.Add<HasHealthRework>();
        other.Add<Rigidbody>();
        GameObject far = Scene.Make("Far", 0, 2, "enemy");
        far.Add<HasHealthRework>();
        var output = Scene.Listen();
        Host.Frame();

        // One frame of Z must use one of the 2 bombs and play the drop clip once, with no dust
        // yet.
        Scene.Hold(KeyCode.Z, 1);
        Assert.Equal(1, player.GetComponent<HasInventory>().GetBombs());
        Assert.Equal(1, output.Count("play drop"));
        GameObject bomb = GameObject.FindGameObjectWithTag("bomb");
        Assert.Null(GameObject.FindGameObjectWithTag("dust"));

        // Nothing is hurt for 59 frames; on the 60th, near at 1.5 loses 1 health while far at 2 is
        // out of reach.
        Host.Frame(59);
        Assert.Equal(12, near.GetComponent<HasHealthRework>().GetHealth());
        Host.Frame(1);
        Assert.Equal(11, near.GetComponent<HasHealthRework>().GetHealth());
        Assert.Equal(12, far.GetComponent<HasHealthRework>().GetHealth());
        Assert.Equal(1, output.Count("play explode"));
        Assert.Equal(bomb.transform, GameObject.FindGameObjectWithTag("dust").transform.parent);
        // 61 frames after the blast the bomb is gone; near and other, 1.5 either side, have been
        // pushed 1.2 further out.
        Host.Frame(61);
        Assert.True(bomb == null);
        // every enemy in the blast is pushed away, 4 units/s for 0.3 s
        Assert.Equal(2.7f, near.transform.position.x, 1);
        Assert.Equal(-2.7f, other.transform.position.x, 1);
    }

    [Fact]
    public void WithNoBombsZPlacesNone()
    {
        Scene.New();
        Bomber(0);
        Host.Frame();
        Scene.Hold(KeyCode.Z, 1);
        Assert.Null(GameObject.FindGameObjectWithTag("bomb"));
    }

    [Fact]
    public void TheBoomerangEnemyThrowsInItsFacingAndWalksOnWhenItComesBack()
    {
        Scene.New();
        // Walls above, below and left leave only right open, with the wall at x 5 as a far stop.
        foreach (Vector3 p in new[] { Vector3.up, Vector3.down, Vector3.left, new Vector3(5, 0, 0) })
            Scene.Make("Wall", p.x, p.y).Add<Collider>();
        GameObject boomerang = Scene.Trigger("Boomerang", 0, 0, "boomerang");
        boomerang.Add<FlyingObject>();
        boomerang.Add<AlterHealthOnTouch>(("belongToEnemy", true));
        GameObject goriya = Scene.Make("Goriya", 0, 0, "enemy");
        // Speed 0 keeps the goriya at the origin, so the boomerang's reach is measured from 0.
        GridMove walk = goriya.Add<GridMove>(("speed", 0f));
        Boomerang weapon = goriya.Add<Boomerang>(("boomerangPrefab", Host.Prefab(boomerang)),
            ("shoot_boomerang_audio_clip", new AudioClip { name = "boomerang" }));
        goriya.Add<HasWeapon>();

        FlyingObject thrown = null;
        // Up to 300 frames for a thrown boomerang to appear under the weapon; while it is out the
        // goriya faces right, walking is off and InUse is true.
        Scene.Until(() => (thrown = weapon.GetComponentInChildren<FlyingObject>()) != null, 300);
        Assert.Equal(Vector3.right, walk.dirOfMovement);
        Assert.False(walk.enabled);
        Assert.True(weapon.InUse);
        float farthest = 0;
        // Tracks the furthest x each frame until the boomerang is destroyed; it must reach 3.9 to
        // 4.2, short of the wall at 5.
        Scene.Until(() => { farthest = System.Math.Max(farthest, thrown.transform.position.x); return !thrown; }, 300);
        Assert.InRange(farthest, 3.9f, 4.2f);
        Assert.True(walk.enabled);
        Assert.False(weapon.InUse);
    }

    [Fact]
    public void DetonateHandsTheCollidersAroundToItsWeaponAndRemovesItself()
    {
        Scene.New();
        GameObject holder = Scene.Make("Holder", 0, 0);
        var weapon = holder.Add<RecordingWeapon>();
        GameObject charge = Scene.Make("Charge", 0, 0, parent: holder);
        charge.Add<Explodeable>(("countdown", 0.5f), ("explosionSize", 2f));
        GameObject near = Scene.Make("Near", 2, 0);
        near.Add<Collider>();
        Scene.Make("Far", 3, 0).Add<Collider>();
        Host.Frame();

        // With countdown 0.5, nothing is reported after 29 frames; after 31, only near, 2 away and
        // within explosionSize 2, is reported, far at 3 is not, and the charge is destroyed.
        charge.GetComponent<Explodeable>().Detonate();
        Host.Frame(29);
        Assert.Empty(weapon.hits);
        Host.Frame(2);
        Assert.Equal(new[] { near }, weapon.hits);
        Assert.True(charge == null);
    }

    [Fact]
    public void AFlyingObjectReachesItsTarget()
    {
        Scene.New();
        GameObject flyer = Scene.Make("Arrow", 0, 0, parent: Scene.Make("Home", 0, 0));
        var flying = flyer.Add<FlyingObject>();
        Host.Frame();
        // The target (3, 1) is about 3.16 from the start; 40 frames after the move begins the
        // flyer must be there.
        flying.SetTargetPosition(new Vector3(3, 1, 0));
        flying.MoveToTargetPosition();
        Assert.False(flying.IsAtTargetPosition());
        Host.Frame(40);
        Assert.True(flying.IsAtTargetPosition());
    }
}
