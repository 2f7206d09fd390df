/*
 * Plays the Minotaur scene through Play's commands. It covers the first minotaur's cannon, the
 * boxes it throws and how they break, the top fight with its three hurts, the gate that clears the
 * first encounter, and the MinoAudio helper. Arena is the common starting point. NewBox spawns a
 * box from the same prefab the top sequence throws, so collisions and lifespans are checked on a
 * real box. Play.Find throws ArgumentException for an object it cannot locate, and several tests
 * use that to prove an object was destroyed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MinotaurTests
{
	static Game Arena()
	{
		Game game = Play.Start();
		game.Do("load Minotaur");
		return game;
	}
	// A box as the minotaur's hands make them.
	static GameObject NewBox() { return ((Rigidbody)Object.Instantiate(Play.Find("TopSequence").GetComponent<TopSequence>().throwData.boxes[0].prefab)).gameObject; }
	static string Playing(string name) { return Play.Find(name).animation.playingName; }

	[Fact]
	public void TheCannonRoarsThrowsItsVolleyThenTurnsToThePlayerAndThrowsAtRandom()
	{
		Game game = Arena();
		// The roar is playing by 1.1 s and the volley by 4.4 s. 0.3 s later a box sits kinematic
		// in the left hand, with the camera's depth-of-field focused on the minotaur.
		game.Do("run 1.1");
		Assert.Equal("Roar", Playing("Minotaur"));
		game.Do("run 3.3");
		Assert.Equal("Volley", Playing("Minotaur"));
		game.Do("run 0.3");
		GameObject box = Play.Find("MinoBox(Clone)");
		Assert.True(box.rigidbody.isKinematic && box.transform.parent.name == "LeftHand");
		Assert.Equal(Play.Find("Minotaur").transform, Play.Find("Main Camera").GetComponent<DepthOfField>().objectFocus);
		// Half a second on, the box has been released: no longer kinematic, unparented, and moving
		// toward the player.
		game.Do("run 0.5");
		Assert.True(!box.rigidbody.isKinematic && box.transform.parent == null);
		Assert.True(Vector3.Dot(box.rigidbody.velocity, Play.Find("Player").transform.position - box.transform.position) > 0);

		HashSet<string> seen = new HashSet<string>();
		// 1000 frames of 0.02 s give 20 seconds of play, and both the idle and the throw
		// animations must appear among those seen.
		for (int i = 0; i < 1000; i++) { game.Frames(0.02f); seen.Add(Playing("Minotaur") ?? ""); }
		Assert.Contains("Idle1", seen);
		Assert.Contains("Throw", seen);
		Transform minotaur = Play.Find("Minotaur").transform;
		// A dot product above 0.6 between the minotaur's forward and the unit direction to the
		// player means it faces the player to within about 53 degrees.
		Assert.True(Vector3.Dot(minotaur.forward, (Play.Find("Player").transform.position - minotaur.position).normalized) > 0.6f);
		// Hiding the minotaur's renderer makes the camera drop its focus target within one 0.02 s
		// step.
		Play.Find("Minotaur").renderer.enabled = false;
		game.Do("run 0.02");
		Assert.Null(Play.Find("Main Camera").GetComponent<DepthOfField>().objectFocus);
	}

	[Fact]
	public void BoxesLiveTheirLifespanUnlessHeldOrSaved()
	{
		Game game = Arena();
		game.Do("enter MinotaurGate Player");
		GameObject box = NewBox(), held = NewBox(), saved = NewBox();
		held.rigidbody.isKinematic = true;
		// Over 5.1 s the free box expires, while the kinematic one counts as held and the third
		// stays inside BoxSave. A destroyed GameObject converts to false, which is what these
		// asserts test.
		game.Do("run 4", "stay MinoBox(Clone)#3 BoxSave", "run 1.1");
		Assert.False(box);
		Assert.True(held && saved);
	}

	[Fact]
	public void AFastHitBreaksABoxIntoPiecesThatGoLater()
	{
		Game game = Arena();
		game.Do("enter MinotaurGate Player");
		NewBox();
		NewBox();
		// Hits from an arrow or another box at 20, and from the player at 3, leave the box whole;
		// only the player's hit at 10 breaks it.
		game.Do("hit MinoBox(Clone) Arrow 20", "hit MinoBox(Clone) MinoBox(Clone)#2 20", "hit MinoBox(Clone) Player 3");
		Assert.Equal(0, Play.Count("BrokenBox(Clone)"));
		game.Do("hit MinoBox(Clone) Player 10");
		Assert.Contains("Breaking with magnitude : 10", Play.Log.ToString());
		GameObject box = Play.Find("MinoBox(Clone)"), broken = Play.Find("BrokenBox(Clone)");
		// The broken box holds between 1 and 12 pieces. The original box is hidden rather than
		// destroyed, plays BoxBreak from its only child, and its pieces ignore collisions with the
		// player.
		Assert.InRange(broken.transform.childCount, 1, 12);
		Assert.False(box.renderer.enabled);
		Assert.Equal("BoxBreak", box.transform.Cast<Transform>().Single().gameObject.audio.playingClip.name);
		BoxBrokePiece[] pieces = broken.GetComponentsInChildren<BoxBrokePiece>();
		Assert.True(Physics.Ignored(pieces[0].collider, Play.Find("Player").collider));
		game.Do("run 0.3");
		Assert.False(box.collider.enabled);
		// When two pieces land together, only one of them plays its sound.
		game.Do("hit " + pieces[0].name + " Ground 2");
		if (pieces.Length > 1) game.Do("hit " + pieces[1].name + " Ground 2");
		Assert.Equal(1, pieces.Count(p => p.audio.isPlaying));
		// Pieces lose their colliders by 8.3 s, and a second later both the original box and the
		// broken one are gone.
		game.Do("run 8");
		Assert.False(pieces[0].collider.enabled);
		game.Do("run 1");
		Assert.False(box || broken);

		// A box entering the death trigger breaks as well, leaving exactly one broken box.
		game.Do("enter MinoBox(Clone)#1 DeathTrigger");
		NewBox();
		game.Do("enter MinoBox(Clone) DeathTrigger");
		Assert.Equal(1, Play.Count("BrokenBox(Clone)"));
	}

	[Fact]
	public void TheTopFightClimbsRoarsThrowsAndDiesAfterThreeHurts()
	{
		Game game = Arena();
		// Entering the top trigger enables TopSequence, shows the top minotaur and starts Climb. A
		// second entry does not restart the climb, and a box striking the body during it leaves
		// health at 3.
		game.Do("enter MinotaurGate Player", "enter TopTrigger Player");
		Assert.True(Play.Find("TopSequence").GetComponent<TopSequence>().enabled && Play.Find("TopMinotaurMesh").renderer.enabled);
		Assert.Equal("Climb", Playing("TopMinotaur"));
		game.Do("enter TopTrigger Player");
		Assert.Equal("Climb", Playing("TopMinotaur"));
		NewBox();
		game.Do("hit MinoBox(Clone) MinotaurBody 10");
		Assert.Equal(3, Play.Find("TopSequence").GetComponent<TopSequence>().minotaurHealth);

		game.Do("run 2");
		Assert.Equal("Roar", Playing("TopMinotaur"));
		game.Do("run 2");
		Assert.Equal("Throw", Playing("TopMinotaur"));
		game.Do("run 0.4");
		Assert.True(Play.Find("MinoBox(Clone)#2").rigidbody.isKinematic);
		// A hurt needs a box hit while Roar plays. Health goes 3 to 2 to 1 with Hurt; the third
		// hit takes it to 0, plays Death and disables TopSequence.
		for (int hurt = 1; hurt <= 3; hurt++)
		{
			while (Playing("TopMinotaur") != "Roar") game.Frames(0.02f);
			NewBox().name = "Hurter";
			game.Do("hit Hurter MinotaurBody 10");
			Assert.Equal(hurt < 3 ? "Hurt" : "Death", Playing("TopMinotaur"));
			Assert.Equal(3 - hurt, Play.Find("TopSequence").GetComponent<TopSequence>().minotaurHealth);
		}
		Assert.False(Play.Find("TopSequence").GetComponent<TopSequence>().enabled);
		// Ten seconds after the death the top minotaur is destroyed, and the top door plays open.
		game.Do("run 10");
		Assert.Throws<System.ArgumentException>(() => Play.Find("TopMinotaur"));
		Assert.Equal("open", Playing("TopDoor"));
	}

	[Fact]
	public void TheGateRemovesTheFirstMinotaurItsSequenceAndItsCannon()
	{
		Game game = Arena();
		game.Do("enter MinotaurGate Player");
		foreach (string name in new[] { "Minotaur", "MinotaurSequence", "BoxCannon" })
			Assert.Throws<System.ArgumentException>(() => Play.Find(name));
	}

	[Fact]
	public void MinoAudioPlaysSoundsAndRemovesThemAfterwards()
	{
		Game game = Arena();
		// A one-second clip at pitch 2 with a 0.5 s delay. The 2D call plays on the MinoAudio
		// object with linear rolloff; the 3D call uses a child named after the clip, placed at the
		// given point.
		AudioSetting setting = new AudioSetting { audioClip = new AudioClip { name = "Bellow", length = 1 }, pitch = 2, delay = 0.5f };
		MinoAudio.Play2DSound(setting);
		AudioSource source = Play.Find("MinoAudio").audio;
		Assert.True(source.clip.name == "Bellow" && source.pitch == 2 && source.rolloffMode == AudioRolloffMode.Linear);
		MinoAudio.Play3DSound(setting, new Vector3(1, 2, 3));
		GameObject positioned = Play.Find("MinoAudio/AudioSource: Bellow");
		Assert.Equal(new Vector3(1, 2, 3), positioned.transform.position);
		// Both sources still exist at 0.9 s and are gone by 1.1 s.
		game.Do("run 0.9");
		Assert.True(source && positioned);
		game.Do("run 0.2");
		Assert.False(source || positioned);
	}
}
