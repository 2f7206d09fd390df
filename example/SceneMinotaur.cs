// Scene 3, "Minotaur": the box-throwing minotaur, the boxes that break, the top fight and MinoAudio.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Each AudioSetting wraps one new clip of the given name and length.
	/// </summary>
	static AudioSetting Setting(string clip, float length) { return new AudioSetting { audioClip = Clip(clip, length) }; }
	/// <summary>
	/// Each move pairs an animation name with one sound of length 1.
	/// </summary>
	static AnimationSetting Move(string name, string sound) { return new AnimationSetting { name = name, audioSettings = new[] { Setting(sound, 1) } }; }

	static void Minotaur()
	{
		// Everything of the player rig goes under ToSave, which PlayerRig receives.
		GameObject level = Obj("ToSave");
		var (player, camera, hud, bows) = PlayerRig(level);
		player.transform.position = new Vector3(5, 1, -10);
		camera.AddComponent<DepthOfField>();

		// The box and what it breaks into: pieces that sound when they hit something.
		GameObject broken = Obj("BrokenBox");
		for (int i = 0; i < 12; i++)
		{
			// The pieces form a 2 by 2 by 3 grid: x and y are -0.5 or 0.5, and z is -0.5, 0.5 or
			// 1.5. Piece 5 sits at (0.5, -0.5, 0.5).
			GameObject piece = Box("Piece" + i, broken, i % 2 - 0.5f, i / 2 % 2 - 0.5f, i / 4 - 0.5f);
			piece.AddComponent<Rigidbody>();
			Sound(piece, "PieceHit", 0.3f);
			piece.AddComponent<BoxBrokePiece>();
		}
		// The return value of MakePrefab is not used; BoxBreak receives the BrokenBox object
		// itself.
		PlayerLoop.MakePrefab(broken);
		GameObject box = Prefab("MinoBox");
		// The throws take this Rigidbody component as their prefab, not the GameObject.
		Rigidbody boxBody = box.AddComponent<Rigidbody>();
		box.AddComponent<Collider>();
		With<BoxBreak>(box, b => { b.breakPrefab = broken; b.boxBreak = Setting("BoxBreak", 1); });
		box.AddComponent<MinotaurKiller>();

		// The first minotaur throws from its hands; its cannon and its sequence are objects of their own.
		GameObject minotaur = Card("Minotaur", null, 0, 0, 10);
		Animation animation = minotaur.AddComponent<Animation>();
		// Idle1 is added first, so it becomes the default clip; all five clips last 1.5.
		foreach (string clip in new[] { "Idle1", "Roar", "Sneeze", "Throw", "Volley" }) animation.AddClip(new AnimationClip { name = clip, length = 1.5f }, clip);
		Transform left = Obj("LeftHand", minotaur, -1, 2, 0).transform, right = Obj("RightHand", minotaur, 1, 2, 0).transform;
		GameObject sequence = Obj("MinotaurSequence"), cannon = Obj("BoxCannon", null, 0, 0, 10);
		// Throw launches one box from the right hand. Volley launches two: the left hand's spawns
		// at 0.2 and releases at 0.8, the right hand's at 0.4 and 1.
		With<BoxCannon>(cannon, c => { c.animationTarget = animation; c.dofRenderer = minotaur.renderer; c.sneeze = Move("Sneeze", "Sneeze"); c.roar = Move("Roar", "Roar");
			c.boxPop = Setting("BoxPop", 0.5f); c.release = Setting("BoxRelease", 0.5f); c.idleSounds = new[] { Setting("Grunt", 1) };
			c.throwData = new[] {
				new ThrowData { name = "Throw", delay = 2, magnitude = 15, boxes = new[] { new ThrowBoxData { prefab = boxBody, parent = right, spawnDelay = 0.2f, release = 0.8f } } },
				new ThrowData { name = "Volley", delay = 2, magnitude = 15, boxes = new[] { new ThrowBoxData { prefab = boxBody, parent = left, spawnDelay = 0.2f, release = 0.8f },
					new ThrowBoxData { prefab = boxBody, parent = right, spawnDelay = 0.4f, release = 1 } } } }; });
		// The gate holds the minotaur, its sequence and its cannon, which are three separate
		// objects.
		With<DestroyMinotaur>(Box("MinotaurGate", null, 0, 1, 20), d => { d.Minotaur = minotaur; d.Sequence = sequence; d.BoxCannon = cannon; });
		// The death trigger is a 200 by 1 by 200 slab, 20 below the origin.
		Box("DeathTrigger", null, 0, -20, 0).transform.localScale = new Vector3(200, 1, 200);
		Box("BoxSave", null, 0, 1, 5).transform.localScale = new Vector3(10, 4, 4);

		// The top fight: the minotaur climbs up, roars and throws; boxes hitting it while it roars hurt it.
		GameObject top = Obj("TopMinotaur", null, 0, 10, 40);
		Animation topAnimation = top.AddComponent<Animation>();
		// All top clips last 2, and Climb is the default.
		foreach (string clip in new[] { "Climb", "Death", "Hurt", "Roar", "Throw" }) topAnimation.AddClip(new AnimationClip { name = clip, length = 2 }, clip);
		Card("TopMinotaurMesh", top);
		Box("MinotaurBody", top).AddComponent<MinotaurRelay>();
		GameObject door = Box("TopDoor", null, 0, 10, 45);
		Animated(door, "open", 2);
		GameObject topSequence = Obj("TopSequence");
		// TopSequence starts disabled; the trigger below holds a reference to it through
		// PlayTopSequence.
		With<TopSequence>(topSequence, t => { t.enabled = false; t.animationTarget = topAnimation; t.player = player.transform; t.door = door.animation;
			t.climb = Move("Climb", "Climb"); t.death = Move("Death", "Death"); t.hurt = Move("Hurt", "Hurt"); t.roar = Move("Roar", "TopRoar");
			t.boxPop = Setting("BoxPop", 0.5f); t.release = Setting("BoxRelease", 0.5f);
			t.throwData = new ThrowData { name = "Throw", magnitude = 15, boxes = new[] { new ThrowBoxData { prefab = boxBody, parent = Obj("TopHand", top, 1, 2, 0).transform, spawnDelay = 0.2f, release = 0.8f } } }; });
		With<PlayTopSequence>(Box("TopTrigger", null, 0, 1, 30), p => p.topSequence = topSequence.GetComponent<TopSequence>());
		// Layer 10 is the layer Scene2World gives the arrow prefabs.
		Box("Arrow", null, 2, 0.1f, -8, "Arrow").layer = 10;
		Obj("MinoAudio").AddComponent<MinoAudio>();
		// LevelStart runs only after every object of the scene exists.
		LevelStart();
	}
}
