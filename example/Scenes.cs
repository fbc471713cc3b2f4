using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using static SceneKit;

/// <summary>
/// The game's scenes, built in code with the objects and references that their scripts use.
/// Build indices: 0 Splash, 1 MainMenu, 2 Levels, 3 SpinWindow; LoadingScene and Level1..Level45
/// have none.
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        Host.AddScene("Splash", 0, Splash);
        Host.AddScene("MainMenu", 1, MainMenu);
        Host.AddScene("SpinWindow", 3, SpinWindow);
        RegisterLevelMap();
        RegisterLevels();
    }

    static partial void RegisterLevelMap();

    static partial void RegisterLevels();

    /// <summary>The singletons that every later scene relies on, and the loading bar.</summary>
    static void Splash()
    {
        New<TheGameController>();
        New<GameController>();
        New<UnlockLevels>();
        New<InterstitialAdForLevelScript>();
        New<InterstitialAdForRestartLevel>();
        New<InterstitialAdForNextLevel>();
        New<RewardFullScreenAd>();
        New<RewardFullScreenAd1>();
        New<RewardFullScreenAd2>();
        var bar = New<Image>(null, "SplashScrollbar");
        bar.fillAmount = 0;
        Set(New<SplashScript>(), "SplashScrollbar", bar);
    }

    static void MainMenu()
    {
        New<Camera>(null, "Main Camera", tag: "MainCamera");
        var canvas = Obj("Canvas");
        var menu = New<MenuController>();
        var volume = New<AdjustVolumeMenu>();
        var quitPanel = Anim("QuitPanel", canvas, false);
        var backPanel = Anim("BackPanel", canvas, false);
        var morePanel = Obj("MoreGamePanel", canvas, false);
        Set(menu, "QuitPanel", quitPanel.gameObject);
        Set(menu, "YesButton", Button("Yes", quitPanel.gameObject, menu.QuitGame));
        Set(menu, "NoButton", Button("No", quitPanel.gameObject, menu.CancelQuit));
        Set(menu, "GameTitle", Obj("GameTitle", canvas));
        Set(menu, "BackPanel", backPanel.gameObject);
        Set(menu, "QuitPanelAnimator", quitPanel);
        Set(menu, "BackPanelAnimator", backPanel);
        Set(menu, "MainPanelAnimator", Anim("MainPanel", canvas));
        Set(menu, "mask", new Texture2D(256, 256) { name = "Mask" });
        Set(menu, "MoreGamePanel", morePanel);
        Button("Play", canvas, menu.PlayGame);
        Button("Spin", canvas, menu.OpenSpinPanel);
        Button("Exit", canvas, menu.Exit);
        Button("MoreGames", canvas, () => menu.MoreGamePanelAction(true));
        Button("CloseMoreGames", morePanel, () => menu.MoreGamePanelAction(false));
        Button("StoreLink", morePanel, () => menu.OpenGameOnPlayStoreLink("https://play.google.com/store/apps"));

        Set(volume, "ThemeMusic", Audio("ThemeMusic", volume.gameObject));
        Set(volume, "ClickSource", Audio("ClickSource", volume.gameObject));
        Set(volume, "PanelOpenSource", Audio("PanelOpenSource", volume.gameObject));
        Set(volume, "MusicButtons", new[] { Button("MusicOff", canvas, volume.ChangeMusicButtons, false), Button("MusicOn", canvas, volume.ChangeMusicButtons, false) });
        Set(volume, "SoundButtons", new[] { Button("SoundOff", canvas, volume.ChangeSoundButtons, false), Button("SoundOn", canvas, volume.ChangeSoundButtons, false) });

        var shop = New<RewardAdsManager>();
        var shopPanel = Anim("ShopPanel", canvas, false);
        shop.KeyText = Text("KeyText", canvas);
        shop.CoinText = Text("CoinText", canvas);
        shop.tvErrorText = Text("ErrorText", shopPanel.gameObject);
        shop.tvRemainingAd = Text("RemainingAdText", shopPanel.gameObject);
        Add<Animator>(shop.tvRemainingAd.gameObject);
        shop.RewardPanel = shopPanel.gameObject;
        shop.RewardPanelAnim = shopPanel;
        shop.CountDownTimer = Text("CountDownTimer", shopPanel.gameObject, "", false).gameObject;
        shop.ShopAdsButton = Button("WatchAd", shopPanel.gameObject, shop.ShowAds).GetComponent<Button>();
        Button("Shop", canvas, shop.OnShopButtonClick);
        Button("CloseShop", shopPanel.gameObject, shop.HideShopPanel);

        var demo = New<Demo>();
        demo._Panel = Anim("DemoPanel", canvas);
        Button("DemoIn", canvas, demo.MoveIn);
        Button("DemoOut", canvas, demo.MoveOut);
    }

    static void SpinWindow()
    {
        New<Camera>(null, "Main Camera", tag: "MainCamera");
        var canvas = Obj("Canvas");
        var volume = New<AdjustVolumeSpinWindow>();
        volume.ClickSource = Audio("ClickSource", volume.gameObject);
        volume.HandleAudioSource = Audio("HandleAudioSource", volume.gameObject);
        volume.SpinItemAudioSource = Audio("SpinItemAudioSource", volume.gameObject);

        var spin = New<SpinControllerNew>();
        var coinTexts = new Text[8];
        var wheel = New<SpinTheWheel>(null, "Wheel");
        Add<HingeJoint2D>(wheel.gameObject);
        for (int i = 0; i < coinTexts.Length; i++)
        {
            var segment = Obj("Segment" + (i + 1), wheel.gameObject);
            Collider<PolygonCollider2D>(segment);
            coinTexts[i] = Text("CoinValue", segment, "0");
        }
        Set(spin, "TotalGemsText", Text("TotalGems", canvas));
        spin.SpinButton = Button("SpinButton", canvas, spin.StartSpin);
        spin.CoinTexts = coinTexts;
        Set(spin, "AvailableGemsSprite", Asset<Sprite>("AvailableGems"));
        Set(spin, "SpinningSprite", Asset<Sprite>("Spinning"));
        Set(spin, "NotAvailbaleGemsSprite", Asset<Sprite>("NotAvailableGems"));
        Set(spin, "FreeSpinSprite", Asset<Sprite>("FreeSpin"));
        spin.NoGemsAnim = Anim("NoGemsPanel", canvas, false);
        spin.NoGemsPanel = spin.NoGemsAnim.gameObject;
        Button("CloseNoGems", spin.NoGemsPanel, spin.CloseDialog);

        var pointer = New<DetectArea>(null, "Pointer");
        Collider<CircleCollider2D>(pointer.gameObject);
        pointer.CoinPanel = Obj("CoinPanel", canvas, false);
        Set(pointer, "CoinText", Text("WonCoins", pointer.CoinPanel));
        Button("CollectCoins", pointer.CoinPanel, spin.CloseCoinPanel);

        var handle = New<DisableHandleCollider>(null, "Handle");
        Add<HandleCollision>(handle.gameObject);
        Collider<PolygonCollider2D>(handle.gameObject, false);
        Collider<CircleCollider2D>(Obj("HandlePoint", tag: "HandlePoint"), false);
        Collider<CircleCollider2D>(New<DisableStopperPointCollider>(null, "StopperPoint").gameObject);
        Collider<CircleCollider2D>(New<EnableAreaCollider>(null, "AreaCollider").gameObject);

        var front = New<ActivateSpinPanel>();
        var frontPanel = Anim("FrontPanel", canvas, false);
        Set(front, "FrontPanel", frontPanel.gameObject);
        Set(front, "FrontPanelAnimator", frontPanel);
        Set(front, "PanelAnimationClip", Clip("FrontPanel_Animation_In", 1f));
        Button("CloseSpin", canvas, front.CloseSpinWindow);
    }
}
