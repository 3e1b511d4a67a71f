// Stand-in for UnityEngine.Transform and RectTransform: the object tree with local and world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform parentTransform;
        private Vector3 pos;
        private Quaternion rot = Quaternion.identity;
        private Vector3 scale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }
        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentTransform != null) t = t.parentTransform;
                return t;
            }
        }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == parentTransform) return;
            Vector3 wp = position;
            Quaternion wr = rotation;
            Vector3 ws = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
                if (newParent.gameObject.placeholder) MarkPlaceholder(gameObject);
            }
            else if (!gameObject.asset) Engine.roots.Add(gameObject);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = newParent != null ? newParent.lossyScale : Vector3.one;
                scale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            bool nowActive = gameObject.activeInHierarchy;
            if (wasActive != nowActive) Engine.ActiveChanged(gameObject, nowActive);
        }
        private static float Div(float a, float b) { return b == 0 ? a : a / b; }
        private static void MarkPlaceholder(GameObject go)
        {
            go.placeholder = true;
            foreach (Transform c in go.transform.children) MarkPlaceholder(c.gameObject);
        }

        public Vector3 localPosition { get { return pos; } set { pos = value; } }
        public Quaternion localRotation { get { return rot; } set { rot = value; } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }
        public Vector3 localEulerAngles { get { return rot.eulerAngles; } set { rot = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return parentTransform == null ? pos : parentTransform.TransformPoint(pos); }
            set { pos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentTransform == null ? rot : parentTransform.rotation * rot; }
            set { rot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale
        {
            get { return parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); }
        }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            return position + rotation * Vector3.Scale(lossyScale, p);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
        }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }
        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        /// <summary>
        /// Unity gives a root its index among the scene's root objects, and SetSiblingIndex
        /// reorders them. In this stub a root always reads 0 and setting its index does nothing.
        /// </summary>
        public int GetSiblingIndex() { return parentTransform == null ? 0 : parentTransform.children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null) return;
            var list = parentTransform.children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        /// <summary>The child at a path such as "a/b"; on a placeholder a missing child is created blank.</summary>
        public Transform Find(string path)
        {
            Transform found = FindExisting(path);
            if (found != null || !gameObject.placeholder) return found;
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = t.FindExisting(part);
                if (next == null)
                {
                    var go = new GameObject(part, false, t is RectTransform ? typeof(RectTransform) : null);
                    go.placeholder = true;
                    go.asset = t.gameObject.asset;
                    go.transform.parentTransform = t;
                    t.children.Add(go.transform);
                    next = go.transform;
                }
                t = next;
            }
            return t;
        }
        /// <summary>
        /// "name#N" is the Nth (from 1) of the objects named "name" among these (copies of one template share a
        /// name), unless one of them is named "name#N" itself; any other name is the first of that name.
        /// </summary>
        internal static string Numbered(string part, IEnumerable<GameObject> among, out int nth)
        {
            nth = 1;
            int hash = part.LastIndexOf('#');
            if (hash <= 0 || !int.TryParse(part.Substring(hash + 1), out int n) || among.Any(g => g.name == part)) return part;
            nth = n;
            return part.Substring(0, hash);
        }

        internal Transform FindExisting(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part == "..") { t = t.parentTransform; if (t == null) return null; continue; }
                // Unity's Find matches each path part's name literally. This stub also reads a
                // "name#N" suffix as the Nth child of that name.
                string name = Numbered(part, t.children.Select(c => c.gameObject), out int nth);
                Transform next = null;
                foreach (Transform c in t.children) if (!c.destroyed && c.gameObject.name == name && --nth == 0) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// In Unity offsetMin and offsetMax are tied to sizeDelta and the anchors. Here they are
        /// plain values that change nothing else.
        /// </summary>
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
        /// <summary>
        /// Unity also derives rect from the anchors and the parent's size. This stub uses sizeDelta
        /// and pivot only, so the defaults of 100 by 100 with pivot 0.5 give (-50, -50, 100, 100).
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }
        public enum Axis { Horizontal, Vertical }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            // Unity sizes relative to the current anchors. This stub writes the size straight into
            // sizeDelta.
            sizeDelta = axis == Axis.Horizontal ? new Vector2(size, sizeDelta.y) : new Vector2(sizeDelta.x, size);
        }
    }
}
