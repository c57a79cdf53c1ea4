/*
 * Checks the player's running, standing and running jumps, animation clips and footstep sounds,
 * with each test starting after the start click and five idle holds. The Anim helper reads the
 * name of the transition playing on the player's Animancer component. Tests send named animation
 * events with the "event" command to move a jump through its clips.
 */
using Xunit;

public class PlayerTests : SceneTest
{
    public PlayerTests() => Do("click start", "hold none 5");

    string Anim => Playing(Player.animancerController.animancerComponent);

    [Fact]
    public void RunningMovesAlongZAtPlayerSpeedTurnsAndBlends()
    {
        Do("hold LeftArrow 15");
        // Fifteen holds left give Z -1.5 with Y kept at 1 and the player facing -z; the mixer
        // parameter is 1 while running and drops to 0 after a single idle hold.
        Assert.Equal(-1.5f, Z, 3);
        Assert.Equal(1, Y, 3);
        Assert.Equal(-1, Player.transform.forward.z, 3);
        Assert.Equal(1, Player.animancerController._mixer.State.Parameter);
        Do("hold none 1");
        Assert.Equal(0, Player.animancerController._mixer.State.Parameter);
    }

    [Fact]
    public void AStandingJumpRisesAfterHalfASecondByJumpHeightOnceAndLandsOnTheFinalClip()
    {
        // Space, release, space, then 11 idle holds: the player is still on jumpStart at ground
        // height, and it rises by jumpHeight only during the next 15 holds.
        Do("hold Space 1", "hold none 1", "hold Space 1", "hold none 11");
        Assert.Equal("jumpStart", Anim);
        Assert.Equal(1, Y, 3);
        Do("hold none 15");
        Assert.Equal(1 + Player.jumpHeight, Y, 0);
        Do("hold none 30");
        Assert.Equal(1, Y, 3);
        Assert.Equal("jumpFinal", Anim);
        Assert.Contains("sound: jump", output.ToString());
        // Events drive the clip order: StartJumpEnd moves to jumpMid, then OnjumpComplete returns
        // to locomotion.
        Do("event StartJumpEnd");
        Assert.Equal("jumpMid", Anim);
        Do("event OnjumpComplete");
        Assert.Equal("locomotion", Anim);
    }

    [Fact]
    public void ARunningJumpRisesAtOnceAndLandsOnlyAfterLeavingTheGround()
    {
        // Unlike the standing jump, a running jump is already above the ground after one hold.
        Do("hold RightArrow+Space 1");
        Assert.True(Y > 1);
        Do("hold none 1");
        Assert.Equal("runningJumpStart", Anim);
        Do("hold none 30");
        Assert.Equal(1, Y, 3);
        Assert.Equal("locomotion", Anim);
        // Events ds and dt move the running jump to its mid clip and back to locomotion.
        Do("event ds");
        Assert.Equal("runningJumpMid", Anim);
        Do("event dt");
        Assert.Equal("locomotion", Anim);
    }

    [Fact]
    public void StepPlaysAFootstepAtPitchOneAndNamedSoundsPlay()
    {
        // Setting the pitch to 2 first lets the later check show that Step resets it to 1.
        SoundManager.instance.footSource.pitch = 2;
        Do("event Step");
        Assert.Matches("sound: step[123]", output.ToString());
        Assert.Equal(1, SoundManager.instance.footSource.pitch);
        SoundManager.instance.PlayVfxUpgrade();
        Assert.Contains("sound: upgrade", output.ToString());
    }
}
