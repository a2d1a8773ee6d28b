/*
 * Keeps the chosen ball index in a static property whose setter clamps it to the balls array,
 * makes that ball GameController's current ball, saves it to GameSettings and raises
 * onBallChanged. Start restores the saved index and snaps the scroll strip to it.
 */
using UnityEngine;

public class BallSelectionMenu : MonoBehaviour
{
    public BallScroll bScroll;

    public delegate void OnBallChangedDelegate();

    public static event OnBallChangedDelegate onBallChanged;

    static int selectedBall = 0;
    public static int SelectedBall
    {
        get
        {
            return selectedBall;
        }

        set
        {
            // Every set fires the event, even when the index is unchanged; e.g. setting 7 with
            // five balls stores 4.
            if (value < 0)
            {
                selectedBall = 0;
            }
            else if (value > GameController.gameController.balls.Length - 1)
            {
                selectedBall = GameController.gameController.balls.Length - 1;
            }
            else
            {
                selectedBall = value;
            }

            GameController.gameController.currentBall = GameController.gameController.balls[selectedBall];
            GameSettings.SelectedBall = selectedBall;

            if (onBallChanged != null)
                onBallChanged();
        }
    }

    void Start()
    {
        SelectedBall = GameSettings.SelectedBall;
        bScroll.ChangeTargetPos();
    }
}
