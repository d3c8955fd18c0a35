// Stand-in for the TGSDK ad SDK (namespace Together): no network and no rewards of its own. It records
// what it is given; an ad that is shown stays on screen until the host closes it, and then the game's own
// AdCloseCallback is told.
using System;

namespace Together
{
    public static class TGSDK
    {
        public static Action<string, string, bool> AdCloseCallback;

        public static string AppId { get; private set; }
        public static float[] BannerRect { get; private set; }
        public static bool Preloaded { get; private set; }
        /// <summary>The scene id of the ad on screen, or null.</summary>
        public static string ShowingAd { get; private set; }

        public static void Initialize(string appId) { AppId = appId; }

        public static void SetBannerConfig(string bannerId, string type, float x, float y, float width, float height, int interval)
        {
            BannerRect = new[] { x, y, width, height };
        }

        public static void PreloadAd() { Preloaded = true; }
        public static bool CouldShowAd(string sceneId) { return Preloaded; }
        public static void ShowAd(string sceneId) { ShowingAd = sceneId; }

        /// <summary>Host side: the ad on screen was watched to its end and closed.</summary>
        public static bool CloseAd()
        {
            string scene = ShowingAd;
            if (scene == null) return false;
            ShowingAd = null;
            if (AdCloseCallback != null) AdCloseCallback(scene, "reward", true);
            return true;
        }
    }
}
