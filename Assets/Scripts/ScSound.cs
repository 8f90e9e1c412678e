/*
 * Runs the game's sound playback from one object: Awake adds four 2D audio sources for BGM,
 * effects, battle and loops, and Start loads each clip array from Resources by numbered name.
 * Callers then play a clip by index plus a source type constant, so Awake and Start must have run
 * before any play call. SoundPlayLoopFrame adds a temporary source for a looping effect that lasts
 * a set number of frames, while SetLoopAudio and StopLoopAudio drive the shared loop source.
 */
using UnityEngine;
using System.Collections;

public class ScSound : MonoBehaviour

{
    public const int nisBGM = 1;
    public const int nisSE = 1;

    public const int SOURCE_BGM = 0;
    public const int SOURCE_EFF = 1;
    public const int SOURCE_BATTLE = 2;
    public const int SOURCE_LOOP = 3;

	// AudClipBGM 번호
	public enum SoundKinds
	{
		eBGMGameBattle	= 1,
	}

	// AudClipEff 번호
	public enum SDSeq
	{
		SD3	= 3,
	}

    /// <summary>
    /// Each count matches the numbered resource files loaded in Start, so 14 effect clips means
    /// Sound_Eff0 through Sound_Eff13.
    /// </summary>
    public const int nSoundBGMCount = 2;
    public const int nSoundSkillCount = 23;
    public const int nSoundAttCount = 11;
    public const int nSoundEffCount = 14;
    public const int nAudioCount = 4;
    public const int nAudioSkillRow = 2;
    public const int nAudioSkillColumn = 3;

    public AudioClip[] AudClipBGM;
    public AudioClip[] AudClipSkill;
    public AudioClip[] AudClipAtt;
    public AudioClip[] AudClipEff;
    public AudioSource[] Audio;

    public static ScSound guSound;
    
    void Awake()
    {
        guSound = this;
        // Replaces any inspector array with fresh sources added to this object.
        Audio = new AudioSource[nAudioCount];
        for (int i = 0; i < nAudioCount; i++)
        {
            Audio[i] = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
            Audio[i].dopplerLevel = 0.0f;
            Audio[i].minDistance = 0.0f;
            // A spatialBlend of 0 makes each source fully 2D, so position and distance have no
            // effect.
            Audio[i].spatialBlend = 0.0f;
            Audio[i].maxDistance = 0.0f;
            Audio[i].panStereo = 0.0f;
        }

        // Only the BGM and loop sources repeat, and the battle source plays at 0.8 volume.
        Audio[SOURCE_BGM].loop = true;
        Audio[SOURCE_BATTLE].volume = 0.8f;
		Audio[SOURCE_LOOP].loop = true;
    }

    void Start()
    {
        int i = 0;
        // The arrays are rebuilt here, so clips assigned in the inspector are overwritten, and a
        // missing resource leaves a null entry.
        AudClipBGM = new AudioClip[nSoundBGMCount];
        AudClipSkill = new AudioClip[nSoundSkillCount];
        AudClipAtt = new AudioClip[nSoundAttCount];
        AudClipEff = new AudioClip[nSoundEffCount];

        for (i = 0; i < nSoundBGMCount; i++)
        {
            AudClipBGM[i] = Resources.Load("Sound/Sound_BGM" + i, typeof(AudioClip)) as AudioClip;
        }
        for (i = 0; i < nSoundSkillCount; i++)
        {
            AudClipSkill[i] = Resources.Load("Sound/Sound_Skill" + i, typeof(AudioClip)) as AudioClip;
        }
        for (i = 0; i < nSoundAttCount; i++)
        {
            AudClipAtt[i] = Resources.Load("Sound/Sound_Att" + i, typeof(AudioClip)) as AudioClip;
        }
        for (i = 0; i < nSoundEffCount; i++)
        {
            AudClipEff[i] = Resources.Load("Sound/Sound_Eff" + i, typeof(AudioClip)) as AudioClip;
        }
    }

    public void SoundPlay(int nIndex, int nType)
    {
        // Type SOURCE_EFF plays an attack clip on the battle source and SOURCE_LOOP plays an
        // effect clip once on the effect source; SOURCE_BATTLE and other types do nothing.
        switch (nType)
        {
            case SOURCE_BGM:
                {
                    // Music that is already playing the same clip is not restarted.
                    if (Audio[SOURCE_BGM].clip == AudClipBGM[nIndex] && Audio[SOURCE_BGM].isPlaying == true)
                        return;
                    Audio[SOURCE_BGM].clip = AudClipBGM[nIndex];
                    Audio[SOURCE_BGM].Play();
                }
                break;
            case SOURCE_EFF:
                Audio[SOURCE_BATTLE].PlayOneShot(AudClipAtt[nIndex]);
                break;
            case SOURCE_LOOP:
                Audio[SOURCE_EFF].PlayOneShot(AudClipEff[nIndex]);
                break;
        }
    }

    public IEnumerator SoundPlayLoopFrame(int nClip, int nFrame)
    {
        // A value of 0 in save slot [1, 3] skips the sound entirely.
        if (ScClientSaveData.gSaveData.nClientSaveData[1, 3] == 0)
            yield break;
        int i = 0;
        AudioSource audio = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
        audio.clip = AudClipEff[nClip];
        audio.loop = true;
        audio.volume = 0.8f;
        audio.Play();

        // Length is counted in frames, not seconds, so at 60 fps an nFrame of 30 lasts about half
        // a second; an nFrame of 0 stops right after Play.
        while (i < nFrame)
        {
            i++;
            yield return null;
        }

        audio.Stop();
        // The temporary source is removed so repeated calls do not pile up sources on the object.
        DestroyImmediate(audio);
    }

    public void SetLoopAudio(int nIndex, int nType)
    {
        switch (nType)
        {
            case SOURCE_LOOP:
                Audio[SOURCE_LOOP].clip = AudClipEff[nIndex];
                Audio[SOURCE_LOOP].Play();
                break;
        }
    }

    public void StopLoopAudio()
    {
        Audio[SOURCE_LOOP].Stop();
    }

    public void PlayButtonSound()
    {
        // Button clicks use effect clip 5 on the effect source.
        Audio[SOURCE_EFF].PlayOneShot(AudClipEff[5]);
    }
}
