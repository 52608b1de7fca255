// Stand-in for the engine's player loop: the objects of the scene, the frame (Awake, Start, Update,
// coroutines, OnGUI, end of frame) and the hooks the host program drives it by.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> coroutines = new List<Routine>();
		internal static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
		static readonly List<Action> messages = new List<Action>();
		static string nextScene;

		// The host lays out a scene by its name; Application.Quit sets QuitRequested.
		public static Action<string> LayScene;
		public static bool QuitRequested;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resumeAt;
			public int frame;
		}

		// Ends every object of the current scene, then lays out the named one.
		public static void Load(string scene)
		{
			objects.ToList().ForEach(o => o.End());
			coroutines.Clear();
			doomed.Clear();
			LayScene(scene);
		}

		// A message sent from outside the engine reaches the named object in the next frame.
		public static void Send(string objectName, string methodName, object value)
		{
			messages.Add(() => GameObject.Find(objectName)?.SendMessage(methodName, value));
		}

		public static void Press(KeyCode key)
		{
			Input.down.Add(key);
			Frame();
		}

		public static void Run(float seconds)
		{
			for (int frames = Mathf.RoundToInt(seconds / Time.deltaTime); frames > 0 && !QuitRequested; frames--)
				Frame();
		}

		public static void Frame()
		{
			Time.frameCount++;
			var sent = messages.ToList();
			messages.Clear();
			sent.ForEach(Try);
			var live = Live();
			foreach (var b in live.Where(b => !b.awoken))
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			foreach (var b in live.Where(b => b.enabled && !b.started && !b.destroyed))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (var b in live.Where(b => b.enabled && !b.destroyed))
				Call(b, "Update");
			Step(r => r.frame < Time.frameCount && !(r.body.Current is WaitForEndOfFrame) && Time.time >= r.resumeAt && !(r.body.Current is WWW www && !www.isDone));
			GUI.Begin();
			foreach (var b in Live().Where(b => b.enabled))
				Call(b, "OnGUI");
			GUI.clicked = null;
			Step(r => r.body.Current is WaitForEndOfFrame);
			foreach (var d in doomed.Where(d => d.at <= Time.time).ToList())
			{
				doomed.Remove(d);
				if (d.obj is GameObject go)
					go.End();
				else if (d.obj is Component c && c.gameObject.components.Remove(c))
					c.destroyed = true;
			}
			Input.down.Clear();
			if (nextScene != null)
			{
				string scene = nextScene;
				nextScene = null;
				Load(scene);
				Frame();
			}
		}

		internal static void LoadLevel(string scene) { nextScene = scene; }

		static List<Behaviour> Live()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Behaviour>().ToList();
		}

		// An exception in a script is logged, and the frame goes on.
		static void Try(Action action)
		{
			try { action(); }
			catch (Exception e) { Debug.Log((e is TargetInvocationException ? e.InnerException : e).ToString()); }
		}

		static void Call(Behaviour b, string method)
		{
			var m = b.GetType().GetMethod(method, AnyInstance, null, Type.EmptyTypes, null);
			if (m != null)
				Try(() => m.Invoke(b, null));
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			coroutines.Add(r);
			MoveNext(r);
		}

		static void Step(Func<Routine, bool> ready)
		{
			foreach (var r in coroutines.ToList())
				if (r.owner.destroyed)
					coroutines.Remove(r);
				else if (coroutines.Contains(r) && ready(r))
					MoveNext(r);
		}

		static void MoveNext(Routine r)
		{
			bool more = false;
			r.frame = Time.frameCount;
			Try(() => more = r.body.MoveNext());
			if (!more)
				coroutines.Remove(r);
			else if (r.body.Current is WaitForSeconds wait)
				r.resumeAt = Time.time + wait.seconds;
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }
}
