/*
 * Builds the assault or free scene, loads it, drives it with messages sent by name and with
 * Engine.Run, then checks positions, active flags, the health bar's fill and the shared statics.
 * The tests cover the enemy's shots and what they cost, the end of a round, the weapon HUDs' round
 * counters and zoom buttons, the sliding panels and the walker's turning. Each test builds its
 * scene anew, and Scenes clears the engine first, so no objects carry over between tests.
 */
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static FreeModeTests;

public class AssaultTests
{
	[Fact]
	public void TheEnemyFiresOnceActivated()
	{
		var gun = Scenes.Assault();
		// Keeps only the two ReduceHealth paths, so every shot should cost health.
		gun.paths = gun.paths.Where(p => p.gameObject.name == "ReduceHealth").ToArray();
		Scenes.Load();
		Engine.Run(3);
		Assert.False(Scenes.Get("Enemy").GetComponent<Animation>().IsPlaying("Fire"));
		// 180 degrees of yaw faces from the enemy at z 20 toward the player at z 0.
		Assert.Equal(180, Scenes.Get("Enemy").transform.eulerAngles.y, 1);

		Scenes.Get("EnemyGun").SendMessage("activefiring_enemy");
		Engine.Run(2.2f);
		Assert.True(Scenes.Get("Enemy").GetComponent<Animation>().IsPlaying("Fire"));
		// By 2.2 s the fill is expected to have lost 0.05, checked to three decimals.
		Assert.Equal(0.95f, Health(), 3);
		var bullet = Assert.Single(gun.bullets, b => b.activeSelf);
		Assert.True(bullet.transform.GetChild(0).GetChild(0).gameObject.activeSelf);
		Assert.Single(gun.lines, l => l.enabled);
		// A bullet with a lower z than the muzzle has left it toward the player.
		Assert.True(bullet.transform.position.z < gun.origin.position.z);

		Engine.Run(0.2f);
		// 0.2 s later the shot is expected to be over, with the bullet off and back at the muzzle.
		Assert.DoesNotContain(gun.bullets, b => b.activeSelf);
		Assert.Equal(gun.origin.position, bullet.transform.position);
	}

	[Fact]
	public void AnyBulletMayBeFiredFirst()
	{
		// Builds fifty fresh scenes and runs each for 1.02 s, or 51 frames; FindIndex gives -1
		// where no bullet is active.
		var first = Enumerable.Range(0, 50).Select(_ =>
		{
			var gun = Scenes.Assault();
			Scenes.Load();
			Scenes.Get("EnemyGun").SendMessage("activefiring_enemy");
			Engine.Run(1.02f);
			return System.Array.FindIndex(gun.bullets, b => b.activeSelf);
		});
		// The third bullet, index 2, is expected to be the first one fired in at least one of the
		// 50 runs.
		Assert.Contains(2, first);
	}

	[Fact]
	public void AnEmptyHealthBarEndsTheRoundOnce()
	{
		var gun = Scenes.Assault();
		gun.paths = gun.paths.Where(p => p.gameObject.name == "ReduceHealth").ToArray();
		// Set before Load, so the changed delay holds from the first shot and the bar can empty
		// within the 12 seconds.
		gun.delayInInvokeReapeating = 0.5f;
		Scenes.Load();
		Scenes.Get("EnemyGun").SendMessage("activefiring_enemy");
		Engine.Run(12);
		Assert.Equal(0, Health());
		Assert.True(arbazstaticclass.assaultmodeGameOver && On("LevelFail"));

		// With the flag cleared and the panel closed, two more seconds must bring no new fail and
		// no shot in flight.
		arbazstaticclass.assaultmodeGameOver = false;
		Scenes.Get("LevelFail").SetActive(false);
		Engine.Run(2);
		Assert.False(arbazstaticclass.assaultmodeGameOver || On("LevelFail"));
		Assert.DoesNotContain(gun.bullets, b => b.activeSelf);
	}

	[Fact]
	public void OnlyReduceHealthPathsCostHealth()
	{
		var gun = Scenes.Assault();
		// Only the Miss path remains, so the enemy fires but the fill should stay at 1.
		gun.paths = gun.paths.Where(p => p.gameObject.name != "ReduceHealth").ToArray();
		Scenes.Load();
		Scenes.Get("EnemyGun").SendMessage("activefiring_enemy");
		Engine.Run(6);
		Assert.True(Scenes.Get("Enemy").GetComponent<Animation>().IsPlaying("Fire"));
		Assert.Equal(1, Health());
	}

	[Theory]
	[InlineData("gun1", 1, 5, "fire2")]
	[InlineData("gun3", 3, 10, "fire3")]
	[InlineData("gun3bullets", 1, 3, "fire1")]
	public void TheWeaponHudShowsTheRoundsLeft(string hud, int gun, int rounds, string fire)
	{
		Scenes.Free(hud);
		Scenes.Load();
		// After Load, the gun number and both counts are expected to equal the HUD's capacity.
		Assert.Equal((gun, rounds, rounds), (arbazstaticclass.gun, arbazstaticclass.bullets, arbazstaticclass.assaultmodelevel1));
		Assert.Equal(new[] { fire }, new[] { "fire1", "fire2", "fire3" }.Where(On));
		arbazstaticclass.bullets = 2;
		Engine.Run(0.02f);
		// With 2 rounds left, only the last two Round objects are expected on: for gun1, i > 5 - 2
		// picks Round4 and Round5.
		Assert.Equal(Enumerable.Range(1, rounds).Select(i => i > rounds - 2), Enumerable.Range(1, rounds).Select(i => On("Round" + i)));

		var buttons = Scenes.Get("HUD");
		buttons.SendMessage("zoomoffreload");
		Assert.False(On("zoomoff") || On("zoomwalabutton"));
		buttons.SendMessage("sirfzoomwalabutton");
		Assert.True(On("zoomwalabutton") && !On("zoomoff"));
		buttons.SendMessage("zoomonreload");
		Assert.True(On("zoomoff") && On("zoomwalabutton"));
	}

	[Fact]
	public void TheGunSelectHudShowsGun2AndTheRoundsLeft()
	{
		Scenes.Assault("gun2button");
		Scenes.Load();
		Assert.Equal(new[] { "gun2" }, new[] { "gun1", "gun2", "gun3" }.Where(On));
		arbazstaticclass.bullets = 2;
		Engine.Run(0.02f);
		// Unlike the theory above, the gun2button HUD lights the first two rounds.
		Assert.Equal(new[] { true, true, false, false, false }, Enumerable.Range(1, 5).Select(i => On("Round" + i)));
	}

	[Fact]
	public void PanelsSlideInFromTheirEdges()
	{
		Scenes.Free();
		Scenes.Load();
		var free = Scenes.Get("FreeMode");
		free.SendMessage("FailClick");
		// No frame has run yet, so the panels are still at their starting edges: x 800, the stub
		// screen's width, and y 600, its height.
		Assert.Equal((800, 600), (Place("Objective").x, Place("LevelFail").y));
		Engine.Run(1.02f);
		Assert.Equal((InPlace, InPlace), (Place("Objective"), Place("LevelFail")));
		free.SendMessage("AfterWatchVideo");
		free.SendMessage("FailClick");
		Assert.Equal(600, Place("LevelFail").y);

		Scenes.Assault();
		Scenes.Load();
		Scenes.Get("AllKilledScript").SendMessage("FailClick");
		Assert.Equal(0, Place("LevelFail").y);
		Engine.Run(0.02f);
		Assert.Equal(0, Place("Mission").x);
		Engine.Run(1.02f);
		Assert.Equal((InPlace, InPlace), (Place("Mission"), Place("LevelFail")));
		Scenes.Get("Mission").SetActive(false);
		// Turning Mission off and on again is expected not to replay its slide: one frame later it
		// is still in place.
		Scenes.Get("Mission").SetActive(true);
		Engine.Run(0.02f);
		Assert.Equal(InPlace, Place("Mission"));
	}

	[Fact]
	public void TheWalkerLooksAlongItsPathThenAtThePlayer()
	{
		Scenes.Assault();
		Scenes.Load();
		var walker = Scenes.Get("Walker");
		var look = walker.GetComponent<lookAtScriptSplineMove>();
		// After five frames currentPoint is already 1, because SetPath left the walker on waypoint
		// 0 and splineMove advances on its first Update, so the target is BesideWaypoint3 at
		// (14,1,15).
		Engine.Run(0.1f);
		walker.SendMessage("setTarget");
		Assert.Equal(look.dummyTarget.GetChild(walker.GetComponent<splineMove>().currentPoint + 1), look.target);
		Engine.Run(0.02f);
		Assert.InRange(walker.transform.eulerAngles.y, 1, 89);

		walker.SendMessage("disableLookAt");
		var turned = walker.transform.eulerAngles;
		// Nine seconds at speed 1 cover the whole 8-unit path, so the walker ends at (14,1,14).
		Engine.Run(9);
		Assert.Equal(turned, walker.transform.eulerAngles);
		walker.SendMessage("setTarget");
		Assert.Equal(look.player, look.target);

		walker.SendMessage("enableLookAt");
		Engine.Run(0.02f);
		// 225 is the yaw from the path's end (14,1,14) toward the player at (0,1,0): atan2(-14,
		// -14) = -135 degrees, wrapped to 225.
		Assert.Equal(225, walker.transform.eulerAngles.y, 1);
		walker.SendMessage("stopIt");
		Assert.True(walker.GetComponent<Animation>().IsPlaying("Idle"));
	}

	/// <summary>
	/// The centre of the 800 by 600 stub screen, where the scenes place the panels.
	/// </summary>
	static readonly Vector3 InPlace = new Vector3(400, 300, 0);
	static Vector3 Place(string name) => Scenes.Get(name).transform.position;
	static float Health() => Scenes.Get("Health").GetComponent<Image>().fillAmount;
}
