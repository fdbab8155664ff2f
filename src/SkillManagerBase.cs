/*
 * Connects the skill slots to the player's deck and routes their clicks. Initialize gives each
 * slot its deck character and the OnClick callback. A click stores the slot and asks the subclass
 * to take either the stamina-empty path or the use-skill path, and UseSkill later acts on that
 * stored slot.
 */
using UnityEngine;
using Cross;
using System.Collections.Generic;

public abstract class SkillManagerBase : MonoBehaviourCustom
{
    [SerializeField]
    protected CellManager cellManager;

    [SerializeField]
    private List<SkillSlot> skillSlotList;

    private SkillSlot selectedSlot;

    protected List<SkillSlot> SkillSlotList
    {
        get
        {
            return skillSlotList;
        }
    }

    public virtual void Initialize()
    {
        var characters = MainDatabaseController.Character.LoadCharacterFromDeck();
        if (characters != null)
        {
            int characterCount = characters.Length;
            for (int i = 0, slotCount = SkillSlotList.Count; i < slotCount; i++)
            {
                if (SkillSlotList[i] == null)
                {
                    continue;
                }
                CharacterDto character = null;
                // Slots beyond the number of deck characters get a null character and show as
                // empty.
                if (i < characterCount)
                {
                    character = characters[i];
                }
                // Set before slot 0 is initialized, so that SkillSlot.Initialize fills its stamina
                // in the stage 1 tutorial.
                if (SkillSlotList[0] != null && cellManager.TutorialFlg && GameManager.StageId == 1)
                {
                    SkillSlotList[0].tutorialFlg = true;
                }
                SkillSlotList[i].Initialize(character, OnClick);
            }
        }
    }

    private void OnClick(SkillSlotBase skillSlot)
    {
        var slot = skillSlot as SkillSlot;
        if (slot == null || slot.Character == null || slot.Character.table == null)
        {
            return;
        }
        this.selectedSlot = slot;

        // check stamina
        if (slot.Character.master == null || slot.Character.master.Stamina == null || slot.Character.table.Stamina.Value < slot.Character.master.Stamina)
        {
            OnStaminaEmpty(slot);
        }
        else
        {
            OnCheckUseSkill(slot);
        }
    }

    protected abstract void OnStaminaEmpty(SkillSlot skillSlot);
    protected abstract void OnCheckUseSkill(SkillSlot skillSlot);

    protected virtual void UseSkill()
    {
        if (selectedSlot == null || selectedSlot.Character == null || selectedSlot.Character.table == null || selectedSlot.Character.table.Id == null)
        {
            return;
        }
        int id = selectedSlot.Character.table.Id.Value;

        // The subclass resets the slot, then applies the effect, and then the stored stamina for
        // this id is emptied. Because selectedSlot is cleared afterwards, any further use needs a
        // new click.
        OnSkillInitialize(selectedSlot);
        OnSkillEffect(selectedSlot);
        MainDatabaseController.Character.EmptyCharacterStamina(id);
        selectedSlot = null;
    }
    protected abstract void OnSkillInitialize(SkillSlot skillSlot);
    protected abstract void OnSkillEffect(SkillSlot skillSlot);
}
