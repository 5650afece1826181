// Stand-in for Unity's object model, written for this project: not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool m_Destroyed;

		static bool IsNull(Object o) => (object)o == null || o.m_Destroyed;
		/// <summary>A destroyed object compares equal to null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && IsNull(this);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Only a GameObject can be cloned here, since the original is cast to one, while Unity's
		/// Instantiate also takes a component and returns the copy of that component on a cloned
		/// object.
		/// </summary>
		public static Object Instantiate(Object original) => Engine.Clone((GameObject)original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			Engine.Clone((GameObject)original, position, rotation);
		/// <summary>The object goes at the end of the frame, or once the seconds have passed.</summary>
		public static void Destroy(Object obj, float t = 0f) => Engine.ScheduleDestroy(obj, t);
		public static void DontDestroyOnLoad(Object target) => Engine.KeepOnLoad(target);
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_Active = true;
		internal bool m_Kept;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			Engine.Attach(this, new Transform());
			Engine.s_Objects.Add(this);
		}

		public Transform transform => (Transform)m_Components[0];
		public bool activeSelf => m_Active;
		public bool activeInHierarchy => !m_Destroyed && m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// No OnEnable or OnDisable is sent, unlike Unity; turning an object on only wakes
		/// behaviours that have not had Awake yet.
		/// </summary>
		public void SetActive(bool value)
		{
			m_Active = value;
			if (value)
				Engine.WakeAll();
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Engine.Attach(this, (Component)Activator.CreateInstance(typeof(T), true));
			Engine.WakeAll();
			return c;
		}

		public T GetComponent<T>() => m_Components.OfType<T>().FirstOrDefault();
		/// <summary>Components on this object and its children that are active, as Unity's default.</summary>
		public T[] GetComponentsInChildren<T>() => Engine.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components.OfType<T>()).ToArray();
		/// <summary>
		/// A message that no behaviour answers passes silently here, while Unity's SendMessage logs
		/// an error when there is no receiver.
		/// </summary>
		public void SendMessage(string methodName) => Engine.Message(this, methodName, null);

		/// <summary>Active objects only.</summary>
		public static GameObject Find(string name) => Engine.s_Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.s_Objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject => m_GameObject;
		public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }
		public Transform transform => m_GameObject.transform;
		public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
		public T GetComponent<T>() => m_GameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started;
		internal readonly List<(string method, float next, float rate)> m_Timers = new List<(string, float, float)>();

		public void InvokeRepeating(string methodName, float time, float repeatRate) => m_Timers.Add((methodName, Time.time + time, repeatRate));
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal Transform m_Parent;

		/// <summary>Keeps the local values: set the parent first, then the local position.</summary>
		public Transform parent { get => m_Parent; set => SetParent(value); }
		/// <summary>
		/// Unity's one-argument SetParent keeps the world position and changes the local values,
		/// but this one keeps the local values, so the world position moves with the new parent.
		/// </summary>
		public void SetParent(Transform p) { m_Parent = p; }

		internal Vector3 lossyScale => m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale);

		public Vector3 position
		{
			get => m_Parent == null ? localPosition : m_Parent.position + m_Parent.rotation * Vector3.Scale(m_Parent.lossyScale, localPosition);
			set
			{
				if (m_Parent == null) { localPosition = value; return; }
				Vector3 v = Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position), s = m_Parent.lossyScale;
				localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get => m_Parent == null ? localRotation : m_Parent.rotation * localRotation;
			set => localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
		}

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			if (relativeTo == Space.Self)
				localRotation = localRotation * Quaternion.Euler(eulers);
			else
				rotation = Quaternion.Euler(eulers) * rotation;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) => Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);
	}
}
