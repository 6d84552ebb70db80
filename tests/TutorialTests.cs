// Tests of the tutorial, story, story typing, steering, cameras and effects; then the rules they rest on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	/// <summary>
	/// Probe samples Controlshorizontal.SteeringEular in LateUpdate, so it records one value per
	/// frame after that frame's updates, not just the final value.
	/// </summary>
	class Probe : MonoBehaviour
	{
		public List<float> seen = new List<float>();
		void LateUpdate() { seen.Add(Controlshorizontal.SteeringEular); }
	}

	/// <summary>
	/// GameObject.Find skips inactive objects, so On is true only while an active object with that
	/// name exists.
	/// </summary>
	static bool On(string name) { return GameObject.Find(name) != null; }

	/// <summary>
	/// Both selection statics are set to 1 before loading, so prisonLevels starts on the first
	/// level and mission.
	/// </summary>
	static void Level()
	{
		LevelSelection.LevelSelect = MissionSelection.MissionSelect = 1;
		Load("prisonLevels");
	}

	[Fact]
	public void Tutorial()
	{
		Load("Tutorial");
		Do("tap 640 360");
		Assert.False(Obj("TabHand").activeSelf);
		Assert.Equal(90f, Obj("Player").transform.eulerAngles.y, 1);
		// The transformation plus four seconds swaps the player for basicRobot and shows Step0;
		// two more seconds advance to Step1.
		Do("GameManager Transformation", "wait 4");
		Assert.True(On("basicRobot") && !On("Player") && On("Step0"));
		Do("wait 2");
		Assert.True(On("Step1") && !On("Step0"));
	}

	[Fact]
	public void TutorialStoresFirstPlayAtTheLastStepAndFreezesOneStepLater()
	{
		Load("Tutorial");
		// Each transformation plus six seconds moves one step. The first leaves FirstPlay unset,
		// the second reaches Step2 and stores 1, and the third sets timeScale to 0 with the robot
		// showing.
		Do("GameManager Transformation", "wait 6");
		Assert.False(PlayerPrefs.HasKey("FirstPlay"));
		Do("GameManager Transformation", "wait 6");
		Assert.True(On("Step2") && !On("Step1") && On("Player"));
		Assert.Equal(1, PlayerPrefs.GetInt("FirstPlay"));
		Do("GameManager Transformation", "wait 6");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(On("Step2") && On("basicRobot"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Story()
	{
		Level();
		Do("wait 1");
		Assert.True(On("StoryImage1") && On("StoryText1") && !On("StoryImage2"));
		// The first narration clip starts together with the first image and text.
		Assert.Equal("Narration1", Get<AudioSource>("MissionStory").lastPlayed.name);
		Do("MissionStory SkipBtn");
		Assert.True(MissionStory.GameStarted && !On("MissionStory") && On("MainCamera"));
	}

	[Fact]
	public void NarrationPlaysInOrderAcrossImagesThenStartsTheGame()
	{
		Level();
		AudioSource audio = Get<AudioSource>("MissionStory");
		// Timeline: at 2.5 s StoryText2 shows over image 1; at 4 s image 2 shows with StoryText3;
		// by 6.5 s all three clips have played in order and the game has started.
		Do("wait 2.5");
		Assert.True(On("StoryText2") && !On("StoryText1") && On("StoryImage1"));
		Do("wait 1.5");
		Assert.True(On("StoryImage2") && On("StoryText3") && !On("StoryImage1"));
		Assert.False(MissionStory.GameStarted);
		Do("wait 2.5");
		Assert.Equal(new[] { "Narration1", "Narration2", "Narration3" }, audio.Played.Select(c => c.name));
		Assert.True(MissionStory.GameStarted && !On("MissionStory"));
		// GameStarted is static and still true from the first run, so it is cleared to prove that
		// the reloaded story sets it again.
		MissionStory.GameStarted = false;
		Host.LoadScene("prisonLevels");
		MissionStory single = Get<MissionStory>("MissionStory");
		// With a single image, the story must still end within four seconds and log no errors.
		single.Images = new[] { single.Images[0] };
		Do("wait 4");
		Assert.Empty(Host.Errors);
		Assert.True(MissionStory.GameStarted && !On("MissionStory"));
	}

	[Fact]
	public void StoryTyping()
	{
		Load("Level6");
		TextTyping typing = Get<TextTyping>("TextTyping");
		Do("wait 1");
		string typed = Text("StoryBoard");
		// After one second, 5 to 10 characters are shown, each one a prefix of StoryText with one
		// typing sound per character.
		Assert.InRange(typed.Length, 5, 10);
		Assert.StartsWith(typed, typing.StoryText);
		Assert.Equal(typed.Length, Get<AudioSource>("TextTyping").Played.Count);
		// By twenty seconds the whole text is shown and TextTyping is deactivated.
		Do("wait 20");
		Assert.StartsWith("Cop: Your brother", typing.StoryText);
		Assert.Equal(typing.StoryText, Text("StoryBoard"));
		Assert.False(On("TextTyping"));
	}

	[Fact]
	public void Steering()
	{
		Level();
		Do("Controlshorizontal OnBtnRightPress");
		Assert.True(Controlshorizontal.SteeringEular > 0f);
		Do("Controlshorizontal OnBtnRightRelease", "Controlsvertical OnBtnLeftPress");
		Assert.Equal(0f, Controlshorizontal.SteeringEular);
		Assert.True(Controlsvertical.SteeringEular < 0f);
		Probe probe = Obj("Controlshorizontal").AddComponent<Probe>();
		// A tap on the left half, then one on the right, gives samples -0.1, 0, 0.1, 0: one frame
		// at ±0.1 per press, then 0 on release.
		Do("tap 100 360", "tap 1200 360");
		Assert.Equal(new[] { -0.1f, 0f, 0.1f, 0f }, probe.seen);
	}

	[Fact]
	public void SteeringRampsATenthAFramePastOneAndResetsOnRelease()
	{
		Level();
		Host.KeyDown(KeyCode.RightArrow);
		Host.Frame();
		Host.Frame();
		// The value reads 0.1 after two frames of holding the key.
		Assert.Equal(0.1f, Controlshorizontal.SteeringEular, 4);
		Do("wait 1");
		// After a one-second hold the value has passed 1 but stays under 1.1.
		Assert.InRange(Controlshorizontal.SteeringEular, 1f, 1.1f);
		Host.KeyUp(KeyCode.RightArrow);
		Host.Frame();
		Assert.Equal(0f, Controlshorizontal.SteeringEular);
		Do("Controlshorizontal OnBtnLeftPress", "wait 1");
		Assert.InRange(Controlshorizontal.SteeringEular, -1.1f, -1f);
	}

	[Fact]
	public void Cameras()
	{
		// SelectCount is set before loading, so the scene starts with that selection.
		PlayerSelection.SelectCount = 5;
		Level();
		Do("move Player 10 0 10", "wait 3");
		Vector3 player = Obj("Player").transform.position, follow = Obj("CameraFollow").transform.position;
		// The follow camera sits 6.4 units from the player on the ground plane and 1.4 above it,
		// while the minimap camera stays at height 30 directly over the player.
		Assert.Equal(6.4f, Vector2.Distance(new Vector2(player.x, player.z), new Vector2(follow.x, follow.z)), 2);
		Assert.Equal(player.y + 1.4f, follow.y, 1);
		Assert.Equal(new Vector3(player.x, 30f, player.z), Obj("MiniMapCamera").transform.position);
		Assert.Same(Obj("Player").transform, Get<MiniMapCameraFollow>("MiniMapCamera").target);
		// After jump_and_destroy the main camera's local position leaves zero, then returns to
		// zero two seconds later.
		Do("GameManager Transformation", "wait 4", "basicRobot jump_and_destroy", "wait 3");
		Assert.NotEqual(Vector3.zero, Obj("MainCamera").transform.localPosition);
		Do("wait 2");
		Assert.Equal(Vector3.zero, Obj("MainCamera").transform.localPosition);
	}

	[Fact]
	public void Effects()
	{
		Level();
		Transform beacon = Obj("Beacon").transform, flash = Obj("MuzzleFlash(Clone)").transform;
		float turned = beacon.eulerAngles.y, spun = flash.eulerAngles.z, intensity = flash.GetComponent<Light>().intensity;
		Do("wait 0.5");
		// Over 0.5 s the beacon turns 45 degrees, the flash spins 180 degrees and its light loses
		// 1 intensity.
		Assert.Equal(turned + 45f, beacon.eulerAngles.y, 2);
		Assert.Equal(spun + 180f, flash.eulerAngles.z, 2);
		Assert.Equal(intensity - 1f, flash.GetComponent<Light>().intensity, 2);
		Assert.True(!On("Smoke1") && On("Smoke2") && On("light"));
		Do("wait 1");
		// The flash is gone at 1.5 s and a single copy exists again at 2.5 s. Smoke1 and Smoke2
		// take turns being active.
		Assert.DoesNotContain(Host.Live, g => g.name == "MuzzleFlash(Clone)");
		Do("wait 1");
		Assert.Single(Host.Live, g => g.name == "MuzzleFlash(Clone)");
		Do("wait 1");
		Assert.True(On("Smoke1") && !On("Smoke2") && On("light"));
		Do("move HandTarget 1 2 3");
		Assert.Equal(new Vector3(1, 2, 3), Obj("LeftHand").transform.position);
		ParticleSystem particles = Get<ParticleSystem>("TransformParticles");
		float before = particles.time;
		Do("GameManager Transformation", "wait 1");
		Assert.Equal(0f, Time.timeScale);
		// With timeScale at 0, the particle time still advances more than 0.9 during a one-second
		// wait.
		Assert.True(particles.time > before + 0.9f);
		Assert.Contains("EventsPanel:Opened", Said("ObjectState ChangeStatus true"));
		Assert.True(On("EventsPanel"));
	}
}
