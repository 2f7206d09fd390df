/*
 * Plays scene2, the first level, through Play's commands and checks saving and restoring,
 * settings, the menus, coins, the statue shop, messages, gulls, death and level exits. Level
 * starts a game and loads scene2 directly, which the level treats as a new game with nothing to
 * restore. Tests that need a save write Save into the data folder before loading. With web set,
 * saves and settings go through PlayerPrefs, though the old-save volume still writes a file.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class Scene2Tests
{
	/// <summary>
	/// Player holds position 4,1,6, then four values not checked here, then 25 coins, current bow 1
	/// and 4 gulls killed. The first coin is taken and the crate sits at 1,2,3. Two bows are
	/// unlocked, and 3725.5 s shows as 01:02:05.
	/// </summary>
	const string Save = "<?xml version=\"1.0\"?><LevelSave><SceneNumber>2</SceneNumber><Player>4,1,6,0,0,0,1,25,1,4</Player><Coin>False</Coin><Coin>True</Coin><Coin>True</Coin>"
		+ "<Crate>1,2,3,0,0,0,1,</Crate><TimePlayed>3725.5</TimePlayed><BowInformation>True,True,False,False,False,</BowInformation></LevelSave>";

	static PlayerHUD Hud { get { return Play.Find("PlayerHUD").GetComponent<PlayerHUD>(); } }
	static string Text(string name) { return Play.Find(name).GetComponent<TextMesh>().text; }
	static Game Level(bool web = false)
	{
		Game game = Play.Start(web);
		game.Do("load scene2");
		return game;
	}

	[Fact]
	public void ANewLevelSkipsRestoringSelectsBowZeroAndIsSaved()
	{
		Game game = Level();
		// By 0.5 s a new level has logged that it skips restoring, selected bow 0 and written a
		// full save. That save has the player at 0,1,0, all three coins still present, the crate
		// at its start -3,0.5,2 and only bow 0 unlocked.
		game.Do("run 0.5");
		Assert.Contains("Skipping initilization of level from save state.", Play.Log.ToString());
		Assert.Contains("Bow Bow0 selected!", Play.Log.ToString());
		Assert.Matches("<SceneNumber>2</SceneNumber><Player>0,1,0,[-0-9.,]*,0,0,0</Player><Coin>True</Coin><Coin>True</Coin><Coin>True</Coin><Crate>-3,0.5,2,0,0,0,1,</Crate><TimePlayed>", Play.Saved("LevelSave.txo"));
		Assert.Contains("<BowInformation>True,False,False,False,False,</BowInformation>", Play.Saved("LevelSave.txo"));
		// The saved notice slides in from the left: past x -9 at 0.5 s and past -6 at 1.2 s.
		Assert.True(Play.Find("GameSaved").transform.localPosition.x > -9);
		game.Do("run 0.7");
		Assert.True(Play.Find("GameSaved").transform.localPosition.x > -6);
	}

	[Fact]
	public void SavedSettingsReachTheMusicListenerAndMouseLook()
	{
		Game game = Play.Start();
		// With the settings file removed, the level falls back to full music and listener volume.
		File.Delete(Path.Combine(Application.dataPath, "PlyrSettings.txo"));
		game.Do("load scene2");
		Assert.Equal(1, Play.Find("LevelMusic").audio.volume);
		Assert.Equal(1, AudioListener.volume);
		// Inverted with sensitivity 2 gives the camera a vertical sensitivity of -2 and the player
		// a horizontal one of 2.
		Play.Write("PlyrSettings.txo", "<ToxoSettings><Inverted>True</Inverted><Sensitivity>2</Sensitivity><OverallVolume>0.8</OverallVolume><MusicVolume>0.5</MusicVolume></ToxoSettings>");
		game.Do("load scene2");
		Assert.Equal(0.5f, Play.Find("LevelMusic").audio.volume, 3);
		Assert.Equal(0.8f, AudioListener.volume, 3);
		Assert.Equal(-2, Play.Find("Main Camera").GetComponent<MouseLook>().sensitivityY);
		Assert.Equal(2, Play.Find("Player").GetComponent<MouseLook>().sensitivityX);
		Transform player = Play.Find("Player").transform, camera = Play.Find("Main Camera").transform;
		Quaternion facing = player.rotation;
		// Horizontal mouse turns only the player body, about the vertical axis. Vertical mouse
		// only pitches the camera, and with inversion a positive input tilts it down, so its
		// forward has y below -0.05.
		game.Do("axis Mouse X 1", "axis Mouse Y 1", "run 0.1");
		Assert.True(Quaternion.Dot(facing, player.rotation) < 0.999f && Mathf.Abs(player.forward.y) < 0.001f);
		Assert.True(Mathf.Abs(camera.localRotation.y) < 0.001f && camera.forward.y < -0.05f);
	}

	[Fact]
	public void OnTheWebTheSettingsComeFromThePrefs()
	{
		Game game = Play.Start(true);
		// Visiting scene2 and MainMenu once with empty prefs must leave the listener volume at 1.
		// Reloading scene2 must then log no exception and keep the default sensitivity 1.
		game.Do("load scene2", "run 0.1", "load MainMenu", "run 0.1");
		Assert.Equal(1, AudioListener.volume, 2);
		game.Do("load scene2");
		Assert.DoesNotContain("Exception", Play.Log.ToString());
		Assert.Equal(1, Play.Find("Player").GetComponent<MouseLook>().sensitivityX);
		// After Apply on the web menu, the level takes MusicVol and OverallVol from PlayerPrefs.
		game.Do("load MainMenu", "click ApplyButton");
		PlayerPrefs.SetInt("Level", 2);
		PlayerPrefs.SetFloat("MusicVol", 0.3f);
		PlayerPrefs.SetFloat("OverallVol", 0.6f);
		game.Do("load scene2");
		Assert.Equal(0.3f, Play.Find("LevelMusic").audio.volume, 3);
		Assert.Equal(0.6f, AudioListener.volume, 3);
	}

	[Fact]
	public void PauseAndControlsMenusStopThePlayer()
	{
		Game game = Level();
		// Escape pauses by setting timeScale to 0.001, deactivating the player, freeing the
		// cursor, turning off camera look and moving the bow switcher to z 10; a second Escape
		// restores everything.
		game.Do("press escape");
		Assert.True(Play.Find("PauseMenu").active && !Play.Find("Player").active && !Screen.lockCursor);
		Assert.False(Play.Find("Main Camera").GetComponent<MouseLook>().enabled);
		Assert.Equal(10, Play.Find("CrossbowSwitcher").transform.position.z, 1);
		Assert.Equal(0.001f, Time.timeScale);
		game.Do("press escape");
		Assert.True(!Play.Find("PauseMenu").active && Play.Find("Player").active && Time.timeScale == 1);

		// C shows the controls card and stops the player in the same way.
		game.Do("press C");
		Assert.True(Play.Find("ControlsCard").renderer.enabled && !Play.Find("Player").active);
		game.Do("press C");
		Assert.True(!Play.Find("ControlsCard").renderer.enabled && Play.Find("Player").active);

		// Opening and closing the controls card while paused leaves the pause in force, and Use
		// from the pause menu returns to MainMenu.
		game.Do("press escape", "press C", "press C");
		Assert.True(Time.timeScale == 0.001f && !Play.Find("Player").active);
		game.Do("press Use");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ACoinCountsShowsTheCounterHidesAndIsSaved()
	{
		Game game = Level();
		// The coin counter starts above the view. Taking the second coin brings it in from the
		// right, and it slides out again after 2 s. Meanwhile the coin hides and the save marks
		// its slot False.
		Assert.True(Play.Find("CoinCounter").transform.localPosition.y > 2);
		game.Do("run 5", "enter Player Coin#2", "run 0.5");
		Assert.Equal("1", Text("CoinAmount"));
		Assert.True(Play.Find("CoinCounter").transform.localPosition.x < 9);
		Assert.False(Play.Find("Coin#2").renderer.enabled || Play.Find("Coin#2").collider.enabled);
		Assert.Contains("<Coin>True</Coin><Coin>False</Coin><Coin>True</Coin>", Play.Saved("LevelSave.txo"));
		game.Do("run 2");
		Assert.True(Play.Find("CoinCounter").transform.localPosition.x > 9);
	}

	[Fact]
	public void TheStatueSellsItsBowForEnoughCoins()
	{
		Game game = Level();
		// With two coins taken, the player is placed before the statue and aims at it. Staying in
		// the statue's trigger opens its dialogue showing the price of 3.
		game.Do("run 5", "enter Player Coin", "enter Player Coin#2", "move Player 0 1 8.2", "aim StatueLook", "run 0.1", "stay Statue Player");
		Assert.Equal("God Statue", Text("DialogueName"));
		Assert.Contains("Cost: 3", Text("DialogueText"));
		Assert.True(Play.Find("PurchaseButton").active);
		// Use with 2 coins is refused, and the coins are kept.
		game.Do("press Use");
		Assert.Equal("Not enough coin it seems...\n", Text("DialogueText"));
		Assert.Equal("2", Text("CoinAmount"));

		// With a third coin the purchase succeeds, spends all 3, hides Lock1 and shows the bow; a
		// later visit reports it already bought.
		game.Do("press WindowClose", "exit Statue Player", "enter Player Coin#3", "stay Statue Player", "press Use");
		Assert.Equal("Here you go!\n", Text("DialogueText"));
		Assert.Equal("0", Text("CoinAmount"));
		Assert.False(Play.Find("Lock1").renderer.enabled);
		Assert.True(Play.Find("BowDisplay1").renderer.enabled);
		game.Do("exit Statue Player", "stay Statue Player");
		Assert.Equal("You've already bought this...\n", Text("DialogueText"));
	}

	[Fact]
	public void AMessageVolumeShowsItsWrappedMessageAndGoes()
	{
		Game game = Level();
		// Entering the volume shows its message under the name Guide, with every line ending in a
		// newline, and destroys the volume.
		game.Do("enter Player MessageVolume");
		Assert.Equal("Guide", Text("DialogueName"));
		Assert.Equal("The statues of this island\ntrade bows for coins, so\ngather every coin you find.\n", Text("DialogueText"));
		Assert.Throws<System.ArgumentException>(() => Play.Find("MessageVolume"));
		// A message of three long words is broken between words, one word to a line.
		game.Do("load scene2", "set MessageVolume MessageVolume.Message \"aaaaaaaaaaaaaaaaaaaa bbbbbbbbbbbbbbbbbbbb cccccccccccccccc\"", "enter Player MessageVolume");
		Assert.Equal("aaaaaaaaaaaaaaaaaaaa\nbbbbbbbbbbbbbbbbbbbb\ncccccccccccccccc\n", Text("DialogueText"));
	}

	[Fact]
	public void ThePausedBowSwitcherSelectsUnlockedBowsOnly()
	{
		Game game = Play.Start();
		Play.Write("LevelSave.txo", Save);
		// Pausing brings up the bow switcher under the mouse. The click at 512 leaves the saved
		// bow 1 selected, while the click at 205 picks bow 0.
		game.Do("load scene2", "press escape", "mouse 512 384", "press Fire1");
		Assert.Equal(1, Hud.GetCurrentBow());
		game.Do("mouse 205 384", "press Fire1");
		Assert.Equal(0, Hud.GetCurrentBow());
		// Hovering at 358 enlarges BowButton1 to 1.125 within one frame. Clicking moves the
		// selection card to x -2 and swaps which bow mesh is shown.
		game.Do("mouse 358 384", "run 0.02");
		Assert.Equal(1.125f, Play.Find("BowButton1").transform.localScale.x);
		game.Do("press Fire1");
		Assert.Equal(-2, Play.Find("SelectionCard").transform.localPosition.x, 3);
		Assert.Equal(1, Hud.GetCurrentBow());
		Assert.True(Play.Find("Bow1Mesh").renderer.enabled && !Play.Find("Bow0Mesh").renderer.enabled);
	}

	[Fact]
	public void CheckpointsAndCollectablesSave()
	{
		Game game = Level();
		// Each checkpoint or collectable saves the player's current position, and the checkpoint
		// destroys itself.
		game.Do("run 5", "move Player 9 1 0", "enter Player CheckPoint");
		Assert.Contains("<Player>9,1,0,", Play.Saved("LevelSave.txo"));
		Assert.Throws<System.ArgumentException>(() => Play.Find("CheckPoint"));
		game.Do("run 5", "move Player 12 1 0", "enter Player Collectable");
		Assert.Contains("<Player>12,1,0,", Play.Saved("LevelSave.txo"));
	}

	[Fact]
	public void TheOldSaveVolumeWritesOnlyWhenThereIsNoSave()
	{
		// The old-save volume writes a bare save holding only the starting player and crate
		// transforms. A second entry after moving finds that save and leaves it unchanged.
		Game game = Level(true);
		game.Do("enter Player OldSaveVolume");
		Assert.EndsWith("<LevelSave><Player>0,1,0,0,0,0,1</Player><Crate>-3,0.5,2,0,0,0,1</Crate></LevelSave>", Play.Saved("LevelSave.txo"));
		game.Do("move Player 5 1 0", "load scene2", "enter Player OldSaveVolume");
		Assert.Contains("<Player>0,1,0,", Play.Saved("LevelSave.txo"));
	}

	[Fact]
	public void ContinuingRestoresTheSavedLevel()
	{
		Game game = Play.Start();
		Play.Write("LevelSave.txo", Save);
		game.Do("load scene2");
		Assert.Equal(new Vector3(4, 1, 6), Play.Find("Player").transform.position);
		Assert.Equal(new Vector3(1, 2, 3), Play.Find("Crate").transform.position);
		Assert.False(Play.Find("Coin").GetComponent<CoinPickupScript>().GetActivity());
		Assert.Equal("25", Text("CoinAmount"));
		Assert.Equal(new[] { true, true, false, false, false }, Hud.GetUnlockedBows());
		Assert.Equal(1, Hud.GetCurrentBow());
		Assert.Equal(4, Hud.GetGullsKilled());
		Assert.Equal("01:02:05", Text("TimeText"));
		// Reloading twice, with saving in between, keeps the unlocked bows exactly as loaded.
		game.Do("run 0.1", "load scene2", "run 0.1", "load scene2", "run 0.1");
		Assert.Contains("<BowInformation>True,True,False,False,False,</BowInformation>", Play.Saved("LevelSave.txo"));
	}

	[Fact]
	public void UnderACommaDecimalLocaleTheSavesReadBackTheSameNumbers()
	{
		// A culture with comma decimals and dot grouping is installed for this test and restored
		// in finally, since the current culture is process-wide. The save must still hold 1.5 so
		// its comma-separated fields read back the same.
		CultureInfo culture = CultureInfo.CurrentCulture, comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		CultureInfo.CurrentCulture = comma;
		try
		{
			Game game = Level(true);
			game.Do("move Player 1.5 1 2.5", "enter Player OldSaveVolume");
			Assert.Contains("<Player>1.5,1,2.5,", Play.Saved("LevelSave.txo"));

			game = Level();
			// The run commands add up to 5 + 5 + 5 + 1.1 = 16.1 s, shown on the menu as 00:00:16.
			// The death from the crate hit brings the player back at the checkpoint 1.5,1,2.5.
			game.Do("run 5", "enter Player Coin", "run 5", "move Player 1.5 1 2.5", "enter Player CheckPoint", "run 5", "hit Player Crate 30", "run 1.1");
			Assert.Equal(new Vector3(1.5f, 1, 2.5f), Play.Find("Player").transform.position);
			Assert.Contains("<Player>1.5,1,2.5,", Play.Saved("LevelSave.txo"));
			game.Do("load MainMenu");
			Assert.Equal("0", Play.Find("SavedCoins").GetComponent<TextMesh>().text);
			Assert.Equal("00:00:16", Play.Find("SavedTime").GetComponent<TextMesh>().text);
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void OnTheWebTheSaveGoesToAndComesFromThePrefs()
	{
		// On the web, the coin count and player position go to PlayerPrefs keys such as Coins and
		// PlayerX and come back on reload.
		Game game = Level(true);
		game.Do("move Player 3 1 3", "enter Player Coin");
		Assert.Equal(1, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(3, PlayerPrefs.GetFloat("PlayerX"));
		game.Do("load scene2");
		Assert.Equal("1", Text("CoinAmount"));
		Assert.Equal(new Vector3(3, 1, 3), Play.Find("Player").transform.position);
	}

	[Fact]
	public void GullsFlyScreechAndDropWhenHitGainingTheirAchievementsOnce()
	{
		Game game = Level();
		Vector3 start = Play.Find("Gull1").transform.position;
		// After 5.1 s the gull is screeching and has flown more than 5 units. An arrow hit counts
		// it, pays 10 coins, drops it under physics and shows the GullKiller award. It also saves
		// the Player field ending in 10 coins, bow 0 and 1 gull.
		game.Do("run 5.1");
		Assert.True(Play.Find("Gull1").audio.isPlaying);
		Assert.True(Vector3.Distance(Play.Find("Gull1").transform.position, start) > 5);
		game.Do("hit Gull1 Arrow 10");
		Assert.Equal(1, Hud.GetGullsKilled());
		Assert.Equal("10", Text("CoinAmount"));
		Assert.False(Play.Find("Gull1").rigidbody.isKinematic);
		Assert.True(Play.Find("GullKiller").active && Play.Find("GullKiller").renderer.enabled);
		Assert.Contains(",10,0,1</Player>", Play.Saved("LevelSave.txo"));
		// Ten seconds later both Gull1 and Gull5 are gone.
		game.Do("run 10");
		Assert.Throws<System.ArgumentException>(() => Play.Find("Gull1"));
		Assert.Throws<System.ArgumentException>(() => Play.Find("Gull5"));

		// Killing the other three, reloading and killing Gull1 again brings the count to 5. That
		// count shows GullHalo and turns GullKiller off.
		game.Do("hit Gull2 Arrow 10", "run 5", "hit Gull3 Arrow 10", "run 5", "hit Gull4 Arrow 10", "load scene2", "run 0.1", "hit Gull1 Arrow 10");
		Assert.Equal(5, Hud.GetGullsKilled());
		Assert.True(Play.Find("GullHalo").active);
		Assert.False(Play.Find("GullKiller").active);
	}

	[Fact]
	public void AHardHitOrTheVoidKillsThePlayerAndReloadsTheLevel()
	{
		Game game = Level();
		// A ground hit at 5 and a crate hit at 20 do no harm and log no exception, leaving all
		// three coins.
		game.Do("run 0.1", "hit Player Ground 5", "enter Player Coin", "enter Player Coin#2", "enter Player Coin#3", "hit Player Crate 20");
		Assert.DoesNotContain("Exception", Play.Log.ToString());
		Assert.Equal("3", Text("CoinAmount"));
		// Two crate hits at 30 leave 1 coin, play the death sound, stop input and tint the view.
		// 1.1 s later the level is back with 0 coins and input restored.
		game.Do("hit Player Crate 30", "hit Player Crate 30");
		Assert.Equal("1", Text("CoinAmount"));
		Assert.True(Play.Find("DeathSound").audio.isPlaying);
		Assert.False(Play.Find("Player").GetComponent<FPSInputController>().enabled);
		Assert.True(Play.Find("DeathTint").renderer.material.GetColor("_TintColor").a > 0);
		game.Do("run 1.1");
		Assert.Equal("0", Text("CoinAmount"));
		Assert.True(Play.Find("Player").GetComponent<FPSInputController>().enabled);
		game.Do("enter Player Void");
		Assert.Contains("dead", Play.Log.ToString());
		Assert.False(Play.Find("Player").GetComponent<FPSInputController>().enabled);
	}

	[Fact]
	public void TheExitTheWaterAndTheCheatKeysChangeLevel()
	{
		Game game = Level();
		// The exit shows the loading text and stops input, and build index 3 loads between 1.9 and
		// 2.1 s. Water loads it too, as does holding left ctrl with right arrow for one frame.
		game.Do("enter Player LevelExit");
		Assert.True(Play.Find("LoadingText").renderer.enabled);
		Assert.False(Play.Find("Player").GetComponent<FPSInputController>().enabled);
		game.Do("run 1.9");
		Assert.Equal(2, Application.loadedLevel);
		game.Do("run 0.2");
		Assert.Equal(3, Application.loadedLevel);

		game.Do("load scene2", "enter Player Water");
		Assert.Equal(3, Application.loadedLevel);
		game.Do("load scene2", "hold left ctrl", "hold right", "run 0.02");
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void ANewGameLeavesThePlayerWhereTheLevelPutsIt()
	{
		Game game = Level();
		// Loading scene2 directly marks the game as new, and the player stays at the level's spawn
		// point 0,1,0.
		Assert.True(Play.Find("TempStorage").GetComponent<TempStorageObj>().NewGame);
		Assert.Equal(new Vector3(0, 1, 0), Play.Find("Player").transform.position);
	}
}
