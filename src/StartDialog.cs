/*
 * Start dialog for a chosen stage. Initialize fills in the stage number, star row and block colors
 * from a StageDto and gives the start button a callback. That callback, OnStartIntercept, opens
 * the life dialog when stamina is empty; otherwise it spends one stamina and any items marked in
 * use, then saves the user. Stages numbered 0 or less show an endless label and the takolien
 * object in place of stars. Enabling and disabling the dialog are reported through SwitchActive.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Cross.Android;

public class StartDialog : AndroidButton
{
    [SerializeField]
    private LifeManager lifeManager;
    [SerializeField]
    protected UILabel stageLabel;
    [SerializeField]
    protected List<UISprite> star;
    [SerializeField]
    protected List<UISprite> block;
    [SerializeField]
    protected Animator animator;
    [SerializeField]
    protected Animator first;
    [SerializeField]
    protected CloseButtonOriginal closeButton;
    [SerializeField]
    protected SceneChangeButtonCustom sceneChangeButtonCustom;
    [SerializeField]
    private GameObject takolienObject;
    [SerializeField]
    protected string jp = string.Empty;
    [SerializeField]
    protected string en = string.Empty;


    /// <summary>
    /// Back-button action from the Android base class; it forwards to the close button's ButtonLead
    /// when one is assigned.
    /// </summary>
    protected override void Execute()
    {
        if( closeButton != null ) {
            closeButton.ButtonLead();
        }
    }

    /// <summary>
    /// ステージ情報
    /// </summary>
    public StageDto Stage { get; private set; }

    public Action<bool> SwitchActive { get; set; }

    /// <summary>
    /// 初期化
    /// </summary>
    public virtual void Initialize(StageDto stage)
    {
        this.Stage = stage;
        // A null stage is stored, but the dialog is neither shown nor refreshed.
        if (stage == null)
        {
            return;
        }

        this.gameObject.SetActive(true);

        this.SetStageLabel(stage.master.No);
        this.SetStar(stage.table.StarCount, stage.master.No);
        // A fourth color counts only when it is set and nonzero. Otherwise three blocks are laid
        // out, which also changes how SetBlock centers them.
        if (stage.master.Color4 != null && stage.master.Color4 != 0)
        {
            this.SetBlock(stage.master.Color1, stage.master.Color2, stage.master.Color3, stage.master.Color4);
        }
        else
        {
            this.SetBlock(stage.master.Color1, stage.master.Color2, stage.master.Color3);
        }

        if (animator != null && first != null) {
            // Swaps in the controller of the first animator, so the dialog runs that controller's
            // animations each time it is initialized.
            animator.runtimeAnimatorController = first.runtimeAnimatorController;
        }

        // スタートシーンチェンジ時に確認ビューする必要がない場合は下のようにしてね
        if( sceneChangeButtonCustom != null ) {
            // The start button gets the stage id and OnStartIntercept as its callback.
            sceneChangeButtonCustom.Initialize( Stage.table.StageId, OnStartIntercept );
        }
    }

    protected void OnEnable()
    {
        // Reports true on enable and false on disable to whoever set SwitchActive; with no handler
        // nothing happens.
        if (this.SwitchActive != null)
        {
            this.SwitchActive(true);
        }
    }

    protected void OnDisable()
    {
        if (this.SwitchActive != null)
        {
            this.SwitchActive(false);
        }
    }

    public void SetStageLabel(int? no)
    {
        if (this.stageLabel == null)
        {
            return;
        }
        // A positive number shows the jp or en prefix field, a space and the number. Null clears
        // the label, and 0 or below shows the endless text.
        if (no != null && no > 0)
        {
            if (no == null)
            {
                this.stageLabel.text = string.Empty;
            }
            else
            {
                this.stageLabel.text = ( Utility.Japanese ? jp : en ) + " " + no;
            }
        }
        else
        {
            if (no == null)
            {
                this.stageLabel.text = string.Empty;
            }
            else
            {
                if (Utility.Japanese)
                {
                    this.stageLabel.text = "エンドレス ";
                }
                else
                {
                    this.stageLabel.text = "Endless";
                }
            }
        }
    }

    public void SetStar(int? count, int? no)
    {
        if (this.star == null)
        {
            return;
        }

        // A null count fills no stars. Star i is filled when the count exceeds i, so a count of 2
        // with three stars gives star_1, star_1, star_2.
        var value = count == null ? 0 : count.Value;
        for (int i = 0, imax = this.star.Count; i < imax; i++)
        {
            if (this.star[i] == null)
            {
                continue;
            }
            var isActive = value > i;
            this.star[i].gameObject.SetActive(true);
            this.star[i].spriteName = ( isActive ? "star_1" : "star_2" );
            // For a stage numbered 0 or below, or null, every star is hidden and the takolien
            // object is shown instead. The object is toggled once per star and ends in the same
            // state.
            if (no != null && no > 0) {
                this.star[i].gameObject.SetActive( true );
                takolienObject.SetActive( false );
            } else {
                this.star[i].gameObject.SetActive( false );
                takolienObject.SetActive( true );
            }
        }
    }

    public void SetBlock(params int?[] color)
    {
        if (color == null || color.Length <= 0 || this.block == null || this.block.Count <= 0)
        {
            return;
        }

        var start = 0f;
        var span = 40f;
        // Blocks sit 40 apart, starting at -40 for up to three colors (x = -40, 0, 40) or at -60
        // for four (x = -60, -20, 20, 60), so the row stays centered at y 20.
        if (color.Length <= 3)
        {
            start = -40f;
        }
        else
        {
            start = -60f;
        }

        for (int i = 0, imax = this.block.Count, kmax = color.Length; i < imax; i++)
        {
            if (this.block[i] == null)
            {
                continue;
            }

            // A block is shown only if a color exists for its slot, though hidden blocks are still
            // repositioned. Its sprite name is built from the color value, so 3 gives chara3_1.
            var isActive = i < kmax && color[i] != null;

            this.block[i].transform.localPosition = new Vector3(start + i * span, 20f, 0f);
            this.block[i].gameObject.SetActive(isActive);
            if (isActive)
            {
                this.block[i].spriteName = "chara" + color[i].Value + "_1";
            }
        }
    }

    public bool OnStartIntercept() {
        // With no user loaded it returns true and spends nothing.
        if( lifeManager.user == null ) {
            return true;
        }

        // Stamina is charged only for stage ids above zero. With none left, the life dialog opens
        // and true is returned before any item is spent. Otherwise one point is taken, and when
        // stamina drops from LifeMax the use time is stamped first.
        if( Stage.table.StageId > 0 ) {
            if( lifeManager.user.Stamina <= 0 ) {
                lifeManager.OpenLifeDialogButton();
                return true;
            } else if( lifeManager.user.Stamina > 0 ) {
                if( lifeManager.user.Stamina == LifeManager.LifeMax  ) {
                    lifeManager.user.StaminaUseDatetime = DateTime.Now;
                }
                lifeManager.user.Stamina--;
            }
        }

        // Each item flagged in CellManager loses one if the user has a count recorded; a null
        // count stays null.
        if( CellManager.item1Use ) {
            if( lifeManager.user.Item1 != null ) {
                lifeManager.user.Item1 = lifeManager.user.Item1 - 1;
            }
        }
        if( CellManager.item2Use ) {
            if( lifeManager.user.Item2 != null ) {
                lifeManager.user.Item2 = lifeManager.user.Item2 - 1;
            }
        }
        if( CellManager.item3Use ) {
            if( lifeManager.user.Item3 != null ) {
                lifeManager.user.Item3 = lifeManager.user.Item3 - 1;
            }
        }

        // Saves the changed user row before returning false.
        MainDatabaseController.User.Update( 0 );

        return false;
    }
}
