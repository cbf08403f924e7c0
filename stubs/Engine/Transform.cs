// Stand-in for Unity's Transform and RectTransform: a parent/child tree with local position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }

    /// <summary>
    /// Position, rotation and scale of an object relative to its parent. World values are computed
    /// through the parent chain (lossyScale ignores skew, as Unity's does).
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get { return ReferenceEquals(parentValue, null) ? localPosition : parentValue.TransformPoint(localPosition); }
            set { localPosition = ReferenceEquals(parentValue, null) ? value : parentValue.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return ReferenceEquals(parentValue, null) ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = ReferenceEquals(parentValue, null) ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return ReferenceEquals(parentValue, null) ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        /// <summary>
        /// This is read-only in this stub, unlike Unity, whose parent also has a setter that
        /// reparents while keeping the world position, rotation and scale, as SetParent(value) does
        /// here.
        /// </summary>
        public Transform parent
        {
            get { return parentValue; }
        }

        public Transform root
        {
            get { return ReferenceEquals(parentValue, null) ? this : parentValue.root; }
        }

        public void SetPositionAndRotation(Vector3 _position, Quaternion _rotation)
        {
            position = _position;
            rotation = _rotation;
        }

        public void SetParent(Transform _parent)
        {
            SetParent(_parent, true);
        }

        /// <summary>Moves under _parent (null: to the root); with _worldPositionStays the world pose is kept.</summary>
        public void SetParent(Transform _parent, bool _worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            bool wasActive = go.activeInHierarchy;
            AttachTo(_parent);
            if (_worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = ReferenceEquals(parentValue, null) ? Vector3.one : parentValue.lossyScale;
                localScale = new Vector3(Divide(scale.x, ps.x), Divide(scale.y, ps.y), Divide(scale.z, ps.z));
            }
            if (wasActive != go.activeInHierarchy)
            {
                Engine.SyncTree(go);
            }
        }

        /// <summary>Links this transform under _parent (null: detached) without touching the local pose.</summary>
        internal void AttachTo(Transform _parent)
        {
            if (!ReferenceEquals(parentValue, null))
            {
                parentValue.children.Remove(this);
            }
            parentValue = _parent ? _parent : null;
            if (!ReferenceEquals(parentValue, null))
            {
                parentValue.children.Add(this);
            }
        }

        public Vector3 TransformPoint(Vector3 _point)
        {
            Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, _point);
            return ReferenceEquals(parentValue, null) ? p : parentValue.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 _point)
        {
            Vector3 p = ReferenceEquals(parentValue, null) ? _point : parentValue.InverseTransformPoint(_point);
            p = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(Divide(p.x, localScale.x), Divide(p.y, localScale.y), Divide(p.z, localScale.z));
        }

        public void Translate(Vector3 _translation, Space _relativeTo)
        {
            position += _relativeTo == Space.World ? _translation : rotation * _translation;
        }

        /// <summary>Turns the transform by _angle degrees about the axis through _point.</summary>
        public void RotateAround(Vector3 _point, Vector3 _axis, float _angle)
        {
            Quaternion q = Quaternion.AngleAxis(_angle, _axis);
            position = _point + q * (position - _point);
            rotation = q * rotation;
        }

        public void LookAt(Vector3 _worldPosition)
        {
            Vector3 dir = _worldPosition - position;
            if (dir.sqrMagnitude > 0f)
            {
                rotation = Quaternion.LookRotation(dir);
            }
        }

        private static float Divide(float _a, float _b)
        {
            return _b == 0f ? 0f : _a / _b;
        }
    }

    /// <summary>A UI object's transform; anchoredPosition is the local x and y.</summary>
    public class RectTransform : Transform
    {
        /// <summary>
        /// This is set-only here and writes straight into the local x and y, unlike Unity, whose
        /// anchoredPosition can also be read and places the pivot relative to the anchors'
        /// reference point rather than the parent's origin.
        /// </summary>
        public Vector2 anchoredPosition
        {
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
