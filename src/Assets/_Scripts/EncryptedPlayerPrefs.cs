/*
 * Saves the game's settings, achievement counts, game in progress and high score list through
 * PlayerPrefs, writing beside each value a check made from its key, the value and keys. Records
 * are split into numbered fields (myGameData0, myGameData1 and so on). A record of several fields
 * can therefore come back with some fields defaulted, or, for the game save, as absent as a whole.
 * The game save and the high scores are kept apart per GameInfo.gameMode. keys must be set before
 * any read or write, since every check joins it in.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

//PlayerPrefs에 값을 저장하고, 값과 keys로 만든 검사값을 함께 저장한다.
//검사값이 맞지 않는 값은 저장된 적이 없는 것으로 읽는다.
public static class EncryptedPlayerPrefs
{
	//암호 키, GameInfo.InitEncryptedPlayerPrefs에서 초기화
	public static string[] keys;
	
	//플레이어 설정
	public static void GetMyGameData()
	{
		GameInfo.playerName = GetField("myGameData", 0, string.Empty);
		// Each field falls back on its own default. bool.Parse takes the True and False strings
		// that SetMyGameData writes with ToString.
		GameInfo.soundsOn = bool.Parse(GetField("myGameData", 1, bool.TrueString));
		GameInfo.musicOn = bool.Parse(GetField("myGameData", 2, bool.TrueString));
		GameInfo.showHelpLineUp = bool.Parse(GetField("myGameData", 3, bool.TrueString));
		GameInfo.showHelpSwitchUp = bool.Parse(GetField("myGameData", 4, bool.TrueString));
		GameInfo.showHelpDrawnUp = bool.Parse(GetField("myGameData", 5, bool.TrueString));
	}
	
	public static void SetMyGameData()
	{
		SetData("myGameData", new string[] { GameInfo.playerName, GameInfo.soundsOn.ToString(), GameInfo.musicOn.ToString(),
			GameInfo.showHelpLineUp.ToString(), GameInfo.showHelpSwitchUp.ToString(), GameInfo.showHelpDrawnUp.ToString() }, GameInfo.myGameDataLength);
	}
	
	//게임센터 도전과제 카운트
	public static void GetAchievements()
	{
		GameInfo.acquireGoldeneggCount = int.Parse(GetField("achievements", 0, "0"));
		GameInfo.cureZombieCount = int.Parse(GetField("achievements", 1, "0"));
		GameInfo.chickshatchedCount = int.Parse(GetField("achievements", 2, "0"));
		GameInfo.lineUPFinalWave = int.Parse(GetField("achievements", 3, "0"));
		GameInfo.switchUpFinalWave = int.Parse(GetField("achievements", 4, "0"));
		GameInfo.drawnUPFinalWave = int.Parse(GetField("achievements", 5, "0"));
	}
	
	public static void SetAchievements()
	{
		SetData("achievements", new string[] { GameInfo.acquireGoldeneggCount.ToString(), GameInfo.cureZombieCount.ToString(),
			GameInfo.chickshatchedCount.ToString(), GameInfo.lineUPFinalWave.ToString(), GameInfo.switchUpFinalWave.ToString(),
			GameInfo.drawnUPFinalWave.ToString() }, GameInfo.achievementsDataLength);
	}
	
	//현재 게임모드의 진행 중인 게임
	//점수, 웨이브, 클리어 횟수, 남은 시간, 골든 에그 수, 빈 껍질 행렬, 계란판
	public static void SetGameSave()
	{
		// The board is flattened row by row: with 7 columns, cell (2, 3) goes to 2 * 7 + 3 = 17.
		// An egg becomes six values joined by '|', an empty cell becomes an empty string, and the
		// cells are joined with '#'.
		string[] cells = new string[GameInfo.maxShell.row * GameInfo.maxShell.col];
		for (int row=0; row<GameInfo.maxShell.row; row++)
		{
			for (int col=0; col<GameInfo.maxShell.col; col++)
			{
				string cell = string.Empty;
				if (GameInfo.shellBox[row, col])
				{
					EggController egg = GameInfo.shellBox[row, col].GetComponent(typeof(EggController)) as EggController;
					cell = egg.model + "|" + egg.status + "|" + egg.timer + "|" + egg.itemTimer + "|" + egg.pupilsTimer + "|" + egg.yawnTimer;
				}
				cells[row * GameInfo.maxShell.col + col] = cell;
			}
		}
		SetData(GameSaveKey(), new string[] { GameInfo.currentScore.ToString(), GameInfo.currentWave.ToString(),
			GameInfo.clearCount.ToString(), GameInfo.globalTimer.ToString(), GameInfo.itemCount.ToString(),
			GameInfo.emptyShell.row.ToString(), GameInfo.emptyShell.col.ToString(), string.Join("#", cells) }, GameInfo.gameSaveLength);
	}
	
	public static void GetGameSave()
	{
		// A missing or altered field makes the whole save count as absent, and the game is marked
		// new. On success, newGame is left as it was.
		string[] data = GetData(GameSaveKey(), GameInfo.gameSaveLength);
		if (data == null)
		{
			GameInfo.newGame = true;
			return;
		}
		GameInfo.currentScore = int.Parse(data[0]);
		GameInfo.currentWave = int.Parse(data[1]);
		GameInfo.clearCount = int.Parse(data[2]);
		GameInfo.globalTimer = float.Parse(data[3]);
		GameInfo.itemCount = int.Parse(data[4]);
		GameInfo.emptyShell.row = int.Parse(data[5]);
		GameInfo.emptyShell.col = int.Parse(data[6]);
		// Empty cells come back as empty strings in saveEggData.
		string[] cells = data[7].Split('#');
		GameInfo.saveEggData = new string[GameInfo.maxShell.row, GameInfo.maxShell.col];
		for (int row=0; row<GameInfo.maxShell.row; row++)
		{
			for (int col=0; col<GameInfo.maxShell.col; col++)
			{
				GameInfo.saveEggData[row, col] = cells[row * GameInfo.maxShell.col + col];
			}
		}
	}
	
	public static bool FindGameSave()
	{
		return GetData(GameSaveKey(), GameInfo.gameSaveLength) != null;
	}
	
	public static void DeleteGameSave()
	{
		for (int i=0; i<GameInfo.gameSaveLength; i++)
		{
			DeleteKey(GameSaveKey() + i);
		}
	}
	
	//현재 게임모드의 최고 점수 목록, 높은 점수부터: 이름|점수|이어하기 여부
	public static string[] GetHiScoresData()
	{
		string list = GetString(HiScoresKey(), string.Empty);
		if (list == string.Empty)
		{
			return new string[0];
		}
		return list.Split('\n');
	}
	
	public static void SetHiScoresData()
	{
		List<string> list = new List<string>(GetHiScoresData());
		// GetMyRank counts saved scores at or above the current one, so ties go first. With 500,
		// 300, 300 saved, a new 300 is rank 4 and is inserted at index 3. The last field is 0 for
		// a new game and 1 otherwise.
		list.Insert(GetMyRank() - 1, GameInfo.playerName + "|" + GameInfo.currentScore + "|" + (GameInfo.newGame ? "0" : "1"));
		SetString(HiScoresKey(), string.Join("\n", list.ToArray()));
		// Also writes the name straight to myGameData0, the field GetMyGameData reads as
		// playerName.
		SetString("myGameData0", GameInfo.playerName);
	}
	
	//현재 점수의 순위, 1위부터
	public static int GetMyRank()
	{
		int rank = 1;
		foreach (string entry in GetHiScoresData())
		{
			if (int.Parse(entry.Split('|')[1]) >= GameInfo.currentScore)
			{
				rank++;
			}
		}
		return rank;
	}
	
	static string GameSaveKey()
	{
		// For mode 1 this gives gameSave1_, whose fields are gameSave1_0, gameSave1_1 and onward.
		// High scores use a single key per mode.
		return "gameSave" + (int)GameInfo.gameMode + "_";
	}
	
	static string HiScoresKey()
	{
		return "hiScores" + (int)GameInfo.gameMode;
	}
	
	static void SetData(string key, string[] data, int length)
	{
		for (int i=0; i<length; i++)
		{
			SetString(key + i, data[i]);
		}
	}
	
	//하나라도 저장되지 않았다면 null
	static string[] GetData(string key, int length)
	{
		string[] data = new string[length];
		for (int i=0; i<length; i++)
		{
			// A null default tells a missing or failing field apart from a stored one.
			data[i] = GetString(key + i, null);
			if (data[i] == null)
			{
				return null;
			}
		}
		return data;
	}
	
	static string GetField(string key, int index, string defaultValue)
	{
		return GetString(key + index, defaultValue);
	}
	
	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.SetString(key + "_check", Check(key, value));
	}
	
	public static string GetString(string key, string defaultValue)
	{
		// A key that is there but whose check does not match is read as if it had never been
		// saved.
		if (!PlayerPrefs.HasKey(key))
		{
			return defaultValue;
		}
		string value = PlayerPrefs.GetString(key);
		if (PlayerPrefs.GetString(key + "_check") != Check(key, value))
		{
			return defaultValue;
		}
		return value;
	}
	
	public static void DeleteKey(string key)
	{
		PlayerPrefs.DeleteKey(key);
		PlayerPrefs.DeleteKey(key + "_check");
	}
	
	static string Check(string key, string value)
	{
		// MD5 over the UTF-8 of key, value and all of keys, each on its own line, returned as an
		// uppercase hex string. Taking the key in means a value copied under another key fails its
		// check.
		byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(key + "\n" + value + "\n" + string.Join("\n", keys)));
		return Convert.ToHexString(hash);
	}
}
