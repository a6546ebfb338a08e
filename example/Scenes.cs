using System;
using UnityEngine;

/// <summary>
/// Builds the scenes as Unity loads them from their scene files: the objects the scripts look up by name,
/// with the components they read. No art: sprites are names.
/// </summary>
public static class Scenes {
	/// <summary>
	/// The pouring scene. Its ingredients stand on "Table", so that the jugs, slid in to local x 1.997,
	/// sit inside the world x range 11.5 to 15.5 that Drag holds them to.
	/// </summary>
	public static FlavourPouring pouring () {
		camera(13);
		Transform table = make("Table", null, 11, 0).transform;
		GameObject game = make("Game", null, 0, 0, typeof(AudioSource));
		FlavourPouring pouring = game.AddComponent<FlavourPouring>();
		string[] names = { "Item0", "Item1", "Item2", "Item3", "WaterJug (1)", "Item4", "WaterJug (2)" };
		pouring.items = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++) {
			bool jug = names[i].StartsWith("WaterJug");
			pouring.items[i] = make(names[i], table, jug ? 8 : i * 1.5f - 4, jug ? 0.89f : -3, typeof(MeshRenderer), typeof(BoxCollider), typeof(tk2dSprite));
		}
		pouring.items[0].AddComponent<tk2dSpriteAnimator>();
		make("bowl", table, 2, 2, typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(3, 2, 10);
		make("Pointer", table, 0, 0, typeof(MeshRenderer));
		make("next", table, 8, -4, typeof(tk2dButton), typeof(MeshRenderer));
		for (int i = 0; i <= 4; i++) {
			make("bowlItem" + i, table, 2, 2, typeof(MeshRenderer), typeof(tk2dSprite));
		}
		make("FlavorPowder", table, 2, 2, typeof(MeshRenderer), typeof(tk2dSprite));
		make("finalFlavour", table, 2, 2, typeof(MeshRenderer), typeof(tk2dSprite));
		make("FlourPour", null, 0, 0, typeof(AudioSource));
		make("water_pouring", null, 0, 0, typeof(AudioSource));
		make("saltParticle", null, 0, 0, typeof(ParticleSystemRenderer));
		sparks();
		return pouring;
	}

	/// <summary>
	/// The decorating scene. The tongue rests right of rect2 and meets it at local x 2.21, where
	/// lickBtn(3) slides it; no collider box covers the origin, where a disabled collider's empty box lies.
	/// </summary>
	public static Scene4 decorating () {
		camera(0);
		GameObject scene = make("Scene", null, 0, 0, typeof(AudioSource));
		Scene4 scene4 = scene.AddComponent<Scene4>();
		scene4.dialgues = new GameObject[5];
		for (int i = 0; i < scene4.dialgues.Length; i++) {
			scene4.dialgues[i] = make("Dialogue (" + (i + 1) + ")", null, -0.32f, 9.49f);
		}
		scene4.bakingBg = make("bakingBg", null, 0, 0);
		scene4.scrollBar = make("scrollBar", null, 0, 0);
		scene4.sideorder = make("sideorder", null, 0, 0);
		scene4.sideorderBtn = make("sideorderBtn", null, 0, 0);
		scene4.fbbtn = make("fbbtn", null, 0, 0);
		scene4.replaybtn = make("replaybtn", null, 0, 0);
		scene4.screenshotBtn = make("screenshotBtn", null, 0, 0);
		scene4.finalSceneEatBtn = make("finalSceneEatBtn", null, 0, 0);
		Transform candies = make("CandiesSelection", null, 0, 0).transform;
		for (int i = 1; i <= 4; i++) {
			make("candy (" + i + ")", candies, 0, 0, typeof(MeshRenderer), typeof(tk2dSprite)).GetComponent<MeshRenderer>().enabled = false;
		}
		make("next", null, 5, -5.98f, typeof(tk2dButton), typeof(MeshRenderer));
		make("prev", null, -5, -5.98f, typeof(tk2dButton), typeof(MeshRenderer));
		make("Pointer", null, 0, 1, typeof(MeshRenderer)).GetComponent<MeshRenderer>().enabled = false;
		make("SPARKLE (2)", null, 0, 0, typeof(AudioSource));
		sparks();
		foreach (string part in new[] { "Stick", "Bowtie", "Expression", "Toppings", "ScreenBear", "eat", "lick", "mask" }) {
			make(part, null, 0, 0, typeof(MeshRenderer), typeof(tk2dSprite));
		}
		GameObject.Find("ScreenBear").GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
		make("candySelected1", null, 0, 0, typeof(tk2dSprite));
		for (int i = 1; i <= 5; i++) {
			make("candySelected1 (" + i + ")", null, 0, 0, typeof(tk2dSprite));
		}
		make("dummyRect", null, 0, 0.5f, typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(6, 6, 1);
		GameObject rect = make("rect", null, 0, 0.5f, typeof(BoxCollider));
		rect.GetComponent<BoxCollider>().size = new Vector3(4, 4, 1);
		rect.GetComponent<BoxCollider>().enabled = false;
		make("rect2", null, 2.21f, -3.5f, typeof(BoxCollider));
		make("Tongue", null, 4.9f, -3.5f, typeof(BoxCollider));
		make("lickingParticle", null, 0, 0, typeof(ParticleSystem), typeof(ParticleSystemRenderer)).GetComponent<ParticleSystemRenderer>().enabled = false;
		make("btns", null, 0, -4);
		make("pizzaBaking", null, 0, 0);
		make("eatSOund", null, 0, 0, typeof(AudioSource));
		return scene4;
	}

	public static Camera camera (float x) {
		Camera camera = make("Main Camera", null, x, 0, typeof(Camera)).GetComponent<Camera>();
		camera.tag = "MainCamera";
		camera.transform.localPosition = new Vector3(x, 0, -10);
		return camera;
	}

	public static GameObject make (string name, Transform parent, float x, float y, params Type[] components) {
		GameObject o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, 0);
		foreach (Type type in components) {
			o.AddComponent(type);
		}
		return o;
	}

	public static void sparks () {
		Transform sparks = make("Sparks", null, 0, 0).transform;
		for (int i = 0; i < 3; i++) {
			make("Spark" + i, sparks, 0, 0, typeof(ParticleSystem));
		}
	}
}

/// <summary>
/// A player's hands: the mouse through the player loop, and the buttons as Unity's button calls them.
/// </summary>
public static class Player {
	/// <summary>
	/// The pointer goes to the world point and the button down, for one frame.
	/// </summary>
	public static void hold (Vector3 world) {
		PlayerLoop.pointer = Camera.main.WorldToScreenPoint(world);
		PlayerLoop.Press();
		PlayerLoop.RunFrame();
	}

	public static void letGo () {
		PlayerLoop.Release();
		PlayerLoop.RunFrame();
	}

	public static void tap (Vector3 world) {
		hold(world);
		letGo();
	}

	/// <summary>
	/// Presses the object at its centre, moves the pointer by the offset over that many frames, and lets go.
	/// </summary>
	public static void drag (GameObject obj, Vector3 by, int frames) {
		Vector3 from = obj.transform.position;
		hold(from);
		for (int i = 1; i <= frames; i++) {
			PlayerLoop.pointer = Camera.main.WorldToScreenPoint(from + by * ((float)i / frames));
			PlayerLoop.RunFrame();
		}
		letGo();
	}

	/// <summary>
	/// A button of Unity's: the handler runs, then a frame.
	/// </summary>
	public static void click (Action handler) {
		handler();
		PlayerLoop.RunFrame();
	}

	/// <summary>
	/// A tk2dButton is pressed only while it is enabled; the handler runs, then a frame.
	/// </summary>
	public static bool press (string button, Action handler) {
		GameObject o = GameObject.Find(button);
		if (o == null || !o.GetComponent<tk2dButton>().enabled) {
			return false;
		}
		click(handler);
		return true;
	}
}
