/*
 * Shows the tap sprite only while ufo sits at local position (126, -255, 0), using Unity's
 * approximate Vector3 equality.
 */
using UnityEngine;

public class TapIcon : MonoBehaviour 
{
	[SerializeField]
	private GameObject ufo;
	[SerializeField]
	private UISprite sprite;
	
	// Update is called once per frame
	void Update () 
	{
        if (ufo.transform.localPosition == new Vector3(126,-255,0))
        {
            sprite.enabled = true;
        }
        else
        {
            sprite.enabled = false;
        }

	}
}
