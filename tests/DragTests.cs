using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DragTests : GameTest {
	[Fact]
	public void pressDragReleaseFollowsThePointerAndPutsTheObjectBack () {
		Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		GameObject box = new GameObject("box");
		box.AddComponent<MeshRenderer>().sortingOrder = 3;
		Drag drag = box.AddComponent<Drag>();
		box.transform.position = new Vector3(1, 1, 0);
		List<string> events = new List<string>();
		drag.ActionDownEvent += () => events.Add("down");
		drag.ActionMoveEvent += () => events.Add("move");
		drag.ActionUpEvent += () => events.Add("up");

		PlayerLoop.pointer = camera.WorldToScreenPoint(new Vector3(1.2f, 1.1f, 0));
		PlayerLoop.Press();
		PlayerLoop.RunFrame();
		Assert.Equal(250, box.GetComponent<MeshRenderer>().sortingOrder);
		PlayerLoop.pointer = camera.WorldToScreenPoint(new Vector3(3.2f, -0.9f, 0));
		PlayerLoop.RunFrame();
		near(new Vector3(3, -1, 0), box.transform.position);
		PlayerLoop.Release();
		PlayerLoop.RunFrame();

		near(new Vector3(1, 1, 0), box.transform.position);
		Assert.Equal(3, box.GetComponent<MeshRenderer>().sortingOrder);
		Assert.Equal(new[] { "down", "move", "up" }, events);
	}
}
