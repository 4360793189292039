/*
 * Drives the menu scenes end to end through Play: each test restarts the host with a fresh prefs
 * file (or one it kept or wrote), advances frames, clicks named objects and then asserts scene
 * names, fade alpha, music volume and stored settings. Most timings are frame counts, so the
 * asserted ranges depend on how many frames have run since a scene load.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void Intro_FadesInHoldsAndFadesOutWhileTheMusicRises_ThenLoadsTheMenuWithTheSavedSettings() {
		// The saved master of 0.5 is the music's fade target, so after 30 frames the volume sits
		// about halfway, between 0.2 and 0.3, while the fade alpha is near 0.5.
		Play.StartSaved(0.5f);
		Play.Run(30);
		GameObject music = GameObject.Find("Music");
		Assert.InRange(Play.Fade, 0.4f, 0.6f);
		Assert.InRange(Play.Volume("Music"), 0.2f, 0.3f);
		Play.Run(60);
		Assert.Equal("Intro", Engine.SceneName);
		Assert.Equal(0f, Play.Fade);
		Assert.Equal(0.5f, Play.Volume("Music"), 3);
		Play.Run(60);
		Assert.InRange(Play.Fade, 0.3f, 0.7f);
		Play.Run(40);
		Assert.Equal("MainMenu", Engine.SceneName);
		// Assert.Same checks that the Music object carried over the load into MainMenu rather than
		// being replaced.
		Assert.Same(music, GameObject.Find("Music"));
		Assert.Equal(0.5f, Play.Get<SettingsStorage>("SettingsStorage").GetVolPerc());
	}

	[Fact]
	public void MainMenu_ButtonsSwitchMenus_AndPlayLoadsTheGame() {
		Play.To("MainMenu");
		Assert.Equal("Main", Play.Get<MenuManger>("MenuManager").GetCurrentMenu().MenuName);
		Assert.Null(GameObject.Find("Back"));
		Play.Click("Settings");
		// The object changes are checked only after one frame has run following the click.
		Play.Run(1);
		Assert.Null(GameObject.Find("Play"));
		Assert.NotNull(GameObject.Find("Back"));
		Play.Click("Back");
		Assert.Equal("Main", Play.Get<MenuManger>("MenuManager").GetCurrentMenu().MenuName);
		Play.Click("Play");
		Play.Run(30);
		Assert.Equal("MainMenu", Engine.SceneName);
		// The volume comes from the fade-up started at the menu's load; 31 frames in it is about
		// half the default master of 1.
		Assert.InRange(Play.Volume("Music"), 0.45f, 0.55f);
		Play.Run(31);
		Assert.Equal("Game", Engine.SceneName);
		Assert.Equal(0f, Play.Volume("Music"));
	}

	[Fact]
	public void Buttons_GrowOnHover_ShrinkWhilePressed_AndEaseBack() {
		Play.To("MainMenu");
		Transform play = GameObject.Find("Play").transform;
		Host.Command("hover Play");
		Play.Run(10);
		// Ten frames of hover are enough for the scale to settle at 1.1.
		Assert.Equal(1.1f, play.localScale.x, 3);
		Engine.Send(play.gameObject, "OnMouseDown");
		// The press shrinks the button at once; with no release over it, the scene stays MainMenu.
		Assert.Equal(0.9f, play.localScale.x, 3);
		Host.Command("hover Settings");
		Play.Run(30);
		Assert.Equal(1f, play.localScale.x, 3);
		Assert.Equal("MainMenu", Engine.SceneName);
	}

	[Fact]
	public void MainMenu_TheLinkOpensItsAddress_CreditsLoadsTheCredits_QuitQuits() {
		Play.To("MainMenu");
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		Play.Click("Website");
		// The output is restored before asserting, so a failed assert doesn't leave Console.Out
		// pointing at the buffer.
		Console.SetOut(console);
		Assert.Contains("OpenURL https://example.com/", output.ToString());
		Play.Click("Credits");
		Play.Run(61);
		Assert.Equal("Credits", Engine.SceneName);
		Assert.Equal(0f, Play.Volume("Music"));

		Play.To("MainMenu");
		Assert.NotNull(GameObject.Find("Quit"));
		Play.Click("Quit");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void PlatformRemover_HidesAnItemClearedForThisPlatform_EvenAfterItsMenuReturns() {
		Play.Start();
		Play.Run(1);
		Application.LoadLevel("MainMenu");
		// Standalone is cleared after the load but before the next frames run, so the remover acts
		// on the value set here.
		Play.Get<PlatformRemover>("Quit").Standalone = false;
		Play.Run(2);
		Assert.Null(GameObject.Find("Quit"));
		Play.Click("Settings");
		Play.Run(1);
		Play.Click("Back");
		Play.Run(1);
		Assert.Null(GameObject.Find("Quit"));
	}

	[Fact]
	public void Settings_ResolutionFullScreenAndVolume_AreSavedAndReadBackAtTheNextStart() {
		Play.To("MainMenu");
		// The 61 frames let the menu's music fade finish, because a master change is refused while
		// a fade runs.
		Play.Run(61);
		Play.Click("Settings");
		Assert.Equal("1920 x 1080", Play.Text("Resolution"));
		Play.Click("NextRes");
		Play.Click("NextRes");
		// Two NextRes steps from 1920 x 1080 reach 1600 x 900, and one PrevRes from there shows
		// 1280 x 720. NextRes then returns to 1600 x 900 before the save.
		Assert.Equal("1600 x 900", Play.Text("Resolution"));
		Assert.Equal(1600, Screen.width);
		Play.Click("PrevRes");
		Assert.Equal("1280 x 720", Play.Text("Resolution"));
		Play.Click("NextRes");
		Play.Click("FullScreen");
		Assert.True(Screen.fullScreen);
		Assert.True(GameObject.Find("Check").renderer.enabled);
		Play.Click("Bar4");
		Assert.Equal("40%", Play.Text("VolumePercent"));
		Assert.Equal(0.4f, Play.Get<AudioManager>("AudioManager").MasterPerc(), 3);
		Assert.Equal(0.4f, Play.Volume("Music"), 3);
		Assert.Equal("BarOn", GameObject.Find("Bar4").renderer.material.name);
		Assert.Equal("BarOff", GameObject.Find("Bar5").renderer.material.name);
		Play.Click("Save");

		// keepPrefs true restarts the host on the same prefs file, so the intro reads back what
		// Save wrote.
		Play.To("MainMenu", true);
		Assert.Equal(1600, Screen.width);
		Assert.Equal(900, Screen.height);
		Play.Click("Settings");
		Assert.Equal("1600 x 900", Play.Text("Resolution"));
		Assert.True(GameObject.Find("Check").renderer.enabled);
		Assert.True(Screen.fullScreen);
		Assert.Equal("40%", Play.Text("VolumePercent"));

		// The panel shows the master it was left at when it opens again.
		Play.Run(61);
		// Bar5 sets the master to the 60% that the reopened panel must show.
		Play.Click("Bar5");
		Play.Click("Back");
		Play.Click("Settings");
		Assert.Equal("60%", Play.Text("VolumePercent"));
		Assert.Equal(0.6f, Play.Get<AudioManager>("AudioManager").MasterPerc(), 3);
	}

	[Fact]
	public void AudioManager_FadesUpToTheMaster_AndCollapsesDuplicatesIntoTheOldest() {
		Play.Start();
		Play.Run(1);
		GameObject music = GameObject.Find("Music");
		Assert.InRange(music.GetComponent<AudioSource>().pitch, 0.95f, 1.05f);
		Application.LoadLevel("MainMenu");
		// A new object of its own name is no duplicate: it stays.
		GameObject birds = new GameObject("Birds");
		birds.tag = "AudioObj";
		birds.AddComponent<AudioSource>();
		birds.AddComponent<AudioObject>();
		Play.Run(1);
		// After one frame the MainMenu scene's own Music is gone and only the oldest Music and the
		// new Birds keep the tag.
		Assert.Equal(new GameObject[] { music, birds }, GameObject.FindGameObjectsWithTag("AudioObj"));
		Assert.InRange(Play.Volume("Music"), 0f, 0.05f);
		Play.Run(30);
		Assert.InRange(Play.Volume("Music"), 0.45f, 0.55f);
		Play.Run(40);
		// With no saved master the fade target is 1: about 0.5 after 31 frames and full after 71.
		Assert.Equal(1f, Play.Volume("Music"));
	}

	[Fact]
	public void AFadeUpStopsAtASavedMasterBelowFull_SoTheVolumeBarsWorkAfterIt() {
		Play.StartSaved(0.4f);
		Play.Run(1);
		Application.LoadLevel("MainMenu");
		Play.Run(90);
		Assert.Equal(0.4f, Play.Volume("Music"), 3);
		Play.Click("Settings");
		Play.Click("Bar9");
		Assert.Equal(1f, Play.Volume("Music"), 3);
	}

	[Fact]
	public void TheMasterVolumeIsRefusedWhileAFadeRuns_AndTakenAfterIt() {
		Play.To("MainMenu");
		Play.Click("Settings");
		Play.Click("Bar2");
		// Bar2 during the fade-up leaves the master at 1; the same click after 60 frames takes
		// effect.
		Assert.Equal(1f, Play.Get<AudioManager>("AudioManager").MasterPerc());
		Play.Run(60);
		Play.Click("Bar2");
		Assert.Equal(0.2f, Play.Get<AudioManager>("AudioManager").MasterPerc(), 3);
		Assert.Equal(0.2f, Play.Volume("Music"), 3);
	}

	[Fact]
	public void Credits_MusicFadesIn_TheTimedEventsFadeItDownAndReturnToTheMenu() {
		Play.To("Credits");
		Play.Run(59);
		Assert.InRange(Play.Volume("CreditsMusic"), 0.45f, 0.55f);
		Play.Run(60);
		Assert.Equal(1f, Play.Volume("CreditsMusic"), 3);
		// Counting the frame Play.To runs after the load, the total is 8*60+30 = 510 frames,
		// partway through both the music fade-down and the screen fade-out.
		Play.Run(8 * 60 - 120 + 30);
		Assert.InRange(Play.Volume("CreditsMusic"), 0.7f, 0.8f);
		Assert.InRange(Play.Fade, 0.45f, 0.55f);
		Play.Run(80);
		Assert.Equal("Credits", Engine.SceneName);
		Assert.Equal(1f, Play.Fade);
		Play.Run(20);
		Assert.Equal("MainMenu", Engine.SceneName);
	}

	[Fact]
	public void Credits_AnyKeySkipsToTheMenu_WhichTheLineShowsAfterItsFirstFrame_SendingOnlyWhatHadNotFired() {
		Play.To("Credits");
		// Return is pressed with one frame left to run; the error log receives the event messages.
		Play.Run(9 * 60);
		StringWriter log = new StringWriter();
		Console.SetError(log);
		string line = Play.Run(1, "Return");
		Assert.Contains("Fireing Event: 'Change'", log.ToString());
		Assert.DoesNotContain("'Fade", log.ToString());
		Assert.Equal("MainMenu", Engine.SceneName);
		Assert.Contains("menu Main", line);
		Assert.DoesNotContain("\"Back\"", line);
	}
}
