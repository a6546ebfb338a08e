using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The stand-ins keep global state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh in a folder of its own, and fails on an error in Unity's log.
/// </summary>
public abstract class GameTest : IDisposable {
	readonly string folder = Directory.CreateTempSubdirectory("game-test-").FullName;

	protected GameTest () {
		PlayerLoop.Reset();
		Directory.SetCurrentDirectory(folder);
		foreach (Type singleton in new[] { typeof(GameManager), typeof(Actions) }) {
			singleton.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}
	}

	public void Dispose () {
		Directory.Delete(folder, true);
		Assert.Empty(Debug.errors);
	}

	protected static GameObject find (string name) {
		return GameObject.Find(name);
	}

	protected static string sprite (string name) {
		return find(name).GetComponent<tk2dSprite>().spriteName;
	}

	protected static float alpha (string name) {
		return find(name).GetComponent<tk2dSprite>().color.a;
	}

	protected static Renderer renderer (string name) {
		return find(name).GetComponent<Renderer>();
	}

	protected static void near (Vector3 expected, Vector3 actual) {
		Vector3 d = expected - actual;
		Assert.True(Math.Abs(d.x) < 0.01f && Math.Abs(d.y) < 0.01f && Math.Abs(d.z) < 0.01f, "expected " + expected + ", was " + actual);
	}
}
