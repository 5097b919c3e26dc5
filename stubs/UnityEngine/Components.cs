// Stand-in for the Unity engine (not the engine itself): the built-in components the scripts
// use. Sprites and clips are named placeholders; the animator, speaker and physics do the little
// that the scripts expect of them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object
	{
		public Sprite(string name)
		{
			this.name = name;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		internal bool visible;
	}

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("[sound] " + (clip == null ? "none" : clip.name));
		}
	}

	/// <summary>
	/// One event of an animation clip: at time seconds into the state, functionName is sent to
	/// the object like SendMessage, with parameter when it has one.
	/// </summary>
	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public object parameter;
	}

	public class Animator : Component
	{
		public string defaultState;
		public Dictionary<string, AnimationEvent[]> clips = new Dictionary<string, AnimationEvent[]>();
		public string currentState { get; private set; }
		float stateTime;

		/// <summary>
		/// Starts the state, unless it is already playing.
		/// </summary>
		public void Play(string stateName)
		{
			if (stateName == currentState)
				return;
			Console.WriteLine("[anim] " + gameObject.name + ": " + stateName);
			Begin(stateName);
		}

		internal void Begin(string stateName)
		{
			currentState = stateName;
			stateTime = 0;
		}

		internal void Advance(float deltaTime)
		{
			string state = currentState;
			float from = stateTime;
			stateTime += deltaTime;
			AnimationEvent[] events;
			if (state == null || !clips.TryGetValue(state, out events))
				return;
			foreach (AnimationEvent e in events)
			{
				if (currentState != state || gameObject.destroyed || !gameObject.activeInHierarchy)
					return;
				if (e.time >= from && e.time < stateTime)
					Engine.Message(gameObject, e.functionName, e.parameter, e.parameter != null);
			}
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;

		/// <summary>
		/// Mass 1, one physics step of 0.02 s; a kinematic body ignores forces.
		/// </summary>
		public void AddForce(Vector2 force)
		{
			if (!isKinematic)
				velocity = velocity + force * 0.02f;
		}
	}

	public abstract class Collider2D : Component
	{
		public bool isTrigger;

		public abstract Bounds bounds { get; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		public override Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(size.x * Math.Abs(scale.x), size.y * Math.Abs(scale.y), 0));
			}
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public float distance;
	}

	public static class Physics2D
	{
		/// <summary>
		/// Every active collider that the segment crosses, nearest first.
		/// </summary>
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
		{
			var hits = new List<RaycastHit2D>();
			foreach (Collider2D c in Engine.Live<Collider2D>())
			{
				Bounds b = c.bounds;
				float near = 0, far = distance;
				if (Slab(origin.x, direction.x, b.min.x, b.max.x, ref near, ref far)
					&& Slab(origin.y, direction.y, b.min.y, b.max.y, ref near, ref far))
					hits.Add(new RaycastHit2D { collider = c, distance = near });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
		{
			if (direction == 0)
				return origin >= min && origin <= max;
			float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}
}
