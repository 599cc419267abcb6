// Stand-in for the Unity engine (not available here): only what the game's files call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// Keeps clips and their states by name; a playing state's time runs on each frame, and a
	// state that does not loop stops at its clip's end.
	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;
		public WrapMode wrapMode;

		public AnimationState this[string name]
		{
			get { return states.Find(s => s.name == name); }
		}

		public IEnumerator GetEnumerator()
		{
			return states.ToArray().GetEnumerator();
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip == null ? WrapMode.Default : clip.wrapMode });
		}

		public void RemoveClip(string clipName)
		{
			states.RemoveAll(s => s.name == clipName);
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState s = this[name];
			return s == null ? null : s.clip;
		}

		public bool isPlaying { get { return states.Exists(s => s.enabled); } }

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		public bool Play()
		{
			if (clip == null)
			{
				return false;
			}
			if (this[clip.name] == null)
			{
				AddClip(clip, clip.name);
			}
			return Play(clip.name);
		}

		// No blending: the others stop and this one plays on from where it is.
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null)
			{
				Debug.Log("The animation state " + name + " could not be played because it couldn't be found!");
				return false;
			}
			CrossFade(name);
			return true;
		}

		public void CrossFade(string name)
		{
			AnimationState s = this[name];
			if (s != null && !s.enabled)
			{
				Stop();
				s.enabled = true;
			}
		}

		public void CrossFade(string name, float fadeLength)
		{
			CrossFade(name);
		}

		public void Stop()
		{
			foreach (AnimationState s in states)
			{
				s.enabled = false;
				s.time = 0f;
			}
		}

		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s != null)
			{
				s.enabled = false;
				s.time = 0f;
			}
		}

		internal override void tick(float dt)
		{
			foreach (AnimationState s in states)
			{
				if (!s.enabled)
				{
					continue;
				}
				s.time += dt * s.speed;
				WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				if (s.time >= s.length && mode != WrapMode.Loop)
				{
					s.enabled = false;
					s.time = 0f;
				}
			}
		}
	}
}
