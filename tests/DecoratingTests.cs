/*
 * Drives the decorating scene (Scene4) through simulated clicks, taps and game time, and checks
 * the candy, dialogues, lick and eat modes, screenshots, sharing and level changes it produces.
 * Each test first calls start, which seeds GameManager with a candy choice and runs one frame so
 * the scene's start-up has happened; pick then opens a dialogue and presses one of its items.
 */
using System.IO;
using BigGustave;
using Soomla.Profile;
using UnityEngine;
using Xunit;

public class DecoratingTests : GameTest {
	/// <summary>
	/// The scene under test, built afresh by each call to start.
	/// </summary>
	Scene4 scene;

	/// <summary>
	/// Flavour 2, shape 3 and candy "lolly" are the choice every assertion below is written
	/// against, e.g. the sprite "lolly (2)" expected on "candy (3)".
	/// </summary>
	void start () {
		GameManager.Instance.selectedFlavour = 2;
		GameManager.Instance.candyShapeSelected = 3;
		GameManager.Instance.CandySelected = "lolly";
		scene = Scenes.decorating();
		PlayerLoop.RunFrame();
	}

	/// <summary>
	/// The half-second run lets the dialogue finish sliding in before its item is pressed.
	/// </summary>
	void pick (int dialogue, int item) {
		Player.click(() => scene.btnSelectionnnnn(dialogue));
		PlayerLoop.Run(0.5f);
		Player.click(() => scene.onItemsPresss(item));
	}

	[Fact]
	public void startShowsTheChosenCandyAndPreparesTheScene () {
		// A leftover dump file is planted so that the empty-folder assertion after start shows
		// that starting the scene clears "frame dumps".
		Directory.CreateDirectory("frame dumps");
		File.WriteAllText("frame dumps/000000.png", "");
		start();
		Assert.True(renderer("candy (3)").enabled);
		Assert.Equal("lolly (2)", sprite("candy (3)"));
		Assert.False(renderer("next").enabled || find("next").GetComponent<tk2dButton>().enabled);
		Assert.Equal(8, GameManager.Instance.Arrcount);
		Assert.Empty(Directory.GetFiles("frame dumps"));
		Assert.Equal(1, AppLovin.interstitialsShown);
		// Logging in to Facebook after start is expected to raise exactly one toast by the next
		// frame.
		SoomlaProfile.Login(Provider.FACEBOOK);
		PlayerLoop.RunFrame();
		Assert.Single(AndroidDialogAndToastBinding.instance.toasts);
	}

	[Fact]
	public void eachDialogueSlidesInAndItsPickDressesTheCandy () {
		start();
		// Each row pairs an object name with the sprite it should show after item 3 is picked in
		// dialogue row + 1.
		string[,] picks = { { "Bowtie", "3_03 1" }, { "Stick", "stick3" }, { "Expression", "3_033" }, { "Toppings", "topping (3)" }, { "ScreenBear", "bear (3)" } };
		for (int i = 1; i <= 5; i++) {
			Player.click(() => scene.btnSelectionnnnn(i));
			PlayerLoop.Run(0.5f);
			// The opened dialogue rests at y -1.29 while the one after it stays up at 9.49; i % 5
			// wraps, so for i = 5 the check falls on dialogue 1.
			Assert.Equal(-1.29f, scene.dialgues[i - 1].transform.localPosition.y, 2);
			Assert.Equal(9.49f, scene.dialgues[i % 5].transform.localPosition.y, 2);
			// Both arrows stay off while a dialogue is open and come back after the pick.
			Assert.False(find("next").GetComponent<tk2dButton>().enabled || find("prev").GetComponent<tk2dButton>().enabled);
			Player.click(() => scene.onItemsPresss(3));
			PlayerLoop.Run(0.2f);
			Assert.Equal(picks[i - 1, 1], sprite(picks[i - 1, 0]));
			Assert.True(find("next").GetComponent<tk2dButton>().enabled && find("prev").GetComponent<tk2dButton>().enabled);
			Assert.True(find("SPARKLE (2)").GetComponent<AudioSource>().isPlaying);
			Assert.All(scene.dialgues, d => Assert.Equal(9.49f, d.transform.localPosition.y, 2));
		}
		Assert.Equal(1, alpha("ScreenBear"));
		// The cross closes the dialogue opened here and leaves every dialogue inactive.
		Player.click(() => scene.btnSelectionnnnn(4));
		Player.click(scene.crossBtn);
		Assert.All(scene.dialgues, d => Assert.False(d.activeSelf));
	}

	[Fact]
	public void aTapOnTheCandyPlacesTheToppingThere () {
		start();
		// Dialogue 4 holds the toppings; its item 2 arms the Pointer hint for the next tap.
		pick(4, 2);
		Assert.True(renderer("Pointer").enabled);
		Player.tap(new Vector3(1, 2, 0));
		GameObject item = find("item1");
		Assert.Equal("topping (2)", item.GetComponent<tk2dSprite>().spriteName);
		Assert.Equal(14, item.GetComponent<tk2dSprite>().SortingOrder);
		Assert.Equal("custom", item.tag);
		// The tap's x and y carry over, while z becomes 140.
		near(new Vector3(1, 2, 140), item.transform.position);
		Assert.False(renderer("Pointer").enabled);
	}

	[Fact]
	public void aTapPlacesNoToppingWhileAnotherCategoryIsPicked () {
		start();
		// Dialogue 2 is not the topping list, so a tap on the candy must add nothing tagged
		// "custom".
		pick(2, 2);
		Player.tap(new Vector3(1, 2, 0));
		Assert.Empty(GameObject.FindGameObjectsWithTag("custom"));
	}

	[Fact]
	public void theModeButtonsSwitchAndTheTongueLicksTheCandy () {
		start();
		pick(4, 1);
		Player.tap(new Vector3(1, 2, 0));
		// Mode 2 enables only the "rect" collider and dims the eat button to 0.6; mode 3 swaps to
		// "rect2" and dims lick instead.
		Player.click(() => scene.lickBtn(2));
		Assert.True(find("rect").GetComponent<BoxCollider>().enabled);
		Assert.False(find("rect2").GetComponent<BoxCollider>().enabled || find("dummyRect").GetComponent<BoxCollider>().enabled);
		Assert.Equal(0.6f, alpha("eat"));
		Assert.Equal(1, alpha("lick"));
		Player.click(() => scene.lickBtn(3));
		PlayerLoop.Run(0.2f);
		Assert.False(find("rect").GetComponent<BoxCollider>().enabled);
		Assert.True(find("rect2").GetComponent<BoxCollider>().enabled);
		Assert.Equal(0.6f, alpha("lick"));
		Assert.True(find("Tongue").transform.eulerAngles.z < 0);
		Assert.True(find("lickingParticle").GetComponent<ParticleSystem>().isPlaying && renderer("lickingParticle").enabled);
		// After the one-second lick the particles stop and each decorated layer has lost some
		// alpha, more on the candy and the placed topping (0.92) than on the expression (0.99).
		PlayerLoop.Run(1);
		Assert.False(find("lickingParticle").GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(0.99f, alpha("Expression"), 3);
		Assert.Equal(0.98f, alpha("Toppings"), 3);
		Assert.Equal(0.92f, alpha("candySelected1 (5)"), 3);
		Assert.Equal(0.92f, alpha("item1"), 3);
	}

	[Fact]
	public void aLickRunsToItsEndBeforeTheNextStarts () {
		start();
		Player.click(() => scene.lickBtn(3));
		// A lick must end before the next begins: Expression still shows a single step, 0.99, at
		// 1.9 s, and is down to 0.91 by 3.4 s.
		PlayerLoop.Run(1.9f);
		Assert.Equal(0.99f, alpha("Expression"), 3);
		PlayerLoop.Run(1.5f);
		Assert.Equal(0.91f, alpha("Expression"), 3);
	}

	[Fact]
	public void eatingDropsABiteWhereTheCandyIsTapped () {
		start();
		Player.click(() => scene.lickBtn(2));
		// Next removes the button group, so none of "btns", "next" or "prev" can be found.
		Player.click(scene.nextBtn);
		Assert.Null(find("btns") ?? find("next") ?? find("prev"));
		Assert.True(find("rect").GetComponent<BoxCollider>().enabled);
		Assert.False(find("dummyRect").GetComponent<BoxCollider>().enabled);
		Player.click(scene.eatBtn);
		Assert.False(renderer("eat").enabled);
		Player.tap(new Vector3(1, 0, 0));
		// The bite mask is placed at the tapped x.
		Assert.Equal(1, find("mask(Clone)").transform.position.x, 3);
		Assert.True(find("eatSOund").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void aTapBitesOnlyWhileEatingInLickMode () {
		start();
		Player.click(() => scene.lickBtn(2));
		Player.click(scene.eatBtn);
		Player.tap(new Vector3(1, 0, 0));
		// Eating mode without next bites nothing; after a reset, next without lick mode 2 and eat
		// bites nothing either.
		Assert.Null(find("mask(Clone)"));
		PlayerLoop.Reset();
		start();
		Player.click(scene.nextBtn);
		Player.tap(new Vector3(1, 0, 0));
		Assert.Null(find("mask(Clone)"));
	}

	[Fact]
	public void eachScreenshotIsSavedAndTheIndicatorStopsWhenItIsOnDisk () {
		start();
		// The current directory is the test's own folder, so the numbered files are found there;
		// the count goes on from 1 to 2.
		scene.screenshot();
		Assert.True(Handheld.activityIndicatorRunning);
		PlayerLoop.Run(0.1f);
		Assert.True(File.Exists("ScreenShot1.png"));
		Assert.False(Handheld.activityIndicatorRunning);
		scene.screenshot();
		PlayerLoop.Run(0.1f);
		Assert.True(File.Exists("ScreenShot2.png"));
	}

	[Fact]
	public void capimageDumpsNumberedFramesAndSavesTheScreen () {
		start();
		scene.capimage();
		// While capturing, the four result buttons are hidden and the indicator runs until the
		// following frame.
		Assert.False(scene.fbbtn.activeSelf || scene.screenshotBtn.activeSelf || scene.finalSceneEatBtn.activeSelf || scene.replaybtn.activeSelf);
		Assert.True(Handheld.activityIndicatorRunning);
		PlayerLoop.RunFrame();
		Assert.True(scene.fbbtn.activeSelf && scene.screenshotBtn.activeSelf && scene.finalSceneEatBtn.activeSelf && scene.replaybtn.activeSelf);
		Assert.False(Handheld.activityIndicatorRunning);
		Player.click(scene.capimage);
		Assert.True(File.Exists("frame dumps/000000.png") && File.Exists("frame dumps/000001.png"));
		// The saved screen is decoded with BigGustave to check it is 1024 by 768, the size Screen
		// reports.
		Png png = Png.Open(File.ReadAllBytes(Application.dataPath + "/screen2.png"));
		Assert.Equal(new[] { Screen.width, Screen.height }, new[] { png.Width, png.Height });
		Assert.Empty(Application.openedURLs);
		// The persistent data folder is opened only after two seconds of game time.
		PlayerLoop.Run(2);
		Assert.Contains(Application.persistentDataPath, Application.openedURLs);
	}

	[Fact]
	public void theFacebookShareLogsInOnceThenHidesTheButtonsDuringTheUpload () {
		start();
		// The first share logs in; its upload follows on the next frame.
		scene.facebookshare();
		Assert.True(SoomlaProfile.IsLoggedIn(Provider.FACEBOOK));
		PlayerLoop.RunFrame();
		Assert.Single(SoomlaProfile.uploads);
		scene.facebookshare();
		Assert.False(scene.fbbtn.activeSelf || scene.screenshotBtn.activeSelf || scene.finalSceneEatBtn.activeSelf || scene.replaybtn.activeSelf);
		PlayerLoop.RunFrame();
		Assert.Equal(2, SoomlaProfile.uploads.Count);
		Assert.True(scene.fbbtn.activeSelf && scene.screenshotBtn.activeSelf && scene.finalSceneEatBtn.activeSelf && scene.replaybtn.activeSelf);
		// Each upload brings one toast.
		Assert.Equal(new[] { "Your Post has been Shared on FACEBOOK", "Your Post has been Shared on FACEBOOK" }, AndroidDialogAndToastBinding.instance.toasts);
	}

	[Fact]
	public void backLoadsLevelFiveAndReplayLevelOne () {
		start();
		Player.click(scene.backBtn);
		// Back goes to level 5 with Arrcount cleared; replay goes to level 1 with Arrcount at 8.
		Assert.Equal(5, Application.loadedLevel);
		Assert.Equal(0, GameManager.Instance.Arrcount);
		start();
		// Zeroed so that the 8 checked below can only come from replay.
		GameManager.Instance.Arrcount = 0;
		Player.click(scene.replayBtnPressed);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(8, GameManager.Instance.Arrcount);
	}
}
