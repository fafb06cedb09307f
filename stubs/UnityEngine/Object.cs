/*
 * Part of a plain stand-in for the Unity engine (stubs/UnityEngine), written for this project from
 * how its scripts use the engine; it is not Unity's code. Objects, game objects, components and the
 * transform hierarchy. The host's part (the frame loop, the scene, input) is in Host.cs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool isNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !isNull(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = isNull(a), bn = isNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o) || (o == null && destroyed);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static void Destroy(Object o)
		{
			Host.destroyLater(o);
		}

		public static void DestroyImmediate(Object o)
		{
			Host.destroyNow(o);
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.instantiate(original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Cloner.instantiate(original);
			Transform t = clone is GameObject ? ((GameObject)clone).transform : clone is Component ? ((Component)clone).transform : null;
			if (t != null)
			{
				t.position = position;
				t.rotation = rotation;
			}
			return clone;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly Transform transformComponent;
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool isAsset;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transformComponent = new Transform();
			transformComponent.owner = this;
			components.Add(transformComponent);
			Host.register(this);
			Host.register(transformComponent);
		}

		public Transform transform { get { return transformComponent; } }
		public GameObject gameObject { get { return this; } }

		public bool active { get { return activeSelfFlag; } set { SetActive(value); } }
		public bool activeSelf { get { return activeSelfFlag; } }

		public bool activeInHierarchy { get { return !isAsset && activeChain; } }

		internal bool activeChain
		{
			get
			{
				if (destroyed || !activeSelfFlag) return false;
				Transform p = transformComponent.parentTransform;
				return p == null || p.owner.activeChain;
			}
		}

		public void SetActive(bool value)
		{
			// Only sets the flag and runs Awake on behaviours that have just become active; unlike
			// Unity, no OnEnable or OnDisable is sent when activation changes.
			activeSelfFlag = value;
			Host.activationChanged(this);
		}

		public void SetActiveRecursively(bool value)
		{
			foreach (Transform t in transformComponent.selfAndDescendants()) t.owner.activeSelfFlag = value;
			Host.activationChanged(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = addComponentQuietly(type);
			Host.added(c);
			return c;
		}

		public Component AddComponent(string className)
		{
			return AddComponent(Host.findType(className));
		}

		internal Component addComponentQuietly(Type type)
		{
			if (type == typeof(Transform)) return transformComponent;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			Host.register(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T && !c.destroyed) return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			foreach (Transform t in transformComponent.selfAndDescendants())
			{
				if (!includeInactive && !t.owner.activeChain) continue;
				found.AddRange(t.owner.GetComponents<T>());
			}
			return found.ToArray();
		}

		public void SendMessage(string methodName)
		{
			Host.sendMessage(this, methodName, null, false);
		}

		public void SendMessage(string methodName, object value)
		{
			Host.sendMessage(this, methodName, value, true);
		}

		public static GameObject Find(string name)
		{
			return Host.find(name);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transformComponent; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }

		public Renderer renderer { get { return owner.renderer; } }
		public Animation animation { get { return owner.animation; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public ParticleSystem particleSystem { get { return owner.particleSystem; } }
		public Collider collider { get { return owner.collider; } }
		public Camera camera { get { return owner.camera; } }
		public GUITexture guiTexture { get { return owner.guiTexture; } }
		public AudioSource audio { get { return owner.audio; } }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: setting it calls nothing here, whereas in Unity enabling or disabling a
		/// behaviour sends it OnEnable or OnDisable.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Host.startCoroutine(this, routine);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			// Only constructs the object; Unity also calls Awake and OnEnable on a new
			// ScriptableObject.
			return (ScriptableObject)Activator.CreateInstance(type, true);
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPositionValue;
		Quaternion localRotationValue = Quaternion.identity;
		Vector3 localScaleValue = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// Only the world position and rotation are restored after reparenting; localScale
				// is left as it was, whereas Unity's parent setter also changes localScale so that
				// the world scale stays the same.
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
				if (value != null && value.owner.isAsset) Host.makeAsset(owner);
				Host.activationChanged(owner);
			}
		}

		public Vector3 localPosition { get { return localPositionValue; } set { localPositionValue = value; } }
		public Quaternion localRotation { get { return localRotationValue; } set { localRotationValue = value; } }
		public Vector3 localScale { get { return localScaleValue; } set { localScaleValue = value; } }

		public Vector3 localEulerAngles
		{
			get { return localRotationValue.eulerAngles; }
			set { localRotationValue = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPositionValue : parentTransform.TransformPoint(localPositionValue); }
			set { localPositionValue = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotationValue : parentTransform.rotation * localRotationValue; }
			set { localRotationValue = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScaleValue : Vector3.Scale(parentTransform.lossyScale, localScaleValue); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public int childCount { get { return children.Count; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 inParent = localPositionValue + localRotationValue * Vector3.Scale(localScaleValue, p);
			return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotationValue) * (inParent - localPositionValue);
			return new Vector3(divide(v.x, localScaleValue.x), divide(v.y, localScaleValue.y), divide(v.z, localScaleValue.z));
		}

		static float divide(float a, float b)
		{
			return b == 0 ? 0 : a / b;
		}

		public Vector3 TransformDirection(Vector3 d)
		{
			return rotation * d;
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part && !c.destroyed);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public void Translate(Vector3 translation)
		{
			position += TransformDirection(translation);
		}

		public void Rotate(Vector3 eulerAngles)
		{
			localRotationValue = localRotationValue * Quaternion.Euler(eulerAngles);
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d, worldUp);
		}

		public IEnumerator GetEnumerator()
		{
			return children.Where(c => !c.destroyed).ToList().GetEnumerator();
		}

		internal IEnumerable<Transform> selfAndDescendants()
		{
			yield return this;
			foreach (Transform c in children.ToArray())
				foreach (Transform d in c.selfAndDescendants()) yield return d;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is dropped, and AddComponent here adds nothing for it; in Unity, adding a
		/// component also adds the components it requires.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
