/*
 * Sells three items for in-game money kept on the first user row. A public Buy method passes a
 * price enum to ItemBuy, which checks and deducts the money, raises that item's count, saves row 0
 * and refreshes the first three item buttons. When money is short it hands off to the rainbow star
 * controller's shop dialog and saves nothing. The user row is fetched on the first purchase and
 * kept in a field afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemManager : MonoBehaviour {
    //******************************
    //*アイテム購入価格
    //******************************
    public const int Item1Price = 4;
    public const int Item2Price = 5;
    public const int Item3Price = 6;
    //**********

    //*アイテム購入価格の列挙型
    public enum Price { Item1, Item2, Item3 }

    //******************************
    //*SerializeField呼び出し
    //******************************
    [SerializeField]
    private RainbowStarControll rainbowStarControll;

    [SerializeField]
    private Animator itemBuyDialog;

    [SerializeField]
    private Animator endDialog;

    [SerializeField]
    private Animator dialogOpenAnim;

    [SerializeField]
    private List<ItemButton> itemButtonList;

    private UserDto user;

    //******************************
    //*イニシャライズ
    //******************************
    private void Initialize() {
        // Each guard leaves user unset; ItemBuy calls this only while user is null, so a later
        // purchase can pick the row up once it exists.
        if(MainDatabaseController.User.Table == null) { return; }
        if(MainDatabaseController.User.Table[0] == null) { return; }
        user = MainDatabaseController.User.Table[0];
    }
    //**********

    //******************************
    //*1フレーム毎の処理
    //******************************
    void Update() {
    }
    //**********

    //******************************
    //*アイテム購入の処理
    //******************************
    private void ItemBuy(Price price) {
        if(user == null) { Initialize(); }

        // Every case returns early on insufficient money, so the save, end dialog and button
        // refresh below run only after a successful deduction.
        switch(price) { //アイテムコストの判定と決済処理
            case Price.Item1:
                if(user.Money < Item1Price) { OpenNoMoneyDialog(); return; }
                user.Money -= Item1Price;
                // Item counts are nullable; a null count starts at 0, so the first purchase stores
                // 1.
                if(user.Item1 == null) { user.Item1 = 0; }
                user.Item1++;
                break;
            case Price.Item2:
                if(user.Money < Item2Price) { OpenNoMoneyDialog(); return; }
                user.Money -= Item2Price;
                if(user.Item2 == null) { user.Item2 = 0; }
                user.Item2++;
                break;
            case Price.Item3:
                if(user.Money < Item3Price) { OpenNoMoneyDialog(); return; }
                user.Money -= Item3Price;
                if(user.Item3 == null) { user.Item3 = 0; }
                user.Item3++;
                break;
        }
        // Writes row 0 back before the buttons refresh, so the counts they show come from the
        // updated data.
        MainDatabaseController.User.Update(0);
        OpenEndDialog();
        // Expects the list to hold at least three buttons, one per item.
        itemButtonList[0].ItemNumSet();
        itemButtonList[1].ItemNumSet();
        itemButtonList[2].ItemNumSet();
    }
    //**********

    //******************************
    //*各アイテムの購入
    //******************************
    public void Buy1() {
        ItemBuy(Price.Item1);
    }

    public void Buy2() {
        ItemBuy(Price.Item2);
    }

    public void Buy3() {
        ItemBuy(Price.Item3);
    }
    //**********

    //******************************
    //*購入終了のダイアログを開く
    //******************************
    private void OpenEndDialog() {
        if(endDialog != null && dialogOpenAnim != null) {
            // Clearing the controller before assigning it again makes the Animator start the open
            // animation from the beginning each time the dialog is shown.
            endDialog.runtimeAnimatorController = null;
            endDialog.runtimeAnimatorController = dialogOpenAnim.runtimeAnimatorController;
            endDialog.gameObject.SetActive(true);
        }
    }
    //**********

    //******************************
    //*お金がないダイアログを開く
    //******************************
    public void OpenNoMoneyDialog() {
        if(rainbowStarControll != null) { rainbowStarControll.ShopDialogOpen(); }
    }
    //**********

    //******************************
    //*アイテムがないダイアログを開く
    //******************************
    public void OpenNoItemDialog() {
        if(itemBuyDialog != null) {
            itemBuyDialog.runtimeAnimatorController = null;
            itemBuyDialog.runtimeAnimatorController = dialogOpenAnim.runtimeAnimatorController;
            itemBuyDialog.gameObject.SetActive(true);
        }
    }
    //**********
}
