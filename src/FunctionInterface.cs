using UnityEngine;
/// <summary>
/// The phone's store and exit ad, through the Java bridge.
/// </summary>
public class FunctionInterface {
	static AndroidJavaObject Activity () {
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		return jc.GetStatic<AndroidJavaObject> ("currentActivity");
	}

	public static void Pay (string productId) {
		Activity ().Call ("pay", productId);
	}

	/// <summary>
	/// The store answers "id|price" entries split by ';'.
	/// </summary>
	public static void GetProduct () {
		string products = Activity ().Call<string> ("getProduct");
		if (products == null)
			return;
		GlobalVariable.productList.Clear ();
		foreach (string product in products.Split (';'))
			if (product.Length > 0)
				GlobalVariable.productList.Add (product);
	}

	public static void CheckOrder () {
		Activity ().Call ("checkOrder");
	}

	public static void ShowExitAD () {
		Activity ().Call ("showExitAD");
	}
}
