/*
 * Holds one SaveData, built on the first read of data and shared by the whole program. That first
 * read fills both flag arrays from PlayerPrefs strings. Save writes each array back as one '1' or
 * '0' character per flag, so the next run's first read restores them. tempData is never written
 * out and lasts only while the program runs.
 */
using UnityEngine;

/// <summary>
/// tempData carries values between scenes while the program runs; stageData is the challenge
/// progress, read from PlayerPrefs on first use and written by Save().
/// </summary>
public static class SaveLoad {
	private const string STAGE_KEY = "StageClearFlag";
	private const string AREA_KEY = "AreaReleaseFlag";
	private const int STAGE_MAX = 99;							//ChallengeSelectManager.stageNoList の数
	private const int AREA_MAX = 11;							//９ステージで１エリア

	public class TempData {
		public int shotType;
		public bool productionSkip;
		public int selectedArrayNum;
		public int selectedStage = 1;							//1から数えるステージ番号 (選ぶ前は1)
		public bool nextButton;
	}

	public class StageData {
		public bool[] stageClearFlag = new bool[STAGE_MAX];
		public bool[] areaReleaseFlag = new bool[AREA_MAX];
	}

	public class SaveData {
		public TempData tempData = new TempData();
		public StageData stageData = new StageData();
	}

	private static SaveData saveData;

	public static SaveData data {
		get {
			if (saveData == null) {
				saveData = new SaveData();
				Read(PlayerPrefs.GetString(STAGE_KEY, string.Empty), saveData.stageData.stageClearFlag);
				Read(PlayerPrefs.GetString(AREA_KEY, string.Empty), saveData.stageData.areaReleaseFlag);
			}
			return saveData;
		}
	}

	public static void Save () {
		PlayerPrefs.SetString(STAGE_KEY, Write(data.stageData.stageClearFlag));
		PlayerPrefs.SetString(AREA_KEY, Write(data.stageData.areaReleaseFlag));
	}

	private static void Read (string saved, bool[] flags) {
		// A missing key gives an empty string and leaves every flag false. A saved string of 5
		// characters sets only the first 5 of 99 stage flags, and extra characters are ignored.
		// Any character but '1' reads as false.
		for (int i = 0; i < saved.Length && i < flags.Length; i++) {
			flags[i] = saved[i] == '1';
		}
	}

	private static string Write (bool[] flags) {
		char[] text = new char[flags.Length];
		for (int i = 0; i < flags.Length; i++) {
			text[i] = flags[i] ? '1' : '0';
		}
		return new string(text);
	}
}
