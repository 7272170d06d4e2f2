// Stand-in for UnityEngine.Transform: a place in the hierarchy whose world values follow the parent chain.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds local position, rotation and scale and derives world values through the parent chain,
    /// and SetParent keeps the world pose. lossyScale is a plain per-axis product, where Unity also
    /// lets rotation skew it.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        internal Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 scale = lossyScale;
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            return new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
        }

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public void SetParent(Transform newParent)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 worldPosition = position, worldScale = lossyScale;
            Quaternion worldRotation = rotation;
            Attach(newParent);
            rotation = worldRotation;
            position = worldPosition;
            Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
            localScale = new Vector3(worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
            Engine.ActiveChanged(gameObject, was);
        }

        internal void Attach(Transform newParent)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// This matches a direct child's name only, while Unity also accepts slash-separated paths.
        /// </summary>
        public Transform Find(string childName) { return children.Find(c => c.name == childName); }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
    }
}
