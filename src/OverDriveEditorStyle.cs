/*
 * A serializable set of GUI styles that differ only in normal text colour: the scene name style is
 * red and the others are yellow.
 */
using UnityEngine;

[System.Serializable]
public class OverDriveEditorStyle
{
	public int i = 1;
	public GUIStyle CurrentLevelNameStyle = new GUIStyle(){ normal = new GUIStyleState(){ textColor = Color.yellow } };
	public GUIStyle SceneNameStyle = new GUIStyle(){ normal = new GUIStyleState(){ textColor = Color.red } };
	public GUIStyle WaveNameStyle = new GUIStyle(){ normal = new GUIStyleState(){ textColor = Color.yellow } };
	public GUIStyle SpawnPoinNameStyle = new GUIStyle(){ normal = new GUIStyleState(){ textColor = Color.yellow } };
	public GUIStyle BGScene = new GUIStyle(){ normal = new GUIStyleState(){ textColor = Color.yellow } };
}
