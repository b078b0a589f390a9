/*
 * Runs the title, intro, gameplay and game-over screens as a state machine. TransitionTo records
 * the state, forwards it to World, hides every text object and then shows only what that state
 * needs, while Update drives per-state timers and input. Tank increments tanksPassed, which is
 * shown as the score and read by World to scale difficulty.
 */
using UnityEngine;
using UnityEngine.UI;

public enum GameState {
	Title,
	Intro,
	Gameplay,
	GameOver,
}

public class GameUI : MonoBehaviour
{
	public GameObject score;
	public GameObject introText;
	public GameObject titleText;
	public GameObject tapToStart;
	
	public static GameUI inst;
	public GameState state;
	float gameoverTimer;

	void Start ()
	{
		score.SetActive (false);
		introText.SetActive (false);
		tapToStart.SetActive (false);
		titleText.SetActive (false);
		TransitionTo (GameState.Title);
	}

	/// <summary>
	/// Awake sets inst before any Start runs, so other scripts can use it from their Start.
	/// </summary>
	void Awake() {
		inst = this;
	}

	float introTextTimer;
	int introLineIndex = 0;
	float tapToStartTimer;
	string[] line1options = new string[]{
		"The year: 194?",
		"The year: 19??",
		"The year: 194-",
		"The year: 19*3",
		"The year: 194!"
	};

	public float tanksPassed;

	public void TransitionTo(GameState s) {
		state = s;
		World.inst.TransitionTo (s);

		score.SetActive (false);
		introText.SetActive (false);
		tapToStart.SetActive (false);
		titleText.SetActive (false);
		
		switch (state) {
		case GameState.Title:
			tapToStartTimer = 0;
			titleText.SetActive (true);
			titleText.GetComponent <Text> ().text = "Tanks vs. Bicycle";
			break;
		case GameState.Intro:
			introTextTimer = 0;
			introText.SetActive (true);
			introText.GetComponent<Text> ().text = string.Empty;
			introLineIndex = 0;
			break;
		case GameState.Gameplay:
			// The count resets only on entering Gameplay, so the game-over screen still shows the
			// last run's score.
			tanksPassed = 0;
			break;
		case GameState.GameOver:
			titleText.GetComponent <Text> ().text = "Game Over";
			titleText.SetActive (true);
			score.SetActive (true);
			gameoverTimer = 0;
			break;
		}
	}
	

	void Update ()
	{
		float dt = Time.deltaTime;
		switch (state) {
		case GameState.Title:
			tapToStartTimer += dt;
			if (tapToStartTimer > 1f) {
				tapToStart.SetActive (true);	
			}

			if (GameInput.Advance()) {
				TransitionTo(GameState.Intro);
			}
			break;
		case GameState.Intro:
			introTextTimer += dt;
			// The first line appears after 0.1 s; each Advance moves one line on, and the fourth
			// starts Gameplay.
			if (introLineIndex == 0 && introTextTimer > .1f)
				introText.GetComponent <Text> ().text = "We are trapped behind enemy lines...";
			if (introLineIndex == 1)
				introText.GetComponent <Text> ().text = "A panzer divison is bearing down upon us!";
			if (introLineIndex == 2)
				introText.GetComponent <Text> ().text = "Our unconventional weapon is\nthis bicycle and the secret intel in your head";
			if (introLineIndex == 3)
				introText.GetComponent <Text> ().text = "Get it back to HQ so we can win this war";

			if (GameInput.Advance()) {
				introLineIndex++;
			}
			if (introLineIndex == 4) {
				TransitionTo(GameState.Gameplay);
			}
			break;
		case GameState.Gameplay:
			score.SetActive (true);
			score.GetComponent <Text> ().text = ((int)tanksPassed).ToString ();
			break;
		case GameState.GameOver:
			gameoverTimer += dt;
			// Input is ignored for the first second; then Advance restarts Gameplay directly,
			// skipping title and intro.
			if (gameoverTimer > 1f && GameInput.Advance ()) {
				TransitionTo (GameState.Gameplay);
			}
			break;
		}


	}
}
