/*
 * Sends a purchase record to the game server. ReflectPurchase flattens its arguments into
 * alternating key and value strings, skipping absent optional fields, then builds a JsonOperation
 * through JsonManager, starts it and returns it. The caller's callbacks receive the server
 * response.
 */
namespace Cross.Android {
	using System;
	using System.Collections.Generic;

	public static class BillingService {
		public static JsonOperation ReflectPurchase(int? userId, string price, string orderId, string packageName, string productId, long? purchaseTime, string purchaseToken, int? int01, int? int02, int? int03, int? int04, int? int05, string string01, string string02, string string03, string string04, string string05, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally) {
			// Keys and values alternate, for example userId 5 and orderId "A1" give "userId", "5",
			// then later "orderId", "A1".
			List<string> list01 = new List<string>();
			if(userId.HasValue) {
				list01.Add("userId");
				list01.Add(userId.ToString());
			}
			// generateId and countryCode are always sent, taken from Utility.
			list01.Add("generateId");
			list01.Add(Utility.GenerateId);
			list01.Add("countryCode");
			list01.Add(Utility.CountryCodeSimOrLanguage);
			// Store fields are omitted when null or empty, and purchaseTime when it has no value.
			if(!string.IsNullOrEmpty(price)) {
				list01.Add("price");
				list01.Add(price);
			}
			if(!string.IsNullOrEmpty(orderId)) {
				list01.Add("orderId");
				list01.Add(orderId);
			}
			if(!string.IsNullOrEmpty(packageName)) {
				list01.Add("packageName");
				list01.Add(packageName);
			}
			if(!string.IsNullOrEmpty(productId)) {
				list01.Add("productId");
				list01.Add(productId);
			}
			if(purchaseTime.HasValue) {
				list01.Add("purchaseTime");
				list01.Add(purchaseTime.ToString());
			}
			if(!string.IsNullOrEmpty(purchaseToken)) {
				list01.Add("purchaseToken");
				list01.Add(purchaseToken);
			}
			// The app version code is always included.
			list01.Add("appVer");
			list01.Add(Utility.VersionCode.ToString());
			if(int01.HasValue) {
				list01.Add("int01");
				list01.Add(int01.ToString());
			}
			if(int02.HasValue) {
				list01.Add("int02");
				list01.Add(int02.ToString());
			}
			if(int03.HasValue) {
				list01.Add("int03");
				list01.Add(int03.ToString());
			}
			if(int04.HasValue) {
				list01.Add("int04");
				list01.Add(int04.ToString());
			}
			if(int05.HasValue) {
				list01.Add("int05");
				list01.Add(int05.ToString());
			}
			// String extras are checked only for null, so an empty string is still sent as an
			// empty value.
			if(string01 != null) {
				list01.Add("string01");
				list01.Add(string01.ToString());
			}
			if(string02 != null) {
				list01.Add("string02");
				list01.Add(string02.ToString());
			}
			if(string03 != null) {
				list01.Add("string03");
				list01.Add(string03.ToString());
			}
			if(string04 != null) {
				list01.Add("string04");
				list01.Add(string04.ToString());
			}
			if(string05 != null) {
				list01.Add("string05");
				list01.Add(string05.ToString());
			}
			// The operation is started before it is returned, so the result reaches success,
			// failure and finally through JsonManager rather than through the return value.
			JsonOperation jo = JsonManager.Create("http://api.example:8080/PuzzliensWeb/rest/billing/reflectPurchase", null, success, failure, @finally, (list01.ToArray()));
			jo.Start();
			return jo;
		}
	}
}
