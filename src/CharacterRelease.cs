/*
 * Releases characters when a stage is selected and places newly released ones into empty deck
 * slots. StartStageSelect runs one threshold check per character, and each check inserts that
 * character's owned row once stageId reaches its minimum. It then reloads the character cache,
 * fills deck slots 1 to 3 for the first three characters if their slot is empty, and reloads
 * again. The result lists the owned row ids of the characters released by this call.
 */
using UnityEngine;
using System.Collections.Generic;

public static class CharacterRelease
{
	/// <summary>
	/// Result of a release attempt, as returned by CharacterDao.ReleaseCharacter or the threshold
	/// checks below.
	/// </summary>
	public enum Status
    {
        Already,
        Success,
        Failure
    }

    /// <summary>
    /// Returns null when nothing new was released, otherwise the owned row ids of the characters
    /// released now. Example: stageId 40 passes the thresholds 1, 17 and 32, so Takolien,
    /// NingenModoki and StarCat are attempted. Any of them already owned returns Already and is
    /// left out.
    /// </summary>
    public static List<int> StartStageSelect(int stageId)
    {
        // All eleven checks run before the result is tested, so every eligible character is
        // inserted even though only the combined outcome decides the return.
        var status0 = Takolien(stageId);
        var status1 = NingenModoki(stageId);
        var status2 = StarCat(stageId);
        var status3 = Mosquirian(stageId);
        var status4 = Tivirian(stageId);
        var status5 = YellowMan(stageId);
        var status6 = Kaerian(stageId);
        var status7 = Tomatorian(stageId);
        var status8 = Imorian(stageId);
        var status9 = Aborian(stageId);
        var status10 = DarkLord(stageId);

        if(status0 != Status.Success && status1 != Status.Success && status2 != Status.Success &&
            status3 != Status.Success && status4 != Status.Success && status5 != Status.Success &&
            status6 != Status.Success && status7 != Status.Success && status8 != Status.Success &&
            status9 != Status.Success && status10 != Status.Success) return null;

        var rtn = new List<int>();

        // The cache must be reloaded so the new owned rows and their ids are visible to the
        // lookups below.
        MainDatabaseController.Character.Load();

        var deck = MainDatabaseController.Character.LoadCharacterFromDeck();
        // LoadCharacterFromDeck returns three slots on every path, so the length checks below pass
        // once it returns.
        if(deck == null ||deck.Length <= 0) return null;

        // Slot index 0 is deck 1, and the character is placed there only when the slot is empty. A
        // lookup returning 0 makes RegisterCharacterToDeck do nothing, while 0 is still added to
        // the result.
        if(status0 == Status.Success && deck.Length >= 1 && deck[0] == null)
        {
            var tableId = MainDatabaseController.Character.GetCharacterTableIdFromCharacterMasterId((int)CharacterName.Takolien);
            MainDatabaseController.Character.RegisterCharacterToDeck(1, tableId);
            rtn.Add(tableId);
        }

        if(status1 == Status.Success && deck.Length >= 2 && deck[1] == null)
        {
            var tableId = MainDatabaseController.Character.GetCharacterTableIdFromCharacterMasterId((int)CharacterName.NingenModoki);
            MainDatabaseController.Character.RegisterCharacterToDeck(2, tableId);
            rtn.Add(tableId);
        }

        if(status2 == Status.Success && deck.Length >= 3 && deck[2] == null)
        {
            var tableId = MainDatabaseController.Character.GetCharacterTableIdFromCharacterMasterId((int)CharacterName.StarCat);
            MainDatabaseController.Character.RegisterCharacterToDeck(3, tableId);
            rtn.Add(tableId);
        }

        // Characters after the first three are released and reported but not put into the deck
        // here.
        if(status3 == Status.Success)
        {
            var tableId = MainDatabaseController.Character.GetCharacterTableIdFromCharacterMasterId((int)CharacterName.Mosquirian);
            rtn.Add(tableId);
        }

        if(status4 == Status.Success)
        {
            var tableId = MainDatabaseController.Character.GetCharacterTableIdFromCharacterMasterId((int)CharacterName.Tivirian);
            rtn.Add(tableId);
        }

        if(status5 == Status.Success)
        {
            var tableId = MainDatabaseController.Character.GetCharacterTableIdFromCharacterMasterId((int)CharacterName.YellowMan);
            rtn.Add(tableId);
        }

        if(status6 == Status.Success)
        {
            var tableId = MainDatabaseController.Character.GetCharacterTableIdFromCharacterMasterId((int)CharacterName.Kaerian);
            rtn.Add(tableId);
        }

        if(status7 == Status.Success)
        {
            var tableId = MainDatabaseController.Character.GetCharacterTableIdFromCharacterMasterId((int)CharacterName.Tomatorian);
            rtn.Add(tableId);
        }

        if(status8 == Status.Success)
        {
            var tableId = MainDatabaseController.Character.GetCharacterTableIdFromCharacterMasterId((int)CharacterName.Imorian);
            rtn.Add(tableId);
        }

        if(status9 == Status.Success)
        {
            var tableId = MainDatabaseController.Character.GetCharacterTableIdFromCharacterMasterId((int)CharacterName.Aborian);
            rtn.Add(tableId);
        }

        if(status10 == Status.Success)
        {
            var tableId = MainDatabaseController.Character.GetCharacterTableIdFromCharacterMasterId((int)CharacterName.DarkLord);
            rtn.Add(tableId);
        }

        // Reloads again so the cache reflects the deck assignments made above.
        MainDatabaseController.Character.Load();

        return rtn;
    }

    /// <summary>
    /// Each threshold check returns Failure below its minimum stage or when the character DAO is
    /// missing, and otherwise the outcome of ReleaseCharacter. This one needs stage 1 or more.
    /// </summary>
    private static Status Takolien(int stageId)
    {
        if(stageId < 1) return Status.Failure;
        if(MainDatabaseController.Character == null) return Status.Failure;
        var characterId = (int)CharacterName.Takolien;
        return MainDatabaseController.Character.ReleaseCharacter(characterId);
    }

    private static Status NingenModoki(int stageId)
    {
        if(stageId < 17) return Status.Failure;
        if(MainDatabaseController.Character == null) return Status.Failure;
        var characterId = (int)CharacterName.NingenModoki;
        return MainDatabaseController.Character.ReleaseCharacter(characterId);
    }

    private static Status StarCat(int stageId)
    {
        if(stageId < 32) return Status.Failure;
        if(MainDatabaseController.Character == null) return Status.Failure;
        var characterId = (int)CharacterName.StarCat;
        return MainDatabaseController.Character.ReleaseCharacter(characterId);
    }

    private static Status Mosquirian(int stageId)
    {
        if(stageId < 46) return Status.Failure;
        if(MainDatabaseController.Character == null) return Status.Failure;
        var characterId = (int)CharacterName.Mosquirian;
        return MainDatabaseController.Character.ReleaseCharacter(characterId);
    }

    private static Status Tivirian(int stageId)
    {
        if(stageId < 62) return Status.Failure;
        if(MainDatabaseController.Character == null) return Status.Failure;
        var characterId = (int)CharacterName.Tivirian;
        return MainDatabaseController.Character.ReleaseCharacter(characterId);
    }

    private static Status YellowMan(int stageId)
    {
        if(stageId < 76) return Status.Failure;
        if(MainDatabaseController.Character == null) return Status.Failure;
        var characterId = (int)CharacterName.YellowMan;
        return MainDatabaseController.Character.ReleaseCharacter(characterId);
    }

    private static Status Kaerian(int stageId)
    {
        if(stageId < 91) return Status.Failure;
        if(MainDatabaseController.Character == null) return Status.Failure;
        var characterId = (int)CharacterName.Kaerian;
        return MainDatabaseController.Character.ReleaseCharacter(characterId);
    }

    private static Status Tomatorian(int stageId)
    {
        if(stageId < 106) return Status.Failure;
        if(MainDatabaseController.Character == null) return Status.Failure;
        var characterId = (int)CharacterName.Tomatorian;
        return MainDatabaseController.Character.ReleaseCharacter(characterId);
    }

    private static Status Imorian(int stageId)
    {
        if(stageId < 121) return Status.Failure;
        if(MainDatabaseController.Character == null) return Status.Failure;
        var characterId = (int)CharacterName.Imorian;
        return MainDatabaseController.Character.ReleaseCharacter(characterId);
    }

    private static Status Aborian(int stageId)
    {
        if(stageId < 136) return Status.Failure;
        if(MainDatabaseController.Character == null) return Status.Failure;
        var characterId = (int)CharacterName.Aborian;
        return MainDatabaseController.Character.ReleaseCharacter(characterId);
    }

    private static Status DarkLord(int stageId)
    {
        // The highest threshold: stage 151 or more.
        if(stageId < 151) return Status.Failure;
        if(MainDatabaseController.Character == null) return Status.Failure;
        var characterId = (int)CharacterName.DarkLord;
        return MainDatabaseController.Character.ReleaseCharacter(characterId);
    }
}
