/*
 * Evaluates a quadratic Bezier curve from st to en pulled toward ctrl, with its tangent and an
 * editor gizmo.
 */
using UnityEngine;

[System.Serializable]
public class QuadBez
{
	// 2차 베지에곡선
	public	Vector3 st, en, ctrl;
	
	public	QuadBez(Vector3 st, Vector3 en, Vector3 ctrl)
	{
		this.st = st;
		this.en = en;
		this.ctrl = ctrl;
	}
	
	public	Vector3 Interp( float t )
	{
		float	T = (1.0f - t);
		return T*T * st + 2.0f*T*t * ctrl + t*t * en;
	}
	
	public Vector3 Velocity( float t )
    {
        // This is the derivative of Interp: 2*(ctrl - st) at t = 0 and 2*(en - ctrl) at t = 1.
        return ( (2 * st - 4 * ctrl + 2 * en) * t) + 2 * ctrl - 2 * st;
	}

    public void GizmoDraw(float t)
	{
		Gizmos.color = Color.red;
		Gizmos.DrawLine(st, ctrl);
		Gizmos.DrawLine(ctrl, en);
		
		Gizmos.color = Color.white;
		Vector3 prevPt = st;
		// Twenty straight segments approximate the curve.
		for(int i = 1; i <= 20; i += 1)
		{
			float lerp = i/20.0f;
			Vector3 pt = Interp( lerp );
			Gizmos.DrawLine(pt, prevPt);
			prevPt = pt;
		}
		
		Gizmos.color = Color.blue;
		Vector3 pos = Interp(t);
		Gizmos.DrawLine(pos, pos + Velocity(t));
	} 
}
