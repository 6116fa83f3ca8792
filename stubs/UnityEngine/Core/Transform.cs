// Stand-in for the Unity engine (UnityEngine.Transform, RectTransform): the parent/child hierarchy with
// local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentMine;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPositionMine = Vector3.zero;
        internal Quaternion localRotationMine = Quaternion.identity;
        internal Vector3 localScaleMine = Vector3.one;

        public Vector3 localPosition { get { return localPositionMine; } set { localPositionMine = value; } }
        public Quaternion localRotation { get { return localRotationMine; } set { localRotationMine = value; } }
        public Vector3 localScale { get { return localScaleMine; } set { localScaleMine = value; } }

        public Transform parent { get { return parentMine; } set { SetParent(value, true); } }
        public int childCount { get { return children.Count; } }
        /// <summary>
        /// An index outside the children throws ArgumentOutOfRangeException from the list here,
        /// where Unity throws UnityException for a child out of bounds.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentMine != null) t = t.parentMine;
                return t;
            }
        }

        public Vector3 position
        {
            get { return parentMine == null ? localPositionMine : parentMine.TransformPoint(localPositionMine); }
            set { localPositionMine = parentMine == null ? value : parentMine.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentMine == null ? localRotationMine : parentMine.rotation * localRotationMine; }
            set { localRotationMine = parentMine == null ? value : Quaternion.Inverse(parentMine.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotationMine.eulerAngles; } set { localRotationMine = Quaternion.Euler(value); } }

        public Vector3 lossyScale
        {
            // Unity derives lossyScale from the whole world matrix, so a rotated parent skews it;
            // this stub multiplies local scales component by component and ignores every rotation.
            get { return parentMine == null ? localScaleMine : Vector3.Scale(parentMine.lossyScale, localScaleMine); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }

        public Vector3 TransformPoint(Vector3 point)
        {
            for (Transform t = this; t != null; t = t.parentMine)
                point = t.localRotationMine * Vector3.Scale(t.localScaleMine, point) + t.localPositionMine;
            return point;
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var chain = new List<Transform>();
            for (Transform t = this; t != null; t = t.parentMine) chain.Add(t);
            for (int i = chain.Count - 1; i >= 0; i--)
            {
                Transform t = chain[i];
                point = Quaternion.Inverse(t.localRotationMine) * (point - t.localPositionMine);
                point = new Vector3(Div(point.x, t.localScaleMine.x), Div(point.y, t.localScaleMine.y), Div(point.z, t.localScaleMine.z));
            }
            return point;
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == parentMine) return;
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            bool was = gameObject.activeInHierarchy;
            if (parentMine != null) parentMine.children.Remove(this);
            parentMine = newParent;
            if (newParent != null) newParent.children.Add(this);
            else gameObject.sceneHandle = SceneRegistry.ActiveHandle;
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
                localScaleMine = new Vector3(Div(worldScale.x, parentScale.x), Div(worldScale.y, parentScale.y), Div(worldScale.z, parentScale.z));
            }
            bool now = gameObject.activeInHierarchy;
            if (was != now) Engine.HierarchyActiveChanged(gameObject, now);
        }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
        }

        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotationMine = localRotationMine * q;
            else rotation = q * rotation;
        }

        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 direction = worldPosition - position;
            if (direction.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(direction, worldUp);
        }

        public Transform Find(string n)
        {
            if (string.IsNullOrEmpty(n)) return this;
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.name == part) { next = child; break; }
                }
                if (next == null) return null;
                current = next;
            }
            return current;
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// These are plain fields tied to nothing else here; in Unity offsetMin and offsetMax are
        /// properties derived from the anchors, anchoredPosition and sizeDelta, and setting them
        /// resizes the rect.
        /// </summary>
        public Vector2 offsetMin;
        public Vector2 offsetMax;
    }
}
