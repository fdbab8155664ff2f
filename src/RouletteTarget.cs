using UnityEngine;

public class RouletteTarget : MonoBehaviour
{
	public GameObject itemObject;
	public UISprite   itemSprite;
	public UILabel    itemNum;
	public UI2DSprite frameSprite;
	Vector3 rot;
    
    
    // Use this for initialization
	void Start ()
    {
	}
	
    // Update is called once per frame
	void Update ()
    {
		itemObject.gameObject.transform.eulerAngles = Vector3.zero;
	}
}
