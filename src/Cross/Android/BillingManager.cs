/*
 * Runs one Google Play in-app purchase at a time and reports the result to the game server before
 * consuming the item. Purchase stores a Task and calls GoogleIAB.init, and the GoogleIAB events
 * then move the flow along. Billing support leads to an inventory query. An owned purchase found
 * there is reported again; otherwise a new purchase is started. Each reported purchase goes
 * through BillingService.ReflectPurchase to Success, which consumes the product, and the consume
 * event fires the caller's callbacks. Every failure path goes through Failure(string), which runs
 * the failure and finally callbacks and clears the shared task and jsonOperation fields.
 */
namespace Cross.Android {
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class BillingManager : Singleton<BillingManager> {
		/// <summary>
		/// ConfirmCount caps how many times Confirm wraps a failure handler with one retry per
		/// purchase; confirmCount counts the wraps so far and is reset to zero by each Purchase
		/// call.
		/// </summary>
		private const int ConfirmCount = 1;
		private static int confirmCount = 0;

		[SerializeField]
		private string base64EncodedPublicKey = string.Empty;

		[SerializeField]
		private ProgressDialog.Paramater progressJapanese;
		[SerializeField]
		private ProgressDialog.Paramater progressEnglish;
		[SerializeField]
		private bool reset;

		/// <summary>
		/// Returns an empty string when no instance exists, so GoogleIAB.init is never handed a
		/// null key.
		/// </summary>
		private static string Base64EncodedPublicKey {
			get {
				if(Instance == null)
					return string.Empty;
				return Instance.base64EncodedPublicKey;
			}
		}
		/// <summary>
		/// Chooses the dialog parameters by Utility.Japanese; callers check the result for null
		/// before showing or closing the dialog.
		/// </summary>
		public ProgressDialog.Paramater Progress {
			get {
				if(Utility.Japanese)
					return progressJapanese;
				return progressEnglish;
			}
		}

		#region // UnityEngine
		private void OnValidate() {
			if(reset) {
				// The toggle is cleared first so the defaults are applied once per tick rather
				// than on every later validation.
				reset = false;
				progressJapanese = new ProgressDialog.Paramater(R.drawable.none, null, "しばらくお待ち下さい。");
				progressEnglish = new ProgressDialog.Paramater(R.drawable.none, null, "Loading...");
			}
		}
		/// <summary>
		/// Handlers stay subscribed only while enabled, so events that arrive while the object is
		/// disabled are not handled and the task is not cleared.
		/// </summary>
		private void OnEnable() {
			GoogleIABManager.billingSupportedEvent             += BillingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent          += BillingNotSupportedEvent;
			GoogleIABManager.queryInventorySucceededEvent      += QueryInventorySucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent         += QueryInventoryFailedEvent;
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += PurchaseCompleteAwaitingVerificationEvent;
			GoogleIABManager.purchaseSucceededEvent            += PurchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent               += PurchaseFailedEvent;
			GoogleIABManager.consumePurchaseSucceededEvent     += ConsumePurchaseSucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent        += ConsumePurchaseFailedEvent;
			GoogleIAB.enableLogging(true);
			GoogleIAB.setAutoVerifySignatures(true);
		}
		private void OnDisable() {
			GoogleIABManager.billingSupportedEvent             -= BillingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent          -= BillingNotSupportedEvent;
			GoogleIABManager.queryInventorySucceededEvent      -= QueryInventorySucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent         -= QueryInventoryFailedEvent;
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= PurchaseCompleteAwaitingVerificationEvent;
			GoogleIABManager.purchaseSucceededEvent            -= PurchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent               -= PurchaseFailedEvent;
			GoogleIABManager.consumePurchaseSucceededEvent     -= ConsumePurchaseSucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent        -= ConsumePurchaseFailedEvent;
		}
		private void OnApplicationQuit() {
			// Drops any in-flight state without running its callbacks, then releases the billing
			// service.
			jsonOperation = null;
			task          = null;
			GoogleIAB.unbindService();
		}
		#endregion // UnityEngine

		/// <summary>
		/// Holds one purchase request: the product id string, a price that
		/// QueryInventorySucceededEvent fills from the store, the int and string extras forwarded
		/// unchanged to ReflectPurchase, and the caller's callbacks.
		/// </summary>
		public class Task {
			public int? userId;
			public string productId;
			public string price;
			public int? int01;
			public int? int02;
			public int? int03;
			public int? int04;
			public int? int05;
			public string string01;
			public string string02;
			public string string03;
			public string string04;
			public string string05;
			public Action<JsonOperation> success;
			public Action<JsonOperation> failure;
			public Action<JsonOperation> @finally;

			public Task(int? userId, string productId, int? int01, int? int02, int? int03, int? int04, int? int05, string string01, string string02, string string03, string string04, string string05, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally) {
				this.userId    = userId;
				this.productId = productId;
				this.int01     = int01;
				this.int02     = int02;
				this.int03     = int03;
				this.int04     = int04;
				this.int05     = int05;
				this.string01  = string01;
				this.string02  = string02;
				this.string03  = string03;
				this.string04  = string04;
				this.string05  = string05;
				this.success   = success;
				this.failure   = failure;
				this.@finally  = @finally;
			}
		}
		/// <summary>
		/// Non-null while a purchase is in flight; Failure(string) and
		/// ConsumePurchaseSucceededEvent set it back to null.
		/// </summary>
		private Task task;

		/// <summary>
		/// Server response kept for the callbacks; it is set by Success or Failure(JsonOperation)
		/// and may still be null when a callback runs.
		/// </summary>
		private JsonOperation jsonOperation;

		public static void Purchase(int? userId, BillingProductId billingProductId, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally) {
			// The extras are passed as null, so BillingService leaves them out of the request.
			Purchase(userId, billingProductId, null, null, null, null, null, null, null, null, null, null, success, failure, @finally);
		}
		public static void Purchase(int? userId, BillingProductId billingProductId, int? int01, int? int02, int? int03, int? int04, int? int05, string string01, string string02, string string03, string string04, string string05, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally) {
			// Returns with no callback when there is no instance or a purchase is already running,
			// so a second caller gets no signal.
			if(Instance == null || Instance.task != null)
				return;
			Instance.jsonOperation = null;
			Instance.task = new Task(userId, billingProductId.ToString(), int01, int02, int03, int04, int05, string01, string02, string03, string04, string05, success, failure, @finally);
			confirmCount = 0;
			// The reply arrives as BillingSupportedEvent or BillingNotSupportedEvent.
			GoogleIAB.init(Base64EncodedPublicKey);
		}

		private void BillingSupportedEvent() {
			Debug.Log("BillingSupportedEvent");
			if(task == null) {
				Failure("task == null");
				return;
			}
			// Queries only this product, to learn its price and whether an unconsumed purchase of
			// it already exists.
			GoogleIAB.queryInventory((new string[]{task.productId}));
		}
		private void BillingNotSupportedEvent(string error) {
			Failure("BillingNotSupportedEvent : " + error);
		}
		private void QueryInventorySucceededEvent(List<GooglePurchase> gps, List<GoogleSkuInfo> skus) {
			Debug.Log(string.Format("QueryInventorySucceededEvent. total purchases: {0}, total skus: {1}", gps.Count, skus.Count));

			Debug.Log("queryInventorySucceededEvent");
			if(task == null) {
				Failure("QueryInventorySucceededEvent : task == null");
				return;
			}
			// Takes the price from the first matching SKU; if none matches, price stays null and
			// BillingService omits it.
			for(int i = 0, iend = skus.Count; i < iend; i++) {
				if(skus[i] == null)
					continue;
				if(skus[i].productId == task.productId) {
					task.price = skus[i].price;
					break;
				}
			}
			// An owned but unconsumed purchase of this product is reported to the server again
			// instead of being bought anew, and Success then consumes it.
			for(int i = 0, iend = gps.Count; i < iend; i++) {
				if(gps[i] == null)
					continue;
				if(gps[i].productId == task.productId) {
					if(Progress != null)
						ProgressDialog.Show(Progress);
					if(task == null)
						BillingService.ReflectPurchase(null, null, gps[i].orderId, gps[i].packageName, gps[i].productId, gps[i].purchaseTime, gps[i].purchaseToken, null, null, null, null, null, null, null, null, null, null, Success, Confirm(Failure), null         );
					else
						BillingService.ReflectPurchase(task.userId, task.price, gps[i].orderId, gps[i].packageName, gps[i].productId, gps[i].purchaseTime, gps[i].purchaseToken, task.int01, task.int02, task.int03, task.int04, task.int05, task.string01, task.string02, task.string03, task.string04, task.string05, Success, Confirm(Failure), null);
					return;
				}
			}
			// No owned purchase was found, so the store purchase flow starts; its outcome arrives
			// at PurchaseSucceededEvent or PurchaseFailedEvent.
			GoogleIAB.purchaseProduct(task.productId);
		}
		private void QueryInventoryFailedEvent(string error) {
			Failure("QueryInventoryFailedEvent : " + error);
		}
		private void PurchaseSucceededEvent(GooglePurchase gp) {
			Debug.Log("PurchaseSucceededEvent gp : " + gp);
			Debug.Log("PurchaseSucceededEvent task : " + task);
			if(Progress != null)
				ProgressDialog.Show(Progress);
			// Confirm(Failure) is evaluated here, so the first report of each Purchase gets a
			// retry wrapper and later reports get plain Failure.
			if(task == null)
				BillingService.ReflectPurchase(null, null, gp.orderId, gp.packageName, gp.productId, gp.purchaseTime, gp.purchaseToken, null, null, null, null, null, null, null, null, null, null, Success, Confirm(Failure), null);
			else
				BillingService.ReflectPurchase(task.userId, task.price, gp.orderId, gp.packageName, gp.productId, gp.purchaseTime, gp.purchaseToken, task.int01, task.int02, task.int03, task.int04, task.int05, task.string01, task.string02, task.string03, task.string04, task.string05, Success, Confirm(Failure), null);
		}
		private void PurchaseFailedEvent(string error) {
			Failure("PurchaseFailedEvent error : " + error);
		}
		private void ConsumePurchaseSucceededEvent(GooglePurchase gp) {
			Debug.Log("ConsumePurchaseSucceededEvent gp : " + gp);
			Debug.Log("ConsumePurchaseSucceededEvent task : " + task);
			Debug.Log("ConsumePurchaseSucceededEvent task : " + task);
			// Success fires only when the consumed purchase has a package name, order id and
			// product id and matches the task's product, while finally runs whenever a task
			// exists.
			if(task != null && task.success != null && gp != null && !string.IsNullOrEmpty(gp.packageName) && !string.IsNullOrEmpty(gp.orderId) && !string.IsNullOrEmpty(gp.productId) && gp.productId == task.productId)
				task.success(jsonOperation);
			if(task != null && task.@finally != null)
				task.@finally(jsonOperation);
			// Clearing the task lets the next Purchase call proceed.
			jsonOperation = null;
			task          = null;
			if(Progress != null)
				ProgressDialog.Close();
		}
		private void ConsumePurchaseFailedEvent(string error) {
			// Failure already runs the callbacks and clears the task, so the task logged next is
			// null.
			Failure("ConsumePurchaseFailedEvent error : " + error);
			Debug.Log("ConsumePurchaseFailedEvent task : " + task);
			if(Progress != null)
				ProgressDialog.Close();
		}

		private void PurchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature) {
			Debug.Log("PurchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
		}

		/// <summary>
		/// The server reply must parse as a CommonJsonObject with status true, or the purchase is
		/// treated as failed. Only then is the product consumed, and the consume event delivers the
		/// final callbacks.
		/// </summary>
		private void Success(JsonOperation jo) {
			if(jo == null) {
				Failure("void Success(JsonOperation jo) jo == null");
				return;
			}
			CommonJsonObject cjo = jo.GetJson<CommonJsonObject>();
			if((cjo == null) || !cjo.status) {
				Failure("void Success(JsonOperation jo) (cjo == null) || !cjo.status");
				return;
			}
			jsonOperation = jo;
			if(task == null)
				return;
			GoogleIAB.consumeProduct(task.productId);
		}
		/// <summary>
		/// Server-error path: the response is kept so the failure and finally callbacks receive it.
		/// </summary>
		public void Failure(JsonOperation jo) {
			jsonOperation = jo;
			Failure("Connetion error");
		}
		/// <summary>
		/// Logs the reason, invokes failure and then finally with the current jsonOperation, resets
		/// both fields, and closes the progress dialog.
		/// </summary>
		public void Failure(string error) {
			Debug.Log("Cross.BillingManager.Failure error : " + error);
			if(task != null && task.failure != null)
				task.failure(jsonOperation);
			if(task != null && task.@finally != null)
				task.@finally(jsonOperation);
			jsonOperation = null;
			task          = null;
			if(Progress != null)
				ProgressDialog.Close();
		}
		private static Action<JsonOperation> Confirm() {
			return Confirm(null);
		}
		/// <summary>
		/// With ConfirmCount 1: the first call after Purchase raises confirmCount from 0 to 1 and
		/// returns a handler that reruns BillingSupportedEvent. That re-queries inventory, finds
		/// the owned purchase and reports it again. Any later call returns action unchanged, so a
		/// second server failure reaches Failure. When action is null, the query reruns at once.
		/// </summary>
		private static Action<JsonOperation> Confirm(Action<JsonOperation> action) {
			if((BillingManager.Instance == null) || ((BillingManager.confirmCount + 0) >= (BillingManager.ConfirmCount + 0)))
				return action;
			BillingManager.confirmCount++;
			if(action == null) {
				BillingManager.Instance.BillingSupportedEvent();
				return action;
			}
			else {
				return (JsonOperation jo) => {
					BillingManager.Instance.BillingSupportedEvent();
				};
			}
		}
	}
}
