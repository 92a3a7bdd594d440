/*
 * Static helpers for Unity scene objects. Recursive walks over a transform hierarchy toggle
 * activity, destroy objects, find one by name, reparent and relayer, start or stop animations and
 * measure effect lifetimes. The rest is an easing curve, screen-to-UI coordinate conversion and
 * percentage rolls. Most hierarchy helpers come in pairs: a public entry checks the root for null
 * and handles the root itself, then calls a recursive walker that visits children depth first. The
 * walkers themselves expect a non-null object.
 */
using UnityEngine;

public sealed class MyUtil
{
	private MyUtil() {}
	/// <summary>
	/// A single eagerly created instance; every method here is static, so it holds no state.
	/// </summary>
	public	static	MyUtil	_instance = new MyUtil();

    #region Animation

    public static float GetSlerp(float fCurValue, float fTotalValue)
    {
        // Maps progress to a cosine ease from 0 to 1: cur 0 gives 1-(1+1)*0.5=0, half of total
        // gives 1-(0+1)*0.5=0.5, and cur equal to total gives 1-(-1+1)*0.5=1.
        return 1 - (Mathf.Cos((fCurValue / fTotalValue) * Mathf.PI) + 1) * 0.5f;
    }
    //child오브젝트들에 대해 SetActive()함수를 하위를 돌면서 해준다.
    public	static	int		SetChildGameObjectActive( GameObject gameObj, bool status )
    {
		// Each child's own subtree is set before the child itself, so the deepest objects change
		// first. The return value is always 0.
		for( int i = 0 ; i < gameObj.transform.childCount ; ++i ) 
		{
			int childCount = gameObj.transform.GetChild( i ).childCount;
			if( childCount != 0 ) 
				SetChildGameObjectActive( gameObj.transform.GetChild( i ).gameObject, status );

            gameObj.transform.GetChild(i).gameObject.active = status;
		}
		return 0;
	}

    //SetActive호출하기 전에 부모부터 비활성화 재귀 호출된 함수를 통해 하위로 돌면서 SetGameObjectActive(gameObj.transform.GetChild(i).gameObject, status); 를 호출하여 비활성화 시켜준다.
    public	static	void	SetGameObjectActive( GameObject gameObj, bool status)
    {
        if (gameObj != null)
        {
            SetChildGameObjectActive(gameObj, status);
            // The root is set only after every descendant has been handled.
            gameObj.active = status;
        }
    }

    //child오브젝트들에 대해 DestoryImmediate()함수를 하위를 돌면서 해준다.
	public	static	int		DestroyChildGameObjectActive( GameObject gameObj )
    {
		// The loop runs backwards because DestroyImmediate removes a child from the transform at
		// once, which shifts later indices. Counting down keeps the indices not yet visited valid.
		for( int i = gameObj.transform.childCount - 1 ; i >= 0 ; --i ) 
		{
			int childCount = gameObj.transform.GetChild( i ).childCount;
			if( childCount != 0 ) 
				DestroyChildGameObjectActive( gameObj.transform.GetChild( i ).gameObject );

			GameObject.DestroyImmediate( gameObj.transform.GetChild(i).gameObject );
		}
		return 0;
	}

	public	static	void	DestroyGameObjectActive( GameObject gameObj )
    {
        if (gameObj != null)
        {
            DestroyChildGameObjectActive(gameObj);
            GameObject.DestroyImmediate(gameObj);
        }
    }

	/// <summary>
	/// Returns true only when a direct child is playing. A hit found deeper in the recursion is
	/// reported only through ret, which then stays true while the loop continues.
	/// </summary>
	public	static	bool	IsAnimationPlaying( GameObject obj, ref bool ret )
    {
		for( int i = 0; i < obj.transform.childCount; ++i )
        {
			GameObject l_obj = obj.transform.GetChild(i).gameObject;
			if( l_obj.animation != null && l_obj.animation.isPlaying )
			{
				ret = true;
				return true;
			}

			// The subtree is searched only after this child's own animation was found idle.
			int childCount = obj.transform.GetChild(i).childCount;
			if( childCount != 0 ) 
				IsAnimationPlaying( l_obj, ref ret );
		}

		return false;
	}

	public	static	bool	IsAnimationPlaying( GameObject obj )
    {
        if (obj != null)
        {
            bool ret = false;
            if( obj.animation != null && obj.animation.isPlaying )
                return true;

            IsAnimationPlaying(obj, ref ret);

            return ret;
        }

		return false;
	}

	/// <summary>
	/// Keeps a running maximum in maxEnergy, in seconds. A child with a particle emitter counts its
	/// maxEnergy instead of any animation clip. The return value is always 0, so callers read
	/// maxEnergy.
	/// </summary>
	public	static	float	GetMaxAnimationLength(GameObject obj, ref float maxEnergy)
    {
        for (int i = 0; i < obj.transform.childCount; ++i)
        {
			GameObject l_obj = obj.transform.GetChild(i).gameObject;
            if (l_obj.particleEmitter != null)
            {
				if( maxEnergy < l_obj.particleEmitter.maxEnergy )
                    maxEnergy = l_obj.particleEmitter.maxEnergy;
            }
            else if (l_obj.animation != null)
            {
                if (maxEnergy < l_obj.animation.clip.length)
                    maxEnergy = l_obj.animation.clip.length;
            }

            int childCount = obj.transform.GetChild(i).childCount;
			if( childCount != 0 ) 
				GetMaxAnimationLength( l_obj, ref maxEnergy );
		}

		return 0.0f;
	}

	public	static	float	GetMaxAnimationLength( GameObject obj )
    {
        if (obj != null)
        {
            // The root contributes only its clip length, for example 2.0, and descendants can only
            // raise it.
            float maxEnergy = 0.0f;
            if (obj.animation != null)
            {
                maxEnergy = obj.animation.clip.length;
            }

            GetMaxAnimationLength(obj, ref maxEnergy);

            return maxEnergy;
        }

		return 0.0f;
	}

	/// <summary>
	/// Gives every descendant the layer of layerObj and schedules it to be destroyed after its own
	/// emitter lifetime or clip length. Meanwhile maxEnergy is raised to the longest of these
	/// times.
	/// </summary>
	public	static	int		DestroyEffectObj( GameObject obj, GameObject parentObj, GameObject layerObj, ref float maxEnergy )
    {
        for (int i = 0; i < obj.transform.childCount; ++i)
        {
			GameObject l_obj = obj.transform.GetChild(i).gameObject;

            l_obj.layer = layerObj.layer;
            if (l_obj.particleEmitter != null)
            {
                // The second argument is a delay in seconds, so each object removes itself when
                // its own effect ends.
                Object.Destroy(l_obj, l_obj.particleEmitter.maxEnergy);
                if (maxEnergy < l_obj.particleEmitter.maxEnergy)
                    maxEnergy = l_obj.particleEmitter.maxEnergy;
            }
            else if (l_obj.animation != null)
            {
                Object.Destroy(l_obj, l_obj.animation.clip.length);
                if (maxEnergy < l_obj.animation.clip.length)
                    maxEnergy = l_obj.animation.clip.length;
            }

            int childCount = obj.transform.GetChild(i).childCount;
            if (childCount != 0)
                DestroyEffectObj(l_obj, parentObj, layerObj, ref maxEnergy);
		}

		return 0;
	}

	public	static	void	DestroyEffectObj( GameObject obj, GameObject parentObj, GameObject layerObj)
    {
        if (obj != null)
        {
            float maxEnergy = 0.0f;
            // The root is moved under parentObj and relayered before the walk, and its descendants
            // follow it through the transform hierarchy.
            obj.layer = layerObj.layer;
            obj.transform.parent = parentObj.transform;
            if (obj.GetComponent("Animation") as Animation != null)
            {
                maxEnergy = obj.animation.clip.length;
            }

            DestroyEffectObj(obj, parentObj, layerObj, ref maxEnergy);
            // The root lives as long as its longest part: with an emitter of 2s and a clip of 3.5s
            // below it, the root goes after 3.5s. With neither, the delay is 0.
            Object.Destroy(obj, maxEnergy);
        }
    }

    /// <summary>
    /// Only the layer is changed on descendants. Their parent is left as is, because they already
    /// move with the reparented root.
    /// </summary>
    public static void SetGameObjectChild(GameObject obj, GameObject parentObj, GameObject layerObj)
    {
        for (int i = 0; i < obj.transform.childCount; ++i)
        {
            GameObject childObj = obj.transform.GetChild(i).gameObject;
            childObj.layer = layerObj.layer;

            int childCount = obj.transform.GetChild(i).childCount;
            if (childCount != 0)
                SetGameObjectChild(childObj, parentObj, layerObj);
        }
    }

    public static void SetGameObject(GameObject obj, GameObject parentObj, GameObject layerObj)
    {
        if (obj != null)
        {
            obj.layer = layerObj.layer;
            obj.transform.parent = parentObj.transform;

            SetGameObjectChild(obj, parentObj, layerObj);
        }
    }

    //자신과 하위 Gameobject 에 대해 animation 컴포넌트가 존재하면 bAniPlay에 맞춰서 Play or Stop 을 호출한다.
    public	static	void	SetGameObjectAnimation(GameObject obj, bool bAniPlay)
    {
        // An inactive root skips its whole subtree, so no descendant's animation is touched.
        if (obj != null && obj.active)
        {
            if (obj.animation != null)
            {
                if (!bAniPlay)
                    obj.animation.Stop();
                else
                    obj.animation.Play();
            }

            SetChildGameObjectAnimation(obj, bAniPlay);
        }
    }

    //하위 Gameobject 에 대해 animation 컴포넌트가 존재하면 bAniPlay에 맞춰서 Play or Stop 을 호출한다.
	public	static	void	SetChildGameObjectAnimation( GameObject obj, bool bAniPlay )
    {
        for (int i = 0; i < obj.transform.childCount; ++i)
        {
			// An inactive child's own animation is left alone, but its descendants are still
			// visited below.
			if( obj.transform.GetChild(i).gameObject.active && obj.transform.GetChild(i).gameObject.animation != null )
            {
                if (!bAniPlay)
                {
					obj.transform.GetChild(i).gameObject.animation.Stop();
                }
                else
                {
					obj.transform.GetChild(i).gameObject.animation.Play();
				}
			}

            int childCount = obj.transform.GetChild(i).childCount;
			if( childCount != 0 ) 
			{
				SetChildGameObjectAnimation( obj.transform.GetChild(i).gameObject, bAniPlay );
			}
		}

	}

	//하위 오브젝트중 이름이 name인 오브젝트가 있으면 리턴
	public	static GameObject	FindChildObject( GameObject obj, string name)
	{
		int childCount;
		GameObject retObj = null;
		
		// The root itself is checked first. After that, each child's name is tested before its
		// subtree is searched, and the first match in that order wins.
		if (obj.name.Equals(name) == true)
		{
			retObj = obj;
			return retObj;
		}
		
		for( int i = 0 ; i < obj.transform.GetChildCount() ; ++i ) 
		{
			if (obj.transform.GetChild(i).gameObject.name == name)
			{
				retObj = obj.transform.GetChild(i).gameObject;
				return retObj;
			}
			
			childCount = obj.transform.GetChild(i).childCount;
			if( childCount > 0 ) 
			{
				retObj = FindChildObject(obj.transform.GetChild(i).gameObject, name);
				
				if (retObj != null)
				{
					return retObj;
				}
			}
		}
		
		return retObj;
	}

    public static void SetUICameraOrthographicSize(Camera camera, bool b)
    {
        // 바로 OrthographicSize를 고정 값으로 세팅하면 Screen.height 값이 변경시마다 세팅되어 카메라 흔들림이 보인다. Update()에 넣어줍시다.
        if (camera.isOrthoGraphic)
        {
			// An orthographic size is half the view height in world units. Using the full
			// Screen.height makes one unit span half a pixel.
			camera.orthographicSize = Screen.height;
        }
    }
    public static void SetUICameraOrthographicSize(Camera camera)
    {
        // 바로 OrthographicSize를 고정 값으로 세팅하면 Screen.height 값이 변경시마다 세팅되어 카메라 흔들림이 보인다. Update()에 넣어줍시다.
        if (camera.isOrthoGraphic)
        {
            // Half of Screen.height gives one world unit per pixel. Integer division rounds odd
            // heights down, for example 801 becomes 400.
            camera.orthographicSize = Screen.height/2;
        }
    }

    // UI 좌표. scale값이 적용

    public static void ConvertCoordinate(ref Vector3 pos)
    {
        // Turns a top-left, y-down position into a centered, y-up one and applies the scale. With
        // halfWidth 400, halfHeight 300 and scale 1, (0,0) becomes (-400,300). The z value is
        // kept.
        pos.x = -MyUIScreen.halfWidth + pos.x * MyUIScreen.scale;
        pos.y = MyUIScreen.halfHeight - pos.y * MyUIScreen.scale;
    }

	public	static	Vector3 ConvertCoordinate( Vector3 pos )
	{
		pos.x = -MyUIScreen.halfWidth + pos.x * MyUIScreen.scale;
		pos.y = MyUIScreen.halfHeight - pos.y * MyUIScreen.scale;
		return pos;
	}

	public static Vector3 ConvertCoordinate( Camera camera, Vector3 pos)
	{
		pos.x = -MyUIScreen.halfWidth + pos.x * MyUIScreen.scale;
        pos.y = MyUIScreen.halfHeight - pos.y * MyUIScreen.scale;

		// After the UI conversion, the position is remapped again to the camera's pixel size and
		// centered on it.
		pos.x = -camera.pixelWidth/2 + pos.x * (MyUIScreen.width / camera.pixelWidth);
		pos.y = camera.pixelHeight/2 + pos.y * (MyUIScreen.height / camera.pixelHeight);
        return pos;
	}

    public static void ConvertCoordX(ref float x)
    {
        // These single-axis conversions use MyScreen values, not the MyUIScreen values used by
        // ConvertCoordinate.
        x = -MyScreen.halfWidth + x * MyScreen.scale;
    }

    public static void ConvertCoordY(ref float y)
    {
        y = MyScreen.halfHeight - y * MyScreen.scale;
    }

	// UI 좌표. scale값이 적용

	public	static	float	ConvertCoordX( float x )
	{
		x = -MyScreen.halfWidth + x * MyScreen.scale;

		return	x;
	}

	public	static	float	ConvertCoordY( float y )
	{
		y = MyScreen.halfHeight - y * MyScreen.scale;

		return	y;
	}

	public static bool InProb(int prob)
	{
		// The integer Range excludes its maximum, so the roll is 0 to 99. A prob of 30 is true
		// about 30% of the time, 0 or less is never true and 100 or more is always true.
		if( Random.Range(0, 100 ) < prob )
		{
			return true;
		}

		return false;
	}

    public static bool InProb1000(int prob)
    {
        // The roll is 0 to 999, so prob counts in tenths of a percent: 25 means 2.5%.
        if (Random.Range(0, 1000) < prob)
        {
            return true;
        }

        return false;
    }
    #endregion
}
