using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tests share the stand-in's static scene: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game's features, played through the example's scene as the host joins the scripts.
/// </summary>
public class GameTests {
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from a freshly built scene.
    /// </summary>
    readonly Game game = new Game();

    [Fact]
    public void FlyableBrainReachesTargetOnBothAxes() {
        game.Do("target 3 4");
        game.Do("run 100");
        var brain = game.bird.GetComponent<Brain>();
        Assert.True(brain.inTarget);
        // A tolerance of 0.05 around the target (3, 4).
        Assert.InRange(brain.transform.position.x, 2.95f, 3.05f);
        Assert.InRange(brain.transform.position.y, 3.95f, 4.05f);
    }

    [Fact]
    public void GroundBrainKeepsItsFallAndTurnsToTarget() {
        var brain = game.follower.GetComponent<folowerBrain>();
        game.Do("run 10");
        var body = game.follower.GetComponent<Rigidbody2D>();
        // Horizontal speed equals the brain's speed of 5, while y keeps falling. So moving must
        // not overwrite vertical velocity.
        Assert.Equal(5, body.velocity.x);
        Assert.True(body.velocity.y < -1);
        Assert.True(brain.facingRight);
        // The follower counts as facing right with a negative scale x, the opposite sign from the
        // player's facing in State.
        Assert.True(brain.transform.localScale.x < 0);
        Assert.Equal(5, game.follower.GetComponent<Animator>().GetFloat("Speed"));
    }

    [Fact]
    public void FollowerStopsShortOfLeaderAndStaysWhileWithinMaxDistance() {
        game.Do("run 100");
        // Player at 0, FollowingDistance 1.5: the follower settles at -1.5.
        Assert.InRange(game.follower.transform.position.x, -1.55f, -1.45f);
        // A gap of 1 - (-1.5) = 2.5 is under MaxDistance 3, so the follower holds.
        game.player.transform.position = new Vector3(1, 0, 0);
        game.Do("run 50");
        Assert.InRange(game.follower.transform.position.x, -1.55f, -1.45f);
        // A gap of 7.5 exceeds 3, so the follower closes to 6 - 1.5 = 4.5.
        game.player.transform.position = new Vector3(6, 0, 0);
        game.Do("run 100");
        Assert.InRange(game.follower.transform.position.x, 4.45f, 4.55f);
    }

    [Fact]
    public void TrackGrowsPaddedShrinksFromEndNeverBelowZero() {
        // Growing from 0 to 2, then to 3 with the new point at zero. Then -2 trims from the end
        // back to the first point.
        game.Do("track 2");
        game.track.TrackPoints[0] = new Vector2(1, 2);
        game.Do("track 1");
        Assert.Equal(new[] { new Vector2(1, 2), Vector2.zero, Vector2.zero }, game.track.TrackPoints);
        game.Do("track -2");
        Assert.Equal(new[] { new Vector2(1, 2) }, game.track.TrackPoints);
        game.Do("track -5");
        Assert.Single(game.track.TrackPoints);
    }

    [Fact]
    public void CameraFollowsPlayerXKeepingItsY() {
        game.player.transform.position = new Vector3(4, 0, 0);
        game.Do("run 1");
        Assert.Equal(new Vector3(4, 1, -10), game.camera.transform.position);
    }

    Rigidbody2D PlayerBody => game.player.GetComponent<Rigidbody2D>();

    [Fact]
    public void TouchInRightQuarterWalksRightAndLeftQuarterTurns() {
        game.Do("touch 700 300 Began");
        game.Do("run 11");
        Assert.InRange(game.player.transform.position.x, 1, 1.2f);
        Assert.Equal(1, game.player.GetComponent<Animator>().GetFloat("Speed"));
        game.Do("touch 50 300 Moved");
        game.Do("run 1");
        Assert.Equal(-5, PlayerBody.velocity.x);
        Assert.True(game.player.transform.localScale.x < 0);
    }

    [Fact]
    public void SpaceJumpsOnlyWhenGrounded() {
        var animator = game.player.GetComponent<Animator>();
        Assert.True(animator.GetBool("Grounded"));
        game.Do("key space");
        // After ten frames the jump is still rising. A second press in the air must add nothing,
        // so velocity only drops.
        game.Do("run 10");
        float rising = PlayerBody.velocity.y;
        Assert.True(rising > 3);
        Assert.False(animator.GetBool("Grounded"));
        game.Do("key space");
        game.Do("run 1");
        Assert.True(PlayerBody.velocity.y < rising);
    }

    [Fact]
    public void UpwardSwipeJumps() {
        game.Do("touch 400 100 Began");
        // Began alone doesn't jump. The upward swipe from y 100 to 300 counts only on Ended.
        Assert.Equal(0, PlayerBody.velocity.y);
        game.Do("touch 400 300 Ended");
        game.Do("run 1");
        Assert.True(PlayerBody.velocity.y > 100);
    }

    [Fact]
    public void TvUiShowsForPlayerAndOnOffWorksOnlyAfterActivate() {
        var tvAnimator = game.tv.GetComponent<Animator>();
        game.player.transform.position = new Vector3(8, 0, 0);
        game.Do("run 1");
        Assert.True(game.ui.activeSelf);
        game.Do("click onoff");
        Assert.False(tvAnimator.GetBool("TvIsOn"));
        game.Do("click activate");
        game.Do("click onoff");
        Assert.True(tvAnimator.GetBool("TvIsOn"));
        // x = 12 is 4 from the TV, outside its 2 by 2 trigger. Leaving hides the UI and locks
        // onoff again.
        game.player.transform.position = new Vector3(12, 0, 0);
        game.Do("run 2");
        Assert.False(game.ui.activeSelf);
        Assert.False(game.tv.GetComponent<Interact>().onOff.interactable);
    }

    [Fact]
    public void TvInteractIgnoresColliderNotTaggedPlayer() {
        game.follower.transform.position = new Vector3(8, 0, 0);
        game.Do("run 1");
        Assert.True(game.ui.activeSelf);
        game.Do("run 1");
        Assert.False(game.tv.GetComponent<Animator>().GetBool("IsActive"));
        Assert.False(game.ui.activeSelf);
    }

    [Fact]
    public void ClickingItemsAddsEntriesNamedAfterThemRightToLeft() {
        game.Do("click key");
        game.Do("click coin");
        var entries = game.panel.GetComponentsInChildren<InventoryItem>(true);
        Assert.Equal(new[] { "key", "coin" }, entries.Select(e => e.name));
        // Compared to 3 decimals. The second entry ends at 0.8, left of the first's start at 0.9.
        Assert.Equal(0.9, entries[0].GetComponent<RectTransform>().anchorMin.x, 3);
        Assert.Equal(0.8, entries[1].GetComponent<RectTransform>().anchorMax.x, 3);
        // The entry shows the very sprite instance of the pickable that was clicked.
        Assert.Same(Engine.objects.First(o => o.name == "coin").GetComponent<SpriteRenderer>().sprite, entries[1].GetComponent<Image>().sprite);
    }

    [Fact]
    public void BackpackClickOpensPanelShowingEntriesAndClosesIt() {
        game.Do("click key");
        var entry = game.panel.GetComponentsInChildren<InventoryItem>(true)[0].gameObject;
        Assert.False(entry.activeSelf);
        game.Do("click backpack");
        Assert.True(entry.activeSelf);
        Assert.True(game.backpack.GetComponent<Animator>().GetBool("IsOpen"));
        Assert.True(game.panel.GetComponent<Animator>().GetBool("IsOpen"));
        game.Do("click backpack");
        Assert.False(entry.activeSelf);
        Assert.False(game.panel.GetComponent<Animator>().GetBool("IsOpen"));
    }
}
