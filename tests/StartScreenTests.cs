/*
 * Checks the start screen: the default car on first launch, the ad SDK setup, Escape quitting, how
 * the car list centres and chooses cars, the start tip, a button's sound, and the buttons that
 * open the driving and claw scenes. Each case begins from Game.Start, a new player on this screen.
 */
using Bravanix;
using Together;
using UnityEngine;
using Xunit;

public class StartScreenTests
{
    [Fact]
    public void StartUp_InitialisesAds_AndKeepsTheDefaultCarOnlyOnFirstLaunch()
    {
        Game.Start();
        // A first launch saves the default car as the only one owned.
        Assert.Equal("红色耀光", PlayerPrefs.GetString("playerCar"));
        Assert.Equal("YOUR_TGSDK_APP_ID", TGSDK.AppId);
        // A full-width banner 1080 wide at the bottom of a 1920-high screen, 1920 × 0.123 = 236.16
        // high, so it starts at y 1683.84.
        Assert.Equal(new[] { 0, 1920 - 1920 * 0.123f, 1080, 1920 * 0.123f }, TGSDK.BannerRect);
        Assert.True(TGSDK.Preloaded);

        PlayerPrefs.SetString("playerCar", "红色耀光-米色大卡车");
        Game.Load("GameStart");
        // Reloading the screen keeps an owned list that already exists.
        Assert.Equal("红色耀光-米色大卡车", PlayerPrefs.GetString("playerCar"));
    }

    [Fact]
    public void Escape_QuitsFromTheStartScreen()
    {
        Game.Start();
        // Time alone does not ask to quit; only Escape does.
        Game.Do("wait 0.5");
        Assert.False(Host.QuitRequested);
        Game.Do("key Escape");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void TappingACar_CentresIt_AndChoosesItOnlyWhenOwned()
    {
        Game.Start();
        PlayerPrefs.SetString("playerCar", "红色耀光-米色大卡车");
        CenterView list = Game.Get<CenterView>("Canvas/CenterView");
        Assert.Equal("红色耀光", list.CenterItem.name);

        // The tapped car is centred at x 540, half of 1080. It becomes the choice because it is in
        // the owned list.
        Game.Do("tap Canvas/CenterView/米色大卡车");
        Assert.Equal("米色大卡车", list.CenterItem.name);
        Assert.Equal(540, list.CenterItem.transform.position.x, 3);
        Assert.Equal("米色大卡车", GameSceneManager.GetInstance().SelectCar);

        // A car not in the owned list is centred, but the choice stays the last owned car.
        Game.Do("tap Canvas/CenterView/紫色SUV");
        Assert.Equal("紫色SUV", list.CenterItem.name);
        Assert.Equal(540, list.CenterItem.transform.position.x, 3);
        Assert.Equal("米色大卡车", GameSceneManager.GetInstance().SelectCar);
    }

    [Fact]
    public void StartTip_HidesWhenTapped_AndAButtonPlaysItsSound()
    {
        Game.Start();
        AudioSource sound = Game.Get<AudioSource>("Canvas/wawaji_btn");
        // Tapping the tip hides it without playing the claw button's sound, which only its own tap
        // plays.
        Game.Do("tap Canvas/GameStartTip/tip_text");
        Assert.Null(Game.Find("Canvas/GameStartTip"));
        Assert.False(sound.isPlaying);
        Game.Do("tap Canvas/wawaji_btn");
        Assert.True(sound.isPlaying);
    }

    [Fact]
    public void PlayAndClawButtons_OpenTheirScenes()
    {
        Game.Start();
        Game.Do("tap Canvas/begin_btn");
        // The SceneManager object marks the driving scene, and wawaji marks the claw machine.
        Assert.NotNull(Game.Find("SceneManager"));

        Game.Start();
        Game.Do("tap Canvas/wawaji_btn");
        Assert.NotNull(Game.Find("wawaji"));
    }
}
