/*
 * Plays the claw-machine scene through Game commands and checks what a grab costs, how the claw
 * drops and comes home, the limits of steering, which cars are won, the camera orbit, the ad
 * reward and the way back to the start screen. Each test calls StartClaw with a seed and a coin
 * balance. StartClaw opens the machine from the start screen and returns the claw's transform,
 * whose localPosition is compared with Home. Host.Frame advances the scene one frame. The seed
 * decides whether a grab over a car catches it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ClawMachineTests
{
    /// <summary>
    /// The claw's local position when the machine opens and after each grab. Holding left or down
    /// from here does not move it, so x 0.75 and y -0.1 are the left and lower limits.
    /// </summary>
    static readonly Vector3 Home = new Vector3(0.75f, -0.1f, 2.24f);

    static Transform StartClaw(int seed, int coins)
    {
        // Coins are set after Game.Start because it begins a new player with empty prefs. The
        // opened machine then shows this balance.
        Game.Start(seed);
        PlayerPrefs.SetInt("playerGold", coins);
        Game.Do("tap Canvas/wawaji_btn");
        return Game.Find("wawaji/Cylinder").transform;
    }

    /// <summary>Steers over 米色大卡车 and claws it.</summary>
    static void ClawTheTruck()
    {
        // Holding right for 0.64 s from Home puts the claw over the truck's column. The 6-second
        // wait covers the drop, the grab and the return, so the next grab starts from Home again.
        Game.Do("hold optionCanvas/btn_root/right_btn 0.64", "hold optionCanvas/btn_root/up_btn 0",
            "tap optionCanvas/btn_root/press_btn", "wait 6");
    }

    static void AssertAt(Vector3 expected, Transform claw)
    {
        // Compared to three decimals, because frame-stepped movement rarely lands exactly on a
        // value.
        Assert.Equal(expected.x, claw.localPosition.x, 3);
        Assert.Equal(expected.y, claw.localPosition.y, 3);
        Assert.Equal(expected.z, claw.localPosition.z, 3);
    }

    [Fact]
    public void Claw_TakesAThousandCoins_DropsAndGoesHomeAlongXThenY()
    {
        // 999 is one coin short of a grab, which takes 1000 (1500 becomes 500 below).
        Transform claw = StartClaw(1, 999);
        Text coins = Game.Get<Text>("optionCanvas/glod_text");
        Assert.Equal("999", coins.text);
        // With too few coins, the press shows a tip for under a second and the claw does not drop,
        // so z stays at Home.z.
        Game.Do("tap optionCanvas/btn_root/press_btn");
        Assert.NotNull(Game.Find("optionCanvas/tip"));
        Game.Do("wait 1");
        Assert.Null(Game.Find("optionCanvas/tip"));
        Assert.Equal(Home.z, claw.localPosition.z);

        PlayerPrefs.SetInt("playerGold", 1500);
        Game.Do("hold optionCanvas/btn_root/right_btn 0", "hold optionCanvas/btn_root/up_btn 0.1", "tap optionCanvas/btn_root/press_btn");
        Assert.Equal(500, PlayerPrefs.GetInt("playerGold"));
        Assert.Equal("500", coins.text);
        // mask_img covers the controls while the claw is busy and is gone once it is home.
        Assert.NotNull(Game.Find("optionCanvas/mask_img"));
        Animator animator = Game.Get<Animator>("wawaji/Cylinder/Claws/claw_1");
        // lowest starts at 3, above Home.z (2.24), so the first frame of the drop lowers it. 0 in
        // yWhenXHome means "not yet recorded".
        float lowest = 3, yWhenXHome = 0;
        bool closed = false;
        for (int i = 0; i < 300; i++)
        {
            Host.Frame();
            lowest = System.Math.Min(lowest, claw.localPosition.z);
            // Latches true if any frame shows the claw closing: playClaw set and ClawSpeed at 1.
            closed |= animator.GetBool("playClaw") && animator.GetFloat("ClawSpeed") == 1;
            // Records y on the first frame x is at Home.x. The range check shows y has not gone
            // home yet when x arrives, so the claw returns along x first.
            if (yWhenXHome == 0 && claw.localPosition.x == Home.x) yWhenXHome = claw.localPosition.y;
        }
        Assert.InRange(lowest, 1.83f, 1.85f);
        Assert.True(closed);
        Assert.InRange(yWhenXHome, 0.089f, 0.1f);
        AssertAt(Home, claw);
        Assert.False(animator.GetBool("playClaw"));
        Assert.Null(Game.Find("optionCanvas/mask_img"));

        // Steered as soon as the controls come back, the claw stays where it is steered.
        PlayerPrefs.SetInt("playerGold", 1000);
        Game.Do("tap optionCanvas/btn_root/press_btn");
        while (Game.Find("optionCanvas/mask_img") != null) Host.Frame();
        // An x between 0 and 0.1 two seconds later shows the steering held and was not pulled back
        // home.
        Game.Do("hold optionCanvas/btn_root/right_btn 0.3", "wait 2");
        Assert.InRange(claw.localPosition.x, 0, 0.1f);
    }

    [Fact]
    public void DirectionButtons_SteerWithinTheMachine_AndTheClawStillGoesHome()
    {
        Transform claw = StartClaw(1, 1000);
        // Home is already at the left and lower limits, so these holds leave the claw where it is.
        Game.Do("hold optionCanvas/btn_root/left_btn 0.2", "hold optionCanvas/btn_root/down_btn 0.2");
        AssertAt(Home, claw);
        // One second of right and up reaches the opposite limits, -0.75 and 0.1.
        Game.Do("hold optionCanvas/btn_root/right_btn 1", "hold optionCanvas/btn_root/up_btn 1");
        AssertAt(new Vector3(-0.75f, 0.1f, 2.24f), claw);
        Game.Do("hold optionCanvas/btn_root/down_btn 1");
        AssertAt(new Vector3(-0.75f, -0.1f, 2.24f), claw);

        // Once the claw is dropping, the up button is ignored and y stays at -0.1.
        Game.Do("tap optionCanvas/btn_root/press_btn", "hold optionCanvas/btn_root/up_btn 0.5");
        Assert.Equal(-0.1f, claw.localPosition.y, 3);
        Game.Do("wait 6");
        AssertAt(Home, claw);
    }

    [Fact]
    public void CaughtCar_IsCarriedHomeAndAwarded_AMissedCarStays()
    {
        // With seed 3, the first grab over the truck misses and leaves it where it was, and no
        // award panel opens. The second grab catches it.
        StartClaw(3, 2000);
        GameObject truck = Game.Find("wawaji/米色大卡车");
        Vector3 at = truck.transform.position;
        ClawTheTruck();
        Assert.True(truck.activeSelf);
        Assert.Equal(at, truck.transform.position);
        Assert.Null(Game.Find("optionCanvas/awardPanel"));

        ClawTheTruck();
        // A caught car is switched off. The award panel shows its name, the sprite loaded under
        // UI/Car by the same name and a playing effect, and the flash image keeps turning.
        Assert.False(truck.activeSelf);
        Assert.Equal("米色大卡车", Game.Get<Text>("optionCanvas/awardPanel/name_text").text);
        Assert.Same(Resources.Load<Sprite>("UI/Car/米色大卡车"), Game.Get<Image>("optionCanvas/awardPanel/hide_img/award_img").sprite);
        Assert.True(Game.Get<ParticleSystem>("optionCanvas/awardPanel/AwardEffect").isPlaying);
        Transform flash = Game.Find("optionCanvas/awardPanel/flash_img").transform;
        Quaternion turned = flash.rotation;
        Game.Do("wait 0.1");
        Assert.NotEqual(turned, flash.rotation);
        // Owned cars are kept as one dash-joined string, with the default car first.
        Assert.Equal("红色耀光-米色大卡车", PlayerPrefs.GetString("playerCar"));
        Game.Do("tap optionCanvas/awardPanel/confirmCarPanel/confirmCarButton");
        Assert.Null(Game.Find("optionCanvas/awardPanel"));

        // Two cars under the claw: the one that was rolled for is carried, the other is left free.
        GameObject orange = Game.Find("wawaji/橘色皮卡"), green = Game.Find("wawaji/绿色SUV");
        // Holding right for 0.36 s puts the claw over both cars. The loop grabs up to five times
        // until exactly one of the two is gone.
        for (int i = 0; i < 5 && orange.activeSelf == green.activeSelf; i++)
        {
            PlayerPrefs.SetInt("playerGold", 1000);
            Game.Do("hold optionCanvas/btn_root/right_btn 0.36", "hold optionCanvas/btn_root/up_btn 0",
                "tap optionCanvas/btn_root/press_btn", "wait 6");
        }
        GameObject left = orange.activeSelf ? orange : green;
        Assert.NotEqual(orange.activeSelf, green.activeSelf);
        // The award names the car that was taken, not the one left behind.
        Assert.Equal(left == orange ? "绿色SUV" : "橘色皮卡", Game.Get<Text>("optionCanvas/awardPanel/name_text").text);
        // The car left behind has a non-kinematic Rigidbody, so it stays under physics.
        Assert.False(left.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void Drag_OrbitsTheCamera_AndRemapsTheButtons_UntilAClawResetsThem()
    {
        StartClaw(1, 1000);
        Transform camera = Camera.main.transform;
        Vector3 start = camera.position;
        BtnCtrl right = Game.Get<BtnCtrl>("optionCanvas/btn_root/right_btn");
        // A finger that drifts on a direction button does not orbit.
        Input.SetTouches(new Touch { position = right.transform.position, deltaPosition = new Vector2(-10, 0) });
        Host.Run(1);
        Input.SetTouches();
        Assert.Equal(start, camera.position);
        // A two-second drag turns the camera about y and remaps the buttons, so the right button
        // now steers up.
        Game.Do("drag -10 2");
        Assert.InRange(camera.localRotation.y, -0.75f, -0.5f);
        Assert.NotEqual(start, camera.position);
        Assert.Equal(CtrlBtnType.up, right.mCtrlBtnType);

        // A full grab puts the camera's rotation, its position and the button mapping back as they
        // were.
        Game.Do("tap optionCanvas/btn_root/press_btn", "wait 6");
        Assert.Equal(0, camera.localRotation.y, 3);
        Assert.Equal(start, camera.position);
        Assert.Equal(CtrlBtnType.right, right.mCtrlBtnType);
    }

    [Fact]
    public void RewardAd_AddsCoins_AndBackOpensTheStartScreen()
    {
        StartClaw(1, 0);
        // With no coins, watching the ad gives between 80 and 99 coins. The label and the saved
        // prefs agree.
        Game.Do("tap optionCanvas/getGlod_btn", "ad");
        int coins = int.Parse(Game.Get<Text>("optionCanvas/glod_text").text);
        Assert.InRange(coins, 80, 99);
        Assert.Equal(coins, PlayerPrefs.GetInt("playerGold"));
        Game.Do("tap optionCanvas/back_btn");
        Assert.NotNull(Game.Find("InitGame"));
    }

    [Fact]
    public void WonCar_CanBeChosenAndDriven()
    {
        StartClaw(2, 1000);
        ClawTheTruck();
        // Confirms the prize, returns to the start screen, picks the won car and begins. The
        // spawned Player then carries that car's name.
        Game.Do("tap optionCanvas/awardPanel/confirmCarPanel/confirmCarButton", "tap optionCanvas/back_btn",
            "tap Canvas/CenterView/米色大卡车", "tap Canvas/begin_btn");
        Assert.Equal("米色大卡车", GameObject.FindWithTag("Player").name);
    }
}
