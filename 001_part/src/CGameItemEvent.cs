using UnityEngine;

/// <summary>
/// One timed item effect on a board. isRunning stays set until CGame clears it with Init, which it
/// does on the first frame IsRunning reports the time is over.
/// </summary>
public class CGameItemEvent
{
	public bool isRunning;

	private int _startTime;
	private int _duration;

	public CGameItemEvent(eGameItemEventType type)
	{
		Init();
	}

	public void Init()
	{
		isRunning = false;
		_startTime = 0;
		_duration = 0;
	}

	/// <summary>
	/// A board item takes its running time from CItemInfo by ItemIndex, a slot item from
	/// CSlotItemInfo by slot item id. Starting a running event starts it again from startTime.
	/// </summary>
	public void Start(eGameItemType itemType, int id, int startTime, Vector3 position, CGame.GameType gameType, CGame.GameMode gameMode)
	{
		if(itemType == eGameItemType.Slot)
		{
			_duration = CSlotItemInfo.info[id, (int)eSlotItemInfoIndex.Duration];
		}
		else
		{
			_duration = CItemInfo.RunningTime[(int)gameType, (int)gameMode, id];
		}

		_startTime = startTime;
		isRunning = true;
	}

	public bool IsRunning(float currentTime)
	{
		return currentTime < _startTime + _duration;
	}
}
