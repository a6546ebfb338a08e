/*
 * Drives one scripted play session through both game scenes and prints what each step changes.
 * Main makes a fresh temporary working folder, sets the choices the menu screens would make, then
 * runs pour and decorate in that order. Each step drives the scene through Player and PlayerLoop
 * and then calls show, which prints the state of the named objects. The exit code is 1 when
 * Unity's log holds any error.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays Unity's part for one player's session: the pouring scene, then the decorating scene. Prints
/// Unity's log and, after each step, what the step changed.
/// </summary>
public static class Program {
	static void Main () {
		string folder = Directory.CreateTempSubdirectory("candy-game-").FullName;
		// Relative screenshot paths and the Application data folders resolve against the working
		// folder, so every file the game writes lands in the temporary folder.
		Directory.SetCurrentDirectory(folder);
		Console.WriteLine("The game's files go to " + folder);
		// The menu screens, which are not part of this code, leave the player's choices here.
		GameManager.Instance.selectedFlavour = 2;
		GameManager.Instance.candyShapeSelected = 3;
		GameManager.Instance.CandySelected = "lolly";
		pour();
		decorate();
		Console.WriteLine("The session ended with " + Debug.errors.Count + " errors in Unity's log.");
		// The exit code is 0 only when no error was logged, so a script running the session can
		// detect a failure.
		Environment.ExitCode = Debug.errors.Count == 0 ? 0 : 1;
	}

	static void pour () {
		FlavourPouring game = Scenes.pouring();
		// This first frame runs each behaviour's Start before anything is printed.
		PlayerLoop.RunFrame();
		show("pouring scene started", "Item0", "Pointer", "next", "Item4", "bowlItem4", "finalFlavour");
		for (int i = 0; i < game.items.Length; i++) {
			GameObject item = game.items[i];
			// An item with no Drag component counts as not offered for this flavour. It is
			// reported and skipped, and no frames run for it.
			if (item.GetComponent<Drag>() == null) {
				show(item.name + " is not offered with flavour " + GameManager.Instance.selectedFlavour);
				continue;
			}
			if (item.name.StartsWith("WaterJug")) {
				// Run(1.2) covers 36 frames of 1/30 s each. The 260-frame drag that follows takes
				// about 8.7 s of game time.
				PlayerLoop.Run(1.2f);
				Player.drag(item, new Vector3(1.5f, 0, 0), 260);
				show("mixed with " + item.name, item.name, "FlavorPowder", "finalFlavour", "bowlItem0", "bowlItem4", "next");
			} else {
				Player.drag(item, GameObject.Find("bowl").transform.position - item.transform.position, 10);
				// Items at indexes 0 to 3 map to bowlItem0 to bowlItem3, and later indexes clamp
				// to bowlItem4. For example, Item4 at index 5 maps to bowlItem4.
				show("poured " + item.name, item.name, "bowlItem" + Math.Min(i, 4), "water_pouring", "FlourPour");
			}
			PlayerLoop.Run(2.2f);
			if (i + 1 < game.items.Length) {
				show("offered next", game.items[i + 1].name, "Pointer");
			}
		}
		PlayerLoop.Run(3);
		show("next button slid in", "next");
		// Nothing is pressed if "next" is missing or its tk2dButton is disabled. In that case the
		// printed level stays unchanged.
		Player.press("next", game.nextBtn);
		show("next pressed: level " + Application.loadedLevel + " loaded");
	}

	static void decorate () {
		Scene4 scene = Scenes.decorating();
		PlayerLoop.RunFrame();
		show("decorating scene started, Arrcount " + GameManager.Instance.Arrcount, "candy (3)", "next");
		string[] parts = { null, "Bowtie", "Stick", "Expression", "Toppings", "ScreenBear" };
		// Dialogue 5 opens before dialogue 4. Each pick (item i + 1) is printed with parts[i], so
		// parts[0] is never read.
		foreach (int i in new[] { 1, 2, 3, 5, 4 }) {
			Player.click(() => scene.btnSelectionnnnn(i));
			PlayerLoop.Run(0.5f);
			show("dialogue " + i + " opened", "Dialogue (" + i + ")", "next");
			Player.click(() => scene.onItemsPresss(i + 1));
			PlayerLoop.Run(0.5f);
			show("item " + (i + 1) + " picked", parts[i], "Dialogue (" + i + ")", "next", "prev", "Pointer");
		}
		for (int k = 0; k < 3; k++) {
			Player.tap(new Vector3(k - 1, 1.5f, 0));
		}
		// Only active objects tagged "custom" are listed, which shows what the three taps added.
		show("three taps on the candy", GameObject.FindGameObjectsWithTag("custom").Select(o => o.name).ToArray());
		Player.click(scene.crossBtn);
		show("dialogues closed", scene.dialgues.Select(o => o.name).ToArray());
		Player.click(() => scene.lickBtn(3));
		PlayerLoop.Run(1.5f);
		show("one lick", "Tongue", "lickingParticle", "eat", "lick", "Expression", "candySelected1 (5)", "item1");
		Player.click(() => scene.lickBtn(2));
		PlayerLoop.Run(0.5f);
		show("lick mode", "Tongue", "eat", "lick");
		for (int k = 0; k < 2; k++) {
			scene.screenshot();
			// Queued captures are written at the end of a frame, so the first line reflects the
			// state before any frame has run.
			show("screenshot pressed: indicator " + (Handheld.activityIndicatorRunning ? "on" : "off"));
			PlayerLoop.Run(0.1f);
			// Run(0.1) runs 3 frames, so by now queued captures are written and end-of-frame
			// coroutines have run.
			show("indicator " + (Handheld.activityIndicatorRunning ? "on" : "off") + "; files: " + files());
		}
		for (int k = 0; k < 2; k++) {
			scene.facebookshare();
			show("facebook share pressed", "fbbtn", "replaybtn");
			// In the stub, an upload finishes in the frame after it starts.
			PlayerLoop.Run(0.1f);
			show("upload finished", "fbbtn", "replaybtn");
		}
		Player.click(scene.capimage);
		PlayerLoop.Run(2.1f);
		show("frame captured: indicator " + (Handheld.activityIndicatorRunning ? "on" : "off") + "; files: " + files(), "fbbtn", "screenshotBtn");
		Player.press("next", scene.nextBtn);
		show("eating", "btns", "next", "prev", "rect", "dummyRect");
		Player.click(scene.eatBtn);
		for (int k = 0; k < 3; k++) {
			Player.tap(new Vector3(k - 1, 0, 0));
		}
		show("three bites", "eat", "eatSOund", "mask(Clone)");
		Player.click(scene.backBtn);
		show("back pressed: level " + Application.loadedLevel + " loaded, Arrcount " + GameManager.Instance.Arrcount);
	}

	static void show (string step, params string[] names) {
		Console.WriteLine("== " + step);
		foreach (string name in names) {
			Console.WriteLine("   " + describe(name));
		}
	}

	static string describe (string name) {
		GameObject o = GameObject.Find(name);
		// Find skips inactive and destroyed objects, so "inactive" also covers objects that are
		// gone.
		if (o == null) {
			return name + ": inactive";
		}
		string text = name + ": at " + o.transform.position;
		// The rotation and the alpha are printed only when they differ from the defaults of 0 and
		// 1.
		if (o.transform.eulerAngles.z != 0) text += ", turned " + o.transform.eulerAngles.z.ToString("0.00");
		tk2dSprite sprite = o.GetComponent<tk2dSprite>();
		if (sprite != null && sprite.spriteName != null) text += ", sprite \"" + sprite.spriteName + "\"";
		if (sprite != null && sprite.color.a != 1) text += ", alpha " + sprite.color.a.ToString("0.00");
		Renderer renderer = o.GetComponent<Renderer>();
		if (renderer != null) text += (renderer.enabled ? ", shown" : ", hidden") + " at order " + renderer.sortingOrder;
		if (o.GetComponent<tk2dButton>() != null) text += o.GetComponent<tk2dButton>().enabled ? ", enabled" : ", disabled";
		if (o.GetComponent<BoxCollider>() != null) text += o.GetComponent<BoxCollider>().enabled ? ", collider on" : ", collider off";
		if (o.GetComponent<Drag>() != null) text += ", draggable";
		if (o.GetComponent<AudioSource>() != null && o.GetComponent<AudioSource>().isPlaying) text += ", sound playing";
		if (o.GetComponent<ParticleSystem>() != null && o.GetComponent<ParticleSystem>().isPlaying) text += ", particles playing";
		return text;
	}

	static string files () {
		// Substring(2) strips the leading "." and separator. Sorting the paths keeps the list in
		// the same order from run to run.
		return string.Join(", ", Directory.GetFiles(".", "*.png", SearchOption.AllDirectories).Select(f => f.Substring(2)).OrderBy(f => f));
	}
}
