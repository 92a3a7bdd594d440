/*
 * Holds one coin-shop product entry: a product ID, a localized price string, a name, original and
 * final cost, original and final coin amounts, a rate, a status and an image index. The
 * parameterized constructor fills everything except strName and imgIndex.
 */
using UnityEngine;

public class CCoinShopProduct
{
	public string strPID;
	public string strLocalPrice;
	public string strName;
	public float fOriginalCost;
	public float fFinalCost;
	public int nOriginalCoin;
	public int nFinalCoin;
	public int nRate;
	public eCoinShopStatus eStatus;
	public int imgIndex;

    public CCoinShopProduct()
    {

    }

	public CCoinShopProduct(string _PID, string _localPrice, float _fOriginalCost, float _fFinalCost, int _nOriginalCoin, int _nFinalCoin, int _nRate, eCoinShopStatus _eStatus)
	{
		strPID = _PID;
		strLocalPrice = _localPrice;
		fOriginalCost = _fOriginalCost;
		fFinalCost = _fFinalCost;
		nOriginalCoin = _nOriginalCoin;
		nFinalCoin = _nFinalCoin;
		nRate = _nRate;
		eStatus = _eStatus;
	}
}
