// Stand-in for Unity's Rect and Ray: plain geometry values.
using System;

namespace UnityEngine
{
    /// <summary>Axis-aligned 2D rectangle from (x, y) with width and height.</summary>
    [Serializable]
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float _x, float _y, float _width, float _height)
        {
            x = _x;
            y = _y;
            width = _width;
            height = _height;
        }
    }

    /// <summary>A half-line from origin along a normalized direction.</summary>
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 _origin, Vector3 _direction)
        {
            origin = _origin;
            direction = _direction.normalized;
        }

        public Vector3 GetPoint(float _distance) { return origin + direction * _distance; }
    }
}
