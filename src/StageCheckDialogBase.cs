/*
 * MonoBehaviour whose Start and Update are empty.
 */
using UnityEngine;

public class StageCheckDialogBase : MonoBehaviour 
{
	void Start () 
	{
		
	}
	
	void Update () 
	{
	
	}
}
