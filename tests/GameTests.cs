/*
 * Drives the game through GameScene commands and single frames, then asserts on the UI texts,
 * GameUI.inst.state, the two music sources and object positions. Each test starts from a fresh
 * GameScene.Load. Some tests set state directly (bike position, tanksPassed, a tank made from the
 * prefab) to reach a case without playing up to it. Waits are whole frames of GameScene.Frame, so
 * a wait of S seconds is S × 60 rounded frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Runs the game's scripts through the scene and the commands of the start. One class: the
/// scripts' singletons and the engine's scene are shared, so the tests run one at a time.
/// </summary>
public class GameTests
{
	static float BikeZ { get { return Bike.inst.transform.position.z; } }

	/// <summary>
	/// Gives null for a hidden label, so an assert on its text also fails when the label is not
	/// shown.
	/// </summary>
	static string Shown (GameObject g)
	{
		return g.activeSelf ? g.GetComponent<Text> ().text : null;
	}

	/// <summary>
	/// From the title through the four taps of the intro into gameplay.
	/// </summary>
	static void Play ()
	{
		GameScene.Load ();
		// Each tap is 13 frames: one click frame, then 12 for the 0.2 s.
		for (int i = 0; i < 5; i++)
			GameScene.Command ("tap");
	}

	static void Frame ()
	{
		GameScene.Run (GameScene.Frame);
	}

	[Fact]
	public void TitleShowsTitleAndMusicThePromptAfterASecondAndATapLeadsToTheIntro ()
	{
		GameScene.Load ();
		Assert.Equal ("Tanks vs. Bicycle", Shown (GameUI.inst.titleText));
		Assert.True (World.inst.TitleMusic.isPlaying);
		// The load's frame plus 54 frames is about 0.92 s with the prompt still hidden. After 12
		// more frames, at about 1.12 s, it must show.
		GameScene.Command ("wait 0.9");
		Assert.False (GameUI.inst.tapToStart.activeSelf);
		GameScene.Command ("wait 0.2");
		Assert.True (GameUI.inst.tapToStart.activeSelf);
		GameScene.Command ("tap");
		Assert.Equal (GameState.Intro, GameUI.inst.state);
	}

	[Fact]
	public void IntroShowsALineATapAndTheFourthTapStartsGameplayWithGameMusic ()
	{
		GameScene.Load ();
		GameScene.Command ("tap");
		// The lines are matched by their start. Each tap moves on one line, and the tap after the
		// fourth line starts gameplay.
		foreach (string line in new [] { "We are trapped", "A panzer", "Our unconventional", "Get it back" }) {
			Assert.StartsWith (line, Shown (GameUI.inst.introText));
			GameScene.Command ("tap");
		}
		Assert.Equal (GameState.Gameplay, GameUI.inst.state);
		Assert.True (World.inst.GameMusic.isPlaying);
		Assert.False (World.inst.TitleMusic.isPlaying);
	}

	[Fact]
	public void RightSteersTowardNegativeZAndLeftTowardPositiveZ ()
	{
		Play ();
		// The arrow is held 18 frames, then two release frames follow. The second Play reloads the
		// scene, so the left run starts again from the middle.
		GameScene.Command ("right 0.3");
		Assert.True (BikeZ < -5);
		Play ();
		GameScene.Command ("left 0.3");
		Assert.True (BikeZ > 5);
	}

	[Fact]
	public void AnOpeningLaneSlidesInAndTreesAreRecycled ()
	{
		Play ();
		Bike.inst.transform.position = new Vector3 (0, 0, 20);
		GameScene.Command ("wait 1");
		Foliage tree = Object.FindObjectsOfType<Foliage> () [0];
		// A tree placed at x -499 must be hidden within one frame and shown again within 0.6 s,
		// which is the recycling checked here.
		tree.transform.position = new Vector3 (-499, 0, 0);
		Frame ();
		Assert.False (tree.gameObject.activeSelf);
		GameScene.Command ("wait 0.6");
		Assert.True (tree.gameObject.activeSelf);

		// Four points are set directly to open a third lane, waiting up to 3 s for it. After 0.5 s
		// more, the third lane found lies between x 0 and 560 while the fourth still sits at x
		// 600.
		GameUI.inst.tanksPassed = 4;
		for (int i = 0; i < 30 && World.inst.ActiveLanes < 3; i++)
			GameScene.Command ("wait 0.1");
		GameScene.Command ("wait 0.5");
		MeshRenderer[] lanes = Object.FindObjectsOfType<MeshRenderer> ();
		Assert.InRange (lanes [2].transform.position.x, 0, 560);
		Assert.Equal (600, lanes [3].transform.position.x);
	}

	[Fact]
	public void APassedTankScoresAPointShownInTheScoreAndFourPointsOpenAThirdLane ()
	{
		Play ();
		// A tank at x 20 beside the bike's line at z 0 should pass it within 0.5 s and score one
		// point.
		World.inst.tankPrefab.Create (new Vector3 (20, 0, 40));
		GameScene.Command ("wait 0.5");
		Assert.Equal (1, GameUI.inst.tanksPassed);
		Assert.Equal ("1", Shown (GameUI.inst.score));
		GameUI.inst.tanksPassed = 4;
		GameScene.Command ("wait 2.1");
		Assert.Equal (3, World.inst.ActiveLanes);
	}

	[Fact]
	public void LeavingTheRoadEndsTheGameAndOnlyATapAfterASecondRestarts ()
	{
		Play ();
		GameScene.Command ("wait 1.5");
		GameScene.Command ("right 0.8");
		Assert.Equal ("Game Over", Shown (GameUI.inst.titleText));
		Assert.True (GameUI.inst.score.activeSelf);
		Assert.NotEmpty (Object.FindObjectsOfType<Tank> ());
		// A tap right after the crash must not restart. After a 1 s wait the tap restarts, with
		// the bike back at z 0, the tanks beyond x 560 and the score at 0.
		GameScene.Command ("tap");
		Assert.Equal (GameState.GameOver, GameUI.inst.state);
		GameScene.Command ("wait 1");
		GameScene.Command ("tap");
		Assert.Equal (GameState.Gameplay, GameUI.inst.state);
		Assert.Equal (0, BikeZ);
		Assert.All (Object.FindObjectsOfType<Tank> (), t => Assert.True (t.transform.position.x > 560));
		Assert.Equal ("0", Shown (GameUI.inst.score));
	}

	[Fact]
	public void ATankDrivingIntoTheBikeEndsTheGameAndATapAfterASecondRestarts ()
	{
		Play ();
		// A tank at x 60 on the bike's line at z 0 should hit it within 0.5 s.
		World.inst.tankPrefab.Create (new Vector3 (60, 0, 0));
		GameScene.Command ("wait 0.5");
		Assert.Equal (GameState.GameOver, GameUI.inst.state);
		GameScene.Command ("wait 1");
		GameScene.Command ("tap");
		Assert.Equal (GameState.Gameplay, GameUI.inst.state);
	}

	[Fact]
	public void TheCameraFollowsTheBike ()
	{
		Play ();
		GameScene.Command ("left 0.3");
		GameScene.Command ("wait 0.2");
		Vector3 camera = Object.FindObjectsOfType<GameCamera> () [0].transform.position;
		Assert.True (BikeZ > 10);
		Assert.InRange (camera.z, BikeZ - 5, BikeZ);
		// The camera keeps the x of -30 it was placed at in Load, to three decimals.
		Assert.Equal (-30, camera.x, 3);
	}

	[Fact]
	public void AReleasedTankIsHandedOutAgainFlippedOnce ()
	{
		GameScene.Load ();
		Tank prefab = World.inst.tankPrefab;
		Tank tank = prefab.Create (new Vector3 (600, 0, 0));
		tank.Release ();
		Assert.False (tank.gameObject.activeSelf);
		Assert.Same (tank, prefab.Create (new Vector3 (600, 0, 40)));
		Assert.True (tank.gameObject.activeSelf);
		Assert.Equal (40, tank.transform.position.z);
		// A rotation.y of 1 is a half turn about y: Axis (180, 0, 1, 0) gives (0, sin 90°, 0, cos
		// 90°), which is (0, 1, 0, 0).
		Assert.Equal (1, tank.transform.rotation.y, 3);
		// While the reused tank is out, another Create gives a new instance.
		Assert.NotSame (tank, prefab.Create (Vector3.zero));
	}

	[Fact]
	public void TheBikeMayOverhangTheRoadEdgeByTenUnits ()
	{
		Play ();
		// The game-over limit lies between z 69 and z 71.
		Bike.inst.transform.position = new Vector3 (0, 0, 69);
		Frame ();
		Assert.Equal (GameState.Gameplay, GameUI.inst.state);
		Bike.inst.transform.position = new Vector3 (0, 0, 71);
		Frame ();
		Assert.Equal (GameState.GameOver, GameUI.inst.state);
	}

	[Fact]
	public void FromThreeLanesATankIsAimedAtTheBike ()
	{
		Play ();
		Bike.inst.transform.position = new Vector3 (0, 0, 20);
		GameUI.inst.tanksPassed = 4;
		// Waits up to 4 s for a tank at exactly the bike's z of 20.
		for (int i = 0; i < 40 && !Object.FindObjectsOfType<Tank> ().Any (t => t.transform.position.z == 20); i++)
			GameScene.Command ("wait 0.1");
		Assert.Contains (Object.FindObjectsOfType<Tank> (), t => t.transform.position.z == 20);
	}
}
