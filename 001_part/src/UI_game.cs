using UnityEngine;

/// <summary>
/// Lookup table for the playfield HUD atlas. Each row of info is paired with the Index member at
/// the same position, so rows and members must be added, removed or moved together.
/// </summary>
public class UI_game {

	/// <summary>
	/// Each row is x, y, width, height, offset x, offset y on the atlas, in pixels. Rows are read
	/// by position, so inserting a row shifts every picture after it onto a different Index name.
	/// </summary>
	public static int[,] info = {
		{ 852,154,74,25,0,0 }, //이거 고정 아님, Join시 생성한 버튼 사용
		{ 4,63,59,59,15,16 }, //멈춘 시계 자동으로 카운트다운 됨
		{ 288,449,59,59,0,0 }, //멈춘 시계
		{ 67,69,452,68,108,15 }, //핑크//존나 어려이에.. 따로 이펙트로 뺴야될듯//텍스트 월드포스 수정하기 실시간
		{ 214,106,355,22,32,26 }, //경험치바 게이지 채우기 alpha100
		{ 343,84,148,14,0,0 }, //속도업
		{ 592,126,377,23,0,0 }, //경험치바
		{ 651,140,149,13,0,0 }, //레벨업
		{ 521,70,78,70,0,0 }, //레벨(만들었음)
		{ 6,231,192,159,40,35 }, //피버 // 요청사항 - 이펙드 타임 9정도로 했으면 함
		{ 858,209,49,39,0,0 }, //레벨업 숫자
		{ 304,138,21,28,0,0 }, //small0

		{ 334,138,13,28,0,0 }, //small1
		{ 356,138,20,28,0,0 }, //2
		{ 383,138,19,28,0,0 }, //3
		{ 408,138,21,28,0,0 }, //4
		{ 436,138,18,28,0,0 }, //5
		{ 462,138,18,28,0,0 }, //6
		{ 488,138,18,28,0,0 }, //7
		{ 514,138,18,28,0,0 }, //8
		{ 540,138,18,28,0,0 }, //9

		{ 214,221,61,78,0,0 }, //big0
		{ 284,221,42,78,0,0 }, //1
		{ 345,221,59,78,0,0 }, //2
		{ 410,221,57,78,0,0 }, //3
		{ 472,221,60,78,0,0 }, //4
		{ 540,221,54,78,0,0 }, //5
		{ 604,221,54,78,0,0 }, //6
		{ 668,221,53,78,0,0 }, //7
		{ 728,221,56,78,0,0 }, //8
		{ 794,221,55,78,0,0 }, //9

		{ 12,485,202,245,0,0 }, //통신판

		{ 224,294,39,11,0,0 }, //blueblock
		{ 224,282,39,11,0,0 }, //yellowblock
		{ 224,306,39,11,0,0 }, //Red
		{ 224,318,39,11,0,0 }, //Green
		{ 224,330,39,11,0,0 }, //White
		{ 224,342,39,11,0,0 }, //Purple
		{ 224,354,39,11,0,0 }, //Pink
		{ 224,366,39,11,0,0 }, //Gray1
		{ 224,378,39,11,0,0 }, //Gray1
		{ 224,390,39,11,0,0 }, //grayblock
		{ 224,402,39,11,0,0 }, //dot blackblock
		{ 224,414,39,11,0,0 }, //dot whiteblock
		{ 224,426,39,11,0,0 }, // Darkgray
		
		{ 382,276,41,42,0,0 }, //작은아이템 실드 1
		{ 524,276,41,42,0,0 }, //작은아이템 3개보너스 2
		{ 286,363,41,42,0,0 }, //작은아이템 똥(E) 3
		{ 287,276,41,42,0,0 }, //작은아이템 폭탄 4
		{ 430,276,41,42,0,0 }, //작은아이템 팩맨 5
		{ 477,276,41,42,0,0 }, //작은아이템 지우개 6
		{ 429,320,41,42,0,0 }, //작은아이템 하나더 7
		{ 477,320,41,42,0,0 }, //작은아이템 두개더 8
		{ 334,320,41,42,0,0 }, //작은아이템 스피드업 9
		{ 382,320,41,42,0,0 }, //작은아이템 구름 10
		{ 287,320,41,42,0,0 }, //작은아이템 상자 11
		{ 334,276,41,42,0,0 }, //작은아이템 시간멈춤 12
		{ 524,320,41,42,0,0 }, //작은아이템 2색
		
		{ 566,329,106,107,0,0 }, //아이템 1 쉴드 폭탄
		{ 674,329,106,107,0,0 }, //아이템 2 쉴드 스피드업
		{ 782,329,106,107,0,0 }, //아이템 3 쉴드 지우개
		{ 890,329,106,107,0,0 }, //아이템 4 쉴드 상자
		{ 350,437,106,107,0,0 }, //아이템 5 쉴드 시간멈춤
		{ 458,437,106,107,0,0 }, //아이템 6 실드 2색
		{ 566,437,106,107,0,0 }, //아이템 7 쉴드 아이템 없음
		
		{ 674,437,106,107,0,0 }, //아이템 8 c3 팩맨으로 사라지는 요거
		{ 782,437,106,107,0,0 }, //아이템 9 c4 지우개로 사라지는 요거
		{ 890,437,106,107,0,0 }, //아이템 10 c5 스피드업으로 사라지는 요거
		{ 350,545,106,107,0,0 }, //아이템 11 c6 구름으로 사라지는 요거
		{ 458,545,106,107,0,0 }, //아이템 12 c7 상자로 사라지는 요거
		{ 566,545,106,107,0,0 }, //아이템 13 c8 쉴드 2색 줄겜에 쓰임 기능 없을거에요(보류) 상자도 같이 처리해도 될듯함

		{ 640,761,106,107,0,0 }, //아이템 15 c10 c9 쉴드 스피드업
		{ 532,761,106,107,0,0 }, //아이템 16 c11 쉴드 지우개
		{ 748,761,106,107,0,0 }, //아이템 17 c12 쉴드 상자
		{ 856,761,106,107,0,0 }, //아이템 18 c13 쉴드 시간멈춤
		
		{ 1,970,60,73,0,0 }, //combonum0
		{ 62,970,42,73,0,0 }, //1
		{ 105,970,57,73,0,0 }, //2
		{ 163,970,56,73,0,0 }, //3
		{ 220,970,59,73,0,0 }, //4
		{ 280,970,54,73,0,0 }, //5
		{ 335,970,53,73,0,0 }, //6
		{ 389,970,52,73,0,0 }, //7
		{ 442,970,54,73,0,0 }, //8
		{ 497,970,54,73,0,0 }, //9
		
		{ 14,555,148,60,0,0 }, //combo logo
		{ 3,656,202,92,0,0 }, //attack logo
		
		{ 1,1023,42,53,0,0 }, //comboscore0
		{ 44,1023,29,53,0,0 }, //1
		{ 74,1023,39,53,0,0 }, //2
		{ 114,1023,39,53,0,0 }, //3
		{ 154,1023,41,53,0,0 }, //4
		{ 196,1023,37,53,0,0 }, //5
		{ 234,1023,37,53,0,0 }, //6
		{ 272,1023,36,53,0,0 }, //7
		{ 309,1023,37,53,0,0 }, //8
		{ 347,1023,37,53,0,0 }, //9
		{ 385,1023,27,53,0,0 }, //plus

		{ 674,545,106,107,0,0 }, //아이템 14 c12 쉴드 지우개
		{ 782,545,106,107,0,0 }, //아이템 14 c12 쉴드 지우개
		{ 890,545,106,107,0,0 }, //아이템 14 c12 쉴드 지우개

		{ 208,653,106,107,0,0 }, //아이템 15 c10 c9 쉴드 상자
		{ 316,653,106,107,0,0 }, //아이템 15 c10 c9 쉴드 상자
		{ 424,653,106,107,0,0 }, //아이템 15 c10 c9 쉴드 상자
		{ 532,653,106,107,0,0 }, //아이템 15 c10 c9 쉴드 상자
		{ 640,653,106,107,0,0 }, //아이템 15 c10 c9 쉴드 상자
		{ 748,653,106,107,0,0 }, //아이템 15 c10 c9 쉴드 상자
		{ 856,653,106,107,0,0 }, //아이템 15 c10 c9 쉴드 상자

		{ 208,761,106,107,0,0 }, //아이템 14 c12 쉴드 지우개
		{ 316,761,106,107,0,0 }, //아이템 14 c12 쉴드 지우개
		{ 424,761,106,107,0,0 }, //아이템 14 c12 쉴드 지우개

		{ 1,830,452,68,0,0 }, //smallhpbar 필요없을지도

		{ 1,761,78,70,0,0 },	//lvup 색깔만 바뀜

		{ 455,830,452,68,0,0 },	//HPbar 1번 반투명한거, 레벨 이펙트되면 레벨 따라서 따로 넣을거임

		{ 80,761,78,70,0,0 },	//레벨 1번 반투명한거
		
		{ 644,23,379,23,0,0 },	//경험치바2 (마사지용), 내용 "미션 끝나오면 맥스"
		{ 710,37,151,13,0,0 },	//미션완료!

		{ 594,1021,426,95,0,0 },	// 싱글미션 bg로 만들어진거
		
		{ 679,925,23,39,0,0 },	// 큰 숫자 0 짱큰임(알파값으로 사라지는거임)
		{ 704,925,30,39,0,0 },	// 큰 숫자 1
		{ 736,925,21,39,0,0 },	// 큰 숫자 2
		{ 759,925,28,39,0,0 },	// 큰 숫자 3
		{ 789,925,28,39,0,0 },	// 큰 숫자 4
		{ 819,925,29,39,0,0 },	// 큰 숫자 5
		{ 850,925,27,39,0,0 },	// 큰 숫자 6
		{ 879,925,26,39,0,0 },	// 큰 숫자 7
		{ 907,925,26,39,0,0 },	// 큰 숫자 8
		{ 935,925,26,39,0,0 },	// 큰 숫자 9
		{ 963,925,27,39,0,0 },	// 큰 숫자 x
		{ 992,925,28,39,0,0 },	// 큰 숫자 /
	};

    /// <summary>
    /// Member order mirrors the row order of info. Cast a member to int to get its row, for example
    /// info[(int)Index.PAUSE, 2] gives that picture's width of 59.
    /// </summary>
    public enum Index
    {
        /// <summary>
        /// The row for this member is sized 74 by 25 with no offset, and the table comment says the
        /// button used at runtime is the one built on Join.
        /// </summary>
        ITEM_SINGLE_NETWORK, //이거 고정 아님, Join시 생성한 버튼 사용
        /// <summary>
        /// This row and the next share the 59 by 59 size. Only this one carries a 15,16 offset, so
        /// swapping them moves the drawn clock.
        /// </summary>
        PAUSE, //멈춘 시계 자동으로 카운트다운 됨
        PAUSE_CHANGE_WHITE, //멈춘 시계
        /// <summary>
        /// The row here is 452 by 68 with a 108,15 offset. That is the same width and height as the
        /// rows behind HPBAR_DANGER and HPBAR_LVUP, which have no offset.
        /// </summary>
        HPBAR, //핑크//존나 어려이에.. 따로 이펙트로 뺴야될듯//텍스트 월드포스 수정하기 실시간
        PINK_HP, //경험치바 게이지 채우기 alpha100
        BLUE_FEVER, //속도업
        HPBAR_INSIDE_PINK, //경험치바
        HPBAR_INSIDE_BLUE, //레벨업
        LVUP, //레벨(만들었음)
        /// <summary>
        /// The row here is 192 by 159 with a 40,35 offset. The 9 in the table comment is a
        /// requested effect time, not a value held in this row.
        /// </summary>
        SCORE, //피버 // 요청사항 - 이펙드 타임 9정도로 했으면 함
        LEVEL, //레벨업 숫자
        /// <summary>
        /// The ten SMALL_ digit members are consecutive, so SMALL_0 + d reaches digit d. For
        /// example SMALL_0 + 7 gives the row at x 488, width 18. Keep them in 0 to 9 order.
        /// </summary>
        SMALL_0, //small0

        SMALL_1, //small1
        SMALL_2, //2
        SMALL_3, //3
        SMALL_4, //4
        SMALL_5, //5
        SMALL_6, //6
        SMALL_7, //7
        SMALL_8, //8
        SMALL_9, //9

        /// <summary>
        /// BIG_0 to BIG_9 are consecutive in the same way, so BIG_0 + d picks digit d. The widths
        /// differ per digit, from 42 for 1 up to 61 for 0, so text built from them must advance by
        /// each row's own width.
        /// </summary>
        BIG_0, //big0
        BIG_1, //1
        BIG_2, //2
        BIG_3, //3
        BIG_4, //4
        BIG_5, //5
        BIG_6, //6
        BIG_7, //7
        BIG_8, //8
        BIG_9, //9

        NETWORK_BOARD, //통신판

        /// <summary>
        /// The block strips are all 39 by 11 at x 224 and step 12 pixels down the atlas. The row
        /// order is not the y order, though: yellow at 282 comes before blue at 294 on the atlas
        /// but after it here.
        /// </summary>
        BLOCK_BLUE, //blueblock
        BLOCK_YELLOW, //yellowblock
        BLOCK_RED, //Red
        BLOCK_GREEN, //Green
        BLOCK_WHITE, //White
        BLOCK_PURPLE, //Purple
        BLOCK_PINK, //Pink
        BLOCK_GRAY1, //Gray1
        BLOCK_GRAY2, //Gray1
        /// <summary>
        /// The name and the table comment differ for this entry. Go by the row, which sits at y
        /// 390.
        /// </summary>
        BLOCK_BROWN, //grayblock
        BLOCK_BLACKDOT, //dot blackblock
        BLOCK_WHITEDOT, //dot whiteblock
        BLOCK_DARKGRAY, // Darkgray

        /// <summary>
        /// Each small item icon is 41 by 42. The numbers 1 to 12 in the table comments count the
        /// icons and are not row indexes.
        /// </summary>
        SMALL_ITEM_UP, //작은아이템 실드 1
        SMALL_ITEM_4, //작은아이템 3개보너스 2
        SMALL_ITEM_E, //작은아이템 똥(E) 3
        SMALL_ITEM_BOMB, //작은아이템 폭탄 4
        SMALL_ITEM_PACMAN, //작은아이템 팩맨 5
        SMALL_ITEM_ERASE, //작은아이템 지우개 6
        SMALL_ITEM_ONEMORE, //작은아이템 하나더 7
        SMALL_ITEM_TWOMORE, //작은아이템 두개더 8
        SMALL_ITEM_SPEEDUP, //작은아이템 스피드업 9
        SMALL_ITEM_CLOUD, //작은아이템 구름 10
        SMALL_ITEM_BOX, //작은아이템 상자 11
        SMALL_ITEM_CLOCK, //작은아이템 시간멈춤 12
        SMALL_ITEM_TWOTONEQ, //작은아이템 2색

        /// <summary>
        /// Each large item tile is 106 by 107. Members from here to ITEM_BG_GRAY point at tiles
        /// spread over several atlas rows, so find a tile by its x,y and not by its position in
        /// this list.
        /// </summary>
        ITEM_CLEAN_UP, //아이템 1 쉴드 폭탄
        ITEM_CLEAN_4, //아이템 2 쉴드 스피드업
        ITEM_CLEAN_E, //아이템 3 쉴드 지우개
        ITEM_CLEAN_BOMB, //아이템 4 쉴드 상자
        ITEM_CLEAN_PACMAN, //아이템 5 쉴드 시간멈춤
        ITEM_CLEAN_ERASE, //아이템 6 실드 2색
        ITEM_CLEAN_ONEMORE, //아이템 7 쉴드 아이템 없음
        ITEM_CLEAN_TWOMORE, //아이템 8 c3 팩맨으로 사라지는 요거
        ITEM_CLEAN_SPEEDUP, //아이템 9 c4 지우개로 사라지는 요거
        ITEM_CLEAN_CLOUD, //아이템 10 c5 스피드업으로 사라지는 요거
        ITEM_CLEAN_BOX, //아이템 11 c6 구름으로 사라지는 요거
        ITEM_CLEAN_TWOTONEQ, //아이템 12 c7 상자로 사라지는 요거
        ITEM_CLEAN_Q, //아이템 13 c8 쉴드 2색 줄겜에 쓰임 기능 없을거에요(보류) 상자도 같이 처리해도 될듯함
        ITEM_BG_BLUE, //아이템 15 c10 c9 쉴드 스피드업
        ITEM_BG_RED, //아이템 16 c11 쉴드 지우개
        ITEM_BG_WHITE, //아이템 17 c12 쉴드 상자
        ITEM_BG_GRAY, //아이템 18 c13 쉴드 시간멈춤

        /// <summary>
        /// COMBO_NUM0 + d gives the combo digit d. All ten rows share the same y of 970 and height
        /// of 73.
        /// </summary>
        COMBO_NUM0, //combonum0
        COMBO_NUM1, //1
        COMBO_NUM2, //2
        COMBO_NUM3, //3
        COMBO_NUM4, //4
        COMBO_NUM5, //5
        COMBO_NUM6, //6
        COMBO_NUM7, //7
        COMBO_NUM8, //8
        COMBO_NUM9, //9

        COMBO, //combo logo
        ATTACK, //attack logo

        /// <summary>
        /// COMBO_SCORENUM0 + d gives the score digit d. COMBO_PLUS comes right after digit 9, so
        /// the digits cannot be extended without shifting the plus sign.
        /// </summary>
        COMBO_SCORENUM0, //comboscore0
        COMBO_SCORENUM1, //1
        COMBO_SCORENUM2, //2
        COMBO_SCORENUM3, //3
        COMBO_SCORENUM4, //4
        COMBO_SCORENUM5, //5
        COMBO_SCORENUM6, //6
        COMBO_SCORENUM7, //7
        COMBO_SCORENUM8, //8
        COMBO_SCORENUM9, //9
        COMBO_PLUS, //plus

        /// <summary>
        /// The member names here follow a different item order from the table comments, which
        /// repeat across rows. Each row is a distinct tile at its own x,y.
        /// </summary>
        ITEM_GRAY_UP, //아이템 14 c12 쉴드 지우개
        ITEM_GRAY_4, //아이템 14 c12 쉴드 지우개
        ITEM_GRAY_E, //아이템 14 c12 쉴드 지우개

        ITEM_GRAY_BOMB, //아이템 15 c10 c9 쉴드 상자
        ITEM_GRAY_PACMAN, //아이템 15 c10 c9 쉴드 상자
        ITEM_GRAY_ERASE, //아이템 15 c10 c9 쉴드 상자
        ITEM_GRAY_ONEMORE, //아이템 15 c10 c9 쉴드 상자
        ITEM_GRAY_TWOMORE, //아이템 15 c10 c9 쉴드 상자
        ITEM_GRAY_SPEED, //아이템 15 c10 c9 쉴드 상자
        ITEM_GRAY_CLOUD, //아이템 15 c10 c9 쉴드 상자
        ITEM_GRAY_BOX, //아이템 15 c10 c9 쉴드 상자
        ITEM_GRAY_TWOTONEQ, //아이템 14 c12 쉴드 지우개
        ITEM_GRAY_Q, //아이템 14 c12 쉴드 지우개

        HPBAR_DANGER, //smallhpbar 필요없을지도

        LVUP_DANGER,	//lvup 색깔만 바뀜

        HPBAR_LVUP,	//HPbar 1번 반투명한거, 레벨 이펙트되면 레벨 따라서 따로 넣을거임

        LVUP_LVUP,	//레벨 1번 반투명한거

        /// <summary>
        /// These two members have no table comment of their own. By position they take the 379 by
        /// 23 and 151 by 13 rows.
        /// </summary>
        HPBG_LVUP_DANGER,
        FEVERBG_LVUP_DANGER,

        BG_SINGLE_MISSION,	// 싱글미션 bg로 만들어진거

        /// <summary>
        /// By position these members take the twelve 39-high glyph rows in their table order, which
        /// the table comments list as 0 to 9, x, /.
        /// </summary>
        T_SCORE_X,	//점수 추가 큰 글씨 
        T_SCORE_0,	
        T_SCORE_1,	//점수 추가 큰 글씨 
        T_SCORE_2,	//점수 추가 큰 글씨 
        T_SCORE_3,	//점수 추가 큰 글씨 
        T_SCORE_4,	//점수 추가 큰 글씨 
        T_SCORE_5,	//점수 추가 큰 글씨 
        T_SCORE_6,	//점수 추가 큰 글씨 
        T_SCORE_7,	//점수 추가 큰 글씨 
        T_SCORE_8,	//점수 추가 큰 글씨 
        T_SCORE_9,	//점수 추가 큰 글씨 
        T_SCORE_Q,	//점수 추가 큰 글씨 

        /// <summary>
        /// Max takes the next ordinal after the last member. Loops bounded by it expect that count
        /// of rows in info.
        /// </summary>
        Max,        //MaxEound

        /// <summary>
        /// Item tiles by their slot item image index, as PopupDailyReward adds it: ITEM_0 for days
        /// already received (gray, like the rest of those days), ITEM_FIAL_0 for today and days to
        /// come.
        /// </summary>
        ITEM_0 = ITEM_GRAY_UP,
        ITEM_FIAL_0 = ITEM_CLEAN_UP
    };

    /// <summary>
    /// Rows AttackCombo draws the combo effect with: combo digits, the combo and attack texts, the
    /// score digits and the plus sign in front of them.
    /// </summary>
    public enum InfoIndex
    {
        CBALL_COMBO_INPUT_NUM = (int)Index.COMBO_NUM0,
        ATTACK_COMBO_EFFECT_COMBO_TEXT = (int)Index.COMBO,
        ATTACK_COMBO_EFFECT_ATTACKCOMBO_TEXT = (int)Index.ATTACK,
        ATTACK_COMBO_EFFECT_BASE_SCORE = (int)Index.COMBO_SCORENUM0,
        ATTACK_COMBO_EFFECT_ADDITIONAL_SCORE = (int)Index.COMBO_PLUS
    };

    /// <summary>
    /// Columns of an info row.
    /// </summary>
    public enum InfoPos
    {
        X = 0,
        Y,
        Width,
        Height
    };

    /// <summary>
    /// The opponent's board frame, which GameOtherBoardEffect places its effects on.
    /// </summary>
    public enum eOBJ
    {
        OBJ_G_OTHERBOARD = (int)Index.NETWORK_BOARD
    };
}
