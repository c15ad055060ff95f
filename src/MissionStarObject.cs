/*
 * Holds a star id string and an isget flag valued 0 or 1.
 */
using UnityEngine;

public class MissionStarObject {
	public string id;
	public int isget;//0  1
	public MissionStarObject(){
	}
}
