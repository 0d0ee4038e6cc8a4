namespace WELRINOR
{
    /// <summary>
    /// 音频: the volumes, 0-1.
    /// </summary>
    public class AudioMgr
    {
        public float MusicVolume;
        public float SoundVolume;
    }
}
