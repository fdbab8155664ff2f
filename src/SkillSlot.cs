/*
 * Shows one skill slot's stamina gauge and icon, and keeps the slot character's stamina and use
 * count. Initialize sizes the gauge from current and maximum stamina and installs a per-frame
 * step. StartGageAnimation then lets that step grow the gauge toward the stored stamina a little
 * each frame, and DimSet turns each width into the full look or the charging look. SkillUse
 * empties the slot and reports the use; AddStamina tops it up, capped at the maximum.
 */
using UnityEngine;
using Cross;
using System;
using Cross.WebService;

public class SkillSlot : SkillSlotBase
{
    // スキルのアイコン
    [SerializeField]
    protected UI2DSprite icon;

    // ゲージの伸縮
    [SerializeField]
    protected UISprite skillGauge;

    [SerializeField]
    protected GameObject gauge;

    [SerializeField]
    protected UISprite slotEnable;

    [SerializeField]
    protected GameObject slotDisable;

    [SerializeField]
    protected GameObject slotActiveRing;

    /// <summary>
    /// Full gauge size: width 42 and height 8.
    /// </summary>
    private Point defaultDim = new Point(42, 8);

    /// <summary>
    /// Gauge fill in stamina units, which can trail the stored stamina while the gauge animates.
    /// </summary>
    private float skillGaugeLength = 0;

    /// <summary>
    /// Width per stamina unit: 42 divided by the character's maximum stamina.
    /// </summary>
    private float skillGaugeLeverage = 0;

    private float Dimensions = 0;

    private float timer = 0.0f;

    private bool gageSetFlg;

    public bool tutorialFlg;

    /// <summary>
    /// Per-frame step run by Update. It stays null for an empty slot, so Update then does nothing.
    /// </summary>
    private Action update;

    void OnValidate()
    {
        skillGauge.color = new Color(1, 1, 0, 1);
    }

    public override void Initialize(CharacterDto character, Action<SkillSlotBase> onClick)
    {
        base.Initialize(character, onClick);

        // キャラ登録されていないか判定用フラグ
        var isEmpty = Character == null || Character.master == null || !Character.master.Id.HasValue;
        if (icon != null)
        {
            icon.sprite2D = null;
        }
        if (gauge != null)
        {
            gauge.gameObject.SetActive(!isEmpty);
        }
        if (isEmpty == false)
        {
            if (tutorialFlg && GameManager.StageId == 1)
            {
                // In the stage 1 tutorial the slot starts full.
                Character.table.Stamina = Character.master.Stamina;
            }

            Dimensions = defaultDim.x;
            // For example, a maximum of 20 gives 2.1 per unit, and 10 stored draws a width of 21.
            skillGaugeLeverage = Dimensions / Character.master.Stamina.Value;
            skillGaugeLength = Character.table.Stamina.Value;
            if (skillGauge != null)
            {
                float value = Dimensions * ((float)Character.table.Stamina / (float)Character.master.Stamina);
                skillGauge.SetDimensions(DimSet(value), defaultDim.y);
            }
        }

        if (isEmpty == false)
        {
            // Added with +=, so each Initialize call on the same slot adds one more step.
            update += () =>
            {
                if (gageSetFlg)
                {
                    timer -= Time.deltaTime;
                    GaugeSet();
                }

            };
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (update == null)
        {
            return;
        }
        update();
    }

    /// <summary>
    /// ゲージの伸縮の計算
    /// </summary>
    private void GaugeSet()
    {
        if (Character.table.Stamina >= Character.master.Stamina)
        {
            Character.table.Stamina = Character.master.Stamina;
        }

        // Example rising from 0 to 20: the fill grows by 5 while the gap exceeds 10 (5, then 10),
        // then by 1 up to 21, and the next frame stops. DimSet caps that width at 42.
        if (skillGaugeLength <= Character.table.Stamina)
        {
            if (Character.table.Stamina - skillGaugeLength > 10)
            {
                skillGaugeLength += 5;
            }
            else
            {
                skillGaugeLength += 1;
            }
            timer = 0.000001f;
        }
        else
        {
            gageSetFlg = false;
        }

        Dimensions = skillGaugeLength * skillGaugeLeverage;
        skillGauge.SetDimensions(DimSet(Dimensions), defaultDim.y);
    }

    /// <summary>
    /// スキルの使用準備
    /// </summary>
    public void SkillUse()
    {
        if (Character == null || Character.table == null || !Character.table.Stamina.HasValue)
        {
            return;
        }

        // The gauge fill also drops to 0, so the next animation grows from empty.
        Character.table.Stamina = 0;
        skillGaugeLength = 0;

        if (!Character.table.UseCount.HasValue)
        {
            Character.table.UseCount = 0;
        }
        Character.table.UseCount++;

        StartGageAnimation();

        SendCharacterData();
    }

    public void AddStamina(int add)
    {
        if (Character == null || Character.table == null || !Character.table.Stamina.HasValue)
        {
            return;
        }

        // Capped at the maximum; for example, 25 stored plus 10 with a maximum of 30 stays at 30.
        Character.table.Stamina += add;

        if (Character.table.Stamina > Character.master.Stamina)
        {
            Character.table.Stamina = Character.master.Stamina;
        }
    }

    public void StartGageAnimation()
    {
        gageSetFlg = true;
    }

    private int DimSet(float dimensions)
    {
        // At full width the lit icon and yellow gauge are shown. The ring animation restarts only
        // on the frame the gauge turns yellow from another color.
        if (dimensions >= defaultDim.x)
        {
            if (skillGauge.color != new Color(1, 1, 0, 1))
            {
                // リングアニメーションをリセット
                slotActiveRing.GetComponent<Animator>().enabled = false;
                slotActiveRing.GetComponent<Animator>().enabled = true;
                // スロットのオンオフでイベントがアニメーションの状態に順応できるようにさせる
                slotActiveRing.SetActive(false);
                slotActiveRing.SetActive(true);
            }

            // ゲージが満タンになったらアイコンを表示する
            skillGauge.color = new Color(1, 1, 0, 1);
            dimensions = defaultDim.x;
            slotEnable.gameObject.SetActive(true);
            slotEnable.color = new Color(1, 1, 1, 1);

            string path = "Character/chara_item_" + Character.master.Id.Value.ToString();
            icon.sprite2D = Resources.Load<Sprite>(path);
        }
        else
        {
            // Below full: cyan gauge, transparent slotEnable and the "_off" icon variant.
            skillGauge.color = new Color(0 / 255.0f, 213 / 255.0f, 1, 1);
            slotEnable.gameObject.SetActive(true);
            slotEnable.color = new Color(1, 1, 1, 0);
            string path = "Character/chara_item_" + Character.master.Id.Value.ToString() + "_off";
            icon.sprite2D = Resources.Load<Sprite>(path);
        }

        // Truncated toward zero, then held at 6 or more.
        int dimensions_int = (int)dimensions;


        // 小さくなりすぎたときに表示が崩れないように制御
        if (dimensions_int < 6)
        {
            dimensions_int = 6;
        }

        return dimensions_int;
    }

    void SendCharacterData()
    {
        // Sends a history record of type 3 with the stage and character id. It is skipped for two
        // fixed generated ids.
        if (Utility.GenerateId != "hhmdk81h" && Utility.GenerateId != "ybpmejmf")
        {
            Cross.WebService.Service.InsertCommonHistory(
                3,
                Utility.GenerateId,
                null,
                null,
                GameManager.StageId,
                Character.table.CharacterId.Value
            );
        }
    }
}
