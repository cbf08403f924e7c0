// Stand-in for Unity's Transform and RectTransform: a parent/child tree with local position, rotation and scale.
using System.Collections;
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
    public class Transform : Component, IEnumerable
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
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }

        public Transform parent
        {
            get { return parentValue; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return ReferenceEquals(parentValue, null) ? this : parentValue.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public void SetPositionAndRotation(Vector3 _position, Quaternion _rotation)
        {
            position = _position;
            rotation = _rotation;
        }

        public Transform GetChild(int _index)
        {
            return children[_index];
        }

        /// <summary>The child with that name; a path "a/b" walks down.</summary>
        public Transform Find(string _name)
        {
            Transform t = this;
            foreach (string part in _name.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (ReferenceEquals(t, null))
                {
                    return null;
                }
            }
            return t;
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(children).GetEnumerator();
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

        public Vector3 TransformDirection(Vector3 _direction)
        {
            return rotation * _direction;
        }

        public Vector3 InverseTransformDirection(Vector3 _direction)
        {
            return Quaternion.Inverse(rotation) * _direction;
        }

        public void Translate(Vector3 _translation)
        {
            Translate(_translation, Space.Self);
        }

        public void Translate(Vector3 _translation, Space _relativeTo)
        {
            position += _relativeTo == Space.World ? _translation : TransformDirection(_translation);
        }

        public void Rotate(Vector3 _eulers, Space _relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.Euler(_eulers);
            if (_relativeTo == Space.Self)
            {
                localRotation = localRotation * q;
            }
            else
            {
                rotation = q * rotation;
            }
        }

        public void Rotate(float _x, float _y, float _z)
        {
            Rotate(new Vector3(_x, _y, _z));
        }

        /// <summary>Turns the transform by _angle degrees about the axis through _point.</summary>
        public void RotateAround(Vector3 _point, Vector3 _axis, float _angle)
        {
            Quaternion q = Quaternion.AngleAxis(_angle, _axis);
            position = _point + q * (position - _point);
            rotation = q * rotation;
        }

        public void LookAt(Transform _target)
        {
            LookAt(_target.position);
        }

        public void LookAt(Vector3 _worldPosition)
        {
            LookAt(_worldPosition, Vector3.up);
        }

        public void LookAt(Vector3 _worldPosition, Vector3 _worldUp)
        {
            Vector3 dir = _worldPosition - position;
            if (dir.sqrMagnitude > 0f)
            {
                rotation = Quaternion.LookRotation(dir, _worldUp);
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
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
