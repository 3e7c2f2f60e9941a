/*
 * Tests room-level scripts: the scrolling move to the next room, the spawner that fills a room on
 * first entry and then freezes and thaws its enemy, the movable block that opens the old man's
 * room, the old man's typed message, the bow room's fade and side view, burning objects and the
 * frame-rate helper. Scene.New resets the statics these scripts share, so each test starts as a
 * new game, and timings are checked by counting Host.Frame calls between asserts.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class RoomTests
{
    /// <summary>A burning torch comes back refuelled, one with no loss rate as it was.</summary>
    [Theory]
    [InlineData(0.2f)]
    [InlineData(0f)]
    public void ARoomTransitionScrollsTheCameraAndWalksThePlayerWithTheTorchPaused(float visibilityLossRate)
    {
        Scene.New();
        GameObject player = Scene.Player(7, 0);
        var movement = player.GetComponent<ArrowKeyMovement>();
        GameObject torch = Scene.Make("Torch", 7, 0, parent: player);
        torch.Add<Torch>(("visibilityLossRate", visibilityLossRate));
        var mask = Scene.Make("Mask", 7, 0, parent: torch).Add<SpriteMask>();
        mask.transform.localScale = new Vector3(3, 6, 0);
        var fire = Scene.Make("Fire", 7, 0, parent: torch).Add<ParticleSystem>();
        // The door trigger at 7.5 overlaps the player at 7, so the transition starts on the first
        // frame: control off and the torch mask hidden.
        Scene.Trigger("Door", 7.5f, 0).Add<RoomTransition2>(("transitionDirection", "right"));
        Host.Frame();
        Assert.False(movement.playerCanControl);
        Assert.False(mask.enabled);

        // For 470 frames the player stays at x 7 while the camera scrolls; within 100 more,
        // control returns with the camera one room on at x 16 and the player walked in to 9.5.
        Host.Frame(470);
        Assert.Equal(7f, player.transform.position.x);
        Scene.Until(() => movement.playerCanControl, 100);
        Assert.Equal(new Vector3(16, 0, 0), Camera.main.transform.position);
        Assert.Equal(new Vector3(9.5f, 0, 0), player.transform.position);
        Assert.True(mask.enabled);
        Assert.True(fire.isPlaying);
        // Both loss rates must end with the mask back at 3 by 6 and the fire playing.
        Assert.Equal(new Vector3(3, 6, 0), mask.transform.localScale);
    }

    [Fact]
    public void TheRoomSpawnsOnTheFirstEntryThenFreezesAndThaws()
    {
        Scene.New();
        GameObject player = Scene.Player(32, 0);
        GameObject goriya = Scene.Make("Goriya", 0, 0, "enemy");
        goriya.Add<GridMove>();
        GameObject room = Scene.Make("Room", 32, 0);
        GameObject spawner = Scene.Make("Spawner", 32, 0, parent: room);
        spawner.Add<Spawner>(("spawnPrefab", Host.Prefab(goriya)));
        GameObject entry = Scene.Trigger("Entry", 32, 0);
        entry.transform.parent = spawner.transform;
        entry.Add<SpawnTrigger>();
        // The player starts inside the entry trigger; the spawn must not exist after 120 frames
        // and must exist after 121, parented to the room at the spawner's position.
        Host.Frame(120);
        Assert.Null(GameObject.FindGameObjectWithTag("enemy"));
        Host.Frame();
        GameObject spawned = GameObject.FindGameObjectWithTag("enemy");
        Assert.Equal(room.transform, spawned.transform.parent);
        Assert.Equal(new Vector3(32, 0, 0), spawned.transform.position);

        // After the first leave and return the spawned enemy's GridMove must be off, after the
        // second on again.
        for (int i = 0; i < 2; i++)
        {
            player.transform.position = new Vector3(40, 0, 0);
            Host.Frame();
            player.transform.position = new Vector3(32, 0, 0);
            Host.Frame();
            Assert.Equal(i == 1, spawned.GetComponent<GridMove>().enabled);
        }
    }

    /// <summary>Block 0, solid, inside a slightly larger trigger, and the GameControl it opens.</summary>
    static GameObject BlockZero()
    {
        GameObject block = Scene.Make("Block", 0, 0);
        Scene.Make("Control", 0, 0).Add<GameControl>();
        block.Add<Collider>();
        block.Add<Collider>(("isTrigger", true), ("size", new Vector3(1.5f, 1.5f, 1)));
        // Number 0 is the block whose push sets oldManRoomOpen in the test below; the GameControl
        // made above supplies GameControl.instance for that.
        block.Add<MovableBlockController>(("movableBlockNumber", 0));
        return block;
    }

    [Fact]
    public void PushingBlockZeroAlongItsAxisMovesItAndOpensTheOldMansRoom()
    {
        Scene.New();
        Scene.Player(-1, 0);
        GameObject door = Scene.Make("ClosedDoor", 5, 0);
        Scene.Make("Door", 5, 0).Add<OldManRoomDoor>(("roomDoorClosed", door));
        GameObject block = BlockZero();

        // 55 frames of pushing leave the block at 0; 90 more must move it exactly one unit to x 1,
        // open the room and deactivate the closed door.
        Scene.Hold(KeyCode.RightArrow, 55);
        Assert.Equal(0f, block.transform.position.x);
        Scene.Hold(KeyCode.RightArrow, 90);
        Assert.Equal(1f, block.transform.position.x);
        Assert.True(GameControl.instance.oldManRoomOpen);
        Assert.False(door.activeSelf);
    }

    [Fact]
    public void PushingBlockZeroAcrossItsAxisDoesNotMoveIt()
    {
        Scene.New();
        Scene.Player(0, -1);
        GameObject block = BlockZero();
        // Pushing up from below for 120 frames, across the block's axis, must leave it at the
        // origin.
        Scene.Hold(KeyCode.UpArrow, 120);
        Assert.Equal(Vector3.zero, block.transform.position);
    }

    [Fact]
    public void TheOldManAppearsHisTextTypesOutAndControlReturns()
    {
        Scene.New();
        GameObject player = Scene.Player(0, 0);
        var movement = player.GetComponent<ArrowKeyMovement>();
        GameObject oldMan = Scene.Make("OldMan", 0, 3);
        GameObject fire = Scene.Make("Fire", 1, 3);
        GameObject text = Scene.Make("Text", 0, 2);
        var tmp = text.Add<TextMeshPro>();
        text.Add<TypeWriterEffect>(("fullText", "GO"), ("text", tmp), ("text_appearing_audio_clip", new AudioClip { name = "type" }));
        foreach (GameObject g in new[] { oldMan, fire, text }) g.SetActive(false);
        Scene.Trigger("Room", 0, 0).Add<SpawnOldManRoom>(("oldMan", oldMan), ("fire", fire), ("text", text));
        var output = Scene.Listen();
        Host.Frame();
        // Control is taken away here so the test can see the old man's script give it back.
        movement.playerCanControl = false;

        // The three objects appear on frame 150; 12 frames later GO is fully typed with control
        // still off, 6 frames after that control returns, and the type clip has played 3 times.
        Host.Frame(149);
        Assert.False(oldMan.activeSelf);
        Host.Frame();
        Assert.True(oldMan.activeSelf && fire.activeSelf && text.activeSelf);
        Host.Frame(12);
        Assert.Equal("GO", tmp.text);
        Assert.False(movement.playerCanControl);
        Host.Frame(6);
        Assert.True(movement.playerCanControl);
        Assert.Equal(3, output.Count("play type"));

        // Leaving and coming back must hide all three objects and clear the text.
        player.transform.position = new Vector3(5, 0, 0);
        Host.Frame();
        player.transform.position = Vector3.zero;
        Host.Frame();
        Assert.False(oldMan.activeSelf || fire.activeSelf || text.activeSelf);
        Assert.Equal("", tmp.text);
    }

    [Fact]
    public void TheBowRoomFadesTeleportsAndTurnsSideViewOnAndOff()
    {
        Scene.New();
        GameObject player = Scene.Player(0, 0);
        var movement = player.GetComponent<ArrowKeyMovement>();
        var black = Scene.Make("Black", 0, 0).Add<SpriteRenderer>();
        Scene.Make("Control", 0, 0).Add<GameControl>(("blackScreen", black));
        Scene.Trigger("Stairs", 0, 0).Add<EnterBowRoom>(("facingDownSprite", new Sprite()));
        Scene.Trigger("Ledge", 18.55f, 75.18f).Add<Trigger2D>();
        Scene.Trigger("Exit", 30, 75.18f).Add<ExitBowRoom>(("facingRightSprite", new Sprite()));
        // The stairs trigger under the player starts the fade: by frame 61 the black screen is
        // opaque, control is off, and the camera and player have moved to the bow room, the player
        // onto the ledge trigger.
        Host.Frame(61);
        Assert.False(movement.playerCanControl);
        Assert.Equal(1f, black.material.color.a, 3);
        Assert.Equal(new Vector3(23.5f, 72.74f, -10), Camera.main.transform.position);
        Assert.Equal(new Vector3(18.55f, 75.18f, 0), player.transform.position);

        // Over 120 more frames the screen clears and side view turns on; holding up for 20 frames
        // must leave y at 75.18.
        Host.Frame(120);
        Assert.True(movement.playerCanControl && movement.Mode2d);
        Assert.Equal(0f, black.material.color.a, 3);
        Scene.Hold(KeyCode.UpArrow, 20);
        Assert.Equal(75.18f, player.transform.position.y, 3);

        // With the player on the exit, 182 frames must turn side view off, give vertical movement
        // back and put the player at (22, 58).
        movement.setCurPos(new Vector3(30, 75.18f, 0));
        Host.Frame(182);
        Assert.False(movement.Mode2d);
        Assert.True(movement.haveVerticalMovement);
        Assert.Equal(new Vector3(22, 58, 0), player.transform.position);
    }

    [Fact]
    public void FireBurnsABurnableObjectAndASpecialOneLeavesAHeart()
    {
        Scene.New();
        GameObject flame = Host.Prefab(Scene.Make("Flame", 0, 0, "flame"));
        GameObject heart = Host.Prefab(Scene.Make("Heart", 0, 0, "heart"));
        GameObject chime = Scene.Make("Chime", 2, 2);
        GameObject bush = Scene.Trigger("Bush", 2, 2);
        // The same flame prefab serves as fire and illumination, so burning starts two objects
        // tagged flame.
        bush.Add<CanBurn>(("timeBeforeBurnt", 1f), ("firePrefab", flame), ("illuminationPrefab", flame),
            ("extraHeartPrefab", heart), ("isSpecial", true), ("audioSource", chime));
        // The fire-tagged trigger at x 2.5 overlaps the bush at 2, so burning starts on the first
        // frame.
        Scene.Trigger("Torch", 2.5f, 2, "fire");
        Host.Frame();
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("flame").Length);

        // With timeBeforeBurnt 1, 60 frames later the bush and both flames are gone, a heart sits
        // at (2, 2.5) and the chime object is its child.
        Host.Frame(60);
        Assert.True(bush == null);
        Assert.Empty(GameObject.FindGameObjectsWithTag("flame"));
        GameObject dropped = GameObject.FindGameObjectWithTag("heart");
        Assert.Equal(new Vector3(2, 2.5f, 0), dropped.transform.position);
        Assert.Equal(dropped.transform, chime.transform.parent);
    }

    [Fact]
    public void TheHelperAsksForSixtyFramesWithoutVsync()
    {
        // Starting from other values means the asserts can pass only if adding the helper sets 60
        // frames and vSync off.
        Application.targetFrameRate = 0;
        QualitySettings.vSyncCount = 1;
        Scene.New();
        Scene.Make("Helper", 0, 0).Add<EECS494Helper>();
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(0, QualitySettings.vSyncCount);
    }
}
