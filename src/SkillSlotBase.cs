/*
 * Base class for skill slots. It holds the slot's character, derives its Skill from the
 * character's skill id, and passes clicks to the callback given in Initialize, which also shows
 * the slot.
 */
using UnityEngine;
using Cross;
using System;

public abstract class SkillSlotBase : MonoBehaviourCustom
{
    private Action<SkillSlotBase> onClick;

    /// <summary>
    /// スキル効果割当
    /// </summary>
    public Skill Skill
    {
        get
        {
            if (Character == null || Character.skill == null || !Character.skill.Id.HasValue)
            {
                return Skill.None;
            }
            // The skill id is cast directly to the Skill enum.
            return (Skill)Character.skill.Id.Value;
        }
    }
    public CharacterDto Character
    {
        get;
        private set;
    }

    public virtual void Initialize(CharacterDto character, Action<SkillSlotBase> onClick)
    {
        Character = character;
        this.onClick = onClick;

        gameObject.SetActive(true);
    }

    protected virtual void OnClick()
    {
        if (onClick != null)
        {
            onClick(this);
        }
    }
}
