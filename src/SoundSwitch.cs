/*
 * Toggles the global sound mute from a button and remembers the choice in PlayerPrefs. The sprite
 * and a speech balloon show the new state.
 */
using UnityEngine;

public class SoundSwitch : MonoBehaviour 
{
	[SerializeField]
	private UISprite sprite;
	[SerializeField]
	private bool bgm;
	[SerializeField]
	private bool se;
	[SerializeField]
	private Animator baloonAnim;
	[SerializeField]
	private UILabel baloonLabel;

	private string bgmSave = "bgmSave";
	
	/// <summary>
	/// Stores 0 for sound on and 1 for off; PlayerPrefs.GetInt returns 0 for a missing key, so
	/// sound starts as on.
	/// </summary>
	public int BGMSave
	{ 
		get
		{
			return PlayerPrefs.GetInt(this.bgmSave);
		}

		set
		{
			PlayerPrefs.SetInt(this.bgmSave, value);
		}
	}

	private void OnValidate()
	{
		// Keeps bgm and se mutually exclusive in the inspector; if both are ticked, bgm wins.
		if (bgm) se = false;
		if (se) bgm = false;
	}

	private void OnEnable()
	{
		if (bgm)
		{
			if (this.BGMSave == 0)
			{
				sprite.spriteName = "bt_bgm";
			}
			else
			{
				sprite.spriteName = "bt_bgm_off";
			}
		}
		baloonAnim.enabled = false;
		// Hides the balloon by scaling it to zero until PlayBaloon starts its animation.
		baloonAnim.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
	}

	private void OnClick()
	{
		if (bgm)
		{
			if (!SoundManager.Mute)
			{
				SoundManager.Mute = true;
				sprite.spriteName = "bt_bgm_off";
				this.BGMSave = 1;
				if(Utility.Japanese)
				{
					this.PlayBaloon("サウンドを\nオフにしました");
				}
				else
				{
					this.PlayBaloon("Off Sound.");
				}
			}
			else if (SoundManager.Mute)
			{
				SoundManager.Mute = false;
				sprite.spriteName = "bt_bgm";
				this.BGMSave = 0;
				if(Utility.Japanese)
				{
					this.PlayBaloon("サウンドを\nオンにしました");
				}
				else
				{
					this.PlayBaloon("On Sound.");
				}
			}
		}
	}

	private void PlayBaloon(string str)
	{
		this.baloonLabel.text = str;
		this.baloonAnim.enabled = true;
		// Restarts the balloon animation from time 0 on each click, even while it is still
		// playing.
		this.baloonAnim.Play("Talk Baloon", 0, 0.0f);
	}
}
