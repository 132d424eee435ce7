/// <summary>
/// Four states of the game: paused, playing, won, or over.
/// </summary>
public enum GameState {
    Pause,
    Playing,
    Win,
    GameOver
}
