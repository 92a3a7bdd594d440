/*
 * Evaluates a Catmull-Rom spline through its own copy of the given points. Each run of four
 * consecutive points forms one section. Interp and Velocity map a global t onto a section and a
 * local u in the same way, and GizmoDraw samples both.
 */
using UnityEngine;

[System.Serializable]
public class CRSpline
{
    public Vector3[] pts;

    public CRSpline(params Vector3[] pts)
    {
        this.pts = new Vector3[pts.Length];
        System.Array.Copy(pts, this.pts, pts.Length);
    }

    public Vector3 Interp(float t)
    {
        // At least four points are needed, and t is meant to run from 0 to 1. Example: six points
        // give 3 sections, and t = 0.5 maps to tSec 1 and u 0.5 using pts[1..4]. At t = 1, tSec is
        // clamped to 2 with u = 1.
        int numSections = pts.Length - 3;
        int tSec = (int)Mathf.Min(Mathf.FloorToInt(t * (float)numSections), numSections - 1);
        float u = t * (float)numSections - (float)tSec;

        Vector3 a = pts[tSec];
        Vector3 b = pts[tSec + 1];
        Vector3 c = pts[tSec + 2];
        Vector3 d = pts[tSec + 3];

        return .5f * (
            (-a + 3f * b - 3f * c + d) * (u * u * u)
            + (2f * a - 5f * b + 4f * c - d) * (u * u)
            + (-a + c) * u
            + 2f * b
        );
    }

    public Vector3 Velocity(float t)
    {
        int numSections = pts.Length - 3;
        int tSec = (int)Mathf.Min(Mathf.FloorToInt(t * (float)numSections), numSections - 1);
        float u = t * (float)numSections - (float)tSec;

        Vector3 a = pts[tSec];
        Vector3 b = pts[tSec + 1];
        Vector3 c = pts[tSec + 2];
        Vector3 d = pts[tSec + 3];

        // This is the derivative of Interp with respect to the local u, not scaled by the section
        // count.
        return 1.5f * (-a + 3f * b - 3f * c + d) * (u * u)
                    + (2f * a - 5f * b + 4f * c - d) * u + .5f * c - .5f * a;
    }

    public void GizmoDraw(float t)
    {
        Gizmos.color = Color.white;
        Vector3 prevPt = Interp(0);
        for (int i = 1; i <= 20; i += 1)
        {
            float lerp = i / 20.0f;
            Vector3 pt = Interp(lerp);
            Gizmos.DrawLine(pt, prevPt);
            prevPt = pt;
        }

        Gizmos.color = Color.blue;
        Vector3 pos = Interp(t);
        Gizmos.DrawLine(pos, pos + Velocity(t));
    }
}
