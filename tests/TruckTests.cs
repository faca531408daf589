using UnityEngine;
using Xunit;

/// <summary>
/// The truck game's scripts.
/// </summary>
public class TruckTests : SceneTest
{
	[Fact]
	public void DriveMovesTheTruckWhileItsEngineRunsAndStopsOnTheBrake ()
	{
		GameObject truck = Make ("Truck");
		DriveScript drive = truck.AddComponent<DriveScript_OilTAnker> ();
		drive.raceOn = true;
		drive.accelerator = 1;
		Host.Run (0.5f);
		Assert.Equal (0, truck.transform.position.z);
		drive.engineStart = 1;
		Host.Run (0.5f);
		float z = truck.transform.position.z;
		Assert.True (z > 0);
		drive.applyBreak ();
		Host.Run (0.5f);
		Assert.Equal (z, truck.transform.position.z);
		drive.releaseBreak ();
		Host.Frame ();
		Assert.True (truck.transform.position.z > z);
	}
}
