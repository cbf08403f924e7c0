// Stand-in for the DOTween Pro components DOTweenPath and DOTweenAnimation: a path follower and a play flag.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Moves its transform along a path at constant speed while playing, facing the direction of travel,
    /// and stops at the last waypoint. The path starts at the transform's position on the first DOPlay and
    /// runs through <see cref="wps"/>. DOPause keeps the place, so DOPlay goes on from there.
    /// </summary>
    public class DOTweenPath : MonoBehaviour
    {
        /// <summary>Waypoints in world space.</summary>
        public List<Vector3> wps = new List<Vector3>();
        /// <summary>Seconds (scaled time) for the whole path.</summary>
        public float duration = 10;

        List<Vector3> points;
        float travelled;
        bool playing;

        public void DOPlay()
        {
            if (points == null)
            {
                points = new List<Vector3> { transform.position };
                points.AddRange(wps);
            }
            playing = true;
        }

        public void DOPause()
        {
            playing = false;
        }

        void Update()
        {
            if (!playing)
            {
                return;
            }
            float length = 0;
            for (int i = 1; i < points.Count; i++)
            {
                length += (points[i] - points[i - 1]).magnitude;
            }
            travelled += length / duration * Time.deltaTime;
            float left = travelled;
            for (int i = 1; i < points.Count; i++)
            {
                Vector3 segment = points[i] - points[i - 1];
                float size = segment.magnitude;
                if (size <= 0)
                {
                    continue;
                }
                transform.rotation = Quaternion.LookRotation(segment);
                if (left < size)
                {
                    transform.position = points[i - 1] + segment * (left / size);
                    return;
                }
                left -= size;
            }
            transform.position = points[points.Count - 1];
            playing = false;
        }
    }

    /// <summary>A tween component of the scene; DOPlay plays nothing.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public void DOPlay()
        {
        }
    }
}
