/*
 * Reports gameplay and network events to analytics on Android by calling the static Java methods
 * FlurryStart, FlurryEnd and FlurrySend on the app's main activity. Raw values such as play
 * counts, play seconds, coins and paid items are turned into fixed range labels from the string
 * tables, so each event carries a bucket rather than a number. Counters stay in static fields
 * until InitStatisticData resets them. Play time measures from fGameStartTime, so StartGameTime
 * must run before EndGameTime. Every report ends in Send, which passes the event name and two
 * parameter strings to Java.
 */
using System;
using UnityEngine;


public class GalrarexStatistic
{
    /// <summary>
    /// Built by a static field initializer, which runs no later than the first access to a static
    /// field of this class.
    /// </summary>
    private static AndroidJavaClass cls_FlurryAgent = new AndroidJavaClass("com.flurry.android.FlurryAgent");

#region EVENT
    /// <summary>
    /// Looked up by position: 0 is online play time, 1 online match count, 2 single play time and 3
    /// single game count. Reordering the entries changes which event each report uses.
    /// </summary>
    public static string[] GameStatisticEvent = {
    "OnlineMatchPlayTime",      //Battle play time - gameMode: online, BattlePlayTimeParam, channel: 0 - Activity < 100, 1 - 100~300, 2 - 300 < Activity <1000, 3 - 1000 < Activity
    "OnlineHowmanymatch",       //Battle play count - BattlePlayCountParam, Count
    "SinglePlayTime",           //Single play time - SinglePlayTimeParam, SingleTime
    "SingleHowmanygame",        //Single play count - SinglePlayCountParam, Count
    };
#endregion

#region PARAMETER
    /// <summary>
    /// Online match-length labels chosen in EndGameTime. Each label's lower bound matches its
    /// branch's strict lower limit; for example, 45 seconds falls in "31~60Sec".
    /// </summary>
    public static string[] BattlePlayTimeParam = {
        "0~10Sec"
        ,"11~30Sec"
        ,"31~60Sec"
        ,"61~90Sec"
        ,"91~120Sec"
        ,"121~150Sec"
        ,"151~180Sec"
        ,"181Sec~"
    };

    /// <summary>
    /// Indexed directly by the channel argument of EndGameTime, so channel must be 0 to 3.
    /// </summary>
    public static string[] BattlePlayTimeChannelParam = {
        "Newbie"
        , "Master"
        , "Legend"
        , "Everyone"
    };

    /// <summary>
    /// SendBattleGameCount sends each label once, at the moment the count reaches that label's
    /// lower bound.
    /// </summary>
    public static string[] BattlePlayCountParam = {
        "1"
        ,"2~3"
        ,"4~6"
        ,"7~10"
        ,"11~19"
        ,"20~40"
        ,"41~70"
        ,"71~100"
        ,"101+"
    };

    public static string[] BattlePlayCountParam2 = {
    "Count"};

    /// <summary>
    /// The last label is used only above 1800 seconds, so exactly 1800 still maps to "901~1800Sec".
    /// </summary>
    public static string[] SinglePlayTimeParam = {
        "0~120Sec"
        ,"121~240Sec"
        ,"241~350Sec"
        ,"351~600Sec"
        ,"601~900Sec"
        ,"901~1800Sec"
        ,"1800Sec~"
    };

    public static string[] SinglePlayTimeParam2 = { "SingleTime", };


    /// <summary>
    /// SendSingleGameCount sends these labels at counts 1, 2, 4, 7, 11 and 16.
    /// </summary>
    public static string[] SinglePlayCountParam = {
        "1"
        ,"2~3"
        ,"4~6"
        ,"7~10"
        ,"11~15"
        ,"16+"
    };

    public static string[] SinglePlayCountParam2 = {
        "Count"
    };

    /// <summary>
    /// Prefixes for the NetworkError label; for example, "Wifi_" plus "Title" gives "Wifi_Title".
    /// </summary>
    public static string strWIFI = "Wifi_";
    public static string strCarrier = "Carrier_";
    /// <summary>
    /// Entries are in eNetworkStatus order and are indexed by its int value.
    /// </summary>
    public static string[] strNetworkStatus = {
    "timeout"       //네트워크 타임아웃, (네트워크) connectionerror, badnetwork: 네트워크 상태가 원활하지 않을 때 suspend: 서버 점검중
    ,"connectionerror"
    ,"badnetwork"
    ,"suspend"
    };

#endregion

    /// <summary>
    /// Running totals since the last InitStatisticData; each count method increments one of them
    /// before choosing a bucket.
    /// </summary>
    public static int nSinglePlayCount;
    public static int nBattlePlayCount;

    /// <summary>
    /// Only Timeout through Suspend (0 to 3) have labels in strNetworkStatus; Max equals the number
    /// of those labels.
    /// </summary>
    public enum eNetworkStatus{
        Timeout = 0,
        ConnectionError,
        BadNetwork,
        Suspend,
        Max,
    };

    /// <summary>
    /// StartGameTime sets this from Time.time and EndGameTime subtracts it, so both work in scaled
    /// game time since startup.
    /// </summary>
    public static float fGameStartTime;

    public static void InitStatisticData()
    {
        nSinglePlayCount = 0;
        nBattlePlayCount = 0;
    }


    public static void SendSingleGameCount()
    {
        // Incrementing first makes the first game count as 1. An event is sent only when the new
        // count equals a bucket's lower bound, so each bucket is reported once per count. For
        // example, the 5th and 6th games send nothing and the 7th sends "7~10".
        nSinglePlayCount++;

        switch(nSinglePlayCount)
        {
        case 1:
            Send(GameStatisticEvent[3], SinglePlayCountParam[0], SinglePlayCountParam2[0]);
            break;
        case 2:
            Send(GameStatisticEvent[3], SinglePlayCountParam[1], SinglePlayCountParam2[0]);
            break;
        case 4:
            Send(GameStatisticEvent[3], SinglePlayCountParam[2], SinglePlayCountParam2[0]);
            break;
        case 7:
            Send(GameStatisticEvent[3], SinglePlayCountParam[3], SinglePlayCountParam2[0]);
            break;
        case 11:
            Send(GameStatisticEvent[3], SinglePlayCountParam[4], SinglePlayCountParam2[0]);
            break;
        case 16:
            Send(GameStatisticEvent[3], SinglePlayCountParam[5], SinglePlayCountParam2[0]);
            break;
        }
    }

    public static void SendBattleGameCount()
    {
        nBattlePlayCount++;

        // Uses the same scheme with the online buckets, sending at 1, 2, 4, 7, 11, 20, 41, 71 and
        // 101. Counts above 101 send nothing.
        switch(nBattlePlayCount)
        {
        case 1:
            Send(GameStatisticEvent[1], BattlePlayCountParam[0], BattlePlayCountParam2[0]);
            break;
        case 2:
            Send(GameStatisticEvent[1], BattlePlayCountParam[1], BattlePlayCountParam2[0]);
            break;
        case 4:
            Send(GameStatisticEvent[1], BattlePlayCountParam[2], BattlePlayCountParam2[0]);
            break;
        case 7:
            Send(GameStatisticEvent[1], BattlePlayCountParam[3], BattlePlayCountParam2[0]);
            break;
        case 11:
            Send(GameStatisticEvent[1], BattlePlayCountParam[4], BattlePlayCountParam2[0]);
            break;
        case 20:
            Send(GameStatisticEvent[1], BattlePlayCountParam[5], BattlePlayCountParam2[0]);
            break;
        case 41:
            Send(GameStatisticEvent[1], BattlePlayCountParam[6], BattlePlayCountParam2[0]);
            break;
        case 71:
            Send(GameStatisticEvent[1], BattlePlayCountParam[7], BattlePlayCountParam2[0]);
            break;
        case 101:
            Send(GameStatisticEvent[1], BattlePlayCountParam[8], BattlePlayCountParam2[0]);
            break;
        }
    }

    public static void StartGameTime()
    {
        fGameStartTime = Time.time;
    }

    public static void EndGameTime(CGame.GameMode mode, int channel)
    {
        string strPlayTime = string.Empty;
        float playTime = 0.0f;

        // Seconds since the last StartGameTime. If StartGameTime was never called, fGameStartTime
        // is 0 and this is the time since startup.
        playTime = Time.time - fGameStartTime;

        // Modes other than Single and Network report nothing.
        if(mode == CGame.GameMode.Single)
        {
            // Each range includes its upper edge: 120.0 maps to "0~120Sec" and 120.5 to
            // "121~240Sec". A negative time matches no branch, so strPlayTime stays at its
            // string.Empty start value and is still sent.
            if(playTime >= 0.0f && playTime <= 120.0f)
            {
                strPlayTime = SinglePlayTimeParam[0];
            }
            else if(playTime > 120.0f && playTime <= 240.0f)
            {
                strPlayTime = SinglePlayTimeParam[1];
            }
            else if(playTime > 240.0f && playTime <= 350.0f)
            {
                strPlayTime = SinglePlayTimeParam[2];
            }
            else if(playTime > 350.0f && playTime <= 600.0f)
            {
                strPlayTime = SinglePlayTimeParam[3];
            }
            else if(playTime > 600.0f && playTime <= 900.0f)
            {
                strPlayTime = SinglePlayTimeParam[4];
            }
            else if(playTime > 900.0f && playTime <= 1800.0f)
            {
                strPlayTime = SinglePlayTimeParam[5];
            }
            else if(playTime > 1800.0f)
            {
                strPlayTime = SinglePlayTimeParam[6];
            }

            Send(GameStatisticEvent[2], strPlayTime, SinglePlayTimeParam2[0]);
        }
        else if(mode == CGame.GameMode.Network)
        {
            if(playTime >= 0.0f && playTime <= 10.0f)
            {
                strPlayTime = BattlePlayTimeParam[0];
            }
            else if(playTime > 10.0f && playTime <= 30.0f)
            {
                strPlayTime = BattlePlayTimeParam[1];
            }
            else if(playTime > 30.0f && playTime <= 60.0f)
            {
                strPlayTime = BattlePlayTimeParam[2];
            }
            else if(playTime > 60.0f && playTime <= 90.0f)
            {
                strPlayTime = BattlePlayTimeParam[3];
            }
            else if(playTime > 90.0f && playTime <= 120.0f)
            {
                strPlayTime = BattlePlayTimeParam[4];
            }
            else if(playTime > 120.0f && playTime <= 150.0f)
            {
                strPlayTime = BattlePlayTimeParam[5];
            }
            else if(playTime > 150.0f && playTime <= 180.0f)
            {
                strPlayTime = BattlePlayTimeParam[6];
            }
            else if(playTime > 180.0f)
            {
                strPlayTime = BattlePlayTimeParam[7];
            }

            // channel picks the second parameter, so a value outside 0 to 3 throws
            // IndexOutOfRangeException before Send is reached.
            Send(GameStatisticEvent[0], strPlayTime, BattlePlayTimeChannelParam[channel]);
        }
    }

    public static void SendBattlePaidSlotItemCount(int count)
    {
        string eventParam1 = string.Empty;
        int nLimitCount = count;

        // Only counts 0 to 3 have a label; any other count leaves eventParam1 empty, and nothing
        // is sent.
        switch(nLimitCount)
        {
        case 0:
            eventParam1 = "0";
            break;
        case 1:
            eventParam1 = "1";
            break;
        case 2:
            eventParam1 = "2";
            break;
        case 3:
            eventParam1 = "3";
            break;
        }

        if(eventParam1 != string.Empty)
        {
            Send("HowManyPaidItem", eventParam1, "Count");
        }
    }

    public static void SendNetworkType()
    {
        // Any state other than carrier data or local network, including NotReachable, is reported
        // as "Offline".
        if(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            Send("Network", "Carrier", "Connect");
        }
        else if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            Send("Network", "Wifi", "Connect");
        }
        else
        {
            Send("Network", "Offline", "Connect");
        }
    }

    public static void SendGetGameCoin(int count, CGame.GameMode mode)
    {
        string param1 = string.Empty;
        string param2 = string.Empty;

        // Any mode other than Network is labelled "SinglePlay".
        if(mode == CGame.GameMode.Network)
        {
            param2 = "OnlineBattle";
        }
        else
        {
            param2 = "SinglePlay";
        }

        // Coin counts fall into 50-wide buckets up to 300; for example, 120 gives "101~150". A
        // negative count matches nothing, and "GetCoins" is sent with an empty first parameter.
        if(count >= 0 && count <= 50)
        {
            param1 = "0~50";
        }
        else if(count >=51 && count <= 100)
        {
            param1 = "51~100";
        }
        else if(count >=101 && count <= 150)
        {
            param1 = "101~150";
        }
        else if(count >=151 && count <= 200)
        {
            param1 = "151~200";
        }
        else if(count >=201 && count <= 250)
        {
            param1 = "201~250";
        }
        else if(count >=251 && count <= 300)
        {
            param1 = "251~300";
        }
        else if(count >=301)
        {
            param1 = "301~";
        }

        Send("GetCoins", param1, param2);
    }

    public static void SendNetworkConnection(SceneType sc, eNetworkStatus status)
    {
        // Starts as "None", so an offline device produces labels such as "NoneTitle", without the
        // underscore that the Wifi_ and Carrier_ prefixes carry.
        string strNetworkType = "None";

        if(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            strNetworkType = strCarrier;
        }
        else if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            strNetworkType = strWIFI;
        }

        switch(sc)
        {
        case SceneType.Title:
            strNetworkType += "Title";
            break;
        case SceneType.Game:
            // In the Game scene, a mode that is neither Single nor Network appends nothing,
            // leaving only the network prefix.
            if(CGame.gameMode == CGame.GameMode.Single)
            {
                strNetworkType += "SingleGame";
            }
            else if(CGame.gameMode == CGame.GameMode.Network)
            {
                strNetworkType += "OnlineGame";
            }
            break;
        default:
            strNetworkType += "Others";
            break;
        }
        // Example: a timeout on carrier data during an online game sends "Carrier_OnlineGame" with
        // "timeout".
        Send("NetworkError", strNetworkType, strNetworkStatus[(int)status]);
    }

    public static void Start()
    {
        // Looks up the Java main activity again on each call. FlurryStart, like FlurryEnd in End,
        // takes no arguments.
        AndroidJavaClass cls =  new AndroidJavaClass("com.galrarex.puzzlefamilyvs.normal.freefull.google.global.android.common.MainActivity");
        cls.CallStatic("FlurryStart");
    }

    public static void End()
    {
        AndroidJavaClass cls =  new AndroidJavaClass("com.galrarex.puzzlefamilyvs.normal.freefull.google.global.android.common.MainActivity");
        cls.CallStatic("FlurryEnd");
    }


    //param1, param2는 각각의 값들을 string[]로 가공한 다음 가공한 배열을 인자로 넘겨준다
    public static void Send(string eventName, string param1, string param2)
    {
        string parameter = param1 +"\0"+ param2;
        string[] param = new string[2];

        param[0] = param1;
        param[1] = param2;

        AndroidJavaClass cls =  new AndroidJavaClass("com.galrarex.puzzlefamilyvs.normal.freefull.google.global.android.common.MainActivity");
        // Java receives the event name, the constant 1 and a two-element array holding param1 and
        // param2 in that order.
        cls.CallStatic("FlurrySend", eventName, 1, param);
    }
}
