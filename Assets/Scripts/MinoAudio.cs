/*
 * Plays one-shot sounds through the scene instance registered in Awake: a 2D sound gets a
 * temporary AudioSource on that object, a 3D sound a temporary child GameObject at the position,
 * and a coroutine removes each after its delay plus clip length divided by pitch.
 */
using UnityEngine;
using System.Collections;

public class MinoAudio : MonoBehaviour 
{
	private static MinoAudio _instance;
	private static GameObject Audio2DSource
	{
		get{ return _instance.gameObject;}
	}

	
	public static void Play2DSound(AudioSetting setting) {
		AudioSource audioSource = Audio2DSource.AddComponent<AudioSource>();
		setting.SetupAudioSource(audioSource);
		
		// Play takes its delay in samples at 44100 per second, so a 0.5 s delay becomes 22050.
		ulong delayed = System.Convert.ToUInt64(setting.delay * 44100);
		audioSource.Play(delayed);
		_instance.StartCoroutine(_instance.DestroyAudioSource(audioSource, setting.delay + setting.audioClip.length / setting.pitch));
	}
	
	public static void Play3DSound(AudioSetting setting, Vector3 pos) {
		GameObject go = new GameObject("AudioSource: " + setting.audioClip.name);
		go.transform.position = pos;
		go.transform.parent = _instance.transform;
		AudioSource audioSource = go.AddComponent<AudioSource>();
		setting.SetupAudioSource(audioSource);
		
		ulong delayed = System.Convert.ToUInt64(setting.delay * 44100);
		audioSource.Play(delayed);
		_instance.StartCoroutine(_instance.DestroyGameObject(go, setting.delay + setting.audioClip.length / setting.pitch));
	}
	
	IEnumerator DestroyAudioSource(AudioSource audioSource, float delay) {
		yield return new WaitForSeconds(delay);
		Destroy(audioSource);
	}
	
	IEnumerator DestroyGameObject(GameObject gameObject, float delay) {
		yield return new WaitForSeconds(delay);
		Destroy(gameObject);
	}
	
	void Awake() {
		// Must run before any Play call, since both static methods read _instance.
		_instance = this;
	}
}
