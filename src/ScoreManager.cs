/*
 * Keeps one play's counts and score in static fields shared by all scripts, so InitGamePlay must
 * run before each play to clear them. Each hit raises hitCount and the combo and scores by its
 * timing error; each miss ends the combo. CheckRank turns a score into 0 to 5 stars against
 * GetMaxScore, where every pose is perfect.
 */
using UnityEngine;
using System;

[Serializable]
public class ScoreManager : MonoBehaviour
{
	public static bool isBattle;
	public static int correctCount;
	public static int playingMusicID;
	public static int playingMusicTotalPose;
	public static int totalScore;
	public static int hitCount;
	public static int missCount;
	public static int maxCombo;
	
	// a pose pressed within this many seconds of its time earns the most
	public static float perfectError = 0.1f;
	public static int perfectScore = 100;
	public static int goodScore = 50;
	public static int lateScore = 20;
	
	public static void InitGamePlay ()
	{
		correctCount = 0;
		totalScore = 0;
		hitCount = 0;
		missCount = 0;
		maxCombo = 0;
	}
	
	public static void AddScoreByError (float error)
	{
		hitCount++;
		correctCount++;
		if (correctCount > maxCombo)
			maxCombo = correctCount;
		// Worked values: an error of 0.05 scores 100, 0.2 scores 50 because it is within three
		// times perfectError, and 0.5 scores 20.
		if (error <= perfectError)
			totalScore += perfectScore;
		else if (error <= perfectError * 3)
			totalScore += goodScore;
		else
			totalScore += lateScore;
	}
	
	public static void PlayerMiss ()
	{
		missCount++;
		correctCount = 0;
	}
	
	public static int GetMaxScore ()
	{
		// For example, 20 poses give a best score of 2000.
		return playingMusicTotalPose * perfectScore;
	}
	
	// 0 to 5 stars by the share of the best score
	public static int CheckRank (int score, int maxScore)
	{
		if (maxScore <= 0)
			return 0;
		// The maxScore check above keeps this from dividing by zero. For example, 1500 of 2000
		// gives 0.75 and 4 stars, and 300 of 2000 gives 0.15 and 0 stars.
		float share = (float)score / maxScore;
		if (share >= 0.9f)
			return 5;
		if (share >= 0.75f)
			return 4;
		if (share >= 0.6f)
			return 3;
		if (share >= 0.4f)
			return 2;
		if (share >= 0.2f)
			return 1;
		return 0;
	}
}
