/*
 * Drives the game into a level through Play and checks the scenery: the flag, windmill and boat
 * moving, the crowd turning toward the flag, the logged intro animation, the firework colour, the
 * drawn score text and the touch area that opens the leaderboards.
 */
using UnityEngine;
using Xunit;

public class SceneryTests
{
	[Fact]
	public void J23_SceneryAndSmallParts()
	{
		var play = new Play().Level().Run("wait 0.1");
		Transform flag = Play.Find("Flag").transform, windmill = Play.Find("Windmill").transform, crowd = Play.Find("Crowd").transform;
		Quaternion tilt = flag.localRotation, spin = windmill.rotation;
		float boat = Play.Find("Boat").transform.position.x;
		play.Run("wait 1");
		Assert.NotEqual(0f, Quaternion.Angle(tilt, flag.localRotation));
		Assert.NotEqual(0f, Quaternion.Angle(spin, windmill.rotation));
		Assert.True(Quaternion.Angle(Quaternion.identity, crowd.rotation) > 20);
		// LookRotation of the flag's position is the direction from the origin to the flag, which
		// the crowd should face to within a degree.
		Assert.True(Quaternion.Angle(Quaternion.LookRotation(flag.position), crowd.rotation) < 1);
		Assert.Equal(boat + 3, Play.Find("Boat").transform.position.x, 1);
		Assert.True(Play.Logged("Animator Intro plays IntroAnimation"));
		Assert.Contains(Play.Get<ParticleSystem>("Firework").startColor, new[] { Color.red, Color.green, Color.blue });
		Assert.Contains("text \"Skeet Hits: 0\" (x:420, y:20, width:350, height:150)", GUI.drawn);
		// With a two-second delay, the reset crowd stays still after one second and faces the flag
		// again after three and a half.
		flag.GetComponent<LookAtMe>().delay = 2;
		crowd.rotation = Quaternion.identity;
		play.Run("wait 1");
		Assert.Equal(Quaternion.identity, crowd.rotation);
		play.Run("wait 2.5");
		Assert.True(Quaternion.Angle(Quaternion.LookRotation(flag.position), crowd.rotation) < 1);
	}

	[Fact]
	public void J23_LeaderHandler_sends_its_message_to_Settings_on_touch()
	{
		var play = new Play().Run("wait 0.1", "touch began 500 500");
		Assert.False(Play.Logged("Plugin showLeaderBoards"));
		play.Run("touch began 1152 72");
		Assert.True(Play.Logged("Got Click, sending:showLeaderBoards"));
		Assert.True(Play.Logged("Plugin showLeaderBoards"));
	}
}
