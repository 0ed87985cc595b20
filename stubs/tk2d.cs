// Stand-in for the 2D Toolkit plug-in: sprites, text meshes, and an animator that steps its clips' frames and raises their events.
using System;
using System.Linq;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public int spriteId;
	public Color color = Color.white;
	/// <summary>The sprite names its collection holds, indexed by sprite id.</summary>
	public string[] spriteNames = new string[0];

	public void SetSprite(int newSpriteId) { spriteId = newSpriteId; }

	/// <summary>-1 when the collection has no sprite of that name.</summary>
	public int GetSpriteIdByName(string name) { return Array.IndexOf(spriteNames, name); }
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}

public class tk2dSpriteAnimationFrame
{
	public int spriteId;
	public string eventInfo = "";
}

public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, Once }

	public string name = "";
	public float fps = 30;
	public WrapMode wrapMode = WrapMode.Loop;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];

	public tk2dSpriteAnimationFrame GetFrame(int frame) { return frames[frame]; }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
	public int defaultClipId;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

	private tk2dSpriteAnimationClip currentClip;
	private float clipTime;
	private int frame;
	private bool playing;

	public tk2dSpriteAnimationClip DefaultClip { get { return defaultClipId < clips.Length ? clips[defaultClipId] : null; } }
	public tk2dSpriteAnimationClip CurrentClip { get { return currentClip ?? DefaultClip; } }
	public bool Playing { get { return playing; } }

	public void Play() { Play(CurrentClip); }
	public void Play(string name) { Play(clips.FirstOrDefault(c => c.name == name)); }

	/// <summary>A clip already playing goes on; another starts from its first frame.</summary>
	public void Play(tk2dSpriteAnimationClip clip)
	{
		if (!(playing && clip == currentClip)) PlayFrom(clip, 0);
	}

	public void PlayFrom(float clipStartTime) { PlayFrom(CurrentClip, clipStartTime); }

	private void PlayFrom(tk2dSpriteAnimationClip clip, float clipStartTime)
	{
		if (clip == null) return;
		currentClip = clip;
		clipTime = clipStartTime;
		frame = (int)(clipStartTime * clip.fps) - 1;
		playing = true;
	}

	public void Stop() { playing = false; }

	/// <summary>Enters each frame that the clip's time has reached, raising the event of a frame that has one.</summary>
	void Update()
	{
		if (!playing || currentClip.frames.Length == 0) return;
		clipTime += Time.deltaTime;
		while (playing && frame < (int)(clipTime * currentClip.fps))
		{
			frame++;
			if (frame >= currentClip.frames.Length && currentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once)
			{
				playing = false;
				break;
			}
			int index = frame % currentClip.frames.Length;
			if (!string.IsNullOrEmpty(currentClip.frames[index].eventInfo) && AnimationEventTriggered != null)
				AnimationEventTriggered(this, currentClip, index);
		}
	}
}
