/*
 * Runs a bonus roulette wheel. CreateTarget builds categoryList from the built-in prize table,
 * clones one RouletteTarget per segment and drops the pieces in with tweens; once every tween has
 * finished, rouletteOkFlag enables the start button. CatStart draws a prize by weight and sets
 * rotPrizeZ, the spin distance before braking. Update turns the board each frame, highlights the
 * segment under the pointer, flicks the finger and slows to a stop, then opens a result window or,
 * on the replay, grants the prize at once. GetItem adds the prize to user row 0 and logs it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Cross.WebService.DataType;
using Cross.WebService;

public class RouletteManager : MonoBehaviour
{
    /// <summary>
    /// One row of the prize table. r_id picks the roulette, weight is the draw weight, e_cat picks
    /// the reward kind (1 adds to Money, anything else to Stamina, see GetItem) and e_vol is the
    /// amount.
    /// </summary>
    [System.Serializable]
    public class RouletteList
    {
        public int    id;
        public int    r_id;
        public string name;
        public int    weight;
        public int    e_cat;
        public int    e_id;
        public int    e_vol;

        public RouletteList(int id, int r_id, string name, int weight, int e_cat, int e_id, int e_vol)
        {
            this.id     = id;
            this.r_id   = r_id;
            this.name   = name;
            this.weight = weight;
            this.e_cat  = e_cat;
            this.e_id   = e_id;
            this.e_vol  = e_vol;
        }
    }

    /// <summary>
    /// Static, so the 2D or 3D layout chosen by Change3D carries over to later instances.
    /// </summary>
    private static bool board3DFlag = true;
    /// <summary>
    /// Each drop tween starts at local y 400 and lasts 2 s. Each segment's pieces start 0.1 s later
    /// than the previous segment's.
    /// </summary>
    const float FallTime   = 2.0f;
    const float FallTop    = 400.0f;
    const float FallDelay  = 0.1f;

    /// <summary>
    /// Rebuilt by CreateTarget; indices match targetList and the order of the segments around the
    /// wheel.
    /// </summary>
    public List<Category> categoryList;

    /// <summary>
    /// When true, every segment is drawn the same size (1/count of the circle), while the draw in
    /// CatStart still uses the weights. When false, each arc is percentage/100 of the circle.
    /// </summary>
    public static bool  DispPercentageEqualFlag = true;
    public OpenButtonOriginal     getItemWindow;
    public OpenButtonOriginal     getItemWindowfirstOpen;
    public CloseButtonOriginal    getItemWindowfirstClose;
    public UISprite         getItemSprite;
    public UISprite         getItemSpritefirst;
    public UILabel          getItemNumLabel;
    public UILabel          getItemNumLabelfirst;
    public BoxCollider      startButtonCollider;
    public GameObject       baloon;
    public UILabel          baloonLabel;
	public RouletteTarget    targetBase;
    public List<RouletteTarget>   targetList;
    public UISprite         finger;
    public GameObject       board;
    /// <summary>
    /// Static; while true the roulette button is shown, and CatStart clears it when a spin starts.
    /// </summary>
    public static bool      RouletteBonusFlag = false;
    public static string    RoulettePrize;
    public int    targetNo          = 0;
    public int    prizeNo;
    public float  randomPercentage;
    public float  rotPrizeZ;
    public float  rotTotal;
    public bool   minusStart;
    /// <summary>
    /// rotSpeed is in degrees per frame; rotFrame is the number of frames the braking takes to
    /// bring it to zero.
    /// </summary>
    public float  rotSpeed          = 20.0f;
    public float  rotSpeedBuff      = 20.0f;
    public float  minusSpeed        = -0.1f;
    public float  rotFrame          = 300;
    public float  fingerTime        = 0.2f;
    public float  fingerMove        = 25.0f;
    public float  fingerRotZ;
    public float  timeMin           = 0.05f;
    public float  moveMin           = 10.0f;
    public bool   RouletteFlag      = false;
    /// <summary>
    /// Setting true derives the braking step from the current rotSpeed. For example 20/300 gives
    /// minusSpeed of about -0.0667, so the wheel stops about 300 frames after braking begins.
    /// CatStart therefore sets rotSpeed before this flag.
    /// </summary>
    public bool   rouletteFlag
    {
        get
        {
            return RouletteFlag;
        }
        set
        {
            RouletteFlag = value;
            if(value)
            {
                minusSpeed = -rotSpeed / rotFrame;
                rotSpeedBuff = rotSpeed;
            }
        }
    }
    public NormalTweetButton tweetButton;
    /// <summary>
    /// Set by TwitterSuccsess; when true, the next stop grants the prize directly through
    /// EnterItemOnce(true).
    /// </summary>
    bool   replay   = false;
    /// <summary>
    /// Guards GetItem(bool). It is never reset in this class, so only the first call grants and
    /// logs a prize.
    /// </summary>
    bool   getItemFlg = false;
    /// <summary>
    /// True once every drop tween has ended, and cleared when the wheel stops. While true and not
    /// spinning, the balloon and the start collider are on.
    /// </summary>
    public bool   rouletteOkFlag   = false;
    /// <summary>
    /// While true, CreateTarget skips the rebuild and only replays the drop animation.
    /// </summary>
    public bool   createFlag       = false;

    /// <summary>
    /// Weights add up to 3+30+3+30+3+20+1+10 = 100, so they act as percentages for the draw in
    /// CatStart between 0 and 100.
    /// </summary>
    List<RouletteList> roulette_list  = new List<RouletteList>()
    {
                        //id r_id  name              weight e_cat e_id e_vol
         new RouletteList( 1 ,  1 ,  "レインボースター" ,   3 ,   1 ,   1 ,   1 ),
         new RouletteList( 2 ,  1 ,  "ライフ"          ,  30 ,   2 ,   1 ,   1 ),
         new RouletteList( 3 ,  1 ,  "レインボースター" ,   3 ,   1 ,   1 ,   1 ),
         new RouletteList( 4 ,  1 ,  "ライフ"          ,  30 ,   2 ,   1 ,   1 ),
         new RouletteList( 5 ,  1 ,  "レインボースター" ,   3 ,   1 ,   1 ,   1 ),
         new RouletteList( 6 ,  1 ,  "ライフ"          ,  20 ,   2 ,   1 ,   2 ),
         new RouletteList( 7 ,  1 ,  "レインボースター" ,   1 ,   1 ,   1 ,   3 ),
         new RouletteList( 8 ,  1 ,  "ライフ"          ,  10 ,   2 ,   1 ,   3 )
    } ;
    /// <summary>
    /// Radius, in local units, at which each segment's item icon is placed from the board's center.
    /// </summary>
    public float  distance = 65.0f;
    Vector3  pos;
    Vector3  rot;

    Vector3  board3DRot  = new Vector3(66.0f , 0.0f , 0.0f);
    Vector3  cat3DPos    = new Vector3(0.0f  , -62.0f, -1000.0f);
    Vector3  cat2DPos    = new Vector3(0.0f  , -145.0f, -1000.0f);
    Vector3  finger3DPos = new Vector3(-6.0f , 60.0f, 0.0f);
    Vector3  finger2DPos = new Vector3(-6.0f , 220.0f, 0.0f);
    Vector3  baloon3DPos = new Vector3(0.0f  , -155.0f, 0.0f);
    Vector3  baloon2DPos = new Vector3(0.0f  , -250.0f, 0.0f);
    /// <summary>
    /// Number of drop tweens still running; FallTween adds one and FallTweenEnd removes one.
    /// </summary>
    int      fallCount = 0;

    public GameObject activeFalseObject;
    public GameObject fillterPanelObject;

    void Start()
    {
        // Sets the share text for the tweet button in Japanese or English.
        tweetButton.text = Utility.Japanese ? "パズリアンズをいっしょにあそびませんか？\n\nAndroid\nhttp://share.example/puzzliens\n\n#puzzliens_game" : "Do not you play with puzzliens ?\n\nAndroid\nhttp://share.example/puzzliens\n\n#puzzliens_game";
    }
    public GameObject  rouletteButtonObject    ;
    public UILabel rouletteButtonLabel;



	void Update()
	{


        // The balloon, the start collider and the labels are set every frame, before the early
        // return, so they stay current while the wheel is idle.
        baloon.SetActive(rouletteFlag == false  &&  rouletteOkFlag);

        rouletteButtonObject.SetActive(RouletteBonusFlag);

		if(startButtonCollider != null)
		{
        	startButtonCollider.enabled = rouletteFlag == false  &&  rouletteOkFlag;
		}

        if(Utility.Japanese)
        {
            baloonLabel.text = "タップ！";
            rouletteButtonLabel.text = "1日1回！";
        }
        else
        {
            baloonLabel.text = "Tap!";
            rouletteButtonLabel.text = "Once a day";
        }

        if(rouletteFlag == false) return;

        // Vector3.back lowers the local z angle by rotSpeed each frame, and rotTotal adds up the
        // spin in degrees.
        board.transform.localEulerAngles += Vector3.back * rotSpeed;
        
        rotTotal += rotSpeed;

        // z is truncated to one decimal, and 0 is mapped to 360 so that targetZ becomes 0 and
        // selects segment 0 instead of the last one. targetZ is the pointer's position as a
        // fraction of the circle; z 100 gives 1 - 100/360 = 0.722, which with 8 equal segments of
        // 0.125 falls in segment 5 (0.625 to 0.75).
        double wZ = ToRoundDown(board.transform.localEulerAngles.z,1);
        if(wZ == 0) wZ = 360;

        float before   = 0;
        float buff     = 0;
        double targetZ  = 1.0d - (wZ / 360.0d);
        float equalPercentage = GetEqualPercentage(1.0f);

        int oldTargetNo = targetNo;

        for(int ii=0;ii<categoryList.Count;ii++)
        {
            if(categoryList[ii] == null) continue;
            
            before = buff;
            
            if(DispPercentageEqualFlag)
            {
                buff += equalPercentage;
            }
            else
            {
                buff += (categoryList[ii].percentage / 100.0f);
            }
            
            // The last upper bound is forced to 1 so that float rounding leaves no gap at the end
            // of the circle.
            if(ii == categoryList.Count-1)
            {
                buff = 1.0f;
            }
            
            // Both ends of the range are inclusive, so on an exact boundary the later segment
            // wins, because targetNo is overwritten. The chosen segment's item is scaled to 1.5
            // times the template and all others go back to the template's scale.
            if(targetZ >= before
              &&targetZ <= buff)
            {
                targetList[ii].itemObject.transform.localScale = targetBase.itemObject.transform.localScale*1.5f;
                targetNo = ii;
            }
            else
            {
                targetList[ii].itemObject.transform.localScale = targetBase.itemObject.transform.localScale;
            }
        }

		// Braking starts once rotTotal reaches rotPrizeZ. On the first such frame the board turns
		// by rotSpeed minus the overshoot (speed 20 and rotTotal 1010 against 1000 add 10
		// degrees), and rotTotal does not count this turn. After that, each frame lowers rotSpeed
		// by minusSpeed.
		if(rotTotal >= rotPrizeZ)
		{
			if(minusStart == false)
			{
				minusStart = true;
				board.transform.localEulerAngles += Vector3.back * (rotSpeed - (rotTotal - rotPrizeZ));
			}

				rotSpeed += minusSpeed;
		}
		// On stop both flags are cleared and z is snapped to the truncated wZ. The first spin
		// opens the first result window without granting; granting follows through EnterItem or
		// through EndAnime and EndFinish.
		if(rotSpeed <= 0) 
		{
			rouletteFlag = false;
            rouletteOkFlag = false;
			rot = board.transform.localEulerAngles;
			rot.z = (float)wZ;
			board.transform.localEulerAngles = rot;

            if(replay == false)
            {
                getItemSpritefirst.spriteName = SetSpriteName(categoryList[targetNo].presentId);
                getItemNumLabelfirst.text = "x" + categoryList[targetNo].itemNum;

                getItemWindowfirstOpen.ButtonTap();
            }
            else
            {
                EnterItemOnce(true);
            }
		}
        // When the segment changes, the finger turns fingerMove/speed degrees over
        // fingerTime/speed seconds, with speeds below 1 counted as 1. The result is raised to at
        // least moveMin and timeMin: speed 20 gives 1.25 degrees, raised to 10, and 0.01 s, raised
        // to 0.05. ReturnFinger runs on completion.
        if(targetNo != oldTargetNo)
        {
            float wAdj = rotSpeed < 1.0f ? 1.0f : rotSpeed;
            float wAngle = fingerMove / wAdj;
            float wTime  = fingerTime / wAdj;

            if(wTime < timeMin) wTime = timeMin;
            if(wAngle < moveMin) wAngle = moveMin;
            
            iTween.RotateTo(finger.gameObject,iTween.Hash(
                                "z",fingerRotZ + wAngle,
                                "islocal",true,
                                "time",wTime,
                                "easetype",iTween.EaseType.easeOutBack,
                                "oncompletetarget",this.gameObject,
                                "oncomplete","ReturnFinger"));
        }
    }

    //----------------------------------------
    // 均等かどうかで計算値を取得
    //----------------------------------------
    private float GetEqualPercentage(float defaultValue)
    {
        // Divides defaultValue by the segment count only when the equal flag is set and the list
        // is not empty; otherwise it returns the value unchanged. With 8 segments, 1.0 gives 0.125
        // and 100 gives 12.5.
        float tmp = defaultValue;
        if(DispPercentageEqualFlag
          &&categoryList != null && categoryList.Count >0)
        {
            tmp /= categoryList.Count;
        }

        return tmp;
    }
    
    void ReturnFinger()
    {
        // Uses the same speed-scaled timing as the flick to rotate the finger back to the rest
        // angle fingerRotZ taken in CreateTarget.
        float wAdj = rotSpeed < 1.0f ? 1.0f : rotSpeed;
        float time = fingerTime / wAdj;
        
        if(time < timeMin) time = timeMin;
        
        iTween.RotateTo(finger.gameObject,iTween.Hash(
                            "z",fingerRotZ,
                            "islocal",true,
                            "time",time,
                            "easetype",iTween.EaseType.easeOutBack));

    }

    private void OnValidate()
    {
        // After an inspector edit while spinning, assigning true again through the property
        // recomputes minusSpeed and rotSpeedBuff from the new rotSpeed.
        if(rouletteFlag && rotSpeed > 0)
        {
            rouletteFlag = true;
        }
    }

    void GetItem(bool sceneLoadFlag)
    {
        // Grants the prize of the segment at targetNo and logs it. wNum is the total after
        // granting, so wNum minus itemNum is the amount before: Money 7 with 3 won logs 7 and 10.
        if(getItemFlg == true) return;
        
        getItemFlg = true;

        int wNum = GetItem(categoryList[targetNo].presentId,categoryList[targetNo].itemNum);

		Cross.WebService.Service.InsertCommonHistory(5,Utility.GenerateId,null,null,categoryList[targetNo].presentId,categoryList[targetNo].itemNum,wNum - categoryList[targetNo].itemNum,wNum,categoryList[targetNo].id,(int)(categoryList[targetNo].percentage));
    }
    
    public static double ToRoundDown(double dValue, int iDigits)
    {
        // Truncates toward zero at iDigits decimals: 123.456 with 1 gives 123.4, and -1.25 gives
        // Ceiling(-12.5)/10 = -1.2.
        double dCoef = System.Math.Pow(10, iDigits);
        
        return dValue > 0 ? System.Math.Floor(dValue * dCoef) / dCoef :
        System.Math.Ceiling(dValue * dCoef) / dCoef;
    }

    public void EndAnime()
    {
        // Shrinks the panel's y scale to 0 over 0.5 s. EndFinish then hides the panels and grants
        // the prize; TouchStart and TwitterSuccsess set the scale back to one.
        iTween.ScaleTo(activeFalseObject,iTween.Hash(
                                        "y",0,
                                        "islocal",true,
                                        "time",0.5f,
                                        "easetype",iTween.EaseType.easeInBack,
                                        "oncompletetarget",this.gameObject,
                                        "oncomplete","EndFinish"));

    }
    private void EndFinish()
    {
        activeFalseObject.SetActive(false);
        fillterPanelObject.SetActive(false);
        GetItem(true);
    }

    //ルーレット作成【テーブルで上書きするところ】
    public void CreateTarget(int rouletteNum)
    {
        // The rebuild runs only while createFlag is false, and only TwitterSuccsess clears it
        // again. The drop animation and the resetting of highlights after this block run on every
        // call.
        if(createFlag == false)
        {
            createFlag = true;

			RouletteTarget targetData;

			// The template is active only while it is being cloned and is hidden again after the
			// loop.
			targetBase.gameObject.SetActive(true);

            fallCount = 0;

            // The finger's current z becomes the rest angle that ReturnFinger tweens back to.
            fingerRotZ = finger.transform.localEulerAngles.z;

            for(int ii=0;ii<targetList.Count;ii++)
            {
				Destroy(targetList[ii].gameObject);
            }

            targetList.Clear();

            
            if(roulette_list != null
              && roulette_list.Count > 0)
            {
                categoryList.Clear();
                Category category;
                for(int ii=0,max=roulette_list.Count;ii<max;ii++)
                {
                    if(roulette_list[ii] == null) continue;
                    // Only rows whose r_id equals rouletteNum are used, and each row's weight is
                    // copied into percentage.
                    if(rouletteNum != roulette_list[ii].r_id) continue;
                    
                    category            = new Category();
                    category.id         = roulette_list[ii].id;
                    category.r_id       = roulette_list[ii].r_id;
                    category.presentId  = roulette_list[ii].e_cat;
                    category.itemId     = roulette_list[ii].e_id;
                    category.itemNum    = roulette_list[ii].e_vol;
                    category.percentage = roulette_list[ii].weight;

                    categoryList.Add(category);
                }
            }
            float before   = 0;
            float buff     = 0;

            float percentage      = GetEqualPercentage(1.0f);
            double deg;
            
            for(int ii=0,max=categoryList.Count; ii<max; ii++)
            {
                if(categoryList[ii] == null) continue;
                
                targetData = GameObject.Instantiate(targetBase) as RouletteTarget;
                
				targetData.transform.parent        = targetBase.transform.parent;
				targetData.transform.localPosition = targetBase.transform.localPosition;
				targetData.transform.localScale    = targetBase.transform.localScale;
				targetData.transform.localEulerAngles    = targetBase.transform.localEulerAngles;
                
                before = buff;

                if(DispPercentageEqualFlag)
                {
                    buff += percentage;
                }
                else
                {
                    buff += (categoryList[ii].percentage / 100.0f);
                }
                
                if(ii == max-1)
                {
                    buff = 1.0f;
                }
                
                targetData.itemSprite.spriteName = SetSpriteName(categoryList[ii].presentId);
                
                // Each segment's fillAmount is its cumulative end, and its depth is one lower than
                // the segment before. Each earlier, shorter fill lies on top, so only the slice
                // between before and buff of each sprite shows. Odd-indexed segments are tinted
                // orange so neighbors alternate in color.
                targetData.frameSprite.depth     = targetBase.frameSprite.depth - ii - 1;
                targetData.frameSprite.fillAmount = buff;
                
                if(ii%2 == 1)
                {
                    targetData.frameSprite.color = new Color(1.0f,0.64f,0.25f);
                }
                targetData.itemNum.text     = "x" + categoryList[ii].itemNum;

                // The angle is the segment's midpoint as a fraction of the circle, times 360, plus
                // 90, in radians. With 8 equal segments, segment 0 has its midpoint at 0.0625,
                // giving 112.5 degrees and an icon at about (-24.9, 60.1) for radius 65.
                deg = System.Math.PI * (360*(before + ((buff - before)/2.0f)) +90.0f)/180.0f;

                pos.x = (float)System.Math.Cos(deg)*distance;
                pos.y = (float)System.Math.Sin(deg)*distance;
                pos.z = 0;
                
                targetData.itemObject.gameObject.transform.localPosition = pos;
                
                targetData.gameObject.SetActive(true);

                targetList.Add(targetData);
            }

			targetBase.gameObject.SetActive(false);

        }

        // Each segment drops its sprite and its label with delay (ii+1)*0.1 s, and the board and
        // finger drop without delay. 8 segments give fallCount 18, and rouletteOkFlag is set after
        // the last of those tweens ends.
        for(int ii=0,max=targetList.Count;ii<max;ii++)
        {
            if(targetList[ii] == null) continue;
            
            FallTween(targetList[ii].itemSprite.gameObject,(ii+1)*FallDelay,iTween.EaseType.easeOutBounce);
            FallTween(targetList[ii].itemNum.gameObject,(ii+1)*FallDelay,iTween.EaseType.easeOutBounce);
        }
        FallTween(board.gameObject,0,iTween.EaseType.easeOutBack);
        FallTween(finger.gameObject,0,iTween.EaseType.easeOutBack);

        for(int ii=0,max=targetList.Count;ii<max;ii++)
        {
            if(targetList[ii] == null) continue;
            targetList[ii].itemObject.transform.localScale = targetBase.itemObject.transform.localScale;
        }

    }
    
    private void FallTween(GameObject target,float delay,iTween.EaseType easeType)
    {
        // Lifts the target to y FallTop at once, then tweens it back to its saved y, counting one
        // pending tween.
        fallCount++;
        
        float savePos = target.transform.localPosition.y;
        pos = target.transform.localPosition;
        
        pos.y = FallTop;
        target.transform.localPosition = pos;
        
        iTween.MoveTo(target,iTween.Hash(
            "y",savePos,
            "islocal",true,
            "time",FallTime,
            "delay",delay,
            "easetype",easeType,
            "oncompletetarget",this.gameObject,
            "oncomplete","FallTweenEnd"));
        
    }
    private void FallTweenEnd()
    {
        fallCount--;
        
        // Allows spinning only once every drop tween started by CreateTarget has reported back.
        if(fallCount <= 0)
        {
            rouletteOkFlag = true;
        }
    }
    
    public void CatStart()
    {
        // rotSpeed is reset before rouletteFlag is set, because the property derives minusSpeed
        // from it.
        rotSpeed    = 20.0f;
        rouletteFlag = true;
        RouletteBonusFlag = false;

        randomPercentage = UnityEngine.Random.value * 100.0f;
        
        float buff      = 0.0f;

        float equalPercentage = GetEqualPercentage(100.0f);

        for(int ii=0,max=categoryList.Count; ii<max; ii++)
        {
            if(categoryList[ii] == null) continue;
            
            // Weights add up in table order, and the last bound is forced to 100 so that any draw
            // picks a segment. A draw of 34 against bounds 3, 33, 36 picks index 2. With equal
            // display, the stop distance is a random point inside that slice: 2*12.5 to 3*12.5
            // percent, times 3.6, gives 90 to 135 degrees.
            buff += categoryList[ii].percentage;            

            if(ii == max -1)
            {
                buff = 100.0f;
            }
            if(randomPercentage < buff)
            {
                if(DispPercentageEqualFlag)
                {
                    rotPrizeZ = ((ii*equalPercentage)+(UnityEngine.Random.value*equalPercentage))*3.6f;
                }
                else
                {
                    rotPrizeZ = randomPercentage*3.6f;
                }
                prizeNo = ii;
                break;
            }
        }
        
		// 230 degrees plus the board's current z are added, giving the total rotTotal at which
		// braking begins.
		rotPrizeZ += 230.0f + board.transform.localEulerAngles.z;
        rotTotal = 0.0f;
		minusStart = false;
    }

    private void Change3D()
    {
        // Toggles the static layout flag, then sets the board's tilt and the finger and balloon
        // positions for the chosen layout.
        board3DFlag = !board3DFlag;
        
        if(board3DFlag)
        {
            board.transform.eulerAngles = board3DRot;
            
            finger.transform.localPosition = finger3DPos;
            baloon.transform.localPosition = baloon3DPos;
        }
        else
        {
            board.transform.eulerAngles = Vector3.zero;
            
            finger.transform.localPosition = finger2DPos;
            baloon.transform.localPosition = baloon2DPos;
        }
    }
    
    public void TouchStart()
    {
        // Shows the panels, undoes the y squash left by EndAnime, straightens the board and builds
        // roulette 1.
        activeFalseObject.SetActive(true);
        activeFalseObject.transform.localScale = Vector3.one;
        fillterPanelObject.SetActive(true);
        board.transform.eulerAngles = Vector3.zero;
        
        CreateTarget(1);
    }

    public void TwitterSuccsess()
    {
        // Runs only once. It clears createFlag so the wheel is rebuilt, closes the first result
        // window and sets replay, so the next stop grants the prize at once.
        if(replay == true) return;

        activeFalseObject.SetActive(true);

        activeFalseObject.transform.localScale = Vector3.one;

        fillterPanelObject.SetActive(true);

        board.transform.eulerAngles = Vector3.zero;
        
        createFlag = false;

		getItemWindowfirstClose.ButtonLead();

        CreateTarget(1);

        replay = true;
    }

    public void EnterItem()
    {
		EnterItemOnce(false);
    }

	private void EnterItemOnce(bool force)
	{
		// Once replay is set, calls from EnterItem are ignored, and only Update's stop path passes
		// force true.
		if(replay == true && force == false) return;
		
		getItemSprite.spriteName = SetSpriteName(categoryList[targetNo].presentId);
		getItemNumLabel.text = "x" + categoryList[targetNo].itemNum;
		
		getItemWindow.ButtonTap();
		
		GetItem(false);
	}

    string SetSpriteName(int presentId)
    {
        // presentId 1 shows the coin sprite, and any other id shows the life sprite.
        string spriteName = string.Empty;

        if(presentId == 1)
        {
            spriteName = "coin";
        }
        else
        {
            spriteName = "life";
        }
        
        return spriteName;
    }

    int GetItem(int presentId,int num)
    {
        // presentId 1 adds num to Money, and any other id adds it to Stamina. Row 0 is saved and
        // the new total is returned.
        if(presentId == 1)
        {
            List<UserDto> users = MainDatabaseController.User.Table;
			users[0].Money += num;
            MainDatabaseController.User.Update(0);
            return users[0].Money.Value;
        }
        else
        {
            List<UserDto> users = MainDatabaseController.User.Table;
            users[0].Stamina += num;
			MainDatabaseController.User.Update(0);
            return users[0].Stamina;
        }
    }

    /// <summary>
    /// Runtime copy of one table row; percentage holds the row's weight and id is passed to the
    /// history log.
    /// </summary>
    [System.Serializable]
    public class Category
    {
        public int   id = 1;
        public int   r_id = 1;
        public int   presentId = 1;
        public int   itemId = 1;
        public int   itemNum = 1;
        public float percentage = 0;
    }
}
