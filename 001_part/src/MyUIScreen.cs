/*
 * Works out once, on first use of the class, how to fit a 480 by 320 UI layout onto the screen.
 * Width and height are stored doubled. scale follows height when the screen is at least 3:2 and
 * follows width otherwise. halfGap and hHalfGap give the spare margin on each side.
 */
using UnityEngine;

//====================================================
//유아이의 사이즈와 위치를 조정하는 클래스.
//====================================================

public sealed class MyUIScreen
{
	public static MyUIScreen _instance = new MyUIScreen();
	static float	_hScale;
	static float	_wScale;
	private static float _scale;
	
	static float	_width;
	static float	_height;
	
	static float	_halfWidth;
	static float	_halfHeight;
	
	static float	_gap = 0;
	static float	_halfGap = 0;
	
	static float	_hGap = 0;
	static float	_hHalfGap = 0;

	public static float	hScale{get{ return _hScale; }}
	public static float	wScale{get{ return _wScale; }}
	public static float	scale{get{ return _scale; }}
	public static float	height{get{ return _height; }}
	public static float	width{get{ return _width; }}
	public static float	halfWidth{get{ return _halfWidth; }}
	public static float	halfHeight{get{ return _halfHeight; }}
	
	public static float	halfGap{get{ return _halfGap; }}
	public static float	hHalfGap{get{ return _hHalfGap; }}

	// Width and height columns of a UI info row.
	public const int	WIDTH = 2;
	public const int	HEIGHT = 3;
	
	
	MyUIScreen()
	{
		_width = Screen.width * 2;
		_height = Screen.height * 2;
		_halfWidth = _width / 2;
		_halfHeight = _height / 2;
		
		//가로모드 방식 우선, ios는 width:height가 4:3이 못 넘고
		//			android나 window는 width:height가 4:3이 안 넘는다.
		float	rate = 1f*Screen.width/Screen.height; 
		
		if(rate >= 1.5f)	_hScale = 1f*Screen.height/320f;
		else				_hScale = 1f*Screen.height/320f;
		
		if(rate >= 1.5f)	_wScale = 1f*Screen.width/480f;
		else				_wScale = 1f*Screen.width/480f;
		
		// For 1136x640, rate 1.775 gives 640/320 = 2.0; for 1024x768, rate 1.33 gives 1024/480 ≈
		// 2.13.
		if(rate >= 1.5f)	_scale = 1f*Screen.height/320f;
		else				_scale = 1f*Screen.width/480f;
		
		// 1136x640 gives halfGap 88, while 1024x768 gives halfGap -64 and hHalfGap ≈ 42.67; on
		// screens of 3:2 or wider hHalfGap stays 0.
		if(rate >= 1.5f)	
		{
			_gap = Screen.width - Screen.height*1.5f;
			_halfGap = _gap / 2;
		}
		else
		{
			_gap = Screen.width - Screen.height*1.5f;
			_halfGap = _gap / 2;
			
			_hGap = Screen.height - Screen.width*2f/3f;
			_hHalfGap = _hGap / 2;
		}
	}
}
