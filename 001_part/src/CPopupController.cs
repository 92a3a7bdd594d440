/*
 * Keeps a static stack of CPopup entries that a single PopupView displays one at a time. Each push
 * builds an entry, sets popupOn, activates the popup object and asks the view to show the new top.
 * Popping only removes the top, and leaves popupOn, destruction and redisplay to the caller, which
 * in this code is PopupView.
 */
using UnityEngine;
using System.Collections;


public sealed class CPopupController
{

	private 		CPopupController()
	{
		_popupStack = new Stack();
		_popupOn = false;
	}

	public static CPopupController _instance = new CPopupController();

	public static GameObject	_objPopup;
	public static PopupView		_popupView;
	private static	Stack		_popupStack;
	private	static bool			_popupOn;
	
	public static bool			popupOn { get { return _popupOn; } set { _popupOn = value; } }

	public static int			cnt { get { return _popupStack.Count; } }

	/// <summary>
	/// Must run before any push, since pushes use the object and view bound here; PopupView.Start
	/// calls it.
	/// </summary>
	public static void Init()
	{
		if ( _popupStack.Count != 0 ) {
			_popupStack.Clear();
		}

		_objPopup = GameObject.Find("Popup");
		_popupView = GameObject.Find("Popup").GetComponent("PopupView") as PopupView;
		MyUtil.SetGameObjectActive(_objPopup, false);
	}

	public static CPopup	GetCurrentPopup()
	{
		if ( _popupStack.Count == 0 ) {
			return null;
		}
		return (_popupStack.Peek () as CPopup);
	}

	public static void		PushPopup(CPopupInfo.Index index, string msg)
	{
		CPopup	popup = new CPopup(index, msg);

		_popupStack.Push( popup );
		_popupOn = true;

		MyUtil.SetGameObjectActive(_objPopup, true);
		_popupView.SetCurrentPopup();
	}

	public static void		PushPopup(CPopupInfo.Index index)
	{
		CPopup	popup = new CPopup(index);

		_popupStack.Push( popup );
		_popupOn = true;

		MyUtil.SetGameObjectActive(_objPopup, true);
		_popupView.SetCurrentPopup();
	}

	public static CPopup	PopPopup()
	{
		if ( _popupStack.Count == 0 ) {
			return null;
		}
		CPopup	popup = (_popupStack.Pop () as CPopup);

		return popup;
	}

	public static int GetPopupCnt() {
		return _popupStack.Count;
	}
}
