/*
 * Serializable save record for one level, with best normal and key-mode times and the stars
 * earned. GameController adds levelStars and keyModeStar across all levels to get the star total.
 */
using System;
using UnityEngine;

#region Save-Load-System

[System.Serializable]

public struct LevelSaveData{

    public float bestTime;
    public float bestKeyModeTime;
    public int levelStars;
    public int keyModeStar;

    public LevelSaveData(float bestTime, float bestKeyModeTime, int stars, int keyStar)
	{
        this.bestKeyModeTime = bestKeyModeTime;
        this.bestTime = bestTime;
		levelStars = stars;
        keyModeStar = keyStar;
	}



       
   }
#endregion
