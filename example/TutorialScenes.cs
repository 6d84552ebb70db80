// Scene 7 of the start, the tutorial; scene 8, the story board Level6; and the level's cutscene, steering, cameras and effects.
using System.Linq;
using UnityEngine;
using SciFiArsenal;
using static Build;

public static class TutorialScenes
{
	public static void Tutorial()
	{
		Obj("MainCamera", null, true, "MainCamera").At(0, 1, -6).With<Camera>();
		GameObject enemy = Obj("Enemy", null, true, "Enemy").At(0, 1, 4);
		enemy.Box<BoxCollider>();
		// The enemy's AI is disabled, so it stands as a plain box target.
		enemy.With<EnemyAI>(e => e.enabled = false);
		Obj("TabHand", enemy);
		// Uses this file's own Body overload: a tagged Player holding a player HealthManager, a
		// mesh object and an inactive ActionCam, with no physics or animator.
		GameObject player = Body("Player").At(-4, 1, 4);
		player.With<LookAtClick>(l => l.tutorialScene = true);
		GameObject manager = Obj("GameManager");
		manager.With<FightingSystem>();
		manager.With<JoystickEvent>();
		manager.With<RobotTransformation>(r =>
		{
			r.basicCharacter = player;
			// The robot starts inactive.
			r.basicRobot = Body("basicRobot", false);
			r.transCharacter = Obj("transCharacter", null, false);
			r.transformationBtn = Btn("transformationBtn").gameObject;
			r.prisonertransformationBtn = Btn("prisonertransformationBtn", null, false).gameObject;
		}).Fill();
		string[] hints = { "Tap the enemy, then transform", "Turn back into the prisoner", "Well done!" };
		// Hint labels sit at the scene root; only Step0 starts active.
		GameObject[] steps = hints.Select((h, i) => Label("Step" + i, null, h, i == 0).gameObject).ToArray();
		// Each state shows the next hint and hides the current one, so two states walk through
		// three hints.
		Obj("Tutorial").With<Tutorial>(t => t.objectsClass = new[]
		{
			new ObjectsState { activeObjects = new[] { steps[1] }, deActiveObjects = new[] { steps[0] } },
			new ObjectsState { activeObjects = new[] { steps[2] }, deActiveObjects = new[] { steps[1] } }
		});
	}

	static GameObject Body(string name, bool active = true)
	{
		GameObject body = Obj(name, null, active, "Player");
		body.With<HealthManager>(h => h.behaviour = HealthManager.BehaviourAction.player);
		Obj("BodyMesh", body);
		Obj("ActionCam", body, false);
		return body;
	}

	public static void Story()
	{
		// TextTyping gets only placeholders from Fill.
		Obj("TextTyping").With<TextTyping>().Fill();
	}

	public static GameObject Cutscene(GameObject mainCamera)
	{
		GameObject story = Obj("MissionStory");
		story.With<AudioSource>();
		// Two story images; the second starts hidden.
		GameObject[] images = { Obj("StoryImage1", story), Obj("StoryImage2", story, false) };
		// Makes an inactive label under the given image, named by its running number n across both
		// images.
		GameObject Line(int image, int n, string text) { return Label("StoryText" + n, images[image], text, false).gameObject; }
		story.With<MissionStory>(s =>
		{
			s.MainCamera = mainCamera;
			s.Images = images;
			// Clips pair with text lines: two clips and two lines for the first image, and one of
			// each for the second.
			s.audioClip1 = new[] { Clip("Narration1", 2f), Clip("Narration2", 1.5f) };
			s.text1 = new[] { Line(0, 1, "They locked me up for a crime I never did."), Line(0, 2, "But they never knew what I can turn into.") };
			s.audioClip2 = new[] { Clip("Narration3", 2f) };
			s.text2 = new[] { Line(1, 3, "Tonight I break out.") };
		});
		return story;
	}

	public static void Extras(GameObject player)
	{
		Obj("Controlshorizontal").With<Controlshorizontal>();
		Obj("Controlsvertical").With<Controlsvertical>();
		Obj("CameraFollow").With<CameraFollow>(c => c.target = player.transform);
		Obj("MiniMapCamera").With<MiniMapCameraFollow>(m =>
		{
			m.height = 30;
			// Eight entries, all the same player transform.
			m.player = Enumerable.Repeat(player.transform, 8).ToArray();
		});
		Obj("Beacon").With<ObjectRotation>(r => { r.y = true; r.speed = 90; });
		GameObject effect = Host.Prefab("MuzzleFlash");
		effect.With<Light>(l => l.intensity = 2);
		// The muzzle flash prefab gets a light, a fade with life 1 and a spin about z, then serves
		// as the loop's chosen effect.
		effect.With<SciFiLightFade>(f => f.life = 1);
		effect.With<SciFiRotation>(r => r.rotateVector = new Vector3(0, 0, 360));
		Obj("EffectLoop").With<SciFiLoopScript>(l => l.chosenEffect = effect);
		GameObject smoke = Obj("Smoke");
		// Two smoke children; the second starts off.
		smoke.With<Smoke_on_off>(s => s.smoke = new[] { Obj("Smoke1", smoke), Obj("Smoke2", smoke, false) });
		Obj("Lightsonoff").With<Lightsonoff>().Fill();
		GameObject particles = Obj("TransformParticles");
		particles.With<ParticleSystem>();
		particles.With<UnscaledParticles>();
		// The IK target sits at the same local offset as the level player's LeftHand part, with
		// full position and rotation weight.
		player.With<IKSystem>(k => { k.targetObject = Obj("HandTarget", player).At(-0.25f, 1.2f, 0.1f).transform; k.weightForPosition = k.weightForRotation = 1; });
		GameObject panel = Obj("EventsPanel", null, false);
		// Enabling the panel, which starts inactive, reports one design event through
		// ReportDesignevent.
		panel.With<InvokeEventsOnEnable>(e => e.eventsOnEnable.AddListener(() => e.ReportDesignevent("UINavigation:GamePlayScreen:EventsPanel:Opened")));
		// ObjectState gets the same events panel as its specific object.
		Obj("ObjectState").With<ObjectState>(o => o.specificGameobject = panel);
	}
}
