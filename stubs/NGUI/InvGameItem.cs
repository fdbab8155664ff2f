// Stand-in for NGUI 3's inventory example: an item instance made from a base item, with a quality and a level.
[System.Serializable]
public class InvGameItem
{
	// Twelve grades, 0 (worst) to 11 (best); the scripts cast them from a random int.
	public enum Quality
	{
	}

	public int id;
	public InvBaseItem baseItem;
	public Quality quality;
	public int itemLevel = 1;

	public InvGameItem (int id, InvBaseItem bi)
	{
		this.id = id;
		baseItem = bi;
	}
}
