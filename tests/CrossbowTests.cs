/*
 * Tests the crossbow, the arrows and the props of scene2 through the game's text commands. Each
 * test gets a fresh game from Level, with scene2 loaded and 0.1 s already run. It then alternates
 * Game.Do command strings (run, press, hit, move, set and others) with checks on objects found by
 * name through Play.Find and Play.Count. Look and Frozen read a named object's renderer material.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CrossbowTests
{
	static Game Level()
	{
		Game game = Play.Start();
		game.Do("load scene2", "run 0.1");
		return game;
	}
	static Material Look(string name) { return Play.Find(name).renderer.material; }
	/// <summary>
	/// First throws when the material has no "_Frozen" entry, so reading it before anything was
	/// frozen fails the test instead of giving 0.
	/// </summary>
	static float Frozen(string name) { return (float)Look(name).Values.First(v => v.Key == "_Frozen").Value; }

	[Fact]
	public void FiringMakesArrowsAtTheOriginWaitsForTheDelayAndSwapsArrows()
	{
		Game game = Level();
		// Fire1 then Fire2 in the same step gives one lift arrow and no freeze arrow. After 0.5 s
		// more, Fire2 works.
		game.Do("run 0.5", "press Fire1", "press Fire2");
		Assert.Equal(1, Play.Count("LiftArrow(Clone)"));
		Assert.Equal(1, Play.Count("ArrowStartEffect(Clone)"));
		Assert.Equal(0, Play.Count("FreezeArrow(Clone)"));
		// A dot product above 0.99 means the arrow points within about 8 degrees of the rig's
		// forward.
		Assert.True(Vector3.Dot(Play.Find("LiftArrow(Clone)").transform.forward, Play.Find("CrossbowRig").transform.forward) > 0.99f);
		game.Do("run 0.5", "press Fire2");
		Assert.Equal(1, Play.Count("FreezeArrow(Clone)"));
		// The press 0.06 s after another is refused, so the count is 2, not 3.
		game.Do("run 0.78", "press Fire2", "run 0.06", "press Fire2");
		Assert.Equal(2, Play.Count("FreezeArrow(Clone)"));

		// Fire1 between the two escape presses adds nothing, and the lift arrow count stays at the
		// one from before.
		game.Do("run 0.5", "press escape", "press Fire1", "press escape");
		Assert.Equal(1, Play.Count("LiftArrow(Clone)"));
		// Tab swaps arrows once Launcher.TabUnLock is set. The swapped Fire1 arrow is a
		// SquashArrow, and the left reticle shows LeftGreen.
		game.Do("set CrossbowRig Launcher.TabUnLock true", "press Tab", "press Fire1");
		Assert.Equal("LeftGreen", Look("LeftReticle").mainTexture.name);
		Assert.Equal(1, Play.Count("SquashArrow(Clone)"));
		game.Do("run 0.5", "set CrossbowRig Launcher.finalArrow true", "press Fire2");
		Assert.Equal(1, Play.Count("ControlArrow(Clone)"));
	}

	[Fact]
	public void ArrowsFlyStopAtWhatTheyWouldPassAndAreRemoved()
	{
		Game game = Level();
		game.Do("move Crate 7 0.5 -7", "move Player 15 1 -15", "aim Box", "run 0.3", "press Fire1", "run 0.1");
		GameObject arrow = Play.Find("LiftArrow(Clone)");
		// 0.1 s after leaving, the arrow is within 1.5 of where its velocity would carry it from
		// ProjectileOrigin.
		Assert.True(Vector3.Distance(Play.Find("ProjectileOrigin").transform.position + arrow.rigidbody.velocity * 0.1f, arrow.transform.position) < 1.5f);
		game.Do("run 0.5");
		Assert.True(Vector3.Distance(arrow.transform.position, Play.Find("Box").transform.position) < 1.2f);
		// 0.1 + 0.5 + 4.8 makes 5.4 s after firing. By then the arrow is gone and one ArrowPuff is
		// left.
		game.Do("run 4.8");
		Assert.Equal(0, Play.Count("LiftArrow(Clone)"));
		Assert.Equal(1, Play.Count("ArrowPuff(Clone)"));

		// An arrow entering ArrowTrap goes at once, with no run in between.
		game.Do("press Fire1", "enter ArrowTrap LiftArrow(Clone)");
		Assert.Equal(0, Play.Count("LiftArrow(Clone)"));
	}

	[Fact]
	public void TheLiftArrowLiftsBoxesAndSticksElseHitsTheWall()
	{
		Game game = Level();
		game.Do("press Fire1", "hit LiftArrow(Clone) Box 50");
		GameObject box = Play.Find("Box"), arrow = Play.Find("LiftArrow(Clone)");
		Assert.True(box.rigidbody.velocity.y > 0 && !box.rigidbody.isKinematic);
		Assert.True(Play.Find("BoxHitSound(Clone)").audio.isPlaying && Play.Find("LiftEffectSound(Clone)").audio.isPlaying);
		Assert.Equal(1, Play.Count("LiftArrowHitEffect(Clone)"));
		// A stuck arrow is parented to the box and keeps neither a Rigidbody nor a Collider.
		Assert.True(arrow.transform.parent == box.transform && !arrow.rigidbody && !arrow.collider);

		game.Do("run 0.5", "press Fire1", "hit LiftArrow(Clone)#2 Ground 50");
		Assert.Equal(1, Play.Count("ArrowHitWall(Clone)"));
		// A ground hit gives the wall effect instead and leaves the arrow unparented.
		Assert.Null(Play.Find("LiftArrow(Clone)#2").transform.parent);
	}

	[Fact]
	public void TheFreezeArrowFreezesForATimeAndHardLandingsShakeTheCamera()
	{
		Game game = Level();
		game.Do("press Fire2", "hit FreezeArrow(Clone) Plank 50");
		GameObject plank = Play.Find("Plank");
		Assert.True(plank.rigidbody.isKinematic && Play.Find("FreezeSound").audio.isPlaying);
		game.Do("run 2.5");
		// 2.5 s into the freeze the _Frozen value is near half. 2.6 s later, 5.1 s in all, the
		// plank is free and moving up.
		Assert.InRange(Frozen("Plank"), 0.4f, 0.6f);
		Assert.True(Play.Find("IceDoor").GetComponent<FreezeTimer>().frozenBool);
		game.Do("run 2.6");
		Assert.False(plank.rigidbody.isKinematic);
		Assert.True(Play.Find("UnFreezeSound").audio.isPlaying && plank.rigidbody.velocity.y > 0);

		Vector3 rest = Play.Find("Main Camera").transform.localPosition;
		game.Do("hit Plank Ground 5");
		Assert.NotEqual(rest, Play.Find("Main Camera").transform.localPosition);
		Assert.Equal(1, Play.Count("GroundHitEffect(Clone)"));
		Assert.True(Play.Find("GroundHitSound").audio.isPlaying);
		game.Do("run 1");
		// CameraShake puts localPosition back to the exact BasePos once its 0.5 s default
		// ShakeTime runs out, so exact equality holds 1 s later.
		Assert.Equal(rest, Play.Find("Main Camera").transform.localPosition);

		game.Do("press Fire2", "hit FreezeArrow(Clone) Ground 50");
		Assert.Equal(1, Play.Count("ArrowHitWall(Clone)"));
	}

	[Fact]
	public void AFrozenPlatformIsLetGoRidesItsVolumeAndShakesTheCamera()
	{
		Game game = Level();
		GameObject platform = Play.Find("Platform");
		Assert.True(platform.rigidbody.isKinematic);
		game.Do("run 5.1");
		// The platform starts kinematic and is let go by 5.1 s in.
		Assert.False(platform.rigidbody.isKinematic);
		game.Do("stay Platform PlatformVolume");
		// Staying in PlatformVolume parents the platform to MovingBase, and leaving removes the
		// parent.
		Assert.Equal("MovingBase", platform.transform.parent.name);
		Vector3 before = platform.transform.position;
		game.Do("run 1");
		Assert.NotEqual(before, platform.transform.position);
		game.Do("exit Platform PlatformVolume");
		Assert.Null(platform.transform.parent);
		game.Do("move Platform 3 1 3", "hit Platform Ground 6");
		Assert.Equal(1, Play.Count("GroundHitEffect(Clone)"));
		// (0, 0.4, 0) is where PlayerRig put the camera, so any other value means the landing
		// shook it.
		Assert.NotEqual(new Vector3(0, 0.4f, 0), Play.Find("Main Camera").transform.localPosition);
	}

	[Fact]
	public void TheControlArrowHoldsAControlableInFrontOfTheCameraForAWhile()
	{
		Game game = Level();
		game.Do("set CrossbowRig Launcher.finalArrow true", "press Fire1", "hit ControlArrow(Clone) ControlBox 50", "move Player 20 1 0", "run 0.5");
		GameObject box = Play.Find("ControlBox");
		// The hit puts a ControllableParent under the Main Camera, and the box follows the player
		// past x 4.
		Assert.Equal("Main Camera", Play.Find("ControllableParent").transform.parent.name);
		Assert.True(box.transform.position.x > 4);
		game.Do("move Player 60 1 0");
		float before;
		// Steps 0.02 s frames while _Frozen stays above 0, keeping the speed of the frame before.
		// Once the value reaches 0, the box must be moving over three times as fast as just
		// before.
		do { before = box.rigidbody.velocity.magnitude; game.Frames(0.02f); } while (Frozen("ControlBox") > 0);
		Assert.True(box.rigidbody.velocity.magnitude > before * 3);
		game.Do("press Fire1", "hit ControlArrow(Clone)#2 ControlBox 50", "run 0.5", "press Fire1", "hit ControlArrow(Clone)#3 ControlBox 50", "run 1.1");
		// After two more control arrows on the same box and 1.1 s, no ControllableParent is left.
		Assert.Equal(0, Play.Count("ControllableParent"));
	}

	[Fact]
	public void SquashAndStretchArrowsReshapeJellyAndIgnoreArrowKeepsArrowsOffThePlayer()
	{
		Game game = Level();
		game.Do("set CrossbowRig Launcher.TabUnLock true", "press Tab", "aim Jelly", "run 0.3", "press Fire1");
		// SquashStretchArrow.Start pushes the arrow forward with a relative force of 2500, which
		// gives a speed over 10 here.
		Assert.True(Play.Find("SquashArrow(Clone)").rigidbody.velocity.magnitude > 10);
		game.Do("hit SquashArrow(Clone) Jelly 50", "run 1");
		GameObject jelly = Play.Find("Jelly");
		// The tags follow SquashStretchArrow.OnCollisionEnter on an object with NoFreeze. A
		// Squashed or Stretched object goes back to Normal whichever arrow hits, and any other tag
		// becomes the arrow's tag, so two stretch arrows take the jelly from Squashed to
		// Stretched.
		Assert.Equal("Squashed", jelly.tag);
		Assert.Equal("Squash", Look("Jelly").shader.name);
		Assert.Equal(new Color(1, 0.5f, 0), Look("Jelly").GetColor("_FrozenColor"));
		Assert.True(Vector3.Distance(new Vector3(2, 0.25f, 2), jelly.transform.localScale) < 0.05f);
		game.Do("press Fire2", "hit StretchArrow(Clone) Jelly 50", "run 1");
		Assert.Equal("Normal", jelly.tag);
		Assert.True(Vector3.Distance(Vector3.one, jelly.transform.localScale) < 0.05f);
		game.Do("press Fire2", "hit StretchArrow(Clone)#2 Jelly 50", "run 1");
		Assert.Equal("Stretched", jelly.tag);
		Assert.Equal("Stretch", Look("Jelly").shader.name);
		Assert.True(Vector3.Distance(new Vector3(0.5f, 3, 0.5f), jelly.transform.localScale) < 0.05f);

		game.Do("press Tab", "press Fire1", "hit LiftArrow(Clone) Player 10");
		// The lift arrow and the player ignore each other, so the hit is only logged.
		Assert.Contains("LiftArrow(Clone) and Player do not collide", Play.Log.ToString());
	}

	[Fact]
	public void PressurePlatesLaunchOpenDoorsAndResetAfterFiveSeconds()
	{
		Game game = Level();
		game.Do("hit PressurePlate Player 5");
		// The player alone does not work the plate, but the crate starts its animation, sparks and
		// trail.
		Assert.False(Play.Find("PlateButton").animation.isPlaying);
		game.Do("hit PressurePlate Crate 1");
		Assert.True(Play.Find("PlateButton").animation.isPlaying && Play.Find("PlateSparks").particleEmitter.emit && Play.Find("PlateTrail").renderer.enabled);
		game.Do("run 1.1");
		// 1.1 s later the lift platform is thrown up at over 100. By 2.1 s it is kinematic again
		// and the sparks are off.
		Assert.True(Play.Find("LiftPlatform").rigidbody.velocity.y > 100 && Play.Find("PressurePlate").audio.isPlaying);
		game.Do("run 1");
		Assert.True(Play.Find("LiftPlatform").rigidbody.isKinematic);
		Assert.False(Play.Find("PlateSparks").particleEmitter.emit);

		game.Do("hit DoorPlate Crate 1", "run 1.1");
		Assert.Equal("open", Play.Find("Door").animation.playingName);
		game.Do("hit PressurePlate2 Crate 1", "run 1.1");
		Assert.True(Play.Find("LiftPlatform2").rigidbody.velocity.y > 100);
	}

	[Fact]
	public void BridgesSoundTheirHitsAndAnArrowDropsTheBox()
	{
		Game game = Level();
		game.Do("hit HingeBridge Arrow 5");
		// A bridge hit sound gets a pitch between 0.8 and 1.2. One arrow hit starts BridgeSound1
		// only.
		Assert.InRange(Play.Find("BridgeSound1(Clone)").audio.pitch, 0.8f, 1.2f);
		Assert.True(Play.Find("BridgeSound1(Clone)").audio.isPlaying && Play.Count("BridgeSound2(Clone)") == 0);
		game.Do("hit RampBridge Arrow 5", "hit RampBridge Crate 5", "hit RampBridge Crate 5");
		Assert.True(Play.Find("RampSound1(Clone)").audio.isPlaying && Play.Find("RampSound2(Clone)").audio.isPlaying);
		// Three hits give both ramp sounds but a single RampSound2 clone. 2 s later, another crate
		// hit still leaves one.
		Assert.Equal(1, Play.Count("RampSound2(Clone)"));
		game.Do("run 2", "hit RampBridge Crate 5");
		Assert.Equal(1, Play.Count("RampSound2(Clone)"));
		game.Do("hit DropTarget Arrow 5");
		Assert.False(Play.Find("HangingBox").rigidbody.isKinematic);
	}

	[Fact]
	public void ReportersHandTheirMessagesOn()
	{
		Game game = Level();
		game.Do("hit BridgeRail Crate 5");
		Assert.True(Play.Find("BridgeSound2(Clone)").audio.isPlaying);
		game.Do("stay PlatformSensor PlatformVolume");
		// A PlatformSensor staying in the volume parents the Platform, the same result as the
		// Platform staying there itself.
		Assert.Equal("MovingBase", Play.Find("Platform").transform.parent.name);
	}

	[Fact]
	public void WeatherAndAmbienceRun()
	{
		Game game = Level();
		Assert.True(Play.Find("AmbientScore").audio.isPlaying);
		bool flashed = false, clapped = false, flickered = false;
		// 600 frames of 0.02 s make 12 s. Each flag is OR-ed every frame, so one flash, one clap
		// and one torch change at any time in that span are enough.
		for (int i = 0; i < 600; i++)
		{
			game.Frames(0.02f);
			flashed |= Play.Find("Lightning").light.enabled;
			clapped |= Play.Find("ThunderClap1").audio.isPlaying || Play.Find("ThunderClap2").audio.isPlaying;
			flickered |= Play.Find("Torch").light.intensity != 2;
		}
		Assert.True(flashed && clapped && flickered);

		game.Do("move Player -10 1 -10", "run 2");
		RainMover rain = Play.Find("Rain").GetComponent<RainMover>();
		Assert.True(rain.rainConeMaterial.GetColor("_Color").a < 0.3f && rain.rainWallMaterial.GetColor("_Color").a > 0.7f);
		GameObject drops = Play.Find("RainVolume");
		Assert.Equal(0, drops.transform.position.y, 3);
		// The drops sit at y 0 to three decimals, and their maximum emission is twice the minimum.
		Assert.Equal(drops.particleEmitter.minEmission * 2, drops.particleEmitter.maxEmission);
		game.Do("move Player 80 1 80", "run 0.02");
		// Far off at (80, 1, 80), the drops stop emitting.
		Assert.False(drops.particleEmitter.emit);
	}

	[Fact]
	public void FootstepsFollowTheFloorAndShiftSprints()
	{
		Game game = Level();
		game.Do("axis Vertical 1", "run 1.1");
		// Step clips follow the floor: concrete at the start, wood at x 20, and a wood landing
		// clip after a jump.
		Assert.StartsWith("ConcreteStep", Play.Find("Player").audio.clip.name);
		game.Do("move Player 20 1 0", "run 1.5");
		Assert.StartsWith("WoodStep", Play.Find("Player").audio.clip.name);
		game.Do("axis Vertical 0", "press Jump", "run 0.2");
		Assert.Equal("WoodLand", Play.Find("Player").audio.clip.name);

		CharacterMotor motor = Play.Find("Player").GetComponent<CharacterMotor>();
		game.Do("hold LeftShift", "run 0.02");
		Assert.Equal(0.5f, Play.Find("Player").GetComponent<Footsteps>().StepTime);
		// Shift halves StepTime from 1 to 0.5 and doubles maxForwardSpeed from 10 to 20. Releasing
		// it restores both, 10 being CharacterMotor's default.
		Assert.Equal(20, motor.movement.maxForwardSpeed);
		game.Do("release LeftShift", "run 0.02");
		Assert.Equal(1, Play.Find("Player").GetComponent<Footsteps>().StepTime);
		Assert.Equal(10, motor.movement.maxForwardSpeed);
	}

	[Fact]
	public void TheCrossbowSwaysFiresAndFollowsTheCamera()
	{
		Game game = Level();
		GameObject bows = Play.Find("Bows");
		Vector3 rest = bows.transform.localPosition;
		game.Do("axis Vertical 1", "run 0.1");
		Assert.NotEqual(rest.y, bows.transform.localPosition.y);
		game.Do("axis Vertical 0", "press Fire1");
		// Firing moves the bows from their built (0.3, -0.3, 0.5) to (0.3, -0.35, 0.4), 0.05 lower
		// and 0.1 nearer.
		Assert.Equal(new Vector3(0.3f, -0.35f, 0.4f), bows.transform.localPosition);
		Assert.Equal("fire", Play.Find("Bow0").animation.playingName);
		Assert.Equal(2, Play.Find("BowSkin").animation["fire"].speed);
		Assert.True(Play.Find("BowSkin").animation.isPlaying);
		Assert.Equal("Main Camera", Play.Find("BowSkin").transform.parent.name);
		// The rig stands exactly at the camera's position.
		Assert.Equal(Play.Find("Main Camera").transform.position, Play.Find("CrossbowRig").transform.position);

		game.Do("hit LiftArrow(Clone) Box 50", "run 0.1");
		Transform effect = Play.Find("LiftArrowHitEffect(Clone)").transform;
		// 0.1 s after the hit, the lift effect has grown past 1.2 in x.
		Assert.True(effect.localScale.x > 1.2f);
	}

	[Fact]
	public void WatchersFaceThePlayerOrbitersCircleAndThePlayerStartsFacingMinusX()
	{
		Game game = Level();
		// The player starts facing -x, within about 8 degrees.
		Assert.True(Vector3.Dot(Play.Find("Player").transform.forward, -Vector3.right) > 0.99f);
		Transform watcher = Play.Find("Watcher").transform, mover = Play.Find("MovingBase").transform;
		Vector3 toPlayer = (Play.Find("Player").transform.position - watcher.position).normalized;
		Assert.True(Vector3.Dot(watcher.forward, toPlayer) > 0.99f);
		Vector3 start = mover.position;
		float radius = Vector3.Distance(start, Play.Find("OrbitCentre").transform.position);
		game.Do("run 1");
		Assert.NotEqual(start, mover.position);
		// The mover keeps its distance from OrbitCentre, checked to one decimal place.
		Assert.Equal(radius, Vector3.Distance(mover.position, Play.Find("OrbitCentre").transform.position), 1);

		// Orbiting its parent, with no centre point: pulled back towards the parent when it drifts out.
		RandomRadialRotation rider = new GameObject("Rider").AddComponent<RandomRadialRotation>();
		rider.transform.parent = mover;
		rider.transform.localPosition = new Vector3(0, 0, 2);
		rider.orbitParent = rider.alwaysUp = true;
		rider.catchSpeed = 5;
		game.Do("run 0.02");
		// The rider is pushed 4 units out, twice its starting 2. Within 0.1 s, with catchSpeed 5,
		// it must be back between 2 and 3.9.
		rider.transform.position = mover.position + new Vector3(4, 0, 0);
		game.Do("run 0.1");
		Assert.InRange(Vector3.Distance(rider.transform.position, mover.position), 2, 3.9f);
	}
}
