/*
 * Keeps the state of a col × row game board and its on-screen blocks in step. _BoardInfo holds
 * each cell's status, type, index, item and bad-item timer, and the parallel GameObject arrays
 * hold the block, cursor and counter objects for the same [col,row] cell. The owner builds the
 * board, assigns every material and mesh through the setters, and then changes cells with
 * CreateBlock, MoveBlock, the cursor methods and the item-effect methods. Run is called
 * repeatedly: it advances vanishing cells toward Null, counts down bad items and turns expired
 * ones into X blocks, calls Draw to sync visibility, and restarts idle clips. Item effects mark
 * cells Vanish, can set off other good items on the board, and report score, item events and, in
 * network mode, the whole _BoardInfo array to CGame.
 */
using System;
using UnityEngine;

/*===========================================================
 * 기본적인 Command는 Board 클래스를 통하여 실행된다. 
 ===========================================================*/
public class CBoard : UnityEngine.Object
{
    // 게임판은 유저에게 보이고 있는 화면 게임판이다.
    private int _col;
    private int _row;
    /// <summary>
    /// Logical board state indexed [col,row]. A status of Null means the cell is empty, and
    /// IsEmptyBlock looks only at the status. Type, index and item are left in place when a cell
    /// empties, so stale values stay until the cell is rebuilt. The item methods pass the whole
    /// array to CGame.SetNetworkGameMyData.
    /// </summary>
    public CBlock[,] _BoardInfo;					// 보드의 실제 블럭 정보		
    /// <summary>
    /// Every block object is parented to this root and copies its layer, so positions in
    /// _posBlockRoot are local to it.
    /// </summary>
    private GameObject _objBlockRoot;				// 블럭 루트 오브젝트
	/// <summary>
	/// One block object per cell, created once in the constructor and reused. It is toggled active
	/// rather than destroyed when cells empty and refill.
	/// </summary>
	private GameObject[,] _objBoardBlock;			// 보드의 모양 블럭 인스턴스
    /// <summary>
    /// Child of the block at zero offset. It is shown while the cell is Selected, and
    /// SetBlockVanish also shows it once a cell is partway through vanishing.
    /// </summary>
    private GameObject[,] _objBoardCursor;			// 보드의 커서 블럭 인스턴스
    /// <summary>
    /// Child of the block that shows a bad item's remaining seconds. Run turns it on each pass
    /// through ChangeBadItemWaitCntTextureOffset.
    /// </summary>
    private GameObject[,] _objBoardBadItemCounter;	// 보드의 아이템 남은 시간 인스턴스

    /// <summary>
    /// Rest positions taken from the constructor. InitBlockPosition writes them back after an
    /// animation has moved a block.
    /// </summary>
    private Vector3[,] _posBlockRoot;				// 블럭 루트 포지션
    /// <summary>
    /// Euler angles. They are applied with Rotate starting from the identity rotation, both at
    /// construction and in InitBlockPosition.
    /// </summary>
    private Vector3[,] _roBlockRoot;				// 블럭 루트 로테이션

    /// <summary>
    /// Indexed by a normal cell's index, so that index must lie within this array. SetBlockGameOver
    /// reuses the same indexing.
    /// </summary>
    private Material[] _matNormalBlock;				// 일반 블럭 메터리얼
    private Mesh[] _meshNormalBlock;				// 일반 블럭 매쉬
	/// <summary>
	/// Indexed the same way as the normal block meshes and read only by SetBlockGameOver.
	/// </summary>
	private Mesh[] _meshNormalBlockGameOver;        // 일반 블럭 GameOver 매쉬
    private Material[] _matNormalCursor;			// 일반 블럭 커서 매터리얼
    /// <summary>
    /// Also indexed by the normal cell's index, so it needs at least as many entries as the block
    /// meshes that are in use.
    /// </summary>
    private Mesh[] _meshNormalCursor;				// 일반 블럭 커서 매쉬

    /// <summary>
    /// Element 0 is drawn for good item blocks and element 1 for bad item blocks, so at least two
    /// entries are needed.
    /// </summary>
    private Material[] _matItemBlock;				// 일반 아이템 블럭 매터리얼
    /// <summary>
    /// Read at the cell's index minus one for both good and bad items, so an item cell's index must
    /// be at least 1.
    /// </summary>
    private Mesh[] _meshItemBlock;					// 일반 아이템 블럭 매쉬
    private Material[] _matGoodItemBlock;			// 선호 아이템 블럭 매터리얼
    private Mesh[] _meshGoodItemBlock;				// 선호 아이템 블럭 매쉬
    /// <summary>
    /// Only element 0 is read, for the cursor of a good item block.
    /// </summary>
    private Material[] _matGoodItemCursor;			// 선호 아이템 블럭 커서 매터리얼
    private Mesh[] _meshGoodItemCursor;				// 선호 아이템 블럭 커서 매쉬
    private Material[] _matBadItemBlock;			// 비호 아이템 블럭 매터리얼
    private Mesh[] _meshBadItemBlock;				// 비호 아이템 블럭 매쉬
    /// <summary>
    /// Element 0 is used for a bad item's cursor and also for every cell's cursor while the Box
    /// item event is running.
    /// </summary>
    private Material[] _matBadItemCursor;			// 비호 아이템 블럭 커서 매터리얼
    private Mesh[] _meshBadItemCursor;				// 비호 아이템 블럭 커서 매쉬

    /// <summary>
    /// A single material shared by every bad-item counter. ChangeBadItemWaitCntTextureOffset sets
    /// the texture offset through each renderer's material property.
    /// </summary>
    private Material _matBadItemCnt;				// 비호 아이템 남은 수 매터리얼
    private Mesh _meshBadItemCnt;					// 비호 아이템 남은 수 매쉬

    /// <summary>
    /// X blocks ignore the cell index and always use this one material and mesh.
    /// </summary>
    private Material _matXBlock;                    // X 블럭 매터리얼
    private Mesh _meshXBlock;                       // X 블럭 매쉬

	/// <summary>
	/// While the Box item event runs, this overrides the look of every block type in
	/// SetBlockMeshRenderer and SetBlockMeshFilter.
	/// </summary>
	private Material _matBox;						// 박스 매터리얼
	private Mesh _meshBox;							// 박스 매쉬

    /// <summary>
    /// Created with the board's dimensions and only updated through SetBoardBlockCursor.
    /// </summary>
    private Cursor _BoardCursor;					// 보드게임 커서

	private enum eBlockMatIndex
	{
		Normal		= 0,
		Selected,
		Full,
		Max
	}

    /// <summary>
    /// position and rotation are flat arrays in column-major order: cell [i,j] reads element i *
    /// row + j. Each array must therefore hold at least col * row entries, or the loop throws
    /// IndexOutOfRangeException.
    /// </summary>
    public CBoard(int col, int row, GameObject root, Vector3[] position, Vector3[] rotation)
    {
        _col = col;
        _row = row;
        _objBlockRoot = root;
        _BoardCursor = new Cursor(col, row);

        _BoardInfo = new CBlock[_col, _row];
        _objBoardBlock = new GameObject[_col, _row];
        _objBoardCursor = new GameObject[_col, _row];
        _objBoardBadItemCounter = new GameObject[_col, _row];

		_posBlockRoot = new Vector3[_col, _row];
		_roBlockRoot = new Vector3[_col, _row];

        for (int i = 0; i < _col; ++i)
        {
            for (int j = 0; j < _row; ++j)
            {
                _BoardInfo[i, j] = new CBlock();

                // Example: with row = 5, cell [2,3] takes element 2 * 5 + 3 = 13.
                _posBlockRoot[i, j] = position[i * _row + j];
                _roBlockRoot[i, j] = rotation[i * _row + j];

                _objBoardBlock[i, j] = new GameObject("Block");
                _objBoardBlock[i, j].layer = _objBlockRoot.layer;
                _objBoardBlock[i, j].transform.parent = _objBlockRoot.transform;
                _objBoardBlock[i, j].transform.localPosition = position[i * _row + j];
                // Components are added by type name. The Animation component must exist before
                // CBlockInfo.AddClip receives the object.
                _objBoardBlock[i, j].AddComponent("MeshRenderer");
                _objBoardBlock[i, j].AddComponent("MeshFilter");
                _objBoardBlock[i, j].AddComponent("Animation");
                CBlockInfo.AddClip(_objBoardBlock[i, j]);

                _objBoardBlock[i, j].transform.localRotation = Quaternion.identity;
                // Each rotation is applied to an identity rotation, so the stored Euler angle is
                // the block's full local orientation under the root.
                _objBoardBlock[i, j].transform.Rotate(rotation[i * _row + j]);
                _objBoardBlock[i, j].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                _objBoardCursor[i, j] = new GameObject("Cursor");
                _objBoardCursor[i, j].layer = _objBlockRoot.layer;
                // The cursor is a child of the block, so it follows every move, rotation and scale
                // that the block's animations apply.
                _objBoardCursor[i, j].transform.parent = _objBoardBlock[i, j].transform;
                _objBoardCursor[i, j].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                _objBoardCursor[i, j].AddComponent("MeshRenderer");
                _objBoardCursor[i, j].AddComponent("MeshFilter");

                _objBoardCursor[i, j].transform.localRotation = Quaternion.identity;
                _objBoardCursor[i, j].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                _objBoardBadItemCounter[i, j] = new GameObject("Bad Item Counter");
                _objBoardBadItemCounter[i, j].layer = _objBlockRoot.layer;
                _objBoardBadItemCounter[i, j].transform.parent = _objBoardBlock[i, j].transform;
                // This fixed offset and the 325-degree tilt below are repeated in
                // InitBlockPosition. Both places must change together, or the counter will jump
                // after the first reset.
                _objBoardBadItemCounter[i, j].transform.localPosition = new Vector3(0.6f, 0.7f, -0.45f);
                _objBoardBadItemCounter[i, j].transform.localRotation = Quaternion.identity;
                _objBoardBadItemCounter[i, j].transform.Rotate(new Vector3(325.0f, 0f, 0f));
                _objBoardBadItemCounter[i, j].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                _objBoardBadItemCounter[i, j].AddComponent("MeshRenderer");
                _objBoardBadItemCounter[i, j].AddComponent("MeshFilter");
                _objBoardBadItemCounter[i, j].AddComponent("Animation");
                CBlockInfo.AddCountClip(_objBoardBadItemCounter[i, j]);


                // All three objects start hidden. A cell only becomes visible when one of the
                // CreateBlock overloads activates it.
                _objBoardBlock[i, j].active = false;
                _objBoardCursor[i, j].active = false;
                _objBoardBadItemCounter[i, j].active = false;
            }
        }
    }

    /// <summary>
    /// Releases the board's objects and assets. Every array setter must have been called
    /// beforehand, because each loop reads .Length on the field and would throw on null. The
    /// materials and meshes handed to the setters are destroyed here, so the board owns them from
    /// the moment they are set.
    /// </summary>
    public void Destroy()
    {
        for (int i = 0; i < _col; ++i)
        {
            for (int j = 0; j < _row; ++j)
            {
				// Only the block objects are passed. The cursor and counter objects are their
				// children.
				MyUtil.DestroyGameObjectActive(_objBoardBlock[i, j]);
            }
        }

        for (int i = 0; i < _matNormalBlock.Length; ++i)
        {
            DestroyImmediate(_matNormalBlock[i]);
        }
        _matNormalBlock = null;

        for (int i = 0; i < _meshNormalBlock.Length; ++i)
        {
            DestroyImmediate(_meshNormalBlock[i]);
        }
        _meshNormalBlock = null;

		for (int i = 0; i < _meshNormalBlockGameOver.Length; ++i)
		{
			UnityEngine.Object.Destroy(_meshNormalBlockGameOver[i]);
		}
		_meshNormalBlockGameOver = null;

        for (int i = 0; i < _matNormalCursor.Length; ++i)
        {
            DestroyImmediate(_matNormalCursor[i]);
        }
        _matNormalCursor = null;

        for (int i = 0; i < _meshNormalCursor.Length; ++i)
        {
            DestroyImmediate(_meshNormalCursor[i]);
        }
        _meshNormalCursor = null;

        for (int i = 0; i < _matItemBlock.Length; ++i)
        {
            DestroyImmediate(_matItemBlock[i]);
        }
        _matItemBlock = null;

        for (int i = 0; i < _meshItemBlock.Length; ++i)
        {
            DestroyImmediate(_meshItemBlock[i]);
        }
        _meshItemBlock = null;

        for (int i = 0; i < _matGoodItemBlock.Length; ++i)
        {
            DestroyImmediate(_matGoodItemBlock[i]);
        }
        _matGoodItemBlock = null;

        for (int i = 0; i < _meshGoodItemBlock.Length; ++i)
        {
            DestroyImmediate(_meshGoodItemBlock[i]);
        }
        _meshGoodItemBlock = null;

        for (int i = 0; i < _matGoodItemCursor.Length; ++i)
        {
            DestroyImmediate(_matGoodItemCursor[i]);
        }
        _matGoodItemCursor = null;

        for (int i = 0; i < _meshGoodItemCursor.Length; ++i)
        {
            DestroyImmediate(_meshGoodItemCursor[i]);
        }
        _meshGoodItemCursor = null;

        for (int i = 0; i < _matBadItemBlock.Length; ++i)
        {
            DestroyImmediate(_matBadItemBlock[i]);
        }
        _matBadItemBlock = null;

        for (int i = 0; i < _meshBadItemBlock.Length; ++i)
        {
            DestroyImmediate(_meshBadItemBlock[i]);
        }
        _meshBadItemBlock = null;

        for (int i = 0; i < _matBadItemCursor.Length; ++i)
        {
            DestroyImmediate(_matBadItemCursor[i]);
        }
        _matBadItemCursor = null;

        for (int i = 0; i < _meshBadItemCursor.Length; ++i)
        {
            DestroyImmediate(_meshBadItemCursor[i]);
        }
        _meshBadItemCursor = null;

        // With these arrays nulled, any later call into the board except Col and Row throws
        // NullReferenceException. Destroy therefore has to be the last call made on an instance.
        _BoardInfo = null;
        _objBoardBlock = null;
        _objBoardCursor = null;
        _objBoardBadItemCounter = null;
		_posBlockRoot = null;
		_roBlockRoot = null;
    }

    /// <summary>
    /// Empties the board for reuse without rebuilding objects. Only the status is reset; type,
    /// index, item and timers keep their old values, which is harmless because every check starts
    /// from the status and the CreateBlock overloads overwrite those fields.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < _col; ++i)
        {
            for (int j = 0; j < _row; ++j)
            {
                _BoardInfo[i, j].status = CBlock.BlockStatus.Null;
                _objBoardBlock[i, j].active = false;
                _objBoardCursor[i, j].active = false;
                _objBoardBadItemCounter[i, j].active = false;
            }
        }
    }

    public int Col
    {
        get { return _col; }
    } // end get Col

    public int Row
    {
        get { return _row; }
    } // end get Row

    /// <summary>
    /// Each setter copies the references into a new array of the same length. Later changes to the
    /// caller's array do not affect the board, but the Material and Mesh objects themselves are
    /// shared and are destroyed by Destroy.
    /// </summary>
    public void SetNormalBlockMaterial(Material[] mat)
    {
        int matCnt = mat.Length;
        _matNormalBlock = new Material[matCnt];

        for (int i = 0; i < matCnt; ++i)
        {
            _matNormalBlock[i] = mat[i];
        }
    } // end SetNormalBlockMaterial

    public void SetNormalBlockMesh(Mesh[] mesh)
    {
        int meshCnt = mesh.Length;
        _meshNormalBlock = new Mesh[meshCnt];

        for (int i = 0; i < meshCnt; ++i)
        {
            _meshNormalBlock[i] = mesh[i];
        }
    } // end SetNormalBlockMesh

	public void SetNormalBlockGameOverMesh(Mesh[] mesh)
	{
		int meshCnt = mesh.Length;
		_meshNormalBlockGameOver = new Mesh[meshCnt];

		for (int i = 0; i < meshCnt; ++i)
		{
			_meshNormalBlockGameOver[i] = mesh[i];
		}
	} // end SetNormalBlockGameOverMesh

	public void SetNormalCursorMaterial(Material[] mat)
    {
        int matCnt = mat.Length;
        _matNormalCursor = new Material[matCnt];

        for (int i = 0; i < matCnt; ++i)
        {
            _matNormalCursor[i] = mat[i];
        }
    } // end SetNormalCursorMaterial

    public void SetNormalCursorMesh(Mesh[] mesh)
    {
        int meshCnt = mesh.Length;
        _meshNormalCursor = new Mesh[meshCnt];

        for (int i = 0; i < meshCnt; ++i)
        {
            _meshNormalCursor[i] = mesh[i];
        }
    } // end SetNormalCursorMesh

    /// <summary>
    /// Element order matters here: SetBlockMeshRenderer takes index 0 for good items and index 1
    /// for bad items.
    /// </summary>
    public void SetItemBlockMaterial(Material[] mat)
    {
        int matCnt = mat.Length;
        _matItemBlock = new Material[matCnt];

        for (int i = 0; i < matCnt; ++i)
        {
            _matItemBlock[i] = mat[i];
        }
    } // end SetItemBlockMaterial

    public void SetItemBlockMesh(Mesh[] mesh)
    {
        int meshCnt = mesh.Length;
        _meshItemBlock = new Mesh[meshCnt];

        for (int i = 0; i < meshCnt; ++i)
        {
            _meshItemBlock[i] = mesh[i];
        }

    } // end SetItemBlockMesh

    public void SetGoodItemBlockMaterial(Material[] mat)
    {
        int matCnt = mat.Length;
        _matGoodItemBlock = new Material[matCnt];

        for (int i = 0; i < matCnt; ++i)
        {
            _matGoodItemBlock[i] = mat[i];
        }
    } // end SetGoodItemBlockMaterial

    public void SetGoodItemBlockMesh(Mesh[] mesh)
    {
        int meshCnt = mesh.Length;
        _meshGoodItemBlock = new Mesh[meshCnt];

        for (int i = 0; i < meshCnt; ++i)
        {
            _meshGoodItemBlock[i] = mesh[i];
        }
    } // end SetGoodItemBlockMesh

    public void SetGoodItemCursorMaterial(Material[] mat)
    {
        int matCnt = mat.Length;
        _matGoodItemCursor = new Material[matCnt];

        for (int i = 0; i < matCnt; ++i)
        {
            _matGoodItemCursor[i] = mat[i];
        }
    } // end SetGoodItemCursorMaterial

    public void SetGoodItemCursorMesh(Mesh[] mesh)
    {
        int meshCnt = mesh.Length;
        _meshGoodItemCursor = new Mesh[meshCnt];

        for (int i = 0; i < meshCnt; ++i)
        {
            _meshGoodItemCursor[i] = mesh[i];
        }
    } // end SetGoodItemCursorMesh

    public void SetBadItemBlockMaterial(Material[] mat)
    {
        int matCnt = mat.Length;
        _matBadItemBlock = new Material[matCnt];

        for (int i = 0; i < matCnt; ++i)
        {
            _matBadItemBlock[i] = mat[i];
        }
    } // end SetBadItemBlockMaterial

    public void SetBadItemBlockMesh(Mesh[] mesh)
    {
        int meshCnt = mesh.Length;
        _meshBadItemBlock = new Mesh[meshCnt];

        for (int i = 0; i < meshCnt; ++i)
        {
            _meshBadItemBlock[i] = mesh[i];
        }
    } // end SetBadItemBlockMesh

    public void SetBadItemCursorMaterial(Material[] mat)
    {
        int matCnt = mat.Length;
        _matBadItemCursor = new Material[matCnt];

        for (int i = 0; i < matCnt; ++i)
        {
            _matBadItemCursor[i] = mat[i];
        }
    } // end SetBadItemCursorMaterial

    public void SetBadItemCursorMesh(Mesh[] mesh)
    {
        int meshCnt = mesh.Length;
        _meshBadItemCursor = new Mesh[meshCnt];

        for (int i = 0; i < meshCnt; ++i)
        {
            _meshBadItemCursor[i] = mesh[i];
        }
    } // end SetBadItemCursorMesh

    /// <summary>
    /// The single-object setters keep the reference as given. Destroy does not release these
    /// objects.
    /// </summary>
    public void SetBadItemCntMaterial(Material mat)
    {
        _matBadItemCnt = mat;
    } // end SetBadItemCntMaterial

    public void SetBadItemCntMesh(Mesh mesh)
    {
        _meshBadItemCnt = mesh;
    } // end SetBadItemCntMesh

    public void SetXBlockMaterial(Material mat)
    {
        _matXBlock = mat;
    } // end SetXBlockMaterial

    public void SetXBlockMesh(Mesh mesh)
    {
        _meshXBlock = mesh;
    } // end SetXBlockMesh

	public void SetBoxMaterial(Material mat)
	{
		_matBox = mat;
	} // end SetBoxMaterial
	
	public void SetBoxMesh(Mesh mesh)
	{
		_meshBox = mesh;
	} // end SetBoxMesh

    /// <summary>
    /// Empty means status Null only. Cells that are still vanishing count as occupied here.
    /// </summary>
    public bool IsEmptyBlock(int col, int row)
    {
        if (_BoardInfo[col, row].status == CBlock.BlockStatus.Null) return true;

        return false;
    } // end IsEmptyBlock

    /// <summary>
    /// The range is inclusive at both ends, so every step from Vanish through VanishMax counts as
    /// vanishing.
    /// </summary>
    public bool IsVanishBlock(int col, int row)
    {
        if (_BoardInfo[col, row].status >= CBlock.BlockStatus.Vanish &&
            _BoardInfo[col, row].status <= CBlock.BlockStatus.VanishMax)
            return true;

        return false;
    } // end IsVanishBlock

    /// <summary>
    /// Returns -1 for an empty cell. X blocks also return -1, because ChagneXBlock stores -1 as
    /// their index.
    /// </summary>
    public int GetBlockIndex(int col, int row)
    {
        int Index = -1;

        if (_BoardInfo[col, row].status != CBlock.BlockStatus.Null)
        {
            Index = _BoardInfo[col, row].index;
        }

        return Index;
    } // end GetBlockIndex

    /// <summary>
    /// True for a live cell of type Noraml, whether its status is Normal or Selected. Vanishing and
    /// empty cells are excluded.
    /// </summary>
    public bool IsNormalBlock(int col, int row)
    {
        bool bNormalBlock = false;

        if (_BoardInfo[col, row].status != CBlock.BlockStatus.Null)
        {
            if ((_BoardInfo[col, row].status < CBlock.BlockStatus.Vanish) || (_BoardInfo[col, row].status > CBlock.BlockStatus.VanishMax))
            {
                if (_BoardInfo[col, row].type == CBlock.BlockType.Noraml)
                {
                    bNormalBlock = true;
                }
            }
        }

        return bNormalBlock;
    } // end IsNormalBlock

    /// <summary>
    /// Unlike IsGoodItemBlock, this requires status exactly Normal, so a bad item that is Selected
    /// or vanishing returns false.
    /// </summary>
    public bool IsBadItemBlock(int col, int row)
    {
        bool bBadItemBlock = false;

        if ((_BoardInfo[col, row].status == CBlock.BlockStatus.Normal) && (_BoardInfo[col, row].type == CBlock.BlockType.ItemBad))
        {
            bBadItemBlock = true;
        }

        return bBadItemBlock;
    } // end IsBadItemBlock

    /// <summary>
    /// Accepts Normal or Selected good items, which lets a selected good item still be set off by
    /// the effects that call this.
    /// </summary>
    public bool IsGoodItemBlock(int col, int row)
    {
        bool bGoodItemBlock = false;

        if (_BoardInfo[col, row].status != CBlock.BlockStatus.Null)
        {
            if ((_BoardInfo[col, row].status < CBlock.BlockStatus.Vanish) || (_BoardInfo[col, row].status > CBlock.BlockStatus.VanishMax))
            {
                if (_BoardInfo[col, row].type == CBlock.BlockType.ItemGood)
                {
                    bGoodItemBlock = true;
                }
            }
        }

        return bGoodItemBlock;
    } // end IsGoodItemBlock

    /// <summary>
    /// Like IsBadItemBlock, only status Normal counts, so a selected X block returns false.
    /// </summary>
    public bool IsXBlock(int col, int row)
    {
        bool bXBlock = false;

        if ((_BoardInfo[col, row].status == CBlock.BlockStatus.Normal) && (_BoardInfo[col, row].type == CBlock.BlockType.X))
        {
            bXBlock = true;
        }

        return bXBlock;
    } // end IsXBlock

    /// <summary>
    /// Both cells must be live and not vanishing, with equal type and index. Two X blocks always
    /// match because both carry index -1. A cell compared with itself matches whenever it is live.
    /// </summary>
    public bool IsSameBlock(int col1, int row1, int col2, int row2)
    {
        bool bSameBlock = false;

        if (_BoardInfo[col1, row1].status != CBlock.BlockStatus.Null)
        {
            if ((_BoardInfo[col1, row1].status < CBlock.BlockStatus.Vanish) || (_BoardInfo[col1, row1].status > CBlock.BlockStatus.VanishMax))
            {
                if (_BoardInfo[col2, row2].status != CBlock.BlockStatus.Null)
                {
                    if ((_BoardInfo[col2, row2].status < CBlock.BlockStatus.Vanish) || (_BoardInfo[col2, row2].status > CBlock.BlockStatus.VanishMax))
                    {
                        if ((_BoardInfo[col1, row1].type == _BoardInfo[col2, row2].type) && (_BoardInfo[col1, row1].index == _BoardInfo[col2, row2].index))
                        {
                            bSameBlock = true;
                        }
                    }
                }
            }
        }

        return bSameBlock;
    } // end IsSameBlock

    /// <summary>
    /// Only Normal and Selected cells count as occupied. A board holding nothing but vanishing
    /// cells already reports empty.
    /// </summary>
    public bool IsEmptyBoard()
    {
        for (int i = 0; i < Col; ++i)
        {
            for (int j = 0; j < Row; ++j)
            {
                if ((_BoardInfo[i, j].status == CBlock.BlockStatus.Normal) || (_BoardInfo[i, j].status == CBlock.BlockStatus.Selected))
                {
                    return false;
                }
            }
        }

        return true;
    } // end IsEmptyBoard

    /// <summary>
    /// Places a normal block with the given index, which must be valid for _matNormalBlock,
    /// _meshNormalBlock and _meshNormalCursor. The appear clip plays only when bAni is true.
    /// </summary>
    public void CreateBlock(int col, int row, int index, bool bAni)
    {
        _BoardInfo[col, row].index = index;
        _BoardInfo[col, row].type = CBlock.BlockType.Noraml;
        _BoardInfo[col, row].status = CBlock.BlockStatus.Normal;

        _objBoardBlock[col, row].transform.localPosition = _posBlockRoot[col, row];
        SetBlockMeshRenderer(col, row, eBlockMatIndex.Normal);
        SetBlockMeshFilter(col, row);

        _objBoardBlock[col, row].active = true;
        _objBoardCursor[col, row].active = false;

        if (bAni)
        {
            BlockCreateAnimation(false, col, row);
        }
    } // end CreateBlock

    /// <summary>
    /// Places an item block. A funcType other than Good or Bad leaves the cell's previous type in
    /// place. The index field is not written here, so the mesh chosen from _meshItemBlock depends
    /// on the index already in the cell.
    /// </summary>
    public void CreateBlock(int col, int row, CItem item, bool bAni)
    {
        if (item.funcType == ItemFuncType.Good)
        {
            _BoardInfo[col, row].type = CBlock.BlockType.ItemGood;
        }
        else if (item.funcType == ItemFuncType.Bad)
        {
            _BoardInfo[col, row].type = CBlock.BlockType.ItemBad;
            _BoardInfo[col, row].badItemCntStartTime = CGame.timer.getMillisecond();
            _BoardInfo[col, row].badItemCntUnitStartTime = CGame.timer.getMillisecond();
            // The balancing value is in seconds and is stored in milliseconds. Example: 7.5 gives
            // 7500.
            _BoardInfo[col, row].badItemCntWaitTimeInterval = CGameBalancing.GetData(CGame.gameType, CGame.gameMode, (eChannelType)SaveData.myInfo.netGame.byChannel, eGameBalancingIndex.BadItemRunningTime) * 1000;
            // The whole-second count starts truncated. Example: 7500 ms gives 7. Run then
            // recomputes it from elapsed time on each pass.
            _BoardInfo[col, row].badItemWaitCnt = (int)(_BoardInfo[col, row].badItemCntWaitTimeInterval / 1000f);
        }

        _BoardInfo[col, row].status = CBlock.BlockStatus.Normal;

        _BoardInfo[col, row].item = item;

        _objBoardBlock[col, row].transform.localPosition = _posBlockRoot[col, row];
        SetBlockMeshRenderer(col, row, eBlockMatIndex.Normal);
        SetBlockMeshFilter(col, row);

        _objBoardBlock[col, row].active = true;
        _objBoardCursor[col, row].active = false;

        if (bAni)
        {
            BlockCreateAnimation(false, col, row);
        }

        // Starts the counter's first clip. The counter object itself stays inactive until Run's
        // countdown path activates it.
        if (item.funcType == ItemFuncType.Bad)
        {
            _objBoardBadItemCounter[col, row].animation.Play(CBlockInfo.BadItemCountAniName[0]);
        }
    } // end CreateBlock

    /// <summary>
    /// Places a normal block exactly as the first overload does, but always plays the clip for a
    /// block added by an attack, whatever bAni might have been.
    /// </summary>
    public void CreateBlock(bool bAttack, int col, int row, int index)
    {
        _BoardInfo[col, row].index = index;
        _BoardInfo[col, row].type = CBlock.BlockType.Noraml;
        _BoardInfo[col, row].status = CBlock.BlockStatus.Normal;

        _objBoardBlock[col, row].transform.localPosition = _posBlockRoot[col, row];
        SetBlockMeshRenderer(col, row, eBlockMatIndex.Normal);
        SetBlockMeshFilter(col, row);

        _objBoardBlock[col, row].active = true;
        _objBoardCursor[col, row].active = false;

        BlockCreateAnimation(true, col, row);
    } // end CreateBlock

    /// <summary>
    /// Moves a cell's logical data and visible state to another cell and empties the source. Item
    /// cells get a fresh CItem built from the source item's index rather than sharing the object.
    /// If source and destination are the same cell, the last writes leave it Null.
    /// </summary>
    public void MoveBlock(int srcCol, int srcRow, int destCol, int destRow)
    {
        // 지워진 아이템 블럭이면 네트워크를 위해 백업을 해주어야 한다.
        if ((_BoardInfo[srcCol, srcRow].type == CBlock.BlockType.ItemBad) || 
            (_BoardInfo[srcCol, srcRow].type == CBlock.BlockType.ItemGood))
        {
            CItem item = new CItem(_BoardInfo[srcCol, srcRow].item.index, CGame.gameType, CGame.gameMode);
            _BoardInfo[destCol, destRow].item = item;
        }

        _BoardInfo[destCol, destRow].type = _BoardInfo[srcCol, srcRow].type;
        _BoardInfo[destCol, destRow].index = _BoardInfo[srcCol, srcRow].index;
        
        // 이전 블록의 상태는 유지해야 한다.
        _BoardInfo[destCol, destRow].status = _BoardInfo[srcCol, srcRow].status;
        
        _BoardInfo[destCol, destRow].badItemCntStartTime = _BoardInfo[srcCol, srcRow].badItemCntStartTime;
        _BoardInfo[destCol, destRow].badItemCntWaitTimeInterval = _BoardInfo[srcCol, srcRow].badItemCntWaitTimeInterval;
        _BoardInfo[destCol, destRow].badItemWaitCnt = _BoardInfo[srcCol, srcRow].badItemWaitCnt;

        // The source is emptied only through its status. Its type, index and item remain in place
        // but are ignored while the status is Null.
        _BoardInfo[srcCol, srcRow].status = CBlock.BlockStatus.Null;
        _BoardInfo[srcCol, srcRow].badItemCntStartTime = 0.0f;
        _BoardInfo[srcCol, srcRow].badItemCntWaitTimeInterval = 0.0f;
        _BoardInfo[srcCol, srcRow].badItemWaitCnt = 0;

        // The source cursor is read before it is cleared below, so a selected block keeps its
        // selected look after the move.
        if (_objBoardCursor[srcCol, srcRow].active)
        {
            SetBlockMeshRenderer(destCol, destRow, eBlockMatIndex.Selected);
        }
        else
        {
            SetBlockMeshRenderer(destCol, destRow, eBlockMatIndex.Normal);
        }
        SetBlockMeshFilter(destCol, destRow);

        // Both cells go back to their rest transforms so no animation pose carries over from
        // either position.
        InitBlockPosition(destCol, destRow);
        InitBlockPosition(srcCol, srcRow);

        // 대상의 상태로 설정해서 블럭이 유지되게 한다.
        _objBoardBlock[destCol, destRow].active = _objBoardBlock[srcCol, srcRow].active;
        _objBoardCursor[destCol, destRow].active = _objBoardCursor[srcCol, srcRow].active;

        _objBoardBlock[srcCol, srcRow].active = false;
        _objBoardCursor[srcCol, srcRow].active = false;
        _objBoardBadItemCounter[srcCol, srcRow].active = false;

        // The looping select clip was stopped by InitBlockPosition above, so it is restarted for a
        // block that is still selected.
        if (_objBoardCursor[destCol, destRow].active)
        {
            BlockSelectAnimation(destCol, destRow);
        }
    } // end MoveBlock

    /// <summary>
    /// Only a Normal cell can be selected. Calls on empty, vanishing or already selected cells do
    /// nothing and play no sound.
    /// </summary>
    public void BlockCursorOn(int col, int row)
    {
        if (_BoardInfo[col, row].status == CBlock.BlockStatus.Normal)
        {
            _BoardInfo[col, row].status = CBlock.BlockStatus.Selected;

            SetBlockMeshRenderer(col, row, eBlockMatIndex.Selected);

            _objBoardCursor[col, row].active = true;
            BlockSelectAnimation(col, row);
			SceneManager.script.audio.PlayGameInputEffect(SoundGameInputIndex.BlockSelect);
        }
    } // end BlockCursorOn

    /// <summary>
    /// Only a Selected cell is affected. Stopping its looping select clip lets the idle pass in Run
    /// start a new clip on the next call.
    /// </summary>
    public void BlockCursorOff(int col, int row)
    {
        if (_BoardInfo[col, row].status == CBlock.BlockStatus.Selected)
        {
            _objBoardBlock[col, row].animation.Stop();

            _BoardInfo[col, row].status = CBlock.BlockStatus.Normal;

            SetBlockMeshRenderer(col, row, eBlockMatIndex.Normal);

            _objBoardCursor[col, row].active = false;
        }
    } // end BlockCursorOff

    /// <summary>
    /// Each animation helper stops the current clip and resets the transform first, so the new clip
    /// starts from the rest pose. The chosen clip is also recorded in currentAni.
    /// </summary>
    public void BlockMoveAnimation(int col, int row)
    {
        _objBoardBlock[col, row].animation.Stop();
        InitBlockPosition(col, row);

        _objBoardBlock[col, row].animation.wrapMode = WrapMode.Once;
        _BoardInfo[col, row].currentAni = CBlock.BlockAni.Move;
        _objBoardBlock[col, row].animation.Play(CBlockInfo.BlockAniName[3]);
    } // end BlockMoveAnimation

    /// <summary>
    /// Loops until stopped, for example by BlockCursorOff. Good items that are Normal or Selected
    /// get their own select clip.
    /// </summary>
    public void BlockSelectAnimation(int col, int row)
    {
        _objBoardBlock[col, row].animation.Stop();
        InitBlockPosition(col, row);

        _objBoardBlock[col, row].animation.wrapMode = WrapMode.Loop;
        _BoardInfo[col, row].currentAni = CBlock.BlockAni.Select;

        if (IsGoodItemBlock(col, row))
        {
            _objBoardBlock[col, row].animation.Play(CBlockInfo.BlockAniName[10]);
        }
        else
        {
            _objBoardBlock[col, row].animation.Play(CBlockInfo.BlockAniName[2]);
        }
    } // end BlockSelectAnimation

    /// <summary>
    /// Plays once. bAttack picks between the attacked-add clip and the plain add clip.
    /// </summary>
    public void BlockCreateAnimation(bool bAttack, int col, int row)
    {
        _objBoardBlock[col, row].animation.Stop();
        InitBlockPosition(col, row);

        _objBoardBlock[col, row].animation.wrapMode = WrapMode.Once;

        if (bAttack)
        {
            _BoardInfo[col, row].currentAni = CBlock.BlockAni.AddByAttacked;
            _objBoardBlock[col, row].animation.Play(CBlockInfo.BlockAniName[5]);
        }
        else
        {
            _BoardInfo[col, row].currentAni = CBlock.BlockAni.Add;
            _objBoardBlock[col, row].animation.Play(CBlockInfo.BlockAniName[4]);
        }
    } // end BlockCreateAnimation

    /// <summary>
    /// Starts the vanish countdown that Run advances. An already vanishing cell is put back to
    /// Vanish, which restarts its countdown. Empty cells are left untouched.
    /// </summary>
    public void ChangeBlockStatusVanish(int col, int row)
    {
        if (_BoardInfo[col, row].status != CBlock.BlockStatus.Null)
        {
            _BoardInfo[col, row].status = CBlock.BlockStatus.Vanish;
        }
    } // end ChangeBlockStatusVanish

    /// <summary>
    /// Selected good items also become X blocks with status Normal. Their cursor object stays
    /// active until Draw sees a Normal cell with an active cursor and hides it.
    /// </summary>
    public void AllGoodItemBlockChangeToXBlock()
    {
        for (int i = 0; i < Col; ++i)
        {
            for (int j = 0; j < Row; ++j)
            {
                if (_BoardInfo[i, j].type == CBlock.BlockType.ItemGood)
                {
                    if ((_BoardInfo[i, j].status == CBlock.BlockStatus.Normal) || (_BoardInfo[i, j].status == CBlock.BlockStatus.Selected))
                    {
                        ChagneXBlock(i, j);
                    }
                }
            }
        }
    } // end AllGoodItemBlockChangeToXBlock

    /// <summary>
    /// Turns a cell into an X block at status Normal with index -1. The item field is kept, which
    /// Run relies on when it reports the item of a bad block that has just expired.
    /// </summary>
    public void ChagneXBlock(int col, int row)
    {
        InitBlockPosition(col, row);

        _BoardInfo[col, row].status = CBlock.BlockStatus.Normal;
        _BoardInfo[col, row].type = CBlock.BlockType.X;
        // Setting -1 makes GetBlockIndex report -1 and lets IsSameBlock match any two X blocks.
        _BoardInfo[col, row].index = -1;

        SetBlockMeshRenderer(col, row, eBlockMatIndex.Normal);
        SetBlockMeshFilter(col, row);
    } // end ChagneXBlock

    /// <summary>
    /// Hides the counter only until the next Run call, because the countdown path reactivates it
    /// every time.
    /// </summary>
    public void BlinkBadItemCnt(int col, int row)
    {
        _objBoardBadItemCounter[col, row].active = false;
    }//end BlinkBadItemCnt
    /// <summary>
    /// Picks the digit cell in quarter steps: the column comes from count % 4 and the row from
    /// count / 4. Example: a count of 6 gives x = 0.25 * 2 = 0.5 and y = -0.25 * 1 = -0.25. Counts
    /// from 0 to 15 stay within offsets 0 to 0.75.
    /// </summary>
    private void ChangeBadItemWaitCntTextureOffset(int col, int row)
    {
        Vector2 texOffset = new Vector2(0.0f, 0.0f);
        texOffset.y = 0.0f - (0.25f * (_BoardInfo[col, row].badItemWaitCnt / 4));
        texOffset.x = 0.25f * (_BoardInfo[col, row].badItemWaitCnt % 4);

        ((MeshRenderer)_objBoardBadItemCounter[col, row].GetComponent(typeof(MeshRenderer))).material.SetTextureOffset("_MainTex", texOffset);

        _objBoardBadItemCounter[col, row].active = true;
    }

    /// <summary>
    /// Reapplies the mesh and material to every cell, including empty ones. This is how a change in
    /// the Box event flag reaches blocks already on the board, since the setters read that flag.
    /// </summary>
    public void ChangeBlockImage()
    {
        for (int col = 0; col < Col; ++col)
        {
            for (int row = 0; row < Row; ++row)
            {
                SetBlockMeshFilter(col, row);
                SetBlockMeshRenderer(col, row, eBlockMatIndex.Normal);
            }
        }
    } // end ChangeBlockImage

    /// <summary>
    /// One update step. It first advances each vanishing status, then counts down bad items, then
    /// calls Draw, and then restarts idle clips on Normal blocks whose clip has ended. Draw runs
    /// after the status change in the same call, so it always sees the new status.
    /// </summary>
    public void Run()
    {
        for (int i = 0; i < Col; ++i)
        {
            for (int j = 0; j < Row; ++j)
            {
                if ((_BoardInfo[i, j].status == CBlock.BlockStatus.Normal) || (_BoardInfo[i, j].status == CBlock.BlockStatus.Selected))
                    // 블록의 상태가 완성된 블록 또는 선택된 블록이면
                {
                    // Do Nothing...
                }
                else if ((_BoardInfo[i, j].status >= CBlock.BlockStatus.Vanish) && (_BoardInfo[i, j].status < CBlock.BlockStatus.VanishMax))
                        // 블록의 상태가 지우기 상태 0 ~ 2 이면
                {
                    // 유일하게 지워질때 상태값을 증가 시키는 부분
                    _BoardInfo[i, j].status = _BoardInfo[i, j].status + 1;
                }
                else if (_BoardInfo[i, j].status == CBlock.BlockStatus.VanishMax)
                    // 블록의 상태가 지우기 마지막이면
                {
                    // The step after VanishMax empties the cell. Draw, in the same call, then
                    // deactivates its objects.
                    _BoardInfo[i, j].status = CBlock.BlockStatus.Null;
                }

                // 비호 아이템의 경과 시간을 채운다.
                if ((_BoardInfo[i, j].status == CBlock.BlockStatus.Normal) && (_BoardInfo[i, j].type == CBlock.BlockType.ItemBad) &&
                    (CGame.gameState == CGame.GameState.Play))
                {
                    // Only Normal bad items count down, and only while the game state is Play.
                    // Selected or vanishing bad items are skipped.
                    float currentTime = CGame.timer.getMillisecond();

                    // Elapsed time is measured from badItemCntStartTime, which is set when the
                    // item is created and carried over by MoveBlock.
                    if ((currentTime - _BoardInfo[i, j].badItemCntStartTime) >= _BoardInfo[i, j].badItemCntWaitTimeInterval)
                    {
                        _objBoardBadItemCounter[i, j].active = false;
                        // After this call the cell is of type X. The item event below still reads
                        // the old item, because ChagneXBlock leaves the item field in place.
                        ChagneXBlock(i, j);
                        _objBoardBlock[i, j].animation.wrapMode = WrapMode.Once;
                        _objBoardBlock[i, j].animation.Play(CBlockInfo.BlockAniName[0]);
                        SceneManager.script.audio.PlayGameEventEffect(SoundGameEventIndex.GenerateXBlock);

                        CGame.SetGameItemEvent((eGameItemEventType)CItemInfo.GameItemEventTypeSet[(int)_BoardInfo[i, j].item.index], eGameItemType.Board, (int)_BoardInfo[i, j].item.index, GetBlockPosition(i, j));

						SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.RunBadBlock, false);
                    }
                    else
                    {
                        // Remaining whole seconds, floored at 0. Example: an interval of 10000 ms
                        // and 3400 ms elapsed gives (int)(10 - 3.4) = 6, which shows the digit
                        // cell at offset (0.5, -0.25).
                        _BoardInfo[i, j].badItemWaitCnt = Mathf.Max(0, (int)(_BoardInfo[i, j].badItemCntWaitTimeInterval / 1000.0f - ((currentTime - _BoardInfo[i, j].badItemCntStartTime) / 1000.0f)));
                        ChangeBadItemWaitCntTextureOffset(i, j);
                    }
                }
            }
        }

        // Draw has to follow the status updates above so that visibility matches this step's
        // states.
        Draw();

        // 상태값이 Normal인 블럭에 대해 랜덤함수로 애니 시간을 다르게 한다.
        int tempCol = 0;
        // tempCol records, for each row index, the first column that holds an empty cell. A row
        // with no empty cell keeps the previous row's value. tempCol2 keeps the largest such
        // column and bounds the random draw below.
        int tempCol2 = 0;
        int eventBlockNum = 0;
        int eventBlockNum2 = 0;

        for (int i = 0; i < Row; ++i)
        {
            for (int j = 0; j < Col; ++j)
            {
                if (IsEmptyBlock(j, i))
                {
                    tempCol = j;
                    break;
                }
            }

            if (tempCol2 < tempCol)
            {
                tempCol2 = tempCol;
            }
        }

        // Only Normal blocks whose clip has finished are restarted. Selected blocks keep their
        // looping select clip, and vanishing ones are handled by Draw.
        for (int i = 0; i < Col; ++i)
        {
            for (int j = 0; j < Row; ++j)
            {
                if ((_BoardInfo[i, j].status == CBlock.BlockStatus.Normal) && !_objBoardBlock[i, j].animation.isPlaying)
                {
                    InitBlockPosition(i, j);
                    _objBoardBlock[i, j].animation.wrapMode = WrapMode.Once;

                    if ((_BoardInfo[i, j].type == CBlock.BlockType.ItemBad) || (_BoardInfo[i, j].type == CBlock.BlockType.ItemGood))
                    {
                        // A cell gets the alternate clip when the product of its indices equals a
                        // draw from Random.Range(0, tempCol2 * Row), whose upper bound is
                        // excluded. Cells with index 0 on either axis match whenever the draw is
                        // 0. At most two item blocks per call take this path.
                        if ((((i * j) == UnityEngine.Random.Range(0, tempCol2 * Row)) && (eventBlockNum2 < 2)))
                        {
                            eventBlockNum2++;
                            _objBoardBlock[i, j].animation.Play(CBlockInfo.BlockAniName[9]);
                        }
                        else if (_BoardInfo[i, j].type == CBlock.BlockType.ItemBad)
                        {
                            _objBoardBlock[i, j].animation.Play(CBlockInfo.BlockAniName[7]);
                        }
                        else
                        {
                            _objBoardBlock[i, j].animation.Play(CBlockInfo.BlockAniName[8]);
                        }
                    }
                    else if (_BoardInfo[i, j].type == CBlock.BlockType.Noraml)
                    {
                        // Normal blocks use the same draw with their own counter, so at most two
                        // of them per call get the alternate idle clip.
                        if ((((i * j) == UnityEngine.Random.Range(0, tempCol2 * Row)) && (eventBlockNum < 2)))
                        {
                            eventBlockNum++;
                            _objBoardBlock[i, j].animation.Play(CBlockInfo.BlockAniName[1]);
                        }
                        else
                        {
                            _objBoardBlock[i, j].animation.Play(CBlockInfo.BlockAniName[0]);
                        }
                    }
                    else if (_BoardInfo[i, j].type == CBlock.BlockType.X)
                    {
                        // X blocks always replay the same clip once it ends.
                        _objBoardBlock[i, j].animation.Play(CBlockInfo.BlockAniName[12]);
                    }
                }
            }
        }
    } // end Run

    /// <summary>
    /// Syncs object visibility with _BoardInfo and drives the vanish visuals. Each cell takes the
    /// first branch that fits, so a Selected cell with its cursor already shown falls through every
    /// branch.
    /// </summary>
    private void Draw()
    {
        for (int col = 0; col < Col; ++col)
        {
            for (int row = 0; row < Row; ++row)
            {
                if (!IsEmptyBlock(col, row) && (_BoardInfo[col, row].status == CBlock.BlockStatus.Selected) && !_objBoardCursor[col, row].active)
                {
                    _objBoardCursor[col, row].active = true;
                }
                else if (!IsEmptyBlock(col, row) && (_BoardInfo[col, row].status == CBlock.BlockStatus.Normal) && _objBoardCursor[col, row].active)
                {
                    _objBoardCursor[col, row].active = false;
                }
                else if (IsEmptyBlock(col, row) && _objBoardBlock[col, row].active)
                {
                    // Hides an emptied cell along with its cursor and counter. The block's
                    // disabled MeshRenderer stays disabled until SetBlockMeshRenderer enables it
                    // again on reuse.
                    _objBoardBlock[col, row].active = false;
                    _objBoardCursor[col, row].active = false;
                    _objBoardBadItemCounter[col, row].active = false;
                }
                else if (!IsEmptyBlock(col, row) && (_BoardInfo[col, row].status >= CBlock.BlockStatus.Vanish) && (_BoardInfo[col, row].status <= CBlock.BlockStatus.VanishMax))
                {
                    // Walks the vanish steps: at Vanish it stops any clip and resets the pose, at
                    // Vanish + 1 it hides the block mesh, and at VanishMax it spawns the vanish
                    // effect at the block's world position.
                    if (_BoardInfo[col, row].status == CBlock.BlockStatus.Vanish)
                    {
                        if (_objBoardBlock[col, row].animation.isPlaying)
                        {
                            _objBoardBlock[col, row].animation.Stop();
                            InitBlockPosition(col, row);
                        }
                    }
                    else if (_BoardInfo[col, row].status == (CBlock.BlockStatus.Vanish + 1))
                    {
                        // SetBlockVanish disables the renderer and shows the cursor object for the
                        // rest of the vanish.
                        SetBlockVanish(col, row);
                    }
                    else if (_BoardInfo[col, row].status == CBlock.BlockStatus.VanishMax)
                    {
                        // A cell that never held an item reports ItemIndex.Null, so
                        // CGame.BlockVanishEffect always gets an item index.
                        if (_BoardInfo[col, row].item != null)
                        {
                            CGame.BlockVanishEffect(_BoardInfo[col, row].type, _BoardInfo[col, row].item.index, _objBoardBlock[col, row].transform.position);
                        }
                        else
                        {
                            CGame.BlockVanishEffect(_BoardInfo[col, row].type, ItemIndex.Null, _objBoardBlock[col, row].transform.position);
                        }
                    }
                }
            }
        }
    } // end Draw

    /// <summary>
    /// Every cell's transform is reset. Only normal blocks also stop their clip and switch to the
    /// game-over mesh at the same index; item and X blocks keep their current look and clips.
    /// </summary>
    public void SetBlockGameOver()
    {
        for (int i = 0; i < Col; ++i)
        {
            for (int j = 0; j < Row; ++j)
            {
                InitBlockPosition(i, j);

                if (IsNormalBlock(i, j))
                {
                    _objBoardBlock[i, j].animation.Stop();
                    (_objBoardBlock[i, j].GetComponent("MeshRenderer") as MeshRenderer).material = _matNormalBlock[_BoardInfo[i, j].index];
					(_objBoardBlock[i, j].GetComponent("MeshFilter") as MeshFilter).mesh = _meshNormalBlockGameOver[_BoardInfo[i, j].index];
                }
            }
        }
    } // end SetBlockGameOver

    /// <summary>
    /// Only disables the block renderer; the GameObject stays active so the vanish effect in Draw
    /// can read its position.
    /// </summary>
    private void SetBlockVanish(int col, int row)
    {
        (_objBoardBlock[col, row].GetComponent("MeshRenderer") as MeshRenderer).enabled = false;  // vanish on
        _objBoardCursor[col, row].active = true;
    } // end SetBlockVanish

    /// <summary>
    /// Always re-enables the renderer, which undoes SetBlockVanish for a reused cell. While the Box
    /// event is running, every type gets the box look. For X blocks only the block material changes
    /// and the cursor keeps its previous material.
    /// </summary>
    private void SetBlockMeshRenderer(int col, int row, eBlockMatIndex index)
    {
        (_objBoardBlock[col, row].GetComponent("MeshRenderer") as MeshRenderer).enabled = true;    // vanish off
		
		if (CGame._myItemEvent[(int)eGameItemEventType.Box].isRunning)
		{
			(_objBoardBlock[col, row].GetComponent("MeshRenderer") as MeshRenderer).material = _matBox;
			(_objBoardCursor[col, row].GetComponent("MeshRenderer") as MeshRenderer).material = _matBadItemCursor[0];
		}
		else if (_BoardInfo[col, row].type == CBlock.BlockType.Noraml)
        {
            (_objBoardBlock[col, row].GetComponent("MeshRenderer") as MeshRenderer).material = _matNormalBlock[_BoardInfo[col, row].index];
            (_objBoardCursor[col, row].GetComponent("MeshRenderer") as MeshRenderer).material = _matNormalCursor[0];
        }
        else if (_BoardInfo[col, row].type == CBlock.BlockType.ItemGood)
        {
			(_objBoardBlock[col, row].GetComponent("MeshRenderer") as MeshRenderer).material = _matItemBlock[0];
            (_objBoardCursor[col, row].GetComponent("MeshRenderer") as MeshRenderer).material = _matGoodItemCursor[0];
        }
        else if (_BoardInfo[col, row].type == CBlock.BlockType.ItemBad)
        {
			(_objBoardBlock[col, row].GetComponent("MeshRenderer") as MeshRenderer).material = _matItemBlock[1];
            (_objBoardCursor[col, row].GetComponent("MeshRenderer") as MeshRenderer).material = _matBadItemCursor[0];
            (_objBoardBadItemCounter[col, row].GetComponent("MeshRenderer") as MeshRenderer).material = _matBadItemCnt;
        }
        else if (_BoardInfo[col, row].type == CBlock.BlockType.X)
        {
            (_objBoardBlock[col, row].GetComponent("MeshRenderer") as MeshRenderer).material = _matXBlock;
        }

    } // end SetBlockMeshRenderer

    /// <summary>
    /// Chooses meshes in the same order as SetBlockMeshRenderer, so callers set both together.
    /// Normal cells index the meshes by their index, and item cells use index minus one.
    /// </summary>
    private void SetBlockMeshFilter(int col, int row)
    {
		if (CGame._myItemEvent[(int)eGameItemEventType.Box].isRunning)
		{
			(_objBoardBlock[col, row].GetComponent("MeshFilter") as MeshFilter).mesh = _meshBox;
			(_objBoardCursor[col, row].GetComponent("MeshFilter") as MeshFilter).mesh = _meshBadItemCursor[0];
		}											
		else if (_BoardInfo[col, row].type == CBlock.BlockType.Noraml)
        {
            (_objBoardBlock[col, row].GetComponent("MeshFilter") as MeshFilter).mesh = _meshNormalBlock[_BoardInfo[col, row].index];
            (_objBoardCursor[col, row].GetComponent("MeshFilter") as MeshFilter).mesh = _meshNormalCursor[_BoardInfo[col, row].index];
        }
        else if (_BoardInfo[col, row].type == CBlock.BlockType.ItemGood)
        {
            (_objBoardBlock[col, row].GetComponent("MeshFilter") as MeshFilter).mesh = _meshItemBlock[_BoardInfo[col, row].index - 1];
            (_objBoardCursor[col, row].GetComponent("MeshFilter") as MeshFilter).mesh = _meshGoodItemCursor[0];
        }
        else if (_BoardInfo[col, row].type == CBlock.BlockType.ItemBad)
        {
			(_objBoardBlock[col, row].GetComponent("MeshFilter") as MeshFilter).mesh = _meshItemBlock[_BoardInfo[col, row].index - 1];
            (_objBoardCursor[col, row].GetComponent("MeshFilter") as MeshFilter).mesh = _meshBadItemCursor[0];
            (_objBoardBadItemCounter[col, row].GetComponent("MeshFilter") as MeshFilter).mesh = _meshBadItemCnt;
        }
        else if (_BoardInfo[col, row].type == CBlock.BlockType.X)
        {
            (_objBoardBlock[col, row].GetComponent("MeshFilter") as MeshFilter).mesh = _meshXBlock;
        }

    } // end SetBlockMeshFilter

    /// <summary>
    /// Returns the world-space position, not the stored local rest position. Callers use it to
    /// place effects and, through Camera.main, to find screen points for the score display.
    /// </summary>
    public Vector3 GetBlockPosition(int col, int row)
    {
        Vector3 position = new Vector3();

        position = _objBoardBlock[col, row].transform.position;

        return position;
    } // end GetBlockPosition

    /// <summary>
    /// May return an item left over from an earlier use of the cell, since emptying a cell does not
    /// clear this field.
    /// </summary>
    public CItem GetItemBlock(int col, int row)
    {
        return _BoardInfo[col, row].item;
    }//end GetItemBlock
    public CBlock.BlockStatus GetBlockStatus(int col, int row)
    {
        return _BoardInfo[col, row].status;
    }//end GetBlockStatus
    /// <summary>
    /// Applies a good item's effect at a cell without reading the cell's own item. Any index other
    /// than the listed ones, and other than Null, still reports a score with a count of 0 and sends
    /// an item event.
    /// </summary>
    public void GoodItemBlockResult(ItemIndex index, int col, int row)
    {
        int cnt = 0;
        switch (index)
        {
            case ItemIndex.RemoveCol:
                cnt = RemoveCol(col, row);
                break;
            case ItemIndex.RemoveSame:
                cnt = RemoveSame(true, col, row);
                break;
            case ItemIndex.Bomb:
                cnt = BombBlock(col, row);
                break;
            case ItemIndex.Packman:
                cnt = 1;
                break;
            case ItemIndex.Eraser:
                cnt = RemoveAll(col, row);
                break;
        }//end switch
        // The effects above have already marked their cells Vanish, so the network copy of
        // _BoardInfo sent here includes them.
        if (index != ItemIndex.Null)
        {
            if (CGame.gameMode == CGame.GameMode.Network)
            {
                CGame.SetNetworkGameMyData(_BoardInfo);
            }
            // The score popup is placed at the screen point of the target cell's block.
            CGame.ComputeItemScore(cnt, index, Camera.main.WorldToScreenPoint(GetBlockPosition(col, row)));
            CGame.SetGameItemEvent((eGameItemEventType)CItemInfo.GameItemEventTypeSet[(int)index], eGameItemType.Board, (int)index, GetBlockPosition(col, row));
        }
    }//end GoodItemBlockResult
    /// <summary>
    /// Same reporting as the ItemIndex overload, but keyed by event type, and it returns the count.
    /// An event type not in the switch keeps index Null and a count of 0 yet still reports unless
    /// the type is Max. The id argument is not read.
    /// </summary>
    public int GoodItemBlockResult(eGameItemEventType type, int id, int col, int row)
    {
        int cnt = 0;
        ItemIndex index = ItemIndex.Null;
        switch (type)
        {
            case eGameItemEventType.RemoveCol:
                index = ItemIndex.RemoveCol;
                cnt = RemoveCol(col, row);
                break;
            case eGameItemEventType.RemoveSame:
                index = ItemIndex.RemoveSame;
                cnt = RemoveSame(true, col, row);
                break;
            case eGameItemEventType.Bomb:
                index = ItemIndex.Bomb;
                cnt = BombBlock(col, row);
                break;
            case eGameItemEventType.Packman:
                index = ItemIndex.Packman;
                cnt = 1;
                break;
            case eGameItemEventType.Eraser:
                index = ItemIndex.Eraser;
                cnt = RemoveAll(col, row);
                break;
            case eGameItemEventType.RemoveCross:
                index = ItemIndex.RemoveCross;
                cnt = RemoveCross(col, row);
                break;
        }//end switch
        if (type != eGameItemEventType.Max)
        {
            if (CGame.gameMode == CGame.GameMode.Network)
            {
                CGame.SetNetworkGameMyData(_BoardInfo);
            }
            CGame.ComputeItemScore(cnt, index, Camera.main.WorldToScreenPoint(GetBlockPosition(col, row)));
            CGame.SetGameItemEvent(type, eGameItemType.Board, (int)index, GetBlockPosition(col, row));
        }
        return cnt;
    }//end GoodItemBlockResult

    /// <summary>
    /// Applies the item stored in the cell itself. The other effects call this for good items they
    /// reach, which sets off chains. A cell already marked Vanish fails IsGoodItemBlock and is not
    /// triggered again. Each triggered item reports its own score and event.
    /// </summary>
    public void GoodItemBlockResult(int col, int row)
    {
        int cnt = 0;


        switch (_BoardInfo[col, row].item.index)
        {
            // Clock and DoubleScore remove only the item cell and any adjacent bad or X blocks,
            // counting 1.
            case ItemIndex.Clock:
                CheckRemoveBlock(col, row);
                ChangeBlockStatusVanish(col, row);
                cnt = 1;
                break;
            case ItemIndex.RemoveRow:
                cnt = RemoveRow(col, row);
                break;
            case ItemIndex.RemoveCol:
                cnt = RemoveCol(col, row);
                break;
            case ItemIndex.DoubleScore:
                CheckRemoveBlock(col, row);
                ChangeBlockStatusVanish(col, row);
                cnt = 1;
                break;
            case ItemIndex.RemoveSame:
                cnt = RemoveSame(false, col, row);
                break;
            case ItemIndex.Bomb:
                cnt = BombBlock(col, row);
                break;
            case ItemIndex.Packman:
                ChangeBlockStatusVanish(col, row);
                cnt = 1;
                break;
            // Eraser counts 1 here no matter how many cells RemoveAll marks.
            case ItemIndex.Eraser:
                RemoveAll(col, row);
                cnt = 1;
                break;

            case ItemIndex.RemoveCross:
                cnt = RemoveCross(col, row);
                break;
        }//end switch

        // This reads the item again after the effect has run. The effect methods change only
        // status, so the item index is unchanged.
        if (_BoardInfo[col, row].item.index != ItemIndex.Null)
        {
            if (CGame.gameMode == CGame.GameMode.Network)
            {
                CGame.SetNetworkGameMyData(_BoardInfo);
            }

            CGame.ComputeItemScore(cnt, _BoardInfo[col, row].item.index, Camera.main.WorldToScreenPoint(GetBlockPosition(col, row)));
            CGame.SetGameItemEvent((eGameItemEventType)CItemInfo.GameItemEventTypeSet[(int)_BoardInfo[col, row].item.index], eGameItemType.Board, (int)_BoardInfo[col, row].item.index, GetBlockPosition(col, row));
        }
    } // end GoodItemBlockResult

    /// <summary>
    /// Marks every occupied cell whose first index equals col. The row argument is not used. Good
    /// items in the range are not set off here.
    /// </summary>
    public int RemoveRow(int col, int row)
    {
        int i;
        int cnt = 0;

        for (i = 0; i < _row; i++)
        {
            if (!IsEmptyBlock(col, i))
            {
                CheckRemoveBlock(col, i);
                ChangeBlockStatusVanish(col, i);
                cnt++;
            }
        }//end for

        return cnt;
    }//end RemoveRow
    /// <summary>
    /// Marks every occupied cell whose second index equals row. Good items other than the one at
    /// col are set off first, and the original cell is marked here too.
    /// </summary>
    public int RemoveCol(int col, int row)
    {
        int i;
        int cnt = 0;

        for (i = 0; i < _col; i++)
        {
            if (!IsEmptyBlock(i, row))
            {
                if (IsGoodItemBlock(i, row) && i != col)
                {
                    GoodItemBlockResult(i, row);
                }
                CheckRemoveBlock(i, row);
                ChangeBlockStatusVanish(i, row);
                cnt++;
            }
        }//end for

        return cnt;
    }//end RemoveCol
    /// <summary>
    /// With bSlotItem false, the cell at col - 1 on the same row is the pattern to match. With it
    /// true, the cell itself is the pattern. Only live cells of type Noraml can match, through
    /// IsNormalBlock.
    /// </summary>
    public int RemoveSame(bool bSlotItem, int col, int row)
    {
        int cnt = 0;

        if (!bSlotItem)
        {
            // Column 0 has no cell to its left, so only this cell is removed, counting 1. An empty
            // cell counts 0.
            if (col == 0)
            {
                if (!IsEmptyBlock(col, row))
                {
                    CheckRemoveBlock(col, row);
                    ChangeBlockStatusVanish(col, row);
                    cnt = 1;
                }
            }
            else
            {
                for (int i = 0; i < _col; i++)
                {
                    for (int j = 0; j < _row; j++)
                    {
                        if (!IsEmptyBlock(i, j) && IsNormalBlock(i, j))
                        {
                            if (IsSameBlock(col - 1, row, i, j))
                            {
                                if (i != (col - 1) || j != row)
                                {
                                    CheckRemoveBlock(i, j);
                                    ChangeBlockStatusVanish(i, j);
                                    cnt++;
                                }
                            }
                        }
                    }
                }//end for

                // The left neighbour is set off if it is a good item, then marked together with
                // this cell.
                if (IsGoodItemBlock(col - 1, row))
                {
                    GoodItemBlockResult(col - 1, row);
                }
                CheckRemoveBlock(col - 1, row);
                CheckRemoveBlock(col, row);
                ChangeBlockStatusVanish(col - 1, row);
                ChangeBlockStatusVanish(col, row);
                // Both cells are counted even if the left one was empty. Example: a left normal
                // block of index 3 with four other index-3 normal blocks gives 4 + 2 = 6.
                cnt += 2;
            }
        }
        else
        {
            // An empty target returns 0 and changes nothing.
            if (IsEmptyBlock(col, row))
            {
                cnt = 0;
            }
            else
            {
                for (int i = 0; i < _col; i++)
                {
                    for (int j = 0; j < _row; j++)
                    {
                        if (!IsEmptyBlock(i, j) && IsNormalBlock(i, j))
                        {
                            if (IsSameBlock(col, row, i, j))
                            {
                                if (i != col || j != row)
                                {
                                    CheckRemoveBlock(i, j);
                                    ChangeBlockStatusVanish(i, j);
                                    cnt++;
                                }
                            }
                        }
                    }
                }

                // A good item in the target cell is set off before being marked, so its own effect
                // also runs.
                if (IsGoodItemBlock(col, row))
                {
                    GoodItemBlockResult(col, row);
                }
                CheckRemoveBlock(col, row);
                ChangeBlockStatusVanish(col, row);
                cnt++;
            }
        }

        return cnt;
    } // end RemoveSame
    /// <summary>
    /// Marks every non-empty cell, including cells already vanishing, whose countdown restarts. No
    /// neighbour checks and no chains take place.
    /// </summary>
    public int RemoveAll(int col, int row)
    {
        int i, j;
        int cnt = 0;

        for (i = 0; i < _col; i++)
        {
            for (j = 0; j < _row; j++)
            {
                if (!IsEmptyBlock(i, j))
                {
                    ChangeBlockStatusVanish(i, j);
                    cnt++;
                }
            }
        }//end for

        return cnt;
    }//end RemoveAll
    /// <summary>
    /// Marks a rectangle around the cell, clamped to the board. Example: with _col = 8, col = 6 and
    /// no costume bonus, a = 4 and b = min(8, 6) = 6, so columns 4 to 6 and rows row - 1 to row +
    /// 1.
    /// </summary>
    public int BombBlock(int col, int row)
    {
        int i, j;
        int a, b, c, d;
        int cnt = 0;

		if (SaveData.myInfo.character.costumeInfo.IsBoombItemAbillityType())		// 캐릭터 능력으로 폭탄 아이템 효과 증가
		{                                                                                           	
	        // With the costume ability, the range reaches one more column toward index 0.
	        a = Mathf.Max(0, col - 3);
	        b = Mathf.Min(col + 2, _col - 2);
		}												
		else																		
		{																			
			a = Mathf.Max(0, col - 2);												
			b = Mathf.Min(col + 2, _col - 2);										
		}																			

        c = Mathf.Max(0, row - 1);
        d = Mathf.Min(row + 1, _row - 1);

        for (i = a; i <= b; i++)
        {
            for (j = c; j <= d; j++)
            {
                if (!IsEmptyBlock(i, j))
                {
                    // Only good items off both the center's column and the center's row are set
                    // off.
                    if (IsGoodItemBlock(i, j) && i != col && j != row)
                    {
                        GoodItemBlockResult(i, j);
                    }
                    CheckRemoveBlock(i, j);
                    ChangeBlockStatusVanish(i, j);
                    cnt++;
                }
            }
        }//end for

        return cnt;
    }//end BombBlock
    /// <summary>
    /// Marks the center first, then every other occupied cell sharing its row index and then its
    /// column index, setting off good items along the way. The count includes the center even if it
    /// was empty.
    /// </summary>
    public int RemoveCross(int col, int row)
    {
        int i;
        int cnt = 0;

        // Marking the center first means neither loop below can set it off again.
        CheckRemoveBlock(col, row);
        ChangeBlockStatusVanish(col, row);
        cnt++;
        for (i = 0; i < _col; i++)
        {
            if (!IsEmptyBlock(i, row) && i != col)
            {
                if (IsGoodItemBlock(i, row))
                {
                    GoodItemBlockResult(i, row);
                }
                CheckRemoveBlock(i, row);
                ChangeBlockStatusVanish(i, row);
                cnt++;
            }
        }//end for

        for (i = 0; i < _row; i++)
        {
            if (!IsEmptyBlock(col, i) && i != row)
            {
                if (IsGoodItemBlock(col, i))
                {
                    GoodItemBlockResult(col, i);
                }
                CheckRemoveBlock(col, i);
                ChangeBlockStatusVanish(col, i);
                cnt++;
            }
        }//end for

        return cnt;
    }//end RemoveCross

    /// <summary>
    /// Marks the four orthogonal neighbours, within the board, whose type is ItemBad or X. Type is
    /// checked rather than status, so a neighbour already vanishing is put back to Vanish.
    /// </summary>
    public void CheckRemoveBlock(int col, int row)
    {
        if (col - 1 >= 0)
        {
            if (!IsEmptyBlock(col - 1, row))
            {
                if (_BoardInfo[col - 1, row].type == CBlock.BlockType.ItemBad || _BoardInfo[col - 1, row].type == CBlock.BlockType.X)
                {
                    ChangeBlockStatusVanish(col - 1, row);
                }
            }
        }
        if (col + 1 < _col)
        {
            if (!IsEmptyBlock(col + 1, row))
            {
                if (_BoardInfo[col + 1, row].type == CBlock.BlockType.ItemBad || _BoardInfo[col + 1, row].type == CBlock.BlockType.X)
                {
                    ChangeBlockStatusVanish(col + 1, row);
                }
            }
        }
        if (row > 0)
        {
            if (!IsEmptyBlock(col, row - 1))
            {
                if (_BoardInfo[col, row - 1].type == CBlock.BlockType.ItemBad || _BoardInfo[col, row - 1].type == CBlock.BlockType.X)
                {
                    ChangeBlockStatusVanish(col, row - 1);
                }
            }
        }
        if (row < _row - 1)
        {
            if (!IsEmptyBlock(col, row + 1))
            {
                if (_BoardInfo[col, row + 1].type == CBlock.BlockType.ItemBad || _BoardInfo[col, row + 1].type == CBlock.BlockType.X)
                {
                    ChangeBlockStatusVanish(col, row + 1);
                }
            }
        }
    }//end CheckRemoveBlock

    /// <summary>
    /// Restores the block, cursor and counter transforms to their construction values. Every
    /// animation helper calls this before playing, because a stopped clip leaves its last pose in
    /// place.
    /// </summary>
    private void InitBlockPosition(int col, int row)
    {
        _objBoardBlock[col, row].transform.localPosition = _posBlockRoot[col, row];

        _objBoardBlock[col, row].transform.localRotation = Quaternion.identity;
        _objBoardBlock[col, row].transform.Rotate(_roBlockRoot[col, row]);
        _objBoardBlock[col, row].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        _objBoardCursor[col, row].transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        _objBoardCursor[col, row].transform.localRotation = Quaternion.identity;
        _objBoardCursor[col, row].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        _objBoardBadItemCounter[col, row].transform.localPosition = new Vector3(0.6f, 0.7f, -0.45f);
        _objBoardBadItemCounter[col, row].transform.localRotation = Quaternion.identity;
        _objBoardBadItemCounter[col, row].transform.Rotate(new Vector3(325.0f, 0.0f, 0.0f));
        _objBoardBadItemCounter[col, row].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }//end InitBlockPosition

    /// <summary>
    /// Passes the coordinates to the Cursor created in the constructor; no cell state or object
    /// changes here.
    /// </summary>
    public void SetBoardBlockCursor(int c, int r)
    {
        _BoardCursor.Set(c, r);
    }//end SetBoardBlockCursor
}
