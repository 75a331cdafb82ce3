// Stand-in for the Unity engine: Transform, with local values and world values through the parents.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps local position, rotation and scale and derives world values through the parents;
    /// setting parent keeps only the world position, unlike Unity, which also keeps world rotation
    /// and scale.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : parent.rotation.Inverse() * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        // Along the object's own axes: turned by its rotation, not scaled.
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        private Vector3 TransformPoint(Vector3 point)
        {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parent == null ? inParent : parent.TransformPoint(inParent);
        }

        private Vector3 InverseTransformPoint(Vector3 point)
        {
            if (parent != null)
            {
                point = parent.InverseTransformPoint(point);
            }
            Vector3 local = localRotation.Inverse() * (point - localPosition);
            return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
        }
    }
}
