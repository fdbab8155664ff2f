/*
 * Sets a label's text to one of two Inspector strings according to LanguageManager.Language: 1
 * picks jp, 2 picks us, and any other value leaves the text as it is. In play mode this runs on
 * every enable with the static Country. In the editor it runs on each Inspector change.
 */
using UnityEngine;

namespace Cross
{
	[ExecuteInEditMode]
	public class NGUILabelLocalization : MonoBehaviour
	{
		[SerializeField]
		private UILabel label;

		[SerializeField]
		private CountryCode country;

		[SerializeField]
		private string jp = string.Empty;

		[SerializeField]
		private string us = string.Empty;

		public static CountryCode Country
		{
			get;
			set;
		}

		private void Awake()
		{
			if(Application.isPlaying) return;
			if(label == null) label = GetComponent<UILabel>();
		}
		
		private void OnEnable()
		{
			if(Application.isPlaying == false) return;
			
			Set(Country);
		}
		
		private void OnValidate()
		{
			Set();
		}

		private void Set()
		{
			Set(country);
		}

		private void Set(CountryCode country)
		{
			// The stored field is overwritten even when no label is assigned.
			this.country = country;

			if(label == null) return;

			switch(LanguageManager.Language)
			{
			case 1: label.text = jp; break;
			case 2: label.text = us; break;
			}
		}
	}
}
