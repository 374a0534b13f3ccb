// Stand-in for 2D Toolkit: sprites hold sprite names by id; animators play blank named clips whose Once clips complete after frames/fps seconds.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData {
	public List<string> spriteNames = new List<string>();
	public int GetSpriteIdByName(string name) {
		int id = spriteNames.IndexOf(name);
		// An unknown name is appended and gets the next id, while in 2D Toolkit a missing name
		// adds no entry to the collection.
		if (id < 0) { spriteNames.Add(name); id = spriteNames.Count - 1; }
		return id;
	}
}

public class tk2dSpriteCollection : MonoBehaviour {
	public tk2dSpriteCollectionData spriteCollection = new tk2dSpriteCollectionData();
}

public class tk2dBaseSprite : MonoBehaviour {
	public tk2dSpriteCollectionData Collection = new tk2dSpriteCollectionData();
	public int spriteId;
	public Color color = new Color(1, 1, 1, 1);
	public Vector3 scale = new Vector3(1, 1, 1);
	public bool FlipX;
	public string spriteName { get { return spriteId >= 0 && spriteId < Collection.spriteNames.Count ? Collection.spriteNames[spriteId] : null; } }
	public int GetSpriteIdByName(string name) { return Collection.GetSpriteIdByName(name); }
	public void SetSprite(int newSpriteId) { spriteId = newSpriteId; }
	public void SetSprite(string name) { spriteId = GetSpriteIdByName(name); }
	public void SetSprite(tk2dSpriteCollectionData newCollection, string name) { Collection = newCollection; SetSprite(name); }
}

public class tk2dSprite : tk2dBaseSprite {}

public class tk2dClippedSprite : tk2dBaseSprite {
	public Vector2 clipBottomLeft = new Vector2(0, 0);
}

public class tk2dAnimatedSprite : tk2dSprite {}

public class tk2dUIItem : MonoBehaviour {}

public class tk2dSpriteAnimationFrame {
	public int spriteId;
}

[Serializable]
public class tk2dSpriteAnimationClip {
	public enum WrapMode { Loop, LoopSection, Once, PingPong, RandomFrame, RandomLoop, Single }
	public string name;
	public float fps = 30;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public WrapMode wrapMode = WrapMode.Loop;
}

public class tk2dSpriteAnimation : MonoBehaviour {
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
	public tk2dSpriteAnimationClip GetClipByName(string name) { return Array.Find(clips, c => c != null && c.name == name); }
}

public class tk2dSpriteAnimator : MonoBehaviour {
	public tk2dSpriteAnimation Library;
	public int defaultClipId;
	public bool playAutomatically;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	tk2dSpriteAnimationClip current;
	float time;
	bool playing;

	public tk2dBaseSprite Sprite {
		get {
			tk2dBaseSprite s = GetComponent<tk2dBaseSprite>();
			return s != null ? s : gameObject.AddComponent<tk2dSprite>();
		}
	}
	void Start() { if (playAutomatically) Play(); }
	public tk2dSpriteAnimationClip GetClipByName(string name) { return Library != null ? Library.GetClipByName(name) : null; }
	public void Play() {
		if (current == null && Library != null && defaultClipId >= 0 && defaultClipId < Library.clips.Length) current = Library.clips[defaultClipId];
		Play(current);
	}
	public void Play(string name) {
		tk2dSpriteAnimationClip clip = GetClipByName(name);
		if (clip == null) Debug.Log("Unable to find clip named '" + name + "' in library");
		else Play(clip);
	}
	public void Play(tk2dSpriteAnimationClip clip) {
		if (clip == null) return;
		current = clip;
		time = 0;
		playing = true;
	}
	public void Stop() { playing = false; }
	void Update() {
		// Frames never change the sprite here, and only Once clips advance, just to raise
		// AnimationCompleted, while 2D Toolkit steps each playing clip's frames onto the sprite.
		if (!playing || current.wrapMode != tk2dSpriteAnimationClip.WrapMode.Once) return;
		time += Time.deltaTime;
		if (time * current.fps + 0.0001f < current.frames.Length) return;
		playing = false;
		if (AnimationCompleted != null) AnimationCompleted(this, current);
	}
}
