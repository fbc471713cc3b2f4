using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using static SceneKit;

/// <summary>The level map (Levels, build index 2) and the loading screen before a level.</summary>
public static partial class Scenes
{
    static partial void RegisterLevelMap()
    {
        Host.AddScene("Levels", 2, Levels);
        Host.AddScene("LoadingScene", -1, LoadingScene);
    }

    /// <summary>
    /// 45 level buttons, 200 apart, in a content panel as wide as the view plus 44 steps, so that
    /// the map can scroll each button to the view's left edge.
    /// </summary>
    static void Levels()
    {
        const int count = 45, step = 200, view = 1200;
        var manager = New<LevelManager>();
        var canvas = Obj("Canvas");
        var scroll = New<ScrollRect>(canvas, "ScrollView");
        var viewport = Obj("Viewport", scroll.gameObject).GetComponent<RectTransform>();
        var content = Obj("Content", viewport.gameObject).GetComponent<RectTransform>();
        viewport.sizeDelta = new Vector2(view, 600);
        content.sizeDelta = new Vector2(step * (count - 1) + view, 600);
        scroll.viewport = viewport;
        scroll.content = content;

        var buttons = new GameObject[count];
        var list = new List<LevelManager.Level>();
        for (int n = 1; n <= count; n++)
        {
            var button = Button("LevelButton" + n, content.gameObject);
            button.transform.localPosition = new Vector3(step * (n - 1), 0, 0);
            var script = Add<LevelButton>(button);
            script.LevelText = Text("LevelText" + n, button);
            script.Star1 = Obj("Star1", button, false);
            script.Star2 = Obj("Star2", button, false);
            script.Star3 = Obj("Star3", button, false);
            buttons[n - 1] = button;
            list.Add(new LevelManager.Level { LevelText = n.ToString() });
        }
        manager.LevelList = list;
        Set(manager, "LevelButtons", buttons);
        Set(manager, "LevelPanel", content.gameObject);
        Set(manager, "BackParticle", Obj("BackParticle", content.gameObject, false));

        var volume = New<AdjustVolumeLevelMap>();
        Set(volume, "ThemeMusic", Audio("ThemeMusic", volume.gameObject));
        volume.ClickSource = Audio("ClickSource", volume.gameObject);
        volume.LevelScrollAudio = Audio("LevelScrollAudio", volume.gameObject);

        var fill = Add<FillLevelList>(canvas);
        fill.scrollRect = scroll;
        fill.contentPanel = content;
        fill.PreviousButton = Button("Previous", canvas, fill.GoBack, false);
        fill.NextButton = Button("Next", canvas, fill.GoForward, false);
        Set(fill, "FrontPanel", Obj("FrontPanel", canvas, false));
        var starHolder = Button("StarHolder", canvas, fill.DisplayTotalStars);
        Set(fill, "TotalStar", Text("TotalStar", starHolder));
        Set(fill, "StarHolderAnimator", Add<Animator>(starHolder));
        // The stars a world's boss level needs to open the next world: two a level on average.
        Set(fill, "RequiredStar", new[] { 30, 60, 90, 120, 150, 180, 210, 240, 270 });
    }

    /// <summary>
    /// The loading screen: LOADING spelt out one letter per clip length, then three dots that
    /// cycle, and a loader that the user touches to the LoadLevel trigger to start the level.
    /// </summary>
    static void LoadingScene()
    {
        var canvas = Obj("Canvas");
        var loading = New<LoadingManager>();
        var letters = new GameObject[7];
        for (int i = 0; i < letters.Length; i++) letters[i] = Obj("Loading" + (i + 1), canvas, false);
        var dots = new GameObject[3];
        for (int i = 0; i < dots.Length; i++) dots[i] = Obj("Dot" + (i + 1), canvas, false);
        Set(loading, "Loading", letters);
        Set(loading, "Dots", dots);
        Set(loading, "LoadingAnimationClip", Clip("Loading_Animation", 0.25f));
        Set(loading, "Information", new[] { Text("Information", canvas, "Tap to flap.").gameObject });

        Collider<PolygonCollider2D>(New<LoadLevel>(null, "LoadLevel").gameObject);
        var loader = Obj("Loader", tag: "Player", x: -5);
        Add<Rigidbody2D>(loader);
        Collider<CircleCollider2D>(loader, false);
    }
}
