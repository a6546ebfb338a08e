/*
 * Checks the Drag component on bare objects built by Scenes.make: pressing, moving and releasing
 * the pointer through Player and PlayerLoop, the down, move and up events, the sorting order while
 * held, paused tweens, and the handling some object names get.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DragTests : GameTest {
	[Fact]
	public void pressDragReleaseFollowsThePointerAndPutsTheObjectBack () {
		Camera camera = Scenes.camera(0);
		GameObject box = Scenes.make("box", null, 1, 1, typeof(MeshRenderer), typeof(Drag));
		box.GetComponent<MeshRenderer>().sortingOrder = 3;
		Drag drag = box.GetComponent<Drag>();
		List<string> events = new List<string>();
		drag.ActionDownEvent += () => events.Add("down");
		drag.ActionMoveEvent += () => events.Add("move");
		drag.ActionUpEvent += () => events.Add("up");

		// The box sits at (1, 1), so the press lands 0.2 right of and 0.1 above its centre; while
		// held its sorting order rises from 3 to 250.
		Player.hold(new Vector3(1.2f, 1.1f, 0));
		Assert.Equal(250, box.GetComponent<MeshRenderer>().sortingOrder);
		// With the pointer at world (3.2, -0.9), keeping that grab offset puts the box at (3, -1).
		PlayerLoop.pointer = camera.WorldToScreenPoint(new Vector3(3.2f, -0.9f, 0));
		PlayerLoop.RunFrame();
		near(new Vector3(3, -1, 0), box.transform.position);
		Player.letGo();

		// Release returns the box to where it was picked up and restores order 3.
		near(new Vector3(1, 1, 0), box.transform.position);
		Assert.Equal(3, box.GetComponent<MeshRenderer>().sortingOrder);
		Assert.Equal(new[] { "down", "move", "up" }, events);
	}

	[Fact]
	public void holdingPausesTheObjectsTweensAndLettingGoResumesThem () {
		Scenes.camera(0);
		GameObject box = Scenes.make("box", null, 0, 0, typeof(MeshRenderer), typeof(Drag));
		// A one-second linear move to x = 3; after 0.5 s the box is at x = 1.5 when it is held.
		iTween.MoveTo(box, iTween.Hash("x", 3f, "time", 1f));
		PlayerLoop.Run(0.5f);
		Player.hold(box.transform.position);
		PlayerLoop.Run(1);
		Player.letGo();
		// Paused through the hold, the tween still needs 0.5 s after release; 0.6 s more takes t
		// past 1, which clamps the box at x = 3.
		PlayerLoop.Run(0.6f);
		near(new Vector3(3, 0, 0), box.transform.position);
	}

	[Fact]
	public void theNamedObjectsShowTheirPointersOrTakeTheirPlace () {
		Scenes.camera(0);
		Scenes.make("Pointer", null, 0, -4, typeof(MeshRenderer)).GetComponent<MeshRenderer>().enabled = false;
		Scenes.make("PointerBake", null, 2, -4, typeof(MeshRenderer)).GetComponent<MeshRenderer>().enabled = false;
		GameObject tool2 = Scenes.make("Tool2", null, -4, 0, typeof(MeshRenderer), typeof(Drag));
		GameObject item411 = Scenes.make("Item411", null, -2, 0, typeof(MeshRenderer), typeof(Drag));
		GameObject shape = Scenes.make("shapeInHand", null, 0, 2, typeof(MeshRenderer), typeof(Drag));
		GameObject jug = Scenes.make("WaterJug (1)", null, 2, 0, typeof(MeshRenderer), typeof(Drag));

		// Tool2 and shapeInHand each show their own hidden pointer only while held, and the jug's
		// order becomes 9 while held.
		GameManager.Instance.Arrcount = 5;
		Player.hold(tool2.transform.position);
		Assert.True(renderer("Pointer").enabled);
		Player.letGo();
		Assert.False(renderer("Pointer").enabled);
		Player.hold(shape.transform.position);
		Assert.True(renderer("PointerBake").enabled);
		Player.letGo();
		Assert.False(renderer("PointerBake").enabled);
		Player.hold(jug.transform.position);
		Assert.Equal(9, renderer("WaterJug (1)").sortingOrder);
		Player.letGo();
		// With Arrcount at 2, releasing Item411 moves it to a fixed local position with order 2
		// instead of back to where it was.
		GameManager.Instance.Arrcount = 2;
		Player.hold(item411.transform.position);
		Player.letGo();
		near(new Vector3(-0.65f, 0.9962176f, 0), item411.transform.localPosition);
		Assert.Equal(2, renderer("Item411").sortingOrder);
	}

	[Fact]
	public void kneadingWithTheToolStepsTheDoughThroughItsSprites () {
		Scenes.camera(0);
		GameObject tool = Scenes.make("Tool", null, 0, 0, typeof(MeshRenderer), typeof(tk2dSprite), typeof(Drag));
		Scenes.make("Dough1", null, 0.8f, 0, typeof(BoxCollider), typeof(tk2dSprite));
		GameObject next = Scenes.make("next", null, 4, -4, typeof(tk2dButton), typeof(MeshRenderer));
		next.GetComponent<tk2dButton>().enabled = false;
		next.GetComponent<MeshRenderer>().enabled = false;
		Scenes.sparks();

		// Each dough sprite change needs a set number of drag frames: 100, then 80 more, then 100
		// more; next stays off until 40 further frames, when the tool fades out and the first
		// spark plays.
		Player.drag(tool, new Vector3(0.1f, 0, 0), 100);
		Assert.Equal("dough2_sc2_02", sprite("Dough1"));
		Player.drag(tool, new Vector3(0.1f, 0, 0), 80);
		Assert.Equal("dough3_sc2_02", sprite("Dough1"));
		Player.drag(tool, new Vector3(0.1f, 0, 0), 100);
		Assert.Equal("dough4_03", sprite("Dough1"));
		Assert.False(next.GetComponent<tk2dButton>().enabled);
		Player.drag(tool, new Vector3(0.1f, 0, 0), 40);
		Assert.Equal(0, alpha("Tool"));
		Assert.True(next.GetComponent<tk2dButton>().enabled && renderer("next").enabled);
		Assert.True(find("Sparks").transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
	}
}
