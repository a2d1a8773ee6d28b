using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs one planet in the level list. Awake places it at LevelScroll's position for its id.
/// LockCheck picks whether the planet image or the lock image takes the tint, and CheckIfSelected
/// tracks the current level through events. Update fades the glow and the tint and scales the
/// planet: up to 1.1 when selected, down to 0.92 otherwise. Unselected planets start dark and small
/// in Start, so they do not animate down when the menu opens.
/// </summary>
public class UiPlanet : MonoBehaviour {

    public int id;
    public Image glowImg;
    Image currentImg, lockImg, planetImg;
    bool thisPlanetSelected;
    public Color transparent, dark;

    float speed = 5f, smallestPlanetSize = 0.92f;
    RectTransform rt;

    public GameObject starsInfo, lockObject;
    public Text starsInfoTxt;

    public LevelScroll ls;

    void Awake()
    {
        // GetComponentInParent and GetComponentInChildren both check this object first, so rt and
        // planetImg come from the planet object itself when it has those components.
        rt = gameObject.GetComponentInParent<RectTransform>();
        rt.anchoredPosition = new Vector2(ls.ChangeLevelNumberToPosition(id), rt.anchoredPosition.y);
        planetImg = gameObject.GetComponentInChildren<Image>();
        lockImg = lockObject.GetComponent<Image>();
    }

    void Start ()
    {
        AddListeners();
        // LockCheck must run before the first Update because it sets currentImg, which Update
        // reads.
        LockCheck();
        CheckIfSelected();

        if (!thisPlanetSelected){

            lockImg.color = dark;
            planetImg.color = dark;
            LockCheck();
            rt.localScale = new Vector3(smallestPlanetSize, smallestPlanetSize, smallestPlanetSize);
        } 

    }

    private void OnDestroy()
    {
        RemoveListeners();
    }

    void Update ()
    {

        if (thisPlanetSelected)
        {
            // Only the blue channel is compared, which serves as the measure of how far the tint
            // has moved between dark and white.
            if (glowImg.color.a < 1 || currentImg.color.b < 1)
            {
                glowImg.color = Color.Lerp(glowImg.color, Color.white, speed * Time.deltaTime);
                currentImg.color = Color.Lerp(currentImg.color, Color.white, speed * Time.deltaTime);

                if (glowImg.color.a >= 0.9f)
                {
                    glowImg.color = Color.white;                
                }
            }

            if (rt.localScale.x < 1.1f)
            {
                // The step is a fixed 0.04 per frame with no time factor, so going from 0.92 to
                // 1.1 takes five frames at any frame rate.
                rt.localScale = Vector3.MoveTowards(rt.localScale, new Vector3(1.1f ,1.1f ,1.1f), 0.04f);
            }

        }
         else if (!thisPlanetSelected)
        {
            if (glowImg.color.a > 0f || currentImg.color.b > dark.b)
            {
                glowImg.color = Color.Lerp(glowImg.color, transparent, speed * 2  * Time.deltaTime);
                currentImg.color = Color.Lerp(currentImg.color, dark, speed  * Time.deltaTime);

                if (glowImg.color.a <= 0.05f)
                {
                    glowImg.color = transparent;
                }
            }

            if (rt.localScale.x > smallestPlanetSize)
            {
                rt.localScale = Vector3.MoveTowards(rt.localScale, new Vector3(smallestPlanetSize, smallestPlanetSize, smallestPlanetSize), 0.04f);
            }

        }
    }

    void LockCheck()
    {
        // Locked planets tint the lock image instead of the planet and show the required star
        // count.
        if (GameController.gameController.NumberOfStars >= GameController.gameController.levels[id].starsToUnlock)
        {
            currentImg = planetImg;
            lockObject.SetActive(false);
            starsInfo.SetActive(false);
        }
        else
        {
            currentImg = lockImg;
            lockObject.SetActive(true);
            starsInfo.SetActive(true);
            starsInfoTxt.text = GameController.gameController.levels[id].starsToUnlock.ToString();
        }
    }

    void CheckIfSelected()
    {
        if (GameController.gameController.currentLevel.id == id)
        {
            thisPlanetSelected = true;
        }
        else
        {
            thisPlanetSelected = false;
        }
    }

    public void RemoveListeners()
    {
        StarsCounter.onStarsValueUpdate -= LockCheck;
        SelectionMenu.onLevelChanged -= CheckIfSelected;
    }

    public void AddListeners()
    {
        StarsCounter.onStarsValueUpdate += LockCheck;
        SelectionMenu.onLevelChanged += CheckIfSelected;
    }

}
