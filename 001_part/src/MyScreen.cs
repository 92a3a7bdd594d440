/*
 * Caches the screen size, its halves and a scale against a 480-pixel-wide layout in static fields.
 * These are filled once, when the static _instance is created on first use of the class, so later
 * changes to Screen are not picked up.
 */
using UnityEngine;

//====================================================
//화면 크기를 관리하는 클래스...
//====================================================

public sealed class MyScreen
{
	public static MyScreen _instance = new MyScreen();
	private static float _scale;
	static float	_width;
	static float	_height;
	static float	_halfWidth;
	static float	_halfHeight;
	
	private static Resolution _currentResolution;
	
	public static float	scale{get{ return _scale; }}
	public static float	height{get{ return _height; }}
	public static float	width{get{ return _width; }}
	public static float	halfWidth{get{ return _halfWidth; }}
	public static float	halfHeight{get{ return _halfHeight; }}
	public static Resolution	currentResolution{get{ return _currentResolution; }}
	
	MyScreen()
	{
		_width = Screen.width;
		_height = Screen.height;
		_halfWidth = _width / 2;
		_halfHeight = _height / 2;
		
		_currentResolution = new Resolution();
		_currentResolution.width = Screen.currentResolution.width;
		_currentResolution.refreshRate = Screen.currentResolution.refreshRate;
		
		// A 960-pixel-wide screen gives 2.0.
		_scale = _width/480f;
	}
}
