/*
 * Names the request fields of an in-app purchase report, as string constants that a caller uses as
 * keys.
 */
namespace Cross.Android
{
    public static class BillingPost
    {
        #region Variable
        /// <summary>
        /// These keys are camelCase, unlike the snake_case keys of the social post classes, so the
        /// two sets cannot be swapped for each other.
        /// </summary>
        public const string UserId = "userId";
        public const string GenerateId = "generateId";
        public const string CountryCode = "countryCode";
        public const string Price = "price";
        public const string OrderId = "orderId";
        public const string PackageName = "packageName";
        public const string ProductId = "productId";
        public const string PurchaseTime = "purchaseTime";
        public const string PurchaseToken = "purchaseToken";
        public const string AppVer = "appVer";

        /// <summary>
        /// Ten numbered keys, five for ints and five for strings, whose meaning is not fixed here,
        /// so sender and receiver must agree on it.
        /// </summary>
        public const string Int01 = "int01";
        public const string Int02 = "int02";
        public const string Int03 = "int03";
        public const string Int04 = "int04";
        public const string Int05 = "int05";
        public const string String01 = "string01";
        public const string String02 = "string02";
        public const string String03 = "string03";
        public const string String04 = "string04";
        public const string String05 = "string05";
        #endregion
    }
}
