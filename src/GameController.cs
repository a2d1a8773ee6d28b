/*
 * Persistent singleton holding ball and level data, the saved GameData, and localized strings
 * parsed from an XML resource. The first instance survives scene loads and registers itself in the
 * static gameController field. Later instances destroy their GameObject, but Awake still goes on
 * to load the save and the languages. GameSettings reads NumberOfStars and Languages through the
 * static reference.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public BallsData[] balls;
    public Level[] levels;
    public Level currentLevel;
    public BallsData currentBall;
    public GameData gamedata;
    int numberOfStars;
    public static bool isFirstPlay = true;
    public string lang = "EN";

    public static bool isKeyMode;

    public Dictionary<string, Dictionary<string, string>> Languages = new Dictionary<string, Dictionary<string, string>>();

    public static GameController gameController;
    /// <summary>
    /// Recalculated on each read as the sum of levelStars and keyModeStar over all level saves,
    /// plus extraStars. Example: two levels with 3+1 and 2+0 stars and 1 extra star give 7.
    /// </summary>
    public int NumberOfStars
    {
        get
        {
            numberOfStars = 0;
            foreach(LevelSaveData svs in gamedata.levelSvs)
            {
                numberOfStars += svs.levelStars;
                numberOfStars += svs.keyModeStar;
            }
            numberOfStars += gamedata.extraStars;
            return numberOfStars;
        }
    }

    private void Awake()
    {

            if (gameController == null)
            {
                DontDestroyOnLoad(gameObject);
                gameController = this;
            }
            else if (gameController != this)
            {
                Destroy(gameObject);
            }
            LoadGame();
            LoadLanguages();
    }

    public void AddExtraStar(int number)
    {
        gamedata.extraStars += number;
        // Saves at once so the added stars are persisted.
        SaveGame();
    }

    public void SaveGame()
    {
        try
        {

          SaveLoadSystem.Save(gamedata);

        }
        catch (Exception ex)
        {
            // Exceptions are only logged, so callers continue with the in-memory data.
            Debug.Log(ex.Message);

        }
    }
    public void LoadGame()
    {
        try
        {

            SaveLoadSystem.Load(ref gamedata);

        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);

        }

    }


    /// <summary>
    /// Expects a Resources text asset named lang whose root is Languages, with lang children that
    /// carry a code attribute. Each grandchild's element name becomes a key and its inner text the
    /// value.
    /// </summary>
    void LoadLanguages()
    {
       
        TextAsset langData = Resources.Load("lang") as TextAsset;
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(langData.text);
        XmlNodeList langList = xmlDoc.DocumentElement.SelectNodes("/Languages/lang");
        foreach (XmlNode lang in langList)
        {
            // Dictionary.Add throws on a repeated code or a repeated child element name, which
            // ends the parse.
            Languages.Add(lang.Attributes["code"].Value, new Dictionary<string, string>());
            foreach (XmlNode node in lang.ChildNodes)
            {
                Languages[lang.Attributes["code"].Value].Add(node.Name, node.InnerText);
            }
        }

    }

}
