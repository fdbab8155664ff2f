/*
 * UI button that posts text through TwitterManager or LineManager, depending on twitterOnly. The
 * text comes from the label when InputFlag is set and from the text field otherwise. When the
 * chosen app is missing, it shows a localized error and taps obo instead. On success the manager
 * messages back TweetSuccses, which forwards methodName to target.
 */
using UnityEngine;
using System.Collections.Generic;

using Cross.Android;

public class NormalTweetButton : MonoBehaviour {
	
	public UILabel textLabel;
	
	public UIInput input;
	public string text;
	
	public bool InputFlag=true;
	
	public OpenButtonOriginal obo;
	
	public UILabel errorLabel;
	
	public GameObject target;
	
	public string methodName;
	
	public bool twitterOnly = false;

	public List<UISprite>socialIconList = new List<UISprite>();
	
	void Start()
	{
		if(InputFlag==true)
		{
			input.value = text;
			textLabel.text = text;
		}
	}
	
	
	protected void OnClick()
	{
		if (!Application.isPlaying)
			return;

		if(!TwitterManager.IsExistApplication && twitterOnly ||  !LineManager.IsExistApplication && !twitterOnly)
		{
			errorLabel.text =Utility.Japanese ? "インストールしてないよ！" : "Not installed!" ;
			obo.ButtonTap();
			
			return;
		}
		if (twitterOnly)
		{
			if (InputFlag)
				TwitterManager.Tweet(textLabel.text, gameObject, "TweetSuccses");
			else
				TwitterManager.Tweet(text, gameObject, "TweetSuccses");
		}
		else
		{
			if (InputFlag)
				LineManager.SendMessage(textLabel.text, gameObject, "TweetSuccses");
			else
				LineManager.SendMessage(text, gameObject, "TweetSuccses");
			
		}
	}
	void TweetSuccses()
	{
		if (target != null && methodName != string.Empty)
			target.SendMessage(methodName);
	}
}
