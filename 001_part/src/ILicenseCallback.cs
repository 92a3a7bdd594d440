/*
 * License authorization callbacks for success or failure, each passed only stateValue.
 */
using UnityEngine;

public interface ILicenseCallback
{
	// Callback
	void AUTHORIZE_LICENSE_SUCCESS( System.Object stateValue);
	void AUTHORIZE_LICENSE_FAILED(  System.Object stateValue );
	
};
