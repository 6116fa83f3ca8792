/*
 * Holds the score and high score, loads them from SaveGame storage in Awake and applies any
 * carried-over score in Start. AddPoints and SetScore raise OnUpdateScore and then check for a new
 * high score. A new high score updates the stored value, may play one-time feedback and raises
 * OnNewHighScore. Disk writes happen only through the Save methods. A score carried across a scene
 * reload travels in static fields.
 */
using UnityEngine;
using BayatGames.SaveGameFree;
using Assets.com.cyborgAssets.cyborgSettings;
using Assets.com.cyborgAssets.gui.oneMethod;

namespace Assets.com.cyborgAssets.score.olScore
{
    public class OLScoreManager : MonoBehaviour
    {
        public static OLScoreManager instance;
        /// <summary>
        /// Static, so it outlives scene reloads; LoadAllData(true) reads from disk only once per
        /// run.
        /// </summary>
        public static bool isDataLoaded = false;

        [Tooltip("used by the coins to multiply their points")]
        public int pointsLevelMultiplier = 1;

        public bool playSFXOnHighscore;
        public AudioSource highscoreAudioSource;
        public bool vibrateOnHighscore;
        public bool showTopNotificationOnHighscore;


        [Tooltip("Only sets the static ref to this instance")]
        public bool isSingleton = true;

        [Tooltip("saves the score in addition to highscore - you have to manually call Save()")]
        public bool saveNormalScore = false;

        [SerializeField]
        private long _score;
        [SerializeField]
        private long _highscore;

        public long Score
        {
            get { return _score; }
        }

        public long Highscore
        {
            get { return _highscore; }
        }

        [Header("Params")]

        public bool isNewHighscoreInScene;
        public bool okToShowNewHighscoreFX;

        public long testHighscore;

        /// <summary>
        /// Static, so it survives the scene reload between ContinueAfterSceneLoadFromScore and the
        /// next manager's Start.
        /// </summary>
        private static bool _scoreToContinueFromActivated;

        private static int _scoreToContinueFrom;
        public void ContinueAfterSceneLoadFromScore(int scoreToContinueFrom)
        {
            OLScoreManager._scoreToContinueFrom = scoreToContinueFrom;
            OLScoreManager._scoreToContinueFromActivated = true;
        }


        void Awake()
        {
            instance = this;
            // Loaded by every manager: the static flag outlives the scene, but the values it guards
            // do not, so a later scene's manager would keep its inspector values instead.
            LoadAllData(false);
            // A saved best above zero arms the feedback, and a score already at or above that best
            // disarms it. On a first run with a best of 0, the first record passes silently.
            if (this.Highscore > 0)
                this.okToShowNewHighscoreFX = true;

            if (this.Score >= this.Highscore)
                this.okToShowNewHighscoreFX = false;

        }

        void Start()
        {
            if (OLScoreManager._scoreToContinueFromActivated)
            {
                // Runs after Awake has loaded the high score. SetScore then raises OnUpdateScore
                // and may set a new high score.
                this.SetScore(OLScoreManager._scoreToContinueFrom);
                // Cleared so that only the first manager started after the request picks it up.
                OLScoreManager._scoreToContinueFrom = 0;
                OLScoreManager._scoreToContinueFromActivated = false;

            }

        }

        public long AddPoints(long pointsToAdd)
        {

            this._score += pointsToAdd;
            OLScoreEvents.LaunchOnUpdateScore(this._score);
            TryUpdateHighScore();

            return _score;
        }

        public void SetScore(long newScore)
        {
            this._score = newScore;
            OLScoreEvents.LaunchOnUpdateScore(this._score);
            TryUpdateHighScore();


        }

        bool TryUpdateHighScore()
        {
            // The test is strictly greater, so matching the best does not count. Example: with a
            // best of 100, a score going from 90 to 110 plays the feedback once, sets the best to
            // 110 and fires OnNewHighScore. A later 120 updates the best and fires again, but
            // skips the feedback because isNewHighscoreInScene is now set.
            if (this._score > this._highscore)
            {
                if (!this.isNewHighscoreInScene && this.okToShowNewHighscoreFX)
                {
                    if (this.playSFXOnHighscore) highscoreAudioSource.Play();
                    if (this.vibrateOnHighscore && CyborgSettings.isVibrationOn) Handheld.Vibrate();
                    if (this.showTopNotificationOnHighscore) OneMethodGUITopNotification.instance.ShowNotification(2f, null, "New Highscore !");

                }
                this._highscore = this._score;
                this.isNewHighscoreInScene = true;
                OLScoreEvents.LaunchOnNewHighScore(this._highscore);
                return true;
            }
            return false;
        }

        [EditorButton]
        public void LoadAllData(bool onlyFirstTime)
        {
            if (onlyFirstTime && isDataLoaded)
                return;

            isDataLoaded = true;

            // Reset first, so a missing key leaves 0 rather than the inspector value or a previous
            // value.
            this._highscore = 0;
            if (SaveGame.Exists("OLHighScore"))
            {
                _highscore = SaveGame.Load<long>("OLHighScore", 0);
            }


            if (this.saveNormalScore)
            {
                this._score = 0;
                if (SaveGame.Exists("OLScore"))
                    _score = SaveGame.Load<long>("OLScore", 0);
            }


            // Announced even when saveNormalScore is off, so score listeners receive the current
            // in-memory score.
            OLScoreEvents.LaunchOnUpdateScore(this._score);
        }

        [EditorButton]
        public void SaveAllData()
        {

            SaveGame.Save<long>("OLHighScore", this._highscore);
            if (this.saveNormalScore)
                SaveGame.Save<long>("OLScore", this._score);
        }

        [EditorButton]
        public void SaveHighScoreOnly()
        {

            SaveGame.Save<long>("OLHighScore", this._highscore);

        }

        [EditorButton]
        public void RemoveSavedScoreOnly()
        {

            // Deletes only the stored copy; the in-memory score stays unchanged until the next
            // load.
            SaveGame.Delete("OLScore");

        }
        [EditorButton]
        public void RemoveSavedHighscoreOnly_CAREFUL_CAREFUL_PLAYTEST_ONLY_METHOD()
        {

            SaveGame.Delete("OLHighScore");
            this._highscore = 0;

        }

        [EditorButton]
        void ETest_Set_Save_testHighscore()
        {
            // SetScore raises the high score only if testHighscore exceeds the current one, and it
            // may trigger the high-score feedback. The result is then saved.
            this.SetScore(this.testHighscore);
            this.SaveHighScoreOnly();
        }

    }
}
