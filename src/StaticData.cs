/*
 * Texture choices kept in static storage; Manager and GameTutorial use them as array indices.
 */
using UnityEngine;

public class StaticData {

	public static int ClothIndex {
		get;
		set;
	}
	
	public static int BGIndex {
		get;
		set;
	}
}
