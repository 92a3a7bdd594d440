using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Single play in the program as the Host starts it (Phone, MenuJobsTests.cs).
public class SingleGameJobsTests
{
	const string Game = "Scene/GameArrange3(Clone)";
	const string Room = "Scene/GameSingleWaitRoom(Clone)";
	const string Result = "Scene/GameSingleResultRoom(Clone)";

	// Wait room, Play, the start effect, the game: a lane's last block dropped on another lane
	// ends a run of three that scores and refills the gauge, which drains by time; lines come by
	// time, by a swipe down a lane and by a tap on the character until the board is full. The
	// server's answer to SINGLE_FINISH ends the game, a tap shows the result with the weekly
	// record stamps, and a tap there goes back to the wait room. Tapping the picked block's own
	// lane puts it back.
	[Fact]
	public void ASingleGameRunsFromTheWaitRoomToItsResultAndBack()
	{
		using (Phone phone = new Phone())
		{
			phone.PlayAsGuest();
			Arrange3 game = StartGame();
			CBoard board = game.m_CBoard;

			int pick = Move(board, 0)[0];
			int[] lanes = { Lane(board, 0), Lane(board, 1), Lane(board, 2) };
			Phone.Tap(Line(pick));
			Assert.Equal(CBlock.BlockStatus.Selected, board.GetBlockStatus(lanes[pick] - 1, pick));
			Phone.Tap(Line(pick));
			Assert.Equal(lanes, new int[] { Lane(board, 0), Lane(board, 1), Lane(board, 2) });
			Assert.Equal(CBlock.BlockStatus.Normal, board.GetBlockStatus(lanes[pick] - 1, pick));

			float gauge = 0f;
			int score = 0;
			for (int i = 0; i < 20 && CGame.gameScore == score; i++)
			{
				Phone.Frames(10);
				int[] move = Move(board, i);
				Phone.Tap(Line(move[0]));
				gauge = CGame.timeGauge;
				score = CGame.gameScore;
				Phone.Tap(Line(move[1]));
			}
			Assert.True(CGame.gameScore > score);
			Assert.True(CGame.timeGauge > gauge);
			Phone.Frames(30);
			gauge = CGame.timeGauge;
			int blocks = Blocks(board);
			Phone.Until(() => Blocks(board) == blocks + 3);
			Assert.True(CGame.timeGauge < gauge);

			Input.Press(Vector2.zero, GameObject.Find(Line(0)));
			Phone.Frames(1);
			Input.Move(new Vector2(0f, -40f), GameObject.Find(Line(0)));
			Phone.Frames(1);
			Input.Release();
			Phone.Frames(1);
			Assert.Equal(blocks + 6, Blocks(board));

			for (int i = 0; i < 13 && CGame.gameState == CGame.GameState.Play; i++)
				Phone.Tap(Character);
			Phone.Until(() => CGame.gameState == CGame.GameState.GameOver);
			score = CGame.gameScore;
			Assert.Equal(score, SaveData.myInfo.singleGame.nServerWeeklyGameScore);

			Phone.Tap(Line(0));
			Phone.Until(() => GameObject.Find(Result) != null);
			Phone.Frames(300);
			Assert.Equal(score, SaveData.myInfo.singleGame.nCurrentGameScore);
			Assert.NotNull(GameObject.Find(Result + "/New3"));
			Assert.Equal(SaveData.myInfo.singleGame.nCurrentGameComboCnt > 0, GameObject.Find(Result + "/New4") != null);
			Assert.NotNull(GameObject.Find(Result + "/New5"));

			Phone.Tap(Result);
			Phone.Until(() => GameObject.Find(Room) != null);
			Assert.Empty(Debug.Exceptions);
		}
	}

	// The game menu of a single game: Resume plays on; Restart and Exit ask first (no keeps the
	// menu), then report the game with SINGLE_FINISH: Restart starts the next game and Exit goes
	// back to the wait room.
	[Fact]
	public void ThePauseMenuResumesRestartsAndExits()
	{
		using (Phone phone = new Phone())
		{
			phone.PlayAsGuest();
			StartGame();
			Phone.Tap(Game + "/UI/Pause");
			Phone.Tap(Menu + "Resume");
			Phone.Until(() => CGame.gameState == CGame.GameState.Play && Phone.Idle);

			Phone.Tap(Game + "/UI/Pause");
			Phone.Tap(Menu + "Exit");
			Phone.Until(() => CPopupController.popupOn);
			Assert.Equal(CPopupInfo.Index.ExitGame, CPopupController.GetCurrentPopup().index);
			Phone.Tap("Popup/Button2");
			Phone.Until(() => !CPopupController.popupOn);
			Assert.Equal(SceneType.Game, SceneManager.currentSC);

			Phone.Tap(Menu + "Restart");
			Phone.Tap("Popup/Button1");
			GameObject first = GameObject.Find(Game);
			Phone.Until(() => GameObject.Find(Game) != first && CGame.gameState == CGame.GameState.Play && Phone.Idle);

			Phone.Tap(Game + "/UI/Pause");
			Phone.Tap(Menu + "Exit");
			Phone.Tap("Popup/Button1");
			Phone.Until(() => GameObject.Find(Room) != null);
			Assert.Empty(Debug.Exceptions);
		}
	}

	// Pops in a row fill the fever gauge (XML/SingleGameBalancing: 90, filled by 5, 10, 15 ... as
	// the combo grows), so the sixth starts fever; a pop then scores double until its 8 s are over.
	[Fact]
	public void ARunOfPopsStartsFeverThatDoublesTheScoreForItsTime()
	{
		using (Phone phone = new Phone())
		{
			phone.PlayAsGuest();
			StartGame();
			CGame.SetComboZero();
			CGame.ComputeScore(3, 0, Vector3.zero);
			int plain = CGame._Screen.comboScore / SaveData.myInfo.singleMission.nScoreMultiple;
			for (int i = 0; i < 4; i++)
				CGame.ComputeScore(3, 0, Vector3.zero);
			Assert.False(CGame.bFever);

			CGame.ComputeScore(3, 0, Vector3.zero);
			Assert.True(CGame.bFever);
			CGame.SetComboZero();
			CGame.ComputeScore(3, 0, Vector3.zero);
			Assert.Equal(2 * plain, CGame._Screen.comboScore / SaveData.myInfo.singleMission.nScoreMultiple);

			Phone.Frames(8 * 30 + 10);
			Assert.False(CGame.bFever);
		}
	}

	// A good item block is picked up like a block and fires when it is dropped on another lane
	// (Arrange3.InputResult): the double score item's event runs.
	[Fact]
	public void AGoodItemBlockFiresWhenItIsMovedToAnotherLane()
	{
		using (Phone phone = new Phone())
		{
			phone.PlayAsGuest();
			CBoard board = StartGame().m_CBoard;
			board.CreateBlock(Lane(board, 0), 0, new CItem(ItemIndex.DoubleScore, CGame.gameType, CGame.gameMode), false);
			Assert.False(CGame._myItemEvent[(int)eGameItemEventType.ScoreX2].isRunning);

			Phone.Tap(Line(0));
			Phone.Tap(Line(1));
			Assert.True(CGame._myItemEvent[(int)eGameItemEventType.ScoreX2].isRunning);
		}
	}

	const string Menu = "PopupScene/GameMenu(Clone)/";
	const string Character = "Character/MyCharacter/GameObject/Character/Collider";

	static string Line(int lane)
	{
		return Game + "/Lines/Line" + lane;
	}

	// From the main menu into a single game, until play begins.
	static Arrange3 StartGame()
	{
		Phone.Tap("Scene/MainMenu(Clone)/Single Play");
		Phone.Tap(Room + "/Play");
		Phone.Until(() => CGame.gameState == CGame.GameState.Play && Phone.Idle);
		return GameObject.Find(Game).GetComponent<Arrange3>();
	}

	// A lane's last normal block or good item onto another lane: the first of the fewest such moves
	// that end with one onto two blocks of its colour (breadth first, lines to come aside), else
	// any, tried from lane `turn` on.
	static int[] Move(CBoard board, int turn)
	{
		List<int>[] lanes = new List<int>[board.Row];
		for (int lane = 0; lane < board.Row; lane++)
		{
			lanes[lane] = new List<int>();
			for (int col = 0; col < Lane(board, lane); col++)
				lanes[lane].Add(board.IsNormalBlock(col, lane) ? board.GetBlockIndex(col, lane) : board.IsGoodItemBlock(col, lane) ? 100 + lane * 10 + col : -1 - col);
		}
		HashSet<string> seen = new HashSet<string>();
		Queue<KeyValuePair<List<int>[], int[]>> queue = new Queue<KeyValuePair<List<int>[], int[]>>();
		queue.Enqueue(new KeyValuePair<List<int>[], int[]>(lanes, null));
		while (queue.Count > 0 && seen.Count < 20000)
		{
			KeyValuePair<List<int>[], int[]> at = queue.Dequeue();
			for (int from = 0; from < board.Row; from++)
				for (int to = 0; to < board.Row; to++)
				{
					if (!CanMove(at.Key, from, to, board.Col))
						continue;
					int[] first = at.Value ?? new int[] { from, to };
					List<int>[] next = System.Array.ConvertAll(at.Key, l => new List<int>(l));
					next[to].Add(next[from][next[from].Count - 1]);
					next[from].RemoveAt(next[from].Count - 1);
					int n = next[to].Count;
					if (n >= 3 && next[to][n - 1] == next[to][n - 2] && next[to][n - 1] == next[to][n - 3])
						return first;
					if (seen.Add(string.Join("|", System.Array.ConvertAll(next, l => string.Join(",", l)))))
						queue.Enqueue(new KeyValuePair<List<int>[], int[]>(next, first));
				}
		}
		for (int i = 0; i < 6; i++)
		{
			int from = (turn + i / 2) % 3, to = (from + 1 + i % 2) % 3;
			if (CanMove(lanes, from, to, board.Col))
				return new int[] { from, to };
		}
		return null;
	}

	static bool CanMove(List<int>[] lanes, int from, int to, int cols)
	{
		int last = lanes[from].Count - 1;
		return from != to && last >= 0 && lanes[from][last] >= 0 && lanes[to].Count < cols;
	}

	// The blocks of a lane, counted from column 0.
	static int Lane(CBoard board, int lane)
	{
		int col = 0;
		while (col < board.Col && !board.IsEmptyBlock(col, lane))
			col++;
		return col;
	}

	static int Blocks(CBoard board)
	{
		return Lane(board, 0) + Lane(board, 1) + Lane(board, 2);
	}
}
