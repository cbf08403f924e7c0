/*
 * Draws the path the object has travelled. Start records the first position and starts a coroutine
 * that, each second, appends the current position and copies all points into the LineRenderer. It
 * then sets the texture tiling to the path length.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Track_Controller : MonoBehaviour {

    private TrailRenderer myTrail;
    private Renderer myRernderer;

    private LineRenderer lineRanderer;

    List<Vector3> positions = new List<Vector3>();

	void Start () {
        lineRanderer = GetComponent<LineRenderer>();
        myRernderer = GetComponent<Renderer>();
        StartCoroutine(TrackTextureControll());

        positions.Add(this.transform.position);
    }

    IEnumerator TrackTextureControll()
    {

        while(true)
        {
            yield return new WaitForSeconds(1);

            float distance = 0.0f;

            positions.Add(this.transform.position);

            Vector3[] pos = new Vector3[positions.Count];

            for (int i = 0; i < pos.Length; ++i)
            {
                pos[i] = positions[i];
            }

            // The count is set before SetPositions so that every entry of pos is drawn.
            lineRanderer.numPositions = positions.Count;
            lineRanderer.SetPositions(pos);

            // Sums the gaps between neighbouring points, so two points already give their gap.
            if (positions.Count > 1)
            {
                for (int i = 0; i < positions.Count - 1; ++i)
                {
                    distance = distance + Vector3.Distance(positions[i], positions[i + 1]);
                }
            }

            // Vector2 is a struct, so the tiling is changed in a copy and written back; points
            // (0,0,0), (3,0,0) and (3,4,0) give a path length of 7, so x = 7.
            Vector2 tilingTrack = myRernderer.material.mainTextureScale;

            tilingTrack.x = distance;
            tilingTrack.y = 1;

            myRernderer.material.mainTextureScale = tilingTrack;
        }
    }
}
