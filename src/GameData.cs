/*
 * Serializable save record of per-level results, extra stars and an integer pro value, passed to
 * SaveLoadSystem for saving and loading.
 */
using System;
using UnityEngine;
#region Save-Load-System

[System.Serializable]

public struct GameData{

	


	public LevelSaveData[] levelSvs;
	public int extraStars;
	public int pro;
	public GameData(LevelSaveData[] levelSvs, int extraStars, int pro )
	{
		this.extraStars = extraStars;
		this.levelSvs = levelSvs;
		this.pro = pro;
		
	}



       
   }
#endregion
