/*
 * Keeps the Seq and nickname of the other side of a friend battle and codes the battle messages.
 * DecodeData reads Seq and then a length-prefixed name, and DecodeBattleAns reads Seq and then one
 * result byte into the caller's variable. The two Convert methods write Seq alone (4 bytes) or Seq
 * plus the result byte (5 bytes).
 */
#region

using System;
using UnityEngine;

#endregion

public class CFriendBattle {
  public int Seq;
  public byte nickNameLen;
  public string nickName;

  public void Init() {
    Seq = 0;
    nickNameLen = 0;
    nickName = string.Empty;
  }

  public void DecodeData(byte[] buff) {
    var index = 0;
    Seq = CNetUtil.BytesToInt32(buff, index);
    index += 4;
    // The name length comes from a single byte, so it ranges from 0 to 255.
    nickNameLen = buff[ index ];
    index++;
    nickName = CNetUtil.BytesToString(buff, index, nickNameLen);
  }

  public void DecodeBattleAns(byte[] buff, ref byte result) {
    var index = 0;
    Seq = CNetUtil.BytesToInt32(buff, index);
    index += 4;
    result = buff[ index ];
    index++;
  }

  public byte[] ConvertToBufBattleCancel() {
    var index = 0;

    //Req Cancel과 Req	가 포맷이 같기 때문에 Cancel 쪽에서 처리해도 무방하다.
    var convertBuff = new byte[4];
    CNetUtil.Int32ToBytes(Seq)
            .CopyTo(convertBuff, index);
    return convertBuff;
  }

  public byte[] ConvertToBufBattleAns(byte result) {
    var convertBuff = new byte[5];
    var index = 0;

    CNetUtil.Int32ToBytes(Seq)
            .CopyTo(convertBuff, index);
    index += 4;
    convertBuff[ index ] = result;

    return convertBuff;
  }
}
