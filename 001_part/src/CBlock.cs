/*
 * Holds the state of one block: its type, status, current animation and index, an optional item,
 * and four timing values for a bad item's countdown. Every property is a plain get/set, except
 * that assigning item also copies the item's index into index. A new block starts with status Null
 * and animation Add, and its type, index and item keep their default values.
 */
using UnityEngine;

public class CBlock
{
	public enum BlockType
	{
		Noraml = 0,
		Normal = Noraml,
		ItemGood,
		ItemBad,
		X,
	}

	public enum BlockAni
	{
		Idle1 = 0,
		Idle2,
		Select,
		Move,
		Add,
		AddByAttacked,
		/// <summary>
		/// Max is 6. CBlockInfo sizes its clip table as Max + 7 = 13 and pairs it with 13 clip
		/// names.
		/// </summary>
		Max,
	};

	public enum BlockStatus
	{
		Null = 0,
		Normal,
		Selected,
		Vanish, 
		VanishMax = 5,
	};

	/// <summary>
	/// Statuses a peer must not be shown (CNetGamePacketInfo.SetBoardInfo): an empty cell, and a
	/// block from the start to the end of its vanishing.
	/// </summary>
	public static class State
	{
		public const BlockStatus Block = BlockStatus.Null;
		public const BlockStatus Attack = BlockStatus.Vanish;
		public const BlockStatus Changing = BlockStatus.VanishMax;
	}
	
	private CBlock.BlockType   _type;
	private CBlock.BlockStatus _status;
	private CBlock.BlockAni    _currentAni;
	private int _index;
	private CItem _item;

    /// <summary>
    /// Countdown timing for a bad item block; this class only stores these values and never reads
    /// them itself.
    /// </summary>
    private float _badItemCntStartTime;
    private float _badItemCntUnitStartTime;
    private float _badItemCntWaitTimeInterval;
    private int   _badItemWaitCnt;

	public CBlock()
	{
        _status   = CBlock.BlockStatus.Null;
        _currentAni    = CBlock.BlockAni.Add;

        _badItemCntStartTime = 0f;
        _badItemCntUnitStartTime = 0f;
        _badItemCntWaitTimeInterval = 0f;
        _badItemWaitCnt = 0;
	}

	
	public CBlock.BlockType type
	{
		get{ return _type;  }
		set{ _type = value; }
	}

	public CBlock.BlockStatus status
	{
		get{ return _status; }
		set{ _status = value; }
	}

	public CBlock.BlockAni currentAni
	{
		get{ return _currentAni;  }
		set{ _currentAni = value; }
	}

	public int index
	{
		get{ return _index;  }
		set{ _index = value; }
	}

	public CItem item
	{
		get{ return _item;  }
		// Setting item overwrites index with the item's own index, and a later index assignment
		// replaces it again.
		set{ _item = value; _index = (int)_item.index; }
	}

    public float badItemCntStartTime
    {
        get { return _badItemCntStartTime; }
        set { _badItemCntStartTime = value; }
    }

    public float badItemCntUnitStartTime
    {
        get { return _badItemCntUnitStartTime; }
        set { _badItemCntUnitStartTime = value; }
    }

    public float badItemCntWaitTimeInterval
    {
        get { return _badItemCntWaitTimeInterval; }
        set { _badItemCntWaitTimeInterval = value; }
    }

    public int badItemWaitCnt
    {
        get { return _badItemWaitCnt; }
        set { _badItemWaitCnt = value; }
    }
};
