/*
 * A behaviour whose Start and Update are both empty, so it does nothing.
 */
using UnityEngine;

public class CheckpointOB : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
