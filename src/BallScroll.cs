/*
 * Drives a horizontal strip of balls that the player drags, flicks or taps to choose one, then
 * eases it to the chosen slot. Slot n sits at x = -(n * oneLevelDistance + levelsContentAdjust):
 * CheckBallSelection maps x back to the nearest slot, and ChangeTargetPos turns
 * BallSelectionMenu.SelectedBall into the snap target. Drags and coasting only select balls whose
 * starsToUnlock the player's stars cover.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class BallScroll : MonoBehaviour, IDragHandler, IEndDragHandler, IPointerClickHandler
{
    RectTransform rt;
    public int levelsContentAdjust; // rozwiązanie problemu... przy przewijaniu content od razu się przesuwa.
    public int oneLevelDistance; // odleglosc miedzy kolejnymi poziomami
    Vector3 targetPos;
    public float speed;
    /// <summary>
    /// Static and shared with other scripts; while true, Update neither coasts nor snaps.
    /// </summary>
    public static bool dragging = false;
    public float drag;
    public float scrollSpeed;
    bool canAnimateAgain;
    public MenuSounds menuSounds;
    /// <summary>
    /// Pixels per frame: OnDrag stores the last drag step, and Update decays and applies it after
    /// release.
    /// </summary>
    public static float velocity;

    void Awake()
    {
        rt = gameObject.GetComponent<RectTransform>();  
    }

    void Start()
    {
        ChangeTargetPos();
        // x snaps at once but y starts at 150, while targetPos kept the earlier y, so Update's
        // lerp slides the strip into place.
        rt.localPosition = new Vector3(targetPos.x, 150f, -100f);
        canAnimateAgain = true;
    }

    void OnEnable()
    {
        // On first activation OnEnable runs before Start, so the flag limits this replay of the
        // slide-in to later re-enables.
        if (canAnimateAgain)
            rt.localPosition = new Vector3(rt.localPosition.x, 150f, -100f);
    }
    public void OnDrag(PointerEventData eventData)
    {
        dragging = true;

        Vector2 last = rt.anchoredPosition;

        Vector2 newPos = new Vector2(rt.anchoredPosition.x + (eventData.delta.x) * 1.4f, rt.anchoredPosition.y);
        rt.anchoredPosition = newPos;

        velocity = rt.anchoredPosition.x - last.x;

        if(CheckBallSelection() != GameController.gameController.currentBall.id)
        if (GameController.gameController.balls[CheckBallSelection()].starsToUnlock <= GameController.gameController.NumberOfStars)
            BallSelectionMenu.SelectedBall = CheckBallSelection();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        ChangeTargetPos();
        dragging = false;
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        // The right half steps forward and the left half steps back, only to an existing unlocked
        // ball; ChangeTargetPos runs either way, so the scroll sound plays even when nothing
        // changed.
        if (!eventData.dragging)
        {
            if (eventData.position.x > Screen.width / 2 && BallSelectionMenu.SelectedBall + 1 <= GameController.gameController.balls.Length - 1 && GameController.gameController.balls[BallSelectionMenu.SelectedBall + 1].starsToUnlock <= GameController.gameController.NumberOfStars)
            {
                BallSelectionMenu.SelectedBall++;
            }
            else if (eventData.position.x < Screen.width / 2 && BallSelectionMenu.SelectedBall - 1 >= 0 && GameController.gameController.balls[BallSelectionMenu.SelectedBall-1].starsToUnlock <= GameController.gameController.NumberOfStars)
            {
                BallSelectionMenu.SelectedBall--;
            }
            ChangeTargetPos();
            dragging = false;
        }
      
    }

    void Update()
    {
        velocity = Mathf.MoveTowards(velocity, 0, drag * Time.deltaTime);

        velocity = Mathf.Clamp(velocity, -scrollSpeed, scrollSpeed);

        // Coasting stops past x 0 or past -(selected slot position + levelsContentAdjust); e.g.
        // slot 2, distance 300 and adjust 100 give -800.
        if (rt.localPosition.x > 0 || rt.localPosition.x < -ChangeLevelNumberToPosition(BallSelectionMenu.SelectedBall) - levelsContentAdjust)
        {
            velocity = 0;
        }
        if (!dragging)
        {
            // Up to 10 pixels per frame the strip eases to targetPos; faster than that, it coasts
            // and selects unlocked balls it passes.
            if (Mathf.Abs(velocity) <= 10)
                rt.localPosition = Vector3.Lerp(rt.localPosition, targetPos, (Time.deltaTime * speed));
            else
            {
                Vector3 newPos = new Vector3(rt.localPosition.x + velocity, rt.localPosition.y, rt.localPosition.z);
                rt.localPosition = newPos;
                if (CheckBallSelection() != GameController.gameController.currentBall.id)
                {
                    if (GameController.gameController.balls[CheckBallSelection()].starsToUnlock <= GameController.gameController.NumberOfStars)
                    {
                        BallSelectionMenu.SelectedBall = CheckBallSelection();
                        ChangeTargetPos();
                    }
                }
               
            }
        }
    }

    int CheckBallSelection()
    {
        int retVal = 0;

        // e.g. adjust 100, distance 300, x -760: (760 - 100) / 300 = 2.2, slot 2, then clamped to
        // the last ball; anywhere right of -adjust gives 0.
        if (rt.localPosition.x < -levelsContentAdjust)
        {
            float distance = Mathf.Abs(rt.localPosition.x) - levelsContentAdjust;
            retVal = Mathf.RoundToInt(distance / oneLevelDistance);

            if (retVal > GameController.gameController.balls.Length - 1)
                retVal = GameController.gameController.balls.Length - 1;

        }

        return retVal;
    }

    public void ChangeTargetPos()
    {
        float pos = ChangeLevelNumberToPosition(BallSelectionMenu.SelectedBall);
        targetPos = new Vector3(-pos, rt.localPosition.y, rt.localPosition.z);
        menuSounds.PlayMenuScroll();
    }

    public float ChangeLevelNumberToPosition(int levelN)
    {
        return (levelN * oneLevelDistance) + levelsContentAdjust;
    }
}
