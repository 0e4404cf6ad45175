using UnityEngine;
using UnityEngine.Audio;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Singleton; Start also registers this component as the instance, so it has to run before anything
/// calls Instance.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    public SettingsModule settingsModule;

    // Генерализованные звуки
    public AudioClip[] soundClips;

    public Dictionary<string, AudioClip> soundsNames;
    public AudioSource soundAudioSource;

    public bool _freePlay = true;
    /// <summary>
    /// Free play turns looping off on the main music source, so a track ends instead of repeating.
    /// Turning it off makes the current track loop.
    /// </summary>
    public bool freePlay
    {
        get
        {
            return _freePlay;
        }
        set
        {
            _freePlay = value;
            musicAudioSource.loop = !value;
        }
    }

    // Звуки с озвучкой
    public AudioClip[] realSoundClips;

    public Dictionary<string, AudioClip> realSounds;
    public AudioSource realSoundAudioSource;


    // Музыка
    public AudioClip[] musicClips;

    public Dictionary<string, AudioClip> musicTracks;
    public AudioSource musicAudioSource;
    public AudioSource musicTransitionSource;

    public AudioMixerSnapshot[] snapshots; // Звуковые снимки (нормальный, приглушение)

    public int[] playlist;  // Порядок треков в случайном плейлисте
    public int currentTrackInPlaylist; // Текущий номер трека в плейлисте
    public bool transitionInProgress;    // Проходит ли плавный переход трека в данный момент?

    public AudioSource buttonSource;

    protected AudioManager()
    {
    } // guarantee this will be always a singleton only - can't use the constructor!

    void Start()
    {
        // Clips are keyed by asset name. Two clips with the same name make Dictionary.Add throw,
        // which aborts Start before the volumes are loaded.
        Singleton<AudioManager>.instance = this;

        // Переносим данные о клипах и их индексы из массивов в словари для быстрого доступа к ним
        soundsNames = new Dictionary<string, AudioClip>();
        realSounds = new Dictionary<string, AudioClip>();
        musicTracks = new Dictionary<string, AudioClip>();

        for (int i = 0; i < soundClips.Length; i++)
        {
            soundsNames.Add(soundClips[i].name, soundClips[i]);
        }

        for (int i = 0; i < realSoundClips.Length; i++)
        {
            realSounds.Add(realSoundClips[i].name, realSoundClips[i]);
        }

        for (int i = 0; i < musicClips.Length; i++)
        {
            musicTracks.Add(musicClips[i].name, musicClips[i]);
        }

        // This runs only after all three dictionaries are filled.
        settingsModule.LoadVolumes();
    }

    public void Update()
    {
    }

    // Перейти к следующей музыкальной композиции в плейлисте
    public void ChangeTrack()
    {
        // Cleared only at the end of ActuallyCrossfade. If that coroutine is stopped early, the
        // flag stays set.
        transitionInProgress = true; // плавный переход трека начался
        currentTrackInPlaylist++;  // переходим на следующий трек

        // Если композиции в плейлисте закончились, начинаем его сначала
        if (currentTrackInPlaylist >= playlist.Length)
        {
            // Wraps around the playlist, e.g. with 5 tracks the index goes 4 → 5 → 0. The playlist
            // must be non-empty, or the index lookup below throws.
            currentTrackInPlaylist = 0;
        }

        // Запускаем плавный переход
        Crossfade(musicClips[playlist[currentTrackInPlaylist]], 4.0f);
    }

    // Перемешать плейлист
    public int[] CreatePlaylist()
    {
        // Массив будущего плейлиста
        int[] _playlist;
        // Количество музыкальных композиций, которые нужно воспроизвести
        int range = musicClips.Length;
        // на каждый следующий запуск игры плейлист будет составлен по-новому
        var rnd = new System.Random();
        // filling playback list with a range from music 
        _playlist = (Enumerable.Range(0, range).OrderBy(r => rnd.Next())).ToArray();

        // A random permutation of 0..n-1, e.g. 3 clips → [2, 0, 1]. It is not stored in the
        // playlist field; the caller must assign it. With no clips it is empty.
        return _playlist;
    }

    // Воспроизвести звук с громкостью музыки в минимальном значении
    public void PlaySoundLowMusic(string sound, float duration = 2.0f)
    {
        if (!soundsNames.ContainsKey(sound))
        {
            Debug.LogError("No sound: " + sound);
            return;
        }
        // Resets volume, pan and pitch because PlayTextSound leaves a random pitch on this shared
        // source.
        soundAudioSource.volume = 1;
        soundAudioSource.panStereo = 0;
        soundAudioSource.pitch = 1;

        soundAudioSource.PlayOneShot(soundsNames[sound]);

        // Делаем плавный переход к снимку, глушащему музыку
        ChangeSnapshot(1, 1.0f);
        // After duration seconds the music comes back.
        StartCoroutine(CoroutineTimer.Start(duration, delegate () { ChangeSnapshot(0, 1.0f); }));
    }

    // Воспроизвести звук
    public void PlaySound(string sound)
    {
        if (!soundsNames.ContainsKey(sound))
        {
            Debug.LogError("No sound: " + sound);
            return;
        }
        soundAudioSource.PlayOneShot(soundsNames[sound]);
    }

    // Воспроизвести звуки из массива звуков
    public void PlaySound(params string[] sound)
    {
        // Picks one name at random; the int Random.Range excludes its upper bound. There is no key
        // check, so an unknown name throws KeyNotFoundException, and an empty array throws
        // IndexOutOfRangeException.
        soundAudioSource.PlayOneShot(soundsNames[sound[UnityEngine.Random.Range(0, sound.Length)]]);
    }

    // Воспроизвести звук с озвучкой
    public void PlayReadSound(string sound)
    {
        if (!realSounds.ContainsKey(sound))
        {
            Debug.LogError("No sound: " + sound);
            return;
        }
        realSoundAudioSource.PlayOneShot(realSounds[sound]);
    }

    public void PlayReadSound(params string[] sound)
    {
        realSoundAudioSource.PlayOneShot(realSounds[sound[UnityEngine.Random.Range(0, sound.Length)]]);
    }

    public void PlayTextSound(params string[] sound)
    {
        AudioSource source = soundAudioSource;
        // Random pitch in 0.9–1.1. It stays on the shared source for later PlaySound calls until
        // PlaySoundLowMusic resets it.
        source.pitch = 0.9f + 0.2f * UnityEngine.Random.value;
        source.PlayOneShot(soundsNames[sound[UnityEngine.Random.Range(0, sound.Length)]]);
    }

    // Воспроизвести музыку
    public void PlayMusic(string track)
    {
        // Throws KeyNotFoundException for an unknown track name.
        musicAudioSource.clip = musicTracks[track];
        musicAudioSource.Play();
    }

    public void PlayMusicSmooth(string track, float transitionSpeed = 4.0f)
    {
        // If nothing is playing, the track starts at once with no fade.
        if (musicAudioSource.isPlaying == false)
        {
            musicAudioSource.PlayOneShot(musicTracks[track]);
        }
        else
        {
            Crossfade(musicTracks[track], transitionSpeed);
        }
    }

    // Изменение снимка
    public void ChangeSnapshot(int snapshot, float speed = 2.0f)
    {
        snapshots[snapshot].TransitionTo(speed);
    }

    // Плавный переход от одного музыкального трека к другому
    public void Crossfade(AudioClip newTrack, float fadeTime = 4.0f)
    {
        // Остановить все занятые переходом корутины, если они есть
        Singleton<AudioManager>.Instance.StopAllCoroutines();

        // Загрузить в источник перехода новый музыкальный трек
        // Устанавливаем громкость на 0, т.ч. сначала слышно только трек, уже воспроизводящийся в основном источнике музыки
        musicTransitionSource.volume = 0.0f;
        musicTransitionSource.clip = newTrack;

        // Запускаем новый трек в источнике перехода
        musicTransitionSource.Play();

        // Запускаем корутину, уменьшающую громкость текущего трека и увеличивающую громкость нового, перешедшего в источник перехода
        Singleton<AudioManager>.Instance.StartCoroutine(Singleton<AudioManager>.Instance.ActuallyCrossfade(fadeTime));
    }

    /// <summary>
    /// Linear fade, e.g. fadeTime 4 and t = 1: the old track is at 75% of its starting volume and
    /// the new one at 25%. The new clip then moves onto the main source.
    /// </summary>
    IEnumerator ActuallyCrossfade(float fadeTime)
    {
        float t = 0.0f; // прошедшее время

        // Сохраняем исходную громкость
        float initialVolume = musicAudioSource.gameObject.GetComponent<AudioSource>().volume;

        // Пока время перехода не подошло к концу
        while (t < fadeTime)
        {
            // Линейная интерполяция текущей музыки от исходной громкости до нуля
            musicAudioSource.volume = Mathf.Lerp(initialVolume, 0.0f, t / fadeTime);

            // Линейная интерполяция новой музыки от нуля до 100%
            musicTransitionSource.volume = Mathf.Lerp(0.0f, 1.0f, t / fadeTime);

            //узнаём, сколько времени прошло с последнего вызова Update и добавляем это к переменной t
            t += Time.deltaTime;

            // переходим к следующему Update
            yield return null;
        }

        // Трек перешедший в источник перехода теперь становится основным и запускается
        musicAudioSource.clip = musicTransitionSource.clip;
        musicAudioSource.Play();
        // Play comes first, then the position is copied from the transition source so playback
        // continues without a jump. This must happen before that source is stopped.
        musicAudioSource.time = musicTransitionSource.time;
        // А его громкость снова устанавливается на 100%, а громкость источника перехода на 0%
        musicAudioSource.volume = 1.0f;
        musicTransitionSource.volume = 0.0f;

        // Закончили с источником перехода
        musicTransitionSource.Stop();

        // Переход завершен
        transitionInProgress = false;
    }
}
