// The host's part: the three scenes and the Resources assets, built in code with blank placeholder art.
// The names are the ones the game's scripts look up.
using System;
using Bravanix;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>Every car that can be owned; the first is the one a new player has.</summary>
    public static readonly string[] Cars =
    {
        "红色耀光", "棕色suv", "橘色皮卡", "灰色皮卡", "米色大卡车", "紫色SUV", "红色大卡车", "红色大货车",
        "绿色SUV", "绿色大货车", "绿色飓风", "蓝色大货车", "蓝色皮卡", "黄色大卡车", "黄色闪电",
    };

    /// <summary>The prizes in the claw machine, in two rows below the claw's reach (local x, y).</summary>
    public static readonly (string name, float x, float y)[] Prizes =
    {
        ("米色大卡车", -0.6f, 0.05f), ("橘色皮卡", -0.15f, 0.05f), ("灰色皮卡", 0.3f, 0.05f),
        ("蓝色皮卡", -0.4f, -0.05f), ("绿色SUV", 0.05f, -0.05f), ("黄色闪电", 0.45f, -0.05f),
    };

    static readonly string[] Traffic = { "计程车", "215公交车", "303公交车", "414公交车", "救护车" };

    public static void Register()
    {
        Host.AddAssets(Assets);
        Host.AddScene("GameStart", GameStart);
        Host.AddScene("GameMain", GameMain);
        Host.AddScene("PrizeClawScene", PrizeClawScene);
    }

    static void Assets()
    {
        foreach (string car in Cars)
        {
            GameObject go = Obj(car, null, 0, 0, 0, typeof(BoxCollider), typeof(Rigidbody), typeof(MeshRenderer));
            go.tag = "Player";
            go.GetComponent<BoxCollider>().size = new Vector3(2.5f, 5, 2);
            Host.AddAsset("Prefab/Car/PlayerCar/" + car, go);
            Host.AddAsset("UI/Car/" + car, new Sprite());
        }
        foreach (string car in Traffic)
        {
            GameObject go = Obj(car, null, 0, 0, 0, typeof(BoxCollider), typeof(Rigidbody), typeof(BarrierRun));
            go.tag = "BarrierRun";
            go.GetComponent<BoxCollider>().size = new Vector3(2.5f, 5, 2);
            Host.AddAsset("Prefab/Car/BarierCar/" + car, go);
        }
        Road("Road short", 3, 0);
        Road("Road  centre", 4, 0);
        GameObject road = Road("Road long", 6, 0);
        GameObject sendPoint = Obj("sendPoint", road.transform, 0, 0.2f, 0, typeof(BoxCollider), typeof(MeshRenderer));
        sendPoint.GetComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
        sendPoint.GetComponent<BoxCollider>().isTrigger = true;
        sendPoint.SetActive(false);
        Road("Crossroads 2", 5, 2);
        Road("Crossroads 3", 6, 3);
    }

    /// <summary>A road tile whose mesh is length long along x; a crossroads has lanes whose traffic crosses it.</summary>
    static GameObject Road(string name, float length, int lanes)
    {
        GameObject go = Obj(name, null, 0, 0, 0, typeof(MeshFilter));
        go.GetComponent<MeshFilter>().mesh = new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(length, 0.1f, 4)) };
        for (int i = 1; i <= lanes; i++)
        {
            float x = (i - (lanes + 1) / 2f) * 1.2f;
            Obj("left_point_" + i, go.transform, x - 0.3f, 0, 7.5f).transform.localRotation = Quaternion.Euler(0, 90, 0);
            Obj("right_point_" + i, go.transform, x + 0.3f, 0, -7.5f).transform.localRotation = Quaternion.Euler(0, -90, 0);
        }
        Host.AddAsset("Prefab/Map/Roads/" + name, go);
        return go;
    }

    static void GameStart()
    {
        Obj("InitGame", null, 0, 0, 0, typeof(InitGame));
        Camera(0, 1, -10);
        Obj("EventSystem", null, 0, 0, 0, typeof(EventSystem));
        Transform canvas = Canvas("Canvas", typeof(GameStartPanel));
        Transform list = Ui("CenterView", canvas, 0, 400, 0, 0, typeof(CenterView), typeof(CenterViewPanel));
        for (int i = 0; i < Cars.Length; i++)
        {
            Ui(Cars[i], list, i * 300, 0, 250, 150, typeof(Image), typeof(CenterViewItem));
        }
        Ui("begin_btn", canvas, 0, -300, 400, 150, typeof(Image), typeof(Button), typeof(AudioSource), typeof(ButtonClickAudio));
        Ui("wawaji_btn", canvas, 0, -500, 400, 150, typeof(Image), typeof(Button), typeof(AudioSource), typeof(ButtonClickAudio));
        Transform tip = Ui("GameStartTip", canvas, 0, 0, 0, 0, typeof(GameStartTip));
        Label("tip_text", tip, 0, 0, "Tap to play").gameObject.AddComponent<Button>();
        Ui("LoadingPanel", canvas, 0, 0, 1080, 1920, typeof(Image), typeof(LoadingPanel)).gameObject.SetActive(false);
    }

    static void GameMain()
    {
        Obj("SceneManager", null, 0, 0, 0, typeof(GameMainInit), typeof(Maps), typeof(AudioSource));
        Obj("Map", null, 0, 0, 0, typeof(AudioSource));
        Camera(-3, 2, 0);
        Obj("EventSystem", null, 0, 0, 0, typeof(EventSystem));
        Transform canvas = Canvas("Canvas");
        Transform menu = Ui("GameMenuPanel", canvas, 0, 0, 0, 0, typeof(GameMenuPanel));
        Label("gold_text", menu, -300, 850, "0");
        Label("sendPointCount_text", menu, 300, 850, "0");
        Ui("box_img", menu, 150, 850, 80, 80, typeof(Image));
        Ui("puseBtn", menu, 450, 850, 100, 100, typeof(Image), typeof(Button));
        Transform pause = Ui("pusePanel", menu, 0, 0, 1080, 1920, typeof(Image));
        Ui("pusePanel_puseBtn", pause, 0, 0, 300, 150, typeof(Image), typeof(Button));
        pause.gameObject.SetActive(false);
        Transform over = Ui("GameOverPanel", canvas, 0, 0, 0, 0, typeof(GameOverPanel), typeof(AudioSource));
        Transform root = Ui("root", over, 0, 0, 1080, 1920, typeof(Image));
        Label("tip_text", root, 0, 500, "Game over");
        Ui("reBegin_btn", root, -200, -400, 300, 150, typeof(Image), typeof(Button));
        Ui("back_btn", root, 200, -400, 300, 150, typeof(Image), typeof(Button));
        Label("boxCount_text", root, 0, 100, "0");
        Label("gold_text", root, 0, 200, "0");
        Label("tip_text", Ui("tipBg_img", root, 0, 700, 800, 100, typeof(Image)), 300, 0, "Drive on, pick up gold, mind the traffic");
        Ui("ads_btn", root, 0, -200, 300, 150, typeof(Image), typeof(Button));
        over.gameObject.SetActive(false);
        Ui("LoginPanel", canvas, 0, 0, 1080, 1920, typeof(Image), typeof(LoadingPanel)).gameObject.SetActive(false);
    }

    static void PrizeClawScene()
    {
        // Turned so that the claw's local z points up and its local y away from the camera.
        GameObject wawaji = Obj("wawaji", null, 0, 0, 0, typeof(WawajiCtrl), typeof(AudioSource));
        wawaji.transform.localRotation = Quaternion.Euler(-90, 180, 0);
        Transform claw = Obj("Cylinder", wawaji.transform, 0.75f, -0.1f, 2.24f).transform;
        Box(Obj("clawTrigger", claw, 0, 0, 0, typeof(BoxCollider)), 0.1f, 0.1f, 0.2f, true);
        Transform claws = Obj("Claws", claw, 0, 0, 0).transform;
        for (int i = 1; i <= 3; i++) Obj("claw_" + i, claws, 0, 0, 0, typeof(Animator));
        foreach (var prize in Prizes)
        {
            Box(Obj(prize.name, wawaji.transform, prize.x, prize.y, 1.9f, typeof(WawajiCar), typeof(BoxCollider), typeof(Rigidbody)), 0.2f, 0.08f, 0.1f, false);
        }
        // Reached only by a car that the claw carries all the way home.
        Box(Obj("getAwardTrigger", wawaji.transform, 0.75f, -0.235f, 2.14f, typeof(BoxCollider)), 0.3f, 0.2f, 0.2f, true);
        Camera(0, 2.8f, -2).gameObject.AddComponent<WawajiCamera>();
        Obj("UiCamera", null, 0, 0, 0, typeof(AudioSource));
        Obj("EventSystem", null, 0, 0, 0, typeof(EventSystem));
        Transform canvas = Canvas("optionCanvas");
        Label("tip", canvas, 0, 200, "Not enough coins").gameObject.SetActive(false);
        Ui("glod_img", canvas, -450, 850, 80, 80, typeof(Image));
        Label("glod_text", canvas, -300, 850, "0");
        Ui("back_btn", canvas, 420, 850, 150, 100, typeof(Image), typeof(Button));
        Ui("getGlod_btn", canvas, 300, 700, 200, 100, typeof(Image), typeof(Button));
        Transform buttons = Ui("btn_root", canvas, 0, -600, 0, 0);
        Ui("press_btn", buttons, 300, 0, 200, 200, typeof(Image), typeof(Button), typeof(AudioSource));
        Ui("right_btn", buttons, -100, 0, 140, 140, typeof(Image), typeof(AudioSource));
        Ui("left_btn", buttons, -400, 0, 140, 140, typeof(Image), typeof(AudioSource));
        Ui("up_btn", buttons, -250, 150, 140, 140, typeof(Image), typeof(AudioSource));
        Ui("down_btn", buttons, -250, -150, 140, 140, typeof(Image), typeof(AudioSource));
        // Drawn over btn_root, so it takes the taps while it shows.
        Ui("mask_img", canvas, 0, -600, 1080, 600, typeof(Image)).gameObject.SetActive(false);
        Transform award = Ui("awardPanel", canvas, 0, 0, 1080, 1920, typeof(Image), typeof(WawajiAwardPanel));
        Label("name_text", award, 0, 400, "");
        Ui("award_img", Ui("hide_img", award, 0, 0, 500, 500, typeof(Image)), 0, 0, 400, 300, typeof(Image));
        Ui("flash_img", award, 0, 0, 600, 600, typeof(Image));
        Obj("AwardEffect", award, 0, 0, 0, typeof(ParticleSystem));
        Ui("confirmCarButton", Ui("confirmCarPanel", award, 0, -500, 0, 0), 0, 0, 300, 150, typeof(Image), typeof(Button));
        award.gameObject.SetActive(false);
    }

    static GameObject Obj(string name, Transform parent, float x, float y, float z, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static void Box(GameObject go, float x, float y, float z, bool trigger)
    {
        go.GetComponent<BoxCollider>().size = new Vector3(x, y, z);
        go.GetComponent<BoxCollider>().isTrigger = trigger;
    }

    static Transform Camera(float x, float y, float z)
    {
        GameObject go = Obj("Main Camera", null, x, y, z, typeof(Camera));
        go.tag = "MainCamera";
        go.transform.localRotation = Quaternion.Euler(20, 0, 0);
        return go.transform;
    }

    /// <summary>A canvas sits at the screen's centre; its UI positions are in screen pixels.</summary>
    static Transform Canvas(string name, params Type[] types)
    {
        Transform canvas = Ui(name, null, 540, 960, 1080, 1920, typeof(GraphicRaycaster));
        foreach (Type t in types) canvas.gameObject.AddComponent(t);
        return canvas;
    }

    static Transform Ui(string name, Transform parent, float x, float y, float width, float height, params Type[] types)
    {
        Type[] all = new Type[types.Length + 1];
        all[0] = typeof(RectTransform);
        types.CopyTo(all, 1);
        GameObject go = Obj(name, parent, x, y, 0, all);
        ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
        return go.transform;
    }

    static Text Label(string name, Transform parent, float x, float y, string text)
    {
        Text label = Ui(name, parent, x, y, 300, 80, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }
}
