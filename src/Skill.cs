/// <summary>
/// Skill effects, with None at 0 so an unset value means no skill.
/// </summary>
public enum Skill
{
    None,
    RandomOne,
    RandomDiamond,
    RandomCross,
    RandomBomb,
    RepairMovesOne,
    ChangeGY,
    ChangeYG,
    ChangeGR,
    ChangeRG,
    ChangeAA,
    DestroyObstacle,
}
