// Scene 1's screens: the canvases that the start and Play reach, each on ShowGUIFor (or its own canvas
// object) with the fields that its code reads, and the listeners that the inspector wires to their buttons.
using Assets.com.cyborg3dParty.offscreenIndicator;
using Assets.com.cyborgAssets.gui.oneMethod;
using Assets.com.cyborgAssets.gui.oneMethod.core;
using Assets.com.cyborgAssets.gui.oneMethod.snakeIO;
using Assets.com.cyborgAssets.score.olScore;
using Assets.com.cyborgAssets.time.timeyTrackerSystem;
using Assets.com.cyborgAssets.tweens;
using Assets.com.DalteNo.snakeIO;
using Assets.com.DalteNo.snakeIO.constants;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.Run
{
    /// <summary>
    /// Screens holds the scene's GUI components, filled in two passes: Build creates every canvas
    /// and sets these fields, then BuildMainMenuController uses them to attach a controller to each
    /// main menu. The second pass reads p.screens, so Build's result must be stored there before it
    /// runs.
    /// </summary>
    public sealed class Screens
    {
        /// <summary>The three main menus that ABTest_OldGUI switches between; the new one is the default.</summary>
        public OMGuiSnakeIOMainMenu oldMenu, v3Menu, newMenu;
        public MainMenuGUISnakeIO mainMenuGUI;
        public GameObject tutorialCanvas;
        public OneMethodGUILevelProgressBar progressBar;
        public OMGUI_SnakeIO_InGameScoreBoard scoreBoard;
        public OMGUI_SnakeIO_Countdown countdown;
        public OneMethodGUITopNotification topNotification;
        public OneMethodGUIScoreUpCanvas scoreUp;
        public OneMethodGUIScoreUpCanvas killScoreUp;
        public OLScoreManager olScoreManager;
        public OffScreenIndicatorCyborg offScreenIndicator;
        public OMGuiCredits credits;
        public OMGUI_SnakeIO_VoodooSettingsPanel settings;

        /// <summary>
        /// Build takes the timey tracker from p.assets, so p.assets must already be filled. Every
        /// canvas it makes lies either at the scene root or under its screen's object. Only the
        /// three main menus start shown; the other screen canvases and the tutorial start hidden.
        /// </summary>
        public static Screens Build(GameSceneParts p)
        {
            var s = new Screens();
            // Unity UI buttons, sliders and input fields get no pointer input without an
            // EventSystem in the scene, so it is made before any of them.
            new GameObject("EventSystem").AddComponent<EventSystem>();

            Canvas joystickCanvas = NewCanvas("JoystickCanvas", null);
            // Ui sets the world position after parenting, so the joystick sits at (540, 400) in
            // world units whatever the canvas's own position is.
            GameObject joystick = Ui("Joystick", joystickCanvas.transform, new Vector2(540f, 400f));
            joystick.tag = TagsSnakeIO.Joystick;
            joystick.AddComponent<Joystick>();

            // All three menus are built the same way. Only the V3 one gets the extra no-ads
            // button, and each gets a "MainMenu" canvas that starts shown.
            s.oldMenu = MainMenu("MainMenuOld", false);
            s.v3Menu = MainMenu("MainMenuV3", true);
            s.newMenu = MainMenu("MainMenuNew", false);

            Canvas tutorial = NewCanvas("TutorialCanvas", null);
            tutorial.gameObject.tag = TagsSnakeIO.TutorialCanvas_GO;
            Label(tutorial.transform, "Hint", "Hold and drag to steer");
            s.tutorialCanvas = tutorial.gameObject;
            // The tutorial canvas is a plain canvas, not a ShowGUIFor screen. It is stored as a
            // GameObject and starts inactive.
            s.tutorialCanvas.SetActive(false);

            Canvas loading = NewCanvas("LoadingCanvas", null);
            var loadingScreen = loading.gameObject.AddComponent<OneMethodGUILoadingCanvas>();
            loadingScreen.canvasGameObject = loading.gameObject;
            // The loading icon pulses through ScaleUpDown between its normal scale and 1.1 times
            // that size.
            loadingScreen.scaleUpDown = Pulse(Ui("LoadingIcon", loading.transform, new Vector2(540f, 960f)));
            Label(loading.transform, "Label", "Loading...");

            s.progressBar = ProgressBar();
            s.scoreBoard = ScoreBoard();
            s.countdown = Countdown();
            s.topNotification = TopNotification();

            var bannerBar = new GameObject("BannerAdBlackBar").AddComponent<OMGUI_SnakeIO_BannerAdBlackBar>();
            // The black bar's canvas is a child of the BannerAdBlackBar object and is handed over
            // through canvasGO; it has no ShowGUIFor.
            Canvas bar = NewCanvas("BannerAdBar", bannerBar.transform);
            Img(bar.transform, "Bar", Color.black);
            bannerBar.canvasGO = bar.gameObject;

            // The two score-up canvases differ only in module count (6 and 3), the kill one's tag,
            // and its isSimpleSingleton flag, which is set to false.
            s.scoreUp = ScoreUpCanvas("ScoreUpCanvas", 6);
            s.killScoreUp = ScoreUpCanvas("KillScoreUpCanvas", 3);
            s.killScoreUp.gameObject.tag = TagsSnakeIO.KillScoreUPGUI;
            s.killScoreUp.isSimpleSingleton = false;

            s.olScoreManager = new GameObject("OLScoreManager").AddComponent<OLScoreManager>();
            s.olScoreManager.showTopNotificationOnHighscore = true;
            new GameObject("TimeyTracker").AddComponent<TimeyTrackerReferencor>().timeTracker = p.assets.timeyTracker;

            Canvas indicatorCanvas = NewCanvas("OffScreenIndicator", null);
            s.offScreenIndicator = indicatorCanvas.gameObject.AddComponent<OffScreenIndicatorCyborg>();
            // The indicator is built as a template holding both an arrow and a crown image. It is
            // left inactive, so nothing shows until OffScreenIndicatorCyborg turns it on.
            GameObject indicator = Ui("Indicator", indicatorCanvas.transform, Vector2.zero);
            s.offScreenIndicator.indicator = indicator;
            s.offScreenIndicator.arrowImage = Img(indicator.transform, "Arrow", Color.white);
            s.offScreenIndicator.crownImage = Img(indicator.transform, "Crown", Color.white);
            indicator.SetActive(false);

            s.credits = new GameObject("Credits").AddComponent<OMGuiCredits>();
            Canvas creditsCanvas = ScreenCanvas(s.credits, "CreditsScreen", false);
            Label(creditsCanvas.transform, "Title", "Credits");
            // The close button calls the credits screen's HideGUI, which goes through the
            // ShowGUIFor that ScreenCanvas attached.
            Btn(creditsCanvas.transform, "CloseCredits").onClick.AddPersistentListener(s.credits.HideGUI);
            s.settings = new GameObject("Settings").AddComponent<OMGUI_SnakeIO_VoodooSettingsPanel>();
            Canvas settingsCanvas = ScreenCanvas(s.settings, "SettingsScreen", false);
            Label(settingsCanvas.transform, "Title", "Settings");
            Btn(settingsCanvas.transform, "CloseSettings").onClick.AddPersistentListener(s.settings.HideGUI);
            return s;
        }

        /// <summary>Each main menu's canvas carries its MainMenuGUISnakeIO, which that menu's buttons call: hidden and
        /// shown with its menu, so that its OnEnable checks the start-longer gate and saves the TimeyTracker each time the
        /// menu opens, and its OnDisable stops the ad check. The controllers are added after the managers, so that their
        /// Start comes after the cohort tests of GameManagerSnakeIO.Start, which hide the menus not chosen: only the
        /// chosen menu's controller starts and fills it. mainMenuGUI is the new menu's (the default).</summary>
        public static void BuildMainMenuController(GameSceneParts p)
        {
            // The loop runs over old, V3 and new in that order, so mainMenuGUI ends up holding the
            // new menu's controller.
            Screens s = p.screens;
            foreach (OMGuiSnakeIOMainMenu menu in new[] { s.oldMenu, s.v3Menu, s.newMenu })
            {
                // Every Find below relies on the child names that MainMenu gave: "MainMenu",
                // "StartLonger", "Shop", "CreditsButton" and "SettingsButton". If one is renamed
                // on either side, Find returns null and the next call throws.
                Transform c = menu.transform.Find("MainMenu");
                var gui = c.gameObject.AddComponent<MainMenuGUISnakeIO>();
                gui.oMGuiSnakeIOMainMenu = menu;
                gui.countdownDuration = 3f;
                gui.START_LONGER_ONLY_SHOW_AFTER_SECONDS = 120f;
                gui.startLongerButton = c.Find("StartLonger").gameObject;
                // The listeners run in the order they were added, so StartButtonActions runs
                // before the menu hides itself.
                menu.playButton.onClick.AddPersistentListener(gui.StartButtonActions);
                menu.playButton.onClick.AddPersistentListener(menu.HideGUI);
                menu.playerNameInputField.onEndEdit.AddPersistentListener(gui.SetPlayerName);
                c.Find("StartLonger").GetComponent<Button>().onClick.AddPersistentListener(gui.StartLongerButtonActions);
                c.Find("Shop").GetComponent<Button>().onClick.AddPersistentListener(gui.ShowShopButtonActions);
                c.Find("CreditsButton").GetComponent<Button>().onClick.AddPersistentListener(gui.ShowCredits);
                c.Find("SettingsButton").GetComponent<Button>().onClick.AddPersistentListener(gui.ShowVoodooSettingsPanel);
                s.mainMenuGUI = gui;
            }
        }

        /// <summary>
        /// The children of the "MainMenu" canvas are also looked up by path later, both here and by
        /// the shop's badge and arrow code. Their names must stay in step with those lookups.
        /// </summary>
        static OMGuiSnakeIOMainMenu MainMenu(string name, bool v3)
        {
            var menu = new GameObject(name).AddComponent<OMGuiSnakeIOMainMenu>();
            Canvas canvas = ScreenCanvas(menu, "MainMenu", true);
            Transform c = canvas.transform;
            menu.gameNameLabel = Label(c, "GameName", "Snakes");
            menu.bestProgressValueLabel = Label(c, "BestProgress", "");
            menu.progressSlider = Sld(c, "BestProgressSlider");
            menu.playerNameInputField = Ui("NameField", c, Vector2.zero).AddComponent<InputField>();
            menu.tipsLabel = Label(c, "Tips", "");
            menu.aiLabel = Label(c, "AILabel", "");
            menu.playButton = Btn(c, "Play");
            Btn(c, "StartLonger");
            Btn(c, "Shop");
            Btn(c, "CreditsButton");
            Btn(c, "SettingsButton");
            if (v3)
            {
                // The V3 no-ads button needs a Button component on the same object before the
                // NoAdsButton component is added. It starts inactive.
                GameObject noAds = Ui("NoAdsButton", c, Vector2.zero);
                noAds.AddComponent<Button>();
                menu.noAdsButton = noAds.AddComponent<Voodoo.Sauce.Components.NoAdsButton>();
                noAds.SetActive(false);
            }
            return menu;
        }

        /// <summary>
        /// The kill count label is a child of skullParent, so hiding the skull also hides the
        /// count.
        /// </summary>
        static OneMethodGUILevelProgressBar ProgressBar()
        {
            var bar = new GameObject("LevelProgressBar").AddComponent<OneMethodGUILevelProgressBar>();
            Transform c = ScreenCanvas(bar, "ProgressBar", false).transform;
            bar.currentLevelLabel = Label(c, "CurrentLevel", "");
            bar.nextLevelLabel = Label(c, "NextLevel", "");
            bar.slider = Sld(c, "Progress");
            bar.percentageLabel = Label(c, "Percentage", "");
            bar.bestLabel = Label(c, "Best", "");
            bar.progressBarImageBackground = Img(c, "BarBackground", Color.gray);
            bar.progresBarImage = Img(c, "Bar", Color.white);
            bar.skullParent = Ui("Skull", c, Vector2.zero);
            bar.killCountLabel = Label(bar.skullParent.transform, "KillCount", "");
            return bar;
        }

        static OMGUI_SnakeIO_InGameScoreBoard ScoreBoard()
        {
            var board = new GameObject("InGameScoreBoard").AddComponent<OMGUI_SnakeIO_InGameScoreBoard>();
            Transform c = ScreenCanvas(board, "ScoreBoard", false).transform;
            // The loop counts from 1 so the rows are named Row1 to Row5. They are appended in that
            // order, so list index 0 is Row1.
            for (int i = 1; i <= 5; i++)
            {
                GameObject row = Ui("Row" + i, c, Vector2.zero);
                var module = row.AddComponent<SnakeIO_InGameScoreBoardModule>();
                module.image = Img(row.transform, "Color", Color.white);
                module.label = Label(row.transform, "Label", "");
                board.list.Add(module);
            }
            return board;
        }

        static OMGUI_SnakeIO_Countdown Countdown()
        {
            var countdown = new GameObject("Countdown").AddComponent<OMGUI_SnakeIO_Countdown>();
            Canvas canvas = ScreenCanvas(countdown, "CountdownScreen", false);
            countdown.titleLabel = Label(canvas.transform, "Title", "");
            // ScreenCanvas has just added the only ShowGUIFor on this object, so GetComponent
            // returns that one; the count label belongs to it, not to the countdown script. This
            // line has to stay after ScreenCanvas.
            countdown.GetComponent<ShowGUIFor>().countDownLabel = Label(canvas.transform, "Count", "");
            return countdown;
        }

        static OneMethodGUITopNotification TopNotification()
        {
            Canvas canvas = NewCanvas("TopNotification", null);
            var notification = canvas.gameObject.AddComponent<OneMethodGUITopNotification>();
            notification.canvasGameObject = canvas.gameObject;
            // Unlike the menus, the notification drives its own canvas object through
            // canvasGameObject rather than through ShowGUIFor. Its panel sits at (540, 1700) in
            // world units.
            GameObject panel = Ui("Panel", canvas.transform, new Vector2(540f, 1700f));
            notification.panel = panel.transform;
            notification.scaleUpDown = Pulse(panel);
            notification.iconImage = Img(panel.transform, "Icon", Color.white);
            notification.label = Label(panel.transform, "Label", "");
            notification.defaultIconSprite = Art.BlankSprite("NotificationIcon");
            notification.emptySprite = Art.BlankSprite("Empty");
            return notification;
        }

        static OneMethodGUIScoreUpCanvas ScoreUpCanvas(string name, int modules)
        {
            Canvas canvas = NewCanvas(name, null);
            var scoreUp = canvas.gameObject.AddComponent<OneMethodGUIScoreUpCanvas>();
            // For modules = 3 the loop makes ScoreUp1 to ScoreUp3 and stores them at indices 0 to
            // 2.
            var array = new OneMethodGuiScoreUpModule[modules];
            for (int i = 0; i < modules; i++)
            {
                GameObject go = Ui("ScoreUp" + (i + 1), canvas.transform, Vector2.zero);
                var module = go.AddComponent<OneMethodGuiScoreUpModule>();
                module.rectTransformMine = (RectTransform)go.transform;
                module.scoreLabel = Label(go.transform, "Label", "");
                module.scoreValueLabel = Label(go.transform, "Value", "");
                array[i] = module;
            }
            // The array is written by field name through GameScene.SetField, so the string has to
            // match the field declared on OneMethodGUIScoreUpCanvas.
            GameScene.SetField(scoreUp, "scoreUpModulesArray", array);
            return scoreUp;
        }

        /// <summary>A screen's canvas under its script's object, shown and hidden by ShowGUIFor.</summary>
        public static Canvas ScreenCanvas(MonoBehaviour screen, string canvasName, bool shown)
        {
            // Each call adds another ShowGUIFor to the screen's object, so calling it twice for
            // one screen leaves two of them, with the named field pointing at the second.
            var showGUIFor = screen.gameObject.AddComponent<ShowGUIFor>();
            Canvas canvas = NewCanvas(canvasName, screen.transform);
            showGUIFor.canvas = canvas;
            GameScene.SetField(screen, "showGUIFor", showGUIFor);
            // The canvas's active state sets the screen's starting visibility: true for the menus,
            // false for the other screens.
            canvas.gameObject.SetActive(shown);
            return canvas;
        }

        /// <summary>
        /// Only x and y grow, to 1.1; z stays at 1 so flat UI is not scaled in depth.
        /// </summary>
        public static ScaleUpDown Pulse(GameObject go)
        {
            var pulse = go.AddComponent<ScaleUpDown>();
            pulse.minScale = Vector3.one;
            pulse.maxScale = new Vector3(1.1f, 1.1f, 1f);
            pulse.isCountEnabled = true;
            return pulse;
        }

        // The UI's building blocks.

        public static Canvas NewCanvas(string name, Transform parent)
        {
            var go = new GameObject(name);
            // A null parent leaves the canvas at the scene root. Passing false to SetParent keeps
            // the local transform rather than the world one.
            if (parent != null) go.transform.SetParent(parent, false);
            return go.AddComponent<Canvas>();
        }

        public static GameObject Ui(string name, Transform parent, Vector2 position)
        {
            var go = new GameObject(name);
            // Adding a RectTransform replaces the object's plain Transform, so go.transform is a
            // RectTransform from here on. That is why ScoreUpCanvas can cast it.
            go.AddComponent<RectTransform>();
            go.transform.SetParent(parent, false);
            // Position is set after parenting and in world space. Vector2.zero puts the object at
            // the world origin, not at its parent's origin.
            go.transform.position = position;
            return go;
        }

        public static Text Label(Transform parent, string name, string text)
        {
            // Label, Img, Btn and Sld all place their child at the world origin through Ui. They
            // differ only in the component added and its starting value.
            Text label = Ui(name, parent, Vector2.zero).AddComponent<Text>();
            label.text = text;
            return label;
        }

        public static Image Img(Transform parent, string name, Color color)
        {
            Image image = Ui(name, parent, Vector2.zero).AddComponent<Image>();
            image.color = color;
            return image;
        }

        public static Button Btn(Transform parent, string name)
        {
            return Ui(name, parent, Vector2.zero).AddComponent<Button>();
        }

        public static Slider Sld(Transform parent, string name)
        {
            return Ui(name, parent, Vector2.zero).AddComponent<Slider>();
        }
    }
}
