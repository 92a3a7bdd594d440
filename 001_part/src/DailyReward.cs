/*
 * Parses a server buffer of daily reward entries into an array indexed by day. CDailyReward
 * preallocates its unit objects so that Decode can fill them in place.
 */
using System.Xml.Serialization;
using UnityEngine;

public class CDailyReawrdUnit
{
	public byte type;
	public int id;
	public int count;
}

public class CDailyReward
{
	public byte day;
	public int count;
	public CDailyReawrdUnit[] reward;

	public CDailyReward(int rewardCnt)
	{
		day = 0;
		count = rewardCnt;

		if (count > 0)
		{
			reward = new CDailyReawrdUnit[count];
			for (int i = 0; i < count; i++)
			{
				reward[i] = new CDailyReawrdUnit();
			}
		}
	}
}

public class CDailyRewardList
{
	public CDailyReward[] list;
		
	public byte Decode(byte[] buff)
	{
		byte idx = 0;
		int nPos = 0;
		int listCnt = 0;
		int day = 0;
		int cnt = 0;

		idx = buff[nPos]; nPos++;
		if (idx == 0)
		{
			listCnt = (nPos < buff.Length) ? buff[nPos] : 0; nPos++;
			MyDebugMsg.Log("listCnt : " + listCnt);

			list = new CDailyReward[listCnt];

			for (int i = 0; i < listCnt; i++)
			{
				if (nPos + 2 > buff.Length)
				{
					break;
				}
				day = buff[nPos]; nPos++;
				cnt = buff[nPos]; nPos++;
				// Each reward record is 9 bytes: a type byte and two 4-byte ints. For example, cnt
				// 2 needs 18 bytes after the day and count bytes.
				if (nPos + cnt * 9 > buff.Length)
				{
					break;
				}
				// Days outside the array are skipped by jumping over their records, so later
				// entries still line up.
				if (day >= listCnt)
				{
					nPos = nPos + cnt * 9;
					continue;
				}
				list[day] = new CDailyReward(cnt);

				for (int j = 0; j < cnt; j++)
				{
					list[day].reward[j].type = buff[nPos]; nPos++;
					list[day].reward[j].id = CNetUtil.BytesToInt32(buff, nPos); nPos = nPos + 4;
					list[day].reward[j].count = CNetUtil.BytesToInt32(buff, nPos); nPos = nPos + 4;
				}
			}

		}
		
		return idx;
	}
}
