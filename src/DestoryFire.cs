/*
 * Trigger handler on a fire: contact with the collider named Cloth ends the game, saves a tying or
 * higher score as Best and starts the burn sequence.
 */
using UnityEngine;

public class DestoryFire : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter (Collider c)
	{
        if (c.name == "Cloth")
        {
            print("game over");
            Manager.instance.isOver = true;
			
			// PlayerBestScore
			int score = int.Parse(Manager.instance.Score.text);
			if (score >= PlayerPrefs.GetInt("Best", 0))
			{
				PlayerPrefs.SetInt("Best", score);
			}
			
			StartCoroutine(Manager.instance.PlayClothBurning());
        }
	}
	void OnTriggerExit(Collider c)
	{
		if (c.name == "DestoryCollider")
		{
			// Removes the parent, taking the fire's whole hierarchy with it.
			Destroy(gameObject.transform.parent.gameObject);
		}
	}
}
