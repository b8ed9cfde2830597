using UnityEngine;
using System.Collections;

public class PlayerWriteSound : MonoBehaviour {

	public static PlayerWriteSound instance;
	private AudioSource AS;
	// Use this for initialization
	void Start () {
		instance = this;
		AS = GetComponent<AudioSource>();
		if (Application.loadedLevelName == "Start")
		{
			// start play when start scene
			StartCoroutine(StartPlay(2.5f));
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public IEnumerator StartPlay(float t)
	{
		SoundPlay();
		yield return new WaitForSeconds(t);
		SoundStop();
	}
	
	// play tutorial sound
	public void SoundPlay()
	{
		if (AS.isPlaying == false)
		{
			AS.Play();
		}
	}
	
	// stop sound
	public void SoundStop()
	{
		if (AS.isPlaying)
		{
			AS.Stop();
		}
	}
}
