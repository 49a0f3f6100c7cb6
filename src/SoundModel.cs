
public class SoundModel
{
    /// <summary>
    /// Every channel starts unmuted at volume 1, where 1 is read here as full volume.
    /// </summary>
    public SoundModel()
    {
        BackgroundSoundMute = false;
        BackgroundSoundVolume = 1;
        SoundEffectsMute = false;
        SoundEffectsVolume = 1;
        GameSoundMute = false;
        GameSoundVolume = 1;
    }

    /// <summary>
    /// 背景音乐静音
    /// </summary>
    public bool BackgroundSoundMute { get; set; }
    /// <summary>
    /// 背景音乐音量
    /// </summary>
    public float BackgroundSoundVolume { get; set; }

    /// <summary>
    /// 音效静音
    /// </summary>
    public bool SoundEffectsMute { get; set; }
    /// <summary>
    /// 音效音量
    /// </summary>
    public float SoundEffectsVolume { get; set; }
    /// <summary>
    /// 游戏音效静音
    /// </summary>
    public bool GameSoundMute { get; set; }
    /// <summary>
    /// 游戏音效音量
    /// </summary>
    public float GameSoundVolume { get; set; }
}
