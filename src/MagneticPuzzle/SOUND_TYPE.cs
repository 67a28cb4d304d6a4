namespace MagneticPuzzle
{
    /// <summary>
    /// 동시에 재생할 수 있는 같은 사운드의 최대 갯수 (SoundManager.PlaySoundClip의 soundMax)
    /// </summary>
    public enum SOUND_TYPE
    {
        // 일반 블럭 효과음: 같은 키로 하나만
        EFFECT_SOUND = 1,
        // 특수 블럭 효과음: 같은 키로 둘까지
        BOOST_SOUND = 2,
    }
}
