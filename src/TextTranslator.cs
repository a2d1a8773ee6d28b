/*
 * Shows this label's TextID entry in the current language and refreshes it whenever the language
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextTranslator : MonoBehaviour {

    private Text text;
    public string TextID;

    void Awake()
    {
        text = gameObject.GetComponent<Text>();
    }

    // Use this for initialization
    void Start ()
    {
        ChangeText();
        GameSettings.onLanguageChanged += ChangeText;
	}
	
	void OnDestroy()
    {
        // Unsubscribing stops the static event from calling ChangeText on a destroyed object.
        GameSettings.onLanguageChanged -= ChangeText;
    }
    void ChangeText()
    {
        // Looks up the current language's table, then the entry for TextID.
        text.text = GameController.gameController.Languages[GameSettings.Language][TextID];
    }
}
