// Stand-in for Unity's engine (UnityEngine.Object, GameObject, Component): the object tree, lookup,
// activation and component lists the game's scripts rely on. Not Unity's code; written from the callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Object
	{
		static int nextInstanceId;
		[NonSerialized] readonly int instanceId = ++nextInstanceId;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName = string.Empty;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { return instanceId; }

		public override string ToString() { return name; }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static implicit operator bool(Object o) { return Alive(o); }

		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(a, b)) return true;
			if (ReferenceEquals(a, null)) return !Alive(b);
			if (ReferenceEquals(b, null)) return !Alive(a);
			return false;
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return this == other as Object; }

		public override int GetHashCode() { return instanceId; }

		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, position, rotation);
		}

		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		/// <summary>
		/// This does nothing in this stub. In Unity it keeps the object alive when a new scene
		/// loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				Component c = go.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}

	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeFlag = true;
		[NonSerialized] internal bool prefabRoot;
		[NonSerialized] Transform ownTransform;

		/// <summary>
		/// Any string is accepted as a tag in this stub. Unity throws when a tag is set that the
		/// project does not define.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.owner = this;
			this.components.Add(ownTransform);
			Engine.Register(this);
			foreach (Type type in components) AddComponent(type);
		}

		public Transform transform { get { return ownTransform; } }

		public bool activeSelf { get { return activeFlag; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = ownTransform; t != null; t = t.parentTransform)
					if (!t.owner.activeFlag) return false;
				return !destroyed;
			}
		}

		/// <summary>Unity 3's activation property: reads as activeInHierarchy, writes as SetActive.</summary>
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		internal bool isPrefab
		{
			get { return ownTransform.root.owner.prefabRoot; }
		}

		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			activeFlag = value;
			Engine.ActivationChanged(this);
		}

		public void SetActiveRecursively(bool state)
		{
			SetFlagRecursively(ownTransform, state);
			Engine.ActivationChanged(this);
		}

		static void SetFlagRecursively(Transform t, bool state)
		{
			t.owner.activeFlag = state;
			foreach (Transform child in t.children) SetFlagRecursively(child, state);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return GetComponent(typeof(T)) as T; }

		public T[] GetComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed) found.Add((T)c);
			return found.ToArray();
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
			Engine.Track(c);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }

		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public void SendMessage(string methodName) { Messages.Send(this, methodName, null, false); }

		public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, value, true); }
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;

		public GameObject gameObject { get { return owner; } }

		public Transform transform { get { return owner.transform; } }

		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public override string name { get { return owner.name; } set { owner.name = value; } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }

		public Animation animation { get { return owner.animation; } }

		public ParticleSystem particleSystem { get { return owner.particleSystem; } }

		public void SendMessage(string methodName) { owner.SendMessage(methodName); }

		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }

		/// <summary>Called by the engine every frame while the object is active (built-in components only).</summary>
		internal virtual void Tick(float deltaTime) { }

		internal virtual bool Ticks { get { return false; } }
	}
}
