// Stand-in for the Unity engine's object model: UnityEngine.Object with Unity's null semantics,
// GameObject, Component, Transform, Behaviour and MonoBehaviour with the messages and coroutines
// that Unity sends. It lets the game's scripts run outside Unity; it is not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's object model so game scripts run outside the engine: Object with Unity's
	/// null equality, GameObject trees of components, Instantiate, and the Awake, OnEnable and
	/// OnDisable messages and coroutines sent to behaviours.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type _requiredComponent) { m_Type0 = _requiredComponent; }
	}

	public class Object
	{
		// Every live GameObject and Component, in creation order, inactive ones too
		internal static readonly List<Object> all = new List<Object>();
		// While a copy is being built, no message is sent
		internal static int building;
		internal bool destroyed;

		public virtual string name { get; set; }

		static bool Alive(Object _o) { return !ReferenceEquals(_o, null) && !_o.destroyed; }
		public static implicit operator bool(Object _o) { return Alive(_o); }
		public static bool operator ==(Object _a, Object _b) { return (Alive(_a) || Alive(_b)) ? ReferenceEquals(_a, _b) : true; }
		public static bool operator !=(Object _a, Object _b) { return !(_a == _b); }
		public override bool Equals(object _o) { return _o is Object lO ? this == lO : (_o == null && !Alive(this)); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object _obj)
		{
			// Destruction is immediate here: behaviours get OnDisable and the object leaves every
			// lookup before Destroy returns, whereas Unity delays the actual destruction until
			// after the current Update loop.
			if (!Alive(_obj)) return;
			if (_obj is GameObject lGo) lGo.DestroyTree();
			else if (_obj is Component lC) lC.DestroyComponent();
			else _obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object _target)
		{
			GameObject lGo = _target as GameObject ?? (_target as Component)?.gameObject;
			// Only a root object is kept; Unity warns for a child and keeps nothing
			if (lGo && lGo.transform.parent == null) lGo.keepOnLoad = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return all.OfType<T>().Where(o => (o as GameObject ?? (o as Component).gameObject).activeInHierarchy).ToArray();
		}

		// A deep copy of the original's GameObject tree: serialized fields are copied and references
		// inside the tree point at the copy, as Unity's Instantiate does
		public static T Instantiate<T>(T _original, Transform _parent = null) where T : Object
		{
			GameObject lSource = _original as GameObject ?? (_original as Component).gameObject;
			var lMap = new Dictionary<Object, Object>();
			building++;
			GameObject lCopy;
			try
			{
				lCopy = CloneTree(lSource, lMap);
				foreach (var lPair in lMap)
					if (lPair.Key is Component) CopyFields(lPair.Key, lPair.Value, lMap);
				lCopy.name = lSource.name + "(Clone)";
				lCopy.transform.SetParentRaw(_parent);
			}
			finally { building--; }
			lCopy.RefreshTree();
			return (T)lMap[_original];
		}

		static GameObject CloneTree(GameObject _source, Dictionary<Object, Object> _map)
		{
			GameObject lCopy = new GameObject(_source.name);
			lCopy.active = _source.active;
			_map[_source] = lCopy;
			_map[_source.transform] = lCopy.transform;
			foreach (Component lC in _source.components)
				if (!(lC is Transform)) _map[lC] = lCopy.AddComponentRaw(lC.GetType());
			foreach (Transform lChild in _source.transform.children)
				CloneTree(lChild.gameObject, _map).transform.SetParentRaw(lCopy.transform);
			return lCopy;
		}

		static void CopyFields(Object _from, Object _to, Dictionary<Object, Object> _map)
		{
			for (Type lT = _from.GetType(); lT != typeof(Object); lT = lT.BaseType)
				foreach (FieldInfo lF in lT.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (lF.IsDefined(typeof(NonSerializedAttribute)) || lF.IsInitOnly || !(lF.IsPublic || lF.IsDefined(typeof(SerializeField)))) continue;
					// Apart from UnityEngine.Object references, arrays of them and events, a value
					// such as a List or a serializable class is set by reference, so clone and
					// original share it; Unity serializes such fields and gives the clone its own
					// copy.
					lF.SetValue(_to, Remap(lF.GetValue(_from), _map));
				}
		}

		internal static object Remap(object _value, Dictionary<Object, Object> _map)
		{
			if (_value is Object lO) return _map.TryGetValue(lO, out Object lCopy) ? lCopy : lO;
			if (_value is Object[] lArray)
			{
				Array lNew = Array.CreateInstance(lArray.GetType().GetElementType(), lArray.Length);
				for (int i = 0; i < lArray.Length; i++) lNew.SetValue(Remap(lArray[i], _map), i);
				return lNew;
			}
			if (_value is Events.UnityEventBase lEvent) return lEvent.CopyFor(_map);
			return _value;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool keepOnLoad;

		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string _name = "GameObject")
		{
			name = _name;
			all.Add(this);
			// Every object gets a RectTransform here, where Unity gives a new GameObject a plain
			// Transform, so casting transform to RectTransform succeeds here for objects where
			// Unity's would fail.
			transform = (Transform)AddComponentRaw(typeof(RectTransform));
		}

		public static GameObject Find(string _name)
		{
			// Only an exact name matches here, so "A/B" finds nothing, unlike Unity's
			// GameObject.Find, which treats a name containing '/' as a hierarchy path.
			return all.OfType<GameObject>().FirstOrDefault(g => g.name == _name && g.activeInHierarchy);
		}

		public void SetActive(bool _value)
		{
			if (active == _value) return;
			active = _value;
			RefreshTree();
		}

		internal void RefreshTree()
		{
			foreach (Component lC in components.ToArray()) (lC as Behaviour)?.Refresh();
			foreach (Transform lChild in transform.children.ToArray()) lChild.gameObject.RefreshTree();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type _type)
		{
			foreach (RequireComponent lR in _type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(lR.m_Type0) == null) AddComponent(lR.m_Type0);
			Component lC = AddComponentRaw(_type);
			(lC as Behaviour)?.Refresh();
			return lC;
		}

		internal Component AddComponentRaw(Type _type)
		{
			Component lC = (Component)Activator.CreateInstance(_type, true);
			lC.go = this;
			components.Add(lC);
			all.Add(lC);
			return lC;
		}

		public T GetComponent<T>()
		{
			foreach (Component lC in components) if (lC is T lT) return lT;
			return default(T);
		}

		public Component GetComponent(Type _type) { return components.FirstOrDefault(c => _type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>(bool _includeInactive = false) { return GetComponentsInChildren<T>(_includeInactive).FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool _includeInactive = false)
		{
			var lResult = new List<T>();
			if (_includeInactive || activeInHierarchy)
			{
				lResult.AddRange(components.OfType<T>());
				foreach (Transform lChild in transform.children) lResult.AddRange(lChild.gameObject.GetComponentsInChildren<T>(_includeInactive));
			}
			return lResult.ToArray();
		}

		internal void DestroyTree()
		{
			active = false;
			RefreshTree();
			foreach (Transform lChild in transform.children.ToArray()) lChild.gameObject.DestroyTree();
			foreach (Component lC in components) { lC.destroyed = true; all.Remove(lC); }
			transform.SetParentRaw(null);
			destroyed = true;
			all.Remove(this);
		}

		// Ends the play session: every object goes and the clock starts again (for the tests)
		internal static void DestroyAll()
		{
			foreach (GameObject lGo in all.OfType<GameObject>().Where(g => g.transform.parent == null).ToList()) lGo.DestroyTree();
			EngineLoop.coroutines.Clear();
			Time.time = 0f;
			Time.timeScale = 1f;
		}

		// Unloads the scene: every root object that DontDestroyOnLoad did not keep is destroyed
		internal static void DestroyScene()
		{
			foreach (GameObject lGo in all.OfType<GameObject>().Where(g => g.transform.parent == null && !g.keepOnLoad).ToList())
				lGo.DestroyTree();
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go?.name; } set { go.name = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool _includeInactive = false) { return go.GetComponentInChildren<T>(_includeInactive); }
		public T[] GetComponentsInChildren<T>(bool _includeInactive = false) { return go.GetComponentsInChildren<T>(_includeInactive); }

		internal virtual void DestroyComponent()
		{
			destroyed = true;
			go.components.Remove(this);
			all.Remove(this);
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		[field: SerializeField] public Vector3 localPosition { get; set; }
		[field: SerializeField] public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

		public Vector3 position
		{
			// Only the parents' local positions are added here, while Unity also applies each
			// parent's rotation and scale.
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}
		public Transform parent { get { return parentT; } set { SetParent(value); } }
		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int _index) { return children[_index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void SetParent(Transform _parent)
		{
			SetParentRaw(_parent);
			gameObject.RefreshTree();
		}

		internal void SetParentRaw(Transform _parent)
		{
			parentT?.children.Remove(this);
			parentT = _parent;
			_parent?.children.Add(this);
		}

		// A child by name, or a path of names split by '/'; inactive children count too
		public Transform Find(string _name)
		{
			Transform lT = this;
			foreach (string lPart in _name.Split('/'))
			{
				lT = lT.children.FirstOrDefault(c => c.name == lPart);
				if (lT == null) return null;
			}
			return lT;
		}

		internal override void DestroyComponent() { }
	}

	public sealed class RectTransform : Transform
	{
		[field: SerializeField] public Vector2 anchoredPosition { get; set; }
		[field: SerializeField] public Vector2 sizeDelta { get; set; }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		internal bool awoken, isOn, started;

		public bool enabled
		{
			get { return m_Enabled; }
			set { if (m_Enabled == value) return; m_Enabled = value; Refresh(); }
		}
		public bool isActiveAndEnabled { get { return isOn; } }

		// Sends Awake the first time the object is active, then OnEnable or OnDisable as the
		// component's state changes, as Unity does
		internal void Refresh()
		{
			if (building > 0 || destroyed) return;
			bool lActive = gameObject.activeInHierarchy;
			if (lActive && !awoken)
			{
				awoken = true;
				Send("Awake");
				if (destroyed) return;
			}
			bool lOn = lActive && m_Enabled;
			if (lOn != isOn)
			{
				isOn = lOn;
				Send(lOn ? "OnEnable" : "OnDisable");
			}
			if (!lActive) EngineLoop.StopCoroutines(this);
		}

		internal override void DestroyComponent()
		{
			if (isOn) { isOn = false; Send("OnDisable"); }
			EngineLoop.StopCoroutines(this);
			base.DestroyComponent();
		}

		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		// Calls the message method however private it is; an exception is logged, not thrown
		internal void Send(string _message)
		{
			Type lType = GetType();
			if (!messages.TryGetValue((lType, _message), out MethodInfo lMethod))
			{
				for (Type lT = lType; lMethod == null && lT != typeof(Behaviour); lT = lT.BaseType)
					lMethod = lT.GetMethod(_message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[(lType, _message)] = lMethod;
			}
			if (lMethod == null) return;
			try
			{
				object lResult = lMethod.Invoke(this, null);
				if (lResult is IEnumerator lRoutine && this is MonoBehaviour lMb) lMb.StartCoroutine(lRoutine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator _routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError(string.Format("Coroutine couldn't be started because the game object '{0}' is inactive!", name));
				return null;
			}
			Coroutine lCoroutine = new Coroutine(this, _routine);
			EngineLoop.coroutines.Add(lCoroutine);
			lCoroutine.Resume();
			return lCoroutine;
		}

		public void StopCoroutine(Coroutine _routine)
		{
			if (_routine != null) _routine.done = true;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float _seconds) { seconds = _seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		object wait;
		float resumeTime;
		int frame;
		internal bool done;

		internal Coroutine(MonoBehaviour _owner, IEnumerator _routine) { owner = _owner; routine = _routine; }

		// Ready once a frame has passed and what it waits for has come: game time for
		// WaitForSeconds, the end of a nested routine, a finished operation
		internal bool Ready()
		{
			if (done || frame == EngineLoop.frameCount) return false;
			if (wait is WaitForSeconds) return Time.time >= resumeTime;
			if (wait is Coroutine lNested) return lNested.done;
			if (wait is AsyncOperation lOperation) return lOperation.isDone;
			// WaitForFixedUpdate resumes on the next frame here, as yield null does, whereas Unity
			// resumes it after the next physics step.
			return true;
		}

		internal void Resume()
		{
			frame = EngineLoop.frameCount;
			try
			{
				if (!routine.MoveNext()) { done = true; return; }
			}
			catch (Exception e)
			{
				done = true;
				Debug.LogException(e);
				return;
			}
			wait = routine.Current;
			if (wait is WaitForSeconds lWait) resumeTime = Time.time + lWait.seconds;
			else if (wait is IEnumerator lNested) wait = owner.StartCoroutine(lNested);
		}
	}
}
