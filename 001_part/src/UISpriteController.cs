/*
 * Drives sprites from a SpriteManager using a table of atlas rectangles: each row of info holds an
 * x, y corner, a width and a height in atlas pixels, and the on-screen size is width and height
 * times MyUIScreen.scale. AddSprite creates a sprite, with an optional matching BoxCollider.
 * ChangeSprite points an existing sprite at another row, and the hide and show helpers keep the
 * sprite's hidden flag and its GameObject's active state together. The DrawNumber overloads draw a
 * number as one sprite per digit from a caller-owned pool: they hide every slot in the range, then
 * unhide and place only the slots the digits need, using row nStartInfoIndex plus the digit value,
 * and return a total width.
 */
using UnityEngine;

public sealed class UISpriteController
{
	// Add Collider also 
	public static Sprite AddSprite(GameObject obj, SpriteManager sm, int[,] info, int infoIndex = 0, bool bMakeCollider = false)
	{
		Sprite tempSprite;
		// A BoxCollider is added only when asked and none exists; it takes the scaled width and
		// height with zero depth. The sprite is created with the scaled size and the unscaled
		// atlas rect, and the row is kept in uiIndex, which ChangeSprite also updates.
		obj.isStatic = true;
		if(bMakeCollider &&(obj.GetComponent("BoxCollider") as BoxCollider) == null)
		{
			obj.AddComponent("BoxCollider");
			(obj.GetComponent("BoxCollider") as BoxCollider).size = new Vector3(info[infoIndex, 2] * MyUIScreen.scale , info[infoIndex, 3] * MyUIScreen.scale, 0);
		}

		tempSprite = sm.AddSprite(obj, info[infoIndex, 2] * MyUIScreen.scale , info[infoIndex, 3] * MyUIScreen.scale , info[infoIndex, 0], info[infoIndex, 1], info[infoIndex, 2], info[infoIndex, 3], true);
		tempSprite.uiIndex = infoIndex;
		return tempSprite;
	}
	
	public static void ChangeSprite(Sprite s, SpriteManager sm, int[,] info, int infoIndex)
	{
		// Unhides the sprite and re-points it at row infoIndex: scaled size, plus UV corner and
		// extent from the unscaled atlas pixels. The GameObject's active state and any collider
		// are left as they are.
		s.hidden = false;
		s.SetSizeXY(info[infoIndex, 2]* MyUIScreen.scale, info[infoIndex, 3]* MyUIScreen.scale);
		s.lowerLeftUV = sm.PixelCoordToUVCoord(new Vector2(info[infoIndex, 0], info[infoIndex, 1]));
		s.uvDimensions = sm.PixelSpaceToUVSpace(new Vector2(info[infoIndex, 2], info[infoIndex, 3]));
		s.uiIndex = infoIndex;
	}
	public static void ChangeSprite(Sprite s, SpriteManager sm, int[,] info, int infoIndex, bool bChangeCollider)
	{
		// The collider is resized only when bChangeCollider is set and the client already has one;
		// a missing collider is not created.
		ChangeSprite(s, sm, info,infoIndex);
	
		if(s.client.GetComponent("BoxCollider") != null)
		{
			if(bChangeCollider)
			{
				(s.client.GetComponent("BoxCollider") as BoxCollider).size = new Vector3(info[infoIndex,2]* MyUIScreen.scale, info[infoIndex,3]* MyUIScreen.scale, 0);
			}
		}
	}
	
	
	public static void HideSprite(Sprite s)
	{
		// Both the GameObject and the hidden flag are switched off, and ShowSprite turns both back
		// on; a sprite with no client only gets the flag.
		if(s != null)
		{
			if(s.client != null)
			{
				s.client.active = false;
			}
			s.hidden = true;
		}
	}

	public static void ShowSprite(Sprite s)
	{
		if(s != null)
		{
			if(s.client != null)
			{
				s.client.active = true;
			}
			s.hidden = false;
		}
	}
	
	public static void SetSpriteHidden(Sprite s, bool bHidden)
	{
		if(s != null)
		{
			if(bHidden)
			{
				HideSprite(s);
			}
			else
			{
				ShowSprite(s);
			}
		}
	}
	
	public static void Transform(Sprite s, Vector3 pos)
	{
		// The position is written before s.Transform() is called, so that call sees the new
		// position.
		s.clientTransform.localPosition = pos;
		s.Transform();
	}
	
	public static void Transform(Sprite s)
	{
		s.Transform();
	}
	
	public static float DrawNumber(string strNum, SpriteManager sm, Sprite[] s, int nStartIndex, int nEndIndex, int[,] info, int nStartInfoIndex, float nStartXCoord, float nStartYCoord, float fGap, eNumberAlign align)
	{
		// Every character must be a digit 0-9, since Convert.ToInt32 parses it and rows
		// nStartInfoIndex to nStartInfoIndex+9 must hold the digit frames in order. Slots
		// nStartIndex to nEndIndex form the pool; a null sm, a short array or a string longer than
		// the pool logs an error and returns 0 before any sprite is touched.
		float fTotalWidth = 0;
		
		if(sm == null)
		{
			Debug.LogError("DrawNumber() >> NullPointException. sm is null.");
			return fTotalWidth;
		}
		
		if(s.Length < ( nEndIndex - nStartIndex + 1))
		{
			Debug.LogError("DrawNumber() >> s length is not enough");
			return fTotalWidth;
		}	
		if(strNum.Length > (nEndIndex - nStartIndex + 1))
		{
			Debug.LogError("DrawNumber() >> s length is not enough");
			return fTotalWidth;
		}	
		
		// Every slot in the range is reset to the atlas origin and hidden first, so digits left
		// over from a longer earlier number are not shown.
		for(int i = 0; i < (nEndIndex - nStartIndex + 1); i ++)
		{
			s[nStartIndex + i].lowerLeftUV = sm.PixelCoordToUVCoord(0, 0);
			if(s[nStartIndex + i].hidden == false)
			{
				s[nStartIndex + i].hidden = true;
			}
		}
		
		switch(align)
		{
		case eNumberAlign.Left:
		{
			// Each digit is centered half its width past the running x, so the first left edge
			// sits at nStartXCoord. The width is an int, so /2 truncates before scaling: a
			// 15-pixel digit at scale 2 is centered 14 past, then x moves another (7+fGap)*2. Left
			// fills slots upward from nStartIndex.
			float initialXCoord = nStartXCoord;
			fTotalWidth = 0;
			for(int i = 0; i < strNum.Length; i ++)
			{
				int index = nStartInfoIndex + System.Convert.ToInt32(strNum.Substring(i, 1));
				int srpiteIndex = nStartIndex + i;
				
				// initialXCoord Calc ( positioning )
				{
					initialXCoord = initialXCoord + info[index, 2] / 2 * MyUIScreen.scale; 
					s[srpiteIndex].hidden = false;
					s[srpiteIndex].client.transform.localPosition = new Vector3(initialXCoord, nStartYCoord, 0);
					s[srpiteIndex].Transform();
					ChangeSprite(s[srpiteIndex], sm, info, index);
					initialXCoord = initialXCoord + (info[index, 2] / 2 + fGap) * MyUIScreen.scale;
					fTotalWidth = fTotalWidth + (info[index, 2] + fGap) *MyUIScreen.scale;
				}
				
			}
		}
		break;
		case eNumberAlign.Center:
		{
			fTotalWidth = 0;
			// Total Width Check
			for(int i = 0; i < strNum.Length; i ++)
			{
				int index = nStartInfoIndex + System.Convert.ToInt32(strNum.Substring(i, 1));
				fTotalWidth = fTotalWidth + (info[index, 2] + fGap) * MyUIScreen.scale;
			}
			
			// The summed width includes a gap after the last digit, and the run starts half of
			// that left of nStartXCoord.
			float initialXCoord = nStartXCoord - (fTotalWidth / 2);
			
			for(int i = 0; i < strNum.Length; i ++)
			{
				int index = nStartInfoIndex + System.Convert.ToInt32(strNum.Substring(i, 1));
				
				// Center and Right use the last slots of the range: with nEndIndex 5 and "42",
				// slot 4 gets "4" and slot 5 gets "2".
				int spriteIndex = nEndIndex - strNum.Length + ( i + 1);
				
				initialXCoord = initialXCoord + info[index, 2] / 2 * MyUIScreen.scale; 
				s[spriteIndex].hidden = false;
				s[spriteIndex].client.transform.localPosition = new Vector3(initialXCoord, nStartYCoord, 0);
				s[spriteIndex].Transform();
				ChangeSprite(s[spriteIndex], sm, info, index);
				initialXCoord = initialXCoord + (info[index, 2] / 2 + fGap) * MyUIScreen.scale;
			
			}
				
			
			
		}
		break;
		case eNumberAlign.Right:
		{
			// Digits are walked from last to first, stepping left from nStartXCoord, so the last
			// digit's right edge sits at nStartXCoord apart from the truncated halving.
			float initialXCoord = nStartXCoord;
			fTotalWidth = 0;
			for(int i = strNum.Length - 1; i > -1 ; i--)
			{
				int index = nStartInfoIndex + System.Convert.ToInt32(strNum.Substring(i , 1));
				int spriteIndex = nEndIndex - strNum.Length + ( i + 1);
				initialXCoord = initialXCoord - info[index, 2] / 2 * MyUIScreen.scale; 
				s[spriteIndex].hidden = false;
				s[spriteIndex].client.transform.localPosition = new Vector3(initialXCoord, nStartYCoord, 0);
				s[spriteIndex].Transform();
				ChangeSprite(s[spriteIndex], sm, info, index);
				initialXCoord = initialXCoord - (info[index, 2] / 2 + fGap) * MyUIScreen.scale;
				fTotalWidth = fTotalWidth + (info[index, 2] + fGap)*MyUIScreen.scale;
			}
		}
		break;
		}
		
		
		return fTotalWidth;
	}
	
	public static float DrawNumber(int num, SpriteManager sm, Sprite[] s, int nStartIndex, int nEndIndex, int[,] info, int nStartInfoIndex, float nStartXCoord, float nStartYCoord, float fGap, bool bDrawZero, eNumberAlign align)
	{
		// With bDrawZero a 0 digit is prefixed, so 7 is drawn as 07; without it the call goes to
		// the plain int overload. Negative numbers are drawn by their magnitude with no sign in
		// both paths.
		if(bDrawZero == true)
		{
			float fTotalWidth = 0;
		
			if(sm == null)
			{
				Debug.LogError("DrawNumber() >> NullPointException. sm is null.");
				return fTotalWidth;
			}
			if(num < 0)
			{
				num = Mathf.Abs(num);
			}
			
			if(s.Length < ( nEndIndex - nStartIndex + 1))
			{
				Debug.LogError("DrawNumber() >> s length is not enough");
				return fTotalWidth;
			}	
		
			string strNum;
			strNum = num.ToString();
			
			// With a 3-slot range, 99 passes and is drawn as 099, while 100 is rejected.
			if(strNum.Length + 1 > (nEndIndex - nStartIndex + 1))
			{
				Debug.LogError("DrawNumber() >> s length is not enough");
				return fTotalWidth;
			}	
			
			for(int i = 0; i < (nEndIndex - nStartIndex + 1); i ++)
			{
				s[nStartIndex + i].lowerLeftUV = sm.PixelCoordToUVCoord(0, 0);
				if(s[nStartIndex + i].hidden == false)
				{
					s[nStartIndex + i].hidden = true;
				}
			}
			
			// The zero is added after the slot-count check, and the check already counts it as one
			// more digit.
			strNum = "0" + strNum;
			
			switch(align)
			{
			case eNumberAlign.Left:
			{
				float initialXCoord = nStartXCoord;
				fTotalWidth = 0;
				for(int i = 0; i < strNum.Length; i ++)
				{
					int index = nStartInfoIndex + System.Convert.ToInt32(strNum.Substring(i, 1));
					int srpiteIndex = nStartIndex + i;
			
					// initialXCoord Calc ( positioning )
					{
						initialXCoord = initialXCoord + info[index, 2] / 2 * MyUIScreen.scale; 
						s[srpiteIndex].hidden = false;
						s[srpiteIndex].client.transform.localPosition = new Vector3(initialXCoord, nStartYCoord, 0);
						s[srpiteIndex].Transform();
						ChangeSprite(s[srpiteIndex], sm, info, index);
						initialXCoord = initialXCoord + (info[index, 2] / 2 + fGap) * MyUIScreen.scale;
						fTotalWidth = fTotalWidth + (info[index, 2] + fGap) * MyUIScreen.scale;
					}
			
				}
			}
			break;
			case eNumberAlign.Center:
			{
				fTotalWidth = 0;
				// Total Width Check
				for(int i = 0; i < strNum.Length; i ++)
				{
					int index = nStartInfoIndex + System.Convert.ToInt32(strNum.Substring(i, 1));
					fTotalWidth = fTotalWidth + (info[index, 2] + fGap) * MyUIScreen.scale;
				}
				
				float initialXCoord = nStartXCoord - (fTotalWidth / 2);
			
				for(int i = 0; i < strNum.Length; i ++)
				{
					int index = nStartInfoIndex + System.Convert.ToInt32(strNum.Substring(i, 1));
					
					int spriteIndex = nEndIndex - strNum.Length + ( i + 1);
				
					initialXCoord = initialXCoord + info[index, 2] / 2 * MyUIScreen.scale; 
					s[spriteIndex].hidden = false;
					s[spriteIndex].client.transform.localPosition = new Vector3(initialXCoord, nStartYCoord, 0);
					s[spriteIndex].Transform();
					
					ChangeSprite(s[spriteIndex], sm, info, index);
					initialXCoord = initialXCoord + (info[index, 2] / 2 + fGap) * MyUIScreen.scale;
				
				}
				
			
			
			}
			break;
			case eNumberAlign.Right:
			{
				float initialXCoord = nStartXCoord;
				fTotalWidth = 0;
				for(int i = strNum.Length - 1; i > -1 ; i--)
				{
					int index = nStartInfoIndex + System.Convert.ToInt32(strNum.Substring(i , 1));
					int spriteIndex = nEndIndex - strNum.Length + ( i + 1);
					initialXCoord = initialXCoord - info[index, 2] / 2 * MyUIScreen.scale; 
					s[spriteIndex].hidden = false;
					s[spriteIndex].client.transform.localPosition = new Vector3(initialXCoord, nStartYCoord, 0);
					s[spriteIndex].Transform();
					ChangeSprite(s[spriteIndex], sm, info, index);
					initialXCoord = initialXCoord - (info[index, 2] / 2 + fGap) * MyUIScreen.scale;
					fTotalWidth = fTotalWidth + (info[index, 2] + fGap)*MyUIScreen.scale;
				}
			}
			break;
			}
			
		
			return fTotalWidth;
		}
		else
		{
			return DrawNumber(num, sm,s,nStartIndex, nEndIndex, info, nStartInfoIndex, nStartXCoord, nStartYCoord, fGap, align);
		}	
	}
	
	
	public static float DrawNumber(int num, SpriteManager sm, Sprite[] s, int nStartIndex, int nEndIndex, int[,] info, int nStartInfoIndex, float nStartXCoord, float nStartYCoord, float fGap, eNumberAlign align)
	{

		// Converts the magnitude to its decimal string and then takes the same steps as the string
		// overload; 0 draws a single 0 digit.
		float fTotalWidth = 0;
		
		if(sm == null)
		{
			Debug.LogError("DrawNumber() >> NullPointException. sm is null.");
			return fTotalWidth;
		}
		if(num < 0)
		{
			num = Mathf.Abs(num);
		}
		
		if(s.Length < ( nEndIndex - nStartIndex + 1))
		{
			Debug.LogError("DrawNumber() >> s length is not enough");
			return fTotalWidth;
		}	
		
		string strNum;
		strNum = num.ToString();
		if(strNum.Length > (nEndIndex - nStartIndex + 1))
		{
			Debug.LogError("DrawNumber() >> s length is not enough");
			return fTotalWidth;
		}	
		
		for(int i = 0; i < (nEndIndex - nStartIndex + 1); i ++)
		{
			s[nStartIndex + i].lowerLeftUV = sm.PixelCoordToUVCoord(0, 0);
			if(s[nStartIndex + i].hidden == false)
			{
				s[nStartIndex + i].hidden = true;
			}
		}
		
		switch(align)
		{
		case eNumberAlign.Left:
		{
			float initialXCoord = nStartXCoord;
			fTotalWidth = 0;
			for(int i = 0; i < strNum.Length; i ++)
			{
				int index = nStartInfoIndex + System.Convert.ToInt32(strNum.Substring(i, 1));
				int srpiteIndex = nStartIndex + i;
			
				// initialXCoord Calc ( positioning )
				{
					initialXCoord = initialXCoord + info[index, 2] / 2 * MyUIScreen.scale; 
					s[srpiteIndex].hidden = false;
					s[srpiteIndex].client.transform.localPosition = new Vector3(initialXCoord, nStartYCoord, 0);
					s[srpiteIndex].Transform();
					ChangeSprite(s[srpiteIndex], sm, info, index);
					initialXCoord = initialXCoord + (info[index, 2] / 2 + fGap) * MyUIScreen.scale;
					fTotalWidth = fTotalWidth + (info[index, 2] + fGap) * MyUIScreen.scale;
				}
			
			}
		}
		break;
		case eNumberAlign.Center:
		{
			fTotalWidth = 0;
			// Total Width Check
			for(int i = 0; i < strNum.Length; i ++)
			{
				int index = nStartInfoIndex + System.Convert.ToInt32(strNum.Substring(i, 1));
				fTotalWidth = fTotalWidth + (info[index, 2] + fGap) * MyUIScreen.scale;
			}
			
			float initialXCoord = nStartXCoord - (fTotalWidth / 2);
		
			for(int i = 0; i < strNum.Length; i ++)
			{
				int index = nStartInfoIndex + System.Convert.ToInt32(strNum.Substring(i, 1));
				
				int spriteIndex = nEndIndex - strNum.Length + ( i + 1);
			
				initialXCoord = initialXCoord + info[index, 2] / 2 * MyUIScreen.scale; 
				s[spriteIndex].hidden = false;
				s[spriteIndex].client.transform.localPosition = new Vector3(initialXCoord, nStartYCoord, 0);
				s[spriteIndex].Transform();
				
				ChangeSprite(s[spriteIndex], sm, info, index);
				initialXCoord = initialXCoord + (info[index, 2] / 2 + fGap) * MyUIScreen.scale;
			
			}
			
		
		
		}
		break;
		case eNumberAlign.Right:
		{
			float initialXCoord = nStartXCoord;
			fTotalWidth = 0;
			for(int i = strNum.Length - 1; i > -1 ; i--)
			{
				int index = nStartInfoIndex + System.Convert.ToInt32(strNum.Substring(i , 1));
				int spriteIndex = nEndIndex - strNum.Length + ( i + 1);
				initialXCoord = initialXCoord - info[index, 2] / 2 * MyUIScreen.scale; 
				s[spriteIndex].hidden = false;
				s[spriteIndex].client.transform.localPosition = new Vector3(initialXCoord, nStartYCoord, 0);
				s[spriteIndex].Transform();
				ChangeSprite(s[spriteIndex], sm, info, index);
				initialXCoord = initialXCoord - (info[index, 2] / 2 + fGap) * MyUIScreen.scale;
				fTotalWidth = fTotalWidth + (info[index, 2] + fGap)*MyUIScreen.scale;
			}
		}
		break;
		}
		
	
		return fTotalWidth;
	}
	
	public static float GetNumberWidth(int num, int[,] info, int nStartInfoIndex)
	{
		// Sums scaled digit widths with no gap, so the result is smaller than DrawNumber's
		// returned width by fGap times scale per digit; two 15-pixel digits at scale 2 give 60.
		float fTotalWidth = 0;
		
		if(num < 0)
		{
			num = Mathf.Abs(num);
		}
		
		string strNum;
		strNum = num.ToString();
		
		fTotalWidth = 0;
		
		for(int i = 0; i < strNum.Length; i ++)
		{
			int index = nStartInfoIndex + System.Convert.ToInt32(strNum.Substring(i, 1));
			fTotalWidth = fTotalWidth + info[index, 2] * MyUIScreen.scale;
		}
		
		
		return fTotalWidth;
	}
	
}
