/*
 * Callback interface for in-app purchase results: item list, buy success, failure and cancel, and
 * restore success. Every method takes the same five parameters, pid, quantity, hubuid, orderKey
 * and stateValue.
 */
using UnityEngine;

public interface IInAppCallback
{
	// 목록 콜백	
    void GET_ITEM_LIST(    string pid, int quantity, string hubuid, string orderKey, System.Object stateValue);
	
    // 현재 단가로 인앱 상품을 구매를 시작
	void BUY_SUCCESS(      string pid, int quantity, string hubuid, string orderKey, System.Object stateValue);
    void BUY_FAILED(       string pid, int quantity, string hubuid, string orderKey, System.Object stateValue);
    void BUY_CANCELED(     string pid, int quantity, string hubuid, string orderKey, System.Object stateValue);
    
    // 동기화 성공 콜백
	void RESTORE_SUCCESS(  string pid, int quantity, string hubuid, string orderKey, System.Object stateValue);
	
};
