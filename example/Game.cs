// The host's part of the engine: starts a run, and carries out the typed commands (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Game
{
	/// <summary>
	/// PlayerLoop is reset before anything else, so a second Game in the same process starts from
	/// an empty loop. The Application values, scene names and build included, are in place before
	/// Load("0") reaches Application.LoadLevel.
	/// </summary>
	public Game(bool web, string dataPath)
	{
		PlayerLoop.Reset();
		Application.isWebPlayer = web;
		Application.dataPath = dataPath;
		Application.levelNames = Scenes.Names;
		Application.buildLevel = Scenes.Build;
		Load("0");
	}

	/// <summary>
	/// Program checks this before reading each line, so once the game asks to quit, no further
	/// command runs.
	/// </summary>
	public bool Quit { get { return Application.quitRequested; } }

	// Every object of the loaded scene, inactive ones too, by name or "Parent/Child" path; "name#2" is the second of that name.
	public static GameObject Find(string name)
	{
		string[] parts = name.Split('#');
		// A suffix that is not a number throws FormatException, which Run reports. "#0" or a
		// negative number acts like "#1", because Skip with zero or less skips nothing. Text after
		// a second "#" is ignored.
		int nth = parts.Length > 1 ? int.Parse(parts[1]) : 1;
		// An object matches when its name equals the word, when its path ends in a slash plus the
		// word, or when its whole path equals the word. For the word "Rig/Bow", "Player/Rig/Bow"
		// matches by its end, and a root "Rig" with child "Bow" matches only by the last test.
		// "Player/Crossbow" never matches "Bow", because of the slash before the word.
		GameObject found = PlayerLoop.SceneObjects.Where(o => o.name == parts[0] || (Path(o) + "/").EndsWith("/" + parts[0] + "/") || Path(o) == parts[0]).Skip(nth - 1).FirstOrDefault();
		// No match, including an nth past the last one, throws ArgumentException, which Run prints
		// as an error instead of stopping.
		if (!found) throw new ArgumentException("no object named " + name);
		return found;
	}
	static string Path(GameObject o) { return o.transform.parent == null ? o.name : Path(o.transform.parent.gameObject) + "/" + o.name; }

	/// <summary>
	/// The step count is seconds divided by the frame time, rounded to nearest with ties to even.
	/// With a frame time of 0.02, "run 1" steps 50 frames, and an exact quotient of 2.5 gives 2.
	/// Zero or negative seconds step nothing.
	/// </summary>
	public void Frames(float seconds) { for (int i = 0; i < Math.Round(seconds / PlayerLoop.FrameTime); i++) PlayerLoop.Step(); }

	void Load(string scene)
	{
		int number;
		// A word that parses as an integer, like the constructor's "0", loads by build index; any
		// other word loads by name.
		if (int.TryParse(scene, out number)) Application.LoadLevel(number);
		else Application.LoadLevel(scene);
		// The load is followed at once by LoadPending and one Step, so the next command runs after
		// the new scene has had a frame.
		Application.LoadPending();
		PlayerLoop.Step();
	}

	// Words split at spaces; "double quotes" keep a name with spaces in one word.
	static List<string> Words(string line)
	{
		List<string> words = new List<string>();
		// Splitting at quotes puts quoted text at odd indexes; those are marked so they stay
		// whole. `set "Big Box" Foo.bar 3` splits into "set ", "Big Box" and " Foo.bar 3", giving
		// the words set, Big Box, Foo.bar and 3. Text after an unclosed quote is kept as one word.
		foreach (string part in line.Trim().Split('"').Select((p, i) => i % 2 == 1 ? "\"" + p : p))
			if (part.StartsWith("\"")) words.Add(part.Substring(1));
			else words.AddRange(part.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
		return words;
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public void Run(string line)
	{
		List<string> w = Words(line);
		// Blank lines and lines whose first word starts with "#" do nothing, so command files can
		// hold comments.
		if (w.Count == 0 || w[0].StartsWith("#")) return;
		// Words after the command are rejoined with single spaces, so "load Level Two" reaches
		// "Level Two" without quotes. Runs of spaces outside quotes become one space.
		string rest = string.Join(" ", w.Skip(1));
		// Only the exception types in the catch are printed and the loop goes on; any other type
		// leaves Run and ends the program.
		try
		{
			switch (w[0])
			{
				case "load": Load(rest); break;
				case "run": Frames(Number(rest)); break;
				case "down": Click(rest, "OnMouseDown"); break;
				case "up": Click(rest, "OnMouseUp"); break;
				case "click": Click(rest, "OnMouseDown", "OnMouseUp"); break;
				case "hover": PlayerLoop.Send(Find(rest), "OnMouseEnter", null); break;
				case "unhover": PlayerLoop.Send(Find(rest), "OnMouseExit", null); break;
				// A press lasts two frames: the key is down during the first Step and up during
				// the second.
				case "press": Input.Press(rest); PlayerLoop.Step(); Input.Release(rest); PlayerLoop.Step(); break;
				case "hold": Input.Press(rest); break;
				case "release": Input.Release(rest); break;
				// The axis name is every word between the command and the last one, and the last
				// word is the value: "axis Mouse X 0.5" sets "Mouse X" to 0.5.
				case "axis": Input.SetAxis(string.Join(" ", w.Skip(1).Take(w.Count - 2)), Number(w.Last())); break;
				// Too few words make the indexer throw ArgumentOutOfRangeException, which the
				// catch reports.
				case "mouse": Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0); break;
				case "enter": Trigger(w[1], w[2], "OnTriggerEnter"); break;
				case "stay": Trigger(w[1], w[2], "OnTriggerStay"); break;
				case "exit": Trigger(w[1], w[2], "OnTriggerExit"); break;
				case "hit": Hit(Find(w[1]), Find(w[2]), Number(w[3])); break;
				case "move": Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4])); break;
				case "aim": Camera.main.transform.LookAt(Find(rest).transform); break;
				case "set": Set(Find(w[1]), w[2], string.Join(" ", w.Skip(3))); break;
				case "show": Console.WriteLine(w.Count == 1 ? State() : State(Find(rest))); break;
				default: Console.WriteLine("unknown command: " + w[0]); break;
			}
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is ArgumentOutOfRangeException || e is NullReferenceException)
		{
			Console.WriteLine("error: " + e.Message);
		}
	}

	// The mouse reaches an object only through an enabled collider of an active object.
	void Click(string name, params string[] messages)
	{
		GameObject o = Find(name);
		// Each message gets its own Step, so "click" gives OnMouseDown in one frame and OnMouseUp
		// in the next. Hover and unhover send their messages without this collider check.
		if (!o.active || !o.collider || !o.collider.enabled) { Console.WriteLine(name + " takes no clicks"); return; }
		foreach (string message in messages)
		{
			PlayerLoop.Send(o, message, null);
			PlayerLoop.Step();
		}
	}

	void Trigger(string a, string b, string message)
	{
		GameObject first = Find(a), second = Find(b);
		// Each side receives the other's collider, and a single Step follows both sends.
		PlayerLoop.Send(first, message, second.collider);
		PlayerLoop.Send(second, message, first.collider);
		PlayerLoop.Step();
	}

	void Hit(GameObject a, GameObject b, float speed)
	{
		if (Physics.Ignored(a.collider, b.collider)) { Console.WriteLine(a.name + " and " + b.name + " do not collide"); return; }
		// The velocity points from b toward a. With a at (0,0,0), b at (0,0,2) and speed 3,
		// between is (0,0,-2), a gets (0,0,-3) and b gets (0,0,3).
		Vector3 between = a.transform.position - b.transform.position;
		Vector3 velocity = (between == Vector3.zero ? Vector3.up : between.normalized) * speed;
		// Both messages share one contact at the midpoint, (0,0,1) in that example; objects at the
		// same spot are pushed along up instead.
		ContactPoint[] contact = { new ContactPoint { point = (a.transform.position + b.transform.position) / 2 } };
		PlayerLoop.Send(a, "OnCollisionEnter", new Collision { collider = b.collider, relativeVelocity = velocity, contacts = contact });
		PlayerLoop.Send(b, "OnCollisionEnter", new Collision { collider = a.collider, relativeVelocity = -velocity, contacts = contact });
		PlayerLoop.Step();
	}

	// What the inspector sets: tag, active, or a script's bool, int, float or string field.
	static void Set(GameObject o, string what, string value)
	{
		if (what == "tag") { o.tag = value; return; }
		if (what == "active") { o.active = bool.Parse(value); return; }
		// Any other key is read as "Script.field": the component found by that type name, then an
		// instance field of any visibility.
		string[] parts = what.Split('.');
		Component script = o.GetComponent(parts[0]);
		FieldInfo field = script == null ? null : script.GetType().GetField(parts[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (field == null) throw new ArgumentException("no field " + what + " on " + o.name);
		// Floats go through Number, which uses the invariant culture; other types go through
		// Convert.ChangeType. So "set Rig Launcher.arrowDelay 0.75" stores 0.75f, and a bool field
		// takes "True" or "false".
		field.SetValue(script, field.FieldType == typeof(float) ? Number(value) : Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
	}

	static string State()
	{
		return "scene " + Application.loadedLevelName + " (" + Application.loadedLevel + "), screen " + Screen.width + " x " + Screen.height + (Screen.fullScreen ? " full screen" : " windowed")
			+ ", cursor " + (Screen.showCursor ? "shown" : "hidden") + (Screen.lockCursor ? " locked" : " unlocked") + ", listener volume " + AudioListener.volume
			+ ", time scale " + Time.timeScale + "\nprefs: " + string.Join(", ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value));
	}

	static string State(GameObject o)
	{
		Transform t = o.transform;
		List<string> lines = new List<string> { o.name + ": " + (o.active ? "active" : "inactive") + ", tag " + o.tag + ", layer " + o.layer,
			"  position " + t.position + ", rotation " + t.rotation + ", scale " + t.localScale };
		// The colour is printed once: _Color comes through material.color and is left out of the
		// list of other values.
		if (o.renderer) lines.Add("  renderer " + (o.renderer.enabled ? "on" : "off") + ", colour " + o.renderer.material.color + ", texture " + Name(o.renderer.material.mainTexture)
			+ string.Concat(o.renderer.material.Values.Where(v => v.Key != "_Color").Select(v => ", " + v.Key + " " + Value(v.Value))));
		TextMesh text = o.GetComponent<TextMesh>();
		if (text) lines.Add("  text \"" + text.text.Replace("\n", "\\n") + "\"");
		if (o.audio) lines.Add("  audio: clip " + Name(o.audio.clip) + ", " + (o.audio.isPlaying ? "playing " + Name(o.audio.playingClip) : "not playing") + ", volume " + o.audio.volume + ", pitch " + o.audio.pitch);
		if (o.rigidbody) lines.Add("  rigidbody: " + (o.rigidbody.isKinematic ? "kinematic" : "not kinematic") + ", velocity " + o.rigidbody.velocity);
		if (o.light) lines.Add("  light " + (o.light.enabled ? "on" : "off") + ", intensity " + o.light.intensity);
		if (o.animation) lines.Add("  animation: " + (o.animation.isPlaying ? "playing " + o.animation.playingName : "not playing"));
		// Only public instance fields are listed, leaving out any that Behaviour itself declares;
		// a disabled script is marked after its type name.
		foreach (MonoBehaviour script in o.GetComponents<MonoBehaviour>())
			lines.Add("  " + script.GetType().Name + (script.enabled ? "" : " (disabled)") + ": " + string.Join(", ", script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
				.Where(f => f.DeclaringType != typeof(Behaviour)).Select(f => f.Name + "=" + Value(f.GetValue(script)))));
		return string.Join("\n", lines);
	}

	static string Name(UnityEngine.Object o) { return o ? o.name : "none"; }
	static string Value(object v)
	{
		// Unity objects and null print as their name or "none". Arrays print each element through
		// Value inside brackets, so an AudioClip array prints like [WoodStep1, WoodStep2].
		// Anything else prints in the invariant culture.
		if (v is UnityEngine.Object || v == null) return Name(v as UnityEngine.Object);
		if (v is Array) return "[" + string.Join(", ", ((Array)v).Cast<object>().Select(Value)) + "]";
		return Convert.ToString(v, CultureInfo.InvariantCulture);
	}
}
