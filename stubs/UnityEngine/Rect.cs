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

        public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
    }

    /// <summary>A half-line from origin along a normalized direction.</summary>
    public struct Ray
    {
        Vector3 dir;

        public Vector3 origin;

        public Ray(Vector3 _origin, Vector3 _direction)
        {
            origin = _origin;
            dir = _direction.normalized;
        }

        public Vector3 direction
        {
            get { return dir; }
            set { dir = value.normalized; }
        }

        public Vector3 GetPoint(float _distance) { return origin + dir * _distance; }

        public override string ToString() { return "Origin: " + origin + ", Dir: " + dir; }
    }
}
