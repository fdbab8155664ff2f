using UnityEngine;
using Cross;
using System.Collections.Generic;

public abstract class SkillManagerBase : MonoBehaviourCustom
{
    [SerializeField]
    protected CellManager cellManager;

    [SerializeField]
    private List<SkillSlot> skillSlotList;

    private SkillSlot temporary;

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
                if (i < characterCount)
                {
                    character = characters[i];
                }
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
        var temporary = skillSlot as SkillSlot;
        if (temporary == null || temporary.Character == null || temporary.Character.table == null)
        {
            return;
        }
        this.temporary = temporary;

        // check stamina
        if (temporary.Character.master == null || temporary.Character.master.Stamina == null || temporary.Character.table.Stamina.Value < temporary.Character.master.Stamina)
        {
            OnStaminaEmpty(temporary);
        }
        else
        {
            OnCheckUseSkill(temporary);
        }
    }

    protected abstract void OnStaminaEmpty(SkillSlot skillSlot);
    protected abstract void OnCheckUseSkill(SkillSlot skillSlot);

    protected virtual void UseSkill()
    {
        if (temporary == null || temporary.Character == null || temporary.Character.table == null || temporary.Character.table.Id == null)
        {
            return;
        }
        int Id = temporary.Character.table.Id.Value;

        OnSkillInitialize(temporary);
        OnSkillEffect(temporary);
        MainDatabaseController.Character.EmptyCharacterStamina(Id);
        temporary = null;
    }
    protected abstract void OnSkillInitialize(SkillSlot skillSlot);
    protected abstract void OnSkillEffect(SkillSlot skillSlot);
}
