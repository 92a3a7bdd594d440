/*
 * Runs one player's board in a match-three game where columns are added from the front, on a
 * CBoard of Row lanes and Col columns (Awake passes 13 and 3). The newest column enters at index 0
 * and pushes every block one column deeper, and m_NumOfArrangeBlock or more equal normal blocks in
 * consecutive columns of one lane vanish. InitScene must follow Awake, which builds the board from
 * the position and rotation tables; Update then dispatches on CGame.gameState, and in Play it
 * makes timed columns, keeps the cursor on the top block, clears runs and compacts lanes. Touch or
 * mouse input flows through InputBeganProcess, InputMovedProcess and InputEndedProcess to lift a
 * lane's top block onto another lane, tap the character or swipe down to add a column, or use slot
 * items. Network attacks arrive through NetworkEventHandler into queues drained by
 * RunAttackedByOther and RecvMessageMakeBlocksAsBeAttacked, and tutorial mode swaps free input for
 * scripted steps.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class Arrange3 : MonoBehaviour
{
    /// <summary>
    /// Scratch values reused by every raycast in this class; each input handler overwrites them, so
    /// they only ever hold the most recent cast.
    /// </summary>
    public Ray m_Ray;
    public RaycastHit m_RayHit;
    /// <summary>
    /// Touch colliders indexed by lane: InputBeganProcess and InputMovedProcess test indices 0 to
    /// Row-1, while InputEndedProcess also tests Row and Row+1, which it maps to lanes 0 and 2, so
    /// the array needs Row + 2 entries.
    /// </summary>
    public Collider[] m_Line = null;
    /// <summary>
    /// Both are overwritten in InitScene by scene lookups; InputBeganProcess and the Character
    /// tutorial step cast a ray from m_CharCamera against m_Char, and a hit drops a new column.
    /// </summary>
    public Camera m_CharCamera = null;
    public Collider m_Char = null;
    
    /// <summary>
    /// Screen position of the latest pointer event, set by Update or InputTutorial right before an
    /// Input*Process call, since those handlers read it instead of taking a parameter.
    /// </summary>
    Vector3 	m_currentInput;
    /// <summary>
    /// Shown by MakeBlocks when a single game ends while online, and hidden again by the
    /// LOBBY_START_SINGLE_GAME or COMM_ERROR_PACKET handlers; while its bAni flag is set,
    /// InputBeganProcess ignores presses.
    /// </summary>
    public Loading     _loadingController = null;
    [System.NonSerialized]private bool		    m_CursorSelected;					// 커서가 선택 되었는지?
    [System.NonSerialized]private int		    m_CursorCurrentRow;				// 현재 커서의 row
    [System.NonSerialized]private int		    m_CursorCurrentCol;				// 현재 커서의 col
    [System.NonSerialized]private int		    m_CursorOldRow;					// 예전 커서의 row
    [System.NonSerialized]private int		    m_CursorMovedRow;					// 터치하여 움직고온 row
    [System.NonSerialized]private TouchPhase  m_BeforeInputEvent;			    // 바로 이전의 터치 이벤트
    [System.NonSerialized]private float		m_StartY;					// 시작 Y 좌표
    [System.NonSerialized]private float		m_DeltaY;					// Y 좌표 변화값
    [System.NonSerialized]private float		m_FixedDeltaY;				// 기준 Y 변화값
    [System.NonSerialized]private bool		m_CursorMoved;				// 커서가 움직였는지?
    [System.NonSerialized]private bool		m_BlockDown;					// 블럭을 내렸는지?
    public GameObject    m_ParentOBJ;				    // 게임 판의 부모 게임 오브젝트
    
    // for item
    public GameObject   m_ItemPackman;				// 팩맨 아이템을 표시하는 객체
    public int		    m_nPacmanCol;				// 아이템 팩맨에 의해 팩맨이 있는 열
    public int		    m_nPacmanRow;				// 아이템 팩맨에 의해 팩맨이 있는 행
    
    public Material     m_matBoardLineNormal;
    public Material     m_matBoardLineSelected;
    /// <summary>
    /// One highlight object per lane; SetBoardLineTexture keeps at most one of them active.
    /// </summary>
    public GameObject[] m_objBoardLine;
    
    /// <summary>
    /// The material and mesh sets below are handed unchanged to m_CBoard in InitScene; this class
    /// never reads them otherwise.
    /// </summary>
    public Material[]   m_BlockNormalMaterial;
    public Mesh[]       m_BlockNormalMesh;
    public Mesh[]       m_BlockNormalGameOverMesh;
    public Material[]   m_BlockSelectedMaterial;
    public Mesh[]       m_BlockSelectedMesh;
    public Material[]   m_BlockItemMaterial;
    public Mesh[]       m_BlockItemMesh;
    public Material[]   m_BlockGoodItemSelectedMaterial;
    public Mesh[]       m_BlockGoodItemSelectedMesh;
    public Material[]   m_BlockBadItemSelectedMaterial;
    public Mesh[]       m_BlockBadItemSelectedMesh;
    public Material     m_BlockXMaterial;
    public Mesh         m_BlockXMesh;
    public Material     m_BlockBoxMaterial;
    public Mesh         m_BlockBoxMesh;
    public Material     m_BadItemCntMaterial;
    public Mesh         m_BadItemCntMesh;
    
    /// <summary>
    /// Passed to CBoard in Awake: 39 entries in 13 groups of three, each group sharing depth and
    /// height with x at -1.4, 0 and 1.4; each group sits about 0.55 further along negative z while
    /// y drops from -0.1 to -0.96.
    /// </summary>
    private Vector3[] m_BlockPositionVector = {
		new Vector3(-1.4f, -0.1f, 0.0f),	new Vector3(0.0f, -0.1f, 0.0f),	new Vector3(1.4f, -0.1f, 0.0f),
		new Vector3(-1.4f, -0.08f, -0.55f),	new Vector3(0.0f, -0.08f, -0.55f),	new Vector3(1.4f, -0.08f, -0.55f),
		new Vector3(-1.4f, -0.08f, -1.10f),	new Vector3(0.0f, -0.08f, -1.1f),	new Vector3(1.4f, -0.08f, -1.1f),
		new Vector3(-1.4f, -0.1f, -1.65f),	new Vector3(0.0f, -0.1f, -1.65f),	new Vector3(1.4f, -0.1f, -1.65f),
									
		new Vector3(-1.4f, -0.12f, -2.2f),	new Vector3(0.0f, -0.12f, -2.2f),	new Vector3(1.4f, -0.12f, -2.2f),
		new Vector3(-1.4f, -0.16f, -2.75f),	new Vector3(0.0f, -0.16f, -2.75f),	new Vector3(1.4f, -0.16f, -2.75f),
		new Vector3(-1.4f, -0.2f, -3.3f),	new Vector3(0.0f, -0.2f, -3.3f),	new Vector3(1.4f, -0.2f, -3.3f),
									
		new Vector3(-1.4f, -0.25f, -3.85f),	new Vector3(0.0f, -0.25f, -3.85f),	new Vector3(1.4f, -0.25f, -3.85f),
		new Vector3(-1.4f, -0.33f, -4.39f),	new Vector3(0.0f, -0.33f, -4.39f),	new Vector3(1.4f, -0.33f, -4.39f),
		new Vector3(-1.4f, -0.43f, -4.91f),	new Vector3(0.0f, -0.43f, -4.91f),	new Vector3(1.4f, -0.43f, -4.91f),
									
		new Vector3(-1.4f, -0.55f, -5.45f),	new Vector3(0.0f, -0.55f, -5.45f),	new Vector3(1.4f, -0.55f, -5.45f),
		new Vector3(-1.4f, -0.72f, -5.97f),	new Vector3(0.0f, -0.72f, -5.97f),	new Vector3(1.4f, -0.72f, -5.97f),
		new Vector3(-1.4f, -0.96f, -6.43f),	new Vector3(0.0f, -0.96f, -6.43f),	new Vector3(1.4f, -0.96f, -6.43f)
	};
	/// <summary>
	/// Paired entry for entry with m_BlockPositionVector (also 39 entries); y stays at 180 while
	/// the x tilt grows in steps from 0 to 35 degrees towards the end of the list.
	/// </summary>
	private Vector3[] m_BlockRotationVector = {
		new Vector3(0.0f, 180.0f, 0.0f), new Vector3(0.0f, 180.0f, 0.0f), new Vector3(0.0f, 180.0f, 0.0f), new Vector3(0.0f, 180.0f, 0.0f), new Vector3(0.0f, 180.0f, 0.0f),
		new Vector3(0.0f, 180.0f, 0.0f), new Vector3(0.0f, 180.0f, 0.0f), new Vector3(0.0f, 180.0f, 0.0f), new Vector3(0.0f, 180.0f, 0.0f), new Vector3(0.0f, 180.0f, 0.0f),
		new Vector3(0.0f, 180.0f, 0.0f), new Vector3(0.0f, 180.0f, 0.0f),
												  			      
		new Vector3(5.0f, 180.0f, 0.0f), new Vector3(5.0f, 180.0f, 0.0f), new Vector3(5.0f, 180.0f, 0.0f), new Vector3(5.0f, 180.0f, 0.0f), new Vector3(5.0f, 180.0f, 0.0f),
		new Vector3(5.0f, 180.0f, 0.0f), new Vector3(5.0f, 180.0f, 0.0f), new Vector3(5.0f, 180.0f, 0.0f), new Vector3(5.0f, 180.0f, 0.0f), new Vector3(10.0f, 180.0f, 0.0f),
		new Vector3(10.0f, 180.0f, 0.0f), new Vector3(10.0f, 180.0f, 0.0f),
											  	      
		new Vector3(10.0f, 180.0f, 0.0f), new Vector3(10.0f, 180.0f, 0.0f), new Vector3(10.0f, 180.0f, 0.0f), new Vector3(15.0f, 180.0f, 0.0f), new Vector3(15.0f, 180.0f, 0.0f),
		new Vector3(15.0f, 180.0f, 0.0f), new Vector3(20.0f, 180.0f, 0.0f), new Vector3(20.0f, 180.0f, 0.0f), new Vector3(20.0f, 180.0f, 0.0f), new Vector3(25.0f, 180.0f, 0.0f),
		new Vector3(25.0f, 180.0f, 0.0f), new Vector3(25.0f, 180.0f, 0.0f),
		      
		new Vector3(35.0f, 180.0f, 0.0f), new Vector3(35.0f, 180.0f, 0.0f), new Vector3(35.0f, 180.0f, 0.0f)
	};
	
	/// <summary>
	/// BLOCK_MAX equals 7, the number of kinds listed before it.
	/// </summary>
	public enum BlockPrefab {
		Blue,
		Red,
		Yellow,
		Green,
		White,
		Violet,
		Brown,
		
		BLOCK_MAX
	}
    
    // for tutorial
	public GameTutorial m_tutorial;
	/// <summary>
	/// Tutorial input and the next step stay blocked until Time.time is at least
	/// m_fWaitTutorialTime (0.5 s) past this start time; SetDelayTutorial sets it to 0 so that the
	/// wait counts as already over.
	/// </summary>
	private float	m_fWaitTutorialStartTime = 0.0f;
	private float	m_fWaitTutorialTime = 0.5f;
	/// <summary>
	/// One-shot latch: ProcessTutorial clears it when it starts a step, and only InitScene or
	/// SetDelayTutorial set it again, so each step is started once.
	/// </summary>
	private bool	m_bTutorial = false;
	
    public CBoard	m_CBoard = null;				// 게임 판, 블럭, 아이템, 이펙트 관리
    
    // for network game
    private GameObject  m_txtMyName;				// 내 닉네임
    private GameObject  m_txtOtherName;			// 상대방 닉네임
  	private Queue<int>    	m_AttackQueue = null;						// 받은 공격들과 내가 사용한 공격들을 저장하고 있음
  	private Queue<int>    	m_MyAttackQueue = null;					// 내가 사용한 공격들
  	private Queue<int>    	m_LineAttackedQueue = null;				// 블럭라인으로 받은 공격들을 저장하고 있음
    /// <summary>
    /// Time of day in milliseconds, stored by OnPause when a network game pauses and used on resume
    /// to work out how many columns to make.
    /// </summary>
    private int			m_nSuspendTime;
    /// <summary>
    /// Frame counter for the periodic network sync in Update; see there for the length of its
    /// cycle.
    /// </summary>
    private int			m_SendPacket;

    /// <summary>
    /// Update waits this long after m_fGameOverEffectStartTime before leaving
    /// GameOverRecvNetworkResult for GameOver.
    /// </summary>
    private readonly float  m_fGameOverEffectShowTimeInterval = 1.5f;	// 상황판 이펙트를 보여주는 간격 시간(초)
    
    /// <summary>
    /// Cleared as soon as two touches are down and set again only when one touch starts after none
    /// or when no touch is left; while it is clear, Update ignores Moved phases and an Ended phase
    /// only hides the lane highlight.
    /// </summary>
    bool 				m_isMultiTouchEnable;
    /// <summary>
    /// Last frame's touch count, capped at 2, so three fingers are remembered as two.
    /// </summary>
    int  				m_nBeforeTouchCount;
    
	/// <summary>
	/// Ray source for lane hits in InputBeganProcess; InitScene disables it during setup and
	/// enables it again as its last step.
	/// </summary>
	public Camera	m_Camera = null;
	public Camera   m_PlayCamera = null;					// The camera used for game play
	
	public GameObject[]  m_SlotItemCnt;		// 아이템 개수를 보여주기 위한 라벨

	private float		m_fGameOverEffectStartTime;						// 게임 오버 이펙트 시작 시간
	
	public NetworkPlayerInfo	_myInfoUI = null;
    
#region Game Event

    /// <summary>
    /// When one of these is set in single mode, Update's Play branch clears it, switches to the
    /// Tutorial state and opens tutorial popup 3 (good) or 4 (bad) instead of running the rest of
    /// the frame.
    /// </summary>
    bool m_bGoodItemTutorial = false;
    bool m_bBadItemTutorial = false;
    /// <summary>
    /// Touch count of the previous frame; when two touches are down now, Update uses it to spot two
    /// fingers that landed together.
    /// </summary>
    int m_preTouchCount = 0;
    
    private int m_preRow = -1;
    TouchPhase m_preTouchType = TouchPhase.Stationary;
    int m_preFingerId = -1;
#endregion

	/// <summary>
	/// Lets Unity report more than one touch, which the two-finger handling in Update relies on.
	/// </summary>
	void Start()
	{
	    Input.multiTouchEnabled = true;
	}
	
	/// <summary>
	/// Creates the attack queues and the board; InitScene and every handler assume m_CBoard exists,
	/// so InitScene must not run before Awake.
	/// </summary>
	void Awake()
	{
        m_RayHit = new RaycastHit();
        m_AttackQueue = new Queue<int>();
        m_LineAttackedQueue = new Queue<int>();
        m_MyAttackQueue = new Queue<int>();
        
        m_CBoard = new CBoard(13, 3, m_ParentOBJ, m_BlockPositionVector, m_BlockRotationVector); 
	}
    
	/// <summary>
	/// Minimum run length that CheckArrange3 clears; it also sets the bonus baseline passed to
	/// CGame.ComputeScore, and being static it is shared by all instances.
	/// </summary>
	static int m_NumOfArrangeBlock = 3;	// 블럭을 배치할 때 필요한 블럭의 갯수

	/// <summary>
	/// Prepares a round: hands the block materials and meshes to the board, finds the character and
	/// loading UI, resets cursor and swipe state, places both cameras for the screen size, fills
	/// the starting columns and, in network mode, publishes the board and shows nicknames. It arms
	/// the tutorial latch and timer in every mode, so a tutorial's first step can start 0.5 seconds
	/// later.
	/// </summary>
	public void InitScene()
	{
		m_CBoard.SetNormalBlockMaterial(m_BlockNormalMaterial);
		m_CBoard.SetNormalBlockMesh(m_BlockNormalMesh);
		m_CBoard.SetNormalBlockGameOverMesh(m_BlockNormalGameOverMesh);

		m_CBoard.SetNormalCursorMaterial(m_BlockSelectedMaterial);
		m_CBoard.SetNormalCursorMesh(m_BlockSelectedMesh);

		m_CBoard.SetItemBlockMaterial(m_BlockItemMaterial);
		m_CBoard.SetItemBlockMesh(m_BlockItemMesh);

		m_CBoard.SetGoodItemCursorMaterial(m_BlockGoodItemSelectedMaterial);
		m_CBoard.SetGoodItemCursorMesh(m_BlockGoodItemSelectedMesh);

		m_CBoard.SetBadItemCursorMaterial(m_BlockBadItemSelectedMaterial);
		m_CBoard.SetBadItemCursorMesh(m_BlockBadItemSelectedMesh);
		
		m_CBoard.SetBadItemCntMaterial(m_BadItemCntMaterial);
		m_CBoard.SetBadItemCntMesh(m_BadItemCntMesh);
		
		m_CBoard.SetXBlockMaterial(m_BlockXMaterial);
		m_CBoard.SetXBlockMesh(m_BlockXMesh);

		m_CBoard.SetBoxMaterial(m_BlockBoxMaterial);
		m_CBoard.SetBoxMesh(m_BlockBoxMesh);
		
		m_Camera.enabled = false;
		
		// GameObject.camera is the old Unity component shortcut; the inspector values of
		// m_CharCamera and m_Char are replaced here.
		m_CharCamera = GameObject.Find("Character/MyCharacter").camera;
		m_Char = GameObject.Find("Character/MyCharacter/GameObject/Character/Collider").GetComponent<BoxCollider>();
		
		_loadingController = GameObject.Find("UI/Loading").GetComponent<Loading>();
		_loadingController.SetActive(false);
		
		CGame.Init();
		
		m_CursorCurrentRow = 1;
		m_CursorCurrentCol = 0;
		m_CursorOldRow = -1;
		m_CursorMovedRow = 1;

		// 30 screen pixels of downward swipe per column dropped by InputMovedProcess.
		m_FixedDeltaY = 30.0f;
		m_DeltaY = 0.0f;
		m_StartY = 0.0f;
		m_CursorSelected = false;
		m_CursorMoved = false;
		m_BlockDown = false;
		
	    m_nPacmanCol = -1;						// 아이템 팩맨에 의해 팩맨이 있는 열
	    m_nPacmanRow = -1;						// 아이템 팩맨에 의해 팩맨이 있는 행
	    
	    // Screens at least 1024 pixels wide get slightly higher cameras and a 26 degree field of
	    // view instead of 24; both cameras always share one field of view.
	    if(Screen.width >= 1024)   // iPad
	    {
	        m_PlayCamera.transform.localPosition = new Vector3(0f, 6.98f, -14.9f);  
	        m_Camera.transform.localPosition = new Vector3(0f, 6.88f, -14.9f);
	        m_Camera.fieldOfView = 26f;
            m_PlayCamera.fieldOfView = 26f;
	    }
	    else    // iPhone4
	    {
	        m_PlayCamera.transform.localPosition = new Vector3(0f, 6.65f, -14.9f);  
	        m_Camera.transform.localPosition = new Vector3(0f, 6.57f, -14.9f);
	        m_Camera.fieldOfView = 24f;
	        m_PlayCamera.fieldOfView = 24f;
	    }
			
	    m_CBoard.Init();

        m_bGoodItemTutorial = false;
        m_bBadItemTutorial = false;
        
        
        m_tutorial.Init();
        m_bTutorial = true;
        m_fWaitTutorialStartTime = Time.time;

	    // Tutorial mode lays out the fixed pattern of MakeBlocksForTutorial; other modes remove
	    // the tutorial object and call MakeBlocks four times, each call pushing the earlier
	    // columns one deeper, so columns 0 to 3 are filled.
	    if(CGame.gameMode == CGame.GameMode.Tutorial)
	    {
	        MakeBlocksForTutorial();
	    }
	    else
	    {
	        MyUtil.DestroyGameObjectActive(GameObject.Find(SceneManager.strGameArrange3Path+"(Clone)/Tutorial"));
	        MakeBlocks(true);
    		MakeBlocks(true);
    		MakeBlocks(true);
    		MakeBlocks(true);
		}

		m_nAttackInfo = 0;
		m_nSuspendTime = 0;
		
		if(CGame.gameMode == CGame.GameMode.Network)
		    CGame.SetNetworkGameMyData(m_CBoard._BoardInfo);
		
		if(CGame.gameMode == CGame.GameMode.Network)
		{
		    SceneManager.script.textManager.SetTextConfig(new Color(255.0f, 255.0f, 255.0f), TextAlignment.Left, TextAnchor.UpperLeft, TextManager.FontSize.Small);
		    m_txtMyName = new GameObject("my nick name");
		    SceneManager.script.textManager.AddText(m_txtMyName, "", 1.0f * MyScreen.scale, 30.0f * MyScreen.scale);
		    
		    SceneManager.script.textManager.SetTextConfig(new Color(0.0f, 0.0f, 0.0f), TextAlignment.Center, TextAnchor.MiddleCenter, TextManager.FontSize.Small);
		    m_txtOtherName = new GameObject("other nick name");
		    SceneManager.script.textManager.AddText(m_txtOtherName, TextManager.FormatNickNameText(CNetwork.roomInfo.otherUserInfo.szNickName), Screen.width / 2 + 186.0f * MyUIScreen.wScale + MyUIScreen.halfGap / 4f, 108.0f * MyUIScreen.hScale);
		}

        CGame._Screen._gameBGAni.SetAnimationBG(eGamePlayAniStatus.Normal, true);

		_myInfoUI = GameObject.Find("UI/MyInfo").GetComponent<NetworkPlayerInfo>();
		_myInfoUI.SetActive(false);
		
		SceneManager.script.bgAniController.SetActive(false);
		
		if( CGame.gameMode != CGame.GameMode.Tutorial)
		{
		    SceneManager.script.audio.StopBGM();
		}
		SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Walking, false);
		
		m_SendPacket = 0;

		// The packman stays hidden and no lane is highlighted (-1 matches no lane) until play
		// needs them.
		DeactivePackman(m_ItemPackman);

		SetBoardLineTexture(-1);
		
		m_isMultiTouchEnable = true;
		m_nBeforeTouchCount = 0;
        
        m_Camera.enabled = true;
	}
	
	/// <summary>
	/// Runs every frame: the non-play states keep the character animating or wait out the game
	/// over, while Play runs the full game step. Input is read after the state branch in every
	/// state, mouse in the editor and touches on devices, so the input handlers check gameState
	/// themselves.
	/// </summary>
	void Update()
	{
	    if(CGame.gameState == CGame.GameState.Pause)
        {
            if( this.gameObject.active && !SceneManager.script.character.IsActionPlaying(SaveData.myInfo.character))
            {
                SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Walking, true);
            }				
        }
        else if(CGame.gameState == CGame.GameState.ReadyGo)
        {
            if( !SceneManager.script.character.IsActionPlaying(SaveData.myInfo.character))
            {
                SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Walking, true);
            }
        }
        else if(CGame.gameState == CGame.GameState.Tutorial
                || CGame.gameState == CGame.GameState.GameMenu)
        {
            if( !SceneManager.script.character.IsActionPlaying(SaveData.myInfo.character))
            {
                SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Walking, false);
            }
        } 
		else if(CGame.gameState == CGame.GameState.Play)
		{
			if(CGame.gameMode == CGame.GameMode.Tutorial)
			{
				ProcessTutorial();
			}
	        // Returning right after opening the popup skips this frame's block making, matching
	        // and network sync.
	        if(m_bGoodItemTutorial == true && CGame.gameMode == CGame.GameMode.Single)
	        {
	            m_bGoodItemTutorial = false;
	            Document.currentPopupTutorialID = 3;

	            CGame.gameState = CGame.GameState.Tutorial;
	            PopupSceneManager.OnPopupScene(PopupSceneType.Tutorial);
	            return;
	        }
	        
	        if(m_bBadItemTutorial == true && CGame.gameMode == CGame.GameMode.Single)
	        {
	            m_bBadItemTutorial = false;
	            Document.currentPopupTutorialID = 4;
	            CGame.gameState = CGame.GameState.Tutorial;
	            PopupSceneManager.OnPopupScene(PopupSceneType.Tutorial);
	            return;
	        }
	        
			if(!SceneManager.script.character.IsActionPlaying(SaveData.myInfo.character))
			{
				// While item event 10, 11 or 12 runs, an idle character plays RunBadBlock; once
				// all three stop, that action is cut and walking or fever resumes only while the
				// board is below the danger height.
				if(CGame._myItemEvent[12].isRunning || CGame._myItemEvent[10].isRunning ||
				       CGame._myItemEvent[11].isRunning)
				    SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.RunBadBlock, false);
				else
				{
					if(SceneManager.script.character.IsActionPlaying(SaveData.myInfo.character, CharacterAction.RunBadBlock))
						SceneManager.script.character.StopAction(SaveData.myInfo.character);					
    
					if( GetHighestCol() < m_CBoard.Col - 3 )
					{
						if(CGame.gameMode == CGame.GameMode.Single && CGame.bFever)
							SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Fever, false);
						else			
							SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Walking, false);
					}
				}
			}

			// 게임 판 위험 상태일 때 경고 이펙트>>>
			if( GetHighestCol() >= m_CBoard.Col - 3 )
			{
			    // For example with Col 13, a height figure of 10 or more counts as danger; outside
			    // fever it switches the character and background to Danger and plays the warning,
			    // or the title BGM in tutorial mode, while fever keeps the Fever action.
			    if( !CGame.bFever )
			    {
    				if(!SceneManager.script.character.IsActionPlaying(SaveData.myInfo.character) 
    				        || SceneManager.script.character.IsActionPlaying(SaveData.myInfo.character, CharacterAction.Walking))
    					SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Danger, false);
    				CGame._Screen._gameBGAni.SetAnimationBG(eGamePlayAniStatus.Danger, false);
					if( CGame.gameMode == CGame.GameMode.Tutorial )
						SceneManager.script.audio.PlayBGM(SoundBGMIndex.Title);
					else
						SceneManager.script.audio.PlayGameStatusWarning(true);
				}
			    else
			    {
			        SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Fever, false);
			    }
			}
			else // 게임 판 정상 상태일 때>>>
			{
			    // Below the threshold and outside fever, the normal background and game BGM are
			    // restored every frame.
			    if( !CGame.bFever )
			    {
				    CGame._Screen._gameBGAni.SetAnimationBG(eGamePlayAniStatus.Normal, false);
					if(CGame.gameMode == CGame.GameMode.Tutorial)
						SceneManager.script.audio.PlayBGM(SoundBGMIndex.Title);
					else
						SceneManager.script.audio.PlayBGM(SoundBGMIndex.Game);
				}
			}
			// <<< 게임 판 위험 상태일 때 경고 이펙트
			
			// 게임 판에 자동으로 블럭 만들기
			if(CGame.IsBlockMakingTime() == true && CGame.gameMode != CGame.GameMode.Tutorial)
			{
				// Timed columns come from CGame.IsBlockMakingTime; tutorial mode only gets new
				// columns through its Character step.
				MakeBlocks(false);
			}
			
			// 커서 라인 이동
			MoveHighLine();
			
			// While item event 7 runs, the packman is shown and each frame placed on the first
			// empty column of the cursor lane, staying put when that lane is full (GetEmptyCol
			// -1); once the event stops it is hidden.
			if(CGame._myItemEvent[7].isRunning == true)
			{
				if(this.IsActivePackman(m_ItemPackman) == false)
				{
					ActivePackman(m_ItemPackman);
				}
				int nMoveCol = GetEmptyCol(m_CursorCurrentRow);
				if(nMoveCol != -1)
				{
					RepositioningPackman(m_ItemPackman, m_CBoard, nMoveCol, m_CursorCurrentRow);
				}
			}
			else if(CGame._myItemEvent[7].isRunning == false && this.IsActivePackman(m_ItemPackman))
			{
				DeactivePackman(m_ItemPackman);
			}
			
			// CheckArrange3 runs every Play frame even without input, so runs formed by new
			// columns or item effects are cleared too, and ArrangeBoard then closes the gaps.
			m_CBoard.Run();
			
			CGame.Run();
			CheckArrange3();
			ArrangeBoard();
			
	        // Post-increment compares the old value: the counter shows 200 on frame 200 and 201 on
	        // the next; on the frame after that the old 201 exceeds 200 and it resets to 0, so 200
	        // recurs every 202 Play frames.
	        if(m_SendPacket++ > 200)
			{
				m_SendPacket = 0;
			}
	        
	        // 네트워크 게임 데이터 보내기 >>>
	        if(CGame.gameMode == CGame.GameMode.Network)
	        {
		        // Sync is skipped while item event 7 runs, the same rule InputResult applies.
		        if(CGame._myItemEvent[7].isRunning == false && m_SendPacket == 200)
		        {
		        	CGame.SendNetworkGameData();
		        }
			}
	        // <<< 네트워크 게임 데이터 보내기
            
		}
        else if(CGame.gameState == CGame.GameState.GameOverWait)
        {
			if(this.IsActivePackman(m_ItemPackman) == true)
			{
				DeactivePackman(m_ItemPackman);
			}
        }
        else if(CGame.gameState == CGame.GameState.GameOverWaitNetwork)
        {
            CGame.Run();
            
			if(this.IsActivePackman(m_ItemPackman) == true)
			{
				DeactivePackman(m_ItemPackman);
			}
        }
        else if(CGame.gameState == CGame.GameState.GameOverRecvNetworkResult)
        {
            // The network result is held back 1.5 seconds after m_fGameOverEffectStartTime, which
            // MakeBlocks, MakeBlocksAsBeAttacked or the COMM_MY_INFO_MISSION packet set, before
            // the state becomes GameOver.
            if(CGame.gameMode == CGame.GameMode.Network && 
                        Time.time - m_fGameOverEffectStartTime >= m_fGameOverEffectShowTimeInterval)
            {
                CGame.gameState = CGame.GameState.GameOver;
            }
        }
        else if(CGame.gameState == CGame.GameState.GameOver)
        {
            CGame.Run();
            
			if(this.IsActivePackman(m_ItemPackman) == true)
			{
				DeactivePackman(m_ItemPackman);
			}
        }
        
	    // In the editor the mouse stands in for one touch: button down, held and up drive the
	    // Began, Moved and Ended handlers, and in tutorial mode only clicks reach InputTutorial.
	    if(Application.isEditor)
		{
			if(CGame.gameMode == CGame.GameMode.Tutorial)
			{
				if(Input.GetMouseButtonDown(0))
				{
					InputTutorial(Input.mousePosition);
				}
			}
			else
			{
    			if ( Input.GetMouseButtonDown (0))
    			{
    				m_currentInput = Input.mousePosition;
    				InputBeganProcess();
    				m_BeforeInputEvent = TouchPhase.Began;
    			}
    			else if(Input.GetMouseButton(0))
    			{
    				m_currentInput = Input.mousePosition;
    				InputMovedProcess();
    				m_BeforeInputEvent = TouchPhase.Moved;
    			}
    			else if(Input.GetMouseButtonUp(0))
    			{
    				m_currentInput = Input.mousePosition;
    				InputEndedProcess();
    				m_BeforeInputEvent = TouchPhase.Ended;
    			}
    			
    			// Editor-only keys trigger effects directly: an attack line, level up, queuing id
    			// 137 as a received or a sent attack, good-item results at the cursor, background
    			// animations, clock and speed-up item events, and clearing the board.
    			if(Input.GetKeyDown("a"))
    			{
    				MakeBlocksAsBeAttacked(1);
    			}
    			if(Input.GetKeyDown("s"))
    			{
    				CGame._Screen._gameBGAni.SetAnimationEffect(eGamePlayEffectAniStatus.LevelUp);
    				CGame.SetGameEvent(CGame.GameEvent.LevelUp);
    			}
    			if(Input.GetKeyDown("d"))
    			{
                    SceneManager.script.character.SetNetGameAttackedByOtherUser();
                    m_AttackQueue.Enqueue(137);
                    CGame._Screen._gameBGAni.SetAnimationEffect(eGamePlayEffectAniStatus.Attacked);
    			}
    			if(Input.GetKeyDown("f"))
    			{
    				SceneManager.script.character.SetNetGameMyAttack();
    				m_MyAttackQueue.Enqueue(137);
    			}
    			if(Input.GetKeyDown("g"))
    			{
    				m_CursorSelected = false;
    				MyDebugMsg.Log("Update >> BlockCursorOff : ("+m_CursorCurrentCol+", "+m_CursorCurrentRow+")#16");
    				m_CBoard.BlockCursorOff(m_CursorCurrentCol, m_CursorCurrentRow);
    				m_CBoard.GoodItemBlockResult(eGameItemEventType.RemoveSame, 2, m_CursorCurrentCol, m_CursorCurrentRow);
    			}
    			if(Input.GetKeyDown("z"))
    			{
    				m_CursorSelected = false;
    				MyDebugMsg.Log("Update >> BlockCursorOff : ("+m_CursorCurrentCol+", "+m_CursorCurrentRow+")#15");
    				m_CBoard.BlockCursorOff(m_CursorCurrentCol, m_CursorCurrentRow);
    				m_CBoard.GoodItemBlockResult(eGameItemEventType.RemoveCross, 128, m_CursorCurrentCol, m_CursorCurrentRow);
    			}
                if(Input.GetKeyDown("x"))
                {
                    CGame._Screen._gameBGAni.SetAnimationBG(eGamePlayAniStatus.Danger, true);
                }
                if(Input.GetKeyDown("c"))
                {
                    CGame._Screen._gameBGAni.SetAnimationEffect(eGamePlayEffectAniStatus.LevelUp);
                }
                if(Input.GetKeyDown("v"))
                {
                    CGame.SetGameItemEvent(eGameItemEventType.Clock, eGameItemType.Board, 1, m_CBoard.GetBlockPosition(m_CursorCurrentCol, m_CursorCurrentRow));
                }
                if(Input.GetKeyDown("b"))
                {
                    CGame.SetGameItemEvent(eGameItemEventType.SpeedUp, eGameItemType.Board, 12, m_CBoard.GetBlockPosition(m_CursorCurrentCol, m_CursorCurrentRow));
                }
                if(Input.GetKeyDown("n"))
                {
                    m_CBoard.RemoveAll(0,0);
                    
                    if(CGame.gameMode == CGame.GameMode.Network)
                    {
                    	CGame.SetNetworkGameMyData(m_CBoard._BoardInfo);
			        	CGame.SendNetworkGameData();
			        }
                }
            }
		}
		else
		{
			// At most two touches are handled per frame; any further ones are ignored.
			int nTouchMaxCount = 2; 
				
			// One finger landing after none enables dragging; a second finger disables it until
			// every finger has lifted, so during a two-finger touch neither finger can drag or
			// drop a block.
			if(Input.touchCount == 1 && m_nBeforeTouchCount == 0)
			{
				m_isMultiTouchEnable = true;
			}
			else if(Input.touchCount == 2)
			{
				m_isMultiTouchEnable = false;
			}
			
			if(m_isMultiTouchEnable == false)
			{
				int nCurrentTouchCount = 0;
				
				nCurrentTouchCount = Input.touchCount;
				if(nCurrentTouchCount == 0)
				{
					m_isMultiTouchEnable = true;
				}
			}
			
			if(Input.touchCount > 0)		MyDebugMsg.Log("Input.touchCount : "+Input.touchCount);
			for(int i=0; i<Input.touchCount; i++)
			{
				if(i == nTouchMaxCount)
					break;

				bool modified_check = false;
				Touch touch = Input.GetTouch(i);
				MyDebugMsg.Log(""+i+"-th TouchPhase : "+touch.phase);
				int nTestRange = m_CBoard.Row;
				MyDebugMsg.Log(""+i+"-th Touch position : ("+touch.position.x+", "+touch.position.y+")      touch.fingerId : "+touch.fingerId);
				
				
				// When the previous frame had one touch, this frame has two and both report Began,
				// the second touch is flagged so its Began and Moved phases are ignored; its
				// Stationary, Canceled and Ended phases are handled as usual.
				if(m_preTouchCount == 1 && Input.touchCount == 2 && i == 1)
				{ 
					Touch touch1 = Input.GetTouch(0);
	                if(touch1.phase ==  TouchPhase.Began)
                    {
                        Touch touch2 = Input.GetTouch(1);
                        if(touch2.phase ==  TouchPhase.Began)
                        {
                            modified_check = true;
                        }
                    }
                }
                
                if(modified_check == true)
                {
					MyDebugMsg.Log("modified_check : true");
                }
                else
                {
					MyDebugMsg.Log("modified_check : false");
                }
                
	            // Tutorial mode routes only Began touches, to InputTutorial; its Moved and Ended
	            // touches are skipped with continue.
	            if(modified_check == false && touch.phase == TouchPhase.Began)
	            {
	                if(CGame.gameMode == CGame.GameMode.Tutorial)
					{
						InputTutorial(touch.position);
					}
					else
					{
		                m_currentInput = touch.position;

		                InputBeganProcess();
		                m_BeforeInputEvent = TouchPhase.Began;
		            }
	            }
	            else if(modified_check == false && touch.phase == TouchPhase.Moved)
	            {
	                if(CGame.gameMode == CGame.GameMode.Tutorial)
						continue;
					else 
					{
						if(m_isMultiTouchEnable == true)
						{
        	                m_currentInput = touch.position;
        	             
        	                InputMovedProcess();
        	                m_BeforeInputEvent = TouchPhase.Moved;
        	            }
	                }
	            }
	            else if(touch.phase == TouchPhase.Stationary)
	            {
	                continue;
	            }
	            else if(touch.phase == TouchPhase.Canceled)
	            {
	                continue;
	            }
	            else if(touch.phase == TouchPhase.Ended)
	            {
	                if(CGame.gameMode == CGame.GameMode.Tutorial)
						continue;
					else
					{
    					if(m_isMultiTouchEnable == true)
    					{
        	                m_currentInput = touch.position;
        	                
        	                InputEndedProcess();
        	            }
        	            else
        	            {
        	                // With dragging disabled, lifting a finger only clears the lane
        	                // highlight, though m_BeforeInputEvent still becomes Ended.
        	                SetBoardLineTexture(-1);
        	            }
	                    m_BeforeInputEvent = TouchPhase.Ended;
	                }
	            }
	        }
	        
	        if(Input.touchCount > nTouchMaxCount)
	        {
		        m_nBeforeTouchCount = nTouchMaxCount;
		    }
	        else
	        {
		        m_nBeforeTouchCount = Input.touchCount;
		    }
		    
		    // Saved after the loop, so next frame's two-finger check sees this frame's count.
		    m_preTouchCount = Input.touchCount;
		    if(m_preTouchCount == 1)
		    {
                m_preTouchType = Input.GetTouch(0).phase;
		        m_preFingerId = Input.GetTouch(0).fingerId;
		    }
		    else
		    {
		        m_preTouchType = TouchPhase.Stationary;
		        m_preFingerId = -1;
		    }
		}
	}
	
	/// <summary>
	/// Adds one column at index 0: if the last column already holds a block the game ends instead,
	/// otherwise every block moves one column deeper and each lane gets a normal, good-item or
	/// bad-item block chosen by CGame.MakingBlockType. InitScene passes bInit true, which gives
	/// CreateBlock false as its last argument; calls during play pass true.
	/// </summary>
	void MakeBlocks(bool bInit)
	{
		// The game only ends from Play; in any other state a full board just leaves the method
		// without changes. Network mode records the start of the 1.5 second result delay, and
		// single mode online shows the loading screen until LOBBY_START_SINGLE_GAME arrives.
		if(CheckGameOver() == true)
		{
		    if(CGame.gameState != CGame.GameState.Play)
		        return;
		    		
			m_CBoard.SetBlockGameOver();
			
			if(CGame.gameMode == CGame.GameMode.Network)
			{
			    m_fGameOverEffectStartTime = Time.time;
			    
			    CGame.SetGameOverByDoesntMakeBlock();
				CGame.gameState = CGame.GameState.GameOverWait;
            }
			else
			{
			    if(Document.bOfflinePlay == false)
    				_loadingController.SetActive(true);
				CGame.gameState = CGame.GameState.GameOverWait;
			}
			return;
		}
		
		// 받은 뒤로 전부 밀기 >>>
		for(int i=m_CBoard.Col-2; i>=0; i--)
		{
			// Columns are walked from Col-2 down to 0 so each block moves into a slot its deeper
			// neighbour has already left; walking upward would move a block onto one not yet
			// moved. Column Col-1 is never moved, which is why CheckGameOver must find it empty
			// first.
			for(int j=0; j<m_CBoard.Row; j++)
			{
				if(!m_CBoard.IsEmptyBlock(i, j))
				{
					m_CBoard.MoveBlock(i,j, i+1, j);
				}
			}
		}
		// <<< 받은 뒤로 전부 밀기

		for(int i=0; i<m_CBoard.Row; i++)
		{
			CBlock.BlockType nNormalOrItem = CGame.MakingBlockType();
			
			if(nNormalOrItem == CBlock.BlockType.Normal)
			{
				int nRandomValue;
				// Rerolls until the new index differs from the block in column 2 of this lane (the
				// old column 1); as runs are counted along consecutive columns of one lane, this
				// stops the new block and columns 1 and 2 from forming a run of three at once.
				// Random.Range with ints excludes the upper bound, giving 0 to
				// currentNumOfBlocks-1.
				while(true)
				{
					nRandomValue = Random.Range(0, CGame.currentNumOfBlocks); 

					if(m_CBoard.GetBlockIndex(2, i) != nRandomValue)
					{
						break;
					}
				}
				
				if(bInit)
					m_CBoard.CreateBlock(0,i, nRandomValue, false);
				else
					m_CBoard.CreateBlock(0,i, nRandomValue, true);
			}
			else if(nNormalOrItem == CBlock.BlockType.ItemGood)
			{
				CItem tmpItem = CItemGenerator.GoodItemInBoard();
				
				if(bInit)
					m_CBoard.CreateBlock(0,i, tmpItem, false);
				else
					m_CBoard.CreateBlock(0,i, tmpItem, true);
	
				if(!Document.myTutorial.Status[3] && CGame.gameMode == CGame.GameMode.Single)
				    m_bGoodItemTutorial = false;
			}
			else if(nNormalOrItem == CBlock.BlockType.ItemBad)
			{
				int nBadItemID = CItemGenerator.BadItemInBoard();
				if(bInit)
					m_CBoard.CreateBlock(0,i, new CItem((ItemIndex)nBadItemID, CGame.gameType, CGame.gameMode), false);
				else
					m_CBoard.CreateBlock(0,i, new CItem((ItemIndex)nBadItemID, CGame.gameType, CGame.gameMode), true);
				
				if(!Document.myTutorial.Status[4] && CGame.gameMode == CGame.GameMode.Single)
				    m_bBadItemTutorial = false;
			}
		}
	}
	
	/// <summary>
	/// Only network games act: pausing stores the time of day in milliseconds, and resuming asks
	/// CGame.GetBlockMakingLine how many columns the pause covered and makes that many so the board
	/// catches up. Example: a pause at 10:00:05.250 stores 250 + 5,000 + 0 + 36,000,000 =
	/// 36,005,250.
	/// </summary>
	public void OnPause(bool pause)
	{
		int i;
		
		if(pause)
		{
			if(CGame.gameMode == CGame.GameMode.Network)
			{
				m_nSuspendTime = System.DateTime.Now.Millisecond + System.DateTime.Now.Second*1000 + System.DateTime.Now.Minute*60*1000 + System.DateTime.Now.Hour*60*60*1000;
			}
		}
		else
		{
			if(CGame.gameMode == CGame.GameMode.Network)
			{
				int nCount = 0;
				System.DateTime dtNow = System.DateTime.Now;
				nCount = CGame.GetBlockMakingLine(dtNow.Millisecond + System.DateTime.Now.Second*1000 + System.DateTime.Now.Minute*60*1000 + System.DateTime.Now.Hour*60*60*1000, m_nSuspendTime);
				for(i=0; i<nCount; i++)
				{
					MakeBlocks(false);
				}
			}
		}
	}

	/// <summary>
	/// Adds line columns at index 0 in answer to an attack, each column holding one block index in
	/// every lane, then plays the add-line sound once. It runs the same game-over test as
	/// MakeBlocks but never shows the loading screen.
	/// </summary>
	void MakeBlocksAsBeAttacked(int line)
	{
		int i, j, k;
		int nNumberOfNormal = 0;
		int nHighestCol = 0;
		
		nHighestCol = GetHighestCol();
		if(CheckGameOver() == true)
		{
		    if(CGame.gameState != CGame.GameState.Play)
		        return;
		        
			m_CBoard.SetBlockGameOver();
			if(CGame.gameMode == CGame.GameMode.Network)
			{
			    m_fGameOverEffectStartTime = Time.time;
			    
			    CGame.SetGameOverByDoesntMakeBlock();
				CGame.gameState = CGame.GameState.GameOverWait;
            }
			else
			{
				CGame.gameState = CGame.GameState.GameOverWait;
			}
			return;
		}
		
		// Caps the lines added so they do not run past the board's end. Example with Col 13:
		// highest 11 plus 2 lines gives 13, which is not over 13, so 2 lines are added. Highest 12
		// plus 2 lines gives 14, which is over 13, so 13 - 12 = 1 line.
		if((nHighestCol + line) > m_CBoard.Col)
		{
			nNumberOfNormal = m_CBoard.Col - nHighestCol;
		}
		else
		{
			nNumberOfNormal = line;
		}
		
		for(k=0; k<nNumberOfNormal; k++)
		{
			// 받은 뒤로 전부 밀기 >>>
			for(i=m_CBoard.Col-2; i>=0; i--)
			{
				for(j=0; j<m_CBoard.Row; j++)
				{
					if(!m_CBoard.IsEmptyBlock(i, j))
					{
						m_CBoard.MoveBlock(i,j, i+1, j);
					}
				}
			}
			// <<< 받은 뒤로 전부 밀기

			int nRandomValue;
			// One index serves every lane, so it is tested against lanes 0 to 2 of columns 2 and
			// 1. Normally a value absent from column 2 is accepted. If there are exactly Row kinds
			// and column 2 holds three different ones, every value appears there, so any value
			// passes when column 1 is also all different, else one absent from column 1. Example
			// with 3 kinds: column 2 = 0,1,2 and column 1 = 0,0,1 accepts only 2.
			do
			{
				nRandomValue = Random.Range(0, CGame.currentNumOfBlocks); 

				if(CGame.currentNumOfBlocks == m_CBoard.Row) 
				{
				    if(m_CBoard.GetBlockIndex(2, 0) != m_CBoard.GetBlockIndex(2, 1) &&
				            m_CBoard.GetBlockIndex(2, 1) != m_CBoard.GetBlockIndex(2, 2) &&
				            m_CBoard.GetBlockIndex(2, 2) != m_CBoard.GetBlockIndex(2, 0) )
				    {
				        if(m_CBoard.GetBlockIndex(1, 0) != m_CBoard.GetBlockIndex(1, 1) &&
				            m_CBoard.GetBlockIndex(1, 1) != m_CBoard.GetBlockIndex(1, 2) &&
				            m_CBoard.GetBlockIndex(1, 2) != m_CBoard.GetBlockIndex(1, 0) )
				        {
                            break;
				        }
				        else if(m_CBoard.GetBlockIndex(1, 0) != nRandomValue && 
				                m_CBoard.GetBlockIndex(1, 1) != nRandomValue && 
				                m_CBoard.GetBlockIndex(1, 2) != nRandomValue)
				        {
                            break;
				        }
				    }
				    else if(m_CBoard.GetBlockIndex(2, 0) != nRandomValue && 
				                m_CBoard.GetBlockIndex(2, 1) != nRandomValue &&
				                m_CBoard.GetBlockIndex(2, 2) != nRandomValue)
				    {
                        break;
				    }
				}
				else
				{
				    if(m_CBoard.GetBlockIndex(2, 0) != nRandomValue && 
				                m_CBoard.GetBlockIndex(2, 1) != nRandomValue &&
				                m_CBoard.GetBlockIndex(2, 2) != nRandomValue)
				    {
                        break;
				    }
				}
			}while(true);
			
			for(i=0; i<m_CBoard.Row; i++)
			{
				m_CBoard.CreateBlock(true, 0,i, nRandomValue);
			}
		}
		
		SceneManager.script.audio.PlayGameEventEffect(SoundGameEventIndex.AddLine);
	}

	/// <summary>
	/// Fills columns 0 to 5 of lanes 0 to 2 directly from the table, the first index being the
	/// column and the second the lane; no lane has one value in three consecutive columns, so
	/// nothing clears before the player acts.
	/// </summary>
	void MakeBlocksForTutorial()
	{
	    int[,] block = {
	        {1, 0, 2},
			{0, 2, 1},
			{2, 1, 0},
			{0, 2, 2},
			{0, 0, 2},
			{1, 1, 1}
	    };
	    
	    for(int i=0 ; i < block.GetLength(0) ; i++)
	    {
	        for(int j=0 ; j < block.GetLength(1) ; j++)
	        {
				m_CBoard.CreateBlock(i, j, block[i,j], true);
	        }
	    }
	}

	/// <summary>
	/// Consumes one line count queued by the NET_GAME_ATTACK handler; Queue.Dequeue throws
	/// InvalidOperationException on an empty queue, so each call must match an earlier enqueue.
	/// </summary>
	public void RecvMessageMakeBlocksAsBeAttacked()
	{
		MakeBlocksAsBeAttacked((int)m_LineAttackedQueue.Dequeue());
	}
	
	/// <summary>
	/// Folds each lane's GetLastCol into a single height figure, which Update tests against Col - 3
	/// for the danger state and MakeBlocksAsBeAttacked uses to cap the columns it adds.
	/// </summary>
	int GetHighestCol()
	{
		int nMaxColValue = 0;
		int nColValue = 0;
		
		for(int i=0; i<m_CBoard.Row; i++)
		{
			nColValue = GetLastCol(i);
			if(nColValue > nMaxColValue && nColValue != -1 && nColValue != m_CBoard.Col)
			{
				nMaxColValue = nColValue;
			}
			else if(nColValue == -1 && GetEmptyCol(i) == 0)
			{
				nMaxColValue = 0;
			}
			else if(nColValue == -1)
			{
                nMaxColValue = -1;
			}
		}
		
		return nMaxColValue;
	}

	/// <summary>
	/// First empty column of a lane counted from 0, or -1 when all Col slots are filled; with
	/// blocks packed toward column 0 this is one past the top block, e.g. blocks in columns 0 to 3
	/// give 4.
	/// </summary>
	int GetEmptyCol(int row)
	{
		for(int i=0; i<m_CBoard.Col; i++)
		{
			if(m_CBoard.IsEmptyBlock(i, row) == true)
				return i;	
		}

		return -1;
	}
	
	/// <summary>
	/// Index of the last block before the first gap in a lane: -1 when column 0 is empty and Col-1
	/// when the lane is full; e.g. blocks in columns 0 to 4 with column 5 empty give 4. The i ==
	/// Col test comes before the emptiness test, so index Col is never passed to IsEmptyBlock.
	/// </summary>
	int GetLastCol(int row)
	{
		for(int i=0; i<m_CBoard.Col+1; i++)
		{
			if(i == 0 && m_CBoard.IsEmptyBlock(i, row) == true)
				return -1;
			else if(i == m_CBoard.Col && m_CBoard.IsEmptyBlock(i-1, row) == false)
				return i-1;
			else if(i != 0 && m_CBoard.IsEmptyBlock(i, row) == true)
				return i-1;
		}
		return m_CBoard.Col;
	}
	
	/// <summary>
	/// Every Play frame this pins the cursor column to the top block of the cursor lane: the first
	/// empty column minus one, 0 for an empty lane and Col-1 for a full one, then tells the board.
	/// </summary>
	void MoveHighLine()
	{
	    int nCol = 0;
	    nCol = GetEmptyCol(m_CursorCurrentRow);
	    
	    if(nCol == 0)
        {
            m_CursorCurrentCol = 0;
        }
		else if(nCol > 0)
		{
			m_CursorCurrentCol = nCol-1;
		}
		else if(nCol == -1)
		{
			m_CursorCurrentCol = m_CBoard.Col-1;
		}
		
		m_CBoard.SetBoardBlockCursor(m_CursorCurrentCol, m_CursorCurrentRow);
	}
	
	/// <summary>
	/// Evaluates a finished move at the cursor: a good-item block there fires first unless a swipe
	/// has just dropped a column, then CheckArrange3 looks for runs. With no result the combo
	/// resets and the character steps Right when the cursor went to a lower lane index or Left when
	/// it went higher; otherwise a good-item, pop or combo action plays and network games send
	/// their data.
	/// </summary>
	void InputResult()
	{
		bool bResultOfG = false;
		bool bResultOfC = false;
		bool bTotalResult = false;
		
		if(m_CBoard.IsGoodItemBlock(m_CursorCurrentCol, m_CursorCurrentRow) == true && m_BlockDown == false)
		{
		    if(Document.nVibrateOnOff == 1)
		    {
                iPhoneUtils.Vibrate();
            }
            
			m_CursorSelected = false;
			MyDebugMsg.Log("InputResult >> BlockCursorOff : ("+m_CursorCurrentCol+", "+m_CursorCurrentRow+")#14");
			m_CBoard.BlockCursorOff(m_CursorCurrentCol, m_CursorCurrentRow);
			m_CBoard.GoodItemBlockResult(m_CursorCurrentCol, m_CursorCurrentRow);
			ArrangeBoard();
			if(m_CBoard.IsEmptyBoard() && CGame.gameMode == CGame.GameMode.Single)
			    if(SaveData.myInfo.singleMission.CheckMissionSuccess(eSingleMissionType.ClearAllBlock, 0, 0))
			        PopupSceneManager.OnPopupScene(PopupSceneType.MissionCompletePopup);
			bResultOfG = true;
		}
		
		bResultOfC = CheckArrange3();
		
		bTotalResult = bResultOfG || bResultOfC;
		if(bTotalResult == false)
		{
			CGame.SetComboZero();
			if(m_CursorOldRow > m_CursorCurrentRow)
			{
				SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Right, false);
			}
			else if(m_CursorOldRow < m_CursorCurrentRow)
			{
				SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Left, false);
			}
		}
		else
		{
			if(bResultOfG)
			{
				if(SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.RunGoodBlock, false))
				{
					SceneManager.script.character.MyCharEffect(CharacterAction.RunGoodBlock);
				}
			}
			else
			{
				if(CGame.comboCnt < 1)
				{
					SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.BlockPop, false);
				}
				else
				{
				
					// Combo counts alternate the action: below 1 plays BlockPop, even counts such
					// as 2 play Combo2 with its effect, odd counts such as 1 or 3 play Combo.
					if(CGame.comboCnt % 2 == 0)
					{
						SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Combo2, false);
						SceneManager.script.character.MyCharEffect(CharacterAction.Combo2);
					}
					else
					{
						SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Combo, false);
					}
				}
			}
			
			if(CGame.gameMode == CGame.GameMode.Network && CGame._myItemEvent[7].isRunning == false)
			{
				CGame.SendNetworkGameData();
			}
		}
	}
	
	/// <summary>
	/// Scans each lane from column 0; at each occupied slot it counts the run of equal normal
	/// blocks continuing into deeper columns. A run of m_NumOfArrangeBlock or more is marked to
	/// vanish, along with any bad-item or X block just before its start in the same lane and beside
	/// each of its blocks in the neighbouring lanes. Returns true when any run was found, which
	/// InputResult uses as its match result.
	/// </summary>
	bool CheckArrange3()
	{
		bool bResult = false;
		int i;
		int j;
		int k;
		int nCol1;
		int nRow1;
		
		int nContinueBlockCntTmp = 0;
		int nContinueItemCntTmp = 0;
		
		// 배치 확인 >>>
		for(i=0; i<m_CBoard.Row; i++)
		{
			for(j=0; j<m_CBoard.Col; j++)
			{
				if(m_CBoard.IsEmptyBlock(j, i))
					continue;
				else
				{
					nCol1 = j;
					nRow1 = i;
					
					nContinueBlockCntTmp = 1;
					
					for(k=nCol1+1; k<m_CBoard.Col; k++)
					{
						if(IsEnableVanish(k, nRow1, nCol1, nRow1))
					    {
							nContinueBlockCntTmp++;
					    }
					    else
						{ 
							break;
						}
					}
					
					// The first score argument adds the run length to the bad and X blocks counted
					// so far in this call, the second is the length beyond the minimum, so a run
					// of 5 gives 2; the score popup is placed at the run's second block.
					if(nContinueBlockCntTmp >= m_NumOfArrangeBlock)
					{
						bResult = true;
						
						if(nCol1 > 0)
						{
							if(m_CBoard.IsBadItemBlock(nCol1-1, nRow1) == true || m_CBoard.IsXBlock(nCol1-1, nRow1) == true)
							{
								nContinueItemCntTmp++;
								m_CBoard.ChangeBlockStatusVanish(nCol1-1, nRow1);
							}
						}
						
						for(k=0; k<nContinueBlockCntTmp; k++)
						{
							m_CBoard.ChangeBlockStatusVanish(nCol1+k, nRow1);
							
							if(nRow1 > 0)
							{
								if(m_CBoard.IsBadItemBlock(nCol1+k, nRow1 - 1) == true || m_CBoard.IsXBlock(nCol1+k, nRow1 - 1) == true)
								{
									nContinueItemCntTmp++;
									m_CBoard.ChangeBlockStatusVanish(nCol1+k, nRow1 - 1);
								}
							}
							
							if(nRow1 < m_CBoard.Row - 1)
							{
								if(m_CBoard.IsBadItemBlock(nCol1+k, nRow1 + 1) == true || m_CBoard.IsXBlock(nCol1+k, nRow1 + 1) == true)
								{
									nContinueItemCntTmp++;
									m_CBoard.ChangeBlockStatusVanish(nCol1+k, nRow1 + 1);
								}
							}
							
						}
						
						if(CGame.gameMode == CGame.GameMode.Network)
						    CGame.SetNetworkGameMyData(m_CBoard._BoardInfo);

						CGame.ComputeScore(nContinueBlockCntTmp+nContinueItemCntTmp, nContinueBlockCntTmp-m_NumOfArrangeBlock, Camera.mainCamera.WorldToScreenPoint(m_CBoard.GetBlockPosition(nCol1+1, nRow1)));
						if(CGame.gameMode == CGame.GameMode.Single && m_CBoard.IsEmptyBoard())
						    if(SaveData.myInfo.singleMission.CheckMissionSuccess(eSingleMissionType.ClearAllBlock, 0, 0))
						        PopupSceneManager.OnPopupScene(PopupSceneType.MissionCompletePopup);
						// Skipping j past the run, with the loop's own j++ adding the last step,
						// keeps a run of 4 from being counted again from its second block as a run
						// of 3.
						j += nContinueBlockCntTmp - 1;
					}
				}
			}
			
		}
		// <<< 배치 확인

        if(CGame.gameMode == CGame.GameMode.Network)
	        CGame.SetNetworkGameMyData(m_CBoard._BoardInfo);
        
        return bResult;
	}
	
	/// <summary>
	/// True only when both slots hold normal blocks that IsSameBlock reports equal, so items and X
	/// blocks never start or extend a run.
	/// </summary>
	bool IsEnableVanish(int col1, int row1, int col2, int row2)
	{
		if(m_CBoard.IsNormalBlock(col1, row1) == true && m_CBoard.IsNormalBlock(col2, row2) == true && m_CBoard.IsSameBlock(col1, row1, col2, row2) == true)
		{
			return true;
		}
		
		return false;
	}
    
    /// <summary>
    /// Tutorial mode always runs a RemoveCol effect at the cursor; otherwise the item in the first
    /// single-game slot is used when its id lies in 0 to nEndNetItemID-1, with its effect type read
    /// from column 8 of CSlotItemInfo.info. The count GoodItemBlockResult returns feeds the
    /// slot-item mission, and an emptied board checks the clear-all mission.
    /// </summary>
    void CoolItemResult()
	{
		int nID = -1;
		if(CGame.gameMode == CGame.GameMode.Tutorial)
		{
			if(SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.RunGoodBlock, false))
			{
				SceneManager.script.character.MyCharEffect(CharacterAction.RunGoodBlock);
			}
			
			m_CursorSelected = false;
			MyDebugMsg.Log("CoolItemResult >> BlockCursorOff : ("+m_CursorCurrentCol+", "+m_CursorCurrentRow+")#13");
			m_CBoard.BlockCursorOff(m_CursorCurrentCol, m_CursorCurrentRow);
			m_CBoard.GoodItemBlockResult(eGameItemEventType.RemoveCol, 0, m_CursorCurrentCol, m_CursorCurrentRow);
		}
		else
		{
		    int nResult = 0;
		    nID = Document.myGameSlotItem.list[CGameSlotItemList._SingleStartIndex].id;
		    
		    if(nID < 0 || nID >= CSlotItemInfo.nEndNetItemID)
		        return;
		    
			if(Document.nVibrateOnOff == 1)
			{
                Handheld.Vibrate();
            }

			if(SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.RunGoodBlock, false))
			{
				SceneManager.script.character.MyCharEffect(CharacterAction.RunGoodBlock);
			}
            
			m_CursorSelected = false;
			MyDebugMsg.Log("CoolItemResult >> BlockCursorOff : ("+m_CursorCurrentCol+", "+m_CursorCurrentRow+")#12");
			m_CBoard.BlockCursorOff(m_CursorCurrentCol, m_CursorCurrentRow);
			
			nResult = m_CBoard.GoodItemBlockResult((eGameItemEventType)CSlotItemInfo.info[nID, 8], nID, m_CursorCurrentCol, m_CursorCurrentRow);
			
	        if(CGame.gameMode == CGame.GameMode.Single && SaveData.myInfo.singleMission.CheckMissionSuccess(eSingleMissionType.UsingSlotItemRemoveBlock, nResult, 0))
	            PopupSceneManager.OnPopupScene(PopupSceneType.MissionCompletePopup);
	        if(CGame.gameMode == CGame.GameMode.Single && m_CBoard.IsEmptyBoard())
			    if(SaveData.myInfo.singleMission.CheckMissionSuccess(eSingleMissionType.ClearAllBlock, 0, 0))
			        PopupSceneManager.OnPopupScene(PopupSceneType.MissionCompletePopup);
    			
    		m_CursorSelected = false;
		}
	}

	/// <summary>
	/// Closes gaps so blocks sit toward column 0: at an empty slot it finds the next block, then
	/// moves each later block down, advancing the target one slot for every slot passed. Example
	/// with 5 columns: A, empty, B, C, empty becomes A, B, C, empty, empty. It runs every Play
	/// frame and after a good item in InputResult.
	/// </summary>
	void ArrangeBoard()
	{
		
		// board block arrange >>>
		for(int i=0; i<m_CBoard.Row; i++)
		{
			for(int j=0; j<m_CBoard.Col; j++)
			{
				if(m_CBoard.IsEmptyBlock(j, i) == true)
				{
					int nMoveStartCol = j+1;
					int nMoveEndCol;
					for(nMoveEndCol=nMoveStartCol; nMoveEndCol<m_CBoard.Col; nMoveEndCol++)
					{
						if(!m_CBoard.IsEmptyBlock(nMoveEndCol, i))
						{
							break;
						}
					}
					for(int k=nMoveEndCol; k<m_CBoard.Col; k++)
					{
						if(!m_CBoard.IsEmptyBlock(k, i))
						{
							m_CBoard.MoveBlock(k, i, j, i);
						}
						j++;
					}
				}
			}
		}
		// <<< board block arrange
		
		if(CGame.gameMode == CGame.GameMode.Network)
	        CGame.SetNetworkGameMyData(m_CBoard._BoardInfo);
	}
	
	/// <summary>
	/// True when any lane has a block in the last column, Col-1; MakeBlocks and
	/// MakeBlocksAsBeAttacked call it before shifting, because their shift moves blocks from Col-2
	/// into Col-1 and never moves one out of Col-1.
	/// </summary>
	bool CheckGameOver()
	{
		int i;
		int nRow = -1;

		for(i=0; i<m_CBoard.Row; i++)
		{
			if(!m_CBoard.IsEmptyBlock(m_CBoard.Col-1, i))
			{
				nRow = i;
			}
		}
		if(nRow != -1)
		{
			return true;
		}
		
		return false;
	}

    /// <summary>
    /// Shows the highlight of lane line and hides the others; any value outside 0 to Row-1, such as
    /// -1, hides them all.
    /// </summary>
    void SetBoardLineTexture(int line)
	{
		for(int i=0; i<m_CBoard.Row; i++)
		{
			if(i == line)
			{
				m_objBoardLine[i].active = true;
			}
			else
			{
				m_objBoardLine[i].active = false;
			}
		}
	}
	
	/// <summary>
	/// Saves the current lane as m_CursorOldRow before moving, which InputResult compares with the
	/// new lane to choose the Left or Right action.
	/// </summary>
	void ChangeCurrentCursor(int col, int row)
	{
		m_CursorOldRow = m_CursorCurrentRow;
		m_CursorCurrentCol = col;
		m_CursorCurrentRow = row;

		m_CBoard.SetBoardBlockCursor(col, row);
	}

	// Tutorial functions>>>
	void SetDelayTutorial(int currentTutorial)
	{
	    if(currentTutorial >= Document.myTutorial.gameTutorialStatus.Length)
	        return;
	        
	    if(CPopupTutorialData.gameTutorialData[currentTutorial, 0] == 0)
	    {
	        m_fWaitTutorialStartTime = Time.time;
	        m_bTutorial = true;
	    }
	    else
	    {
	        m_fWaitTutorialStartTime = 0.0f;
	        m_bTutorial = true;
	    }
	}
    
	/// <summary>
	/// Starts the current tutorial step once its status is 0, the wait has passed and the latch is
	/// set: popup steps switch to the Tutorial state and open popup gameTutorialData[n,1], input
	/// steps play a hint animation offset toward the expected target, scaled by MyUIScreen.scale
	/// with separate offsets for screens at least 960 wide. After the last step, popup id 11 set by
	/// ReturnPopupScene opens the closing popup.
	/// </summary>
	void ProcessTutorial()
	{
	    int nIndex = Document.myTutorial.gameTutorialCount;
	    if(nIndex < CPopupTutorialData.gameTutorialInputData.Length && 
	       	Document.myTutorial.gameTutorialStatus[nIndex] == 0 &&
	        Time.time - m_fWaitTutorialStartTime >= m_fWaitTutorialTime &&
	        m_bTutorial == true)
	    {
	        m_bTutorial = false;
	        nIndex = Document.myTutorial.GetGameTutorial();
	        
	        if(CPopupTutorialData.gameTutorialData[nIndex, 0] == 0)
	        {
	            Document.currentPopupTutorialID = CPopupTutorialData.gameTutorialData[nIndex, 1];
	            CGame.gameState = CGame.GameState.Tutorial;
		        PopupSceneManager.OnPopupScene(PopupSceneType.Tutorial);
	        }
	        else
	        {
				Vector3 offset;
				switch((eTutorialInput)CPopupTutorialData.gameTutorialInputData[nIndex])
		        {
					case eTutorialInput.CurrentLine:
						offset = new Vector3((-66.0f) * MyUIScreen.scale, -120.0f * MyUIScreen.scale, 0.0f);
						break;
					case eTutorialInput.Col1:
						offset = new Vector3((100.0f) * MyUIScreen.scale, -120.0f * MyUIScreen.scale, 0.0f);
						break;
					case eTutorialInput.Col2:
						offset = new Vector3((262.0f) * MyUIScreen.scale, -120.0f * MyUIScreen.scale, 0.0f);
						break;
					case eTutorialInput.CoolItemSkill:
				    if(Screen.width >= 960)
				    {
						offset = new Vector3(-MyUIScreen.halfWidth + 60.0f * MyUIScreen.scale, -MyUIScreen.halfHeight + 166 * MyUIScreen.scale, 0.0f);
				    }
				    else
				    {
						offset = new Vector3(-MyUIScreen.halfWidth + 10.0f * MyUIScreen.scale, -MyUIScreen.halfHeight + 156.0f * MyUIScreen.scale, 0.0f);                
				    }
					break;
				case eTutorialInput.Character:
			        if(Screen.width >= 960)
			        {
		                offset = new Vector3((-230.0f) * MyUIScreen.scale, (-10.0f) * MyUIScreen.scale, 0.0f);
		            }
		            else
		            {
		                offset = new Vector3((-220.0f) * MyUIScreen.scale, (0.0f) * MyUIScreen.scale, 0.0f);
		            }
					break;
				default:
					offset = new Vector3(0.0f, 0.0f, 0.0f);
					break;    
		        }
				m_tutorial.PlayAnimation((eTutorialInput)CPopupTutorialData.gameTutorialInputData[nIndex], offset);
	        }
	    }

	    if(nIndex >= CPopupTutorialData.gameTutorialInputData.Length && 
	       	Document.currentPopupTutorialID == 11 &&
	        Time.time - m_fWaitTutorialStartTime >= m_fWaitTutorialTime &&
	        m_bTutorial == true)
	    {
	        m_bTutorial = false;
	        PopupSceneManager.OnPopupScene(PopupSceneType.Tutorial);
	    }
	}
	
	/// <summary>
	/// Accepts only the input the current step expects and drops any other tap, including taps
	/// before the 0.5 second wait ends: lane steps need a ray from Camera.main to hit m_Line 0, 1
	/// or 2, the cool-item step a press on that button, the character step a hit on the character.
	/// A correct input performs the action, stops the hint, marks the step complete and re-arms the
	/// next one.
	/// </summary>
	void InputTutorial(Vector3 input)
	{
	    if(Document.myTutorial.gameTutorialCount >= CPopupTutorialData.gameTutorialInputData.Length)
	        return;
	        
	    if(Time.time - m_fWaitTutorialStartTime < m_fWaitTutorialTime)
	        return;
	        
	    switch(CPopupTutorialData.gameTutorialInputData[Document.myTutorial.gameTutorialCount])
	    {
	    case (int)eTutorialInput.CurrentLine:
	        m_Ray = UnityEngine.Camera.main.ScreenPointToRay(input);
	        if(m_Line[0].Raycast(m_Ray, out m_RayHit, 300))
	        {
	            m_currentInput = input;
                InputBeganProcess();
	            m_tutorial.StopAnimation();
	            Document.myTutorial.SetCompleteGameTutorial();
	            SetDelayTutorial(Document.myTutorial.gameTutorialCount);
	        }
	        break;
	        
	    case (int)eTutorialInput.Col1:
	        m_Ray = UnityEngine.Camera.main.ScreenPointToRay(input);
	        if(m_Line[1].Raycast(m_Ray, out m_RayHit, 300))
	        {
	            m_currentInput = input;
                InputBeganProcess();
	            m_tutorial.StopAnimation();
	            Document.myTutorial.SetCompleteGameTutorial();
	            SetDelayTutorial(Document.myTutorial.gameTutorialCount);
	        }
	        break;
	        
	    case (int)eTutorialInput.Col2:
	        m_Ray = UnityEngine.Camera.main.ScreenPointToRay(input);
	        if(m_Line[2].Raycast(m_Ray, out m_RayHit, 300))
	        {
	            m_currentInput = input;
                InputBeganProcess();
	            m_tutorial.StopAnimation();
	            Document.myTutorial.SetCompleteGameTutorial();
	            SetDelayTutorial(Document.myTutorial.gameTutorialCount);
	        }
	        break;
	        
	    case (int)eTutorialInput.CoolItemSkill:
	        if(CGame.CheckPressedCoolItem(input) == true)
	        {
	            CoolItemResult();
	            m_tutorial.StopAnimation();
	            Document.myTutorial.SetCompleteGameTutorial();
	            SetDelayTutorial(Document.myTutorial.gameTutorialCount);
	        }
	        break;
        
	    case (int)eTutorialInput.Character:
	        m_Ray = m_CharCamera.ScreenPointToRay(input);
	        if(m_Char.Raycast(m_Ray, out m_RayHit, 300))
	        {
				MakeBlocks(false);
				SceneManager.script.audio.PlayGameInputEffect(SoundGameInputIndex.BlockDown);
				SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Center, false);
				
	            m_tutorial.StopAnimation();
	            Document.myTutorial.SetCompleteGameTutorial();
	            SetDelayTutorial(Document.myTutorial.gameTutorialCount);
	        }
	        break;
	    }
	}
	// <<< Tutorial functions
    
	void InputBeganProcess()
	{
		// Handles a press, doing nothing while a popup other than mission-complete or the loading
		// animation is up. In Play a character tap drops a column first; a lane tap lifts that
		// lane's top block when none is held, or puts the held block onto the lane's first empty
		// column, cancelling when it is the same lane or full. A press outside every lane goes to
		// the menu, cool item or network slot items; in GameOver a single-mode tap opens the
		// result scene.
		int nRowIndex = 0;		// 어느 줄인지를 알아내기 위한 변수 Row가 몇 개가되든지...
		int nEmptyLastCol = 0;
		
		if(CPopupController.popupOn == true || _loadingController.bAni == true || 
		    (PopupSceneManager.bPopupSceneOn == true && PopupSceneManager.currentPSC != PopupSceneType.MissionCompletePopup) )
			return;

        m_Ray = m_CharCamera.ScreenPointToRay(m_currentInput);
		// Tutorial mode skips this, since its Character step in InputTutorial handles the
		// character tap instead.
		if(CGame.gameState == CGame.GameState.Play && CGame.gameMode != CGame.GameMode.Tutorial && m_Char.Raycast(m_Ray, out m_RayHit, 300))
		{
			if(CGame.gameState == CGame.GameState.Play)
			{
				MakeBlocks(false);
				SceneManager.script.audio.PlayGameInputEffect(SoundGameInputIndex.BlockDown);
				SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Center, false);
				CGame.SetNetworkGameMyData(m_CBoard._BoardInfo);
			}
			return;
		}
		
	    m_Ray = m_Camera.ScreenPointToRay(m_currentInput);
	    if(CGame.gameState == CGame.GameState.Play)
	    {
			// 터치한 position의 line이 어디인지 획득 >>>
			for(nRowIndex=0; nRowIndex<m_CBoard.Row; nRowIndex++)
			{
                if(m_Line[nRowIndex].Raycast(m_Ray, out m_RayHit, 300))
                {
					break;
                } 
			}
			// <<<
			
			if(nRowIndex != m_CBoard.Row)
			{
				MyDebugMsg.Log("InputBeganProcess >> m_CBoard.Row : "+m_CBoard.Row);
				
				// While item event 7 runs, a lane tap goes to PackmanResult instead of selecting
				// blocks.
				if(CGame._myItemEvent[7].isRunning == true)
				{
					PackmanResult(m_CBoard, nRowIndex);
					m_CursorMovedRow = nRowIndex;
					m_StartY = m_currentInput.y;
					m_DeltaY = m_currentInput.y;
				}
				else if(m_CursorSelected == false)
				{
					MyDebugMsg.Log("m_CursorSelected : false");
					m_BlockDown = false;
					m_CursorMovedRow = nRowIndex;
					m_StartY = m_currentInput.y;
					m_DeltaY = m_currentInput.y;

					// Only a normal or good-item top block in Normal status can be lifted; bad
					// items, X blocks, blocks in other states and empty lanes (GetLastCol -1) are
					// left alone.
					nEmptyLastCol = GetLastCol(nRowIndex);
					if(nEmptyLastCol != -1 && nEmptyLastCol != m_CBoard.Col)
					{
						if(m_CBoard.IsNormalBlock(nEmptyLastCol, nRowIndex) == true ||
						    m_CBoard.IsGoodItemBlock(nEmptyLastCol, nRowIndex) == true)
						{
							if(m_CBoard.GetBlockStatus(nEmptyLastCol, nRowIndex) == CBlock.BlockStatus.Normal)
							{
								m_CBoard.BlockCursorOn(nEmptyLastCol, nRowIndex);
								SetBoardLineTexture(nRowIndex);
								ChangeCurrentCursor(nEmptyLastCol, nRowIndex);
								
								m_CursorSelected = true;

								// 캐릭터를 움직이기 전에 조건 체크
								SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.Center, false);
							}
						}
					}
				}
				else if(m_CursorSelected == true)
				{
					MyDebugMsg.Log("m_CursorSelected : true");
					m_BlockDown = false;
					// Here the index is the first empty slot of the tapped lane;
					// ChangeCurrentCursor runs before InputResult so the result is judged at the
					// block's new place.
					nEmptyLastCol = GetEmptyCol(nRowIndex);
					if(nEmptyLastCol != -1)
					{
						if(nRowIndex == m_CursorCurrentRow)
						{
							m_CBoard.BlockCursorOff(m_CursorCurrentCol, m_CursorCurrentRow);
							m_CBoard.BlockMoveAnimation(m_CursorCurrentCol, m_CursorCurrentRow);												
							SceneManager.script.audio.PlayGameInputEffect(SoundGameInputIndex.BlockCancel);
							SetBoardLineTexture(nRowIndex);
							m_CursorSelected = false;
						}
						else
						{
							m_CursorSelected = false;
							
							/*  Cursor Off*/ 
							m_CBoard.BlockCursorOff(m_CursorCurrentCol, m_CursorCurrentRow);
							
							/*  Cursor Move*/
							SceneManager.script.audio.PlayGameInputEffect(SoundGameInputIndex.BlockMove);
							m_CBoard.MoveBlock(m_CursorCurrentCol, m_CursorCurrentRow, nEmptyLastCol, nRowIndex);
							m_CBoard.BlockMoveAnimation(nEmptyLastCol, nRowIndex);
							SetBoardLineTexture(nRowIndex);
							
							/*  Current Cursor Setting */
							ChangeCurrentCursor(nEmptyLastCol, nRowIndex);
						
							/* Game event process */
							InputResult();
						}
					}
					else
					{
						m_CursorSelected = false;
						m_CBoard.BlockCursorOff(m_CursorCurrentCol, m_CursorCurrentRow);
						m_CBoard.BlockMoveAnimation(m_CursorCurrentCol, m_CursorCurrentRow);													
					}
				}
			}
			
			if(nRowIndex == m_CBoard.Row)
			{
			    // A menu press only pauses single games.
			    if(CGame.CheckCallGameMenu(m_currentInput))
			    {
			        if(CGame.gameMode == CGame.GameMode.Single)
			            CGame.gameState = CGame.GameState.Pause;
			    }
			    else if(CGame.CheckPressedCoolItem(m_currentInput) == true)
			    {
			        CoolItemResult();
			    }
			    else
			    {
			        int nID = -1;
			        
			        // Only network games use slot items here: column 1 of CSlotItemInfo.info set
			        // to 0 runs the item on this board at the cursor, set to 1 queues the id in
			        // m_MyAttackQueue for RunAttack and sends it to the opponent.
			        if(CGame.gameMode == CGame.GameMode.Network)
			        {
			            int nCheckResult = CGame.CheckPressedSlotItem(m_currentInput);
			            if(nCheckResult != -1)
			            {
			                nID = Document.myGameSlotItem.list[CGameSlotItemList._NetStartIndex + nCheckResult].id;
			            }
			            if(nID >= 0 && nID < CSlotItemInfo.nEndNetItemID)
			            {
                            if(Document.nVibrateOnOff == 1)
                            {
                                Handheld.Vibrate();
                            }
			                    
			                if(CSlotItemInfo.info[nID, 1] == 0)
			                {
								if(SceneManager.script.character.SetAction(SaveData.myInfo.character, CharacterAction.RunGoodBlock, false))
								{
        						    SceneManager.script.character.MyCharEffect(CharacterAction.RunGoodBlock);
        						}
								
		    					m_CursorSelected = false;
		    					m_CBoard.BlockCursorOff(m_CursorCurrentCol, m_CursorCurrentRow);
				                
				                m_CBoard.GoodItemBlockResult((eGameItemEventType)CSlotItemInfo.info[nID, 8], nID, m_CursorCurrentCol, m_CursorCurrentRow);
			                }
			                else if(CSlotItemInfo.info[nID, 1] == 1)
			                {
			                    SceneManager.script.character.SetNetGameMyAttack();
			                    m_MyAttackQueue.Enqueue(nID);
			                    
			                	CGame.SendNetworkGameAttack(0, (byte)nID);
			                }
			            }
                    }
				}
			}
		}
		else if(CGame.gameState == CGame.GameState.GameOver)
		{
            if(CGame.gameMode == CGame.GameMode.Single)
            {
            	SceneManager.script.bgAniController.SetActive(true);
			    GalrarexStatistic.EndGameTime(CGame.gameMode, SaveData.myInfo.netGame.byChannel);
				SceneManager.SetScene(SceneType.GameSingleResult);
            }
		}
	}

	/// <summary>
	/// Handles a drag: it highlights the lane under the pointer, lets item event 7 eat the top of
	/// each newly entered lane, marks a held block as carried across lanes and counts a downward
	/// swipe on the starting lane as a request for a new column. Its raycasts use Camera.main,
	/// while InputBeganProcess uses m_Camera.
	/// </summary>
	void InputMovedProcess()
	{
		int nRowIndex = 0;		// 어느 줄인지를 알아내기 위한 변수 Row가 몇 개가되든지...
		int nColIndex = 0;
		
		m_Ray = UnityEngine.Camera.main.ScreenPointToRay(m_currentInput);
		if(CGame.gameState == CGame.GameState.Play)
		{
			// 터치한 position의 line이 어디인지 획득 >>>
			for(nRowIndex=0; nRowIndex<m_CBoard.Row; nRowIndex++)
			{
                if(m_Line[nRowIndex].Raycast(m_Ray, out m_RayHit, 300))
                {
					SetBoardLineTexture(nRowIndex);
					break;
                } 
			}
			// <<<
			
			if(nRowIndex < m_CBoard.Row)
			{
				MyDebugMsg.Log("InputMovedProcess >> m_CBoard.Row : "+m_CBoard.Row);
				
				nColIndex = GetEmptyCol(nRowIndex);
				int nLastCol = GetLastCol(m_CursorMovedRow);
				if(CGame._myItemEvent[7].isRunning == true)
				{
					if(nRowIndex != m_CursorMovedRow)
					{
						PackmanResult(m_CBoard, nRowIndex);
						SetBoardLineTexture(nRowIndex);
						m_CursorMovedRow = nRowIndex;
					}
				}
				else if(m_CursorSelected == true)
				{
					if(nRowIndex != m_CursorMovedRow)
					{
						// m_CursorMoved is set when the pointer enters another lane with a free
						// slot while the lane where the drag began has its top block beyond column
						// 0; InputEndedProcess uses it to cancel when the drag comes back.
						if(nColIndex >= 0 && nLastCol > 0 && nLastCol != m_CBoard.Col)
						{
							if(m_CBoard.IsBadItemBlock(nLastCol, m_CursorMovedRow) == false && m_CBoard.IsXBlock(nLastCol, m_CursorMovedRow) == false)
							{
								m_CursorSelected = true;
							}
							m_CursorMoved = true;
							m_BlockDown = false;
						}
					}
					SetBoardLineTexture(nRowIndex);
				}
				
				if(nRowIndex == m_CursorMovedRow)
				{
					// A column drops each time the pointer is at least m_FixedDeltaY below both
					// the swipe start and the last drop point, screen y growing upward. Example:
					// start 500, a drop at 470 sets m_DeltaY to 470, and the next drop needs 440.
					// Any held block is released first.
					if(m_StartY - m_currentInput.y >= m_FixedDeltaY && m_DeltaY - m_currentInput.y >= m_FixedDeltaY )
					{
						m_DeltaY = m_currentInput.y;
						m_CursorMoved = false;
						
						if(m_CursorSelected == true)
						{
							m_CBoard.BlockCursorOff(nLastCol, nRowIndex);
							m_CBoard.BlockMoveAnimation(nLastCol, nRowIndex);
						}
						m_CursorSelected = false;
						
						m_BlockDown = true;
						SetBoardLineTexture(-1);
						MakeBlocks(false);
						SceneManager.script.audio.PlayGameInputEffect(SoundGameInputIndex.BlockDown);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Acts on release only after a drag: after a swipe drop it republishes the network board,
	/// otherwise it finishes carrying a held block. A release that hits none of the Row + 2
	/// colliders returns early, before m_BlockDown and m_CursorMoved are reset.
	/// </summary>
	void InputEndedProcess()
	{
		int nRowIndex = 0;		// 어느 줄인지를 알아내기 위한 변수 Row가 몇 개가되든지...
		int nEmptyLastCol = 0;
		
		m_Ray = UnityEngine.Camera.main.ScreenPointToRay(m_currentInput);
		if(CGame.gameState == CGame.GameState.Play)
		{
			SetBoardLineTexture(-1);
			
			// 터치한 position의 line이 어디인지 획득 >>>
			for(nRowIndex=0; nRowIndex<m_CBoard.Row + 2; nRowIndex++)
			{
                if(m_Line[nRowIndex].Raycast(m_Ray, out m_RayHit, 300))
					break;
			}
			// <<<
			
			if(nRowIndex == m_CBoard.Row + 2)
			    return;
			    
			MyDebugMsg.Log("InputEndedProcess >> m_CBoard.Row : "+m_CBoard.Row);
			
			if(m_BeforeInputEvent == TouchPhase.Moved)
			{
				MyDebugMsg.Log("m_BeforeInputEvent : TouchPhase.Moved");
				if(m_BlockDown == true)
				{
					if(CGame.gameMode == CGame.GameMode.Network)
					    CGame.SetNetworkGameMyData(m_CBoard._BoardInfo);
				}
				else if(CGame._myItemEvent[7].isRunning == false && m_BlockDown == false && m_CursorSelected == true)
				{
				    int nExceptionLine = 0;

				    if(nRowIndex < m_CBoard.Row)
					{
						nExceptionLine = nRowIndex;
					}
					else if(nRowIndex >= m_CBoard.Row)
					{
					    // Colliders 3 and 4 lie beyond the three lanes and stand for lanes 0 and
					    // 2.
					    if(nRowIndex == 3)
					        nExceptionLine = 0;
					    else if(nRowIndex == 4)
							nExceptionLine = 2;
					}
					
				    nEmptyLastCol = GetEmptyCol(nExceptionLine);
					// A different lane with room receives the block and InputResult runs;
					// returning to the starting lane after crossing another cancels, with the
					// cursor on that lane's top; a full lane cancels; releasing on an outer
					// collider beside the block's own lane (3 with lane 0, 4 with lane 2) cancels
					// the lift and still runs InputResult.
					if(nEmptyLastCol >= 0 && nExceptionLine != m_CursorCurrentRow)
					{
						m_CursorSelected = false;
						m_CBoard.BlockCursorOff(m_CursorCurrentCol, m_CursorCurrentRow);
						m_CBoard.MoveBlock(m_CursorCurrentCol, m_CursorCurrentRow, nEmptyLastCol, nExceptionLine);
						SceneManager.script.audio.PlayGameInputEffect(SoundGameInputIndex.BlockMove);
						m_CBoard.BlockMoveAnimation(nEmptyLastCol, nExceptionLine);
						ChangeCurrentCursor(nEmptyLastCol, nExceptionLine);
						InputResult();
					}
					else if(nEmptyLastCol >= 0 && nExceptionLine == m_CursorCurrentRow && m_CursorMoved == true)
					{
						int nNewLastCol = GetLastCol(nExceptionLine);
                        
						m_CBoard.BlockCursorOff(nNewLastCol, nExceptionLine);
						SceneManager.script.audio.PlayGameInputEffect(SoundGameInputIndex.BlockCancel);
						ChangeCurrentCursor(nNewLastCol, nExceptionLine);
						m_CBoard.BlockMoveAnimation(nNewLastCol, nExceptionLine);
						m_CursorSelected = false;
					}
					else if(nEmptyLastCol < 0)
					{
						m_CursorSelected = false;
						m_CBoard.BlockCursorOff(m_CursorCurrentCol, m_CursorCurrentRow);
						m_CBoard.BlockMoveAnimation(m_CursorCurrentCol, m_CursorCurrentRow);
						SceneManager.script.audio.PlayGameInputEffect(SoundGameInputIndex.BlockCancel);
					}
					else if((nRowIndex == 3 && m_CursorCurrentRow == 0) || 
					           (nRowIndex == 4 && m_CursorCurrentRow == 2))
					{
						m_CursorSelected = false;
						m_CBoard.BlockCursorOff(m_CursorCurrentCol, m_CursorCurrentRow);
						m_CBoard.BlockMoveAnimation(m_CursorCurrentCol, m_CursorCurrentRow);
						SceneManager.script.audio.PlayGameInputEffect(SoundGameInputIndex.BlockMove);
						InputResult();
					}
				}
				
				m_BlockDown = false;
				m_CursorMoved = false;
			}
		}
	}

	/// <summary>
	/// Clears the three attack queues, removes the texts this class added and calls CGame.Destroy
	/// when leaving the scene.
	/// </summary>
	public void OutScene()
	{
		m_AttackQueue.Clear();
		m_LineAttackedQueue.Clear();
		m_MyAttackQueue.Clear();
		
        SceneManager.script.textManager.RemoveText(m_txtMyName);
        SceneManager.script.textManager.RemoveText(m_txtOtherName);
        SceneManager.script.textManager.RemoveText(m_SlotItemCnt);
		
		CGame.Destroy();
    }
	
    /// <summary>
    /// A battle network error resumes the timer and returns to the network wait room; a comm error
    /// confirmed with Ok also clears the hub login and offline flags, disconnects and returns to
    /// the title. The COMM_ERROR_PACKET handler paused that timer.
    /// </summary>
    void PopupResult(CPopup popup)
    {
        switch(popup.index)
        {
            case CPopupInfo.Index.NetworkErrorInBattle:
            {
                CGame._Timer.resumeTime();
            	SceneManager.script.bgAniController.SetActive(true);
            	SceneManager.SetScene(SceneType.GameNetWaitRoom);
			}
            break;
            
            case CPopupInfo.Index.CommErrorPacket:
            {
                if(popup.result == CPopupInfo.Result.Ok)
                {
					SceneManager.script.bgAniController.SetActive(true);
					CGame._Timer.resumeTime();
					Document.bHubLogin = false;
					Document.bOfflinePlay = false;
		            CNetworkController.Disconnect();
					SceneManager.SetScene(SceneType.Title);
				}
			}
			break;
        }
    }
    
    /// <summary>
    /// Only single games react, by entering GameOverWait.
    /// </summary>
    public void RecvRetryConnection()
    {
		if(CGame.gameMode == CGame.GameMode.Single)
		{
		    CGame.gameState = CGame.GameState.GameOverWait;
        }
    }
    
    public void RecvSingleGameEffect()
    {}
    
	/// <summary>
	/// Runs when a popup scene closes. After a tutorial popup play resumes; in tutorial mode the
	/// step is marked complete and the next armed, popup 10 in a replay or popup 11 after the last
	/// step saves and leaves, and finishing the last step first sets 11 so ProcessTutorial opens
	/// the closing popup. Online the exit goes through COMM_MY_INFO, whose reply in
	/// NetworkEventHandler requests the slot inventory and then changes scene. Effect and menu
	/// popups restart CGame.
	/// </summary>
	public void ReturnPopupScene()
	{
	    if(PopupSceneManager.currentPSC == PopupSceneType.Tutorial)
		{
			CGame.gameState = CGame.GameState.Play;
			if(CGame.gameMode == CGame.GameMode.Tutorial)
			{
			    if(!Document.myTutorial.IsCompleteGameTutorial())
			    {
			        if(Document.currentPopupTutorialID == 10 && Document.gameTutorialReplay == true)
			        {
			            FileManager.Save(FileManagerType.SAVE);
			            
	                	Document.currentPopupTutorialID = -1;
						if(!Document.bOfflinePlay && CNetworkController.IsConnected == true && CNetworkController.IsNetworkEnable == true)
						{
							CNetworkController.BeginSend(PacketMessageType.COMM_MY_INFO);
						}
	        			else
	        			{
	        				SceneManager.script.bgAniController.SetActive(true);
							Document.gameTutorialReplay = false;
	        				SceneManager.SetScene(SceneType.InfoMenu);
	        			}
			        }
		            else
                    {
					    Document.myTutorial.SetCompleteGameTutorial();
					    SetDelayTutorial(Document.myTutorial.gameTutorialCount);
			        }
			    }
			    
			    if(Document.myTutorial.IsCompleteGameTutorial())
			    {
			        if(Document.currentPopupTutorialID == 11)
			        {
			            FileManager.Save(FileManagerType.SAVE);
			            Document.currentPopupTutorialID = -1;
						if(!Document.bOfflinePlay && CNetworkController.IsConnected == true && CNetworkController.IsNetworkEnable == true)
						{
							CNetworkController.BeginSend(PacketMessageType.COMM_MY_INFO);
						}
		                else
		                {
    					    // Without the network path, a lost connection outside offline play
    					    // leads to the main menu and offline play to the single wait room.
    					    if(Document.bOfflinePlay == false && (CNetworkController.IsConnected == false || CNetworkController.IsNetworkEnable == false))
		    				{
			                    SceneManager.script.bgAniController.SetActive(true);
			                    SceneManager.SetScene(SceneType.MainMenu);
                            }
                            else
                            {
                       			SceneManager.script.bgAniController.SetActive(true);
                   			    SceneManager.SetScene(SceneType.GameSingleWaitRoom);
                   			}
                        }
			        }
                    else
                    {
			            Document.currentPopupTutorialID = 11;
			        }
			    }
			}
		}
		else if(PopupSceneManager.currentPSC == PopupSceneType.BattleGameEffect)
		{
			// A battle effect popup restarts CGame unless the network result has already arrived.
			if(CGame.gameState != CGame.GameState.GameOverRecvNetworkResult)
			{
				CGame.Start();
			}
		}
		else if(PopupSceneManager.currentPSC == PopupSceneType.SingleGameEffect)
		{
			CGame.Start();
		}
		else if(PopupSceneManager.currentPSC == PopupSceneType.GameMenu && CGame.gameState == CGame.GameState.Pause)
		{
			CGame.Start();
		}
	}
	
	/// <summary>
	/// Reacts to CNetwork.state: send or receive errors in network games raise the battle error
	/// popup, and received packets are dispatched by msgType, with unlisted types ignored.
	/// </summary>
	public void NetworkEventHandler()
	{
		NetState state = CNetwork.state;
		
		switch(state)
		{
			case NetState.SendError:
			{
				if(CGame.gameMode == CGame.GameMode.Network)
				{
					CPopupController.PushPopup(CPopupInfo.Index.NetworkErrorInBattle);
				}
				break;
			}
			case NetState.ReceiveError:
			{
				if(CGame.gameMode == CGame.GameMode.Network)
				{
					CPopupController.PushPopup(CPopupInfo.Index.NetworkErrorInBattle);
				}
				break;
			}
			case NetState.Receive:
			{
				byte nPacketType = CNetwork.recvPacket.msgType;
				switch(nPacketType)
				{
					case (byte)PacketMessageType.LOBBY_START_NET_GAME:
						PopupSceneManager.currentPopupSceneObj.SendMessage("NetworkEventHandler", SendMessageOptions.DontRequireReceiver);
						break;
					case (byte)PacketMessageType.LOBBY_LEAVE_OTHER_USER:
						CNetwork.roomInfo.DecodeRoomLeaveOther(CNetwork.recvPacket.msg);
						break;
					case (byte)PacketMessageType.LOBBY_READY_OTHER_USER:
						CNetwork.roomInfo.DecodeRoomReadyOther(CNetwork.recvPacket.msg);
						break;
					case (byte)PacketMessageType.LOBBY_START_SINGLE_GAME:
						if(CGame.gameMode == CGame.GameMode.Single)
						{
							// A single-mode game over waits for this reply: it saves the record,
							// hides the loading screen MakeBlocks showed and moves to GameOver.
							SaveData.DecodeSingleRecord(CNetwork.recvPacket.msg);
							FileManager.Save(FileManagerType.SAVE);
							SaveData.SaveFile(Document.currentHubUID.ToString());
							_loadingController.SetActive(false);
							CGame.gameState = CGame.GameState.GameOver;
						}
						break;
					case (byte)PacketMessageType.NET_GAME_RESULT:
						CGame.ReceiveNetworkGameResult(CNetwork.recvPacket.msg);
						break;
					case (byte)PacketMessageType.NET_GAME_DATA_MY:
						CGame.ReceiveNetworkGameDataMy(CNetwork.recvPacket.msg);
						break;
					case (byte)PacketMessageType.NET_GAME_DATA_OTHER:
						CGame.ReceiveNetworkGameDataOther(CNetwork.recvPacket.msg);
						break;
					case (byte)PacketMessageType.NET_GAME_ITEM_DATA_MY:
						CGame.ReceiveNetworkGameItemDataMy();
						break;
					case (byte)PacketMessageType.NET_GAME_ATTACK:
					{
						byte byAttackType = 0;
						byte byAttackInfo = 0;
						CGame.ReceiveNetworkGameAttack(CNetwork.recvPacket.msg, ref byAttackType, ref byAttackInfo);
						// Attack type 1 queues a line count for RecvMessageMakeBlocksAsBeAttacked;
						// any other type queues an item id for RunAttackedByOther.
						if(byAttackType == 1)
						{
							m_nAttackInfo = byAttackInfo;
							m_LineAttackedQueue.Enqueue(m_nAttackInfo);
							CGame._Screen._gameEffect.ComboAttackedEffect();
						}
						else
						{
							m_nAttackInfo = byAttackInfo;
							m_AttackQueue.Enqueue(m_nAttackInfo);
							SceneManager.script.character.SetNetGameAttackedByOtherUser();
						}
						CGame._Screen._gameBGAni.SetAnimationEffect(eGamePlayEffectAniStatus.Attacked);
					}
					break;
					case (byte)PacketMessageType.COMM_ERROR_PACKET:
					{
						// Byte 0 is the error code, and BytesToString is given offset 2 and msg[1]
						// for the message text; the game timer stays paused until PopupResult
						// handles the popup.
						int errorCode = CNetwork.recvPacket.msg[0];
						string stringFormat = CNetUtil.BytesToString(CNetwork.recvPacket.msg, 2, CNetwork.recvPacket.msg[1]);
						
						CGame._Timer.pauseTime();
						_loadingController.SetActive(false);
						StringBuilder sbError = new StringBuilder();
						sbError.Append("Error code[").Append(errorCode).Append("]\n");
						sbError.Append(stringFormat);
						
						CPopupController.PushPopup(CPopupInfo.Index.CommErrorPacket, sbError.ToString());
					}
					break;
					case (byte)PacketMessageType.LOBBY_SAME_HUBID_LOGIN:
						// A login elsewhere with the same hub id resets tutorial progress unless
						// this is a replay.
						if(CGame.gameMode == CGame.GameMode.Tutorial)
						{
						    if(Document.gameTutorialReplay == false)
				                Document.myTutorial.ResetGameTutorial();
						}
						CGame._Timer.pauseTime();
						CPopupController.PushPopup(CPopupInfo.Index.SameHubIdLogIn);
						break;
					case (byte)PacketMessageType.COMM_MY_INFO:
						MyDebugMsg.Log("SaveData.DecodeMyInfo #2");
						SaveData.DecodeMyInfo(CNetwork.recvPacket.msg);
						SceneManager.script.character.SetCostume(SaveData.myInfo.character, SaveData.myInfo.character.costumeInfo);
						// Chains the exit: the slot inventory reply below is what finally changes
						// the scene.
						CNetworkController.BeginSend(PacketMessageType.COMM_MY_INFO_INVEN_SLOT);
						break;
					case (byte)PacketMessageType.COMM_MY_INFO_MISSION:
						// The arrival of mission data starts the 1.5 second delay before the
						// result is shown.
						m_fGameOverEffectStartTime = Time.time;
						CGame.ReceiveNetworkGameMission(CNetwork.recvPacket.msg);
						break;
					case (byte)PacketMessageType.COMM_MY_INFO_INVEN_SLOT:
						Document.myInvenSlotItem.DecodeData(CNetwork.recvPacket.msg);
				        Document.myGameSlotItem.SetCount(Document.myInvenSlotItem);

						SceneManager.script.bgAniController.SetActive(true);
						if(Document.gameTutorialReplay)
						{
							Document.gameTutorialReplay = false;
							SceneManager.SetScene(SceneType.InfoMenu);
						}
						else
						{
					        SceneManager.SetScene(SceneType.MainMenu);
						}

						break;
					default:
                        break;
				}
				
                break;
            }
		}
	}

    /// <summary>
    /// Last attack info read from a NET_GAME_ATTACK packet; InitScene resets it to 0.
    /// </summary>
    int    m_nAttackInfo;
    /// <summary>
    /// RunAttackedByOther does nothing while this is true.
    /// </summary>
    private bool    m_isLineAttacked = false;

	/// <summary>
	/// Applies one queued attack from the opponent: for the Cloud, AllSameBlock, SpeedUp, AddLine
	/// and AddLine2 types, read from column 8 of CSlotItemInfo.info, the event goes to CGame, and
	/// ids 134 and 135 also add one or two columns here. The queue must hold an entry, since
	/// Dequeue throws on an empty queue.
	/// </summary>
	public void RunAttackedByOther()
	{
	    if(!m_isLineAttacked)
	    {
    		int nAttackInfo = (int)m_AttackQueue.Dequeue();
    		
    		eGameItemEventType eEventType = (eGameItemEventType)CSlotItemInfo.info[nAttackInfo, 8];
			switch(eEventType)
			{
				case eGameItemEventType.Cloud:
				case eGameItemEventType.AllSameBlock:
				case eGameItemEventType.SpeedUp:
				case eGameItemEventType.AddLine:
				case eGameItemEventType.AddLine2:
					CGame.SetGameItemEvent(eEventType, eGameItemType.Slot, nAttackInfo, Vector3.zero);
					break;
			}
    		
    		if(nAttackInfo == 134)
    		{
                MakeBlocksAsBeAttacked(1);
    		}
    		else if(nAttackInfo == 135)
    		{
				MakeBlocksAsBeAttacked(2);
    		}
		}
	}
	
	/// <summary>
	/// Hands the oldest of this player's queued attacks to CGame; an empty queue does nothing.
	/// </summary>
	public void RunAttack()
	{
		if(m_MyAttackQueue.Count > 0)
		{
			int nItemID = (int)m_MyAttackQueue.Dequeue();
		    
		    CGame.SetGameItemEventOtherUser(eGameItemType.Slot, nItemID);
		}
	}
    
    public void ChangeBlockImage()
    {
        m_CBoard.ChangeBlockImage();
    }

    public void EndGameOverEffect()
    {
        CGame.gameState = CGame.GameState.GameOver;
    }
    
    /// <summary>
    /// The packman helpers take the object as a parameter, and every call in this class passes
    /// m_ItemPackman; IsActivePackman reads the old GameObject.active flag.
    /// </summary>
    public void DeactivePackman(GameObject obj)
    {
        MyUtil.SetGameObjectActive(obj, false);
    }
    
    public void ActivePackman(GameObject obj)
    {
        MyUtil.SetGameObjectActive(obj, true);
    }

    public bool IsActivePackman(GameObject obj)
    {
        return obj.active;
    }

    public void RepositioningPackman(GameObject obj, CBoard board, int col, int row)
    {
		obj.transform.position = board.GetBlockPosition(col, row);
    }
    
    /// <summary>
    /// Lets the packman eat the top block of lane row: an empty lane only moves the cursor to
    /// column 0. Otherwise any held block is released and the cursor moves to the top block, which
    /// vanishes for one block of score with the combo reset; a partly filled lane skips blocks
    /// already vanishing, and a full lane fires a good item on top through InputResult instead.
    /// Selection and swipe state are cleared at the end.
    /// </summary>
    public void PackmanResult(CBoard board, int row)
    {
        int nIndexOfEmptyCol = GetEmptyCol(row);

        if(nIndexOfEmptyCol == 0)
        {
            ChangeCurrentCursor(0, row);
        }
        else if(nIndexOfEmptyCol != -1)
        {
            if(m_CursorSelected)
            {
            	MyDebugMsg.Log("PackmanResult >> BlockCursorOff : ("+m_CursorCurrentCol+", "+m_CursorCurrentRow+")#2");
                board.BlockCursorOff(m_CursorCurrentCol, m_CursorCurrentRow);
            }
            ChangeCurrentCursor(nIndexOfEmptyCol-1, row);
            
            if(!board.IsEmptyBlock(nIndexOfEmptyCol-1, row) && !board.IsVanishBlock(nIndexOfEmptyCol-1, row))
            {
	            board.ChangeBlockStatusVanish(nIndexOfEmptyCol-1, row);
                CGame.SetComboZero();
    			CGame.ComputeScore(1, 0, Camera.mainCamera.WorldToScreenPoint(board.GetBlockPosition(nIndexOfEmptyCol-1, row)));
            }
        }
        else if(nIndexOfEmptyCol == -1)
        {
            if(m_CursorSelected)
            {
            	MyDebugMsg.Log("PackmanResult >> BlockCursorOff : ("+m_CursorCurrentCol+", "+m_CursorCurrentRow+")#1");
                board.BlockCursorOff(m_CursorCurrentCol, m_CursorCurrentRow);
            }
            
            nIndexOfEmptyCol = GetLastCol(row);
            ChangeCurrentCursor(nIndexOfEmptyCol, row);
            
            if(board.IsGoodItemBlock(nIndexOfEmptyCol, row) == true)
            {
                InputResult();
            }
            else
            {
	            board.ChangeBlockStatusVanish(nIndexOfEmptyCol, row);
                CGame.SetComboZero();
    			CGame.ComputeScore(1, 0, Camera.mainCamera.WorldToScreenPoint(board.GetBlockPosition(nIndexOfEmptyCol, row)));
            }
        }
        
		m_CursorSelected = false;

        m_BlockDown = false;
    }
}
