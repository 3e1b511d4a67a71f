/*
 * Tracks one hole's level, scores and kill counts and raises events when score is added or the
 * level rises. Levels come from LocalDataMgr.PlayerData rows keyed by the level number as text;
 * InitializeData must run first so the level-1 row is loaded, and CheckLevelUp compares the score
 * gathered this life against the next row's RequiredScore.
 */
using DalneNor.Base;
using UnityEngine;
using UnityEngine.Events;
using welvabex;

namespace BlackHole.Player
{
    public enum BlackHoleState
    {
        Alive,
        Dead,
        Invincible,
    }

    public enum BlackHoleType
    {
        Player_Local,
        AI,
    }

    /// <summary>
    /// A hole's level, scores and kills. The levels are the rows of LocalDataMgr.PlayerData, keyed "1".."N".
    /// </summary>
    public class HoleData
    {
        public string PlayerName { get; private set; }
        public string AttackerName { get; private set; }

        public int CurrentHoleLevel { get; private set; }
        public PlayerHole CurrentHoleData { get; private set; }
        public PlayerHole NextHoleLevelData { get; private set; }

        public int CurrentScore_Total { get; private set; }
        public int CurrentScore_ThisLife { get; private set; }
        /// <summary>
        /// Score since the last level up; LevelUp resets it and AddScoreEvent passes it on.
        /// </summary>
        private int currentScore_ThisLevel;

        public EntryptInt CurrentKillCount_Total { get; private set; }
        public EntryptInt CurrentKillCount_ThisLife { get; private set; }

        /// <summary>(score added, score this level, total score)</summary>
        public UnityAction<int, int, int> AddScoreEvent;

        /// <summary>(the new level's row, the next level's row)</summary>
        public UnityAction<PlayerHole, PlayerHole> LevelUpEvent;

        private static LocalDataMgr LocalData { get { return GarvedexGameKernel.Get<LocalDataMgr>(); } }

        public void InitializeData()
        {
            CurrentScore_Total = 0;
            CurrentScore_ThisLife = 0;
            currentScore_ThisLevel = 0;
            CurrentKillCount_Total = 0;
            CurrentKillCount_ThisLife = 0;
            SetLevel(1);
        }

        private void SetLevel(int level)
        {
            CurrentHoleLevel = level;
            CurrentHoleData = LocalData.PlayerData[level.ToString()];
            // At the top level there is no next row, so NextHoleLevelData gets the default value.
            LocalData.PlayerData.TryGetValue((level + 1).ToString(), out PlayerHole next);
            NextHoleLevelData = next;
        }

        public virtual void CheckLevelUp()
        {
            // At most one level per call: with the next row requiring 100 and 250 scored this
            // life, one call moves from level 1 to 2 and the next call checks level 3's
            // requirement.
            if (CurrentHoleLevel < LocalData.MaxHoleLevel)
            {
                if (CurrentScore_ThisLife >= NextHoleLevelData.RequiredScore)
                {
                    LevelUp();
                }
                return;
            }
            Debug.Log("Max Level achieved! Level: " + CurrentHoleLevel);
        }

        public void LevelUp()
        {
            SetLevel(CurrentHoleLevel + 1);
            // The per-level score restarts at zero, while the life and total scores carry on.
            currentScore_ThisLevel = 0;
            if (LevelUpEvent != null) LevelUpEvent(CurrentHoleData, NextHoleLevelData);
        }

        public void AddScore(int score)
        {
            CurrentScore_Total += score;
            CurrentScore_ThisLife += score;
            currentScore_ThisLevel += score;
            if (AddScoreEvent != null) AddScoreEvent(score, currentScore_ThisLevel, CurrentScore_Total);
        }

        public void AddKillCount(int count)
        {
            // Kills add to both the total and this-life counters; ResetKillCount clears only the
            // latter.
            CurrentKillCount_Total += count;
            CurrentKillCount_ThisLife += count;
        }

        public void ResetKillCount()
        {
            CurrentKillCount_ThisLife = 0;
        }

        public void SetHoleName(string name)
        {
            PlayerName = name;
        }

        public void SetAttackerName(string name)
        {
            AttackerName = name;
        }
    }
}
