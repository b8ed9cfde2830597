/*
 * Drives the whole game through Game.Run with a scripted command string and checks what it prints.
 * Shows redirects the console, splits the text at each show's closing line and returns the pieces,
 * so s[0] holds everything printed up to the first show. Engine.Reset must run before each game
 * because the scene list, preferences, scores, time and input are static, which is also why the
 * tests may not run in parallel. Timings follow Time.deltaTime: a wait of t seconds is t / 0.02
 * frames.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// the engine stand-in's state is static
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	// the tutorial from its first screen to ButtonYes and ButtonNo
	const string Steps = "wait 4;click Btn_1;wait 2;click Btn_2;wait 2.5;click Btn_3;wait 4;click Btn_4;wait 2;click Btn_5;wait 7";
	/// <summary>
	/// Enters the tutorial from the start screen, runs every step and accepts at the end, which
	/// loads the game scene; the trailing ';' lets a test append more commands.
	/// </summary>
	const string ToGame = "click Tutorial;" + Steps + ";click ButtonYes;";

	// the start's output for commands split by ';', cut after each show
	static string[] Shows(string commands)
	{
		Engine.Reset();
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		// Restored in finally, so a run that throws still leaves later tests printing to the real
		// console.
		Console.SetOut(output);
		try
		{
			// Each ';' becomes a line break, giving the one command per line that Run reads.
			Game.Run(new StringReader(commands.Replace(';', '\n')));
		}
		finally
		{
			Console.SetOut(console);
		}
		// Windows line ends are made plain first. The split leaves one more piece than the number
		// of shows run: the last holds what was printed after the final show, and is empty when
		// nothing was.
		return output.ToString().Replace("\r\n", "\n").Split("--\n");
	}

	/// <summary>
	/// Reads the Temperature slider from one show; a show without that line yields an empty match,
	/// which float.Parse rejects.
	/// </summary>
	static float Slider(string show) { return float.Parse(Regex.Match(show, @"Temperature \(0, 0, 0\) slider ([\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture); }
	/// <summary>
	/// The space after the name counts clones of the fire itself, not their children printed as
	/// Fire(Clone)/Picture.
	/// </summary>
	static int Fires(string show) { return Regex.Matches(show, @"FirePile/Fire\(Clone\) ").Count; }

	[Fact]
	public void OpeningPicksBackgroundKeepsMusicAndPlaysWritingSound()
	{
		// wait 2.5 runs 125 frames before the second show.
		string[] s = Shows("show;wait 2.5;show;click Tutorial;show");
		Assert.StartsWith("scene Start\n\nPlayGamesPlatform activated\n", s[0]);
		Assert.Contains("PlayerWriteSound (0, 0, 0) playing", s[0]);
		Assert.Contains("PlayerWriteSound (0, 0, 0)\n", s[1]);
		Assert.Contains("BGSound (0, 0, 0)", s[2]);
		Assert.Matches(@"BG \(0, 0, 5\) texture bg" + StaticData.BGIndex, s[2]);
		Assert.InRange(StaticData.BGIndex, 0, 1);
	}

	[Fact]
	public void ArrowsStepThroughOutfitsAndStopAtTheEnds()
	{
		// Seven clicks step the sprite from p1 to p8; the eighth Btn_Right click comes while its
		// collider is off, so Command drops it.
		string seven = string.Concat(Enumerable.Repeat("click Btn_Right;", 7));
		string[] s = Shows(seven + "show;click Btn_Right;" + seven.Replace("Right", "Left") + "show;click Btn_Left");
		Assert.Contains("Man (0, 0, 0) sprite p8", s[0]);
		Assert.Contains("Btn_Right (0, 0, 0) collider off\nUiButtonStart/Btn_Right/Background (0, 0, 0) sprite 9", s[0]);
		Assert.Contains("Btn_Left (0, 0, 0) collider on\nUiButtonStart/Btn_Left/Background (0, 0, 0) sprite 8", s[0]);
		Assert.DoesNotContain("right", s[1]);
		Assert.Contains("Man (0, 0, 0) sprite p1", s[1]);
		Assert.Contains("Btn_Left (0, 0, 0) collider off\nUiButtonStart/Btn_Left/Background (0, 0, 0) sprite 4", s[1]);
		Assert.Contains("Btn_Right (0, 0, 0) collider on\nUiButtonStart/Btn_Right/Background (0, 0, 0) sprite 5", s[1]);
		Assert.DoesNotContain("left", s[2]);
	}

	[Fact]
	public void SelectOpensTutorialFirstThenTheGame()
	{
		string[] s = Shows("click Btn_Right;click Select;" + Steps + ";click ButtonYes;show;click Back;click Select;show");
		Assert.Contains("Select\nscene GameTuto\n", s[0]);
		Assert.Contains("scene StartGame\n", s[0]);
		Assert.Contains("Cloth (0, 1.3, 0) texture cloth1 collider on", s[0]);
		Assert.Contains("scene Start\nTutorial\n", s[1]);
		Assert.Contains("Select\nscene StartGame\n", s[1]);
		Assert.Contains("Cloth (0, 1.3, 0) texture cloth0 collider on", s[1]);
	}

	[Fact]
	public void TutorialButtonStoresOutfitAndOpensTutorial()
	{
		string[] s = Shows("click Btn_Right;click Btn_Right;click Tutorial;show");
		Assert.Contains("scene GameTuto\n", s[0]);
		Assert.Contains("Cloth (0, 1.3, 0) texture cloth2", s[0]);
	}

	[Theory]
	[InlineData("")]
	[InlineData("click Tutorial;")]
	public void QuitPanelInStartAndTutorial(string scene)
	{
		// Yes ends the run, so the final show is never read: the split gives three pieces, and
		// s.Skip(2) is just the output after the second show.
		string[] s = Shows(scene + "key Escape;show;click Share;click No;show;key Escape;click Yes;show");
		Assert.Contains("currentActivity.exit(123)", s[0]);
		Assert.Contains("PanelQuit/Share", s[0]);
		Assert.Contains("currentActivity.share(123)\nNO\n", s[1]);
		Assert.DoesNotContain("PanelQuit", s[1]);
		Assert.Equal(new[] { "currentActivity.exit(123)\nYes\n" }, s.Skip(2));
	}

	[Fact]
	public void QuitPanelInGamePausesAndResumes()
	{
		// Each wait 1 is 50 frames; equal sliders across the first wait show the game held still
		// while the panel is open.
		string[] s = Shows(ToGame + "key Escape;show;wait 1;show;click No;wait 1;show;key Escape;click Share;wait 1;show;click Yes;show");
		Assert.Contains("PanelQuit/Share", s[0]);
		Assert.DoesNotContain("exit(", s[0]);
		Assert.Equal(Slider(s[0]), Slider(s[1]));
		Assert.DoesNotContain("PanelQuit", s[2]);
		Assert.True(Slider(s[2]) > Slider(s[1]));
		Assert.Contains("currentActivity.share(123)", s[3]);
		Assert.True(Slider(s[3]) > Slider(s[2]));
		Assert.Equal("Yes\n", s[4]);
	}

	[Fact]
	public void TutorialWalksThroughEachStep()
	{
		// The first click Btn_2 finds nothing, as Step2's children are still inactive and
		// GameObject.Find skips inactive objects.
		string[] s = Shows("click Tutorial;wait 4;show;click Btn_2;click Btn_1;wait 2;show;click Btn_2;wait 2.5;show;click Btn_3;wait 4;show;"
			+ "click Btn_4;wait 2;show;click Btn_5;wait 1.5;show;wait 2;show;wait 1.5;show;wait 1.5;show");
		Assert.Matches(@"BG \(0, 0, 5\) texture bg[01]\nCloth \(0, 1.3, 0\) texture cloth0\n", s[0]);
		Assert.Contains("Man (0, -1, 0)\nMan/Sprite (0, -1, 0) sprite \nMan/Label (0, -1, 0) label \"\"", s[0]);
		Assert.Contains("GameTutorial/Btn_1", s[0]);
		Assert.DoesNotContain("FirePile/Fire", s[0]);
		Assert.DoesNotContain("btn 2", s[1]);
		Assert.DoesNotContain("\nMan", s[1]);
		Assert.Contains("Step2/Sprite/Label", s[1]);
		Assert.Contains("Step2/Btn_2", s[1]);
		// turned is Show's angle taken from the rotation's w, so these lines track the pile's
		// quarter turns.
		Assert.Contains("Cloth (-1.6, 1.3, 0) texture cloth0\nFirePile (0, -2, 3) turned 90\n", s[2]);
		Assert.Contains("Step2/Sprite/MoveRight", s[2]);
		Assert.Contains("Step2/Btn_3", s[2]);
		Assert.Contains("Cloth (1.6, 1.3, 0) texture cloth0\nFirePile (0, -2, 3) turned 180\n", s[3]);
		// Lists the fires still shown under the pile, by their digit.
		Assert.Equal(new[] { "7", "8" }, Regex.Matches(s[3], @"FirePile/Fire(\d) ").Select(m => m.Groups[1].Value));
		Assert.Contains("Step3/Arrow2", s[3]);
		Assert.Contains("Step3/Btn_4", s[3]);
		Assert.Contains("Cloth (0, 1.3, 0) texture cloth0\nFirePile (0, -2, 3) turned 270\n", s[4]);
		Assert.Equal(new[] { "4", "5", "6", "7" }, Regex.Matches(s[4], @"FirePile/Fire(\d) ").Select(m => m.Groups[1].Value));
		Assert.Contains("Step3/Sprite/Hint", s[4]);
		Assert.Contains("Step3/Btn_5", s[4]);
		Assert.Contains("Cloth (-1.6, 1.3, 0) texture cloth0\nFirePile (0, -2, 3)\n", s[5]);
		Assert.DoesNotContain("FirePile/Fire", s[5]);
		Assert.Contains("Step4/Man (2, -3, 0)", s[5]);
		Assert.Contains("Step4/Temperature", s[5]);
		Assert.Contains("Step4/Sprite/Label1", s[5]);
		Assert.Contains("Step4/Sprite/Label2", s[6]);
		Assert.Contains("Step4/Sprite/Label3", s[7]);
		Assert.DoesNotContain("ButtonYes", s[7]);
		Assert.Contains("Step4/ButtonYes", s[8]);
		Assert.Contains("Step4/ButtonNo", s[8]);
	}

	[Fact]
	public void TutorialEndsInGameOrBackAtStart()
	{
		Assert.Contains("go to game scene\nscene StartGame\n", Shows(ToGame)[0]);
		string[] s = Shows("click Tutorial;" + Steps + ";click ButtonNo;show");
		Assert.Contains("go to start scene\nscene Start\n", s[0]);
		Assert.Single(Regex.Matches(s[0], "BGSound"));
	}

	[Fact]
	public void GameStartsCoolWithNoScore()
	{
		string[] s = Shows(ToGame + "show");
		Assert.Contains("scene StartGame\ncurrentActivity.gameover(123)\n", s[0]);
		Assert.Matches(@"BG \(0, 0, 5\) texture bg[01]\nCloth \(0, 1.3, 0\) texture cloth0", s[0]);
		// Compared exactly, so the starting value must be the same float as 0.12f.
		Assert.Equal(0.12f, Slider(s[0]));
		Assert.Contains("Score (0, 0, 0) label \"0\"", s[0]);
		Assert.Equal("Tutorial", PlayerPrefs.GetString("Tutorial"));
	}

	[Fact]
	public void TapsAndTouchesMoveTheClothTurnThePileAndScore()
	{
		// tap -1.6 1.3 becomes a ray at x = -1.6, y = 1.3; the cloth at x = 0 is only 1.2 wide and
		// misses it, while column 0 at x = -1.6 holds it. wait 0.3 is 15 frames.
		string[] s = Shows(ToGame + "tap -1.6 1.3;show;wait 0.3;show;touch 1.6 1.3;wait 0.3;show");
		Assert.Contains("sound Click", s[0]);
		Assert.Contains("Cloth (-1.6, 1.3, 0)", s[0]);
		Assert.Equal(0.08f, Slider(s[0]));
		Assert.Contains("FirePile (0, -2, 3) turned 90\n", s[1]);
		Assert.InRange(Fires(s[1]), 1, 2);
		Assert.Contains("Score (0, 0, 0) label \"1\"", s[1]);
		Assert.Contains("Cloth (1.6, 1.3, 0)", s[2]);
		Assert.Contains("FirePile (0, -2, 3) turned 180\n", s[2]);
		Assert.InRange(Fires(s[2]) - Fires(s[1]), 1, 2);
		Assert.Contains("Score (0, 0, 0) label \"2\"", s[2]);
	}

	[Fact]
	public void OverheatingEndsTheGame()
	{
		// wait 50 runs 2500 frames, long enough for the heat to end the game.
		string[] s = Shows(ToGame + "tap 0 1.3;wait 0.3;tap 0 1.3;wait 50;show");
		Assert.Contains("currentActivity.leard(2)\nsound burn\n", s[0]);
		Assert.DoesNotContain("HandleScoreReported", s[0]);
		Assert.Equal(2, PlayerPrefs.GetInt("Best"));
		Assert.Contains("Cloth (0, 1.3, 0) texture burn2", s[0]);
		Assert.Matches("PanelOver \\(0, 0.\\d+, 0\\)\nPanelOver/Best \\(.*\\) label \"2\"\nPanelOver/Score \\(.*\\) label \"2\"", s[0]);
	}

	[Fact]
	public void FireReachingTheClothEndsTheGameAndLeavingRemovesIt()
	{
		// enter Cloth sends OnTriggerEnter with Cloth's collider to the oldest fire picture; exit
		// DestoryCollider sends it OnTriggerExit with that collider.
		string[] s = Shows(ToGame + "tap 0 1.3;wait 0.3;enter Cloth;wait 3;show;exit DestoryCollider;show");
		Assert.Contains("game over\nsound burn\n", s[0]);
		Assert.Equal(1, PlayerPrefs.GetInt("Best"));
		Assert.Contains("Cloth (0, 1.3, 0) texture burn2", s[0]);
		Assert.Matches("PanelOver/Best \\(.*\\) label \"1\"\nPanelOver/Score \\(.*\\) label \"1\"", s[0]);
		Assert.Equal(Fires(s[0]) - 1, Fires(s[1]));
	}

	[Fact]
	public void FirePicturesCycleEveryTenthOfASecond()
	{
		string[] s = Shows(ToGame + "tap 0 1.3;wait 0.3;show;wait 0.1;show");
		string picture = @"Fire\(Clone\)/Picture .* texture (fire\d)";
		// Substring(4) drops "fire"; wait 0.1 is 5 frames, after which the next picture, counted
		// mod 3, is expected.
		int first = int.Parse(Regex.Match(s[0], picture).Groups[1].Value.Substring(4));
		Assert.Equal("fire" + (first + 1) % 3, Regex.Match(s[1], picture).Groups[1].Value);
	}

	[Fact]
	public void OverPanelRatesSignsInRestartsAndGoesBack()
	{
		string[] s = Shows(ToGame + "click Rate;wait 50;click NotMe;click NotMe;click Restart;wait 50;click Back;show");
		Assert.Contains("rate\ncurrentActivity.rate(123)\n", s[0]);
		Assert.Contains("Authenticated, checking ShowLeaderboardUI\nleaderboard:\n", s[0]);
		// signed in already: the leaderboard opens straight away
		Assert.Contains("NotMe\nleaderboard:\n", s[0]);
		Assert.Single(Regex.Matches(s[0], "HandleScoreReported"));
		Assert.Contains("currentActivity.leard(0)\n*** HandleScoreReported: success = True\nsound burn\nBack\nscene Start\n", s[0]);
		Assert.Equal(2, Regex.Matches(s[0], "scene StartGame").Count);
		Assert.Single(Regex.Matches(s[0], "BGSound"));
	}

	[Fact]
	public void TapRules()
	{
		// Fifty taps on the middle column, each followed by 15 frames.
		string taps = string.Concat(Enumerable.Repeat("tap 0 1.3;wait 0.3;", 50));
		// tap 0.8 1.3 falls between columns: 0.8 is more than 0.6, half a column's width, from
		// both x = 0 and x = 1.6, so the raycast hits nothing. The taps at -1.6 and 1.6 come in
		// consecutive commands, one frame apart.
		string[] s = Shows(ToGame + "show;wait 10;show;tap 0.8 1.3;wait 0.3;show;tap -1.6 1.3;tap 1.6 1.3;wait 0.3;show;" + taps + "show;wait 10;show");
		// heat rises by 0.02 a second below a score of 50, by 0.03 from 50
		Assert.Equal(0.2, Slider(s[1]) - Slider(s[0]), 0.015);
		Assert.Equal(0.3, Slider(s[5]) - Slider(s[4]), 0.015);
		// off the columns: nothing moves and no sound
		Assert.Contains("Cloth (0, 1.3, 0)", s[2]);
		Assert.DoesNotContain("sound Click", s[2]);
		// a tap while the pile turns is ignored
		Assert.Contains("Cloth (-1.6, 1.3, 0)", s[3]);
		Assert.Contains("Score (0, 0, 0) label \"2\"", s[3]);
	}
}
