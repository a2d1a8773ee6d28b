/*
 * Counts down from the current level's keyModeGoalTime and shows the remaining time in this Text
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyModeTimer : MonoBehaviour
{
    float deadline;
    Text txt;
    LevelController lc;

    // Use this for initialization
    void Start()
    {
        lc = GameObject.FindGameObjectWithTag("LevelController").GetComponent<LevelController>();
        deadline = GameController.gameController.currentLevel.keyModeGoalTime;
        txt = gameObject.GetComponent<Text>();

    }

    void Update()
    {
        deadline = Mathf.MoveTowards(deadline, 0, Time.deltaTime);
        txt.text = StringConverter.TimeToMinutesAndSeconds(deadline);
        // At zero it calls KeyModeFailure and deactivates itself, which stops further Updates, so
        // failure is reported once.
        if (deadline <= 0)
        {
           
            lc.KeyModeFailure();
            gameObject.SetActive(false);
        }

    }

}
