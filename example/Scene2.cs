// Scene 2, "scene2": the level with the player rig, the HUD, saving, coins, the statue shop,
// messages, the bow switcher, gulls and achievements, death and the level changes.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds scene2 in one pass. PlayerRig comes first because Scene2Level needs its HUD and the
	/// HUD's camera. LevelStart comes last, so its LevelInit object is created after every other
	/// object in the scene.
	/// </summary>
	static void Scene2()
	{
		// What the save holds: the player, the coins and the movable objects.
		GameObject level = Obj("ToSave");
		var (player, camera, hud, bows) = PlayerRig(level);
		GameObject coinSound = Obj("CoinSound");
		Sound(coinSound, "CoinPickup", 0.5f);
		// Three coins at x 3, 5 and 7 sit under the saved level and share one CoinSound object.
		// Three is also the statue's UpgradeCost in Scene2Level.
		foreach (float x in new[] { 3f, 5f, 7f })
			With<CoinPickupScript>(Box("Coin", level, x, 1, 0), c => c.CoinSound = coinSound);
		// The crate is saved with the level and has a Rigidbody of mass 10. The tests drop it on
		// pressure plates and bridges.
		Box("Crate", level, -3, 0.5f, 2).AddComponent<Rigidbody>().mass = 10;
		// PlayerRig builds PlayerHUD as a child of GUIcam, so the HUD's parent is the HUD camera
		// that Scene2Level hangs the achievements on.
		Scene2Level(level, player, hud, hud.transform.parent.gameObject);
		Scene2World(player, camera, hud, bows);
		LevelStart();
	}

	// The player with its camera, the HUD with its own camera, the bow switcher and the bows.
	static (GameObject player, GameObject camera, GameObject hud, GameObject bows) PlayerRig(GameObject level)
	{
		GameObject music = Obj("LevelMusic", tag: "Music");
		Sound(music, "LevelTheme", 180);
		// The player is a box stretched to 2 units tall and centred at y 1. The parent's scale
		// doubles the camera's local y of 0.4, so the eye ends up at y 1.8, the height where the
		// CrossbowRig is placed below.
		GameObject player = Box("Player", level, 0, 1, 0, "Player");
		player.transform.localScale = new Vector3(1, 2, 1);
		GameObject camera = Obj("Main Camera", player, 0, 0.4f, 0, "MainCamera");
		camera.AddComponent<Camera>();
		// The camera's MouseLook turns only on Mouse Y and the player's only on Mouse X. The body
		// turns left and right while the camera alone tilts.
		With<MouseLook>(camera, m => m.axes = MouseLook.RotationAxes.MouseY);
		player.AddComponent<PlayerLevelSaver>();
		player.AddComponent<PlayerLookStatue>();
		player.AddComponent<PlayerSaveObject>();
		GameObject deathSound = Obj("DeathSound");
		Sound(deathSound, "Death", 1);
		With<Damage>(player, d => d.DeathSound = deathSound);
		player.AddComponent<FPSInputController>();
		player.AddComponent<CharacterMotor>();
		With<MouseLook>(player, m => m.axes = MouseLook.RotationAxes.MouseX);
		// Ground has no parent, so it stays out of the saved level. It is 100 by 100, centred at y
		// -0.5.
		Box("Ground", null, 0, -0.5f, 0).transform.localScale = new Vector3(100, 1, 100);

		// The HUD, seen by its own camera far above the level.
		GameObject guiCam = Obj("GUIcam", null, 0, 1000, 0);
		guiCam.AddComponent<Camera>();
		GameObject hud = Obj("PlayerHUD", guiCam, 0, 0, 10);
		GameObject dialogue = Obj("DialogueBox", hud, 0, -3, 0);
		// The name line sits 1 unit above the text. Each shadow copy repeats its line's position
		// 0.1 further along z.
		With<DialogueBoxScript>(dialogue, d => { d.textObj = Text("DialogueText", "", dialogue); d.nameObj = Text("DialogueName", "", dialogue, 0, 1, 0);
			d.nameShadow = Text("DialogueNameShadow", "", dialogue, 0, 1, 0.1f); d.ShadowText = Text("DialogueShadow", "", dialogue, 0, 0, 0.1f);
			d.PicturePlate = Card("PicturePlate", dialogue, -4, 0, 0); d.TextBoxEndPos = new Vector3(0, -10, 0); d.NameEndPos = new Vector3(0, -10, 0); });
		GameObject counter = Obj("CoinCounter", hud, 5, 3, 0);
		With<CoinCounterScript>(counter, c => { c.CoinDisplayObj = Card("CoinIcon", counter); c.CoinAmountDisplay = Text("CoinAmount", "", counter, 1, 0, 0);
			c.RotationDirection = Vector3.up; c.EndPos = new Vector3(10, 3, 0); });
		GameObject purchase = Box("PurchaseButton", hud, 3, -2, 0);
		purchase.AddComponent<PurchaseButton>();
		Text("PurchaseText", "Buy (Use)", purchase);
		GameObject decline = Box("DeclineButton", hud, 5, -2, 0);
		Text("DeclineText", "Close (WindowClose)", decline);
		GameObject pause = Obj("PauseMenu", hud, 0, 2, 0);
		Text("PausedText", "Paused", pause);
		Text("QuitToMenuText", "Use: main menu", pause, 0, -1, 0);
		GameObject controls = Obj("ControlsMenu", hud, 0, 0, 0);
		Card("ControlsCard", controls);
		GameObject saved = Obj("GameSaved", hud, -5, 3, 0);
		With<GameSaveDisplay>(saved, g => { g.iconCard = Card("SaveIcon", saved); g.EndPos = new Vector3(-10, 3, 0); });
		GameObject transition = Card("LevelTransitionCard", hud, 0, 0, -1);
		With<LevelTransitionCard>(transition, l => l.LoadingDisplay = Text("LoadingText", "Loading...", transition).gameObject);
		GameObject tint = Card("DeathTint", hud, 0, 0, -0.5f);
		tint.AddComponent<DeathTint>();
		// With runs its setup at once, so every HUD piece handed to PlayerHUD must already be
		// built. Only TimeDisplay is made inside the call.
		With<PlayerHUD>(hud, h => { h.DialogueBox = dialogue; h.CoinCount = counter; h.PurchaseButton = purchase; h.DeclineButton = decline; h.PauseMenu = pause;
			h.ControlsMenu = controls; h.TimeDisplay = Text("TimeText", "", hud, -5, -3, 0); h.GameSavedDisplay = saved; h.LevelTransitionDisplay = transition;
			h.DeathTint = tint; h.CursorImage = Picture("HUDCursor"); });

		// The bow switcher: five buttons across the HUD camera's view (hidden behind it until paused).
		GameObject switcher = Obj("CrossbowSwitcher", guiCam, 0, 0, 10);
		GameObject[] buttons = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// The buttons sit at x = -4 + 2i, that is -4, -2, 0, 2 and 4. The SelectionCard below
			// starts at x -4, over button 0.
			GameObject button = buttons[i] = Box("BowButton" + i, switcher, -4 + 2 * i, 0, 0);
			GameObject locks = Obj("LockGroup" + i, button);
			Card("Lock" + i, locks);
			int number = i;
			With<CrossBowButton>(button, b => { b.BowDisplay = Card("BowDisplay" + number, locks); b.BowNumber = number; b.LockGroup = locks; });
		}
		With<CrossbowSwitcher>(switcher, s => { s.BowButtons = buttons; s.SelectionCard = Card("SelectionCard", switcher, -4, -1, 0).transform; });

		// The bows, held in front of the camera by a rig of their own.
		GameObject bows = Obj("Bows", Obj("CrossbowRig", null, 0, 1.8f, 0), 0.3f, -0.3f, 0.5f);
		GameObject[] bow = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			bow[i] = Obj("Bow" + i, bows);
			// Each bow gets a 0.5 s clip named "fire", the name the tests check is playing after a
			// shot.
			bow[i].AddComponent<Animation>().AddClip(new AnimationClip { name = "fire", length = 0.5f }, "fire");
			Card("Bow" + i + "Mesh", bow[i]);
		}
		With<BowStorage>(bows, b => b.Bows = bow);
		return (player, camera, hud, bows);
	}

	// What every level ends with: restoring the save, the settings, and the cheat keys.
	static void LevelStart()
	{
		GameObject init = Obj("LevelInit");
		init.AddComponent<LevelInit>();
		init.AddComponent<SettingsReader>();
		init.AddComponent<LevelAdvance>();
	}

	static void Scene2Level(GameObject level, GameObject player, GameObject hud, GameObject guiCam)
	{
		// Achievements: shown when gained.
		GameObject achievements = Obj("AchievementSystem", guiCam, 0, 4, 10);
		achievements.AddComponent<AchievementsMain>();
		// Both cards start hidden twice over, with the renderer off and the object inactive.
		// AchievementsMain.AchievementGain undoes both, and its Gained list lets each card be
		// shown only once.
		GameObject killer = Card("GullKiller", achievements, -2, 0, 0), halo = Card("GullHalo", achievements, 2, 0, 0);
		foreach (GameObject a in new[] { killer, halo }) { a.renderer.enabled = false; a.active = false; }
		With<GullKillerAchievement>(achievements, a => a.GullKiller = killer);
		With<GullHolocaustAchievement>(achievements, a => a.GullHalo = halo);

		// The statue shop: its trigger around it, and the volume the player looks at.
		GameObject statue = Box("Statue", null, 0, 1, 10);
		statue.transform.localScale = new Vector3(6, 4, 6);
		Sound(statue);
		// UpgradeNumber 1 at a cost of 3 matches the three coins placed in Scene2. The statue's
		// own AudioSource has no clip; the four clips go to StatueInteraction.
		With<StatueInteraction>(statue, s => { s.lookVolume = Box("StatueLook", null, 0, 1, 10, "Statue"); s.UpgradeNumber = 1; s.UpgradeCost = 3; s.StatueName = "God Statue";
			s.StatueText = "Bring me coins, traveller, and this bow is yours.";
			s.PreBuyClip = Clip("StatueGreeting", 2); s.BuyClip = Clip("StatueThanks", 2); s.PostBuyClip = Clip("StatueBought", 2); s.NotEnoughClip = Clip("StatuePoor", 2); });

		// The voice is a separate object at the message volume's spot, (0, 1, -5). The volume gets
		// its AudioSource.
		GameObject voice = Obj("GuideVoice", null, 0, 1, -5);
		Sound(voice, "Voice", 3);
		With<MessageVolume>(Box("MessageVolume", null, 0, 1, -5), m => { m.VoiceName = "Guide"; m.Message = "The statues of this island trade bows for coins, so gather every coin you find."; m.Voice = voice.audio; m.Visible = false; });
		With<CheckPointVolume>(Box("CheckPoint", null, 10, 1, 0), c => c.Visible = false);
		With<LevelSaver>(Box("OldSaveVolume", null, -10, 1, 0), l => l.Level = level);
		GameObject storage = Obj("TempStorage");
		storage.AddComponent<TempStorageObj>();
		// InitPlayerCheckpoint is given its own object as StorageObj, the one that also carries
		// TempStorageObj.
		With<InitPlayerCheckpoint>(storage, i => { i.StorageObj = storage; i.HUDobj = hud; });
		Box("Collectable", null, 12, 1, 0, "collectable");
		// The arrow here is on layer 10, one of the two layers whose collisions
		// SquashStretchArrow.Start turns off.
		Box("Arrow", null, 2, 0.1f, -2, "Arrow").layer = 10;

		// Gulls, each flying its path of nodes; the last one's path ends.
		GameObject[] nodes = { Obj("GullNode1", null, 20, 20, 20), Obj("GullNode2", null, -20, 20, 20), Obj("GullNode3", null, 0, 20, -20) };
		for (int i = 1; i <= 5; i++)
		{
			// Gulls 1 to 5 start 20 units up at x 4, 8, 12, 16 and 20, kinematic so physics
			// doesn't move them. Gulls 1 to 4 get all three nodes, and gull 5 only the first.
			GameObject gull = Box("Gull" + i, null, 4 * i, 20, 0);
			gull.AddComponent<Rigidbody>().isKinematic = true;
			Sound(gull, "Screech", 1);
			gull.AddComponent<Animation>().AddClip(new AnimationClip { name = "fly", length = 1 }, "fly");
			bool last = i == 5;
			With<GullScript>(gull, g => { g.DestNodes = last ? new[] { nodes[0].transform } : new[] { nodes[0].transform, nodes[1].transform, nodes[2].transform }; g.KillOnPathEnd = last; });
		}

		Box("Void", null, 0, -50, 0, "Void").transform.localScale = new Vector3(500, 1, 500);
		// Both exits name level 3, which is "Minotaur" in Scenes.Names and in Build.
		With<LevelTransition>(Box("LevelExit", null, 0, 1, 40), l => l.SceneNumber = 3);
		With<LoadLevel>(Box("Water", null, 40, -1, 0), l => l.levelID = 3);
	}
}
