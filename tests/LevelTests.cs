/*
 * Plays the level after the start click and checks what the star, vine, enemy, heart, platform and
 * retry button do to the player, the UI and the scene. Each test first gets a freshly built scene
 * from the SceneTest constructor, and then this class's constructor clicks start, so every fact
 * begins in play. Tests drive the scene only through typed commands. They read results from the
 * player singleton, the UI references, objects found by name and the captured console text, where
 * sounds show up as "sound: name".
 */
using System;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
    /// <summary>
    /// Runs after the base constructor has rebuilt the scene, so the click lands on a fresh start
    /// panel.
    /// </summary>
    public LevelTests() => Do("click start");

    [Fact]
    public void TouchingTheStarCollectsIt()
    {
        var star = GameObject.Find("Star");
        // After 20 holds right the player has reached the star, which must be hidden while its
        // particle system still plays and the counter text reads 1.
        Do("hold RightArrow 20");
        Assert.False(star.activeSelf);
        Assert.True(star.GetComponent<AnimationScript>().ps.isPlaying);
        Assert.Equal("1", Refs.text.text);
        Assert.Contains("sound: star", output.ToString());
    }

    [Fact]
    public void TouchingTheVineFailsTheLevelOnce()
    {
        int fails = 0;
        Action count = () => fails++;
        // Subscribes before any input so every LevelFail raise in the test is counted, and
        // unsubscribes before the asserts so the handler doesn't outlive the test.
        EventsManager.LevelFail += count;
        var vine = GameObject.Find("Vine");
        Do("hold LeftArrow 30");
        // A positive flash alpha shows that the first touch registered before the repeated contact
        // below.
        Assert.True(Refs.flash.alpha > 0);
        Do("hold none 20");
        // Sends a second trigger enter with the vine's collider directly, so a count of 1
        // afterwards shows that a repeated touch does not raise LevelFail again.
        Player.gameObject.SendMessage("OnTriggerEnter", vine.GetComponent<Collider>());
        EventsManager.LevelFail -= count;
        Assert.Equal(1, fails);
        Assert.Equal(1, Refs.levelFailCanvasGroup.alpha);
        Assert.Equal(0, Refs.inGameCanvasGroup.alpha);
        Assert.Equal("death", Playing(Player.animancerController.animancerComponent));
        Assert.True(Player.stopLoop);
        Assert.False(Player.GetComponent<Rigidbody>().isKinematic);
        Assert.False(vine.activeSelf);
        var still = GameObject.Find("StillBranch").transform;
        Assert.Same(LevelManager.instance.currentLevel.transform, still.parent);
        Assert.Equal(new Vector3(0, 3.5f, -3), still.position);
        Assert.Contains("sound: gameover", output.ToString());
    }

    [Fact]
    public void TheEnemyAttacksStopsThePlayerAndFailsTheLevelLater()
    {
        // After 63 idle holds the enemy attacks, and after 55 holds left Z stays above -5.2, so
        // the player has been stopped short; the fail panel stays hidden until 10 more idle holds.
        Do("hold none 63", "hold LeftArrow 55");
        Assert.Equal("attack", Playing(GameObject.Find("Enemy").GetComponent<Enemy>().animancerComponent));
        Assert.True(Z > -5.2f);
        Assert.False(Refs.levelFailCanvasGroup.gameObject.activeSelf);
        Do("hold none 10");
        Assert.True(Refs.levelFailCanvasGroup.gameObject.activeSelf);
    }

    [Fact]
    public void TouchingTheHeartCompletesTheLevel()
    {
        // Running right for 110 holds reaches the heart, and 15 idle holds let the complete panel
        // fade fully in.
        Do("hold RightArrow 110", "hold none 15");
        Assert.True(Refs.LevelOCmpletePanel.gameObject.activeSelf);
        Assert.Equal(1, Refs.LevelOCmpletePanel.alpha);
    }

    [Fact]
    public void ThePlatformCarriesThePlayerUntilItLeaves()
    {
        var platform = GameObject.Find("Platform").transform;
        Do("hold RightArrow 60");
        Assert.Same(platform, Player.transform.parent);
        // height is the player's offset above the platform while parented and before is the
        // absolute Y, so the idle stretch can show that the player moved yet kept that offset to
        // three decimals.
        float height = Y - platform.position.y, before = Y;
        Do("hold none 20");
        Assert.NotEqual(before, Y, 2);
        Assert.Equal(height, Y - platform.position.y, 3);
        // Further running takes the player off the platform, which must clear the parent.
        Do("hold RightArrow 30");
        Assert.Null(Player.transform.parent);
    }

    [Fact]
    public void RetryReloadsTheLevelAndTheFreshPlayerCanFailAgain()
    {
        Do("hold LeftArrow 30", "hold none 20");
        // Keeps the failed player; Unity's bool conversion is false for a destroyed object, so
        // Assert.False passes only if retry destroyed it.
        var failed = Player;
        Do("click retry", "hold none 20");
        Assert.False(failed);
        Assert.Same(Player.transform, CameraSetup.instance.VirtualCamera.m_Follow);
        Assert.False(Refs.levelFailCanvasGroup.gameObject.activeSelf);
        Assert.Equal(0, Z);
        Do("hold LeftArrow 30");
        Assert.True(Refs.levelFailCanvasGroup.gameObject.activeSelf);
    }

    [Fact]
    public void TheVineSwaysAndItsTweensStopWhenDisabled()
    {
        var vine = GameObject.Find("Vine").transform;
        var start = vine.position;
        Do("hold none 45");
        // After 45 idle holds the vine is at the bottom of its sway, 1.5 below its start with x
        // 0.4 and yaw 15, and 60 more holds bring it back to its start height.
        Assert.Equal(start.y - 1.5f, vine.position.y, 2);
        Assert.Equal(0.4f, vine.position.x, 2);
        Assert.Equal(15, vine.localEulerAngles.y, 0);
        Do("hold none 60");
        Assert.Equal(start.y, vine.position.y, 2);
        // Once the vine is disabled its tweens must stop, so its position stays exactly the same
        // over 30 holds.
        vine.gameObject.SetActive(false);
        var still = vine.position;
        Do("hold none 30");
        Assert.Equal(still, vine.position);
    }

    [Fact]
    public void FollowKeepsItsOffsetAndTheHeartBobsUpToItsHeight()
    {
        var follower = GameObject.Find("Follower").transform;
        var heart = GameObject.Find("Heart").transform;
        var offset = follower.position - Player.transform.position;
        // low starts at 9 and high at 0 so the first sample replaces both; over 100 single holds
        // the heart must reach 1 at its lowest and 1.5 at its highest.
        float low = 9, high = 0;
        for (int i = 0; i < 100; i++)
        {
            Do("hold RightArrow 1");
            // Checked at every step, not just at the end, so the follower's z offset from the
            // player never drifts.
            Assert.Equal(offset.z, follower.position.z - Z, 3);
            low = Math.Min(low, heart.position.y);
            high = Math.Max(high, heart.position.y);
        }
        Assert.Equal(1, low, 2);
        Assert.Equal(1.5f, high, 2);
    }
}
