/*
 * On load, sets up Together.TGSDK with a bottom banner and preloaded ads, stores a default car on
 * first run, and quits on Escape.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InitGame : MonoBehaviour
{
    static InitGame instance;
    void Awake()
    {
        instance = this;
        // The banner is 12.3% of the screen height tall, e.g. 236.16 on a 1920-pixel screen; its y
        // is the display height minus that.
        float widget = Screen.height * 0.123f;
        Together.TGSDK.Initialize("YOUR_TGSDK_APP_ID");
        Together.TGSDK.SetBannerConfig("YOUR_TGSDK_BANNER_ID", "TGBannerNormal", 0, Display.main.systemHeight - widget, Display.main.systemWidth, widget, 30);
        Together.TGSDK.PreloadAd();


        if (!PlayerPrefs.HasKey("playerCar"))
        {
            PlayerPrefs.SetString("playerCar", "红色耀光");
        }
    }

    void Update()
    {
        // Checked every frame, so Escape quits whenever it is pressed on the start screen.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

}
