/*
 * Loads game balance numbers from XML text assets in Resources into static integer tables and
 * serves them by game type, mode, channel and index. A private singleton, created eagerly,
 * allocates the tables and calls InitData. InitData reads one single-player file and one file for
 * each of the four network channels. GetData chooses the table from the mode, and callers cast the
 * matching index enum to int. Attack combo rows and fever increase amounts are not read through
 * GetData; LoadBattleAttackComboData and CopyFeverAmountData copy them into arrays the caller
 * owns.
 */
using System;
using UnityEngine;
using System.IO;
using System.Xml;

public sealed class CGameBalancing
{
    /// <summary>
    /// One balancing file per network channel, indexed by channel numbers 0 to 3. It is declared
    /// before _instance, so it is already set when the constructor runs InitData, because static
    /// field initializers run in textual order.
    /// </summary>
    private static string[]         _strFileNameChannel = { "XML/Channel1GameBalancing", "XML/Channel2GameBalancing", "XML/Channel3GameBalancing", "XML/Channel4GameBalancing"};
    /// <summary>
    /// Its constructor fills the static tables when the class is initialized, before any static
    /// field is read.
    /// </summary>
    private static CGameBalancing   _instance = new CGameBalancing();

    //index값을 가지고 테이블에 접근을 하고 싶을 때에는 인덱스에 캐스팅을 시켜 사용한다.
    public enum NetDataIndex
    {
        /// <summary>
        /// Positions in the last dimension of _NetworkData, matching the XML item ids. balanceMax
        /// works out to 26, and ids from 26 up are attack combo values read by
        /// LoadBattleAttackComboData.
        /// </summary>
        startBlockNum = 0,
        addingBlockLevel = 1,
        addingBlockPerLevel = 2,
        
        maxBlockNum = 3,
        
        startBlockMakingTime = 4,
        incLevelBlockMakingTime = 5,
        perLevelBlockMakingTime = 6,
        maxBlockMakingTime = 7,
        
        speedUpItemTime = 8,
        
        totalMakingItemProb,
        makingBadItemProb,
        
        badItemWaitInterval,
        badItemAppearLevel,

        levelUpBlockCount,
        levelUpBlockIncLevel,
        levelUpBlockIncAmount,
        levelUpBlockMax,
        levelUpBlockMin,

        slotItemGauge0,
        slotItemGauge1,
        slotItemGauge2,

        usingAttackCombo1,
        usingAttackCombo2,
        usingAttackCombo3,
        usingAttackCombo4,
        usingAttackCombo5,

        balanceMax
    }

    /// <summary>
    /// Positions in the last dimension of _SingleData. balanceMax works out to 32, and the nine
    /// feverGaugeIncAmount entries sit at 22 to 30.
    /// </summary>
    public enum SingleDataIndex
    {
        //분기되는 항목들은 index가 달라진다.
        startBlockNum = 0,
        addingBlockLevel = 1,
        addingBlockPerLevel = 2,

        maxBlockNum = 3,

        startBlockMakingTime = 4,
        incLevelBlockMakingTime = 5,
        perLevelBlockMakingTime = 6,
        maxBlockMakingTime = 7,

        speedUpItemTime = 8,

        totalMakingItemProb,
        makingBadItemProb,

        badItemWaitInterval,
        badItemAppearLevel,

		decStartGaugeRate,
		decGaugeLevel,
		decGaugeRatePerLevel,
		maxGaugeRate,
		incDefaultGaugeAmount,
		incGaugeAmountLevel,
		incGaugeAmountPerLevel,
		maxGaugeAmount,

		feverGaugeAmount,
        feverGaugeIncAmount0,
		feverGaugeIncAmount1,
		feverGaugeIncAmount2,
		feverGaugeIncAmount3,
		feverGaugeIncAmount4,
		feverGaugeIncAmount5,
		feverGaugeIncAmount6,
		feverGaugeIncAmount7,
		feverGaugeIncAmount8,

		feverGaugeRunTime,
		
		balanceMax
    }
        
    //결국 기존 XML을 읽어서 가지고 있는 모습은 기존과 동일 하지만 실제 사용할 때는 바로 XML을 사용하지 않고
    //위 테이블에서 사용하는 방식으로 변경.
    //2차원 배열이지만 위치는 해당 타입을 기재하도록 하며 밸런스는 해당 enum type에 찾아들어가 사용하면 됨.
    public static int[,] _SingleData;

    //3차원 배열이지만 위치는 해당 타입은 기재하도록하며 밸런스는 해당 enum type에 찾아들어가 사용하면 됨.
    public static int[,,] _NetworkData;

    private CGameBalancing()
    {
        // Both tables have room for only one game type in the first dimension. The network table
        // has four channels, matching the four file names.
        _SingleData     = new int[1, (int)SingleDataIndex.balanceMax];
        _NetworkData    = new int[1, 4, (int)NetDataIndex.balanceMax];
        
		InitData();
    }

    /// <summary>
    /// Overwrites the table values in place from the XML files and relies on the arrays that the
    /// constructor allocates.
    /// </summary>
    public static void InitData()
    {
		LoadSingleGameData("XML/SingleGameBalancing");
        
		for( int nIndex = 0 ; nIndex < 4 ; ++nIndex )
        {
            LoadBattleGameData(_strFileNameChannel[nIndex], nIndex);
        }
    }
    
    /// <summary>
    /// Single mode reads _SingleData and ignores channel, Network mode reads _NetworkData, and any
    /// other mode returns 0. Example: GetData(type, Network, channel 2,
    /// (int)NetDataIndex.maxBlockNum) returns _NetworkData[type, 2, 3].
    /// </summary>
    public static int GetData( CGame.GameType type, CGame.GameMode mode, eChannelType channel, int index )
    {
        int nBalanceValue = 0;

        if( CGame.GameMode.Single == mode )
        {
            nBalanceValue = _SingleData[(int)type,index];
        }
        else if( CGame.GameMode.Network == mode )
        {
            nBalanceValue = _NetworkData[(int)type, (int)channel, index];
        }

        return nBalanceValue;
    }

    private static void LoadSingleGameData( string path )
    {
        int nIndex          = 0;
        int nGameType       = 0;
        
        // Resources.Load takes the path without a file extension, and the XML text is then parsed
        // from memory.
        TextAsset txtAsset  = (TextAsset) Resources.Load(path, typeof(TextAsset));
       
        XmlTextReader reader = new XmlTextReader(new StringReader(txtAsset.text));
        // With no resolver, DTDs and external entities are not fetched during parsing.
        reader.XmlResolver = null;
        // Consumes the root element's start tag, so the loop below sees only its descendants.
        reader.ReadStartElement();

        while (reader.Read())
        {
            if (reader.NodeType == XmlNodeType.Element)
            {
                if (reader.Name == "GameType")
                {
                    // Only the type Arrange3 changes nGameType. An unknown type keeps the previous
                    // value, which starts at 0.
                    string strType = reader.GetAttribute("type");

                    if (strType == "Arrange3")
                    {
                        nGameType = (int)CGame.GameType.Arrange3;
                    }
                }
                else if (reader.Name == "Item")
                {
                    // int.Parse throws if id or value is missing or not a number, so every Item
                    // needs both attributes. The id is used directly as the column, with no range
                    // test in this loader.
                    nIndex = int.Parse(reader.GetAttribute("id"));
                    _SingleData[nGameType, nIndex] = int.Parse(reader.GetAttribute("value"));
                }
            }
        }

        reader.Close();
    }

    private static void LoadBattleGameData(string path, int channel)
    {
        int nIndex          = 0;
        int nGameType       = 0;
        
        TextAsset txtAsset  = (TextAsset) Resources.Load(path, typeof(TextAsset));
       
        XmlTextReader reader = new XmlTextReader(new StringReader(txtAsset.text));
        reader.XmlResolver = null;
        reader.ReadStartElement();

        while (reader.Read())
        {
            if (reader.NodeType == XmlNodeType.Element)
            {
                if (reader.Name == "GameType")
                {
                    string strType = reader.GetAttribute("type");

                    if (strType == "Arrange3")
                    {
                        nGameType = (int)CGame.GameType.Arrange3;
                    }
                }
                else if (reader.Name == "Item")
                {
                    nIndex = int.Parse(reader.GetAttribute("id"));

                    // Ids at or beyond balanceMax are combo data and are skipped here;
                    // LoadBattleAttackComboData reads them.
                    if ( nIndex < (int)NetDataIndex.balanceMax )
                    {
                        _NetworkData[nGameType, channel, nIndex] = int.Parse(reader.GetAttribute("value"));
                    }
                }
            }
        }

        reader.Close();
    }
    
    /// <summary>
    /// Fills data[channel, combo, slot] from the combo items in one channel's file. The caller
    /// creates and sizes data.
    /// </summary>
    public static void LoadBattleAttackComboData( ref int[,,] data, int channel )
    {
        int nIndex          = 0;
        int nGameType       = 0;
        int nComboIndex     = -1;
        int nCountIndex     = 0;

        TextAsset txtAsset  = (TextAsset) Resources.Load(_strFileNameChannel[channel], typeof(TextAsset));
        
        XmlTextReader reader = new XmlTextReader(new StringReader(txtAsset.text));
        reader.XmlResolver = null;
        reader.ReadStartElement();

        while (reader.Read())
        {
            if (reader.NodeType == XmlNodeType.Element)
            {
                if (reader.Name == "GameType")
                {
                    string strType = reader.GetAttribute("type");

                    if (strType == "Arrange3")
                    {
                        nGameType = (int)CGame.GameType.Arrange3;
                    }
                }
                else if (reader.Name == "Item")
                {
                    nIndex = int.Parse(reader.GetAttribute("id"));

                    if ( nIndex >= (int)NetDataIndex.balanceMax )
                    {
                        // Combo items come in runs of nine starting at id 26 (balanceMax), and
                        // each id whose offset from 26 is a multiple of 9 starts a new row.
                        // Example: ids 26 to 34 fill row 0, slots 0 to 8, and id 35 starts row 1
                        // at slot 0. Ids must be ascending and contiguous from 26; otherwise the
                        // first write would use row -1 or the slots would shift.
                        if( (nIndex - (int)NetDataIndex.balanceMax) % 9 == 0 )
                        {
                            nComboIndex++;
                            nCountIndex = 0;
                        }
                        
                         data[channel, nComboIndex, nCountIndex] = int.Parse(reader.GetAttribute("value"));
                         nCountIndex++;
                    }
                }
            }
        }

        reader.Close();
    }
    
    //싱글 모드의 피버존 증가 시 처리하는 부분
    public static void CopyFeverAmountData( ref int[,] data, CGame.GameType type )
    {
        // Copies the nine values feverGaugeIncAmount0 to feverGaugeIncAmount8 (indexes 22 to 30)
        // into data[type, 0] through data[type, 8], so the second dimension of data needs at least
        // nine slots.
        int nTargetIndex = 0;
        for ( int nIndex = (int)SingleDataIndex.feverGaugeIncAmount0 ; nIndex <= (int)SingleDataIndex.feverGaugeIncAmount8 ; ++nIndex )
        {
            data[(int)type,nTargetIndex] = _SingleData[(int)type,nIndex];
            ++nTargetIndex;
        }
    }
 }
