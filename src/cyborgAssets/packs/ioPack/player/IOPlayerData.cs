/*
 * Stores a player's points, size level, kill count and name. AddPoints scales AI gains, raises the
 * size level past a threshold from the snake size list, grows the snake by the added points and,
 * for the local player, pushes the total to the score manager. SaveData and LoadData keep the name
 * under one save key.
 */
using Assets.com.DalteNo.snakeIO.managers;
using UnityEngine;

namespace Assets.com.cyborgAssets.packs.ioPack.player
{
    public class IOPlayerData : MonoBehaviour
    {
    public Assets.com.DalteNo.snakeIO.snake.SnakeRefsCore snakeRefsCore;
    [SerializeField]
    private long _points;
    [SerializeField]
    private int _sizeLevel;
    [SerializeField]
    private int killCount;
    [Tooltip("auto updated when changing points")]
    [SerializeField]
    private float _lengthFake;
    [SerializeField]
    private float _scakeFake;

    public string playerName;
    public Color playerColor;

    [Header("AI")]
    public float aiPointsScaler = 1.75f;

    public int SizeLevel { get { return _sizeLevel; } set { _sizeLevel = value; ; } }
    public float LengthFake { get { return _lengthFake; } set { _lengthFake = value; } }
    public float ScaleFake { get { return _scakeFake; } set { _scakeFake = value; } }
    public int KillCount { get { return killCount; } set { killCount = value; } }

    public long GetPoints() { return _points; }

    public void SetPoints(long newValue)
    {
        _points = newValue;
    }

    public void AddPoints(long pointsToAdd, bool autoApplyAIScaler=true)
    {
        if (autoApplyAIScaler && snakeRefsCore.playerType == Assets.com.DalteNo.snakeIO.snake.PlayerType.AI)
        {
            // The cast truncates: 10 points times 1.75 becomes 17.
            pointsToAdd = (long)(pointsToAdd*aiPointsScaler);
        }


        _points += pointsToAdd;
        // Strictly above the current level's threshold; one call raises the level by at most one,
        // even when several thresholds are passed.
        if (_points > snakeRefsCore.snakeSizeListSO.GetSnakeSizeSO(SizeLevel).pointsThreshold)
        {
            SizeLevel++;
        }

            // Receives the scaled gain, not the new total.
            snakeRefsCore.snakeSizeModule.IncreaseSizAndLengthUsingPoints(pointsToAdd);

            if (snakeRefsCore.playerType == Assets.com.DalteNo.snakeIO.snake.PlayerType.LocalPlayer)
                ManagersRefs.instance.progressAndScoreManager.UpdatePlayerScore(_points);
        }
    [EditorButton]
    private void TestUpdateSize()
    {
        SizeLevel = _sizeLevel;

    }

    [EditorButton]
    private void TestAdd10Points()
    {
        AddPoints(10);

    }

    [EditorButton]
    public void SaveData()
    {
           BayatGames.SaveGameFree.SaveGame.Save("LocalPlayerName",playerName);
    }

    [EditorButton]
    public void LoadData()
    {
            playerName = "功夫熊猫";
            // The fixed default stays when no saved name exists; Load also gets it as the fallback
            // value.
            if (BayatGames.SaveGameFree.SaveGame.Exists("LocalPlayerName"))
            {
                playerName = BayatGames.SaveGameFree.SaveGame.Load("LocalPlayerName",playerName);
            }

        }

        private string[] stringGroups;
    }
}
