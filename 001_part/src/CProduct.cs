/*
 * Holds a purchased product's id, local price, receipt and signature, and packs the receipt, or
 * the signature followed by the receipt, into byte buffers where each string is preceded by a
 * 2-byte length.
 */
using System;

public class CProduct : System.Object
{
	public string id;
	public string localPrice;
	public string receipt;
	public string signature;  // for only Google In-APP

	public CProduct() : base()
	{
		Init();
	}

	public CProduct(string _id, string _price) : base()
	{
		Init();

		id = _id;
		localPrice = _price;
	}

	/// <summary>
	/// Resets all four fields to empty strings, so a newly built product serialises as zero-length
	/// fields.
	/// </summary>
	public void Init()
	{
		id          = string.Empty;
		localPrice  = string.Empty;
		receipt     = string.Empty;
		signature   = string.Empty;
	}

	public void Copy(CProduct src)
	{
		id          = src.id;
		localPrice  = src.localPrice;
		receipt     = src.receipt;
		signature   = src.signature;
	}

	public byte[] ConvertToBuff()
	{
		// Layout is the length prefix then the receipt; a 10-character receipt gives a 12-byte
		// buffer.
		byte[] buff = new byte[2 + receipt.Length];
		int pos = 0;

		CNetUtil.Int16ToBytes((Int16)receipt.Length).CopyTo(buff, pos);
		pos += 2;

		CNetUtil.StringToBytes(receipt).CopyTo(buff, pos);
		pos += receipt.Length;

		return buff;
	}

	public byte[] ConvertToBuffGoogleVer()
	{
		// The signature block comes before the receipt block; a 5-character signature and a
		// 10-character receipt give 2+5+2+10 = 19 bytes.
		byte[] buff = new byte[2 + signature.Length + 2 + receipt.Length];
		int pos = 0;

		CNetUtil.Int16ToBytes((Int16)signature.Length).CopyTo(buff, pos);
		pos += 2;

		CNetUtil.StringToBytes(signature).CopyTo(buff, pos);
		pos += signature.Length;

		CNetUtil.Int16ToBytes((Int16)receipt.Length).CopyTo(buff, pos);
		pos += 2;

		CNetUtil.StringToBytes(receipt).CopyTo(buff, pos);
		pos += receipt.Length;

		return buff;
	}
}
