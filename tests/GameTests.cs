using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in runs one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test launches the game from host's scenes and drives it with the stand-in's input,
/// at the points where _gameController.Start puts the buttons.</summary>
public class GameTests {
	readonly StringWriter log = new StringWriter();

	void Boot(bool firstLaunch) {
		if (firstLaunch) {
			// With no file, PlayerPrefs.Read leaves every key unsaved, so GetInt gives 0.
			File.Delete(Engine.SettingsFile);
		}
		// Debug.Log, AudioSource.Play, OpenURL and Quit all print, so the tests read their effects
		// from this log.
		Console.SetOut(log);
		// These statics keep their values across scene loads and earlier tests, so each launch
		// sets them back by hand.
		_gameController.playable = true;
		_gameController.strawDeleted = false;
		_gameController.pointsThisTurn = 0;
		Host.Boot();
	}

	/// <summary>A launch, past the splash to the start menu.</summary>
	void Launch(bool firstLaunch = true) {
		Boot(firstLaunch);
		// 3.2 s is 160 frames of 0.02 s, enough to pass the splash and show START.
		Engine.Wait(3.2f);
	}

	/// <summary>Sets the menu's counts from zero, then presses START.</summary>
	void StartGame(int humans, int cpus) {
		Press(540, 440, 1);
		Press(640, 440, 1);
		Press(540, 280, humans);
		Press(640, 280, cpus);
		Engine.Click(200, 200);
	}

	static void Press(float x, float y, int times) {
		for (int i = 0; i < times; i++) {
			Engine.Click(x, y);
		}
	}

	static GameObject[] Straws { get { return GameObject.FindGameObjectsWithTag("straw"); } }

	/// <summary>
	/// Registered prefabs are out of the scene, so this holds only cloned marbles, fallen ones
	/// included.
	/// </summary>
	static marble[] Marbles { get { return Engine.Scene.Select(g => g.GetComponent<marble>()).Where(m => m != null).ToArray(); } }

	static bool Shows(string content) {
		return Engine.Drawn.Any(d => d.content == content);
	}

	static string[] Counts() {
		// Gives the human count and then the computer count, quotes stripped.
		return Engine.Drawn.Where(d => d.kind == "Box" && d.rect.y == 320).Select(d => d.content.Trim('"')).ToArray();
	}

	/// <summary>The HUD's score boxes, player one first.</summary>
	static GUIDraw[] Scores() {
		return Engine.Drawn.Where(d => d.kind == "Box" && d.rect.x == 16).ToArray();
	}

	static int[] ScoreValues() {
		return Scores().Select(d => int.Parse(d.content.Trim('"'))).ToArray();
	}

	static int CurrentPlayer() {
		// -1 when no score is drawn yellow, as on the winner screen.
		return Array.FindIndex(Scores(), d => d.textColor.Equals(Color.yellow));
	}

	static string[] ActiveCameras() {
		return Engine.Scene.Where(g => g.activeSelf && g.GetComponent<Camera>() != null).Select(g => g.name).ToArray();
	}

	static bool WinnerShown() {
		// Only the winner screen draws a button Screen.width (800) wide.
		return Engine.Drawn.Any(d => d.kind == "Button" && d.rect.width == Screen.width);
	}

	/// <summary>Runs frames until the winner's screen shows; returns the last scores the HUD drew.</summary>
	static int[] PlayToWinner() {
		int[] last = null;
		// At most 10000 frames, 200 s of game time, before the assert below fails.
		for (int i = 0; i < 10000 && !WinnerShown(); i++) {
			Engine.Frame();
			// Once the winner screen replaces the HUD no scores are drawn, so last keeps the final
			// ones.
			if (Scores().Length > 0) {
				last = ScoreValues();
			}
		}
		Assert.True(WinnerShown());
		return last;
	}

	[Fact]
	public void SplashFadesInAfterASecondThenLoadsTheMainScene() {
		Boot(true);
		Engine.Frame();
		// With no settings file, the first frame already leaves the volume at 0, though
		// Engine.Boot set it to 1.
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Engine.Wait(1.5f);
		Assert.Contains("BeginFade", log.ToString());
		GUIDraw fade = Assert.Single(Engine.Drawn);
		Assert.Equal("DrawTexture", fade.kind);
		// 76 frames, 1.52 s, into the launch the fade is expected to be about half done.
		Assert.InRange(fade.alpha, 0.45f, 0.55f);
		Engine.Wait(2f);
		Assert.True(Shows("\"START\""));
	}

	[Fact]
	public void ArrowsKeepEachCountFromZeroToFourAndTheTotalAtMostFour() {
		Launch();
		// Three presses on the human up arrow reach 4; a fourth stays at 4, and raising the
		// computers then lowers the humans to keep the total at four.
		Press(540, 280, 3);
		Assert.Equal(new[] { "4", "0" }, Counts());
		Press(540, 280, 1);
		Assert.Equal(new[] { "4", "0" }, Counts());
		Press(640, 280, 1);
		Assert.Equal(new[] { "3", "1" }, Counts());
		Press(540, 440, 4);
		Press(640, 440, 2);
		Assert.Equal(new[] { "0", "0" }, Counts());
	}

	[Fact]
	public void MenuButtonsDoNothingWithFewerThanTwoPlayers() {
		Launch();
		Press(540, 440, 1);
		// The x = 200 column holds START, Sound, MORE GAMES and EXIT at these heights.
		foreach (float y in new[] { 200f, 280f, 360f, 440f }) {
			Engine.Click(200, y);
		}
		Assert.Empty(Straws);
		Assert.True(Shows("\" Sound: OFF\""));
		Assert.Equal(0f, AudioListener.volume);
		Assert.DoesNotContain("OpenURL", log.ToString());
		Assert.False(Engine.Quitting);
	}

	[Fact]
	public void StartLaysColouredStrawsAndMarblesAndShowsTheHud() {
		Launch();
		Engine.Click(200, 200);
		string[] cycle = { "redStrawMaterial", "blueStrawMaterial", "yellowStrawMaterial" };
		string[] colours = Straws.Select(s => s.renderer.material.name).ToArray();
		Assert.Equal(16, colours.Length);
		int first = Array.IndexOf(cycle, colours[0]);
		// Colours run red, blue, yellow from whichever the first straw has; 16 straws give 1, 2,
		// 3, 1 and so on.
		Assert.Equal(Enumerable.Range(first, 16).Select(i => cycle[i % 3]), colours);
		Assert.Equal(20, Marbles.Count(m => m.activeMarble && m.transform.position.y > 10f));
		Assert.Equal(new[] { "Main Camera", "Joystick Camera" }, ActiveCameras());
		Assert.True(Shows("human") && Shows("computer"));
		GUIDraw[] scores = Scores();
		Assert.Equal(new[] { 0, 0 }, ScoreValues());
		Assert.Equal(0, CurrentPlayer());
		Assert.True(scores[0].fontSize > scores[1].fontSize);
		Assert.Equal(Color.white, scores[1].textColor);
	}

	[Fact]
	public void MenuSoundToggleIsSavedForTheNextLaunch() {
		Launch();
		Assert.True(Shows("\" Sound: OFF\""));
		Engine.Click(200, 280);
		Assert.True(Shows("\" Sound: ON\""));
		Assert.Equal(1f, AudioListener.volume);
		Launch(false);
		Assert.True(Shows("\" Sound: ON\""));
		Assert.Equal(1f, AudioListener.volume);
		Engine.Click(200, 280);
		Launch(false);
		Assert.True(Shows("\" Sound: OFF\""));
		Assert.Equal(0f, AudioListener.volume);
	}

	[Fact]
	public void InGameSpeakerTogglesTheVolumeWithoutSavingIt() {
		Launch();
		Engine.Click(200, 200);
		// The in-game speaker button; the first press turns the unsaved default 0 up to 1.
		Engine.Click(728, 72);
		Assert.Equal(1f, AudioListener.volume);
		Assert.True(Shows("SpeakerOn"));
		Engine.Click(728, 72);
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Shows("SpeakerOff"));
		Engine.Click(728, 72);
		// Three presses leave 1, yet the next launch reads 0 again because the toggle is not
		// saved.
		Launch(false);
		Assert.Equal(0f, AudioListener.volume);
	}

	[Fact]
	public void HumanPullTakesOneStrawAndTheTurnWaitsForTheMarblesToRest() {
		Launch();
		Engine.Click(200, 200);
		Engine.Touch(Straws[0]);
		Assert.Equal(15, Straws.Length);
		Assert.True(Shows("clock"));
		// Pressed while the clock shows, this touch is expected to take no straw.
		Engine.Touch(Straws[0]);
		Engine.Wait(1f);
		Assert.Equal(15, Straws.Length);
		Assert.Equal(0, CurrentPlayer());
		Engine.Wait(4f);
		// By 5 s one more straw is gone and the HUD marks player one again.
		Assert.Equal(14, Straws.Length);
		Assert.Equal(0, CurrentPlayer());
		Assert.False(Shows("clock"));
	}

	[Fact]
	public void EachFallenMarbleScoresForThePlayerWhoseTurnItIs() {
		Launch();
		StartGame(2, 0);
		Engine.Wait(3f);
		// The trigger spans y -2.5 to -1.5, so a 0.2 marble is inside from -2.6 to -1.4; placed at
		// -1.2 it falls to rest on the floor top at -1.9 (centre -1.8), enters once, and the
		// second placing takes it out and in again, yet the score stays 1.
		Transform bouncing = Marbles[0].transform;					//falls in, bounces out of the trigger, falls back in
		for (int i = 0; i < 2; i++) {
			bouncing.position = new Vector3(0f, -1.2f, 0f);
			Engine.Wait(0.5f);
		}
		Assert.Equal(new[] { 1, 0 }, ScoreValues());
		while (Straws.Length > 0 && !WinnerShown()) {
			int current = CurrentPlayer(), fallen = Marbles.Count(m => !m.activeMarble);
			int[] before = ScoreValues();
			Engine.Touch(Straws[0]);
			Engine.Wait(1.2f);
			int[] after = ScoreValues();
			// The winner screen has no HUD scores, so the loop stops.
			if (after.Length == 0) {
				break;
			}
			Assert.Equal(before[1 - current], after[1 - current]);
			// The current player gains exactly the marbles that fell during that pull.
			Assert.Equal(before[current] + Marbles.Count(m => !m.activeMarble) - fallen, after[current]);
			Assert.Equal(1 - current, CurrentPlayer());
		}
		Assert.Contains("marble(Clone)", log.ToString());
	}

	[Fact]
	public void CpuStartsWhenThereAreNoHumansAndPlaysByItself() {
		Launch();
		StartGame(0, 2);
		// With no humans the computer pulls at once, leaving 15 straws right after START.
		Assert.Equal(15, Straws.Length);
		Assert.True(Shows("clock"));
		Engine.Wait(5f);
		Assert.True(Straws.Length < 15);
	}

	[Fact]
	public void RoundEndShowsTheWinnerThenATouchStartsANewRound() {
		Launch();
		StartGame(0, 2);
		GameObject floor = GameObject.FindGameObjectWithTag("pointTrigger");
		int[] scores = PlayToWinner();
		string winner = scores[0] > scores[1] ? "playerONe" : scores[1] > scores[0] ? "playerTwo" : "tie";
		Assert.True(Shows(winner));
		// The second source on gameController is the win sound.
		Assert.Contains("AudioSource 2 of gameController played", log.ToString());
		Assert.Empty(Straws);
		Assert.Equal(new[] { "Menu Camera" }, ActiveCameras());
		Assert.True(floor.transform.position.z > 4f);
		Engine.Wait(1.2f);
		Assert.Equal(0f, floor.transform.position.z, 3);
		// A touch at the 800×480 screen's centre presses the winner screen's button.
		Engine.Click(400, 240);
		Assert.Equal(15, Straws.Length);
		Assert.Equal(20, Marbles.Count(m => m.activeMarble));
		Assert.Equal(new[] { 0, 0 }, ScoreValues());
	}

	[Fact]
	public void ASharedTopScoreShowsTheTie() {
		Launch();
		StartGame(1, 2);
		// The test expects no score to rise with every marble inactive, so all three players end
		// level.
		foreach (marble m in Marbles) {
			m.activeMarble = false;
		}
		PlayToWinner();
		Assert.True(Shows("tie"));
	}

	[Fact]
	public void BackPausesTheGameWithContinueAndRestart() {
		Launch();
		Engine.Click(200, 200);
		Engine.Touch(Straws[0]);
		GameObject[] board = Straws;
		Engine.Back();
		Assert.True(Shows("\"Continue\"") && Shows("\"Restart\"") && Shows("\"MORE GAMES\"") && Shows("\"EXIT\""));
		Engine.Wait(5f);
		// Paused, five seconds pass with the one pulled straw gone and no other.
		Assert.Equal(14, Straws.Length);
		Engine.Click(200, 200);
		Assert.Equal(new[] { "Main Camera", "Joystick Camera" }, ActiveCameras());
		Assert.Equal(2, Scores().Length);
		Engine.Back();
		// One more human makes three players for the restarted game.
		Press(540, 280, 1);
		Engine.Click(200, 280);
		Assert.Equal(16, Straws.Length);
		Assert.Empty(Straws.Intersect(board));
		Assert.Equal(3, Scores().Length);
	}

	[Fact]
	public void MoreGamesOpensThePublishersStoreSearch() {
		Launch();
		Engine.Click(200, 360);
		Assert.Contains("OpenURL market://search?q=pub:Example+Publisher", log.ToString());
	}

	[Fact]
	public void ExitAndBackOnTheStartMenuQuit() {
		Launch();
		Engine.Click(200, 440);
		Assert.True(Engine.Quitting);
		Launch();
		Engine.Back();
		Assert.True(Engine.Quitting);
	}

	[Fact]
	public void BackOnTheWinnerScreenStartsANewRound() {
		Launch();
		StartGame(0, 2);
		PlayToWinner();
		Engine.Back();
		Assert.Equal(16, Straws.Length);
		Assert.Equal(2, Scores().Length);
	}

	[Fact]
	public void MenuCameraOrbitsTheOriginFacingIt() {
		Launch();
		Engine.Click(200, 200);
		Transform camera = Engine.Scene.First(g => g.name == "Menu Camera").transform;
		Vector3 start = camera.position;
		Engine.Wait(1f);
		// The menu camera stays still while a game is played.
		Assert.Equal(start, camera.position);
		Engine.Back();
		Engine.Wait(5f);
		Vector3 end = camera.position;
		// The angle is the xz dot product over the start's squared xz radius, 144 for (0, 6, -12),
		// which an orbit about the origin keeps; 5 s at 40° means 8° a second.
		double turned = Math.Acos((start.x * end.x + start.z * end.z) / (start.x * start.x + start.z * start.z)) * 180 / Math.PI;
		Assert.InRange(turned, 39.5, 40.5);
		Assert.Equal(start.y, end.y, 3);
		Vector3 f = camera.forward;
		double length = Math.Sqrt(end.x * end.x + end.y * end.y + end.z * end.z);
		// A forward opposite to the position's direction means the camera faces the origin.
		Assert.InRange(-(f.x * end.x + f.y * end.y + f.z * end.z) / length, 0.999, 1.001);
	}
}
