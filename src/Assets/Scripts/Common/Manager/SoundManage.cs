/*
 * Plays the game's music and sound effects through four AudioSource channels that Start adds to
 * this object: looping background music, a shared effect source that most Play and Stop methods
 * use, a looping engine source whose pitch follows car speed, and a separate source for sync
 * sounds. Every clip comes from GetSoundClipByID, which loads it from Resources by ID and caches
 * it. Most play methods first check the mute flags on GameFacadeManager. Start sets those flags
 * from the Android activity's answer, and notifyMusicEnable sets them from a string reply.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class SoundController : MonoBehaviour
{
    /// <summary>
    /// Multiplied into the starting volumes and into the value SetMusicVolume stores; at 1 it
    /// changes nothing.
    /// </summary>
    private const float Modifier = 1f;

    /// <summary>
    /// Static, so every SoundController shares these values and they outlive scene loads; each
    /// pairs by name with an Inval value below.
    /// </summary>
    public static float LastPlayerHitTime;
    public static float LastPlayerBeHitTime;
    public static float LastPlayerReleaseSkillTime;
    public static float LastPlayerOverTakeTime;

    public static readonly float PlayerHitInval = 2;
    public static readonly float PlayerBeHitInval = 2;
    public static readonly float PlayerReleaseSkillInval = 3;
    public static readonly float PlayerOverTakeInval = 5;

    /// <summary>
    /// Maps each RoleSoundType to clip IDs; thunder has no entry, so indexing with it throws
    /// KeyNotFoundException.
    /// </summary>
    private readonly Dictionary<RoleSoundType, string[]> GirlSounds = new Dictionary<RoleSoundType, string[]>() { { RoleSoundType.acceleration, new [] { "acceleration-edit01" } }, { RoleSoundType.background, new[] { "zhujiemian" } }, {  RoleSoundType.button, new[] { "button-edit01" } }, {  RoleSoundType.crash, new[] { "crash-edit01" } }, {  RoleSoundType.drift, new[] { "drift-edit01" } }, { RoleSoundType.race, new[] { "race-edit01"} }, {  RoleSoundType.shield, new[] { "shield-04" } }, };
    private Dictionary<RoleSoundType, int> roleSoundsUse = new Dictionary<RoleSoundType, int>();
    private float LastPlayerSoundTime;
    private float CurrentRoleClipTime;

    /// <summary>
    /// Filled only by GetSoundClipByID and never emptied, so each loaded clip stays referenced
    /// while the controller lives.
    /// </summary>
    private Dictionary<string, AudioClip> Id2Clip = new Dictionary<string, AudioClip>();
    private Dictionary<string, AudioClip> Name2Clip = new Dictionary<string, AudioClip>();
    private Dictionary<string, AudioClip> effectClip = new Dictionary<string, AudioClip>();

    public AudioSource audioRole;
    public AudioSource audioBgm;
    public AudioSource audioLoopEffect;
    public bool enableAudioLoopEffect = false;
    public float audioLoopEffectVolume = 1;
    public AudioSource audioSync;
    /// <summary>
    /// Assigned in Start after a one-frame wait rather than in Awake, so code that reads it during
    /// the first frame finds null.
    /// </summary>
    public static SoundController instance;
    private string curBgmSoundID = string.Empty;
    private string curCoachSoundID = string.Empty;

    private float musicVolume = 1f;
    private float effectVolume = 1f;
    public bool EnableRoleSound = true;

    public void Awake()
    {
    }

    /// <summary>
    /// Runs as a coroutine: after one frame it sets instance, builds the four sources, replacing
    /// any assigned in the Inspector, and asks Android whether sound is on.
    /// </summary>
    IEnumerator Start()
    {
        yield return 0;
        instance = this;
        audioBgm = gameObject.AddComponent<AudioSource>();
        audioBgm.loop = true;
        audioBgm.volume = musicVolume * Modifier;
        audioBgm.playOnAwake = true;
        audioRole = gameObject.AddComponent<AudioSource>();
        audioRole.loop = false;
        audioRole.playOnAwake = false;
        audioRole.volume = Modifier;
        audioRole.Stop();

        audioLoopEffect = gameObject.AddComponent<AudioSource>();
        audioLoopEffect.loop = true;
        audioLoopEffect.volume = musicVolume * Modifier;
        audioLoopEffect.playOnAwake = true;

        audioSync = gameObject.AddComponent<AudioSource>();
        audioSync.loop = false;
        audioSync.playOnAwake = false;
        audioSync.volume = 1;
        audioSync.Stop();

        // Synchronous JNI call whose result sets the mute flags that the play methods check.
        callAndroidMusicEnable("musicEnable", "1");
    }

    /// <summary>
    /// audioSync is not stopped here.
    /// </summary>
    public void stopALlMusic()
    {
        audioBgm.Stop();
        audioRole.Stop();
        audioLoopEffect.Stop();
    }

    /// <summary>
    /// Stores the clamped value, so 1.4 becomes 1 and -0.2 becomes 0. Any AudioSource on the main
    /// camera follows the music volume, and SetEffectSoundVolume skips it.
    /// </summary>
    public void SetMusicVolume(float musicVolume)
    {
        this.musicVolume = Mathf.Clamp01(musicVolume * Modifier);
        audioBgm.volume = musicVolume;
        if (Camera.main != null && Camera.main.audio != null)
        {
            Camera.main.audio.volume = musicVolume;
        }
    }

    /// <summary>
    /// Pushes the clamped volume onto every active AudioSource in the scene except audioBgm and the
    /// main camera's sources. Sources created later keep their own volume.
    /// </summary>
    public void SetEffectSoundVolume(float volume)
    {
        effectVolume = Mathf.Clamp01(volume);
        var audioSources = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
        int i = 0;
        foreach (var audioSource in audioSources)
        {
            if (audioSource != audioBgm)
            {
                if (Camera.main != null && audioSource.gameObject == Camera.main.gameObject)
                    continue;

                audioSource.volume = effectVolume;
                i++;
            }
        }
    }


    /// <summary>
    /// Returns the cached clip or loads ResourceSoundsPath + ID and caches it. A missing asset
    /// returns null and is not cached, so each later call tries the load again. A null ID throws
    /// from the dictionary lookup.
    /// </summary>
    public AudioClip GetSoundClipByID(string soundID)
    {
        if (Id2Clip.ContainsKey(soundID))
        {
            return Id2Clip[soundID];
        }

        var asset = Resources.Load(ResourcePathDefine.ResourceSoundsPath + soundID);

        if (asset == null)
        {
            return null;
        }

        // The cast throws InvalidCastException when the asset at that path is not an AudioClip.
        var clip = (AudioClip)asset;
        Id2Clip.Add(soundID, clip);
        return clip;
    }
    /// <summary>
    /// 播放背景音乐,传入关卡BGM
    /// </summary>
    public void PlayBgmGuankaSound()
    {
        PlayBgmSound("tuitu1", true);
    }
    /// <summary>
    /// 播放背景音乐,传入声音资源id和是否循环播放
    /// </summary>
    public void PlayBgmSound(string soundID, bool loop = true)
    {
        // With music muted it returns before loading anything.
        if (GameFacadeManager.Instance.IsCloseAudio)
        {
            return;
        }
        var clip = GetSoundClipByID(soundID);
        // Asking for the track that is already playing does nothing, so repeated calls don't
        // restart it; a missing clip leaves the current music playing.
        if (audioBgm.isPlaying && clip == audioBgm.clip)
        {
            return;
        }
        if (clip != null)
        {
            audioBgm.Stop();
            audioBgm.clip = clip;
            audioBgm.loop = loop;
            audioBgm.Play();
            curBgmSoundID = soundID;
        }
    }
    /// <summary>
    /// 停止播放效果音乐,传入声音资源id
    /// </summary>
    public void StopEffectSound(string soundID, bool loop = false)
    {
        if (GameFacadeManager.Instance.IsCloseYinxiao)
        {
            return;
        }
        // Stops the shared effect source whatever it is playing; the ID only chooses the clip left
        // assigned to it.
        AudioClip clip = null;
        clip = GetSoundClipByID(soundID);
        audioRole.clip = clip;
        audioRole.Stop();
    }
    /// <summary>
    /// 播放一次效果音乐,传入声音资源id、是否循环、音量
    /// </summary>
    public void PlayOnceEffectSound(string soundID, bool loop = false, float vol = 100f)
    {
        if (GameFacadeManager.Instance.IsCloseYinxiao)
        {
            return;
        }
        AudioClip clip = null;
        clip = GetSoundClipByID(soundID);
        // Returns while the shared source reports playing, so this sound never interrupts another;
        // the clip is still loaded and cached above.
        if (audioRole.isPlaying)
        {
            return;
        }
        audioRole.clip = clip;
        // Clears looping left on by PlayContinueEffectSound.
        if (audioRole.loop)
        {
            audioRole.loop = false;
        }
        // vol is a percentage: the default 100 gives scale 1 and 50 gives 0.5, multiplied by the
        // source's own volume.
        audioRole.PlayOneShot(clip, vol / 100f);
    }

    /// <summary>
    /// 播放效果音乐,传入声音资源id、是否循环、音量、是否播放、是否依次播放
    /// </summary>
    public void PlayEffectSound(string soundID, bool loop = false, float vol = 100f, bool isPlay = false, bool isShot = true)
    {
        if (GameFacadeManager.Instance.IsCloseYinxiao)
        {
            return;
        }
        AudioClip clip = GetSoundClipByID(soundID);
        audioRole.clip = clip;
        // One-shots layer over what is already playing and use vol/100. Play restarts the assigned
        // clip at the source's own volume without using vol.
        if (isShot)//依次播放
        {
            audioRole.PlayOneShot(clip, vol / 100f);
        }
        else
        {
            audioRole.Play();
        }
    }

    //调用安卓
    public static void callAndroid(string className, string orderNo)
    {
        // Calls the Java method StartActivity0 on Unity's current Android activity; the using
        // blocks release the JNI references afterwards.
        using (var javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (var obj_Activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                obj_Activity.Call("StartActivity0", className, orderNo);
            }
        }
    }

    public static void callAndroidFun(string className, string order)
    {
        using (var javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (var obj_Activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                obj_Activity.Call("otherFunction", className, order);
            }
        }
    }

    private void callUnityFunNotify(string str)
    {

    }

    /// <summary>
    /// 控制可打断播放类音效,传入声音资源id、是否循环、音量、是否播放
    /// </summary>
    public void PlayContinueEffectSound(string soundID, bool loop = false, float vol = 1f, bool isPlay = false)
    {
        if (GameFacadeManager.Instance.IsCloseYinxiao)
        {
            return;
        }
        AudioClip clip = null;
        clip = GetSoundClipByID(soundID);
        // With isPlay true a running sound is left alone; with false the new clip is assigned over
        // it.
        if (isPlay && audioRole.isPlaying)
        {
            return;
        }
        audioRole.clip = clip;
        if (loop)
        {
            audioRole.loop = true;
        }
        else
        {
            audioRole.loop = false;
        }
        // Here vol runs from 0 to 1, not the percentage the one-shot methods take, and it stays on
        // the source for later Play calls.
        audioRole.volume = vol;
        // Play only when idle, so a looping clip is not restarted by every call.
        if (!audioRole.isPlaying)
        {
            audioRole.Play();
        }
    }

    /// <summary>
    /// 停止并重新播放效果音乐,传入声音资源id
    /// </summary>
    public void PlayEffectSoundStopLoop(string soundID)
    {
        if (GameFacadeManager.Instance.IsCloseYinxiao)
        {
            return;
        }
        AudioClip clip = null;
        clip = GetSoundClipByID(soundID);
        // Stopping first makes the new clip start from its beginning; the loop flag keeps its
        // previous value.
        audioRole.Stop();
        audioRole.clip = clip;
        audioRole.Play();
    }
    /// <summary>
    /// 播放效果音乐,传入声音资源id
    /// </summary>
    public void PlayEffectSoundLoop(string soundID)
    {
        // Plays even while IsCloseYinxiao is set, leaves the loop flag unchanged, and calls Play
        // only when the source is idle.
        AudioClip clip = null;
        clip = GetSoundClipByID(soundID);
        audioRole.clip = clip;
        if (!audioRole.isPlaying)
        {
            audioRole.Play();
        }
    }

    /// <summary>
    /// 播放循环跑车声,传入声音资源id、是否循环播放
    /// </summary>
    public void PlayEffectLoopSound(string soundID, bool loop = false)
    {
        if (!enableAudioLoopEffect)
        {
            return;
        }
        if (GameFacadeManager.Instance.IsCloseYinxiao)
        {
            return;
        }
        AudioClip clip = null;
        clip = GetSoundClipByID(soundID);
        // Clears the engine mute so that PlayEffectLoopSoundStatus, which stops the loop while
        // that flag is set, keeps driving it.
        GameFacadeManager.Instance.IsCloseEngineSound = false;
        // The same clip already running is kept, along with its current speed-based pitch.
        if (audioLoopEffect.isPlaying && clip == audioLoopEffect.clip)
        {
            return;
        }
        if (clip != null)
        {
            // A new clip resets pitch to 1 and volume to 0.7. Priority 127 is one step above
            // Unity's default of 128, since lower numbers win.
            audioLoopEffect.Stop();
            audioLoopEffect.clip = clip;
            audioLoopEffect.priority = 127;
            audioLoopEffect.loop = loop;
            audioLoopEffect.pitch = 1;
            audioLoopEffect.volume = 0.7f;
            audioLoopEffect.Play();
        }
    }

    /// <summary>
    /// 播放同步音效,传入声音资源id、是否循环、音量、是否播放
    /// </summary>
    public void PlayEffectSoundSync(string soundID, bool loop = false, float vol = 0.7f, bool isPlay = false)
    {
        if (GameFacadeManager.Instance.IsCloseYinxiao)
        {
            return;
        }
        AudioClip clip = null;
        clip = GetSoundClipByID(soundID);
        // audioSync is its own channel, so sync sounds don't cut off sounds on audioRole. With
        // isPlay true a running sync sound is left alone.
        if (isPlay && audioSync.isPlaying)
        {
            return;
        }
        audioSync.clip = clip;
        if (audioSync.loop)
        {
            audioSync.loop = false;
        }
        audioSync.Play();
    }

    /// <summary>
    /// 停止同步音效,传入声音资源id、是否循环
    /// </summary>
    public void StopEffectSoundSync(string soundID, bool loop = false)
    {
        if (GameFacadeManager.Instance.IsCloseYinxiao)
        {
            return;
        }
        AudioClip clip = null;
        clip = GetSoundClipByID(soundID);
        audioSync.clip = clip;
        audioSync.Stop();
    }

    /// <summary>
    /// 控制引擎声,传入状态、当前速度和最大速度
    /// </summary>
    public void PlayEffectLoopSoundStatus(uint stauts, float carSpeed = 0, float maxSpeed = 0)
    {
        // Returns when effects are muted or before Start has created the loop source.
        if (GameFacadeManager.Instance.IsCloseYinxiao|| audioLoopEffect == null)
        {
            return;
        }
        // While the engine is muted or the match is paused, the loop is stopped and pitch updates
        // wait.
        if (GameFacadeManager.Instance.IsCloseEngineSound || MatchManager.gamePause)
        {
            if (audioLoopEffect.isPlaying)
            {
                audioLoopEffect.Stop();
            }
            return;
        }

        // Status 1 sets pitch to speed over max speed times 0.8, capped at 1 but not floored. With
        // max 100, speed 60 gives 0.48 and speed 150 gives 1.2, which is capped to 1; a stopped
        // car gives 0. Status 2 stops the loop, and any other status changes nothing.
        if (stauts == 1)
        {
            if (!audioLoopEffect.isPlaying)
            {
                audioLoopEffect.loop = true;
                audioLoopEffect.Play();
            }
            float pitch = carSpeed / maxSpeed * 0.8f;
            if (pitch > 1)
            {
                pitch = 1f;
            }
            audioLoopEffect.pitch = pitch;
        }
        else if (stauts == 2)
        {
            if (audioLoopEffect.isPlaying)
            {
                audioLoopEffect.Stop();
            }
        }
    }

    /// <summary>
    /// 安卓调用返回，非"0"关闭声音
    /// </summary>
    /// <param name="ret"></param>
    public void notifyMusicEnable(string ret)
    {
        // Only the exact string "0" turns music and effects on. Any other value, including empty
        // or null, mutes both.
        if (ret == "0")
        {
            GameFacadeManager.Instance.IsCloseAudio = false;
            GameFacadeManager.Instance.IsCloseYinxiao = false;
        }
        else
        {
            GameFacadeManager.Instance.IsCloseAudio = true;
            GameFacadeManager.Instance.IsCloseYinxiao = true;
        }
    }

    public static void callAndroidMusicEnable(string className, string orderNo)
    {
        using (var javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (var obj_Activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Blocks until the Java method returns: 0 turns music and effects on, and any
                // other number mutes both.
                int ret = obj_Activity.Call<int>("musicEnable", className, orderNo);
                if (ret == 0)
                {
                    GameFacadeManager.Instance.IsCloseAudio = false;
                    GameFacadeManager.Instance.IsCloseYinxiao = false;
                }
                else
                {
                    GameFacadeManager.Instance.IsCloseAudio = true;
                    GameFacadeManager.Instance.IsCloseYinxiao = true;
                }
            }
        }
        return;
    }
}
