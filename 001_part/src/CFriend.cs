/*
 * Holds one friend's profile, battle record and single-play ranking figures, and moves them to and
 * from byte buffers. An instance is built empty or from every field at once. Update later
 * refreshes part of it in place from a fixed-offset server buffer. ConvertToBufFriendInfo and
 * ConvertToBufBattleReq serialize it, the first as a length-prefixed nickname and the second as
 * Seq alone.
 */
#region

using System;
using UnityEngine;

#endregion

public class CFriend {
  public int Seq;
  public short country;
  public int point;
  public int nextGradePoint;
  public int battleWin;
  public int battleLose;
  public int battleRank;
  public int grade;

  //점프탭/점수 항목별 개인 랭킹 종합
  public int singleRank;
  public int singleScore;
  public int singleCombo;
  public int singleLevel;
  public int singleWeeklyScore;

  public byte nickNameLen;
  public string nickName;
  public CCharacterInfo charInfo;
  public FriendState state;

  /// <summary>
  ///   기본 생성자
  /// </summary>
  public CFriend() {
    charInfo = new CCharacterInfo(null);
  }

  /// <summary>
  ///   인자를 받아서 생성자 ( CMyInfo.Friend에서 사용 / Document.CFriend 에서 사용 )
  /// </summary>
  public CFriend(int _seq, byte _nickLen, string _name, short _country, int _point, int _nextGradePoint, int _rank, byte _grade,
                 int _win, int _lose, FriendState _state, int _singleRank, int _singleScore, int _singleCombo, int _singleLevel,
                 int _singleWeeklyScore, CCharacterInfo _charInfo) {
    Seq = _seq;
    nickNameLen = _nickLen;
    nickName = _name;
    country = _country;
    point = _point;
    nextGradePoint = _nextGradePoint;
    battleRank = _rank;
    grade = _grade;
    battleWin = _win;
    battleLose = _lose;
    state = _state;

    singleRank = _singleRank;
    singleScore = _singleScore;
    singleCombo = _singleCombo;
    singleLevel = _singleLevel;
    singleWeeklyScore = _singleWeeklyScore;

    charInfo = new CCharacterInfo(null);
    charInfo = _charInfo;
  }

  public void Update(byte[] buff) {
    var index = 0;

    // The first four bytes are skipped, so the layout is: 0–3 ignored, 4–7 point, 8–11
    // singleScore, 12–15 singleWeeklyScore, 16 grade, 17 state. The buffer needs at least 18
    // bytes, and every other field keeps its current value.
    index += 4;
    point = CNetUtil.BytesToInt32(buff, index);
    index += 4;
    singleScore = CNetUtil.BytesToInt32(buff, index);
    index += 4;
    singleWeeklyScore = CNetUtil.BytesToInt32(buff, index);
    index += 4;
    grade = buff[ index ];
    index++;
    state = (FriendState)buff[ index ];
    index++;
  }

  public byte[] ConvertToBufFriendInfo() {
    // The buffer is one length byte followed by the name bytes; for example, "Kim" gives 4 bytes:
    // 3, then the three character bytes. CopyTo throws unless StringToBytes returns no more than
    // nickName.Length bytes.
    var convertBuff = new byte[1 + nickName.Length];
    var index = 0;

    convertBuff[ index ] = (byte)nickName.Length;
    //string의 길이 정보를 같이 보낸다.
    index++;

    //nickName.Length만큼의 길이의 문자열 헤더정보를 포함시키기 위해서 전체길이에서 +1을 더해준다.
    CNetUtil.StringToBytes(nickName)
            .CopyTo(convertBuff, index);
    index += nickName.Length;
    return convertBuff;
  }

  public byte[] ConvertToBufBattleReq() {
    // Four bytes holding only Seq, in the byte order CNetUtil.Int32ToBytes uses.
    var convertBuff = new byte[4];
    CNetUtil.Int32ToBytes(Seq)
            .CopyTo(convertBuff, 0);
    return convertBuff;
  }
}
