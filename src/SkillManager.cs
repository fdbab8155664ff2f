/*
 * Runs the in-game skill flow on top of SkillManagerBase. A slot click from the base class opens
 * either the stamina-empty dialog or the use-skill confirmation. The Yes button then calls
 * UseSkill, which resets the slot, applies the skill through the cell manager and saves the deck.
 * Dialogs open by swapping in an open animator controller and close by swapping in the close one,
 * and each dialog's own Update hides it afterwards.
 */
using UnityEngine;
using System;

public class SkillManager : SkillManagerBase
{
    [SerializeField]
    private UseSkillDialog useSkillDialog;

    [SerializeField]
    private StaminaEmptyDialog staminaEmptyDialog;

    [SerializeField]
    private Animator dialogOpenAnimator;

    [SerializeField]
    private Animator dialogOpenAnimator2;

    [SerializeField]
    private Animator dialogCloseAnimator;

    [SerializeField]
    private RainbowStarControll rainbowStarControll;

    [SerializeField]
    private GameObject skillNoButton;

    public const int SkillSlotMax = 3;

    /// <summary>
    /// The slot that last reported empty stamina. StaminaYesButton refills this slot, so
    /// OnStaminaEmpty must have run first.
    /// </summary>
    private SkillSlot chooseSlot;

    /// <summary>
    /// Tap guard: Update lowers it every frame and the skill buttons set it to one second, so taps
    /// within that second are ignored.
    /// </summary>
    private float buttonTapTimer = 0;

    public override void Initialize()
    {
        base.Initialize();
    }

    protected override void OnSkillInitialize(SkillSlot skillSlot)
    {
        if (skillSlot == null)
        {
            return;
        }
        // Zeroes the slot's stamina, counts a use, restarts its gauge animation and sends a
        // history record, all before the effect is applied.
        skillSlot.SkillUse();
    }

    protected override void OnStaminaEmpty(SkillSlot skillSlot)
    {
        // Stored before the user checks, so the slot is remembered even when the dialog does not
        // open.
        chooseSlot = skillSlot;

        if (MainDatabaseController.User.Table == null)
        {
            return;
        }
        if (MainDatabaseController.User.Table[0] == null)
        {
            return;
        }

        var dto = MainDatabaseController.User.Table[0];
        // A null balance is shown as 0.
        if (dto.Money == null)
        {
            staminaEmptyDialog.rainbowStarLabel.text = "" + 0;
        }
        else
        {
            staminaEmptyDialog.rainbowStarLabel.text = dto.Money.ToString();
        }

        OpenDialog(staminaEmptyDialog.myAnimator);
    }

    protected override void OnCheckUseSkill(SkillSlot skillSlot)
    {
        // No confirmation appears while paused, cleared, at game over, during a continue, while
        // skills are disabled, or while AlienStopFlg is set.
        if (cellManager.PauseFlg || cellManager.ClearFlg || cellManager.GameOverFlg || cellManager.ContinueFlg || !cellManager.useSkillFlg)
        {
            return;
        }

        if (cellManager.AlienStopFlg)
        {
            return;
        }

        // Loads the character sprite from Resources by master id; for example, id 12 loads
        // "Character/chara_12".
        string path = "Character/chara_" + skillSlot.Character.master.Id.Value.ToString();
        useSkillDialog.ui2dSprite.sprite2D = Resources.Load<Sprite>(path);

        if (Utility.Japanese)
        {
            useSkillDialog.nameLabel.text = "スキル名・" + skillSlot.Character.skill.Name;
        }
        else
        {
            useSkillDialog.nameLabel.text = "Skill Name・" + skillSlot.Character.skill.Name;
        }
        useSkillDialog.descriptionLabel.text = skillSlot.Character.skill.Description;

        OpenDialog(useSkillDialog.myAnimator);
        // Stays set while the confirmation is shown; the No button clears it.
        cellManager.skillUsingFlg = true;
    }

    protected override void UseSkill()
    {
        base.UseSkill();
        CharacterStateSave();
    }

    protected override void OnSkillEffect(SkillSlot skillSlot)
    {
        if (skillSlot == null || skillSlot.Skill == Skill.None)
        {
            return;
        }
        // A running cut-in or effect blocks the new effect, although OnSkillInitialize has already
        // zeroed this slot's stamina by this point.
        if (cellManager.skillCutInFlg || cellManager.skillEffectFlg)
        {
            return;
        }

        // Each skill value maps to one cell manager action; any other value does nothing.
        switch (skillSlot.Skill)
        {
            case Skill.RandomOne:
                cellManager.RandomOne();
                break;
            case Skill.RandomDiamond:
                cellManager.RandomDiamond();
                break;
            case Skill.RandomCross:
                cellManager.RandomCross();
                break;
            case Skill.RandomBomb:
                cellManager.RandomBomb();
                break;
            case Skill.RepairMovesOne:
                cellManager.RepairMovesOne();
                break;
            case Skill.ChangeGY:
                cellManager.ChangeGY();
                break;
            case Skill.ChangeYG:
                cellManager.ChangeYG();
                break;
            case Skill.ChangeGR:
                cellManager.ChangeGR();
                break;
            case Skill.ChangeRG:
                cellManager.ChangeRG();
                break;
            case Skill.ChangeAA:
                cellManager.ChangeAA();
                break;
            case Skill.DestroyObstacle:
                cellManager.DestroyObstacle();
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        buttonTapTimer -= Time.deltaTime;
    }

    public void UseSkillYesButton()
    {
        // A repeat tap within one second of the last skill button tap is dropped.
        if (buttonTapTimer > 0.0f)
        {
            return;
        }
        buttonTapTimer = 1.0f;

        cellManager.skillUsedFlg = true;
        UseSkill();
        useSkillDialog.gameObject.SetActive(false);
    }

    public void UseSkillNoButton()
    {
        if (buttonTapTimer > 0.0f)
        {
            return;
        }
        buttonTapTimer = 1.0f;

        // The controller is cleared before the close controller is set, as in OpenDialog.
        // UseSkillDialog's Update hides the dialog once the close animation reaches its end.
        useSkillDialog.myAnimator.runtimeAnimatorController = null;
        useSkillDialog.myAnimator.runtimeAnimatorController = dialogCloseAnimator.runtimeAnimatorController;
        useSkillDialog.CloseFlg = true;
        cellManager.skillUsingFlg = false;
    }

    public void StaminaYesButton()
    {
        // A null star count, or one below SkillGaugePrice, sends the player to the shop instead of
        // refilling.
        var starnum = rainbowStarControll.GetRainbowStarNum();
        if (starnum == null)
        {
            rainbowStarControll.ShopDialogOpen();
            return;
        }
        if (starnum != null && starnum < rainbowStarControll.SkillGaugePrice)
        {
            rainbowStarControll.ShopDialogOpen();
            return;
        }
        // Adds the full master stamina, which AddStamina caps at the maximum, then animates the
        // gauge and charges the skill gauge price.
        chooseSlot.AddStamina(chooseSlot.Character.master.Stamina.Value);
        chooseSlot.StartGageAnimation();
        rainbowStarControll.RainbowStarUse(RainbowStarControll.Price.SkillGauge);
        Debug.Log(rainbowStarControll.GetRainbowStarNum());

        staminaEmptyDialog.myAnimator.runtimeAnimatorController = dialogCloseAnimator.runtimeAnimatorController;
        staminaEmptyDialog.CloseFlg = true;
    }

    public void StaminaNoButton()
    {
        staminaEmptyDialog.myAnimator.runtimeAnimatorController = dialogCloseAnimator.runtimeAnimatorController;
        staminaEmptyDialog.CloseFlg = true;
    }

    public void OpenDialog(Animator animator)
    {
        Animator openAnimator = null;

        // The open controller is chosen by GameObject name, so the animator passed in must sit on
        // one of these two dialogs.
        if (animator.gameObject.name == "UseSkill Dialog")
        {
            useSkillDialog.CloseFlg = false;
            openAnimator = dialogOpenAnimator2;
        }
        else if (animator.gameObject.name == "StaminaEmpty Dialog")
        {
            staminaEmptyDialog.CloseFlg = false;
            openAnimator = dialogOpenAnimator;
        }


        // In the tutorial the skill No button is hidden, leaving only Yes.
        if (cellManager.TutorialFlg)
        {
            skillNoButton.SetActive(false);
        }
        else
        {
            skillNoButton.SetActive(true);
        }
        animator.runtimeAnimatorController = null;
        animator.runtimeAnimatorController = openAnimator.runtimeAnimatorController;
        animator.gameObject.SetActive(true);
    }

    /// <summary>
    /// Adds stamina to each slot without animating; GetSlotGageAnimation supplies the matching
    /// gauge animation.
    /// </summary>
    public void GaugePlus(int add)
    {
        for (int j = 0, slotCount = SkillSlotList.Count; j < slotCount; j++)
        {
            if (SkillSlotList[j] == null)
            {
                continue;
            }
            SkillSlot skillSlot = SkillSlotList[j];

            if (skillSlot == null)
            {
                continue;
            }
            skillSlot.AddStamina(add);
        }
    }

    public Action GetSlotGageAnimation()
    {
        // Combines each slot's StartGageAnimation into one multicast delegate. It stays null when
        // no slot is present, so callers must check before invoking it.
        Action action = null;
        for (int j = 0, slotCount = SkillSlotList.Count; j < slotCount; j++)
        {
            if (SkillSlotList[j] == null)
            {
                continue;
            }
            SkillSlot skillSlot = SkillSlotList[j];

            if (skillSlot == null)
            {
                continue;
            }
            action += skillSlot.StartGageAnimation;
        }
        return action;
    }

    public void CharacterStateSave()
    {
        // Reads the deck's characters and passes them to Character.Update.
        CharacterDto[] characters = MainDatabaseController.Character.LoadCharacterFromDeck();
        MainDatabaseController.Character.Update(characters);
    }
}
