// Stand-in for Unity's player loop, driven by the host one frame (1/30 s) at a time: new
// components get Awake, OnEnable and Start, then Update runs, coroutines resume (those of a
// destroyed object stop), destroys and a pending scene load happen. Lifecycle and message
// methods are found by name, private too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> pending = new List<Component>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<MonoBehaviour> awaitingStart = new List<MonoBehaviour>();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		internal static string sceneToLoad;

		/// <summary>Every object of the scene, children included, in the order they were made.</summary>
		public static IReadOnlyList<GameObject> Objects { get { return objects; } }

		public static string PathOf(Transform t)
		{
			return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
		}

		/// <summary>Registers the code that builds a scene's objects for Application.LoadLevel.</summary>
		public static void RegisterScene(string name, Action builder) { sceneBuilders[name] = builder; }

		/// <summary>Loads a scene at once: every object not kept across loads is removed, then the builder runs.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToList())
				if (go.transform.parent == null && !go.keep)
					Remove(go);
			Application.loadedLevelName = name;
			sceneBuilders[name]();
		}

		/// <summary>Drops every object and timer, for a fresh start in the same process.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList())
				Remove(go);
			pending.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			awaitingStart.Clear();
			sceneToLoad = null;
			Time.time = 0f;
			PlayerPrefs.Reload();
		}

		public static void Frame()
		{
			// Every frame advances game time by exactly 1/30 s, unlike Unity, whose deltaTime is
			// measured from the real frame.
			Time.deltaTime = 1f / 30f;
			Time.time += Time.deltaTime;
			List<Component> ready = pending.Where(c => !c.destroyed && c.gameObject.activeInHierarchy).ToList();
			pending.RemoveAll(ready.Contains);
			foreach (Component c in ready)
				CallIfPresent(c, "Awake");
			foreach (MonoBehaviour b in ready.OfType<MonoBehaviour>())
			{
				if (b.enabled)
					CallIfPresent(b, "OnEnable");
				awaitingStart.Add(b);
			}
			foreach (MonoBehaviour b in awaitingStart.ToList())
			{
				if (b.enabled && !b.destroyed)
				{
					awaitingStart.Remove(b);
					b.started = true;
					CallIfPresent(b, "Start");
				}
			}
			foreach (GameObject go in objects.ToList())
				if (go.activeInHierarchy && !go.destroyed)
					foreach (Component c in go.components.ToList())
						if (c is Behaviour b && b.enabled && (!(c is MonoBehaviour m) || m.started) && !c.destroyed)
							CallIfPresent(c, "Update");
			Input.EndFrame();
			// A coroutine started during this frame's Update that yielded null resumes again here
			// in the same frame, unlike Unity, which waits a frame. WaitForEndOfFrame here waits
			// for the next frame.
			foreach (Coroutine co in coroutines.ToList())
				if (!co.done && !co.owner.destroyed && IsReady(co))
					Step(co);
			coroutines.RemoveAll(co => co.done || co.owner.destroyed);
			foreach (Object o in destroyQueue.ToList())
			{
				if (o is GameObject go)
					Remove(go);
				else if (o is Component c)
				{
					c.gameObject.components.Remove(c);
					c.destroyed = true;
				}
			}
			destroyQueue.Clear();
			if (sceneToLoad != null)
			{
				string name = sceneToLoad;
				sceneToLoad = null;
				LoadScene(name);
			}
		}

		/// <summary>
		/// Removal only sets the destroyed flags and calls no OnDisable or OnDestroy, unlike Unity.
		/// </summary>
		static void Remove(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToList())
				Remove(child.gameObject);
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
			objects.Remove(go);
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine co = new Coroutine { owner = owner, methodName = methodName };
			co.stack.Push(routine);
			Step(co);
			if (!co.done)
				coroutines.Add(co);
			return co;
		}

		static bool IsReady(Coroutine co)
		{
			switch (co.waitFor)
			{
			case WaitForSeconds _:
				return Time.time >= co.resumeAt - 0.0001;
			case Coroutine inner:
				return inner.done;
			case WWW www:
				// The frame lasts until the transfer ends, so a run's timing does not depend on the network.
				www.task.Wait(TimeSpan.FromSeconds(30));
				return www.isDone;
			default:
				return true;
			}
		}

		static void Step(Coroutine co)
		{
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Report(e);
					co.done = true;
					return;
				}
				if (co.done)
					return;
				if (!moved)
				{
					co.stack.Pop();
					continue;
				}
				if (top.Current is IEnumerator nested)
				{
					co.stack.Push(nested);
					continue;
				}
				co.waitFor = top.Current;
				if (top.Current is WaitForSeconds wait)
					co.resumeAt = Time.time + wait.seconds;
				return;
			}
			co.done = true;
		}

		/// <summary>Copies an object and its children: each script gets a new instance with its public fields copied.</summary>
		internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			RectTransform from = (RectTransform)source.transform, to = (RectTransform)copy.transform;
			if (parent != null)
			{
				to.parent = parent;
			}
			to.localPosition = from.localPosition;
			to.localScale = from.localScale;
			to.eulerAngles = from.eulerAngles;
			to.sizeDelta = from.sizeDelta;
			to.pivot = from.pivot;
			to.anchorMin = from.anchorMin;
			foreach (Component c in source.components)
				if (!(c is Transform))
					map[c] = copy.AddComponent(c.GetType());
			foreach (Transform child in source.transform.children)
				Clone(child.gameObject, copy.transform, map);
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				// Only public fields are copied, unlike Unity's Instantiate, which also copies
				// private fields marked SerializeField.
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(c);
						if (value is Object o && map.ContainsKey(o))
							value = map[o];
						else if (value is IList list && value.GetType().IsGenericType)
							value = Activator.CreateInstance(value.GetType(), list);
						f.SetValue(map[c], value);
					}
			}
			return copy;
		}

		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
		{
			if (!methods.TryGetValue((type, name, parameterCount), out MethodInfo found))
				methods[(type, name, parameterCount)] = found = SearchMethod(type, name, parameterCount);
			return found;
		}

		static MethodInfo SearchMethod(Type type, string name, int parameterCount)
		{
			for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
				foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Count(p => !p.IsOptional) <= parameterCount && m.GetParameters().Length >= parameterCount)
						return m;
			return null;
		}

		static void CallIfPresent(Component c, string name)
		{
			MethodInfo m = FindMethod(c.GetType(), name, 0);
			if (m != null)
				Call(c, m, null);
		}

		/// <summary>Invokes a script method; without arguments its optional parameters take their defaults.</summary>
		internal static void Call(Component c, MethodInfo m, object[] args)
		{
			if (args == null && m.GetParameters().Length > 0)
				args = m.GetParameters().Select(p => p.DefaultValue).ToArray();
			try
			{
				object result = m.Invoke(c, args);
				if (result is IEnumerator routine && c is MonoBehaviour b)
					StartCoroutine(b, routine, m.Name);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		internal static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value))
				return value;
			return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		static void Report(Exception e)
		{
			Debug.LogError(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
		}
	}
}
