// Stand-in for the Unity engine (not the engine itself): the player loop that the host drives.
// It loads scenes through the host's builder, wakes objects, runs frames (Start, Update,
// coroutines, animation events, bodies, triggers, visibility) and destroys objects at the end
// of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameStep = 1f / 60f;

		/// <summary>
		/// Builds scene N: creates and wires its objects. They wake once it returns.
		/// </summary>
		public static Action<int> SceneBuilder;
		public static int loadedScene { get; private set; }
		internal static double time;
		static int frame;
		static int suspend;
		static int? pendingScene;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public double time;
			public bool stopped;
		}

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<GameObject, double>> destroyQueue = new List<KeyValuePair<GameObject, double>>();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

		/// <summary>
		/// The objects of the loaded scene, with those kept through loads, in creation order.
		/// </summary>
		public static IEnumerable<GameObject> Objects
		{
			get { return objects.ToArray(); }
		}

		internal static void Join(GameObject g)
		{
			g.inScene = true;
			objects.Add(g);
		}

		/// <summary>
		/// Takes an object and its children out of the scene: no frame touches it again.
		/// </summary>
		public static void Prefab(GameObject g)
		{
			g.inScene = false;
			objects.Remove(g);
			foreach (Transform child in g.transform.children)
				Prefab(child.gameObject);
		}

		/// <summary>
		/// Destroys everything, scene and kept objects alike, as a restart of the game does.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null)
					Kill(g);
			routines.Clear();
			destroyQueue.Clear();
			contacts.Clear();
			pendingScene = null;
			Time.timeScale = 1f;
			time = 0;
			frame = 0;
			Input.Clear();
		}

		internal static void RequestScene(int index)
		{
			pendingScene = index;
		}

		public static void LoadScene(int index)
		{
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null && !g.persistent)
					Kill(g);
			loadedScene = index;
			suspend++;
			SceneBuilder(index);
			suspend--;
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null && g.activeSelf)
					HierarchyChanged(g, true);
			ProcessDestroys();
		}

		public static void Press(KeyCode key)
		{
			Input.keys.Add(key);
			Step();
		}

		/// <summary>
		/// A tap at screen pixels, origin bottom left.
		/// </summary>
		public static void Tap(float x, float y)
		{
			Input.mouse = true;
			Input.mousePosition = new Vector3(x, y, 0);
			Step();
		}

		/// <summary>
		/// Runs one frame; a button press, when given, runs after the behaviours' Update, as the
		/// UI's event system does.
		/// </summary>
		public static void Step(Action press = null)
		{
			frame++;
			time += FrameStep * Time.timeScale;
			MonoBehaviour[] live = Live<MonoBehaviour>().Where(b => b.awoken).ToArray();
			foreach (MonoBehaviour b in live)
				if (!b.started && Alive(b))
				{
					b.started = true;
					Call(b, "Start", null, false);
				}
			foreach (MonoBehaviour b in live)
				if (b.started && Alive(b))
					Call(b, "Update", null, false);
			if (press != null)
				press();

			foreach (Routine r in routines.ToArray())
				if (!r.stopped && frame >= r.frame && time + 1e-6 >= r.time && !Advance(r))
					r.stopped = true;
			routines.RemoveAll(r => r.stopped);

			foreach (Animator a in Live<Animator>())
				a.Advance(Time.deltaTime);
			foreach (Rigidbody2D body in Live<Rigidbody2D>())
				body.transform.position = body.transform.position + (Vector3)(body.velocity * Time.deltaTime);
			Triggers();
			foreach (SpriteRenderer r in Live<SpriteRenderer>())
			{
				Vector3 p = r.transform.position;
				bool inside = Math.Abs(p.x) <= 9 && Math.Abs(p.y) <= 5;
				if (r.visible && !inside)
					Send(r.gameObject, "OnBecameInvisible", null, false);
				r.visible = inside;
			}

			ProcessDestroys();
			if (pendingScene != null)
			{
				int index = pendingScene.Value;
				pendingScene = null;
				LoadScene(index);
			}
			Input.Clear();
		}

		static bool Alive(Behaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		internal static T[] Live<T>()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		/// <summary>
		/// Two colliders whose bounds overlap, at least one a trigger, get OnTriggerEnter2D when
		/// they start to overlap and OnTriggerExit2D when they stop.
		/// </summary>
		static void Triggers()
		{
			Collider2D[] colliders = Live<Collider2D>();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Bounds p = a.bounds, q = b.bounds;
					if ((a.isTrigger || b.isTrigger) && p.min.x < q.max.x && p.max.x > q.min.x && p.min.y < q.max.y && p.max.y > q.min.y)
						now.Add((a, b));
				}
			foreach (var pair in now)
				if (!contacts.Contains(pair))
				{
					Send(pair.Item1.gameObject, "OnTriggerEnter2D", pair.Item2, true);
					Send(pair.Item2.gameObject, "OnTriggerEnter2D", pair.Item1, true);
				}
			foreach (var pair in contacts)
				if (!now.Contains(pair) && pair.Item1 != null && pair.Item2 != null)
				{
					Send(pair.Item1.gameObject, "OnTriggerExit2D", pair.Item2, true);
					Send(pair.Item2.gameObject, "OnTriggerExit2D", pair.Item1, true);
				}
			contacts = now;
		}

		internal static Component Add(GameObject g, Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = g;
			g.components.Add(c);
			if (g.inScene && suspend == 0 && g.activeInHierarchy)
				Enable(c);
			return c;
		}

		static void Enable(Component c)
		{
			if (c is Animator animator)
				animator.Begin(animator.defaultState);
			if (!(c is MonoBehaviour b))
				return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake", null, false);
			}
			if (b.enabled && !b.enableCalled && !b.destroyed && b.gameObject.activeInHierarchy)
			{
				b.enableCalled = true;
				Call(b, "OnEnable", null, false);
			}
		}

		static void Disable(Component c)
		{
			if (!(c is MonoBehaviour b))
				return;
			StopCoroutines(b);
			if (b.enableCalled)
			{
				b.enableCalled = false;
				Call(b, "OnDisable", null, false);
			}
		}

		internal static void HierarchyChanged(GameObject g, bool on)
		{
			if (!g.inScene || suspend > 0)
				return;
			foreach (Component c in g.components.ToArray())
				if (on)
					Enable(c);
				else
					Disable(c);
			foreach (Transform child in g.transform.children.ToArray())
				if (child.gameObject.activeSelf)
					HierarchyChanged(child.gameObject, on);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!b.gameObject.inScene || !b.awoken || !b.gameObject.activeInHierarchy)
				return;
			if (b.enabled)
				Enable(b);
			else
				Disable(b);
		}

		/// <summary>
		/// Copies the object with its children; fields that point into the copied hierarchy point
		/// at the copies. The copy wakes at once.
		/// </summary>
		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			suspend++;
			GameObject copy = Clone(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component from && !(from is Transform))
					for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							f.SetValue(pair.Value, Remap(f.GetValue(from), map));
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			suspend--;
			if (copy.activeInHierarchy)
				HierarchyChanged(copy, true);
			return copy;
		}

		static GameObject Clone(GameObject g, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(g.name);
			copy.tag = g.tag;
			copy.SetActive(g.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = g.transform.localPosition;
			copy.transform.localRotation = g.transform.localRotation;
			copy.transform.localScale = g.transform.localScale;
			map[g] = copy;
			map[g.transform] = copy.transform;
			foreach (Component c in g.components)
				if (!(c is Transform))
					map[c] = Add(copy, c.GetType());
			foreach (Transform child in g.transform.children)
				Clone(child.gameObject, copy.transform, map);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object copy;
			if (value is Object o && map.TryGetValue(o, out copy))
				return copy;
			if (value is Object[] array)
			{
				array = (Object[])array.Clone();
				for (int i = 0; i < array.Length; i++)
					if (!(array[i] is null) && map.TryGetValue(array[i], out copy))
						array[i] = copy;
				return array;
			}
			return value;
		}

		internal static void Destroy(GameObject g, float t)
		{
			destroyQueue.Add(new KeyValuePair<GameObject, double>(g, time + t));
		}

		static void ProcessDestroys()
		{
			foreach (var entry in destroyQueue.ToArray())
				if (time + 1e-6 >= entry.Value)
				{
					destroyQueue.Remove(entry);
					Kill(entry.Key);
				}
		}

		/// <summary>
		/// A destroyed object takes its children and their coroutines with it.
		/// </summary>
		static void Kill(GameObject g)
		{
			if (g.destroyed)
				return;
			if (g.transform.parent != null)
				g.transform.parent.children.Remove(g.transform);
			KillTree(g);
		}

		static void KillTree(GameObject g)
		{
			g.destroyed = true;
			g.inScene = false;
			objects.Remove(g);
			foreach (Component c in g.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour b)
					StopCoroutines(b);
			}
			foreach (Transform child in g.transform.children)
				KillTree(child.gameObject);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			if (Advance(r))
				routines.Add(r);
		}

		/// <summary>
		/// Runs one step; null waits a frame, WaitForSeconds that many seconds of scaled time.
		/// </summary>
		static bool Advance(Routine r)
		{
			try
			{
				if (!r.body.MoveNext())
					return false;
			}
			catch (Exception e)
			{
				Report(e);
				return false;
			}
			r.frame = frame + 1;
			var wait = r.body.Current as WaitForSeconds;
			r.time = wait == null ? 0 : time + wait.seconds;
			return true;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Routine r in routines)
				if (r.owner == (object)owner)
					r.stopped = true;
		}

		/// <summary>
		/// Sends a message to every behaviour of the object; says so when none has the method.
		/// </summary>
		internal static void Message(GameObject g, string methodName, object value, bool hasValue)
		{
			if (!Send(g, methodName, value, hasValue))
				Debug.Log("SendMessage " + methodName + " has no receiver on " + g.name);
		}

		internal static bool Send(GameObject g, string methodName, object value, bool hasValue)
		{
			bool found = false;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour b && Call(b, methodName, value, hasValue))
					found = true;
			return found;
		}

		/// <summary>
		/// Looks the method up by name on the runtime type, most derived class first, public or
		/// not. A method returning IEnumerator starts as a coroutine.
		/// </summary>
		internal static bool Call(MonoBehaviour target, string methodName, object value, bool hasValue)
		{
			var key = (target.GetType(), methodName, hasValue);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = target.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= (hasValue ? 1 : 0));
				methods[key] = method;
			}
			if (method == null)
				return false;
			ParameterInfo[] parameters = method.GetParameters();
			object[] args = null;
			if (parameters.Length == 1)
			{
				Type type = parameters[0].ParameterType;
				args = new[] { value is IConvertible && type.IsPrimitive ? Convert.ChangeType(value, type) : value };
			}
			try
			{
				if (method.Invoke(target, args) is IEnumerator routine)
					StartCoroutine(target, routine);
			}
			catch (Exception e)
			{
				Report(e);
			}
			return true;
		}

		/// <summary>
		/// A script's exception is printed and play goes on, as in the engine's console.
		/// </summary>
		static void Report(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
		}
	}
}
