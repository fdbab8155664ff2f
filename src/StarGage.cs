/*
 * Grows the star gauge width toward the score. At 0.1 s after enable it zeroes the bar and sets
 * the leverage to 160 / Star3, retrying every frame while stageJudge is null or Star3 is 0. From
 * 1.1 s on, starGageLength climbs toward Score.Count by 1, 10 or 30 per step depending on the gap,
 * and the width becomes starGageLength * leverage.
 */
using UnityEngine;

public class StarGage : MonoBehaviour 
{
	[SerializeField]
	private CellManager cellManager;
	[SerializeField]
	private UISprite sprite;
	
	private float starGageLength;	//かっこは関係なし、スライダーの最大数
	private float starGageLeverage;	//1つ歩進どれくらい伸びるのかを表した変数
	/// <summary>
	/// Static, so its value is shared across every StarGage.
	/// </summary>
	public static float Dimensions;		//Dimensions=大きさ
	private float timer;
	private float firstTimer;
	private bool firstFlg;
	public float star3PositionY;
	
	void OnEnable(){
		firstFlg = true;
		timer = 0.1f; //バーが伸びるスピード
		firstTimer = 0.1f;
	}

	// 歩き始めるときのStarGage最初の長さを設定する処理
	void Update () { 	//UIのバーの縦軸や横軸の長さを伸ばす処理
		firstTimer -= Time.deltaTime;
		if(firstTimer < 0 && firstFlg){ //最初だけ引かれた長さが設定される
			sprite.SetDimensions(0, 26);
			Dimensions = 160;// StageBにおいてはdimensionsの長さは160
			if(cellManager.stageJudge == null || cellManager.stageJudge.Star3 == 0)
			{
				return;
			}
		    starGageLeverage = Dimensions / cellManager.stageJudge.Star3;  //Dimensionsに対して100の時の割合
			starGageLength = 0;//現在の星の个数
			firstFlg = false;
			// For example, Star3 120 gives a leverage of about 1.33, and Star2 60 gives 80.
			star3PositionY = cellManager.stageJudge.Star2 *	starGageLeverage;
		}
		if(firstTimer < -1 && !firstFlg){
			if(Dimensions < 160 && cellManager.stageJudge != null && starGageLength < cellManager.stageJudge.Score.Count){
				timer -= Time.deltaTime;
				if(timer < 0){
					if(cellManager.stageJudge.Score.Count - starGageLength < 10){
						starGageLength ++;

					}
					else if(cellManager.stageJudge.Score.Count - starGageLength >= 10 && cellManager.stageJudge.Score.Count - starGageLength < 30){
						starGageLength += 10;

					}
					else if(cellManager.stageJudge.Score.Count - starGageLength >= 30){
						starGageLength += 30;
					}
					timer = 0.000001f;
				}
			}
			Dimensions = starGageLength * starGageLeverage;
			sprite.SetDimensions((int)Dimensions, 26);
		}
	}
}
