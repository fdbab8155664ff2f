/*
 * Lists the purchasable products by the names ToString returns, such as star3.
 */
namespace Cross.Android
{
    public enum BillingProductId
    {
        star1,
        star2,
        star3,
        star4,
        star5
    }
}
