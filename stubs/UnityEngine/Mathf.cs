// Stand-in for Unity's Mathf: float math helpers in degrees where Unity uses degrees.
using System;

namespace UnityEngine
{
    /// <summary>Float math helpers as Unity's Mathf.</summary>
    public static class Mathf
    {
        public const float Deg2Rad = (float)Math.PI / 180f;
        public const float Rad2Deg = 180f / (float)Math.PI;

        public static float Abs(float _f) { return Math.Abs(_f); }
        public static float Min(float _a, float _b) { return _a < _b ? _a : _b; }
        public static int Min(int _a, int _b) { return _a < _b ? _a : _b; }
        public static float Max(float _a, float _b) { return _a > _b ? _a : _b; }
        public static int Max(int _a, int _b) { return _a > _b ? _a : _b; }
        public static float Sin(float _f) { return (float)Math.Sin(_f); }
        public static float Cos(float _f) { return (float)Math.Cos(_f); }
        public static float Tan(float _f) { return (float)Math.Tan(_f); }
        public static float Acos(float _f) { return (float)Math.Acos(_f); }
        public static float Atan2(float _y, float _x) { return (float)Math.Atan2(_y, _x); }
        public static float Sqrt(float _f) { return (float)Math.Sqrt(_f); }
        public static float Floor(float _f) { return (float)Math.Floor(_f); }

        public static float Clamp(float _v, float _min, float _max)
        {
            return _v < _min ? _min : (_v > _max ? _max : _v);
        }

        public static int Clamp(int _v, int _min, int _max)
        {
            return _v < _min ? _min : (_v > _max ? _max : _v);
        }

        public static float Clamp01(float _v) { return Clamp(_v, 0f, 1f); }
        public static float Lerp(float _a, float _b, float _t) { return _a + (_b - _a) * Clamp01(_t); }

        /// <summary>Wraps _t into [0, _length).</summary>
        public static float Repeat(float _t, float _length)
        {
            return Clamp(_t - Floor(_t / _length) * _length, 0f, _length);
        }

        /// <summary>Shortest signed difference between two angles in degrees, in [-180, 180].</summary>
        public static float DeltaAngle(float _current, float _target)
        {
            float d = Repeat(_target - _current, 360f);
            if (d > 180f)
            {
                d -= 360f;
            }
            return d;
        }

        public static float LerpAngle(float _a, float _b, float _t)
        {
            return _a + DeltaAngle(_a, _b) * Clamp01(_t);
        }
    }
}
