/*
 * Runs GameManager.particleFunc as a coroutine and checks its path: after 0.6 s the object is 60%
 * of the way to (-1.91, -6.83), about (-1.15, -4.10).
 */
using UnityEngine;
using Xunit;

public class ParticleTests : GameTest {
	[Fact]
	public void particleFuncSwingsAndEachMoveTakesOverMidFlight () {
		GameObject particles = Scenes.make("particles", null, 0, 0);
		particles.AddComponent<MonoBehaviour>().StartCoroutine(GameManager.Instance.particleFunc(particles));
		PlayerLoop.Run(0.6f);
		Vector3 first = new Vector3(-1.91f, -6.83f, 0) * 0.6f;
		near(first, particles.transform.position);
		PlayerLoop.Run(0.6f);
		// The next move starts from there: 0.6 s later it is 60% toward (5.53, 0.61), about (2.86,
		// -1.27).
		near(first + (new Vector3(5.53f, 0.61f, 0) - first) * 0.6f, particles.transform.position);
		PlayerLoop.Run(1.1f);
		near(new Vector3(-1.91f, -6.83f, 0), particles.transform.position);
	}
}
