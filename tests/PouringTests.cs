/*
 * Plays the pouring scene (FlavourPouring) with simulated drags: ingredients dropped on the bowl
 * one at a time, then two jugs dragged to mix, checking sprites, sorting orders, the next button,
 * level changes and ads. start seeds the flavour and runs one frame; drop drags an item onto the
 * bowl over ten frames; mix waits 1.2 s and then drags a jug one unit right.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class PouringTests : GameTest {
	FlavourPouring game;

	void start (int flavour) {
		GameManager.Instance.selectedFlavour = flavour;
		game = Scenes.pouring();
		PlayerLoop.RunFrame();
	}

	void drop (int item) {
		GameObject obj = game.items[item];
		// The displacement is the bowl's position minus the item's, so the drag ends on the bowl.
		Player.drag(obj, find("bowl").transform.position - obj.transform.position, 10);
	}

	void mix (int jug, int frames) {
		PlayerLoop.Run(1.2f);
		Player.drag(game.items[jug], new Vector3(1, 0, 0), frames);
	}

	void pourTheFirstFour () {
		for (int i = 0; i < 4; i++) {
			drop(i);
			// 1.2 s is longer than the one second the sprite animator plays after a drop, so each
			// pour's clip has ended before the next drop.
			PlayerLoop.Run(1.2f);
		}
	}

	[Fact]
	public void startOffersTheFirstIngredientAndDressesTheChosenFlavour () {
		start(2);
		Assert.NotNull(game.items[0].GetComponent<Drag>());
		// The Pointer hint sits 0.6 left of and 3.4 below the offered item and starts shrinking
		// within 0.1 s.
		near(game.items[0].transform.localPosition - new Vector3(0.6f, 3.4f, 0), find("Pointer").transform.localPosition);
		PlayerLoop.Run(0.1f);
		Assert.True(find("Pointer").transform.localScale.x < 1);
		Assert.False(renderer("next").enabled || find("next").GetComponent<tk2dButton>().enabled);
		// With flavour 2 the flavour-specific sprites carry the 2, e.g. "2_03" and "inbowl (2)".
		Assert.Equal("2_03", sprite("Item4"));
		Assert.Equal("inbowl (2)", sprite("bowlItem4"));
		Assert.Equal("2_03 1", sprite("finalFlavour"));
		Assert.True(GameManager.Instance.isComeFromGameplay);
	}

	[Fact]
	public void eachIngredientDroppedOnTheBowlStacksItsLayerAndTheNextIsOffered () {
		start(2);
		drop(0);
		// A dropped item loses Drag and its collider, jumps to order 50 at a fixed spot, and plays
		// its pour clip.
		Assert.Null(game.items[0].GetComponent<Drag>());
		Assert.Null(game.items[0].GetComponent<BoxCollider>());
		Assert.Equal(50, renderer("Item0").sortingOrder);
		near(new Vector3(1.97f, 2.22f, 0), game.items[0].transform.localPosition);
		Assert.True(game.items[0].GetComponent<tk2dSpriteAnimator>().Playing);
		Assert.True(find("water_pouring").GetComponent<AudioSource>().isPlaying);
		PlayerLoop.Run(1.2f);
		Assert.False(game.items[0].activeSelf);
		Assert.NotNull(game.items[1].GetComponent<Drag>());
		near(game.items[1].transform.localPosition - new Vector3(0.6f, 3.4f, 0), find("Pointer").transform.localPosition);
		// At least one of the first three sparks is playing.
		Assert.Contains(Enumerable.Range(0, 3), i => find("Sparks").transform.GetChild(i).GetComponent<ParticleSystem>().isPlaying);
		// Items 1 to 3 are dropped without waiting in between.
		for (int i = 1; i < 4; i++) {
			drop(i);
		}
		Assert.True(find("FlourPour").GetComponent<AudioSource>().isPlaying);
		// The four bowl layers end with orders 13, 11, 12 and 10 for items 0 to 3.
		Assert.Equal(new[] { 13, 11, 12, 10 }, Enumerable.Range(0, 4).Select(i => renderer("bowlItem" + i).sortingOrder));
	}

	[Fact]
	public void theLastIngredientInTheSceneEndsTheRound () {
		GameManager.Instance.selectedFlavour = 2;
		game = Scenes.pouring();
		// Only two items remain, so the second drop is the last; it must log no error and leave
		// the item hidden.
		game.items = game.items.Take(2).ToArray();
		PlayerLoop.RunFrame();
		drop(0);
		PlayerLoop.Run(1.2f);
		drop(1);
		PlayerLoop.Run(0.1f);
		Assert.Empty(Debug.errors);
		Assert.False(game.items[1].activeSelf);
	}

	[Fact]
	public void onlyTheFirstIngredientWaitsForItsAnimation () {
		start(2);
		drop(0);
		PlayerLoop.Run(0.5f);
		// At 0.5 s the first layer still has order 0 and item 1 is not yet draggable; by 1.2 s it
		// is.
		Assert.Equal(0, renderer("bowlItem0").sortingOrder);
		Assert.Null(game.items[1].GetComponent<Drag>());
		PlayerLoop.Run(0.7f);
		drop(1);
		// Item 1's drop offers item 2 at once, without the wait.
		Assert.Equal(11, renderer("bowlItem1").sortingOrder);
		Assert.NotNull(game.items[2].GetComponent<Drag>());
	}

	[Fact]
	public void mixingWithTheFirstJugPowdersTheBowlThenOffersTheSyrup () {
		start(2);
		pourTheFirstFour();
		near(new Vector3(1.997242f, 0.89f, 0), game.items[4].transform.localPosition);
		// 100 frames bring the powder fully in while the layers still show; 160 more switch its
		// sprite, hide the four layers and fade the jug out.
		mix(4, 100);
		Assert.Equal(1, alpha("FlavorPowder"), 2);
		Assert.True(renderer("bowlItem0").enabled);
		Player.drag(game.items[4], new Vector3(1, 0, 0), 160);
		Assert.Equal("afteraddingsyrup2_03", sprite("FlavorPowder"));
		Assert.All(Enumerable.Range(0, 4), i => Assert.False(renderer("bowlItem" + i).enabled));
		Assert.Equal(0, game.items[4].GetComponent<tk2dSprite>().color.a);
		PlayerLoop.Run(0.5f);
		// The syrup, item 5, becomes draggable between 0.5 s and 1.2 s later, while item 6 waits.
		Assert.Null(game.items[5].GetComponent<Drag>());
		PlayerLoop.Run(0.7f);
		Assert.NotNull(game.items[5].GetComponent<Drag>());
		Assert.Null(game.items[6].GetComponent<Drag>());
	}

	[Fact]
	public void flavourOneSkipsTheSyrup () {
		start(1);
		pourTheFirstFour();
		// 260 frames is the same mixing in one drag; flavour 1 then offers jug 6 instead of the
		// syrup.
		mix(4, 260);
		PlayerLoop.Run(1.2f);
		Assert.Null(game.items[5].GetComponent<Drag>());
		Assert.NotNull(game.items[6].GetComponent<Drag>());
	}

	[Fact]
	public void theSecondJugAddsTheFinalFlavourAndBringsTheNextButton () {
		start(2);
		pourTheFirstFour();
		mix(4, 260);
		PlayerLoop.Run(1.2f);
		drop(5);
		// The syrup's bowl layer takes order 15.
		Assert.Equal(15, renderer("bowlItem4").sortingOrder);
		mix(6, 100);
		Assert.Equal(1, alpha("finalFlavour"), 2);
		Assert.False(renderer("bowlItem4").enabled);
		Assert.False(renderer("next").enabled);
		Player.drag(game.items[6], new Vector3(1, 0, 0), 160);
		Assert.Equal(0, alpha("WaterJug (2)"));
		Assert.True(renderer("next").enabled && find("next").GetComponent<tk2dButton>().enabled);
		// After 3 s the next button has moved to local x of about 2.68.
		PlayerLoop.Run(3);
		Assert.Equal(2.680884f, find("next").transform.localPosition.x, 3);
	}

	[Fact]
	public void nextLoadsLevelFourAndBackLevelTwo () {
		start(2);
		Player.click(game.nextBtn);
		Assert.True(game.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(4, Application.loadedLevel);
		// After level 4 loads, "Game" can no longer be found.
		Assert.Null(find("Game"));
		start(2);
		Player.click(game.backBtn);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void thePouringSceneSetsTheAdsGoingOnceAndShowsTheInterstitial () {
		start(2);
		// Across two loads of the scene one banner and one interstitial are made, each loaded; the
		// interstitial is shown once per load, and visibleAdmob shows the banner again.
		Assert.NotNull(BannerView.made.Single().loaded);
		Assert.Equal(1, BannerView.made[0].shown);
		Assert.NotNull(InterstitialAd.made.Single().loaded);
		Assert.Equal(1, InterstitialAd.made[0].shown);
		Application.LoadLevel(3);
		PlayerLoop.RunFrame();
		start(2);
		Assert.Single(BannerView.made);
		Assert.Equal(2, InterstitialAd.made.Single().shown);
		Actions.Instance.visibleAdmob();
		Assert.Equal(2, BannerView.made[0].shown);
	}
}
