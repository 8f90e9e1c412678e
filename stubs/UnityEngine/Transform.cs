// Stands in for Unity's Transform and RectTransform: the hierarchy (parent, children, sibling order, Find by path)
// and the local and world position, rotation and scale. Find of a path that a scene or prefab would hold makes the
// missing objects along it as blank placeholders.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 m_LocalPosition;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

		internal Vector3 lossyScale
		{
			get { return m_Parent == null ? m_LocalScale : Mul(m_Parent.lossyScale, m_LocalScale); }
		}

		static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z)); }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Mul(lossyScale, p); }
		internal Vector3 InverseTransformPoint(Vector3 p) { return Div(Quaternion.Inverse(rotation) * (p - position), lossyScale); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
		}

		public void Rotate(Vector3 eulers) { m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers); }
		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		public Transform parent { get { return m_Parent; } set { SetParent(value); } }

		public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		// keeps its place in the world, as Unity does
		public void SetParent(Transform p)
		{
			if (p == m_Parent) return;
			for (Transform t = p; t != null; t = t.m_Parent) if (t == this) return;
			bool was = go.activeInHierarchy, inScene = go.InScene;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if (m_Parent != null) m_Parent.children.Remove(this);
			else Engine.roots.Remove(go);
			m_Parent = p;
			if (p != null) p.children.Add(this);
			else { go.asset = !inScene; if (inScene) Engine.roots.Add(go); }
			position = wp;
			rotation = wr;
			m_LocalScale = p == null ? ws : Div(ws, p.lossyScale);
			bool now = go.activeInHierarchy;
			if (now && !was) Messages.Activate(go);
			else if (was && !now) Messages.Deactivate(go);
		}

		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		public void SetSiblingIndex(int index)
		{
			if (m_Parent != null) Move(m_Parent.children, this, index);
			else if (Engine.roots.Contains(go)) Move(Engine.roots, go, index);
		}

		static void Move<T>(List<T> l, T x, int index)
		{
			l.Remove(x);
			l.Insert(Mathf.Clamp(index, 0, l.Count), x);
		}

		public Transform FindChild(string name) { return Find(name); }

		// a child by its '/' path; what is missing along it is made as a blank placeholder
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = t.Child(part);
				// Here a missing part is made as a new child and the walk goes on, so this Find
				// never returns null, whereas Unity's Find returns null when any part of the path
				// is missing.
				t = next ?? GameObject.Placeholder(part, t).transform;
			}
			return t;
		}

		internal Transform Child(string name)
		{
			foreach (Transform c in children) if (c.go.name == name) return c;
			return null;
		}

		internal virtual void CopyLocal(Transform from)
		{
			m_LocalPosition = from.m_LocalPosition;
			m_LocalRotation = from.m_LocalRotation;
			m_LocalScale = from.m_LocalScale;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

		/// <summary>
		/// Here the rectangle is centred as if the pivot were (0.5, 0.5), and its size is sizeDelta
		/// alone, whereas Unity's rect follows the pivot and also adds the anchors' spread over the
		/// parent's size.
		/// </summary>
		public Rect rect { get { return new Rect(-sizeDelta.x * 0.5f, -sizeDelta.y * 0.5f, sizeDelta.x, sizeDelta.y); } }

		internal override void CopyLocal(Transform from)
		{
			base.CopyLocal(from);
			if (from is RectTransform r) sizeDelta = r.sizeDelta;
		}
	}
}
