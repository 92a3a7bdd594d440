/*
 * Tracks a column and row kept inside a numOfCol by numOfRow grid, and remembers the value each
 * had before its last assignment.
 */
using UnityEngine;

public class Cursor 
{
	private int _col;
	private int _row;
	private int _oldCol;
	private int _oldRow;
	private int _numOfCol;
	private int _numOfRow;

	public Cursor(int numCol, int numRow)
	{
		_numOfCol = numCol;
		_numOfRow = numRow;
		_col = 0;
		_row = 0;
		_oldCol = 0;
		_oldRow = 0;
	}

	public void Set( int c, int r )
	{
		// Goes through both setters, so both old values are updated.
		col = c;
		row = r;
	}

	public int col
	{
		get
		{
			return _col;
		}

		// Out-of-range values are clamped, not rejected: with 8 columns, 10 becomes 7 and -3
		// becomes 0. The previous value is saved first, even when the column does not change.
		set
		{
			_oldCol = _col;
			
			if ( value < 0  )
			{
				_col = 0;
			}
			else if ( value >= _numOfCol )
			{
				_col = _numOfCol-1;
			}
			else
			{
				_col = value;
			}
		}
	}

	public int row
	{
		get
		{
			return _row;
		}

		set
		{
			_oldRow = _row;
			
			if ( value < 0  )
			{
				_row = 0;
			}
			else if ( value >= _numOfRow )
			{
				_row = _numOfRow-1;
			}
			else
			{
				_row = value;
			}
		}
	}

	public int oldCol
	{
		get{ return _oldCol; }
	}

	public int oldRow
	{
		get{ return _oldRow; }
	}
};
