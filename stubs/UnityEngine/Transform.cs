// Stand-in for Unity, written for this project: transforms without scale; children follow their parent.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        /// <summary>
        /// Read-only here, unlike Unity, where eulerAngles can also be set.
        /// </summary>
        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 up => rotation * new Vector3(0, 1, 0);
        public Vector3 right => rotation * new Vector3(1, 0, 0);

        // Setting the parent keeps the world pose.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        /// <summary>
        /// Applies no scale, unlike Unity's TransformPoint, which also scales the point.
        /// </summary>
        public Vector3 TransformPoint(Vector3 point) => position + rotation * point;
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public Vector3 TransformDirection(float x, float y, float z) => rotation * new Vector3(x, y, z);

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self)
                localRotation = localRotation * Quaternion.Euler(eulers);
            else
                rotation = Quaternion.Euler(eulers) * rotation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
