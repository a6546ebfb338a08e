using System.IO;
using UnityEngine;
using Xunit;

// The stand-ins keep global state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh, in a folder of its own.
/// </summary>
public abstract class GameTest {
	protected GameTest () {
		PlayerLoop.Reset();
		Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory("game-test-").FullName);
	}

	protected static void near (Vector3 expected, Vector3 actual) {
		Vector3 d = expected - actual;
		Assert.True(System.Math.Abs(d.x) < 0.01f && System.Math.Abs(d.y) < 0.01f && System.Math.Abs(d.z) < 0.01f, "expected " + expected + ", was " + actual);
	}
}
