// Scene 1's death screens: the second-chance offer (heart, watch-ad and skip buttons; their listeners are
// added by the screen's ShowGUI) and the loss screen, whose tap-to-restart button the inspector wires to the
// screen's HideGUI (ShowGUI adds the tap action at run time).
using Assets.com.cyborgAssets.gui.oneMethod.core;
using Assets.com.cyborgAssets.gui.oneMethod.snakeIO;
using UnityEngine;

namespace Game.Run
{
    public static class Death
    {
        public static void Build(GameSceneParts p)
        {
            var chance = new GameObject("SecondChance").AddComponent<OMGUI_SnakeIO_SecondChance>();
            Transform c = Screens.ScreenCanvas(chance, "SecondChanceScreen", false).transform;
            chance.gameOverLabel = Screens.Label(c, "GameOver", "Game Over");
            chance.heartImage = Screens.Img(c, "Heart", Color.red);
            chance.GetComponent<ShowGUIFor>().countDownLabel = Screens.Label(c, "Count", "");
            chance.watchAdButton = Screens.Btn(c, "WatchAd");
            chance.watchAdLabel = Screens.Label(chance.watchAdButton.transform, "Label", "Watch an ad to continue");
            chance.skipButton = Screens.Btn(c, "Skip");
            chance.skipLabel = Screens.Label(chance.skipButton.transform, "Label", "No, thanks");

            var loss = new GameObject("LossScreen").AddComponent<OMGUI_SnakeIO_LossScreenTapToRestart>();
            Transform l = Screens.ScreenCanvas(loss, "LossScreen", false).transform;
            loss.titleLabel = Screens.Label(l, "Title", "");
            loss.progressLabel = Screens.Label(l, "Progress", "");
            loss.progressSlider = Screens.Sld(l, "ProgressSlider");
            loss.killCountParent = Screens.Ui("Skull", l, Vector2.zero);
            loss.killCountLabel = Screens.Label(loss.killCountParent.transform, "KillCount", "");
            loss.tapToRestartButton = Screens.Btn(l, "TapToRestart");
            loss.tapToRestartLabel = Screens.Label(loss.tapToRestartButton.transform, "Label", "");
            loss.tapToRestartButton.onClick.AddPersistentListener(loss.HideGUI);
        }
    }
}
