/*
 * Keeps one top-ten list per mode in PlayerPrefs, with each slot spread over five keys built by
 * GetKey. GetRankInfo and SetRankInfo read and write a slot. GetRank walks the list to find where
 * a score belongs, and SaveRank uses it to shift the lower slots down and write the new entry,
 * then flushes to disk.
 */
using UnityEngine;

/// <summary>
/// モードごとのランキング(上位10件)を PlayerPrefs に保存して読み出す。
/// キーは "RANK_{モード}_{順位}_" に SETTING / SCORE / SOUL / NAME / HERO を付けたもの。
/// 空いている順位は isSetting 0、名前 ""、スコアとソウル "0"、heroIndex 0 で返る。
/// </summary>
public class ScoreManager : MonoBehaviour {

	const int RANK_COUNT = 10;		//保存する順位の数

	/// <summary>
	/// 1件分のランキング情報。score と soulCount は10進の文字列。
	/// </summary>
	public struct SScoreInfo {
		public int isSetting;		//1 : 登録済み
		public int mode;
		public string score;
		public string soulCount;
		public string name;
		public int heroIndex;

		public void Clear() {
			isSetting = 0;
			mode = 0;
			score = "0";
			soulCount = "0";
			name = string.Empty;
			heroIndex = 0;
		}
	}

	/// <summary>
	/// そのモードの1位のスコア。まだ誰もいなければ "0"。
	/// </summary>
	public string GetHighScore(int mode) {
		// Reads slot 0, which returns the cleared default "0" when nothing is saved for the mode.
		return GetRankInfo(mode, 0).score;
	}

	/// <summary>
	/// score が入る順位(0～9)。同じスコアは先に登録された方が上。10件の中に入らなければ 10。
	/// </summary>
	public int GetRank(int mode, ulong score) {
		for (int i = 0; i < RANK_COUNT; i++) {
			SScoreInfo info = GetRankInfo(mode, i);
			// Scores are compared as ulong parsed from the stored decimal strings. A tie does not
			// pass an existing entry. Example: 500, 300, 300 with a new 300 gives rank 3. The
			// first empty slot is always taken.
			if (info.isSetting == 0 || ulong.Parse(info.score) < score) {
				return i;
			}
		}
		return RANK_COUNT;
	}

	public SScoreInfo GetRankInfo(int mode, int index) {
		SScoreInfo info = new SScoreInfo();
		info.Clear();
		string key = GetKey(mode, index);
		// A slot that was never written reads as 0 from GetInt, so it comes back cleared.
		info.isSetting = PlayerPrefs.GetInt(key + "SETTING");
		if (info.isSetting == 0) {
			return info;
		}
		// mode is filled in from the argument, not read from storage.
		info.mode = mode;
		info.score = PlayerPrefs.GetString(key + "SCORE");
		info.soulCount = PlayerPrefs.GetString(key + "SOUL");
		info.name = PlayerPrefs.GetString(key + "NAME");
		info.heroIndex = PlayerPrefs.GetInt(key + "HERO");
		return info;
	}

	/// <summary>
	/// info をスコアの順位に入れて、下の順位を1つずつずらす。10位からあふれた分は消える。
	/// 名前の後ろの空き('\0' や ' ')は保存しない。
	/// </summary>
	public void SaveRank(int mode, SScoreInfo info) {
		// info.score must be a decimal string that fits a ulong, otherwise ulong.Parse throws
		// before anything is written.
		int rank = GetRank(mode, ulong.Parse(info.score));
		if (rank >= RANK_COUNT) {
			return;
		}

		// Copying from the bottom up means each step reads a slot that has not yet been
		// overwritten. Example: for rank 2, slot 9 takes 8, and so on until slot 3 takes 2. The
		// old tenth entry is lost, and empty slots are copied as empty.
		for (int i = RANK_COUNT - 1; i > rank; i--) {
			SetRankInfo(mode, i, GetRankInfo(mode, i - 1));
		}

		info.isSetting = 1;
		info.mode = mode;
		info.name = info.name.TrimEnd('\0', ' ');
		SetRankInfo(mode, rank, info);
		// Without this call, the new ranking could be lost if the game exits before PlayerPrefs is
		// written out.
		PlayerPrefs.Save();
	}

	private void SetRankInfo(int mode, int index, SScoreInfo info) {
		string key = GetKey(mode, index);
		// All five keys are written even for an empty slot, which stores score "0" and an empty
		// name.
		PlayerPrefs.SetInt(key + "SETTING", info.isSetting);
		PlayerPrefs.SetString(key + "SCORE", info.score);
		PlayerPrefs.SetString(key + "SOUL", info.soulCount);
		PlayerPrefs.SetString(key + "NAME", info.name);
		PlayerPrefs.SetInt(key + "HERO", info.heroIndex);
	}

	private string GetKey(int mode, int index) {
		// Example: mode 1, index 3 gives "RANK_1_3_", so the score key becomes "RANK_1_3_SCORE".
		return "RANK_" + mode.ToString() + "_" + index.ToString() + "_";
	}
}
