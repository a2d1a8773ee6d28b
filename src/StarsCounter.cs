using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Writes the total star count as text, padded to at least two digits, and raises
/// onStarsValueUpdate on every refresh so listeners can recheck locks and stars.
/// </summary>
public class StarsCounter : MonoBehaviour {

    

    public delegate void OnStarsValueUpdate();
    public static event OnStarsValueUpdate onStarsValueUpdate;

    Text txt;

    public GameObject star;

    void Awake()
    {
        txt = gameObject.GetComponent<Text>();
    }
    void Start () {
        ShowNumber();
	}

    public void ShowNumber()
    {
        // "D2" pads to at least two digits: 7 shows as "07" and 123 stays "123".
        txt.text = GameController.gameController.NumberOfStars.ToString("D2");

        if (onStarsValueUpdate != null)
        {
            onStarsValueUpdate();
        }
    }

    public void animateStar()
    {
        // Turning the object off and on makes its components go through disable and enable again.
        star.SetActive(false);
        star.SetActive(true);
    }

    public void AddStar()
    {
        // This adds the star but does not call ShowNumber itself.
        GameController.gameController.AddExtraStar(1);
    }

}
