namespace WFramework.Managers
{
    /// <summary>Whether a game mode is being played (input moves the game) or stands still (start, revive offer, game over).</summary>
    public class GameController : WSingleton<GameController>
    {
        public enum GameState { Normal, Playing }
        public enum GamePlayMode { StackingUp }

        public GameState CurGameState { get; private set; }

        public void OnPlayGame(GamePlayMode mode)
        {
            CurGameState = GameState.Playing;
        }

        public void OnNormal(GamePlayMode mode)
        {
            CurGameState = GameState.Normal;
        }
    }
}
