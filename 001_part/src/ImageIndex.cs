/// <summary>
/// Rows of UI_room_single that GameSingleResult draws with. Each NumberNNN is the 0 of a digit run
/// (digit d is NumberNNN + d): the best records in the "mine" digits, the current level and combo,
/// the coins earned and the score.
/// </summary>
public enum ImageIndex
{
    ResultPopupScoreBG = (int)UI_room_single.Index.RESULT_BG,
    BtnFaceBook = (int)UI_room_single.Index.B_FACEBOOK,
    BtnTwitter = (int)UI_room_single.Index.B_TWITTER,
    Ribbon5 = (int)UI_room_single.Index.I_NEW,
    Number012 = (int)UI_room_single.Index.N_MINE_0,
    Number031 = (int)UI_room_single.Index.N_RESULT_BEST_0,
    TextGetCoinPlus = (int)UI_room_single.Index.N_COIN_PLUS,
    Number042 = (int)UI_room_single.Index.N_COIN_0,
    Number052 = (int)UI_room_single.Index.N_SCORE_0,
    textTotalBestPoint = (int)UI_room_single.Index.B_TOTAL,
    TextGetCoin = (int)UI_room_single.Index.I_COIN,
}
