/*
 * Loads every sound's property record and audio clip into dictionaries, then plays clips through
 * pooled SoundClipController objects and tracks them so they can be stopped, faded or muted.
 * Loading runs on Start with the static default callback. It fills m_soundDatas from a JSON text
 * asset and m_audioClips from Resources, then fires the completion callback once. PlaySoundClip
 * takes a controller from the per-name pool or creates one, and files it under a play key;
 * DestroySoundClip reverses both steps. BGM and effect on/off flags are read lazily from
 * PlayerPrefsData and written back on every change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;




namespace MagneticPuzzle
{
    /// <summary>
    /// m_playingSoundClips is keyed by play key, while m_soundObjectPool, m_audioClips and
    /// m_soundDatas are keyed by sound name, so a controller sits under two different keys when a
    /// custom keyName is given.
    /// </summary>
    public class SoundManager : XCSingletonSeamless<SoundManager>
    {
        // 사운드 파일 준비가 전부 완료되면 DownloadComplete 에 선언된 메쏘드가 실행됩니다..
        public delegate void DownloadComplete();
        /// <summary>
        /// Read once in Start, so it must be assigned before this component's Start runs for the
        /// automatic load to report completion.
        /// </summary>
        public static DownloadComplete s_defaultDownloadCompleteDel = null;

        /// <summary>
        /// Cleared at the start of a load and set true just before the completion callback fires.
        /// </summary>
        bool m_isDownloadFinished = false;
        /// <summary>
        /// Holds the asset bundle request only while OnDownloadSoundAssets waits on it, so
        /// downloadingProgress can report it; otherwise it is null.
        /// </summary>
        WWW        www;

        /// <summary>
        /// One-shot: cleared right after it is invoked, so a second load calls nothing unless a new
        /// delegate is passed.
        /// </summary>
        DownloadComplete m_downloadCompleteDelegate = null;

        // virtual pooling을 통해 사운드 파일들을 gameObject로 생성하여 미리 object pool에 준비하여 둔다
        // 필요할 때는 Queue에 있는 것을 꺼내서 사용하고 사운드파일 playback이 끝난 object는 다시 Queue에 집어 넣는다
        Dictionary<string, Queue<SoundClipController>> m_soundObjectPool = new Dictionary<string, Queue<SoundClipController>>();

        // 모든 Sound Clip들을 캐시함. Resources.Load는 비용이 크기 때문에 캐시(안전)를 해둘 필요가 있다.
        Dictionary<string, AudioClip> m_audioClips = new Dictionary<string, AudioClip>();

        // PlaySoundClip 등을하면 재생 중인 clip manager ptr을 받아서 StopSoundClip으로 정지 시킬 수 있음
        Dictionary<string, List<SoundClipController>> m_playingSoundClips = new Dictionary<string, List<SoundClipController>>();

        // 사운드 속성 등을 정의한 데이터
        Dictionary<string, SoundDataInfo> m_soundDatas = new Dictionary<string, SoundDataInfo>();

        /// <summary>
        /// Bundles the three identifying arguments that PlaySoundClip takes: sound name, play key
        /// and BGM flag.
        /// </summary>
        public struct CachedSoundInfo
        {
            public string soundName;
            public string keyName;
            public bool isBGM;
            public CachedSoundInfo(string name, string key, bool bgm)
            {
                soundName = name;
                keyName = key;
                isBGM = bgm;
            }
        }

        /// <summary> 다운로딩 진행 율 </summary>
        public float downloadingProgress
        {
            get
            {
                // With no request in flight, as after the synchronous Resources load, progress
                // reads as complete (1.0).
                if (www == null) return 1.0f;
                return www.progress;
            }
        }

        private void Start()
        {
            // Starts the load automatically with whatever static default callback was set
            // beforehand.
            DownloadSoundAssets(s_defaultDownloadCompleteDel);
        }

        public void DownloadSoundAssets(DownloadComplete del = null)
        {
            // Stored before loading because OnLoadAllSoundAssets invokes it and then clears it.
            m_downloadCompleteDelegate = del;

            OnLoadAllSoundAssets();
        }

        void OnLoadAllSoundAssets()
        {
            // SoundInfo를 Resources로부터 로딩해서 m_soundInfos를 만든다
            m_isDownloadFinished = false;

            // Both dictionaries are cleared before refilling, so reloading replaces entries rather
            // than adding to them; Dictionary.Add throws if two records share a SoundName or two
            // clips share a name.
            m_soundDatas.Clear();
            // 사운드의 속성을 정의한 txt파일을 다운로딩해서 해석해서 필요한 데이터를 파싱한다
            TextAsset txtAsset = Resources.Load<TextAsset>( "MagneticPuzzle/Sounds/SoundDataInfo" );
           SoundDataInfoPackage soundDataInfoPackage = new SoundDataInfoPackage(JsonManager.ReadJsonString(txtAsset.text));
            for (int i = 0; i < soundDataInfoPackage.SoundDataInfoes.Count; ++i)
            {
                m_soundDatas.Add(soundDataInfoPackage.SoundDataInfoes[i].SoundName, soundDataInfoPackage.SoundDataInfoes[i]);
            }

            m_audioClips.Clear();
            // Every AudioClip under the folder is loaded up front and keyed by its asset name,
            // which is the sound name PlaySoundClip receives.
            AudioClip[] clips = Resources.LoadAll<AudioClip>( "MagneticPuzzle/Sounds/" );
            for( int i=0; i<clips.Length; ++i )
            {
                m_audioClips.Add( clips[i].name, clips[i] );
            }

            m_isDownloadFinished = true;
            if( m_downloadCompleteDelegate != null )
            {
                // The callback runs synchronously inside this call, so through DownloadSoundAssets
                // it fires before that method returns.
                m_downloadCompleteDelegate();
                m_downloadCompleteDelegate = null;
            }
        }

        /// <summary>
        /// Coroutine form of the load: fetches the property text and then an asset bundle from
        /// soundDataUrl, and must be run with StartCoroutine. If the text request reports an error
        /// it logs and stops, leaving the finished flag false and the callback uncalled.
        /// </summary>
        IEnumerator OnDownloadSoundAssets()
        {
            // SoundInfo를 Resources로부터 로딩해서 m_soundInfos를 만든다
            m_isDownloadFinished = false;

            m_soundDatas.Clear();
            // 사운드의 속성을 정의한 txt파일을 다운로딩해서 해석해서 필요한 데이터를 파싱한다
            string txtPath = SoundDataInfo.soundDataUrl + "/uploads/";
            WWW txtWWW = new WWW(txtPath + "SoundDataInfo.txt");
            yield return txtWWW;
            if (string.IsNullOrEmpty(txtWWW.error) == false)
            {
                Debug.Log("Sound Data is broken. : " + txtPath + " error : " + txtWWW.error);
                yield break;
            }
            SoundDataInfoPackage soundDataInfoPackage = new SoundDataInfoPackage(JsonManager.ReadJsonString(txtWWW.text));
            for (int i = 0; i < soundDataInfoPackage.SoundDataInfoes.Count; ++i)
            {
                m_soundDatas.Add(soundDataInfoPackage.SoundDataInfoes[i].SoundName, soundDataInfoPackage.SoundDataInfoes[i]);
            }
            txtWWW.Dispose();

            m_audioClips.Clear();
            // Version 1 means a copy already cached under that version is reused instead of
            // downloaded again; storing the request in www lets downloadingProgress track it.
            www = WWW.LoadFromCacheOrDownload(txtPath + "soundassets", 1);
            yield return www;
            // On a bundle error the clip dictionary stays empty; CreateSoundClip can still load
            // clips one by one from Resources.
            if (string.IsNullOrEmpty(www.error))
            {
                AudioClip[] clips = www.assetBundle.LoadAllAssets<AudioClip>();
                for (int i = 0; i < clips.Length; ++i)
                {
                    m_audioClips.Add(clips[i].name, clips[i]);
                }
            }
            // Unload(false) releases the bundle but keeps the clips already loaded from it, which
            // m_audioClips still references.
            www.assetBundle.Unload(false);
            www.Dispose();
            www = null;

            m_isDownloadFinished = true;
            if( m_downloadCompleteDelegate != null )
            {
                m_downloadCompleteDelegate();
                m_downloadCompleteDelegate = null;
            }
        }

        /// <summary> 
        /// 서운드를 플레이 합니다.
        /// keyName은 Stop이나 재생 상태 확인 시 사용됩니다
        /// 중복재생 가능한 사운드 효과는 keyName을 지정하지 않는 것이 좋습니다 
        /// </summary>
        public SoundClipController PlaySoundClip( string soundName, string keyName = "", bool isBGM = false, int soundMax = 0, float pitch = 1.0f )
        {
            if (string.IsNullOrEmpty(soundName))
            {
                // sound name이 없으면 무시, ui에서 sprite이름을 sound name으로 간주해서 사운드를 재생하려고 들 때 대비한다
                return null;
            }

            if (isBGM)
            {
                // Starting a BGM first stops every BGM controller currently tracked, so only one
                // background track plays.
                StopPlayingBGM();
            }

            // Without a key the sound name is the key, so all plays of one sound are counted and
            // stopped together; e.g. PlaySoundClip("a") twice files both controllers under "a".
            keyName = string.IsNullOrEmpty(keyName) ? soundName : keyName;

            List<SoundClipController> playingSame;
            if (m_playingSoundClips.TryGetValue(keyName, out playingSame) == false)
            {
                playingSame = new List<SoundClipController>();
                // The key's list is created even if the call later returns null, so stop and mute
                // loops then see an empty list for it.
                m_playingSoundClips.Add(keyName, playingSame);
            }

            // 재생중인 사운드 갯수가 정해진 최대 갯수와 같거나 크다면 그냥 리턴
            SoundDataInfo soundData;
            // The cap applies only when the sound has a property record and soundMax is not 0,
            // which means no cap; e.g. soundMax 2 with two controllers already under the key
            // returns null.
            if ( m_soundDatas.TryGetValue(soundName, out soundData) &&
                 playingSame.Count >= soundMax && soundMax != 0 )
            {
                return null;
            }

            Queue<SoundClipController> pooledObjects = null;
            if (m_soundObjectPool.TryGetValue(soundName, out pooledObjects) == false)
            {
                pooledObjects = new Queue<SoundClipController>();
                m_soundObjectPool.Add(soundName, pooledObjects);
            }

            SoundClipController soundClip = null;
            if (pooledObjects.Count > 0)
            {
                // The pool is keyed by sound name, not play key, so controllers are reused across
                // different keys of the same sound.
                soundClip = pooledObjects.Dequeue();
            }
            // Covers both an empty pool and a pooled controller whose object has been destroyed,
            // which Unity's equality reports as null.
            if (soundClip == null)
            {
                soundClip = CreateSoundClip(soundName, isBGM);

                if (soundClip == null)
                {
                    // Null when no clip of that name exists in the cache or in Resources.
                    return null;
                }
            }

            if (soundData != null)
            {
                // A pitch of exactly 1.0 is taken as not given, and the record's Pitch is used;
                // any other value overrides it. Without a record the pitch is not set here.
                if (pitch == 1.0f)
                {
                    soundClip.SetPitch(soundData.Pitch);
                }
                else
                {
                    soundClip.SetPitch(pitch);
                }
            }

            // Recording the key on the controller lets DestroySoundClip remove it from the right
            // list.
            soundClip.PlayingKeyName = keyName;
            soundClip.OnActive();
            playingSame.Add(soundClip);

            return soundClip;
        }

        /// <summary> 
        /// 서운드를 정지 합니다
        /// </summary>
        public void StopSoundClip(string soundName)
        {
            // Looks up by play key despite the parameter name; that key equals the sound name only
            // when no keyName was given.
            List<SoundClipController> playingSame;
            if ( m_playingSoundClips.TryGetValue(soundName, out playingSame) )
            {
                for (int i = 0; i < playingSame.Count; ++i)
                {
                    // Each controller under the key is asked to destroy itself; null entries are
                    // skipped.
                    if (playingSame[i] != null)
                    {
                        playingSame[i].Destroy();
                    }
                }
            }
        }

        public void StopPlayingBGM()
        {
            // Scans every key, because BGM controllers can sit under any play key.
            foreach(KeyValuePair<string, List<SoundClipController>> soundClip in m_playingSoundClips)
            {
                List<SoundClipController> playingSame = soundClip.Value;
                if( playingSame == null )
                {
                    continue;
                }
                for(int i = 0; i < playingSame.Count; ++i )
                {
                    if( playingSame[i].IsBGM )
                    {
                        playingSame[i].Destroy();
                    }
                }
            }
        }

        public void FadeoutBGM(float duration)
        {
            foreach (KeyValuePair<string, List<SoundClipController>> soundClip in m_playingSoundClips)
            {
                List<SoundClipController> playingSame = soundClip.Value;
                if (playingSame == null)
                {
                    continue;
                }
                for (int i = 0; i < playingSame.Count; ++i)
                {
                    if (playingSame[i].IsBGM)
                    {
                        // Only BGM controllers fade, and each receives the same duration.
                        playingSame[i].FadeoutBGM(duration);
                    }
                }
            }
        }

        private SoundClipController CreateSoundClip(string soundName, bool isBGM)
        {
            AudioClip audioClip = null;
            // A miss loads from Resources and caches the result even when it is null, so a missing
            // clip is looked up in Resources only once.
            if (m_audioClips.TryGetValue(soundName, out audioClip) == false)
            {
                audioClip = Resources.Load<AudioClip>("MagneticPuzzle/Sounds/" + soundName);
                m_audioClips.Add(soundName, audioClip);
            }

            if (audioClip == null)
            {
                return null;
            }

            // 사운드 오브젝트를 생성해서 SoundClipController 컴포넌트 추가후 재생
            var go = new GameObject(soundName);
            SoundClipController soundClip = go.AddComponent<SoundClipController>();
            SoundDataInfo soundDataInfo;
            if (m_soundDatas.TryGetValue(soundName, out soundDataInfo) == false)
            {
                // Sounds with no property record get a default one built from the name, so the
                // controller can still be initialised.
                soundDataInfo = new SoundDataInfo(soundName, false, 1, 1, 0);
            }
            soundClip.Init(soundDataInfo, audioClip, isBGM);
            return soundClip;
        }

        // 사운드 플레이가 종료되었을 때 완료시킴
        public void DestroySoundClip(SoundClipController soundClip)
        {
            // Removes the controller from its key's list before deactivating it, so it no longer
            // counts against soundMax or receives stop and mute calls.
            List<SoundClipController> playingSame;
            if (m_playingSoundClips.TryGetValue(soundClip.PlayingKeyName, out playingSame) )
            {
                playingSame.Remove(soundClip);
            }
            soundClip.OnDeactive();

            Queue<SoundClipController> pooledObjects;
            // Returns the controller to its sound's pool; if no pool exists under that name, it is
            // not pooled.
            if (m_soundObjectPool.TryGetValue(soundClip.SelfSoundDataInfo.SoundName, out pooledObjects) )
            {
                pooledObjects.Enqueue(soundClip);
            }
        }

        // Application Relaunch 시 등 완료를 시
        public void OnLevelWasLoaded()
        {
            // Drops destroyed controllers from every play list first, since Unity reports
            // destroyed objects as null.
            foreach (KeyValuePair<string, List<SoundClipController>> soundClip in m_playingSoundClips)
            {
                List<SoundClipController> playingSame = soundClip.Value;
                if (playingSame == null)
                {
                    continue;
                }
                playingSame.RemoveAll((SoundClipController x) => { return x == null; });
            }

            foreach (KeyValuePair<string, Queue<SoundClipController>> soundClip in m_soundObjectPool)
            {
                Queue<SoundClipController> pooledObject = soundClip.Value;
                if (pooledObject == null)
                {
                    continue;
                }
                // Empties each pool and destroys the pooled objects; the queues stay registered,
                // empty, for the next plays.
                while (pooledObject.Count > 0)
                {
                    var clipController = pooledObject.Dequeue();
                    if (clipController == null)
                    {
                        continue;
                    }
                    Destroy(clipController.SelfGameObject);
                }
            }
        }

        #region 사운드 온오프 체계 관련
        // 사운드 on off bgm vfx 절대....GM기능이 PlayerPrefs에 담이면 안됩니다.....


        // 주의 : 해당 플래그들이 true라고 해서 실제 소리가 나는 것은 아니다. 명시적으로 소리를 끄든가 켜든가 한 것을 기록하려는 것
        // 실제 소리는 ui의 버튼 온오프 상태, 해당 스테이지에서의 사운드 사용자 착용 여부....... 를 복합적으로 따져서 사운드를 플레이해야한다
        // 따라서 ui에서의 버튼 도움말상태 및 스테이지의 사운드 착용여부 관련해서는 sound manager에 PlaySound 호출을 하지 않도록 해야한다...
        // sound manager에서 해당 사운드를 실제로 플레이해야하는지를 유기적으로 판단하도록 설계하지 않았고...(그게 최선이기 때문에...)
        // bgm 같은 경우는 bgm 제목을 사용하는데 페이드아웃....등을 고려해서 lazy init 처리를 하자....

        /// <summary> // 사운드 on off bgm vfx </summary>
        public bool m_isBGMOnInited = false;
        /// <summary>
        /// Cached copy of the persisted BGM flag, valid only once m_isBGMOnInited is true.
        /// </summary>
        public bool m_isBGMOn = false;

        public bool m_isVFXOnInited = false;
        public bool m_isVFXOn = false;

        /// <summary>
        /// The first read loads the flag from PlayerPrefsData; the setter writes through to
        /// PlayerPrefsData every time.
        /// </summary>
        public bool IsBGMOn
        {
            get
            {
                if (m_isBGMOnInited == false)
                {
                    m_isBGMOnInited = true;
                    m_isBGMOn = PlayerPrefsData.IsBGMOn;
                }
                return m_isBGMOn;
            }
            set
            {
                m_isBGMOn = value;
                PlayerPrefsData.IsBGMOn = m_isBGMOn;
            }
        }

        /// <summary>
        /// Unmutes every tracked BGM controller, then records the new state; OffBGM mirrors this
        /// with SoundOff.
        /// </summary>
        public void OnBGM()
        {
            foreach (KeyValuePair<string, List<SoundClipController>> soundClip in m_playingSoundClips)
            {
                List<SoundClipController> playingSame = soundClip.Value;
                if (playingSame == null)
                {
                    continue;
                }
                for (int i = 0; i < playingSame.Count; ++i)
                {
                    if (playingSame[i].IsBGM)
                    {
                        playingSame[i].SoundOn();
                    }
                }
            }
            IsBGMOn = true;
        }

        public void OffBGM()
        {
            foreach (KeyValuePair<string, List<SoundClipController>> soundClip in m_playingSoundClips)
            {
                List<SoundClipController> playingSame = soundClip.Value;
                if (playingSame == null)
                {
                    continue;
                }
                for (int i = 0; i < playingSame.Count; ++i)
                {
                    if (playingSame[i].IsBGM)
                    {
                        playingSame[i].SoundOff();
                    }
                }
            }
            IsBGMOn = false;
        }

        /// <summary>
        /// Same lazy read and write-through pattern as IsBGMOn, for the effects flag.
        /// </summary>
        public bool IsVFXOn
        {
            get
            {
                if (m_isVFXOnInited == false)
                {
                    m_isVFXOnInited = true;
                    m_isVFXOn = PlayerPrefsData.IsVFXOn;
                }
                return m_isVFXOn;
            }
            set
            {
                m_isVFXOn = value;
                PlayerPrefsData.IsVFXOn = m_isVFXOn;
            }
        }

        /// <summary>
        /// Effects are every tracked controller whose IsBGM is false; OffVFX mutes the same set.
        /// </summary>
        public void OnVFX()
        {
            foreach (KeyValuePair<string, List<SoundClipController>> soundClip in m_playingSoundClips)
            {
                List<SoundClipController> playingSame = soundClip.Value;
                if (playingSame == null)
                {
                    continue;
                }
                for (int i = 0; i < playingSame.Count; ++i)
                {
                    if (playingSame[i].IsBGM == false)
                    {
                        playingSame[i].SoundOn();
                    }
                }
            }
            IsVFXOn = true;
            PlayerPrefsData.IsVFXOn = true;
        }

        public void OffVFX()
        {
            foreach (KeyValuePair<string, List<SoundClipController>> soundClip in m_playingSoundClips)
            {
                List<SoundClipController> playingSame = soundClip.Value;
                if (playingSame == null)
                {
                    continue;
                }
                for (int i = 0; i < playingSame.Count; ++i)
                {
                    if ( playingSame[i].IsBGM == false )
                    {
                        playingSame[i].SoundOff();
                    }
                }
            }
            IsVFXOn = false;
            PlayerPrefsData.IsVFXOn = false;
        }

        #endregion 사운드 온오프 체계 관련
    }
}
