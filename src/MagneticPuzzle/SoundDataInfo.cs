namespace MagneticPuzzle
{
    /// <summary>
    /// 사운드 하나의 속성 (SoundDataInfo.txt 의 한 줄)
    /// </summary>
    public class SoundDataInfo
    {
        // 사운드 데이터를 내려받는 CDN 주소 (Resources에서 읽을 때는 쓰지 않음)
        public static string soundDataUrl = string.Empty;

        public string SoundName { get; private set; }
        public bool IsLoop { get; private set; }
        public float Volume { get; private set; }
        public float Pitch { get; private set; }
        public int Priority { get; private set; }

        public SoundDataInfo(string soundName, bool isLoop, float volume, float pitch, int priority)
        {
            SoundName = soundName;
            IsLoop = isLoop;
            Volume = volume;
            Pitch = pitch;
            Priority = priority;
        }
    }
}
