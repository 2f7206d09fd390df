// Scene 2's crossbow, arrows and the world they act on: boxes, planks, a frozen platform, pressure
// plates, bridges, weather, ambience, footsteps and sprint.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The object and its sound share one name; length goes to Sound and defaults to 1.
	/// </summary>
	static GameObject SoundObject(string name, float length = 1)
	{
		GameObject o = Obj(name);
		Sound(o, name, length);
		return o;
	}
	static GameObject Prefab(string name)
	{
		return PlayerLoop.MakePrefab(Card(name));
	}
	static Animation Animated(GameObject o, string clip, float length)
	{
		// Only the first clip added becomes the Animation's default clip, so for these one-clip
		// objects a plain Play() plays the given clip.
		Animation a = o.AddComponent<Animation>();
		a.AddClip(new AnimationClip { name = clip, length = length }, clip);
		return a;
	}
	/// <summary>
	/// The body is a Box with no parent; x, y and z go to Box as given, and the Rigidbody is
	/// dynamic unless kinematic is true.
	/// </summary>
	static GameObject Body(string name, int layer, float mass, float x, float y, float z, bool kinematic = false)
	{
		GameObject o = Box(name, null, x, y, z);
		o.layer = layer;
		Rigidbody r = o.AddComponent<Rigidbody>();
		r.mass = mass;
		r.isKinematic = kinematic;
		return o;
	}

	static void Scene2World(GameObject player, GameObject camera, GameObject hud, GameObject bows)
	{
		// Layer 11 lies outside the arrows' layer mask set below, which holds layers 0, 9 and 19
		// only.
		player.layer = 11;
		camera.AddComponent<CameraShake>();
		// Each sound object is made once and shared: every FreezeTimer below gets the same
		// freezeSound, unfreezeSound and groundHitSound.
		GameObject liftSound = SoundObject("LiftArrowSound"), liftEffectSound = SoundObject("LiftEffectSound"), boxHitSound = SoundObject("BoxHitSound");
		GameObject freezeArrowSound = SoundObject("FreezeArrowSound"), freezeSound = SoundObject("FreezeSound"), unfreezeSound = SoundObject("UnFreezeSound");
		GameObject groundHitSound = SoundObject("GroundHitSound");
		// wallHit goes to both the lift and the freeze arrow; puff and sparks go to all five
		// arrows.
		GameObject wallHit = Prefab("ArrowHitWall"), liftHit = Prefab("LiftArrowHitEffect"), freezeHit = Prefab("FreezeHitEffect");
		GameObject groundHit = Prefab("GroundHitEffect"), startEffect = Prefab("ArrowStartEffect"), puff = Prefab("ArrowPuff"), sparks = Prefab("ArrowSparks");
		liftHit.AddComponent<LiftArrowHitEffect>();

		// The arrows: five prefabs, each an Arrow on layer 10 that flies by its rigidbody.
		GameObject[] arrows = new GameObject[5];
		string[] names = { "LiftArrow", "FreezeArrow", "SquashArrow", "StretchArrow", "ControlArrow" };
		for (int i = 0; i < 5; i++)
		{
			// The index order of names matters: Launcher below takes 0 as lift, 1 as freeze, 2 as
			// squash, 3 as stretch and 4 as control.
			GameObject arrow = arrows[i] = Prefab(names[i]);
			arrow.tag = "Arrow";
			arrow.layer = 10;
			// Stub colliders take their box from the lossy scale, so each arrow hits as a 0.1 by
			// 0.1 by 0.5 box, long along z.
			arrow.transform.localScale = new Vector3(0.1f, 0.1f, 0.5f);
			arrow.AddComponent<Rigidbody>();
			arrow.AddComponent<Collider>();
			Sound(arrow, "ArrowHit", 0.5f);
			With<DestroyArrow>(arrow, d => { d.DestroyArrowEffect = puff; d.DestroyArrowEffect2 = sparks; });
			// The mask is 1 + 512 + 524288 = 524801: layer 0, the layer-9 planks and platforms,
			// and the layer-19 boxes. The layer-20 boardwalk is not in it.
			With<DontGoThroughThings>(arrow, d => d.layerMask = 1 << 0 | 1 << 9 | 1 << 19);
		}
		// Only the lift arrow gets BoxHitSound, and only the freeze arrow gets freezeHit.
		With<LiftArrow>(arrows[0], l => { l.LiftArrowHitEffect = liftHit; l.LiftArrowSound = liftSound; l.LiftEffectSound = liftEffectSound; l.BoxHitSound = boxHitSound; l.LiftArrowHitWall = wallHit; });
		With<FreezeArrow>(arrows[1], f => { f.FreezeArrowSound = freezeArrowSound; f.FreezeArrowHitWall = wallHit; f.FreezeArrowHitEffect = freezeHit; });
		// Squash and stretch share one script type and differ only by ArrowTag; Jelly below
		// carries the matching squash and stretch shaders and colours.
		With<SquashStretchArrow>(arrows[2], a => a.ArrowTag = "Squashed");
		With<SquashStretchArrow>(arrows[3], a => a.ArrowTag = "Stretched");
		arrows[4].AddComponent<ControlArrow>();

		// The crossbow: its rig follows the camera; the bows sway and fire from the projectile origin.
		GameObject rig = bows.transform.parent.gameObject;
		// bows must already have a parent; that parent is the rig that takes CrossbowLag, Launcher
		// and the projectile origin.
		rig.AddComponent<CrossbowLag>();
		GameObject origin = Obj("ProjectileOrigin", rig, 0, 0, 1);
		GameObject left = Card("LeftReticle", hud, -0.5f, 0, 0), right = Card("RightReticle", hud, 0.5f, 0, 0);
		// Arrow1 and Arrow2 are the same prefab objects as LiftArrow and FreezeArrow, not copies.
		With<Launcher>(rig, l => { l.projectileOrigin = origin; l.LiftArrow = l.Arrow1 = arrows[0]; l.FreezeArrow = l.Arrow2 = arrows[1]; l.SquashArrow = arrows[2];
			l.StretchArrow = arrows[3]; l.ControlArrow = arrows[4]; l.arrowDelay = 0.5f; l.ArrowStartEffect = startEffect; l.leftReticle = left; l.rightReticle = right;
			l.LeftRed = Picture("LeftRed"); l.LeftGreen = Picture("LeftGreen"); l.RightBlue = Picture("RightBlue"); l.RightYellow = Picture("RightYellow"); });
		With<CrossbowSway>(bows, s => s.ShootPosition = new Vector3(0.3f, -0.35f, 0.4f));
		// BowSkin has no parent, so it does not follow the rig.
		GameObject skin = Obj("BowSkin", null, 0, 1.8f, 0.5f);
		skin.AddComponent<BowSkin>();
		Animated(skin, "fire", 0.5f);
		skin.AddComponent<OnMouseDownPlay>();

		// The player's feet.
		Sound(player);
		// ~0 has every bit set, so the mask covers all 32 layers.
		With<Footsteps>(player, f => { f.PlayerMask = ~0; f.WoodWalk = new[] { Clip("WoodStep1", 0.3f), Clip("WoodStep2", 0.3f) }; f.ConcreateWalk = new[] { Clip("ConcreteStep1", 0.3f), Clip("ConcreteStep2", 0.3f) };
			f.WoodLand = new[] { Clip("WoodLand", 0.3f) }; f.ConcreateLand = new[] { Clip("ConcreteLand", 0.3f) }; f.PitchRandomness = 0.1f; });
		// The motor reference is read once here, so a CharacterMotor must already be on the
		// player.
		With<Sprint>(player, s => { s.motor = player.GetComponent<CharacterMotor>(); s.sprintSpeed = 20; });
		Box("Boardwalk", null, 20, 0, 0).layer = 20;
		With<SnapPlayerLook>(Obj("PlayerSnap"), s => s.Player = player.transform);

		// What the arrows act on.
		foreach (GameObject frozen in new[] { Body("Box", 19, 10, -5, 0.5f, 5), Body("Plank", 9, 50, 5, 0.5f, 5) })
			With<FreezeTimer>(frozen, f => { f.FreezeSound = freezeSound; f.UnFreezeSound = unfreezeSound; f.GroundHitSound = groundHitSound; f.GroundHitEffect = groundHit; });
		// The door is kinematic and tagged "Door"; it takes the same FreezeTimer wiring as Box and
		// Plank.
		GameObject iceDoor = Body("IceDoor", 9, 50, 8, 1, 5, true);
		iceDoor.tag = "Door";
		With<FreezeTimer>(iceDoor, f => { f.FreezeSound = freezeSound; f.UnFreezeSound = unfreezeSound; f.GroundHitSound = groundHitSound; f.GroundHitEffect = groundHit; });
		// MovingBase starts 5 units along x from OrbitCentre, which RandomRadialRotation takes as
		// its centre.
		GameObject centre = Obj("OrbitCentre", null, -20, 5, 20), mover = Obj("MovingBase", null, -15, 5, 20);
		With<RandomRadialRotation>(mover, r => { r.centerPoint = centre.transform; r.alwaysUp = true; r.rotSpeed = 0.5f; r.catchSpeed = 1; });
		// PlatformVolume and PlatformSensor below are children of the moving base, while Platform
		// itself is placed without a parent at (-15, 5, 18).
		Box("PlatformVolume", mover).AddComponent<FreezeInteractionRelationship>();
		GameObject platform = Body("Platform", 9, 50, -15, 5, 18, true);
		With<FreezeTimerPlatformInteraction>(platform, f => { f.FreezeSound = freezeSound; f.UnFreezeSound = unfreezeSound; f.GroundHitSound = groundHitSound; f.GroundHitEffect = groundHit; });
		// ControlBox is a light, dynamic layer-9 body that the control arrow can act on through
		// Controlable.
		Body("ControlBox", 9, 5, 3, 0.5f, 8).AddComponent<Controlable>();
		// Jelly is on layer 0, which is in the arrows' mask, and is tagged "Normal"; its shaders
		// are bare Shader objects with only a name.
		GameObject jelly = Body("Jelly", 0, 5, -8, 0.5f, 8);
		jelly.tag = "Normal";
		With<NoFreeze>(jelly, n => { n.squashShader = new Shader { name = "Squash" }; n.stretchShader = new Shader { name = "Stretch" }; n.forceShader = new Shader { name = "Force" };
			n.forceShader2 = new Shader { name = "Force2" }; n.squashColor = new Color(1, 0.5f, 0); n.stretchColor = new Color(0, 0.5f, 1); });
		Obj("ArrowRules").AddComponent<IgnoreArrow>();
		Box("ArrowTrap", null, 0, 1, 30).AddComponent<ArrowDestroyer>();
		// HangingBox starts kinematic, 1 above DropTarget, which holds it as Box2Drop.
		GameObject hanging = Body("HangingBox", 19, 10, 10, 6, 10, true);
		With<BoxDrop>(Box("DropTarget", null, 10, 5, 10), b => b.Box2Drop = hanging);
		GameObject hinge = Box("HingeBridge", null, 0, 0, 15);
		With<HingeBridge>(hinge, h => { h.BridgeSound1 = SoundObject("BridgeSound1"); h.BridgeSound2 = SoundObject("BridgeSound2"); });
		With<RampBridge>(Box("RampBridge", null, 5, 0, 15), r => { r.RampSound1 = SoundObject("RampSound1"); r.RampSound2 = SoundObject("RampSound2"); });

		// Pressure plates: one launching a platform with particles, one opening a door, one without particles.
		GameObject lift = Body("LiftPlatform", 9, 50, 15, 0, 15);
		// Sparks and trail start off, so nothing shows until the plate turns them on.
		GameObject particles = Obj("PlateParticles", null, 15, 0, 12);
		Obj("PlateSparks", particles).AddComponent<ParticleEmitter>().emit = false;
		Obj("PlateTrail", particles).AddComponent<TrailRenderer>().enabled = false;
		GameObject plate = Box("PressurePlate", null, 15, 0, 12);
		Sound(plate, "PlateClunk", 1);
		// Animated returns the Animation, so switchDirector and buttonObject get the Animation
		// components of child objects, each with its one clip.
		With<PressureTriggerFreeze>(plate, p => { p.EffectedObject = lift; p.switchDirector = Animated(Obj("PlateDirector", plate), "direct", 1); p.buttonObject = Animated(Obj("PlateButton", plate), "press", 0.5f); p.ParticleEffectObject = particles; });
		GameObject door = Body("Door", 0, 50, 20, 1, 20, true);
		Animated(door, "open", 2);
		door.AddComponent<PressureDoor>();
		GameObject doorPlate = Box("DoorPlate", null, 20, 0, 17);
		Sound(doorPlate, "PlateClunk", 1);
		// Only the door plate sets beckOverride; its particle object is an empty child.
		With<PressureTriggerFreeze>(doorPlate, p => { p.EffectedObject = door; p.beckOverride = true; p.switchDirector = Animated(Obj("DoorDirector", doorPlate), "direct", 1);
			p.buttonObject = Animated(Obj("DoorButton", doorPlate), "press", 0.5f); p.ParticleEffectObject = Obj("DoorParticles", doorPlate); });
		GameObject lift2 = Body("LiftPlatform2", 9, 50, 25, 0, 15);
		// The second plate type gets no particle object, and its director and button are not
		// children of the plate.
		With<PressureTriggerFreeze2>(Box("PressurePlate2", null, 25, 0, 12), p => { p.EffectedObject = lift2; p.switchDirector = Animated(Obj("Plate2Director"), "direct", 1); p.buttonObject = Animated(Obj("Plate2Button"), "press", 0.5f); });
		// With is given an empty setter only to add the component and hand it back; ReportTo then
		// sets the private target, the rail to the hinge bridge and the sensor to the platform.
		ReportTo(With<ReportCollision>(Box("BridgeRail", null, 0, 1, 15), r => { }), hinge);
		ReportTo(With<ReportTriggers>(Box("PlatformSensor", mover), r => { }), platform);

		// Weather and ambience.
		GameObject lightning = Obj("Lightning", null, 0, 50, 0);
		// Lightning starts disabled; Thunder is handed this same Light through lightning.light.
		lightning.AddComponent<Light>().enabled = false;
		GameObject thunder = Obj("Thunder");
		With<Thunder>(thunder, t => { t.lightningLight = lightning.light; t.skyMaterial = new Material { name = "Sky" }; t.originalColor = new Color(0.5f, 0.5f, 0.6f);
			t.lightningAudio = new[] { Sound(Obj("ThunderClap1"), "Thunder1", 3), Sound(Obj("ThunderClap2"), "Thunder2", 3) };
			t.interval = new Vector2(5, 10); t.intensity = new Vector2(1, 2); t.speed = new Vector2(0.1f, 0.3f); t.doubleRange = new Vector2(0.2f, 0.5f); });
		GameObject rain = Obj("Rain", camera);
		GameObject shelter = Box("Shelter", null, -10, 4, -10);
		shelter.transform.localScale = new Vector3(6, 1, 6);
		With<RainMover>(rain, r => { r.target = Obj("RainCone", rain, 0, 5, 0).transform; r.rainConeMaterial = new Material { name = "RainCone" };
			// Rain counts only the shelter as cover; its 6 by 1 by 6 scale gives the stub collider
			// a box of that size.
			r.rainWallMaterial = new Material { name = "RainWall" }; r.rainDropMaterial = new Material { name = "RainDrop" }; r.coverColliders = new[] { shelter.collider };
			// The wall material is colour-set after assignment, through the same reference that
			// RainMover holds, to fully transparent white.
			r.rainWallMaterial.SetColor("_Color", new Color(1, 1, 1, 0)); });
		// RainVolume is scaled to 10 by 1 by 10 at 10 above the ground.
		GameObject drops = Card("RainVolume", null, 30, 10, 30);
		drops.transform.localScale = new Vector3(10, 1, 10);
		drops.AddComponent<ParticleEmitter>();
		drops.AddComponent<RainDrops>();
		GameObject torch = Obj("Torch", null, 2, 2, 2);
		torch.AddComponent<Light>().intensity = 2;
		torch.AddComponent<LightFlicker>();
		GameObject spotlights = Obj("Spotlights");
		Obj("Spot", spotlights, 0, 5, 0).AddComponent<Light>().type = LightType.Spot;
		spotlights.AddComponent<LightDirection>();
		// The ambient score is one sound object with a length of 120.
		With<AmbientNoise1>(Obj("Ambience"), a => a.AmbientScore1 = SoundObject("AmbientScore", 120));
		Obj("Watcher", null, 0, 3, 5).AddComponent<LookAtPlayer>();
	}

	// A report script's target is a private serialized field, set as the inspector would.
	static void ReportTo(Component report, GameObject target)
	{
		// The field must be declared on the script's own type: GetField with these flags returns
		// no private fields of base classes.
		report.GetType().GetField("target", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(report, target);
	}
}
