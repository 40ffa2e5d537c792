/*
 * Loads the Game scene and steps single frames to check where a follow camera settles behind and
 * above a turned target, and that a death call sets the DeathMenu animator's Dead trigger.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void CameraFollowsBehindAndAboveTheTargetInItsOwnFrame()
	{
		Helpers.Start(Scenes.Game);
		SmoothFollow follow = Object.FindObjectOfType<SmoothFollow>();
		follow.target.eulerAngles = new Vector3(0, 90, 0);
		follow.transform.position = new Vector3(10, 8, 0);
		EngineLoop.Frame();
		Assert.Equal("(8.7, 8, 0.5)", follow.transform.position.ToString());
		Assert.Equal(0, follow.transform.eulerAngles.y, 3);
		follow.smoothRotation = false;
		EngineLoop.Frame();
		// The camera's forward is its z axis turned by its rotation; both ranges expect it to face
		// slightly down and toward negative x.
		Vector3 forward = follow.transform.rotation * new Vector3(0, 0, 1);
		Assert.InRange(forward.x, -0.5f, -0.01f);
		Assert.InRange(forward.y, -0.5f, -0.01f);
	}

	[Fact]
	public void DeathSetsTheDeadTrigger()
	{
		Helpers.Start(Scenes.Game);
		Object.FindObjectOfType<callanim>().OnDeath();
		Assert.Equal("Dead", Scenes.Find("DeathMenu").GetComponent<Animator>().trigger);
	}
}
