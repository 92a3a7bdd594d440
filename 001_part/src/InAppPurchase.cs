/*
 * Static entry point for in-app purchases that forwards to InAppManager: Init and Start set up and
 * open the store and record in bLoadStore whether the store was started. PurchaseItem then asks
 * InAppManager to buy an item, tagged with the user's unique id and an order key.
 */
using System.Runtime.InteropServices;















public class InAppPurchase
		{
		/// <summary>
		/// Init and the private constructor set this to false, and Start sets it to true.
		/// </summary>
		public static bool bLoadStore;

		[DllImport("__Internal")]
		private static extern void InAppPurchase_Start();
	
		[DllImport("__Internal")]
		private static extern void InAppPurchase_PurchaseItem(string id);
	
		[DllImport("__Internal")]
		private static extern bool InAppPurchase_CanMakePurchase();

		[DllImport("__Internal")]
		private static extern void InAppPurchase_FinishTransaction(bool bSuccess);

		[DllImport("__Internal")]
		private static extern void InAppPurchase_TimeoutTransaction();



	
		private InAppPurchase ()
		{
				bLoadStore = false;
		}
	
		public static InAppPurchase _instance = new InAppPurchase ();

		public static void Init ()
		{
				bLoadStore = false;		
				InAppManager.InAppInitialize ();
		}

		public static void Start ()
		{
				bLoadStore = true;	
				InAppManager.InAppStoreStart ();
		}
	
		public static void PurchaseItem (string id)
		{
				MyDebugMsg.Log ("PurchaseItem id : " + id);
				
				// Quantity is fixed at one, and the unique user id is passed as a string.
				InAppManager.RequestInAppBuyItem (id, 1, GalrarexHub.GetUniqueUserId ().ToString (), InAppManager.getOrderKey ());
		}

		public static bool CanMakePurchase ()
		{
				bool result = false;				

				result = true;
				
				return result;
		}
	
		public static void FinishServerConfirm (bool bSuccess)
		{
		}	

		public static void TimeoutTransaction ()
		{
		}
}
