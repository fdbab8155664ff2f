/*
 * Toggles one of three purchasable items, chosen by num, on the first user record. OnEnable caches
 * MainDatabaseController.User.Table[0], shows the item count in the label, and clears the check
 * mark. A click runs ItemUse. Selecting an item deducts its cost (4, 5 or 6 Money for items 1–3),
 * sets the matching CellManager flag and shows the description in the current language. Clicking
 * again refunds the cost and clears the flag. Each change is saved with User.Update(0).
 */
using UnityEngine;

public class ItemButton : MonoBehaviour
{
	[SerializeField]
	ItemManager itemManager;
	[SerializeField]
	int num;
	[SerializeField]
	UILabel label;
	[SerializeField]
	GameObject check;
	[SerializeField]
	UILabel itemDescription;//アイテムを選んだときの説明
	[SerializeField]
	string japanese;
	[SerializeField]
	string english;
	/// <summary>
	/// Stays null until OnEnable finds a record; ItemNumSet and ItemUse do nothing while it is
	/// null.
	/// </summary>
	UserDto user;

	void OnEnable()
	{
		if (MainDatabaseController.User == null)
		{
			return;
		}

		if(MainDatabaseController.User.Table == null)
		{
			return;
		}

		if (MainDatabaseController.User.Table[0] == null)
		{
			return;
		}

		user = MainDatabaseController.User.Table[0];//ユーザー情報を引っ張ってくる
		ItemNumSet();
		ItemReset();
	}

	void Update()
	{

	}

	/// <summary>
	/// A missing count is set to 0 in memory but not saved here. Values of num other than 1–3 leave
	/// the label unchanged.
	/// </summary>
	public void ItemNumSet()
	{
		if (user == null)
		{
			return;
		}

		switch(num)
		{
			case 1:
				if (!user.Item1.HasValue)
				{
					user.Item1 = 0;
					label.text = "x0";
				}
				else
				{
					label.text = "x" + user.Item1.ToString();
				}
				break;
			case 2:
				if (!user.Item2.HasValue)
				{
					user.Item2 = 0;
					label.text = "x0";
				}
				else
				{
					label.text = "x" + user.Item2.ToString();
				}
				break;
			case 3:
				if (!user.Item3.HasValue)
				{
					user.Item3 = 0;
					label.text = "x0";
				}
				else
				{
					label.text = "x" + user.Item3.ToString();
				}
				break;
		}
	}

	void ItemReset()
	{
		check.SetActive(false);
	}

	/// <summary>
	/// The check mark's active state is the selection. The money test applies only when selecting,
	/// so deselecting always refunds. For example, with item 2 (cost 5): Money 4 opens the dialog
	/// and changes nothing, while Money 7 leaves 2 and turns the check mark on.
	/// </summary>
	void ItemUse()
	{
		if (user == null)
		{
			return;
		}

		switch (num)
		{
			case 1:
				if(!check.activeSelf && user.Money < 4)
				{
					OpenDialog();
					return;
				}

				if (check.activeSelf)
				{
					check.SetActive(false);
					CellManager.item1Use = false;
					user.Money += 4;//1Use * 4
					MainDatabaseController.User.Update(0);
				}
				else if (!check.activeSelf && user.Money >= 4)
				{
					check.SetActive(true);
					CellManager.item1Use = true;
					user.Money -= 4;
					MainDatabaseController.User.Update(0);

					if (Utility.Japanese)
					{
						itemDescription.text = japanese;
					}
					else
					{
						itemDescription.text = english;
					}
				}
				break;
			case 2:
				if (!check.activeSelf && user.Money < 5)
				{
					OpenDialog();
					return;
				}

				if (check.activeSelf)
				{
					check.SetActive(false);
					CellManager.item2Use = false;
					user.Money += 5;
					MainDatabaseController.User.Update(0);
				}
				else if (!check.activeSelf && user.Money >= 5)
				{
					check.SetActive(true);
					CellManager.item2Use = true;
					user.Money -= 5;
					MainDatabaseController.User.Update(0);

					if (Utility.Japanese)
					{
						itemDescription.text = japanese;
					}
					else
					{
						itemDescription.text = english;
					}
				}
				break;
			case 3:
				if (!check.activeSelf && user.Money < 6)
				{
					OpenDialog();
					return;
				}

				if (check.activeSelf)
				{
					check.SetActive(false);
					CellManager.item3Use = false;
					user.Money += 6;
					MainDatabaseController.User.Update(0);
				}
				else if (!check.activeSelf && user.Money >= 6)
				{
					check.SetActive(true);
					CellManager.item3Use = true;
					user.Money -= 6;
					MainDatabaseController.User.Update(0);

					if (Utility.Japanese)
					{
						itemDescription.text = japanese;
					}
					else
					{
						itemDescription.text = english;
					}
				}
				break;
		}

		// Saves once more after the switch, including when num matches no case.
		MainDatabaseController.User.Update(0);
	}

	/// <summary>
	/// お金が足りないときにダイアログを開ける
	/// </summary>
	void OpenDialog()
	{
		itemManager.OpenNoMoneyDialog();
	}

	/// <summary>
	/// Handles the click message sent to this object.
	/// </summary>
	void OnClick()
	{
		ItemUse();
	}
}
