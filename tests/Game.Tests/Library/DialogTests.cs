using Assets.com.cyborgAssets.gui.oneMethod;
using Assets.com.cyborgAssets.gui.oneMethod.core;
using Assets.com.cyborgAssets.gui.oneMethod.generalScreens;
using Assets.com.cyborgAssets.gui.oneMethod.windows;
using Assets.com.cyborgAssets.gui.oneMethod.winLoss;
using Assets.com.cyborgAssets.tweens;
using Game.Run;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Library
{
    public class DialogTests
    {
        static ScaleUpDown Pulse(Component on)
        {
            var pulse = on.gameObject.AddComponent<ScaleUpDown>();
            pulse.minScale = Vector3.one;
            pulse.maxScale = Vector3.one * 1.1f;
            return pulse;
        }

        static bool Shown(Component screen) { return screen.GetComponent<ShowGUIFor>().canvas.gameObject.activeSelf; }

        [Fact]
        public void DialogsAndScreensShowTheirTextsRunTheirActionsAndHide()
        {
            TestGame.Fresh();
            OneMethodGUIButtonNotification.SaveShowNotificationStatic("ShopBadge");
            OneMethodGUIYesNoModal modal = null;
            OneMethodGUICountDownCanvas countDown = null;
            OneMethodGUILoadingAdCanvas adLoading = null;
            OMGuiLoadingMinTime loading = null;
            OMGuiLossScreenTapToRestart loss = null;
            OMGuiScreenTopBottomTextPointerDownAction tapScreen = null;
            OMGuiCredits credits = null;
            OneMethodGUIButtonNotification badge = null;
            Engine.BuildDeferred(() =>
            {
                modal = Lib.Add<OneMethodGUIYesNoModal>("YesNo");
                Lib.Set(modal, "showGUIFor", Lib.Gui(modal));
                modal.titleLabel = Lib.Add<Text>("Title", modal);
                modal.descriptionLabel = Lib.Add<Text>("Description", modal);
                modal.yesButton = Lib.Add<Button>("Yes", modal);
                modal.noButton = Lib.Add<Button>("No", modal);
                countDown = Lib.Add<OneMethodGUICountDownCanvas>("CountDown");
                countDown.canvasGameObject = countDown.gameObject;
                countDown.countDownNumberLabel = Lib.Add<Text>("Number", countDown);
                countDown.countDownLabel = Lib.Add<Text>("Text", countDown);
                countDown.scaleUpDown = Pulse(countDown);
                adLoading = Lib.Add<OneMethodGUILoadingAdCanvas>("LoadingAd");
                adLoading.canvasGameObject = adLoading.gameObject;
                adLoading.scaleUpDown = Pulse(adLoading);
                loading = Lib.Add<OMGuiLoadingMinTime>("Loading");
                loading.showGUIFor = Lib.Gui(loading);
                loss = Lib.Add<OMGuiLossScreenTapToRestart>("Loss");
                Lib.Set(loss, "showGUIFor", Lib.Gui(loss));
                loss.progressLabel = Lib.Add<Text>("Progress", loss);
                loss.tapToRestartLabel = Lib.Add<Text>("TapText", loss);
                loss.tapToRestartButton = Lib.Add<Button>("TapToRestart", loss);
                tapScreen = Lib.Add<OMGuiScreenTopBottomTextPointerDownAction>("TapScreen");
                Lib.Set(tapScreen, "showGUIFor", Lib.Gui(tapScreen));
                tapScreen.topLabel = Lib.Add<Text>("Top", tapScreen);
                tapScreen.bottomLabel = Lib.Add<Text>("Bottom", tapScreen);
                credits = Lib.Add<OMGuiCredits>("Credits");
                Lib.Set(credits, "showGUIFor", Lib.Gui(credits));
                badge = Lib.Add<OneMethodGUIButtonNotification>("ShopButton");
                badge.uniqueSaveID = "ShopBadge";
                badge.notificationImage = Lib.Add<Image>("Badge", badge);
            });
            Engine.Frame();
            Assert.False(countDown.gameObject.activeSelf || adLoading.gameObject.activeSelf);
            Assert.True(badge.notificationImage.enabled);

            int yes = 0, no = 0, restarts = 0, taps = 0;
            modal.ShowGUI(5f, 0f, false, "Quit?", "Really?", () => yes++, () => no++);
            countDown.ShowGUI(3f, true, "Starting In...");
            adLoading.ShowGUI(1.8f);
            loading.ShowGUI(2f);
            Assert.True(Shown(modal) && countDown.gameObject.activeSelf && adLoading.gameObject.activeSelf);
            Assert.Equal("Quit?", modal.titleLabel.text);
            Assert.Equal("3", countDown.countDownNumberLabel.text);
            Assert.Equal("Starting In...", countDown.countDownLabel.text);
            modal.yesButton.onClick.Invoke();
            modal.noButton.onClick.Invoke();
            modal.ShowGUI(5f, "Again?", "", () => yes += 10);
            modal.yesButton.onClick.Invoke();
            modal.noButton.onClick.Invoke();
            Assert.Equal(11, yes);
            Assert.Equal(1, no);

            Engine.RunSeconds(0.5f);
            loading.showGUIFor.HideGUI();
            Engine.RunSeconds(1f);
            Assert.Equal("2", countDown.countDownNumberLabel.text);
            Assert.True(Shown(loading) && adLoading.gameObject.activeSelf);
            Engine.RunSeconds(0.6f);
            Assert.False(Shown(loading) || adLoading.gameObject.activeSelf);
            Assert.True(countDown.gameObject.activeSelf);
            Engine.RunSeconds(1f);
            Assert.False(countDown.gameObject.activeSelf);
            Engine.RunSeconds(2f);
            Assert.False(Shown(modal));

            loss.ShowGUI("40%", "Tap to restart", () => restarts++);
            Assert.Equal("40%", loss.progressLabel.text);
            loss.tapToRestartButton.onClick.Invoke();
            Assert.True(Shown(loss));
            loss.HideGUI();
            Assert.Equal(1, restarts);
            Assert.False(Shown(loss));
            tapScreen.ShowGUI("Top", "Tap anywhere", () => taps++);
            GameStart.RunStep(new[] { "tap" });
            Assert.Equal(1, taps);
            Assert.Equal("Tap anywhere", tapScreen.bottomLabel.text);

            Lib.Add<OMGuiButtonFuncs>("Funcs").ShowOMGuiCredits();
            Assert.True(Shown(credits));

            badge.SaveHideNotification();
            badge.gameObject.SetActive(false);
            OneMethodGUIButtonNotification.SaveShowNotificationStatic("ShopBadge", new OMGUINotificationData { showNotification = true, sourceItemID = "Skin7" });
            badge.gameObject.SetActive(true);
            Assert.True(badge.notificationImage.enabled);
            Assert.Equal("Skin7", OneMethodGUIButtonNotification.LoadV1Data("ShopBadge").sourceItemID);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
