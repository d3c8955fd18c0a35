/*
 * Starts the driving scene from the start screen and checks the car that spawns, how the road is
 * built, driving by holding the screen, pickups, pause, and the crash with its game-over panel.
 * StartMain sets the chosen car after Game.Start, which clears it, and before begin is tapped. It
 * then returns the Player-tagged car. Traffic finds a crossing car by searching a tile's children
 * depth-first. Driving is done through Game.DriveUntil, which holds an empty spot on the screen.
 * Most tests depend on the seed-1 run described in the class summary.
 */
using System.Collections.Generic;
using Together;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Seed 1 picks up gold at once and crashes after about ten seconds of driving.</summary>
public class MainGameTests
{
    static GameObject StartMain(string chosen = null)
    {
        Game.Start(1);
        // Null leaves the choice empty, so the default car spawns.
        GameSceneManager.GetInstance().SelectCar = chosen;
        Game.Do("tap Canvas/begin_btn");
        return GameObject.FindWithTag("Player");
    }

    /// <summary>The first traffic car on a tile (or on the whole map), under its lane points.</summary>
    static BarrierRun Traffic(Transform tile)
    {
        for (int i = 0; i < tile.childCount; i++)
        {
            Transform t = tile.GetChild(i);
            // Checks each child first, then that child's subtree. It returns the first car found
            // in child order, or null if there is none.
            BarrierRun car = t.GetComponent<BarrierRun>() ?? Traffic(t)?.GetComponent<BarrierRun>();
            if (car != null) return car;
        }
        return null;
    }

    static string Hud(string name) { return Game.Get<Text>("Canvas/GameMenuPanel/" + name).text; }

    [Fact]
    public void Start_SpawnsTheChosenCarOrTheDefault()
    {
        GameObject car = StartMain();
        // With nothing chosen, the default car spawns at height 0.01 and carries PlayerCtrl.
        Assert.Equal("红色耀光", car.name);
        Assert.NotNull(car.GetComponent<PlayerCtrl>());
        Assert.Equal(0.01f, car.transform.position.y, 3);

        Assert.Equal("米色大卡车", StartMain("米色大卡车").name);
    }

    [Fact]
    public void Road_LaysTenTilesAlongX_WithPickupsAndCrossingTraffic_AndTenMoreAfterTheFifth()
    {
        GameObject car = StartMain();
        Transform map = GameObject.Find("Map").transform;
        // At start the map has 11 children. After the car passes the fifth, it has 21, ten more.
        Assert.Equal(11, map.childCount);
        var colours = new HashSet<Material>();
        for (int i = 0; i < map.childCount; i++)
        {
            Transform tile = map.GetChild(i);
            // Tiles are laid in strictly increasing x.
            if (i > 0) Assert.True(tile.position.x > map.GetChild(i - 1).position.x);
            if (tile.name == "Road long(Clone)")
            {
                Assert.True(tile.GetChild(0).gameObject.activeSelf);
                // HashSet.Add returns false on a repeat, so each pickup must have its own
                // material.
                Assert.True(colours.Add(tile.GetChild(0).GetComponent<MeshRenderer>().material));
            }
            BarrierRun traffic = Traffic(tile);
            // A traffic car's up axis lies along ±z, across the road, which runs along x.
            if (traffic != null) Assert.Equal(1, System.Math.Abs(traffic.transform.up.z), 3);
        }
        float fifth = map.GetChild(5).position.x;
        Assert.True(Game.DriveUntil(() => car.transform.position.x > fifth + 0.2f));
        Assert.Equal(21, map.childCount);
    }

    [Fact]
    public void HoldingTheScreen_DrivesWithTheEngineSound_ButNotOnThePauseButton()
    {
        GameObject car = StartMain();
        AudioSource engine = Game.Get<AudioSource>("Map");
        Transform camera = Camera.main.transform;
        // One second holding an empty spot starts the engine sound and moves the car to x 4.8–5.2,
        // with the camera trailing at x 1–2. Letting go stops the sound on the next frame.
        Input.SetMouse(true, Commands.EmptySpot);
        Host.Run(1);
        Assert.True(engine.isPlaying);
        Assert.InRange(car.transform.position.x, 4.8f, 5.2f);
        Assert.InRange(camera.position.x, 1f, 2f);
        Input.SetMouse(false, Commands.EmptySpot);
        Host.Frame();
        Assert.False(engine.isPlaying);

        float x = car.transform.position.x;
        // A hold on the pause button does not drive the car; it opens the pause panel, which the
        // tap below closes.
        Game.Do("hold Canvas/GameMenuPanel/puseBtn 0.5");
        Assert.Equal(x, car.transform.position.x);

        // A car set up with a Player drives at its speed, in its material.
        Material paint = new Material();
        // After InitPlayer with Speed 10, one second of driving covers 9.8–10.4 units, and the
        // car's renderer uses that same material.
        car.GetComponent<PlayerCtrl>().InitPlayer(new Player { Speed = 10, PlayerMaterial = paint });
        Game.Do("tap Canvas/GameMenuPanel/pusePanel/pusePanel_puseBtn", "press 1");
        Assert.InRange(car.transform.position.x - x, 9.8f, 10.4f);
        Assert.Same(paint, car.GetComponent<MeshRenderer>().material);
    }

    [Fact]
    public void Pickup_AddsGoldAndABox_SavesTheGold_AndFliesOff()
    {
        StartMain();
        GameObject pickup = GameObject.Find("Road long(Clone)").transform.GetChild(0).gameObject;
        Transform box = Game.Find("Canvas/GameMenuPanel/box_img").transform;
        // Drives for at most 2 s, until the first pickup adds gold. It must add 50–69 gold, count
        // one box and save the same total.
        Assert.True(Game.DriveUntil(() => Hud("gold_text") != "0", 2));
        Assert.InRange(int.Parse(Hud("gold_text")), 50, 69);
        Assert.Equal("1", Hud("sendPointCount_text"));
        Assert.Equal(int.Parse(Hud("gold_text")), PlayerPrefs.GetInt("playerGold"));
        // The box icon pulses, while the pickup stays visible for a moment, then is switched off
        // and the box is back at scale 1.
        Game.Do("wait 0.1");
        Assert.NotEqual(Vector3.one.x, box.localScale.x);
        Assert.True(pickup.activeSelf);
        Game.Do("wait 1");
        Assert.False(pickup.activeSelf);
        Assert.Equal(1, box.localScale.x, 3);
    }

    [Fact]
    public void Pause_StopsEverythingUntilResumed()
    {
        GameObject car = StartMain();
        // Drives half a second, then pauses. For a second after that, the car, the traffic and the
        // camera must not move.
        Game.Do("press 0.5", "tap Canvas/GameMenuPanel/puseBtn");
        Assert.NotNull(Game.Find("Canvas/GameMenuPanel/pusePanel"));
        Transform traffic = Traffic(GameObject.Find("Map").transform).transform;
        Vector3 carAt = car.transform.position, trafficAt = traffic.position, cameraAt = Camera.main.transform.position;
        Game.Do("press 1");
        Assert.Equal(carAt, car.transform.position);
        Assert.Equal(trafficAt, traffic.position);
        Assert.Equal(cameraAt, Camera.main.transform.position);

        Game.Do("tap Canvas/GameMenuPanel/pusePanel/pusePanel_puseBtn");
        Assert.Null(Game.Find("Canvas/GameMenuPanel/pusePanel"));
        // Once resumed, both the car and the traffic move again.
        Game.Do("press 0.5");
        Assert.True(car.transform.position.x > carAt.x);
        Assert.NotEqual(trafficAt, traffic.position);
    }

    [Fact]
    public void Crash_ShowsTheRunOnTheGameOverPanel_ReBeginRestarts_BackGoesToTheStart()
    {
        GameObject car = StartMain();
        var loaded = new List<string>();
        System.Action<string> record = loaded.Add;
        // Host is shared between tests, so the handler is removed in finally even if an assertion
        // throws.
        Host.SceneLoaded += record;
        try
        {
            Text hudGold = Game.Get<Text>("Canvas/GameMenuPanel/gold_text");
            // Drives for up to 30 s, until the crash switches the car off.
            Assert.True(Game.DriveUntil(() => !car.activeSelf, 30));
            string gold = hudGold.text;
            Assert.Null(Game.Find("Canvas/GameMenuPanel"));
            // The game-over panel replaces the HUD and repeats the run's gold, with three boxes
            // collected. Its sound plays while the engine stops, and the tip text scrolls left.
            Assert.Equal(gold, Game.Get<Text>("Canvas/GameOverPanel/root/gold_text").text);
            Assert.Equal("3", Game.Get<Text>("Canvas/GameOverPanel/root/boxCount_text").text);
            Assert.True(Game.Get<AudioSource>("Canvas/GameOverPanel").isPlaying);
            Assert.False(Game.Get<AudioSource>("Map").isPlaying);
            Transform tip = Game.Find("Canvas/GameOverPanel/root/tipBg_img/tip_text").transform;
            float x = tip.localPosition.x;
            Game.Do("wait 0.1");
            Assert.True(tip.localPosition.x < x);

            // Rebegin loads only GameMain. Back, after a second crash, loads GameStart.
            Game.Do("tap Canvas/GameOverPanel/root/reBegin_btn");
            Assert.Equal(new[] { "GameMain" }, loaded);
            car = GameObject.FindWithTag("Player");
            Assert.True(Game.DriveUntil(() => !car.activeSelf, 60));
            Game.Do("tap Canvas/GameOverPanel/root/back_btn");
            Assert.Equal(new[] { "GameMain", "GameStart" }, loaded);
        }
        finally
        {
            Host.SceneLoaded -= record;
        }
    }

    [Fact]
    public void AdOnTheGameOverPanel_DoublesTheRunsGold()
    {
        GameObject car = StartMain();
        // The run's gold is already saved by the pickups.
        Assert.True(Game.DriveUntil(() => !car.activeSelf, 30));
        Text gold = Game.Get<Text>("Canvas/GameOverPanel/root/gold_text");
        int run = int.Parse(gold.text), saved = PlayerPrefs.GetInt("playerGold");
        Assert.True(run > 0);
        // The ad doubles the shown run gold but adds only one more run's worth to the saved total.
        // Its button is then removed, so it can be used once.
        Game.Do("tap Canvas/GameOverPanel/root/ads_btn", "ad");
        Assert.Equal((run * 2).ToString(), gold.text);
        Assert.Equal(saved + run, PlayerPrefs.GetInt("playerGold"));
        Assert.Null(Game.Find("Canvas/GameOverPanel/root/ads_btn"));
    }
}
