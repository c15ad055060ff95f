/*
 * Keeps the attached GameObject alive across scene loads from its Awake onward.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {
	void Awake(){
		DontDestroyOnLoad (gameObject);
	}
}
