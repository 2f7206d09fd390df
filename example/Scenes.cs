// The game's scenes, built in code as the Unity editor would have set them up: the objects under
// the names the scripts look up, their components and the values and references they expect.
// Art and sound are blank placeholders (a clip or movie with a name and a length, a texture with a size).
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// A name's index is the number Build takes: "scene2" is 2, which runs Scene2.
	/// </summary>
	public static readonly string[] Names = { "MainMenu", "Intro", "scene2", "Minotaur", "Credits" };

	public static void Build(int level)
	{
		switch (level)
		{
			case 0: MainMenu(); break;
			case 1: Intro(); break;
			case 2: Scene2(); break;
			case 3: Minotaur(); break;
			case 4: Credits(); break;
			// Any other number only logs, so the scene stays empty.
			default: Debug.Log("Scene " + level + " is not built yet."); break;
		}
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
	{
		// The parent is set before localPosition, so x, y and z are relative to the parent, or to
		// the world when there is none.
		GameObject o = new GameObject(name) { tag = tag };
		if (parent) o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}
	// Something to see and click: a renderer and a collider.
	static GameObject Box(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
	{
		GameObject o = Obj(name, parent, x, y, z, tag);
		o.AddComponent<Renderer>();
		o.AddComponent<Collider>();
		return o;
	}
	/// <summary>
	/// A Card has a renderer but no collider, unlike Box, so nothing collides with it. Text builds
	/// on it.
	/// </summary>
	static GameObject Card(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject o = Obj(name, parent, x, y, z);
		o.AddComponent<Renderer>();
		return o;
	}
	static TextMesh Text(string name, string text, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		TextMesh t = Card(name, parent, x, y, z).AddComponent<TextMesh>();
		t.text = text;
		return t;
	}
	/// <summary>
	/// Clips are placeholders with only a name and a length in seconds.
	/// </summary>
	static AudioClip Clip(string name, float length) { return new AudioClip { name = name, length = length }; }
	static AudioSource Sound(GameObject o, string clip = null, float length = 1)
	{
		AudioSource a = o.AddComponent<AudioSource>();
		// Without a clip name the AudioSource is left with no clip.
		if (clip != null) a.clip = Clip(clip, length);
		return a;
	}
	static Texture2D Picture(string name) { return new Texture2D(64, 64) { name = name }; }
	/// <summary>
	/// Adds T and runs setup on it before returning, so anything the lambda points at must already
	/// exist. Objects made inside the lambda are built during this call, after the component.
	/// </summary>
	static T With<T>(GameObject o, System.Action<T> setup) where T : Component
	{
		T c = o.AddComponent<T>();
		setup(c);
		return c;
	}

	static void MainMenu()
	{
		GameObject music = Obj("AudioTrack", tag: "Music");
		Sound(music, "MenuTheme", 120);
		Sound(Obj("MenuSounds"));
		Obj("Settings").AddComponent<SettingsInit>();

		// The options screen, to the camera's right.
		GameObject options = Obj("OptionsScreen", null, 5, 0, 0);
		GameObject resolution = Obj("Resolution", options, 0, 2, 0);
		With<ResolutionOptions>(resolution, r => { r.ResolutionDisplay = Text("ResolutionText", "", resolution);
			r.Resolutions = new[] { new Vector2(800, 600), new Vector2(1024, 768), new Vector2(1280, 720), new Vector2(1920, 1080) }; });
		// One pass makes Next at x 1 labelled ">", the other Prev at x -1 labelled "<". Both point
		// at the same Resolution object.
		foreach (bool next in new[] { true, false })
		{
			GameObject b = Box(next ? "NextResolution" : "PrevResolution", options, next ? 1 : -1, 2, 0);
			With<ResolutionBtn>(b, r => { r.ResOptionsObj = resolution; r.NextBtn = next; });
			DisableOnWeb(b, next ? ">" : "<");
		}
		GameObject fullScreen = Box("FullScreenBox", options, 0, 1, 0);
		With<CheckBox>(fullScreen, c => c.CheckObj = Card("FullScreenTick", fullScreen));
		DisableOnWeb(fullScreen, "Full screen");
		GameObject invert = Box("InvertMouseBox", options, 0, 0.5f, 0);
		With<CheckBox>(invert, c => c.CheckObj = Card("InvertMouseTick", invert));
		// The bars stack at y 0, -0.5 and -1. Each handle is named from its bar, so "VolumeSlider"
		// gives "VolumeHandle".
		GameObject sensitivity = SliderBar("SensitivitySlider", options, 0);
		With<SensitivityConvert>(sensitivity, s => s.SliderObject = sensitivity);
		GameObject volume = SliderBar("VolumeSlider", options, -0.5f), musicVolume = SliderBar("MusicSlider", options, -1);
		With<VolumeOptions>(volume, v => v.SliderObject = volume);
		// Only the music slider sets OverallVolume false. The other keeps the component's own
		// value.
		With<VolumeOptions>(musicVolume, v => { v.SliderObject = musicVolume; v.OverallVolume = false; });
		// The Apply button is made after every control it is given.
		With<OptionsApply>(Box("ApplyButton", options, 0, -2, 0), a => { a.ResolutionObj = resolution; a.FullScreenObj = fullScreen;
			a.MouseInversion = invert; a.MouseSens = sensitivity; a.OverallVolumeObj = volume; a.MusicVolumeObj = musicVolume; });
		// The back button's MainMenuBtn is added only after the camera exists, because its
		// MainMenuObj is that camera.
		GameObject back = Hover(Box("BackButton", options, 0, -3, 0));

		// The camera rig: the parent pans between sections, the camera wanders with the mouse.
		GameObject camera = Obj("MenuCamera", Obj("CameraRig"), 0, 0, -5, "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<BloomAndLensFlares>();
		// WhiteCard sits 1 unit ahead of the camera and BlackCard 0.5 ahead, and both move with it
		// as its children.
		With<mainMenuCam>(camera, m => { m.WhiteCard = Card("WhiteCard", camera, 0, 0, 1); m.StartingSound = Clip("StartGame", 2); m.CursorImage = Picture("MenuCursor"); });
		Box("BlackCard", camera, 0, 0, 0.5f).AddComponent<BlackFade>();
		With<MainMenuBtn>(back, b => b.MainMenuObj = camera);

		// The main section, in front of the camera.
		GameObject menu = Obj("MainSection", null, 0, 0, 0);
		GameObject yesNo = Obj("YesNo", menu, 0, 1, -1);
		GameObject start = Hover(Box("StartButton", menu, 0, 1, 0));
		// YesNoBtn passes this State to mainMenuCam.ChangeState when Yes is clicked. Yes and No
		// sit at x -1 and 1, one unit nearer the camera than the start button.
		With<MainMenuBtn>(start, b => { b.StartButton = true; b.MainMenuObj = camera; b.YesNoObj = yesNo; b.State = Quaternion.Euler(20, 0, 0); });
		With<YesNoBtn>(Box("Yes", yesNo, -1, 0, 0), y => { y.YesButton = true; y.StartButtonObj = start; });
		With<YesNoBtn>(Box("No", yesNo, 1, 0, 0), y => y.StartButtonObj = start);
		GameObject continueButton = Hover(Box("ContinueButton", menu, 0, 0, 0));
		TextMesh time = Text("SavedTime", "", continueButton, 1, 0, 0), coins = Text("SavedCoins", "", continueButton, 2, 0, 0);
		Card("ClockIcon", time.gameObject);
		Card("CoinIcon", coins.gameObject);
		With<LoadGameBtn>(continueButton, l => { l.LoadFailDisplay = Text("LoadFailText", "No saved game", menu, 0, 0, 0.1f);
			l.LoadSuccess = Text("ContinueText", "Continue", continueButton); l.TimeDisplay = time; l.CoinsDisplay = coins; l.LoadSound = Clip("LoadGame", 1); });
		// Options hands the camera a 90 degree turn about y, where the start button hands 20
		// degrees about x.
		With<MainMenuBtn>(Hover(Box("OptionsButton", menu, 0, -1, 0)), b => { b.MainMenuObj = camera; b.State = Quaternion.Euler(0, 90, 0); });
		With<CreditsLoad>(Hover(Box("CreditsButton", menu, 0, -2, 0)), c => c.CreditsSound = Clip("Credits", 1));
		GameObject exit = Hover(Box("ExitButton", menu, 0, -3, 0));
		exit.AddComponent<ExitButton>();
		// Exit carries both ExitButton and an AudioFadeButton aimed at the menu music.
		With<AudioFadeButton>(exit, f => f.AudioObj = music);
		DisableOnWeb(exit, "Exit");
	}

	static GameObject Hover(GameObject button)
	{
		With<ButtonHoverScale>(button, h => h.HoverScale = new Vector3(1.2f, 1.2f, 1.2f));
		return button;
	}
	static void DisableOnWeb(GameObject button, string label)
	{
		// The label is a child text named after the button, so "ExitButton" gives
		// "ExitButtonText". A grey material is set aside with it.
		With<ButtonDisableWeb>(button, d => { d.ButtonText = Text(button.name + "Text", label, button); d.OnWebTextMat = new Material { name = "GreyText" }; });
	}
	static GameObject SliderBar(string name, GameObject parent, float y)
	{
		GameObject bar = Obj(name, parent, 0, y, 0);
		GameObject handle = Box(name.Replace("Slider", "Handle"), bar);
		handle.AddComponent<SliderHandle>();
		With<Slider>(bar, s => s.Handle = handle);
		return bar;
	}

	static void Intro()
	{
		// The movie goes into Resources.assets, the dictionary the Resources.Load stub reads. Its
		// 10 seconds match the 10 second audio track.
		Resources.assets["intro"] = new MovieTexture { name = "intro", duration = 10 };
		Obj("Main Camera", tag: "MainCamera").AddComponent<Camera>();
		GameObject screen = Card("MovieScreen", null, 0, 0, 5);
		screen.AddComponent<AudioSource>();
		With<movie_playing>(screen, m => m.audioTrack = Clip("IntroAudio", 10));
		Box("BlackCard", null, 0, 0, 1).AddComponent<BlackFade>();
	}

	static void Credits()
	{
		GameObject camera = Obj("Main Camera", tag: "MainCamera");
		camera.AddComponent<Camera>();
		With<CursorReplacment>(camera, c => c.CursorImage = Picture("Cursor"));
		GameObject music = Obj("CreditsMusic", tag: "Music");
		Sound(music, "CreditsTheme", 60);
		Text("CreditsText", "Credits", null, 0, 1, 5);
		GameObject black = Box("BlackCard", null, 0, 0, 1);
		black.AddComponent<BlackFade>();
		// The back button gets the scene name "MainMenu", the credits music and the black card as
		// its Fader.
		With<MouseDownLoadScene>(Hover(Box("BackButton", null, 0, -2, 5)), m => { m.SceneName = "MainMenu"; m.Sound = music; m.Fader = black; });
	}
}
