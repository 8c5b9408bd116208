// Stand-in for the engine's Transform and RectTransform (UnityEngine): hierarchy, sibling order, positions without rotation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform _parent;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;
        public Transform parent { get => _parent; set => SetParent(value, true); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
        public Vector3 position
        {
            // Rotation plays no part here: world position is only scaled and offset by the
            // parents. Unity also applies each parent's rotation.
            get => _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition);
            set => localPosition = _parent == null ? value : Div(value - _parent.position, _parent.lossyScale);
        }
        /// <summary>
        /// These are always the local angles. In Unity they include the parents' rotations.
        /// </summary>
        public Vector3 eulerAngles { get => localEulerAngles; set => localEulerAngles = value; }
        public void Translate(Vector3 v) => position += v;
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == _parent) return;
            GameObject g = gameObject;
            bool before = g.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            if (_parent != null) _parent.children.Remove(this); else Engine.Roots.Remove(this);
            _parent = p;
            if (p != null) p.children.Add(this); else Engine.Roots.Add(this);
            if (worldPositionStays) { position = pos; localScale = p == null ? scale : Div(scale, p.lossyScale); }
            if (before != g.activeInHierarchy) Engine.ActivationChanged(g, !before);
        }
        List<Transform> Siblings => _parent != null ? _parent.children : Engine.Roots;
        public int GetSiblingIndex() => Siblings.IndexOf(this);
        public void SetSiblingIndex(int i) { List<Transform> s = Siblings; s.Remove(this); s.Insert(Math.Max(0, Math.Min(i, s.Count)), this); }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        internal IEnumerable<GameObject> Walk()
        {
            yield return gameObject;
            foreach (Transform c in children.ToArray()) foreach (GameObject g in c.Walk()) yield return g;
        }
        internal static void Swap(GameObject g, Transform n)
        {
            Transform o = g.transform;
            n._go = g; n._parent = o._parent; n.children = o.children; n.localPosition = o.localPosition; n.localScale = o.localScale;
            n.localEulerAngles = o.localEulerAngles;
            foreach (Transform c in n.children) c._parent = n;
            List<Transform> s = o.Siblings; int i = s.IndexOf(o); if (i >= 0) s[i] = n;
            g.components[0] = n;
            o.destroyed = true;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
        public Vector2 offsetMin
        {
            get => anchoredPosition - new Vector2(sizeDelta.x * pivot.x, sizeDelta.y * pivot.y);
            set { Vector2 d = value - offsetMin; sizeDelta -= d; anchoredPosition += new Vector2(d.x * (1 - pivot.x), d.y * (1 - pivot.y)); }
        }
        public Vector2 offsetMax
        {
            get => anchoredPosition + new Vector2(sizeDelta.x * (1 - pivot.x), sizeDelta.y * (1 - pivot.y));
            set { Vector2 d = value - offsetMax; sizeDelta += d; anchoredPosition += new Vector2(d.x * pivot.x, d.y * pivot.y); }
        }
        /// <summary>
        /// Anchors are never read here, so the rect's size is always sizeDelta. In Unity that holds
        /// only when anchorMin equals anchorMax; with anchors spread apart, part of the parent's
        /// size is added.
        /// </summary>
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
    }
}
