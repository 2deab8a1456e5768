// Stand-in for the Unity engine (UnityEngine): not Unity, only the members that the scripts call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		internal bool m_destroyed;
		public virtual string name { get; set; }

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) {
			Engine.s_destroyed.Add(obj);
		}

		public static implicit operator bool(Object obj) {
			return (object)obj != null && !obj.m_destroyed;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> m_components = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.s_objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public T AddComponent<T>() where T : Component, new() {
			var component = new T();
			component.gameObject = this;
			m_components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			foreach (var component in m_components)
				if (component is T)
					return (T)component;
			return null;
		}

		/// <summary>
		/// Calls the method of that name, private ones too, on every script of the object.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (var component in m_components.ToArray())
				if (component is MonoBehaviour)
					Engine.Call(component, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		internal bool m_started;

		/// <summary>
		/// Runs the routine to its first yield now; the engine's frames run the rest.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			var coroutine = new Coroutine(this, routine);
			Engine.s_coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}
	}

	/// <summary>
	/// `yield return null` waits one frame; yielding another Coroutine waits until that one ends.
	/// </summary>
	public class Coroutine {
		internal readonly MonoBehaviour m_owner;
		readonly IEnumerator m_routine;
		internal Coroutine m_waitFor;
		Coroutine m_parent;
		internal int m_frame;
		internal bool m_done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			m_owner = owner;
			m_routine = routine;
		}

		internal void Step() {
			m_frame = Engine.s_frame;
			if (!m_owner || !m_routine.MoveNext()) {
				m_done = true;
				if (m_parent != null)
					m_parent.Step();
				return;
			}
			m_waitFor = m_routine.Current as Coroutine;
			if (m_waitFor != null) {
				if (m_waitFor.m_done)
					Step();
				else
					m_waitFor.m_parent = this;
			}
		}
	}
}
