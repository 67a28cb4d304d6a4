/*
 * A pooled audio player. Init runs once, adds the AudioSource and leaves the object inactive, and
 * OnActive plays it. The end of a non-looping clip in Update, or the end of a fade, calls Destroy,
 * which hands the object to SoundManager.DestroySoundClip.
 */
using UnityEngine;
using System.Collections;

namespace MagneticPuzzle
{
    /// <summary>
    /// 사운드 하나를 재생하는 오브젝트. 재생이 끝나면 SoundManager 의 pool 로 돌아간다
    /// </summary>
    public class SoundClipController : MonoBehaviour
    {
        AudioSource m_audioSource;
        SoundDataInfo m_soundDataInfo;
        bool m_isBGM;
        float m_playStartTime;
        /// <summary>
        /// The volume from the sound data is kept apart from the source's volume, so OnActive can
        /// restore it after a fade has lowered it.
        /// </summary>
        float m_volume = 1.0f;

        public string PlayingKeyName { get; set; }
        public bool IsBGM { get { return m_isBGM; } }
        public SoundDataInfo SelfSoundDataInfo { get { return m_soundDataInfo; } }
        public GameObject SelfGameObject { get { return gameObject; } }

        public void Init(SoundDataInfo soundDataInfo, AudioClip audioClip, bool isBGM)
        {
            m_soundDataInfo = soundDataInfo;
            m_isBGM = isBGM;
            m_volume = soundDataInfo.Volume;

            m_audioSource = gameObject.AddComponent<AudioSource>();
            m_audioSource.playOnAwake = false;
            m_audioSource.clip = audioClip;
            m_audioSource.loop = isBGM || soundDataInfo.IsLoop;
            m_audioSource.volume = m_volume;
            m_audioSource.pitch = soundDataInfo.Pitch;
            gameObject.SetActive(false);
        }

        public void SetPitch(float pitch)
        {
            m_audioSource.pitch = pitch;
        }

        // pool 에서 꺼낼 때: 켜고 재생 (꺼둔 사운드는 소리 없이 재생)
        public void OnActive()
        {
            gameObject.SetActive(true);
            SoundManager soundManager = XCSingleton<SoundManager>.instance;
            m_audioSource.mute = m_isBGM ? !soundManager.IsBGMOn : !soundManager.IsVFXOn;
            m_audioSource.volume = m_volume;
            m_audioSource.Play();
            // Update measures the end of a non-looping clip from this time.
            m_playStartTime = Time.time;
        }

        // pool 로 돌아갈 때
        public void OnDeactive()
        {
            StopAllCoroutines();
            m_audioSource.Stop();
            gameObject.SetActive(false);
        }

        // 재생을 멈추고 pool 로 돌려보낸다
        public void Destroy()
        {
            // An inactive object is already back in the pool, so a second call does nothing.
            if (gameObject.activeSelf == false)
                return;
            XCSingleton<SoundManager>.instance.DestroySoundClip(this);
        }

        public void FadeoutBGM(float duration)
        {
            // Unity cannot start a coroutine on an inactive object, so an inactive clip is not
            // faded.
            if (gameObject.activeInHierarchy)
                StartCoroutine(OnFadeout(duration));
        }

        IEnumerator OnFadeout(float duration)
        {
            float startVolume = m_audioSource.volume;
            // With a duration of 2 seconds the volume is about half after 1 second. A duration of
            // 0 or less skips the loop and returns the clip at once.
            for (float time = 0f; time < duration; time += Time.deltaTime)
            {
                m_audioSource.volume = Mathf.Lerp(startVolume, 0f, time / duration);
                yield return null;
            }
            Destroy();
        }

        public void SoundOn()
        {
            m_audioSource.mute = false;
        }

        public void SoundOff()
        {
            m_audioSource.mute = true;
        }

        void Update()
        {
            // 반복하지 않는 사운드는 clip 길이만큼 재생한 뒤 끝난다
            if (m_audioSource.loop || m_audioSource.clip == null)
                return;
            // Play time shrinks as pitch grows, so a 3 second clip at pitch 1.5 ends after 2
            // seconds. A pitch near zero is taken as 1 so the division stays finite.
            float pitch = Mathf.Abs(m_audioSource.pitch) > 0.01f ? Mathf.Abs(m_audioSource.pitch) : 1f;
            if (Time.time - m_playStartTime >= m_audioSource.clip.length / pitch)
                Destroy();
        }
    }
}
