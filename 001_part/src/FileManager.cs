/*
 * Persists a small set of player settings and progress as a line-oriented text file that stays
 * DES-encrypted on disk. Save writes Document and SaveData values one per line and then encrypts
 * the file in place. Load decrypts it in place, reads the same lines back in the same order and
 * encrypts it again, so the writer and the reader must be edited together. Paths resolve under the
 * data folder in the editor or web player and under the persistent data folder on devices.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public sealed class FileManager
{
	/// <summary>
	/// Key for Encrypt and Descrypt of the save file; its ASCII bytes become both the DES key and
	/// the IV, so it must be exactly eight ASCII characters.
	/// </summary>
	public static string strFileCode = "FILEKEY1";
	public static string strFileCode2 = "FILEKEY2";
	/// <summary>
	/// 파일이 추가 될때마다 여기다 추가해 줍니다.
	/// </summary>
	public static string[] FileName = new string[] {"/Balancing.sav",
													"/AP.sav"
	};	 //enum type과 순서대로 입력합니다.
	
	/// <summary>
	/// Free iPhone builds get their own bundle name, every other listed build type shares one name,
	/// and only an unlisted type falls through to the last name.
	/// </summary>
	public static string AppName
	{
		get{
			if(Document.appType == eApplicationType.RealServer_iPhone_Free || Document.appType == eApplicationType.TestServer_iPhone_Free)
			{
				return "/PuzzleVSFree.app";
			}
			else if(Document.appType == eApplicationType.RealServer_iPhone_Paid || Document.appType == eApplicationType.TestServer_iPhone_Paid)
			{
				return "/APFNetwork.app";
			}
			else if(Document.appType == eApplicationType.RealServer_Android_Free_Google || Document.appType == eApplicationType.TestServer_Android_Free_Google)
			{
				return "/APFNetwork.app";
			}
			else if(Document.appType == eApplicationType.RealServer_Android_Free_Google_China || Document.appType == eApplicationType.TestServer_Android_Free_Google_China)
			{
				return "/APFNetwork.app";
			}
			else if(Document.appType == eApplicationType.RealServer_Android_Free_Tstore || Document.appType == eApplicationType.TestServer_Android_Free_Tstore)
			{
				return "/APFNetwork.app";
			}
			else if(Document.appType == eApplicationType.RealServer_Android_Free_OllehMarket || Document.appType == eApplicationType.TestServer_Android_Free_OllehMarket)
			{
				return "/APFNetwork.app";
			}
            else if (Document.appType == eApplicationType.RealServer_Android_Free_OZstore || Document.appType == eApplicationType.TestServer_Android_Free_OZstore)
            {
                return "/APFNetwork.app";
            }
			else
			{
				return "/PuzzleVS.app";
			}
		}
	}
	
	public static string _strSaveFileExtension = ".sav";
	
	private FileManager()
	{
	}
	
	private static FileManager _instance = new FileManager();
	public static FileManager Instance
	{
		get{
			return _instance;
		}
	}
	
	public static void Init()
	{
	}
	
	/// <summary>
	/// In the editor or web player the file sits under dataPath, on devices under
	/// persistentDataPath; the file name entry already starts with a slash.
	/// </summary>
	public static string GetPath(FileManagerType eType)
	{
		string strPath = string.Empty;

		if (Application.isEditor || Application.isWebPlayer)
		{
			strPath = Application.dataPath + FileName[(int)eType];
		}
		else
		{
			strPath = Application.persistentDataPath + FileName[(int)eType];
		}
		
		return strPath;
	}
	
	/// <summary>
	/// Same root choice as the overload above, but takes a bare file name and inserts the
	/// separating slash itself.
	/// </summary>
	public static string GetPath(string fileName)
	{
		string strPath = string.Empty;

		if (Application.isEditor || Application.isWebPlayer)
		{
			strPath = Application.dataPath + "/" + fileName;
		}
		else
		{
			strPath = Application.persistentDataPath + "/" + fileName;
		}
		
		return strPath;
	}
	
	/// <summary>
	/// A missing file leaves every value untouched, so the defaults set before the call stay in
	/// effect; the BALANCING case does nothing either way.
	/// </summary>
	public static void Load(FileManagerType eType)
	{
		string path = GetPath(eType);
		bool createUserInfo = File.Exists(path);
		
		if (createUserInfo)
		{
			switch (eType)
			{
				case FileManagerType.BALANCING:								break;
				case FileManagerType.SAVE:		LoadingGameData();		break;
			}
		}
		
	}
	
	public static void Save(FileManagerType eType)
	{
		switch (eType)
		{
			case FileManagerType.BALANCING:		break;
			case FileManagerType.SAVE:		SaveGameData();		break;
		}
	}
	
	public static void DeleteFile(string path)
	{
		if (File.Exists(path))
		{
			File.Delete(path);
		}
	}
	
	
	public static bool IsExistFile(string path)
	{
		return File.Exists(path);
	}
	
	public static void DeleteFile(FileManagerType eType)
	{
		string path = GetPath(FileManagerType.SAVE);
		DeleteFile(path);
	}
	
	/// <summary>
	/// The line order here is the file format: LoadingGameData reads the same lines in the same
	/// sequence. Adding, removing or reordering a line needs the matching change there, and values
	/// appended after the current tail still let shorter files load.
	/// </summary>
	private static bool SaveGameData()
	{
		string path = GetPath(FileManagerType.SAVE);

		if (!File.Exists(path))
		{
			StreamWriter sw = File.CreateText(path);
			sw.Close();
		}

		FileStream file = File.OpenWrite(path);
		StreamWriter writer = new StreamWriter(file);
		writer.WriteLine(Document.bAgreement);
		writer.WriteLine(Document.bFirstConnect);
		
		int i=0;
		// One boolean line per tutorial entry, so the count follows Status.Length; changing that
		// length shifts every later line of files saved before the change.
		for(;i<Document.myTutorial.Status.Length;i++)
			writer.WriteLine(Document.myTutorial.Status[i]);
		
		writer.WriteLine(Document.myTutorial.IsCompleteGameTutorialSave());
		
		writer.WriteLine((int)Document.currentLanguage);
		writer.WriteLine(Document.nSoundOnOff);
		writer.WriteLine(Document.myNickName);
		writer.WriteLine(Document.currentHubUID);
		
		// The server best values are written here, and LoadingGameData reads these three lines
		// into the local best fields.
		writer.WriteLine(SaveData.myInfo.singleGame.nServerBestGameScore);
		writer.WriteLine(SaveData.myInfo.singleGame.nServerBestComboCnt);
		writer.WriteLine(SaveData.myInfo.singleGame.nServerBestLevel);
		
		writer.WriteLine(SaveData.myInfo.character.costumeInfo.charID);
		for(i=0;i<SaveData.myInfo.character.costumeInfo.costumeID.Length;i++)
			writer.WriteLine(SaveData.myInfo.character.costumeInfo.costumeID[i]);
		
		// WriteLine of "\n" emits two line breaks, giving two empty lines that the loader skips
		// with two ReadLine calls before the mission tutorial value.
		writer.WriteLine("\n");
		
		writer.WriteLine((int)Document.missionTutorial);
		writer.WriteLine(Document.nVibrateOnOff);
		
		writer.WriteLine("\n");

		writer.Close();
		file.Close();
		
		// Until this runs the file holds plain text; afterwards it holds DES ciphertext under
		// strFileCode, the form LoadingGameData expects.
		Encrypt(strFileCode, path);
		
		return true;
	}
	
	private static bool LoadingGameData()
	{
		string path = GetPath(FileManagerType.SAVE);

		if (!File.Exists(path)) {
			StreamWriter sw = File.CreateText(path);
			sw.Close();
		}
		else
		{
			// Decrypts in place, so the file on disk is plain text until the Encrypt call at the
			// end; an exception from the conversions above the try block leaves it that way.
			Descrypt(strFileCode, path);
		}
		
		FileStream file = File.OpenRead(path);
		StreamReader reader = new StreamReader(file);
		
		// Convert.ToBoolean and Convert.ToInt32 turn a null line, read past the end of a short
		// file, into false or 0, while a non-empty unparseable line throws FormatException.
		Document.bAgreement = Convert.ToBoolean(reader.ReadLine());
		Document.bFirstConnect = Convert.ToBoolean(reader.ReadLine());

		int i=0;
		for(;i<Document.myTutorial.Status.Length;i++)
		{
			bool bTutorialComplete = Convert.ToBoolean(reader.ReadLine());
			if(bTutorialComplete)
				Document.myTutorial.CompleteTutorial(i);
		}
		
		Document.myTutorial.gameTutorialComplete = Convert.ToBoolean(reader.ReadLine());
		
		// Language, nickname and hub UID go into SaveData.myInfo rather than back into the
		// Document fields they were saved from.
		SaveData.myInfo.eLanguage = (eLanguageType)Convert.ToInt32(reader.ReadLine());
		// Goes through the setter, so a stored 1 plays the sound-on cue if the main menu or game
		// menu is current.
		Document.nSoundOnOff = Convert.ToInt32(reader.ReadLine());
		SaveData.myInfo.szNickName = reader.ReadLine();
		SaveData.myInfo.nHubUID = Convert.ToInt64(reader.ReadLine());
		SaveData.myInfo.singleGame.nLocalBestGameScore = Convert.ToInt32(reader.ReadLine());
		SaveData.myInfo.singleGame.nLocalBestComboCnt = Convert.ToInt32(reader.ReadLine());
		SaveData.myInfo.singleGame.nLocalBestLevel = Convert.ToInt32(reader.ReadLine());
		
		// PutOnChar takes the character line, then PutOnItem runs once per costume slot, the same
		// count the save loop wrote.
		SaveData.myInfo.character.costumeInfo.PutOnChar(Convert.ToInt32(reader.ReadLine()));
		for(i=0;i<SaveData.myInfo.character.costumeInfo.costumeID.Length;i++)
			SaveData.myInfo.character.costumeInfo.PutOnItem(Convert.ToInt32(reader.ReadLine()));
		
		// Guards the trailing fields: a shorter file gives null here and keeps the current mission
		// tutorial and vibration values, while a non-numeric line resets both to 0.
		try
		{
			reader.ReadLine();
			reader.ReadLine();

			string readVal = reader.ReadLine();
			if (readVal != null && readVal != string.Empty)
			{
				Document.missionTutorial = (byte) Convert.ToInt32(readVal);
				
				readVal = reader.ReadLine();
				// A null line passes this check and converts to 0, which turns vibration off.
				if (readVal != string.Empty)
				{
					Document.nVibrateOnOff = Convert.ToInt32(readVal);
				}
			}
		}
		catch (Exception)
		{
			Document.missionTutorial = 0;
			Document.nVibrateOnOff = 0;
		}

		reader.Close();
		file.Close();

		// Encrypts again with the same key, so the next load finds ciphertext.
		Encrypt(strFileCode, path);
		
		return true;
	}
	
	/// <summary>
	/// Reads the whole file and writes back DES ciphertext in CBC mode with PKCS7 padding, the
	/// SymmetricAlgorithm defaults. Output length is the input rounded up to the next multiple of
	/// 8, plus a full block when already aligned: 100 bytes become 104, and 96 also become 104.
	/// </summary>
	public static void Encrypt(string strKey, string strFilepath)
	{
		byte[] dkey = Encoding.ASCII.GetBytes(strKey);		//입력된 key 문자열을 Bit형식으로 변환한다.		
        byte[] dvalue;       	
		
		FileStream fs = new FileStream(strFilepath, FileMode.Open, FileAccess.Read, FileShare.None);  //암호화 할 파일을 FileStream 형식으로 준비       
		
		DESCryptoServiceProvider cryptDES = new DESCryptoServiceProvider();//DES 객체 생성 
		cryptDES.Key = dkey;      //설정할 Key 값을 입력       
		cryptDES.IV = dkey;       //Cipher Block Chaining에서는 초기화 벡터(초기 벡터)라는것이 별도로 필요한데 Key와 IV(초기버퍼)를 동일하게 설정한다.       
		MemoryStream memoryStream = new MemoryStream();     //결과가 저장될 memoryStream 생성 
		CryptoStream crypto = new CryptoStream(memoryStream, cryptDES.CreateEncryptor(), CryptoStreamMode.Write);      //결과를 버퍼에 쓸수있게 하도록(Write) CryptoStramㅇ에 체인을 설정한다.       
		
		dvalue = new byte[fs.Length];   //고급 암호화를하기 위해 파일의 크기 만큼 byte 배열 생성       
		fs.Read(dvalue, 0, dvalue.Length);   //파일을 읽어둔다.      
		fs.Close();       
		crypto.Write(dvalue, 0, dvalue.Length);    //Cryptostream의 버퍼에 비밀번호 명령어 set을 써서 암호화 한다.       
		crypto.FlushFinalBlock();     //암호화가 완료 되면 최종 버퍼를 비우고       

        FileStream secfs = new FileStream(strFilepath, FileMode.Truncate, FileAccess.Write, FileShare.Read);   //암호화된 데이터는 덧쓰기를 한다.       
		// GetBuffer can be longer than the data written, so only memoryStream.Length bytes are
		// copied.
		secfs.Write(memoryStream.GetBuffer(), 0, (int) memoryStream.Length);    //memoryStream에 있는 결과를 그대로 덮어씌운다.      
		secfs.Flush();
		secfs.Close();   //Stream은 닫아준다.
	}
	
	/// <summary>
	/// Reverses Encrypt with the same key-as-IV setup, so the key must match the one used to
	/// encrypt; FlushFinalBlock strips the padding, so the plain text returns at its original
	/// length.
	/// </summary>
	public static void Descrypt(string strKey, string strFilepath)
	{

        byte[] dkey = Encoding.ASCII.GetBytes(strKey);     //입력된 key 문자열을 Bit형식으로 변환한다.
        byte[] dvalue;

        FileStream fs = new FileStream(strFilepath, FileMode.Open, FileAccess.Read, FileShare.None);  //복호화 할 파일을 FileStream 형식으로 준비       

        DESCryptoServiceProvider cryptDES = new DESCryptoServiceProvider();//DES 객체 생성 
        cryptDES.Key = dkey;      //설정할 Key 값을 입력       
        cryptDES.IV = dkey;       //Cipher Block Chaining에서는 초기화 벡터(초기 벡터)라는것이 별도로 필요한데 Key와 IV(초기버퍼)를 동일하게 설정한다.       
        MemoryStream memoryStream = new MemoryStream();     //결과가 저장될 memoryStream 생성 
        CryptoStream crypto = new CryptoStream(memoryStream, cryptDES.CreateDecryptor(), CryptoStreamMode.Write);      //결과를 버퍼에 쓸수있게 하도록(Write) CryptoStramㅇ에 체인을 설정한다.       

        dvalue = new byte[fs.Length];   //파일의 크기 만큼 byte 배열 생성       
        fs.Read(dvalue, 0, dvalue.Length);   //파일을 읽어둔다.      
        fs.Close();
        crypto.Write(dvalue, 0, dvalue.Length);    //Cryptostream의 버퍼에 써서 복호화 한다.       
        crypto.FlushFinalBlock();     //복호화가 완료 되면 최종 버퍼를 비우고       

        // Truncate drops the longer ciphertext before the shorter plain text is written, so no
        // stale bytes remain at the end.
        FileStream secfs = new FileStream(strFilepath, System.IO.FileMode.Truncate, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);   //복호화된 데이터는 덧쓰기를 한다.       
        secfs.Write(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);    //memoryStream에 있는 결과를 그대로 덮어씌운다.      
        secfs.Flush();
        secfs.Close();   //Stream은 닫아준다.
	}
}
