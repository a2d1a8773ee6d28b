using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs one ball entry in the ball selector. Awake places it at the x that BallScroll gives for its
/// id. Two event handlers keep the lock overlay and the selected flag current. Update fades the
/// glow toward white while selected and toward transparent, twice as fast, otherwise.
/// </summary>
public class UiBall : MonoBehaviour {

    public int id;
    public Image glowImg;
    bool thisBallSelected;
    public Color transparent, white;
    RectTransform rt;

    float speed = 5f;

    public GameObject starsInfo, lockObject;
    public Text starsInfoTxt, nameTxt;

    public BallScroll ls;

    void Awake()
    {
        // GetComponentInParent checks this object first, so this finds the entry's own
        // RectTransform; ls must already be set before Awake.
        rt = gameObject.GetComponentInParent<RectTransform>();
        rt.anchoredPosition = new Vector2(ls.ChangeLevelNumberToPosition(id), rt.anchoredPosition.y);
    }

    void Start ()
    {
        StarsCounter.onStarsValueUpdate += LockCheck;
        BallSelectionMenu.onBallChanged += CheckIfSelected;

        nameTxt.text = GameController.gameController.balls[id].name;

        LockCheck();
        CheckIfSelected();

        if (!thisBallSelected)

        {
            LockCheck();
            
        }

    }

    void Update ()
    {

        if (thisBallSelected)
        {
            if (glowImg.color.a < 1)
            {
                // Lerp approaches but never reaches its target, so the alpha snaps at 0.9.
                // Example: speed 5 with 0.02 s frames moves alpha a tenth of the remaining gap per
                // frame: 0, 0.1, 0.19 and so on.
                glowImg.color = Color.Lerp(glowImg.color, white, speed * Time.deltaTime);

                if (glowImg.color.a >= 0.9f)
                {
                    glowImg.color = white;
                }
            }

            

        }
         else if (!thisBallSelected)
        {
            if (glowImg.color.a > 0f)
            {
                glowImg.color = Color.Lerp(glowImg.color, transparent, speed * 2  * Time.deltaTime);
                // Fading uses twice the rate and snaps to transparent below 0.05.
                if (glowImg.color.a <= 0.05f)
                {
                    glowImg.color = transparent;
                }
            }

            
        }
    }

    

    void LockCheck()
    {
        // The lock and required-star text show only while the total is below the ball's
        // starsToUnlock.
        if (GameController.gameController.NumberOfStars >= GameController.gameController.balls[id].starsToUnlock)
        {
            lockObject.SetActive(false);
            starsInfo.SetActive(false);
        }
        else
        {
            lockObject.SetActive(true);
            starsInfo.SetActive(true);
            starsInfoTxt.text = GameController.gameController.balls[id].starsToUnlock.ToString();
        }
    }

    void CheckIfSelected()
    {
        if (GameController.gameController.currentBall.id == id)
        {
            thisBallSelected = true;
        }
        else
        {
            thisBallSelected = false;
        }
    }

    private void OnDestroy()
    {
        StarsCounter.onStarsValueUpdate -= LockCheck;
        BallSelectionMenu.onBallChanged -= CheckIfSelected;
    }
}
