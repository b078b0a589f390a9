// The host's part, done by the Unity engine and the scene file in the real game: lays out in code
// what the scene would hold, feeds the player's input a frame at a time and shows the screen as text.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
	public const float Frame = 1 / 60f;

	/// <summary>
	/// Builds a fresh scene and steps its first frame, which brings up the title.
	/// </summary>
	public static void Load ()
	{
		Engine.Reset ();
		GameUI ui = new GameObject ("UI").AddComponent<GameUI> ();
		ui.score = Label ("score", "");
		ui.introText = Label ("introText", "");
		ui.titleText = Label ("titleText", "");
		ui.tapToStart = Label ("tapToStart", "Tap to start");

		GameObject tank = new GameObject ("Tank", true), lane = new GameObject ("Lane", true);
		tank.AddComponent<Collider> ().size = new Vector3 (10, 5, 10);
		lane.AddComponent<MeshRenderer> ();
		World world = new GameObject ("World").AddComponent<World> ();
		world.tankPrefab = tank.AddComponent<Tank> ();
		world.treePrefab = new GameObject ("Tree", true).AddComponent<Foliage> ();
		world.flatLanePrefab = lane;
		world.laneMaterials = new [] { new Material { name = "grey" }, new Material { name = "white" } };
		world.side = new GameObject ("side");
		world.TitleMusic = new GameObject ("TitleMusic").AddComponent<AudioSource> ();
		world.GameMusic = new GameObject ("GameMusic").AddComponent<AudioSource> ();

		GameObject bike = new GameObject ("Bike");
		bike.AddComponent<Bike> ();
		bike.AddComponent<Collider> ().size = new Vector3 (4, 3, 1);
		GameObject camera = new GameObject ("Camera");
		camera.transform.position = new Vector3 (-30, 20, 0);
		camera.AddComponent<GameCamera> ();
		Engine.Step (Frame);
	}

	static GameObject Label (string name, string text)
	{
		GameObject g = new GameObject (name);
		g.AddComponent<Text> ().text = text;
		return g;
	}

	/// <summary>
	/// Steps frames for the given seconds with the keys held.
	/// </summary>
	public static void Run (float seconds, params KeyCode[] held)
	{
		for (int i = 0; i < (int)(seconds / Frame + .5f); i++)
			Engine.Step (Frame, held);
	}

	/// <summary>
	/// Plays one command: tap (click, release, then 0.2 s), left S, right S (hold the arrow S seconds,
	/// then release) or wait S; a frame after a release shows what it did. False for anything else.
	/// </summary>
	public static bool Command (string line)
	{
		string[] words = line.Split (' ', System.StringSplitOptions.RemoveEmptyEntries);
		float s = 0;
		if (words.Length > 1)
			float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out s);
		switch (words.FirstOrDefault ()) {
		case "tap":
			Run (Frame, KeyCode.Mouse0);
			Run (.2f);
			return true;
		case "left":
		case "right":
			Run (s, words [0] == "left" ? KeyCode.LeftArrow : KeyCode.RightArrow);
			Run (2 * Frame);
			return true;
		case "wait":
			Run (s);
			return true;
		}
		return false;
	}

	/// <summary>
	/// What the screen would show: the active UI texts and the music, then the road.
	/// </summary>
	public static string Show ()
	{
		string texts = string.Join (" | ", Object.FindObjectsOfType<Text> ().Select (t => t.gameObject.name + " \"" + t.text.Replace ("\n", " / ") + "\""));
		string music = World.inst.TitleMusic.isPlaying ? "title" : World.inst.GameMusic.isPlaying ? "game" : "none";
		Transform bike = Bike.inst.transform;
		float lean = 2 * System.MathF.Asin (bike.rotation.x) * 180 / System.MathF.PI;
		string lanes = string.Join (" ", Object.FindObjectsOfType<MeshRenderer> ().Select (m => m.material.name + "@" + m.transform.position.x.ToString ("0")));
		string tanks = string.Join (" ", Object.FindObjectsOfType<Tank> ().Select (t => "z" + t.transform.position.z.ToString ("0") + "/x" + t.transform.position.x.ToString ("0")));
		return texts + " | music: " + music + "\n  bike z " + bike.position.z.ToString ("0.0") + " lean " + lean.ToString ("0")
			+ " | camera z " + Object.FindObjectsOfType<GameCamera> () [0].transform.position.z.ToString ("0.0")
			+ " | " + World.inst.ActiveLanes + " lanes open: " + lanes + " | trees " + Object.FindObjectsOfType<Foliage> ().Length + " | tanks: " + tanks;
	}
}
