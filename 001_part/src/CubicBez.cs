/*
 * Evaluates a cubic Bezier curve from st to en shaped by ctrl1 and ctrl2, giving points, tangents
 * and a 20-segment editor gizmo.
 */
using UnityEngine;



[System.Serializable]
public class CubicBez
{
	// 3차 베지에곡선
	public	Vector3 st, en, ctrl1, ctrl2;

	public	CubicBez(Vector3 st, Vector3 en, Vector3 ctrl1, Vector3 ctrl2)
	{
		this.st = st;
		this.en = en;
		this.ctrl1 = ctrl1;
		this.ctrl2 = ctrl2;
	}

	public	Vector3 Interp( float t )
	{
		float	T = 1.0f - t;
		return T*T*T * st + 3.0f*T*T*t * ctrl1 + 3.0f*T*t*t * ctrl2 + t*t*t * en;
	}

	public	Vector3 Velocity(float t)
    {
        // This is the derivative of Interp in t: at t = 0 it equals 3*(ctrl1 - st), and at t = 1
        // it equals 3*(en - ctrl2).
        return (-3 * st + 9 * ctrl1 - 9 * ctrl2 + 3 * en) * t * t +
            (6 * st - 12 * ctrl1 + 6 * ctrl2) * t - 3 * st + 3 * ctrl1;
    }

    public void GizmoDraw(float t)
    {
        Gizmos.color = Color.red;
        // Red lines show each endpoint's control handle.
        Gizmos.DrawLine(st, ctrl1);
        Gizmos.DrawLine(ctrl2, en);

        Gizmos.color = Color.white;
        Vector3 prevPt = st;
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
