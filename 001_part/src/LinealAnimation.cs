/*
 * Two frame-driven UI animations, each set up by Start and then advanced by one Run call per frame
 * until its bComplete flag turns true. SpriteLinealAnimation slides a sprite along the straight
 * line between two points, and NumberCountAnimation reveals an integer from its ones digit upward,
 * drawing through UISpriteController.
 */
using UnityEngine;

// 직선형 에니메이션
public class SpriteLinealAnimation
{
	public Sprite sprite;

	public Vector3 vStartPosition;

	public Vector3 vDestPosition;
	private Vector3 vCurrentPosition;

	public float fVelocity;

	public bool bComplete;

	private float fSlope;
	private float fYIntercept;

	public SpriteLinealAnimation()
	{
		this.bComplete = false;
	}

	/// <summary>
	/// Stores the line through both points as y = fSlope * x + fYIntercept; for example, start
	/// (0,0) and dest (100,50) give slope 0.5 and intercept 0.
	/// </summary>
	public void Start(Sprite _sprite, Vector3 _startPos, Vector3 _destPos, float velocity)
	{
		this.sprite = _sprite;
		this.bComplete = false;

		this.vStartPosition = _startPos;
		this.vDestPosition = _destPos;
		this.fVelocity = velocity;

		this.fSlope = (vDestPosition.y - vStartPosition.y) / (vDestPosition.x - vStartPosition.x);
		this.fYIntercept = (vDestPosition.x * vStartPosition.y - vStartPosition.x * vDestPosition.y) / (vDestPosition.x - vStartPosition.x);
		UISpriteController.Transform(_sprite, _startPos);
	}

	public void Run()
	{
		if(!bComplete)
		{
			vCurrentPosition = this.sprite.clientTransform.localPosition;

			// x steps toward the destination by fVelocity * deltaTime and y follows the stored
			// line, capped at the destination y, so velocity 200 at deltaTime 0.1 moves (0,0) to
			// (20,10).
			float x = Mathf.MoveTowards(vCurrentPosition.x, vDestPosition.x, this.fVelocity * Time.deltaTime);
			float y = Mathf.Min(vDestPosition.y, x * fSlope + this.fYIntercept);
			UISpriteController.Transform(this.sprite, new Vector3(x, y, vCurrentPosition.z));

			// This checks the position read before this frame's move, so completion is set one Run
			// after the sprite arrives.
			if(vCurrentPosition.x == this.vDestPosition.x)
			{
				this.bComplete = true;
			}
		}
	}
}

// 원하는 숫자로 이동하며 카운트 한다.
public class NumberCountAnimation
{
	public string strNum;
	public float fCPS;
	 
	public Vector3 vPosition;

	private int currentCipher;
	private int totalCipher;

	public bool bComplete;

	private float startTime;

	public SpriteManager sm;				// 스프라이트 매니져
	public Sprite[] sprite;					// 스프라이트
	public int nImgStartIndex;				// 이미지 시작 인덱스 : ex) 0
	public int nImgEndIndex;				// 이미지 끝 인덱스 : ex) 64
	public int[,] info;						// 이미지 정보
	public int nNumberIndex;				// 숫자 인덱스
	public float fImgGap;					// 자간 거리
	public eNumberAlign align;				// 숫자 정렬

	public NumberCountAnimation()
	{
		this.bComplete = false;
		this.strNum = string.Empty;
	}

	public void Start(int _num, SpriteManager _sm, Sprite[] _sprite, int _nImgStartIndex, int _nImgEndIndex, int[,] _info, int _nNumberIndex, Vector3 _vPosition, float _fImgGap, eNumberAlign _align, float _fCPS)
	{
		this.sm = _sm;
		this.sprite = _sprite;
		this.nImgStartIndex = _nImgStartIndex;
		this.nImgEndIndex = _nImgEndIndex;
		this.info = _info;
		this.nNumberIndex = _nNumberIndex;
		this.vPosition = _vPosition;
		this.fImgGap = _fImgGap;
		this.align = _align;
		this.fCPS = Mathf.Abs(_fCPS);

		int num = Mathf.Abs(_num);
		strNum = Mathf.Abs(num).ToString();

		// 캐스팅 자릿수를 구한다.
		if(num > 0)
		{
			// The digit count comes from the base-10 logarithm, so 3456 gives floor(3.54) + 1 = 4;
			// zero takes the else branch because its logarithm is undefined.
			totalCipher = Mathf.FloorToInt(Mathf.Log10(num)) + 1;
			currentCipher = 1;
		}
		else
		{
			totalCipher = 1;
			currentCipher = 1;
		}

		this.bComplete = false;

		this.startTime = Time.time;
		
		UISpriteController.DrawNumber(strNum[totalCipher - 1].ToString(), sm, sprite, nImgStartIndex, nImgEndIndex, info, nNumberIndex, vPosition.x, vPosition.y, fImgGap, align);
	}

	public void Run()
	{
		// After Start draws the last digit, each fCPS seconds adds the next digit to the left, so
		// 3456 shows 6, then 56, 456 and 3456, and one more interval sets bComplete without
		// drawing.
		if(!bComplete && Time.time - this.startTime >= fCPS)
		{
			currentCipher++;
			startTime = Time.time;

			if(currentCipher > totalCipher)
			{
				this.bComplete = true;
			}
			else
			{
				UISpriteController.DrawNumber(strNum.Substring(totalCipher - currentCipher, currentCipher), sm, sprite, nImgStartIndex, nImgEndIndex, info, nNumberIndex, vPosition.x, vPosition.y, fImgGap, align);
			}
		}
	}

	/// <summary>
	/// Skips the remaining steps by drawing the whole number at once.
	/// </summary>
	public void Complete()
	{
		this.bComplete = true;
		UISpriteController.DrawNumber(strNum, sm, sprite, nImgStartIndex, nImgEndIndex, info, nNumberIndex, vPosition.x, vPosition.y, fImgGap, align);
	}       
}
