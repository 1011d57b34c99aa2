/*
 * Keeps a static pool of GameObjects with AudioSources and reuses idle ones to play clips loaded
 * from Resources by name. Play stores loop, volume, position and minimum distance in static
 * fields. FindFreeAudioSource then picks an idle source, preferring one that already holds the
 * same clip. CreateNewAudioObject applies the stored fields to that source, or creates a new
 * object when none is idle. Clip names are compared in lowercase. When a pool scan throws and the
 * exception is caught, the list is replaced with an empty one, and the old GameObjects are left in
 * the scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
public static class AudioManager
{
    #region Private Consts
    /// <summary>
    /// Filled with the pool size at creation time, so objects are named Audio-0, Audio-1 and so on.
    /// </summary>
    private static string AUDIO_OBJECT_NAME_FORMAT = "Audio-{0}";
    #endregion

    #region Private Vars
    /// <summary>
    /// Null until the first Play, or until a caught exception creates it.
    /// </summary>
    private static List<GameObject> _audioSources;
    /// <summary>
    /// These four fields carry the settings of the current Play call into CreateNewAudioObject, so
    /// they must be set before FindFreeAudioSource runs.
    /// </summary>
    private static bool _loopAudio;
    private static float _volume;
    private static float _minDistance;
    private static Vector3 _soundPosition;
    #endregion


    #region Public Methods
    public static void Stop(string source)
    {
        try
        {
            foreach (var gameObj in _audioSources)
            {
                // The clip name is lowercased but source is used as given, so only an
                // all-lowercase source matches; before the first Play, the null list throws and
                // the catch replaces it.
                if (gameObj.audio.clip != null && gameObj.audio.clip.name.ToLower() == source)
                {
                    gameObj.audio.Stop();
                }
            }
        }
        catch
        {
            _audioSources = new List<GameObject>();
        }
    }
    public static void StopAll()
    {
        foreach (var gameObj in _audioSources)
        {
            gameObj.audio.Stop();
        }
    }
    public static void StopAll(string ignoreSource)
    {
        foreach (var gameObj in _audioSources)
        {
            // Sources without a clip are always stopped; only those whose clip name matches
            // ignoreSource, ignoring case, keep playing.
            if (gameObj.audio.clip == null || gameObj.audio.clip.name.ToLower() != ignoreSource.ToLower())
            {
                gameObj.audio.Stop();
            }
        }
    }
    public static void Play(string source)
    {
        // Defaults are: ignore the playing state, no loop, full volume, the origin and a minimum
        // distance of 1, so by default the same clip can overlap itself.
        Play(source, true, false, 1.0f, Vector3.zero, 1f);
    }
    public static void Play(string source, bool ignoreIsPlayingFlag)
    {
        Play(source, ignoreIsPlayingFlag, false, 1.0f, Vector3.zero, 1f);
    }
    public static void Play(string source, bool ignoreIsPlayingFlag, bool loopAudio)
    {
        Play(source, ignoreIsPlayingFlag, loopAudio, 1.0f, Vector3.zero, 1f);
    }
    public static void Play(string source, bool ignoreIsPlayingFlag, bool loopAudio, float volume)
    {
        Play(source, ignoreIsPlayingFlag, loopAudio, volume, Vector3.zero, 1f);
    }
    public static void Play(string source, bool ignoreIsPlayingFlag, bool loopAudio, float volume, Vector3 soundPosition)
    {
        Play(source, ignoreIsPlayingFlag, loopAudio, volume, soundPosition, 1f);
    }
    public static void Play(string source, bool ignoreIsPlayingFlag, bool loopAudio, float volume, Vector3 soundPosition, float minDistance)
    {
        try
        {
            if (_audioSources == null)
            {
                _audioSources = new List<GameObject>();
            }

            // With false, a clip that is already playing under the same name is not started again.
            if(!ignoreIsPlayingFlag)
            {
                foreach (var gameObj in _audioSources)
                {
                    if (gameObj.audio.isPlaying && gameObj.audio.clip.name.ToLower() == source.ToLower())
                    {
                        return;
                    }
                }
            }
        }
        catch
        {
            _audioSources = new List<GameObject>();
        }

        _loopAudio = loopAudio;
        _volume = volume;
        _soundPosition = soundPosition;
        _minDistance = minDistance;

        FindFreeAudioSource(source);
    }
    #endregion

    #region Private Methods
    private static void CreateNewAudioObject(string source, GameObject audioObject = null)
    {
        if (audioObject == null)
        {
            var newSound = new GameObject(string.Format(AUDIO_OBJECT_NAME_FORMAT, _audioSources.Count));
            var newSource = newSound.AddComponent<AudioSource>();

            newSource.minDistance = _minDistance;
            // Resources.Load returns null for a missing path, so the new source is added to the
            // pool without a clip.
            newSource.clip = Resources.Load(source, typeof(AudioClip)) as AudioClip;
            newSource.playOnAwake = true;
            newSource.loop = _loopAudio;
            newSource.volume = _volume;
            newSource.transform.position = _soundPosition;
            newSource.Play();

            _audioSources.Add(newSound);
        }
        else
        {
            var audioCmpt = audioObject.GetComponent<AudioSource>();

            if (audioCmpt == null)
            {
                audioCmpt = audioObject.AddComponent<AudioSource>();
            }

            audioCmpt.minDistance = _minDistance;
            // The already assigned clip is kept when its name matches, to skip a reload; a source
            // whose clip did not load gets the clip loaded.
            audioCmpt.clip = audioCmpt.clip != null && audioCmpt.clip.name.ToLower() == source.ToLower() ? audioCmpt.clip : Resources.Load(source, typeof(AudioClip)) as AudioClip;
            audioCmpt.playOnAwake = true;
            audioCmpt.loop = _loopAudio;
            audioCmpt.volume = _volume;
            audioCmpt.transform.position = _soundPosition;
            audioCmpt.Play();
        }
    }
    private static void FindFreeAudioSource(string source)
    {
        try
        {
            if (_audioSources == null)
            {
                return;
            }

            // First choice is an idle source already holding this clip, which lets
            // CreateNewAudioObject skip the load; next comes any idle source; null means all are
            // busy, and a new object is made.
            GameObject freeSource = _audioSources.FirstOrDefault(x => (!x.audio.isPlaying && x.audio.clip != null && x.audio.clip.name.ToLower() == source.ToLower()));

            if (freeSource == null)
            {
                freeSource = _audioSources.FirstOrDefault(x => (!x.audio.isPlaying));
            }

            CreateNewAudioObject(source, freeSource);
        }
        catch
        {
            // On failure the pool is restarted and a new object is created, so the sound is still
            // attempted.
            _audioSources = new List<GameObject>();
            CreateNewAudioObject(source, null);
        }
    }
    #endregion
}
