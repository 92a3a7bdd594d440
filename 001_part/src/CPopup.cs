/*
 * Holds one popup's index, kind, message and result. The kind always comes from CPopupInfo.type at
 * the index, the message from the caller or from CPopupInfo.strMsg for the current language, and
 * the result stays Null until a caller sets it.
 */
using UnityEngine;

public class CPopup : Object {
	
	private CPopupInfo.Index	_index;
	private CPopupInfo.Type		_type;
	
	private CPopupInfo.Result	_result;
	
	private string		_msg;
	
	public CPopup(CPopupInfo.Index index, string msg) {
		_index	= index;
		_type	= (CPopupInfo.Type)CPopupInfo.type[(int)index];
		
		_result	= CPopupInfo.Result.Null;
		
		_msg	= msg;
	}
	
	public CPopup(CPopupInfo.Index index) {
		_index	= index;
		_type	= (CPopupInfo.Type)CPopupInfo.type[(int)index];
		
		_result	= CPopupInfo.Result.Null;
		
		_msg	= CPopupInfo.strMsg[(int)Document.currentLanguage, (int)index];
	}
	
	public CPopupInfo.Index index {
		get { return _index; }
	}
	
	public CPopupInfo.Type type {
		get { return _type; }
	}
	
	public CPopupInfo.Result result {
		get { return _result; }
		set { _result = value; }
	}
	
	public string msg {
		get { return _msg; }
	}
}
