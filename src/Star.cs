/*
 * Animates one result star and its sparkles. Objects named Star1, Star2 and Star3 switch from
 * "star_2" to "star_1" once the externally set Timer, which counts down, falls below 1.5, 1.3 and
 * 1.1. Star2 and Star3 also need Secondflg or Thirdflg set. On switching, a star bursts 20 copies
 * of effect and starts its animator, then spawns random clearStarEffect sparkles. A star with a
 * reviewDialog also counts plays for the review prompt once per enable.
 */
using UnityEngine;

public class Star : MonoBehaviour
{	
	[SerializeField]
	private UISprite sprite;
	[SerializeField]
	private Animator anim;
	[SerializeField]
	private GameObject effect;
	[SerializeField]
	private float timer;
	[SerializeField]
	private bool secondflg;
	[SerializeField]
	private bool thirdflg;
	[SerializeField]
	private ReviewDialog reviewDialog;
	[SerializeField]
	private GameObject clearStarEffect;
	[SerializeField]
	private LevelManager levelManager;
	
	private bool review;		//trueの時、アプリレビュー画面が現れる前提条件が満たされている
	/// <summary>
	/// Starts at 0, so the first sparkle appears on the first lit frame and later ones follow every
	/// 0.1–1.0 seconds.
	/// </summary>
	private float clearTimer;

	//プロパティ
	public float Timer
	{
		get{ return timer; }
		set{ timer = value; }
	}

	public bool Secondflg
	{
		get{ return secondflg; }
		set{ secondflg = value; }
	}

	public bool Thirdflg
	{
		get{ return thirdflg; }
		set{ thirdflg = value; }
	}

	//メソッド

	void OnEnable(){
		// Resets the unlit frame on each enable. The Star1 branch relies on the sprite name alone
		// to fire only once per showing.
		sprite.spriteName = "star_2";
		review = false; 		// アプリレビュー用
	}
	void Update () {
		Timer -= Time.deltaTime;
		//タイマーでstarGenerateを呼び出している
		if(this.gameObject.name == "Star2" && sprite.spriteName == "star_2" && secondflg){ 	//10個ならば第一ステップのタイマー(２つ目の星)が発動する
			if(Timer < 1.3f){
				StarGenerate();
				sprite.spriteName = "star_1";
				// Clearing the flag stops this branch from firing again.
				secondflg = false;
				anim.enabled = true;
			}
		}
		else if(this.gameObject.name == "Star3" && sprite.spriteName == "star_2" && thirdflg){ 	//30個ならば第二ステップのタイマー(３つ目の星)が発動する
			if(Timer < 1.1f){
				StarGenerate();
				sprite.spriteName = "star_1";
				thirdflg = false;
				anim.enabled = true;
			}
		}
		else if(this.gameObject.name == "Star1" && sprite.spriteName == "star_2"&& Timer < 1.5f){ //0個の時の処理を持ったタイマー(１つ目の星)
			StarGenerate();
			sprite.spriteName = "star_1";
			anim.enabled = true;
		}

		//--------------------------------- アプリレビュー用 -------------------------------
		if(reviewDialog != null && timer < 1.1f && !review){
				AppRate();
				review = true;
				levelManager.SetInitialize();
		}


		if(sprite.spriteName == "star_1"){
			clearTimer -= Time.deltaTime;
			if(clearTimer < 0)
			{
				EffectGenerate();
				clearTimer = Random.Range(0.1f,1.0f);
			}
		}
	}

	private void StarGenerate(){
		for (int i = 0; i < 20; i++) {
			GameObject star = Instantiate(effect)as GameObject;
			star.transform.parent = effect.transform.parent;
			star.transform.localScale = new Vector3(1, 1, 1);
			star.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y, 0);
			star.gameObject.SetActive(true);
		}
	}
	private void EffectGenerate(){
		int count = UnityEngine.Random.Range(1, 2);
		for (int i = 0; i < count; i++) {
			int x = UnityEngine.Random.Range(-30, 30);
			int y = UnityEngine.Random.Range(-30, 30);
			float scale = UnityEngine.Random.Range(0.2f, 1.0f);

			// Sparkles are children of the star, placed within -30..29 local units at a random
			// scale of 0.2–1.0 and a random rotation.
			GameObject star = Instantiate(clearStarEffect)as GameObject;
			star.transform.parent = transform;
			star.transform.localScale = new Vector3(scale, scale, scale);
			star.transform.localPosition = new Vector3(x, y, 0);
			star.transform.localRotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(-360f,360f));
			star.gameObject.SetActive(true);

		}
	}

	//--------------------------------- アプリレビュー用 -------------------------------
	private void AppRate(){
		//ゲームセーブごとにappRateSaveを加算する。
		if(PlayerPrefs.GetInt("appRateFlg") == 0){
			PlayerPrefs.SetInt("appRateSave",PlayerPrefs.GetInt("appRateSave")+1);
		}
		PlayerPrefs.Save();
		//15回遊んだら表示
		if(PlayerPrefs.GetInt("appRateSave") == 15 || GameManager.StageId == 9){
				if(PlayerPrefs.GetInt("appRateFlg") == 0){
					reviewDialog.Show();  //この命令で画面に出てくる
					PlayerPrefs.Save();
				}
		}
	}

}
