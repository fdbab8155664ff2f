/*
 * Click handler that opens the offer wall through TapjoyPlugin.ShowOffers.
 */
using UnityEngine;

public class TapjoyShowOfferButton : MonoBehaviour {
	
	void OnClick()
	{
		TapjoyPlugin.ShowOffers();
	}
}
