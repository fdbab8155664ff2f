/*
 * Credits the first user row with currency for the product just bought, saves it and toggles three
 * optional result objects. OnClickExecute resets those objects before the base class starts the
 * purchase. Success, Failure and Finally then show or hide them as the callbacks arrive.
 */
using UnityEngine;
using Cross.Android;
using Cross;

public class BillingControllerCustom : BillingController
{
    [SerializeField]
    private GameObject success;
    [SerializeField]
    private GameObject failure;
    [SerializeField]
    private GameObject @finally;

    public override void Success(JsonOperation jo)
    {
        if(MainDatabaseController.User.Table == null) return;
        if(MainDatabaseController.User.Table[0] == null) return;

        UserDto dto = MainDatabaseController.User.Table[0];
        // A missing balance is treated as zero so the addition below has a value to add to.
        if(!dto.Money.HasValue)
        {
            dto.Money = 0;
        }

        // Example: a balance of 100 buying star3 ends at 320. A product not listed adds nothing
        // but is still saved and tracked.
        switch (billingProductId)
        {
            case BillingProductId.star1:
                dto.Money += 20;
                break;
            case BillingProductId.star2:
                dto.Money += 65;
                break;
            case BillingProductId.star3:
                dto.Money += 220;
                break;
            case BillingProductId.star4:
                dto.Money += 480;
                break;
            case BillingProductId.star5:
                dto.Money += 810;
                break;
        }

        MainDatabaseController.User.Update(new UserDto[]{dto});

        GrowthPush.TrackEvent("Payment");

        if(success == null) return;
        success.SetActive(true);
    }

    public override void Failure(JsonOperation jo)
    {
        if(failure == null) return;
        failure.SetActive(true);
    }

    public override void Finally(JsonOperation jo)
    {
        if(@finally == null) return;
        @finally.SetActive(false);
    }

    protected override void OnClickExecute()
    {
        if(success != null) success.SetActive(false);
        if(failure != null) failure.SetActive(false);
        // The @finally object is shown here and hidden again in Finally.
        if(@finally != null) @finally.SetActive(true);

        base.OnClickExecute();
    }
}
