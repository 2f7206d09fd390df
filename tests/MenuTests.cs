/*
 * Drives the main menu and the intro scene through Play's command strings and checks what the
 * player would see: camera motion, the options widgets and their settings file, the new-game,
 * continue, credits and exit buttons, and what differs on the web build. Each test starts its own
 * Game through Play.Start. Saves written with Play.Write land after Start has run. For that reason
 * some tests click a button, or reload MainMenu, before checking what the menu made of a save.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Level save shared by the continue and delete-save tests. SceneNumber 4 is the build index
	/// Continue must load, and the eighth Player value, 7, is the coin count the menu shows.
	/// TimePlayed 3725.5 seconds shows as 01:02:05: 3600 + 120 + 5.5, with the fraction dropped.
	/// </summary>
	const string Save = "<?xml version=\"1.0\"?><LevelSave><SceneNumber>4</SceneNumber><Player>1,2,3,0,0,0,1,7,0,0</Player><TimePlayed>3725.5</TimePlayed></LevelSave>";

	[Fact]
	public void CameraFollowsTheMouseAndPansToTheClickedSection()
	{
		Game game = Play.Start();
		game.Do("mouse 900 700", "run 1");
		// A quaternion dot product near 1 means two orientations match. Below 0.99, the mouse near
		// the lower right has turned the camera away from rest; the later check above 0.99 shows
		// the rig has reached a 90-degree turn about the vertical axis within 3 s.
		Assert.True(Quaternion.Dot(Play.Find("MenuCamera").transform.localRotation, Quaternion.identity) < 0.99f);
		game.Do("click OptionsButton", "run 3");
		Assert.True(Quaternion.Dot(Play.Find("CameraRig").transform.rotation, Quaternion.Euler(0, 90, 0)) > 0.99f);
	}

	[Fact]
	public void OptionsCreateTheSettingsFileThenStepTickDragAndApply()
	{
		Game game = Play.Start();
		// The settings file already exists right after Start, before any click, holding the
		// default resolution 1024 x 768.
		Assert.Contains("<Resolution>1024,768</Resolution>", Play.Saved("PlyrSettings.txo"));
		// One Next step goes from 1024 x 768 to 1280 x 720. The volume handle is dragged with the
		// horizontal mouse axis at -0.05 for 0.2 s, and the music handle under the same axis for
		// 0.1 s, before the axis is reset.
		game.Do("click NextResolution", "click FullScreenBox", "click InvertMouseBox",
			"down VolumeHandle", "axis Mouse X -0.05", "run 0.2", "up VolumeHandle",
			"down MusicHandle", "run 0.1", "up MusicHandle", "axis Mouse X 0");
		Assert.Equal("1280 x 720", Play.Find("ResolutionText").GetComponent<TextMesh>().text);
		// Dragging changes the listener and music volumes at once, before Apply; the file and the
		// screen mode wait for Apply.
		Assert.Equal(0.5f, AudioListener.volume, 2);
		Assert.Equal(0.7f, Play.Find("AudioTrack").audio.volume, 2);

		game.Do("click ApplyButton");
		string settings = Play.Saved("PlyrSettings.txo");
		// Apply writes the stepped resolution and both ticked boxes as adjacent elements in this
		// order.
		Assert.Contains("<Resolution>1280,720</Resolution><FullScreen>True</FullScreen><Inverted>True</Inverted>", settings);
		Assert.Contains("<MusicVolume>0.7", settings);
		Assert.True(Screen.width == 1280 && Screen.fullScreen);
	}

	[Fact]
	public void SavedSettingsApplyAtTheMenusStart()
	{
		// A folder of the test's own is passed to Start, so the settings file is already there
		// when the menu first reads it.
		string dir = Directory.CreateTempSubdirectory("game").FullName;
		File.WriteAllText(Path.Combine(dir, "PlyrSettings.txo"), "<ToxoSettings><Resolution>800,600</Resolution><FullScreen>True</FullScreen><OverallVolume>0.25</OverallVolume></ToxoSettings>");
		Play.Start(false, dir);
		Assert.True(Screen.width == 800 && Screen.height == 600 && Screen.fullScreen);
		Assert.Equal(0.25f, AudioListener.volume, 2);
		// On Linux each entry in /proc/self/fd links to a file the process holds open. The
		// settings file must not be among the targets, which shows the reader closed it.
		Assert.DoesNotContain(Path.Combine(dir, "PlyrSettings.txo"), Directory.GetFiles("/proc/self/fd").Select(fd => new FileInfo(fd).LinkTarget));
	}

	[Fact]
	public void NewGameWithoutASaveFadesOutAndLoadsTheIntro()
	{
		Game game = Play.Start();
		// One second in, the fade is under way: bloom has risen above 1, the white card has grown
		// past half scale and the music has dropped below 0.6. A further 1.1 s (2.1 s in all)
		// brings in the Intro scene.
		game.Do("click StartButton", "run 1");
		Assert.True(Play.Find("MenuCamera").GetComponent<BloomAndLensFlares>().bloomIntensity > 1);
		Assert.True(Play.Find("WhiteCard").transform.localScale.x > 0.5f);
		Assert.True(Play.Find("AudioTrack").audio.volume < 0.6f);
		game.Do("run 1.1");
		Assert.Equal("Intro", Application.loadedLevelName);
	}

	[Fact]
	public void NewGameOnTheWebResetsThePrefs()
	{
		// On the web build, Start wipes PlayerPrefs, so a coin count set beforehand reads back as
		// 0 once Intro is loaded.
		Game game = Play.Start(true);
		PlayerPrefs.SetInt("Coins", 9);
		game.Do("click StartButton", "run 2.1");
		Assert.Equal("Intro", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void NewGameWithASaveAsksYesToDeleteItOrNoToKeepIt()
	{
		Game game = Play.Start();
		// The save is written after the menu has started but before Start is clicked, so only the
		// click sees it.
		Play.Write("LevelSave.txo", Save);
		Assert.False(Play.Find("Yes").renderer.enabled);
		game.Do("click StartButton", "run 3");
		Assert.True(Play.Find("Yes").renderer.enabled);
		// No hides the prompt, stays on MainMenu and keeps the save file; Yes deletes it, logs the
		// deletion and loads Intro 2.1 s later.
		game.Do("click No", "run 3");
		Assert.False(Play.Find("Yes").renderer.enabled);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(File.Exists(Path.Combine(Application.dataPath, "LevelSave.txo")));

		game.Do("click StartButton", "run 1", "click Yes", "run 2.1");
		Assert.Contains("Previous save deleted.", Play.Log.ToString());
		Assert.Equal("Intro", Application.loadedLevelName);
		Assert.False(File.Exists(Path.Combine(Application.dataPath, "LevelSave.txo")));
	}

	[Fact]
	public void ContinueWithoutASaveHidesTheButtonAndShowsTheFailCard()
	{
		Game game = Play.Start();
		// With no save on disk, the menu shows the load-fail card and hides Continue from the
		// start. A click on the hidden button is refused with a log line, and the scene does not
		// change.
		Assert.True(Play.Find("LoadFailText").renderer.enabled);
		Assert.False(Play.Find("ContinueButton").renderer.enabled);
		game.Do("click ContinueButton", "run 2");
		Assert.Contains("ContinueButton takes no clicks", Play.Log.ToString());
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ContinueShowsTheSavedTimeAndCoinsAndLoadsTheSavedScene()
	{
		Game game = Play.Start();
		Play.Write("LevelSave.txo", Save);
		// Reloading MainMenu makes the menu read the save that was written after Start.
		game.Do("load MainMenu");
		Assert.Equal("01:02:05", Play.Find("SavedTime").GetComponent<TextMesh>().text);
		Assert.Equal("7", Play.Find("SavedCoins").GetComponent<TextMesh>().text);
		// One second after the click, the black card is fully opaque (alpha 1 to one decimal
		// place). A second later, build index 4 from SceneNumber is loaded.
		game.Do("click ContinueButton", "run 1");
		Assert.Equal(1, Play.Find("BlackCard").renderer.material.color.a, 1);
		game.Do("run 1");
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void ContinueOnTheWebReadsThePrefs()
	{
		// On the web, the menu reads the save from the PlayerPrefs keys Level, Coins and Time
		// instead of a file; Time 65 seconds shows as 00:01:05.
		Game game = Play.Start(true);
		PlayerPrefs.SetInt("Level", 4);
		PlayerPrefs.SetInt("Coins", 3);
		PlayerPrefs.SetFloat("Time", 65);
		game.Do("load MainMenu");
		Assert.Equal("00:01:05", Play.Find("SavedTime").GetComponent<TextMesh>().text);
		Assert.Equal("3", Play.Find("SavedCoins").GetComponent<TextMesh>().text);
		game.Do("click ContinueButton", "run 2");
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void CreditsFadeAndLoadAndItsButtonGoesBack()
	{
		Game game = Play.Start();
		game.Do("click CreditsButton", "run 2");
		Assert.Equal("Credits", Application.loadedLevelName);
		// Back on the credits scene returns to MainMenu between 1 and 1.6 seconds after the click.
		game.Do("click BackButton", "run 1");
		Assert.Equal("Credits", Application.loadedLevelName);
		game.Do("run 0.6");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ExitQuits()
	{
		Game game = Play.Start();
		game.Do("click ExitButton");
		Assert.True(game.Quit);
	}

	[Fact]
	public void OnTheWebTheDisabledButtonsSaySoAndTakeNoClicks()
	{
		// On the web, Exit and the full-screen box label themselves as disabled, Exit does not
		// quit, and no settings file is written to the data folder.
		Game game = Play.Start(true);
		Assert.Equal("Disabled on web", Play.Find("ExitButtonText").GetComponent<TextMesh>().text);
		Assert.Equal("Disabled on web", Play.Find("FullScreenBoxText").GetComponent<TextMesh>().text);
		game.Do("click ExitButton");
		Assert.False(game.Quit);
		Assert.False(File.Exists(Path.Combine(Application.dataPath, "PlyrSettings.txo")));
	}

	[Fact]
	public void TheIntroMoviePlaysThenLoadsTheLevelAndSpaceSkipsIt()
	{
		Game game = Play.Start();
		// The movie keeps Intro loaded through 8 s and switches to scene2 by 9 s; pressing Space
		// cuts this to under 2 s.
		game.Do("load Intro", "run 8");
		Assert.Equal("Intro", Application.loadedLevelName);
		game.Do("run 1");
		Assert.Equal("scene2", Application.loadedLevelName);

		game.Do("load Intro", "press Space", "run 1");
		Assert.Equal("Intro", Application.loadedLevelName);
		game.Do("run 1");
		Assert.Equal("scene2", Application.loadedLevelName);

		// With AutoLoadNextScene set false on the movie_playing component, the scene stays on
		// Intro even after 10 s.
		game.Do("load Intro", "set MovieScreen movie_playing.AutoLoadNextScene false", "run 10");
		Assert.Equal("Intro", Application.loadedLevelName);
	}
}
