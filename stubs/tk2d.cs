// Stand-in for 2D Toolkit (tk2d), the sprite renderer: sprites are names and colours, nothing is drawn.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData : UnityEngine.Object {
}

public class tk2dSprite : MonoBehaviour {
	public Color color = new Color(1, 1, 1, 1);
	public tk2dSpriteCollectionData Collection;
	public int SortingOrder;
	public string spriteName { get; private set; }

	public void SetSprite (string name) {
		spriteName = name;
	}
}

/// <summary>
/// The scripts only enable and disable it; a press reaches them only while it is enabled.
/// </summary>
public class tk2dButton : MonoBehaviour {
}

public class tk2dSpriteAnimationClip {
	public string name = "clip";
}

/// <summary>
/// Play() plays the clip, which ends one second of game time later and then calls AnimationCompleted.
/// </summary>
public class tk2dSpriteAnimator : MonoBehaviour {
	public tk2dSpriteAnimationClip DefaultClip = new tk2dSpriteAnimationClip();
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	float endTime = -1;

	public bool Playing { get { return endTime >= 0; } }

	public void Play () {
		endTime = Time.time + 1;
	}

	void Update () {
		if (Playing && Time.time + 0.0001f >= endTime) {
			endTime = -1;
			if (AnimationCompleted != null) {
				AnimationCompleted(this, DefaultClip);
			}
		}
	}
}
