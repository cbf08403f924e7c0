// Stand-in for Unity's Quaternion: rotations with Unity's Euler order (Z, then X, then Y), degrees.
using System;

namespace UnityEngine
{
    /// <summary>Unit quaternion rotation; Euler(x, y, z) = AngleAxis(y, up) * AngleAxis(x, right) * AngleAxis(z, forward).</summary>
    [Serializable]
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float _x, float _y, float _z, float _w)
        {
            x = _x;
            y = _y;
            z = _z;
            w = _w;
        }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        public static Quaternion AngleAxis(float _angle, Vector3 _axis)
        {
            Vector3 n = _axis.normalized;
            float h = _angle * Mathf.Deg2Rad * 0.5f;
            float s = Mathf.Sin(h);
            return new Quaternion(n.x * s, n.y * s, n.z * s, Mathf.Cos(h));
        }

        public static Quaternion Euler(float _x, float _y, float _z)
        {
            return AngleAxis(_y, Vector3.up) * AngleAxis(_x, Vector3.right) * AngleAxis(_z, Vector3.forward);
        }

        public static Quaternion Euler(Vector3 _e) { return Euler(_e.x, _e.y, _e.z); }

        /// <summary>Euler angles in degrees, each in [0, 360).</summary>
        public Vector3 eulerAngles
        {
            get
            {
                float r02 = 2f * (x * z + w * y);
                float r12 = 2f * (y * z - w * x);
                float r22 = 1f - 2f * (x * x + y * y);
                float r10 = 2f * (x * y + w * z);
                float r11 = 1f - 2f * (x * x + z * z);
                float cx = Mathf.Sqrt(r02 * r02 + r22 * r22);
                float ex = Mathf.Atan2(-r12, cx);
                float ey;
                float ez;
                if (cx > 1e-4f)
                {
                    ey = Mathf.Atan2(r02, r22);
                    ez = Mathf.Atan2(r10, r11);
                }
                else
                {
                    float r20 = 2f * (x * z - w * y);
                    float r00 = 1f - 2f * (y * y + z * z);
                    ey = Mathf.Atan2(-r20, r00);
                    ez = 0f;
                }
                return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
            }
        }

        static float Wrap(float _deg)
        {
            float r = Mathf.Repeat(_deg, 360f);
            return r >= 360f ? 0f : r;
        }

        /// <summary>Rotation whose forward is _forward and whose up is as close to _up as possible.</summary>
        public static Quaternion LookRotation(Vector3 _forward, Vector3 _up)
        {
            Vector3 f = _forward.normalized;
            // A zero forward gives identity here with no message; Unity also returns identity but
            // logs that the viewing vector is zero.
            if (f.sqrMagnitude < 1e-10f)
            {
                return identity;
            }
            Vector3 r = Vector3.Cross(_up, f);
            if (r.sqrMagnitude < 1e-10f)
            {
                return FromToRotation(Vector3.forward, f);
            }
            r = r.normalized;
            Vector3 u = Vector3.Cross(f, r);
            return FromMatrix(r.x, u.x, f.x, r.y, u.y, f.y, r.z, u.z, f.z);
        }

        public static Quaternion LookRotation(Vector3 _forward) { return LookRotation(_forward, Vector3.up); }

        /// <summary>Quaternion of a rotation matrix given row by row.</summary>
        static Quaternion FromMatrix(float _m00, float _m01, float _m02, float _m10, float _m11, float _m12, float _m20, float _m21, float _m22)
        {
            float t = _m00 + _m11 + _m22;
            Quaternion q;
            if (t > 0f)
            {
                float s = Mathf.Sqrt(t + 1f) * 2f;
                q = new Quaternion((_m21 - _m12) / s, (_m02 - _m20) / s, (_m10 - _m01) / s, 0.25f * s);
            }
            else if (_m00 > _m11 && _m00 > _m22)
            {
                float s = Mathf.Sqrt(1f + _m00 - _m11 - _m22) * 2f;
                q = new Quaternion(0.25f * s, (_m01 + _m10) / s, (_m02 + _m20) / s, (_m21 - _m12) / s);
            }
            else if (_m11 > _m22)
            {
                float s = Mathf.Sqrt(1f + _m11 - _m00 - _m22) * 2f;
                q = new Quaternion((_m01 + _m10) / s, 0.25f * s, (_m12 + _m21) / s, (_m02 - _m20) / s);
            }
            else
            {
                float s = Mathf.Sqrt(1f + _m22 - _m00 - _m11) * 2f;
                q = new Quaternion((_m02 + _m20) / s, (_m12 + _m21) / s, 0.25f * s, (_m10 - _m01) / s);
            }
            return Normalize(q);
        }

        public static Quaternion FromToRotation(Vector3 _from, Vector3 _to)
        {
            Vector3 a = _from.normalized;
            Vector3 b = _to.normalized;
            float d = Vector3.Dot(a, b);
            if (d < -0.999999f)
            {
                Vector3 axis = Vector3.Cross(Vector3.right, a);
                if (axis.sqrMagnitude < 1e-6f)
                {
                    axis = Vector3.Cross(Vector3.up, a);
                }
                return AngleAxis(180f, axis);
            }
            Vector3 c = Vector3.Cross(a, b);
            return Normalize(new Quaternion(c.x, c.y, c.z, 1f + d));
        }

        public static Quaternion Normalize(Quaternion _q)
        {
            float m = Mathf.Sqrt(Dot(_q, _q));
            return m < 1e-10f ? identity : new Quaternion(_q.x / m, _q.y / m, _q.z / m, _q.w / m);
        }

        public static float Dot(Quaternion _a, Quaternion _b) { return _a.x * _b.x + _a.y * _b.y + _a.z * _b.z + _a.w * _b.w; }

        public static Quaternion Inverse(Quaternion _q) { return new Quaternion(-_q.x, -_q.y, -_q.z, _q.w); }

        /// <summary>Angle in degrees between two rotations.</summary>
        public static float Angle(Quaternion _a, Quaternion _b)
        {
            float d = Mathf.Min(Mathf.Abs(Dot(_a, _b)), 1f);
            return d > 0.999999f ? 0f : Mathf.Acos(d) * 2f * Mathf.Rad2Deg;
        }

        public static Quaternion LerpUnclamped(Quaternion _a, Quaternion _b, float _t)
        {
            float sign = Dot(_a, _b) < 0f ? -1f : 1f;
            return Normalize(new Quaternion(
                _a.x + (sign * _b.x - _a.x) * _t,
                _a.y + (sign * _b.y - _a.y) * _t,
                _a.z + (sign * _b.z - _a.z) * _t,
                _a.w + (sign * _b.w - _a.w) * _t));
        }

        public static Quaternion Slerp(Quaternion _a, Quaternion _b, float _t) { return SlerpUnclamped(_a, _b, Mathf.Clamp01(_t)); }

        public static Quaternion SlerpUnclamped(Quaternion _a, Quaternion _b, float _t)
        {
            float d = Dot(_a, _b);
            if (d < 0f)
            {
                _b = new Quaternion(-_b.x, -_b.y, -_b.z, -_b.w);
                d = -d;
            }
            if (d > 0.9995f)
            {
                return LerpUnclamped(_a, _b, _t);
            }
            float theta = (float)Math.Acos(d);
            float sinTheta = Mathf.Sin(theta);
            float wa = Mathf.Sin((1f - _t) * theta) / sinTheta;
            float wb = Mathf.Sin(_t * theta) / sinTheta;
            return Normalize(new Quaternion(
                wa * _a.x + wb * _b.x,
                wa * _a.y + wb * _b.y,
                wa * _a.z + wb * _b.z,
                wa * _a.w + wb * _b.w));
        }

        public static Quaternion RotateTowards(Quaternion _from, Quaternion _to, float _maxDegrees)
        {
            float angle = Angle(_from, _to);
            return angle == 0f ? _to : SlerpUnclamped(_from, _to, Mathf.Min(1f, _maxDegrees / angle));
        }

        /// <summary>
        /// Unlike Unity's Quaternion, no == or != operator is defined here, so comparing two
        /// rotations with == does not compile against this stub.
        /// </summary>
        public static Quaternion operator *(Quaternion _a, Quaternion _b)
        {
            return new Quaternion(
                _a.w * _b.x + _a.x * _b.w + _a.y * _b.z - _a.z * _b.y,
                _a.w * _b.y + _a.y * _b.w + _a.z * _b.x - _a.x * _b.z,
                _a.w * _b.z + _a.z * _b.w + _a.x * _b.y - _a.y * _b.x,
                _a.w * _b.w - _a.x * _b.x - _a.y * _b.y - _a.z * _b.z);
        }

        public static Vector3 operator *(Quaternion _q, Vector3 _v)
        {
            Vector3 u = new Vector3(_q.x, _q.y, _q.z);
            Vector3 t = 2f * Vector3.Cross(u, _v);
            return _v + _q.w * t + Vector3.Cross(u, t);
        }
    }
}
