/*
 * Extends SpriteManager so that each LateUpdate rebuilds the shared mesh from its sprites. World
 * vertices are computed first, then animations are stepped, then only the UV, color and triangle
 * data whose change flags are set is uploaded.
 */
using UnityEngine;
using System.Collections.Generic;


public class LinkedSpriteManager : SpriteManager
{
	/// <summary>
	/// Scratch fields reused across frames by TransformSprites.
	/// </summary>
	private	Transform		t;
	private	Vector3 		pos;
	private	Sprite			s;
	
	public 	LinkedSpriteManager()
	{
	}
	
	void Start () {
	}
	
	private void TransformSprites() {
        // this subroutine transforms the local coordinates of all updated sprites to
        // world coordinates. This transformation must happen before the mesh
        // vertices can be updated.

        for (int i = 0; i < activeBlocks.Count; i++) {
            ((Sprite)activeBlocks[i]).Transform();
        }

        // Camera.main is read only when there are billboards. Each billboard corner is its local
        // offset turned by the camera's axes and added to the sprite's world position, so the quad
        // faces the camera.
        if (activeBillboards.Count > 0) {
            t = Camera.main.transform;

            for (int i = 0; i < activeBillboards.Count; i++) {
                s	= (Sprite)activeBillboards[i];
                pos = s.clientTransform.position;

                vertices[s.mv1] = pos + t.TransformDirection(s.v1);
                vertices[s.mv2] = pos + t.TransformDirection(s.v2);
                vertices[s.mv3] = pos + t.TransformDirection(s.v3);
                vertices[s.mv4] = pos + t.TransformDirection(s.v4);
            }
        }
    }
	
	private void LateUpdate() {
        // Several tasks:
		
        // STEP 1  =>  TransformSprites
        TransformSprites();

        // STEP 2  =>  vertices 값을 적용시킨다 (가로 세로 크기 is Applied)
		mesh.vertices = vertices;
		
		if (playingAnimations.Count > 0) {
			animTimeElapsed = Time.deltaTime;

            // i advances only when the sprite keeps playing, because Remove shifts the later
            // entries down into slot i.
            for (i = 0; i < playingAnimations.Count; ) {
                tempSprite = (Sprite)playingAnimations[i];                
                if (!tempSprite.StepAnim(animTimeElapsed))
                    playingAnimations.Remove(tempSprite);
                else
                    i++;
            }            
            uvsChanged = true;
        }


        // A changed vertex count needs UVs, colors and triangles uploaded together; all flags are
        // cleared, and the early return skips bounds recalculation this frame.
        if (vertCountChanged)				// vertex의 개수가 바꼈을 경우...
        {
			mesh.uv = UVs;
			mesh.colors = colors;
			mesh.triangles = triIndices;

			vertCountChanged 	= false;
			uvsChanged 			= false;
			colorsChanged 		= false;
			return;
        }
        else
        {
			if (uvsChanged) {
				mesh.uv = UVs;
				uvsChanged = false;
			}
			if (colorsChanged) {
				colorsChanged = false;
				mesh.colors = colors;
			}
			if (updateBounds || autoUpdateBounds) {
				mesh.RecalculateBounds();
				updateBounds = false;
			}
			
		}
	}
}
