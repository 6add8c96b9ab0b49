// Stand-in for the Unity engine's Transform and RectTransform: own code, written from how the game
// scripts call them. A real parent/child hierarchy with local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the parent/child tree as a parent reference plus an ordered child list, and works out
    /// world position, rotation and scale when asked by walking up through the parents. Reparenting
    /// keeps world values by default. When a move changes whether the object is active in the
    /// hierarchy, each object in the subtree whose own active flag is set is woken or put to sleep.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentTr;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos = Vector3.zero;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        internal void CopyFrom(Transform t)
        {
            go = t.go; parentTr = t.parentTr; localPos = t.localPos; localRot = t.localRot; localScl = t.localScl;
            children.AddRange(t.children);
            foreach (Transform c in children) c.parentTr = this;
            if (parentTr != null) parentTr.children[parentTr.children.IndexOf(t)] = this;
        }

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform c in children.ToArray())
                foreach (Transform d in c.SelfAndDescendants()) yield return d;
        }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }
        public Vector3 lossyScale
        {
            get { return parentTr == null ? localScl : Vector3.Scale(parentTr.lossyScale, localScl); }
        }
        public Vector3 position
        {
            get { return parentTr == null ? localPos : parentTr.TransformPoint(localPos); }
            set { localPos = parentTr == null ? value : parentTr.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentTr == null ? localRot : parentTr.rotation * localRot; }
            set { localRot = parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void Rotate(float x, float y, float z) { localRot = localRot * Quaternion.Euler(new Vector3(x, y, z)); }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d, Vector3.up);
        }

        public Transform parent { get { return parentTr; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.parentTr != null) t = t.parentTr; return t; } }
        public int childCount { get { return children.Count; } }
        /// <summary>
        /// An index outside 0 to childCount − 1 throws ArgumentOutOfRangeException from the list
        /// here, where Unity throws a UnityException.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position; Quaternion rot = rotation;
            bool wasActive = go.activeInHierarchy;
            if (parentTr != null) parentTr.children.Remove(this);
            parentTr = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
            bool nowActive = go.activeInHierarchy;
            if (wasActive != nowActive)
                foreach (Transform t in SelfAndDescendants())
                    if (t.go.activeFlag) { if (nowActive) Engine.Wake(t.go); else Engine.Sleep(t.go); }
        }

        /// <summary>Finds a descendant by "a/b" path, inactive children included.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.go.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
    }
}
