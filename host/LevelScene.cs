/*
 * Builds one level scene from code. First come the planet with its two paths, the start and end
 * points, the key and keyhole, the music and the decorations. Then comes the in-level canvas with
 * the finish, pause and key mode windows, the controls and the joystick. Then the LevelController
 * is built and the buttons are wired to it. Last come the camera, whose script depends on the
 * level index, and the objects that follow the ball. Objects that game scripts look up get tags
 * here.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>The level scenes "0" to "29": one planet with paths, start and finish, key and keyhole, and the level UI.</summary>
static class LevelScene
{
    public static void Build(int index)
    {
        GameObject planet = Tagged("Planet", "Planet", Vector3.zero, typeof(MeshRenderer));
        Tagged("PathNorth", "Path", new Vector3(0, 8, 0), typeof(MeshRenderer), typeof(SphereCollider));
        Tagged("PathSouth", "Path", new Vector3(0, -8, 0), typeof(MeshRenderer), typeof(SphereCollider));
        Tagged("StartPoint", "StartPoint", new Vector3(0, 10, 0), typeof(MeshRenderer));
        Tagged("EndPoint", "EndPoint", new Vector3(0, -10, 0), typeof(MeshRenderer));
        GameObject key = Tagged("Key", "Key", new Vector3(10, 0, 0), typeof(SphereCollider), typeof(Key));
        // The key's collider is a trigger, so a contact with the ball reaches both as
        // OnTriggerEnter.
        key.GetComponent<SphereCollider>().isTrigger = true;
        key.GetComponent<Key>().speed = 5;
        key.GetComponent<Key>().adjust = 1.2f;
        Audio(key, "key");
        Tagged("KeyHole", "KeyHole", new Vector3(-10, 0, 0), typeof(SphereCollider), typeof(KeyHole));
        GameObject music = Tagged("LevelMusic", "LvlMusic", Vector3.zero);
        music.AddComponent<AudioSource>();
        // These are two silent ten-second clips, since 441000 samples at 44100 Hz last ten
        // seconds.
        music.AddComponent<MusicVolumeChanger>().musics = new[] { AudioClip.Create("space", 441000, 1, 44100, false), AudioClip.Create("orbit", 441000, 1, 44100, false) };
        Decorations();
        Go("Direction", null, typeof(DirectionObject)).GetComponent<DirectionObject>().target = planet;

        // In-level UI. The Joystick wakes before the LevelController, which needs its camera.
        GameObject ui = Ui("UI_1", null, 640, 360);
        // The next line sizes the canvas to the screen, replacing the 200 by 60 that Ui gives.
        ui.tag = "UI_1";
        ((RectTransform)ui.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        GameObject finish = Off(Ui("FinishWindow", ui.transform, 0, 0));
        Button next = Btn("Next", finish.transform, null);
        // Next starts disabled, and a click on it is ignored until something makes it
        // interactable.
        next.interactable = false;
        Label("NeedStarsText", Off(Ui("NeedStars", next.transform, 0, 0)).transform);
        GameObject stars = Ui("stars", finish.transform, 0, 0);
        for (int i = 0; i < 3; i++)
        {
            GameObject slot = Ui("Star" + i, stars.transform, 0, 0);
            GameObject star = Off(Ui("StarFill" + i, slot.transform, 0, 0, typeof(Image), typeof(Star), typeof(SoundVolumeChanger)));
            // Wait times of 0, 0.3 and 0.6 stagger the three stars.
            star.GetComponent<Star>().waitTime = 0.3f * i;
            Audio(star, "star");
            // Each slot gets its own Star clip, which scales only that slot's StarFill.
            StarPop(slot);
        }
        Off(Ui("new", finish.transform, 0, 0, typeof(Image)));
        Off(Ui("best", finish.transform, 0, 0, typeof(Image)));
        Label("Time", finish.transform);
        GameObject pause = Off(Ui("Pause", ui.transform, 0, 0));
        Ui("timer", ui.transform, 0, 300, typeof(Text), typeof(KeyModeTimer));
        Anim(Off(Ui("keymodeInfo", ui.transform, 0, 0)), "KeyInfo", 1f, null);
        GameObject failure = Off(Ui("keyModeFailure", ui.transform, 0, 0));
        GameObject success = Off(Ui("keyModeSuccess", ui.transform, 0, 0));
        Button pauseButton = Btn("PauseButton", ui.transform, null);
        pauseButton.tag = "PauseBtn";
        Button toggle = Btn("SteeringToggle", ui.transform, null);
        toggle.tag = "CameraToggle";
        GameObject slider = Ui("CameraSlider", ui.transform, 0, 0, typeof(Slider));
        slider.tag = "CameraSlider";
        slider.GetComponent<Slider>().minValue = 1;
        slider.GetComponent<Slider>().maxValue = 5;
        GameObject joystick = Ui("Joystick", ui.transform, 0, 0, typeof(Image), typeof(Joystic));
        joystick.tag = "Joystick";
        Joystic stick = joystick.GetComponent<Joystic>();
        stick.joyBall = Ui("JoyBall", joystick.transform, 0, 0, typeof(Image), typeof(JoysticImg));
        stick.ballMaxDist = 60;
        stick.ballReturnSpeed = 10;
        Button hide = Btn("HideBall", ui.transform, null);
        hide.gameObject.AddComponent<HideBall>();
        Button green = Btn("GreenBackground", ui.transform, null);
        green.gameObject.AddComponent<GreenBox>();
        Button blue = Btn("BlueBackground", ui.transform, null);
        blue.gameObject.AddComponent<BlueBox>();
        GameObject ui2 = Ui("UI_2", null, 640, 360);
        ui2.tag = "UI_2";
        Off(Ui("BackShine", ui2.transform, 0, 0, typeof(Image)));
        Off(Ui("BackShineTwo", ui2.transform, 0, 0, typeof(Image)));

        // The controller is built after the whole UI and before the cameras, and its methods can
        // only be wired to buttons once it exists.
        LevelController lc = Tagged("LevelController", "LevelController", Vector3.zero, typeof(LevelController)).GetComponent<LevelController>();
        lc.tiltS = new Sprite { name = "tilt" };
        lc.joyS = new Sprite { name = "joystick" };
        // Next was built inside the finish window earlier and only gets its listener now that the
        // controller exists.
        next.onClick.AddListener(lc.NextLevel);
        Btn("FinishRestart", finish.transform, lc.RestartLevel);
        Btn("FinishMenu", finish.transform, lc.GoToMainMenu);
        Btn("FinishAd", finish.transform, lc.ShowInter);
        // Resume and the pause button both call the same lc.Pause.
        Btn("Resume", pause.transform, lc.Pause);
        Btn("Calibrate", pause.transform, lc.CalibrateInput);
        Btn("PauseRestart", pause.transform, lc.RestartLevel);
        Btn("PauseMenu", pause.transform, lc.GoToMainMenu);
        Btn("FailRestart", failure.transform, lc.RestartLevel);
        Btn("FailMenu", failure.transform, lc.GoToMainMenu);
        Btn("WinNext", success.transform, lc.NextLevel);
        Btn("WinMenu", success.transform, lc.GoToMainMenu);
        pauseButton.onClick.AddListener(lc.Pause);
        toggle.onClick.AddListener(lc.ChangeSteering);
        // The HideBall, GreenBox and BlueBox scripts sit on their own buttons, which call them on
        // click.
        hide.onClick.AddListener(hide.GetComponent<HideBall>().Hideball);
        green.onClick.AddListener(green.GetComponent<GreenBox>().ChangeToGreenBox);
        blue.onClick.AddListener(blue.GetComponent<BlueBox>().ChangeToGreenBox);

        // The cameras and the ball's followers wake after the LevelController, which spawns the Player.
        GameObject cam = Tagged("MainCamera", "MainCamera", Vector3.zero, typeof(Camera));
        // Even levels get CameraF and odd ones get CameraFTwo. Scene 0 uses CameraF, while scene 3
        // uses CameraFTwo with speed 5 and lookAtSpeed 6.
        if (index % 2 == 0)
            cam.AddComponent<CameraF>();
        else
        {
            CameraFTwo two = cam.AddComponent<CameraFTwo>();
            two.speed = 5;
            two.lookAtSpeed = 6;
        }
        Go("UiCamera", null, typeof(Camera));
        // CameraPos marks a point 30 units behind the origin on z.
        Tagged("CameraPos", "CameraPos", new Vector3(0, 0, -30));
        Tagged("Flare", "Flare", Vector3.zero);
        Go("TopGizmo", null, typeof(PlayerTopGizmo)).GetComponent<PlayerTopGizmo>().speed = 5;
    }
}
