/*
 * Creates scene objects from code, the way the scene builders need them. Go makes and parents an
 * object, and the other helpers build on it. Tagged places a tagged root object. Ui adds a
 * fixed-size RectTransform. Btn and Label put an Image button or a translated Text on a Ui object.
 * Audio and Anim attach a silent clip or a sampled animation clip, which StarPop and Decorations
 * reuse in every scene.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>Small helpers for building scene objects in code, as a scene file would hold them.</summary>
static class Build
{
    public static GameObject Go(string name, Transform parent, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        // Passing false keeps the new object's zero local position, so it sits at its parent's
        // origin instead of keeping a world position.
        go.transform.SetParent(parent, false);
        return go;
    }

    public static GameObject Tagged(string name, string tag, Vector3 position, params Type[] types)
    {
        GameObject go = Go(name, null, types);
        go.tag = tag;
        go.transform.position = position;
        return go;
    }

    public static GameObject Ui(string name, Transform parent, float x, float y, params Type[] types)
    {
        // RectTransform is put first in the type list so the object gets a rect transform instead
        // of a plain one, and every UI object then starts at 200 by 60.
        GameObject go = Go(name, parent, new[] { typeof(RectTransform) }.Concat(types).ToArray());
        go.transform.localPosition = new Vector3(x, y, 0);
        ((RectTransform)go.transform).sizeDelta = new Vector2(200, 60);
        return go;
    }

    public static GameObject Off(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    public static Button Btn(string name, Transform parent, UnityAction onClick, string textId = null)
    {
        Button b = Ui(name, parent, 0, 0, typeof(Image), typeof(Button)).GetComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        // The label is a child named after the button (Play gets PlayLabel) and is only made when
        // a text id is given.
        if (textId != null) Label(name + "Label", b.transform, textId);
        return b;
    }

    public static Text Label(string name, Transform parent, string textId = null)
    {
        Text t = Ui(name, parent, 0, 0, typeof(Text)).GetComponent<Text>();
        if (textId != null) t.gameObject.AddComponent<TextTranslator>().TextID = textId;
        return t;
    }

    public static AudioSource Audio(GameObject go, string clip)
    {
        AudioSource a = go.AddComponent<AudioSource>();
        // 22050 samples at 44100 Hz make a silent clip half a second long, named after the
        // argument.
        a.clip = AudioClip.Create(clip, 22050, 1, 44100, false);
        return a;
    }

    public static Animation Anim(GameObject go, string clip, float length, Action<float> sample)
    {
        // Reusing an existing Animation lets several clips sit on one object, as the Main canvas
        // needs.
        Animation a = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
        a.AddClip(new AnimationClip { name = clip, length = length, sample = sample }, clip);
        return a;
    }

    /// <summary>The "Star" clip of a star's parent: the star grows from nothing to full size.</summary>
    public static void StarPop(GameObject parent)
    {
        // Each Star under the parent is scaled by t / 0.3, so a sample at 0.15 gives half size and
        // one at 0.3 gives full size.
        Anim(parent, "Star", 0.3f, t => { foreach (Star s in parent.GetComponentsInChildren<Star>()) s.transform.localScale = Vector3.one * (t / 0.3f); });
    }

    /// <summary>Decorations that follow the graphics setting, for every scene.</summary>
    public static void Decorations()
    {
        // Only Clouds starts a clip, its four-second Drift; the other decorations just get their
        // switch or motion scripts, with speeds set on Moon, Water and Gear.
        Anim(Go("Clouds", null, typeof(AnimationSwitch)), "Drift", 4f, null).Play();
        Go("Nebula", null, typeof(GraphicSwitch));
        Go("Sun", null, typeof(Light), typeof(LightsShadowSwitch));
        Go("Moon", null, typeof(Rotate)).GetComponent<Rotate>().ySpeed = 1;
        Go("Water", null, typeof(MeshRenderer), typeof(WaterFlow)).GetComponent<WaterFlow>().xSpeed = 0.1f;
        Go("Gear", null, typeof(RotateObject)).GetComponent<RotateObject>().speed = 30;
        Go("Halo", null, typeof(RotateThis));
    }
}
