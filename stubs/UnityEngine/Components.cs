// Stand-in for Unity's built-in components: an orthographic Camera at 1 world unit a pixel, BoxCollider
// triggers, AudioSource, legacy Animation, ParticleSystem, GUIText. Not Unity's code; written from the callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>An orthographic camera centred on its position, one world unit a screen pixel.</summary>
	public class Camera : Behaviour
	{
		public int cullingMask = -1;

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + position.x - Screen.width * 0.5f, c.y + position.y - Screen.height * 0.5f, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(position.x - c.x + Screen.width * 0.5f, position.y - c.y + Screen.height * 0.5f, position.z - c.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 s = WorldToScreenPoint(position);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}
	}

	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		internal virtual bool Bounds(out Vector3 min, out Vector3 max)
		{
			min = max = Vector3.zero;
			return false;
		}
	}

	/// <summary>A box: world position plus center, size times scale; overlaps are tested in x and y.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override bool Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 scale = transform.lossyScale;
			// The half size ignores z and the object's rotation, so the box stays axis-aligned in
			// x and y. Unity's BoxCollider rotates with its transform and has depth.
			Vector3 half = new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), 0f) * 0.5f;
			Vector3 middle = transform.TransformPoint(center);
			min = middle - half;
			max = middle + half;
			return true;
		}
	}

	/// <summary>Sends OnTriggerEnter(other) to both objects when two active, enabled colliders begin to overlap;
	/// a collider switched off ends its contacts, so it enters again when it comes back overlapping.</summary>
	internal static class Physics
	{
		static Dictionary<long, KeyValuePair<Collider, Collider>> touching = new Dictionary<long, KeyValuePair<Collider, Collider>>();

		internal static void Reset() { touching.Clear(); }

		static bool Active(Collider c)
		{
			return !c.destroyed && c.enabled && !c.owner.isPrefab && c.gameObject.activeInHierarchy;
		}

		internal static void Step()
		{
			Engine.colliders.RemoveAll(c => c.destroyed);
			List<Collider> active = new List<Collider>();
			List<Vector3> mins = new List<Vector3>();
			List<Vector3> maxs = new List<Vector3>();
			foreach (Collider c in Engine.colliders)
			{
				Vector3 min, max;
				if (!Active(c) || !c.Bounds(out min, out max)) continue;
				active.Add(c);
				mins.Add(min);
				maxs.Add(max);
			}
			Dictionary<long, KeyValuePair<Collider, Collider>> now = new Dictionary<long, KeyValuePair<Collider, Collider>>();
			List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < active.Count; i++)
				for (int j = i + 1; j < active.Count; j++)
				{
					if (active[i].owner == active[j].owner) continue;
					// Any two overlapping colliders count here. Unity sends OnTriggerEnter only
					// when one of them is a trigger and a Rigidbody is involved. Unity also sends
					// OnTriggerExit, which never happens here.
					if (mins[i].x > maxs[j].x || mins[j].x > maxs[i].x || mins[i].y > maxs[j].y || mins[j].y > maxs[i].y) continue;
					int a = active[i].GetInstanceID(), b = active[j].GetInstanceID();
					long key = a < b ? ((long)a << 32) | (uint)b : ((long)b << 32) | (uint)a;
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(active[i], active[j]);
					now[key] = pair;
					if (!touching.ContainsKey(key)) entered.Add(pair);
				}
			touching = now;
			foreach (KeyValuePair<Collider, Collider> pair in entered)
			{
				if (pair.Key.destroyed || pair.Value.destroyed) continue;
				pair.Key.gameObject.SendMessage("OnTriggerEnter", pair.Value);
				pair.Value.gameObject.SendMessage("OnTriggerEnter", pair.Key);
			}
			foreach (KeyValuePair<long, KeyValuePair<Collider, Collider>> contact in new List<KeyValuePair<long, KeyValuePair<Collider, Collider>>>(touching))
				if (!Active(contact.Value.Key) || !Active(contact.Value.Value)) touching.Remove(contact.Key);
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;

		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		[SerializeField] bool playing;

		public bool isPlaying { get { return playing; } }

		/// <summary>
		/// Nothing ends the play, so isPlaying stays true until Stop even for a clip that does not
		/// loop. In Unity it turns false when such a clip ends.
		/// </summary>
		public void Play() { playing = clip != null; }

		public void Stop() { playing = false; }

		public void PlayOneShot(AudioClip clip) { }
	}

	[Serializable]
	public class AnimationState
	{
		public string name;
		public float length;
		public float speed = 1f;
		public float time;
		public bool loop;
		[NonSerialized] internal bool playing;
	}

	/// <summary>Legacy animation: named clips with a length, played forward or backward as speed says.</summary>
	public class Animation : Behaviour
	{
		public List<AnimationState> clips = new List<AnimationState>();

		/// <summary>Engine-side setup (the host's scene): adds a clip of that length.</summary>
		public AnimationState AddClip(string clipName, float length)
		{
			AnimationState state = new AnimationState { name = clipName, length = length };
			clips.Add(state);
			return state;
		}

		public AnimationState this[string name]
		{
			get { return clips.Find(c => c.name == name); }
		}

		public bool isPlaying { get { return clips.Exists(c => c.playing); } }

		public bool IsPlaying(string name)
		{
			AnimationState state = this[name];
			return state != null && state.playing;
		}

		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null) return false;
			foreach (AnimationState other in clips) other.playing = false;
			state.playing = true;
			return true;
		}

		public bool Play()
		{
			// Unity's Play() plays the default clip. This stub plays the first clip in the list.
			return clips.Count > 0 && Play(clips[0].name);
		}

		public void Stop()
		{
			foreach (AnimationState state in clips) state.playing = false;
		}

		internal override bool Ticks { get { return true; } }

		internal override void Tick(float deltaTime)
		{
			if (!enabled) return;
			foreach (AnimationState state in clips)
			{
				if (!state.playing) continue;
				state.time += deltaTime * state.speed;
				bool ended = state.speed >= 0f ? state.time >= state.length : state.time <= 0f;
				if (!ended) continue;
				if (state.loop)
				{
					state.time = state.speed >= 0f ? state.time - state.length : state.time + state.length;
					continue;
				}
				state.playing = false;
				state.time = 0f;
			}
		}
	}

	/// <summary>Plays for its duration (or until stopped when it loops); alive while playing.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool loop;
		[NonSerialized] bool playing;
		[NonSerialized] float time;

		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; time = 0f; }

		public void Play(bool withChildren)
		{
			Play();
			if (withChildren) ForChildren(p => p.Play());
		}

		public void Stop() { playing = false; }

		public void Clear() { }

		/// <summary>
		/// This stub has no particles, so it is alive only while playing. Unity stays alive after
		/// Stop while emitted particles remain.
		/// </summary>
		public bool IsAlive() { return playing; }

		public bool IsAlive(bool withChildren)
		{
			if (playing) return true;
			bool alive = false;
			if (withChildren) ForChildren(p => alive |= p.IsAlive(true));
			return alive;
		}

		void ForChildren(Action<ParticleSystem> action)
		{
			foreach (Transform child in transform.children)
			{
				ParticleSystem p = child.GetComponent<ParticleSystem>();
				if (p != null) action(p);
			}
		}

		internal override bool Ticks { get { return true; } }

		internal override void Tick(float deltaTime)
		{
			if (!playing) return;
			time += deltaTime;
			if (!loop && time >= duration) playing = false;
		}
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class Texture : Object { }

	public enum TextureFormat { RGB24 }

	public class Texture2D : Texture
	{
		byte[] data = new byte[0];

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { }

		public bool LoadImage(byte[] data)
		{
			this.data = data;
			return true;
		}

		/// <summary>
		/// The bytes given to LoadImage come back unchanged, with no decoding or PNG encoding as in
		/// Unity.
		/// </summary>
		public byte[] EncodeToPNG() { return data; }
	}

	/// <summary>No network here: a file:// URL is read; any other ends at once with an error.</summary>
	public class WWW : YieldInstruction
	{
		public WWW(string url)
		{
			const string file = "file://";
			if (url.StartsWith(file) && System.IO.File.Exists(url.Substring(file.Length)))
				bytes = System.IO.File.ReadAllBytes(url.Substring(file.Length));
			else
				error = "no network: " + url;
		}

		public string error { get; private set; }

		public byte[] bytes { get; private set; }

		public bool isDone { get { return true; } }

		public void LoadImageIntoTexture(Texture2D tex)
		{
			if (bytes != null) tex.LoadImage(bytes);
		}
	}
}
