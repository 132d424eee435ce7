/// <summary>
/// Two purposes a video is shown for: free coins or a free hint.
/// </summary>
public enum VideoLocation {
    FreeCoin,
    FreeHint
}
