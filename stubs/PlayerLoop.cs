// The host's part that Unity plays (not a Unity API): the scene's objects, the mouse, and one frame of the
// player loop at a fixed step of game time, with no real waiting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class PlayerLoop {
	public const float frameTime = 1f / 30;
	/// <summary>
	/// The mouse pointer, in screen pixels.
	/// </summary>
	public static Vector3 pointer;
	internal static readonly List<GameObject> scene = new List<GameObject>();
	internal static readonly List<string> captures = new List<string>();
	internal static int levelToLoad = -1;
	internal static bool pressedThisFrame, endOfFrame;
	static readonly List<Coroutine> coroutines = new List<Coroutine>();
	static int frameCount;
	static bool pressing, releasing, held;
	static GameObject pressedObject;

	/// <summary>
	/// The mouse button goes down in the next frame.
	/// </summary>
	public static void Press () {
		pressing = true;
	}

	/// <summary>
	/// The mouse button comes up in the next frame that is not the press's.
	/// </summary>
	public static void Release () {
		releasing = true;
	}

	public static void Run (float seconds) {
		for (float t = 0; t < seconds - frameTime / 2; t += frameTime) {
			RunFrame();
		}
	}

	/// <summary>
	/// Start, the mouse's messages, Update, due coroutines, then the end of the frame: coroutines waiting for
	/// it, screenshots and a level load.
	/// </summary>
	public static void RunFrame () {
		frameCount++;
		Time.time = frameCount * frameTime;
		MonoBehaviour[] behaviours = scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
		foreach (MonoBehaviour b in behaviours) {
			if (!b.started && runs(b)) {
				b.started = true;
				call(b, "Start");
			}
		}
		mouse();
		foreach (MonoBehaviour b in behaviours) {
			if (b.started && runs(b)) {
				call(b, "Update");
			}
		}
		foreach (Coroutine c in coroutines.ToArray()) {
			if (!c.atEndOfFrame && frameCount >= c.frame && Time.time + 0.0001f >= c.time) {
				step(c);
			}
		}
		endOfFrame = true;
		foreach (Coroutine c in coroutines.ToArray()) {
			if (c.atEndOfFrame && frameCount >= c.frame) {
				step(c);
			}
		}
		endOfFrame = false;
		foreach (string path in captures) {
			capture(path);
		}
		captures.Clear();
		if (levelToLoad >= 0) {
			clear();
			Application.loadedLevel = levelToLoad;
			levelToLoad = -1;
		}
		pressedThisFrame = false;
	}

	/// <summary>
	/// A press picks the nearest collider under the pointer: OnMouseDown, then OnMouseDrag each frame while
	/// held, OnMouseUp on release.
	/// </summary>
	static void mouse () {
		if (pressing) {
			pressing = false;
			held = pressedThisFrame = true;
			RaycastHit hit;
			Camera camera = Camera.main;
			pressedObject = camera != null && Physics.Raycast(camera.ScreenPointToRay(pointer), out hit) ? hit.transform.gameObject : null;
			message("OnMouseDown");
		} else if (releasing && held) {
			releasing = held = false;
			message("OnMouseUp");
			pressedObject = null;
		} else if (held) {
			message("OnMouseDrag");
		}
	}

	static void message (string method) {
		if (pressedObject != null && !pressedObject.destroyed && pressedObject.activeInHierarchy) {
			send(pressedObject, method);
		}
	}

	static bool runs (MonoBehaviour b) {
		return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
	}

	/// <summary>
	/// Calls the method, private ones too, on each MonoBehaviour of the object that has it.
	/// </summary>
	internal static bool send (GameObject target, string method) {
		bool received = false;
		foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToArray()) {
			received |= call(b, method);
		}
		return received;
	}

	/// <summary>
	/// A method that returns IEnumerator runs as a coroutine; an exception is logged with its stack, as
	/// Unity does, and the frame goes on.
	/// </summary>
	static bool call (MonoBehaviour b, string method) {
		MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
		if (m == null) {
			return false;
		}
		try {
			IEnumerator routine = m.Invoke(b, null) as IEnumerator;
			if (routine != null) {
				b.StartCoroutine(routine);
			}
		} catch (TargetInvocationException e) {
			Debug.LogException(e.InnerException);
		}
		return true;
	}

	/// <summary>
	/// Runs a coroutine to its next yield: WaitForSeconds(t) resumes after t seconds of game time,
	/// WaitForEndOfFrame at the end of this frame, anything else in the next frame. One whose behaviour is
	/// gone or inactive is dropped.
	/// </summary>
	internal static void step (Coroutine c) {
		coroutines.Remove(c);
		if (c.stopped || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) {
			return;
		}
		bool more = false;
		try {
			more = c.routine.MoveNext();
		} catch (Exception e) {
			Debug.LogException(e);
		}
		if (more && !c.stopped) {
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.atEndOfFrame = c.routine.Current is WaitForEndOfFrame;
			c.frame = frameCount + (c.atEndOfFrame && !endOfFrame ? 0 : 1);
			c.time = Time.time + (wait == null ? 0 : wait.seconds);
			coroutines.Add(c);
		}
	}

	internal static void stopCoroutines (Predicate<Coroutine> which) {
		foreach (Coroutine c in coroutines.FindAll(which)) {
			c.stopped = true;
		}
		coroutines.RemoveAll(which);
	}

	internal static void stopInactiveCoroutines () {
		stopCoroutines(c => c.owner.destroyed || !c.owner.gameObject.activeInHierarchy);
	}

	static void capture (string path) {
		try {
			File.WriteAllBytes(path, new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false).EncodeToPNG());
		} catch (IOException e) {
			Debug.LogError("Failed to store screen shot (" + path + "): " + e.Message);
		}
	}

	static void clear () {
		foreach (GameObject o in scene.ToArray()) {
			o.destroy();
		}
		stopCoroutines(c => true);
	}

	/// <summary>
	/// A fresh start of the game: an empty scene at time 0, and the device and plug-ins as new.
	/// </summary>
	public static void Reset () {
		clear();
		captures.Clear();
		levelToLoad = -1;
		frameCount = 0;
		Time.time = 0;
		pressing = releasing = held = pressedThisFrame = false;
		pressedObject = null;
		Application.loadedLevel = 0;
		Application.openedURLs.Clear();
		Handheld.StopActivityIndicator();
		Debug.errors.Clear();
		GoogleMobileAds.Api.BannerView.made.Clear();
		GoogleMobileAds.Api.InterstitialAd.made.Clear();
		AppLovin.reset();
		Soomla.Profile.SoomlaProfile.reset();
		AndroidDialogAndToastBinding.instance.toasts.Clear();
	}
}
