/*
 * Scrolls the horizontal level list and snaps it to the selected level. Dragging moves the content
 * and records the per-frame movement in the static velocity. After release the list coasts while
 * velocity decays by drag, and it updates SelectionMenu.SelectedLevel as it passes levels. Once
 * velocity is at most 10, it eases toward targetPos, which ChangeTargetPos derives from the
 * selected level. LevelInfoUi reads the static velocity and dragging fields to decide when the
 * list has settled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LevelScroll : MonoBehaviour, IDragHandler, IEndDragHandler, IPointerClickHandler {

    private RectTransform rt;

    public static bool dragging = false;

    public int levelsContentAdjust, oneLevelDistance;

    Vector3 targetPos; 
    
    public float speed, drag, scrollSpeed;

    /// <summary>
    /// X change applied in the last frame, shared across instances.
    /// </summary>
    public  static float velocity;

    public MenuSounds menuSounds;

    bool canAnimateAgain;

    private void Awake()
    {
        rt = gameObject.GetComponent<RectTransform>();
        // Starting far to the right makes the list slide in toward its target on the first frames.
        rt.anchoredPosition = new Vector2(5000, rt.anchoredPosition.y);
    }
    void Start ()
    {
        
        ChangeTargetPos();
        rt.localPosition = new Vector3(5000, targetPos.y, rt.localPosition.z);
        canAnimateAgain = true;
    }

    void OnEnable()
    {
        if (canAnimateAgain)
        {
            rt.localPosition = new Vector3(5000, targetPos.y, rt.localPosition.z);
        }
    }


    public void OnDrag(PointerEventData eventData)
    {
        dragging = true;

        Vector2 lastPos = rt.anchoredPosition;

        // Content moves 1.4 times the pointer movement.
        Vector2 newPos = new Vector2(rt.anchoredPosition.x + eventData.delta.x * 1.4f, rt.anchoredPosition.y);
        rt.anchoredPosition = newPos;

        velocity = rt.anchoredPosition.x - lastPos.x;

        // currentLevel always matches the selected level through the SelectedLevel setter, so the
        // setter and its event run only when the level under the content changes.
        if (CheckLevelSelection() != GameController.gameController.currentLevel.id)
        {
            SelectionMenu.SelectedLevel = CheckLevelSelection();
        }


    }

    public void OnEndDrag(PointerEventData eventData)
    {
        ChangeTargetPos();
        dragging = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {

        if (!eventData.dragging)
        {
            // A tap on the right half selects the next level and a tap on the left half selects
            // the previous one; the setter clamps the result to 0..29.
            if (eventData.position.x > Screen.width / 2)
            {
                SelectionMenu.SelectedLevel += 1;
            }
            else
            {
                SelectionMenu.SelectedLevel -= 1;
            }

            ChangeTargetPos();
            dragging = false;
        }

    }

    void Update () {

        velocity = Mathf.MoveTowards(velocity, 0, drag * Time.deltaTime);
        velocity = Mathf.Clamp(velocity, -scrollSpeed, scrollSpeed);


        // Past either end, coasting stops and the snap to targetPos takes over.
        if (rt.localPosition.x > 0f || rt.localPosition.x < -13570f)
        {
            velocity = 0f;
        }


        if (!dragging)
        {

            if (Mathf.Abs(velocity) <= 10)
            {
                rt.localPosition = Vector3.Lerp(rt.localPosition, targetPos, Time.deltaTime * speed);
            }
            else
            {
                Vector3 newPos = new Vector3(rt.localPosition.x + velocity, rt.localPosition.y, rt.localPosition.z);
                rt.localPosition = newPos;
                if (CheckLevelSelection() != GameController.gameController.currentLevel.id)
                {
                    SelectionMenu.SelectedLevel = CheckLevelSelection();
                    ChangeTargetPos();
                }
            }

            
        }
        

    }

    /// <summary>
    /// Inverse of ChangeLevelNumberToPosition, rounded to the nearest level. Example: with adjust
    /// 100 and distance 500, x = -1300 gives (1300 - 100) / 500 = 2.4, which is level 2. Any x at
    /// or right of -adjust gives 0.
    /// </summary>
    int CheckLevelSelection()
    {
        int levelN = 0;
        if (rt.localPosition.x < -(levelsContentAdjust))
        {
                      
            float xDif = Mathf.Abs(rt.localPosition.x) - levelsContentAdjust;  
            levelN = Mathf.RoundToInt(xDif / oneLevelDistance);
            
        }
        return levelN;
    }

    public void ChangeTargetPos()
    {
        float newPos = ChangeLevelNumberToPosition(SelectionMenu.SelectedLevel);

        targetPos = new Vector3(-newPos, rt.localPosition.y, rt.localPosition.z);
        // The scroll sound plays on every call, including at startup from SelectionMenu.Start.
        menuSounds.PlayMenuScroll();
    }

    /// <summary>
    /// Distance of a level from the content origin; the content rests at the negative of this
    /// value.
    /// </summary>
    public float ChangeLevelNumberToPosition(int levelN)
    {
        return (levelN * oneLevelDistance) + levelsContentAdjust;
    }

}
