/*
 * Holds one joined character row in three parts: Master for the definition, Table for the owned
 * row and Skill for the linked skill. Transfer fills each part using the aliases of CharacterDao's
 * select.
 */
using UnityEngine;
using System.Collections.Generic;
using Cross;
using System;

public class CharacterDto : DataTransferObject<CharacterDto>
{
    #region member

    private static Dictionary<string, int> indexMap = null;

    public Master master = new Master();
    public Table table = new Table();
	public Skill skill = new Skill();

	#endregion

    #region CreateInner
    
    /// <summary>
    /// Definition columns; Stamina holds the maximum read from the stamina_max alias.
    /// </summary>
    public class Master
    {
        public int? Id { get; set; }
        public int? SkillId { get; set; }
        public int? Stamina { get; set; }
        public string Name { get; set; }
        public string Planet { get; set; }
        public string Sex { get; set; }
        public string Mind { get; set; }
        public string Description { get; set; }
        public string Get { get; set; }
    }

	/// <summary>
	/// Owned-row columns; CharacterDao reads and writes Deck as slot 1 to 3, setting it to null
	/// when the row leaves the deck.
	/// </summary>
	public class Table
    {
        public int? Id { get; set; }
        public int? CharacterId { get; set; }
        public int? Deck { get; set; }
        public int? Stamina { get; set; }
        public int? UseCount { get; set; }
		public DateTime? UpdateDatetime { get; set; }
        public DateTime? InsertDatetime { get; set;}
    }

	/// <summary>
	/// Skill columns; skill_id fills this part's own Id, while master_skill_id fills
	/// Master.SkillId.
	/// </summary>
	public class Skill
    {
        public int? Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
	}

    #endregion

    /// <summary>
    /// Routes each column to its part by name, so columns that share a base name, such as the
    /// stamina and id columns, need distinct aliases to land in different fields. Unknown names are
    /// ignored, and numeric or date text that fails to parse throws.
    /// </summary>
    public override void Transfer(CharacterDto dto, string column, string value)
    {
        switch(column)
        {
            case "master_id": dto.master.Id = int.Parse(value); break;
            case "master_skill_id": dto.master.SkillId = int.Parse(value); break;
            case "stamina_max": dto.master.Stamina = int.Parse(value); break;
            case "name": dto.master.Name = value; break;
            case "planet": dto.master.Planet = value; break;
            case "sex": dto.master.Sex = value; break;
            case "mind": dto.master.Mind = value; break;
            case "description": dto.master.Description = value; break;
            case "get": dto.master.Get = value; break;

            case "table_id": dto.table.Id = int.Parse(value); break;
            case "character_id": dto.table.CharacterId = int.Parse(value); break;
            case "deck": dto.table.Deck = int.Parse(value); break;
            case "stamina_current": dto.table.Stamina = int.Parse(value); break;
            case "use_count": dto.table.UseCount = int.Parse(value); break;
            case "update_datetime": dto.table.UpdateDatetime = DateTime.Parse(value); break;
            case "insert_datetime": dto.table.InsertDatetime = DateTime.Parse(value); break;

            case "skill_id": dto.skill.Id = int.Parse(value); break;
            case "skill_name": dto.skill.Name = value; break;
            case "skill_description": dto.skill.Description = value; break;
        }
    }
}
