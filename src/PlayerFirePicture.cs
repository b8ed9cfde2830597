/*
 * Loops its texture list on this object's renderer, one texture every 0.1 s, wrapping to the first
 * after the last while the object runs; an empty list ends the loop at once.
 */
using UnityEngine;
using System.Collections;

public class PlayerFirePicture : MonoBehaviour {
    public Texture2D[] firePictures;
	// Use this for initialization
	void Start () {
        StartPlay();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void StartPlay()
    {
        StartCoroutine(PlayPicture());
    }
    IEnumerator PlayPicture()
    {
        int index = 0;
        while (index < firePictures.Length)
        {
            renderer.material.mainTexture = firePictures[index];
            yield return new WaitForSeconds(0.1f);
            index++;
            if (index >= firePictures.Length)
            {
                index = 0;
            }
        }
    }
}
