/// <summary>
/// Whether a run is playing or stopped, kept in Gdata.State.
/// </summary>
public enum GameState
{
    Play, Stop,
}
