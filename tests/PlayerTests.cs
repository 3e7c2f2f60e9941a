/*
 * Covers player behaviour driven by keys and timers: walking with arrow or letter keys, the
 * god-mode key, the repeating low-health sound, and the torch that shrinks, refuels at a fire and
 * kills the player when it goes out. Keys are held with Scene.Hold for a set number of frames, and
 * sound plays are counted in the console text captured by Scene.Listen.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void ArrowKeysWalkThePlayerUntilAWallAndNotWithoutControl()
    {
        Scene.New();
        GameObject player = Scene.Player(0, 0);
        var movement = player.GetComponent<ArrowKeyMovement>();
        Scene.Make("Wall", 4, 0).Add<Collider>();
        Host.Frame();

        // 31 frames of holding the right arrow must carry the player to x 2 and leave it facing
        // right.
        Scene.Hold(KeyCode.RightArrow, 31);
        Assert.Equal(2f, player.transform.position.x, 3);
        Assert.Equal("right", movement.getDirection());

        // Another 60 frames would go past the wall at x 4, so the player must end just short of 3,
        // with D acting like the right arrow.
        Scene.Hold(KeyCode.D, 60);
        Assert.InRange(player.transform.position.x, 2.9f, 3f);

        // With control turned off, holding left must leave the player where the wall stopped it.
        movement.playerCanControl = false;
        Scene.Hold(KeyCode.LeftArrow, 30);
        Assert.InRange(player.transform.position.x, 2.9f, 3f);
    }

    [Fact]
    public void KeyOneTurnsOnGodModeAndTheNextFrameRefillsThePlayer()
    {
        Scene.New();
        Scene.Make("GameControl", 0, 0).Add<GameControl>();
        var health = Scene.Player(0, 0).GetComponent<HasHealthRework>();
        // One frame of key 1 sets the static god_mode; damage still applies at once, 12 to 7, and
        // the next frame brings health back to 12.
        Scene.Hold(KeyCode.Alpha1, 1);
        Assert.True(GameControl.god_mode);

        health.AlterHealth(-5);
        Assert.Equal(7, health.GetHealth());
        Host.Frame();
        Assert.Equal(12, health.GetHealth());
    }

    [Fact]
    public void LowHealthPlaysEveryThirtyFramesAtFourOrLess()
    {
        Scene.New();
        GameObject player = Scene.Player(0, 0);
        player.Add<LowHealthSound>(("low_health_audio_clip", new AudioClip { name = "low" }));
        var output = Scene.Listen();
        // Host.Set writes the health field directly; at 5 no low-health sound may play in 60
        // frames.
        Host.Set(player.GetComponent<HasHealthRework>(), "health", 5);
        Host.Frame(60);
        Assert.Equal(0, output.Count("play low"));

        Host.Set(player.GetComponent<HasHealthRework>(), "health", 4);
        // At 4 the first play comes within 30 frames; counted from it, the next 29 frames add none
        // and the 30th adds the second.
        Scene.Until(() => output.Count("play low") == 1, 30);
        Host.Frame(29);
        Assert.Equal(1, output.Count("play low"));
        Host.Frame();
        Assert.Equal(2, output.Count("play low"));
    }

    [Fact]
    public void TorchShrinksRefuelsAtAFireSourceAndKillsThePlayerWhenOut()
    {
        Scene.New();
        GameObject player = Scene.Player(0, 0);
        GameObject torch = Scene.Make("Torch", 0, 0, parent: player);
        torch.Add<Collider>(("isTrigger", true));
        torch.Add<Torch>(("burnOutDuration", 1f));
        GameObject mask = Scene.Make("Mask", 0, 0, parent: torch);
        mask.Add<SpriteMask>();
        mask.transform.localScale = new Vector3(3, 6, 0);
        Scene.Make("Fire", 0, 0, parent: torch).Add<ParticleSystem>();

        // With burnOutDuration 1, after 31 frames the mask's x scale must have fallen to about
        // half of its 3.
        Host.Frame(31);
        Assert.Equal(1.5f, mask.transform.localScale.x, 1);

        // A fireSource trigger where the player stands must restore the full 3 by 6 mask within 2
        // frames.
        Scene.Trigger("Brazier", 0, 0, "fireSource");
        Host.Frame(2);
        Assert.Equal(3f, mask.transform.localScale.x, 2);
        Assert.Equal(6f, mask.transform.localScale.y, 2);

        // Away from the brazier the torch burns out again: control lasts 59 frames and is gone
        // within 3 more, with the death sprite shown and the torch destroyed.
        player.GetComponent<ArrowKeyMovement>().setCurPos(new Vector3(5, 5, 0));
        Host.Frame(59);
        Assert.True(player.GetComponent<ArrowKeyMovement>().playerCanControl);
        Host.Frame(3);
        Assert.False(player.GetComponent<ArrowKeyMovement>().playerCanControl);
        Assert.Equal("dead", player.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(torch == null);
    }
}
