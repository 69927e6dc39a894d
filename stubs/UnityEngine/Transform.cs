// Stand-in for the Unity engine's Transform and RectTransform: the hierarchy with local and world
// position, rotation and scale, path lookup and sibling order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentValue;
		[NonSerialized] internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal void CopyFrom (Transform t)
		{
			parentValue = t.parentValue;
			children = t.children;
			localPosition = t.localPosition;
			localRotation = t.localRotation;
			localScale = t.localScale;
			if (parentValue != null) parentValue.children [parentValue.children.IndexOf (t)] = this;
			foreach (Transform c in children) c.parentValue = this;
		}

		internal void SetParentSilently (Transform p)
		{
			if (parentValue != null) parentValue.children.Remove (this);
			parentValue = p;
			if (p != null) p.children.Add (this);
		}

		public Transform parent { get { return parentValue; } set { SetParent (value, true); } }

		public Transform root { get { Transform t = this; while (t.parentValue != null) t = t.parentValue; return t; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) { return children [index]; }

		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }

		public void SetParent (Transform p) { SetParent (p, true); }

		public void SetParent (Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			bool was = gameObject.activeInHierarchy && gameObject.inScene;
			if (parentValue != null) parentValue.children.Remove (this);
			parentValue = p;
			if (p != null) p.children.Add (this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3 (Div (scale.x, ps.x), Div (scale.y, ps.y), Div (scale.z, ps.z));
			}
			if (was != (gameObject.activeInHierarchy && gameObject.inScene)) Engine.ActiveChanged (gameObject, !was);
		}

		static float Div (float a, float b) { return b == 0f ? a : a / b; }

		public Transform Find (string path)
		{
			Transform t = this;
			foreach (string part in path.Split ('/')) {
				t = t.children.FirstOrDefault (c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public void SetAsLastSibling () { if (parentValue != null) { parentValue.children.Remove (this); parentValue.children.Add (this); } }

		public void SetAsFirstSibling () { if (parentValue != null) { parentValue.children.Remove (this); parentValue.children.Insert (0, this); } }

		public Vector3 lossyScale {
			get { return parentValue == null ? localScale : Vector3.Scale (parentValue.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return parentValue == null ? localPosition : parentValue.TransformPoint (localPosition); }
			set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse (parentValue.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation (value); } }

		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint (Vector3 p) { return position + rotation * Vector3.Scale (lossyScale, p); }

		public Vector3 TransformPoint (float x, float y, float z) { return TransformPoint (new Vector3 (x, y, z)); }

		public Matrix4x4 localToWorldMatrix { get { return new Matrix4x4 { position = position, rotation = rotation, scale = lossyScale }; } }

		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 l = Quaternion.Inverse (rotation) * (p - position), s = lossyScale;
			return new Vector3 (Div (l.x, s.x), Div (l.y, s.y), Div (l.z, s.z));
		}

		public Vector3 TransformDirection (Vector3 d) { return rotation * d; }

		public void Translate (Vector3 v) { Translate (v, Space.Self); }

		public void Translate (Vector3 v, Space relativeTo)
		{
			position += relativeTo == Space.Self ? rotation * v : v;
		}

		public void Translate (float x, float y, float z) { Translate (new Vector3 (x, y, z)); }

		public void Rotate (Vector3 euler) { Rotate (euler, Space.Self); }

		public void Rotate (Vector3 euler, Space relativeTo)
		{
			if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.Euler (euler);
			else rotation = Quaternion.Euler (euler) * rotation;
		}

		public void Rotate (float x, float y, float z) { Rotate (new Vector3 (x, y, z)); }

		public void Rotate (Vector3 axis, float angle) { Rotate (axis, angle, Space.Self); }

		public void Rotate (Vector3 axis, float angle, Space relativeTo)
		{
			if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.AngleAxis (angle, axis);
			else rotation = Quaternion.AngleAxis (angle, axis) * rotation;
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt (Transform target) { LookAt (target.position); }

		public void LookAt (Transform target, Vector3 worldUp) { LookAt (target.position, worldUp); }

		public void LookAt (Vector3 worldPosition) { LookAt (worldPosition, Vector3.up); }

		public void LookAt (Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation (d, worldUp);
		}

		public new T GetComponentInChildren<T> (bool includeInactive)
		{
			return GetComponentsInChildren<T> (includeInactive).FirstOrDefault ();
		}

		public new T[] GetComponentsInChildren<T> (bool includeInactive)
		{
			List<T> found = new List<T> ();
			Collect (found, includeInactive);
			return found.ToArray ();
		}

		void Collect<T> (List<T> found, bool includeInactive)
		{
			if (!includeInactive && !gameObject.activeInHierarchy) return;
			found.AddRange (gameObject.components.OfType<T> ());
			foreach (Transform c in children) c.Collect (found, includeInactive);
		}

		/// <summary>
		/// This stub searches inactive GameObjects too. Unity's GetComponentInParent without
		/// includeInactive returns only components on active objects.
		/// </summary>
		public new T GetComponentInParent<T> ()
		{
			for (Transform t = this; t != null; t = t.parentValue) {
				T c = t.gameObject.GetComponent<T> ();
				if (c != null) return c;
			}
			return default (T);
		}
	}

	public enum Space { World, Self }

	public class RectTransform : Transform
	{
		/// <summary>
		/// This is just the x and y of localPosition. Unity measures anchoredPosition from the
		/// anchors within the parent, which this stub does not model.
		/// </summary>
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3 (value.x, value.y, localPosition.z); } }

		public Vector2 sizeDelta = new Vector2 (100f, 100f);
		public Vector2 pivot = new Vector2 (0.5f, 0.5f);

		/// <summary>
		/// The rect is built from sizeDelta and pivot alone. In Unity, sizeDelta equals the size
		/// only when the anchors meet; otherwise the size also depends on the parent's rect.
		/// </summary>
		public Rect rect { get { return new Rect (-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }

		public void GetWorldCorners (Vector3[] corners)
		{
			Rect r = rect;
			corners [0] = TransformPoint (new Vector3 (r.xMin, r.yMin, 0f));
			corners [1] = TransformPoint (new Vector3 (r.xMin, r.yMax, 0f));
			corners [2] = TransformPoint (new Vector3 (r.xMax, r.yMax, 0f));
			corners [3] = TransformPoint (new Vector3 (r.xMax, r.yMin, 0f));
		}
	}
}
