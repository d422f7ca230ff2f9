// Stand-in for the SoundManager library: no sound; it keeps the music, the volumes and each effect played,
// for a reader. The host fills the clip groups.
using System.Collections.Generic;
using UnityEngine;

public static class SoundManager
{
	public static string CurrentMusic;
	public static float Volume = 1f, MusicVolume = 1f, SFXVolume = 1f;
	public static List<KeyValuePair<AudioClip, float>> Played = new List<KeyValuePair<AudioClip, float>>();
	static Dictionary<string, List<AudioClip>> groups = new Dictionary<string, List<AudioClip>>();
	static Dictionary<string, float> capEnds = new Dictionary<string, float>();

	public static void AddToGroup(string group, AudioClip clip)
	{
		if (!groups.ContainsKey(group)) groups[group] = new List<AudioClip>();
		groups[group].Add(clip);
	}

	/// <summary>Music by level name.</summary>
	public static void PlayConnection(string levelName, bool immediately, int index) { CurrentMusic = levelName; }
	public static void StopMusic() { CurrentMusic = null; }
	public static void SetVolume(float v) { Volume = v; }
	public static void SetVolumeMusic(float v) { MusicVolume = v; }
	public static void SetVolumeSFX(float v) { SFXVolume = v; }

	public static AudioClip LoadFromGroup(string group)
	{
		List<AudioClip> clips;
		return groups.TryGetValue(group, out clips) && clips.Count > 0 ? clips[Random.Range(0, clips.Count)] : null;
	}

	/// <summary>No second play under the same cap id while one still plays.</summary>
	public static void PlayCappedSFX(AudioClip clip, string cappedID, float volume)
	{
		float end;
		if (clip == null || (capEnds.TryGetValue(cappedID, out end) && Time.time < end)) return;
		capEnds[cappedID] = Time.time + clip.length;
		Played.Add(new KeyValuePair<AudioClip, float>(clip, volume));
	}

	internal static void Reset()
	{
		CurrentMusic = null;
		Volume = MusicVolume = SFXVolume = 1f;
		Played = new List<KeyValuePair<AudioClip, float>>();
		groups = new Dictionary<string, List<AudioClip>>();
		capEnds = new Dictionary<string, float>();
	}
}
