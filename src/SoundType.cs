using UnityEngine;

public enum SoundType {
    Click,
    GetCoin,
    BackGround,
    Star,
    CountDown
}

/// <summary>
/// One clip of SoundManager.mClips, looked up by its type.
/// </summary>
[System.Serializable]
public class Sound {
    public SoundType type;
    public AudioClip clip;
}
