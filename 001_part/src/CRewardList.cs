/*
 * A FIFO queue of CReward objects, plus the reward decoded from a battle-mission clear.
 */
using UnityEngine;
using System.Collections;

public class CRewardList
{
	private Queue _list;

	public CRewardList()
	{
		_list = new Queue();
	}

	// 큐 반환
	public Queue list { get { return _list; } }
	
	// 초기화
	public void Init()
	{
		_list.Clear();
	}
	
	public void Enqueue(CReward reward)
	{
		_list.Enqueue(reward);
	}
	
	/// <summary>
	/// Peeks without removing, so callers must call Dequeue after handling the reward; an empty
	/// queue gives null.
	/// </summary>
	public CReward GetReward()
	{
		if (_list.Count <= 0)
			return null;
		else
			return _list.Peek() as CReward;

	}
	
	public void Dequeue()
	{
		if (_list.Count > 0)
			_list.Dequeue();
	}
}

public class CRewardBattleMission
{
	public eRewardType type;
	public int missionReward;

	public CRewardBattleMission()
	{
	}

	public void Init()
	{
		type = eRewardType.Max;
		missionReward = 0;
	}
	
	/// <summary>
	/// Reads a count byte; when it is non-zero, only the first record is read: a type byte (0 coin,
	/// otherwise costume) and a 4-byte amount.
	/// </summary>
	public void DecodeData(byte[] buff)
	{
		int count = 0;
		int len = 0;
		
		len = buff[count];
		count ++;

		if (len > 0)
		{
			if (buff[count] == 0)
			{
				type = eRewardType.Coin;
			}
			else
			{
				type = eRewardType.Costume;
			}
			
			count ++;
			missionReward = CNetUtil.BytesToInt32(buff, count);
			count += 4;
		}
	}
}
