// Stand-in for the in-app billing plug-in (billing is not rebuilt): there is no store here, so
// every purchase answers unpaid. Only a test's own call of Finish may answer paid.
public class UM_InAppProduct
{
	public string id;
}

public class UM_PurchaseResult
{
	public bool isSuccess;
	public UM_InAppProduct product;
}

public class UM_InAppPurchaseManager
{
	public static UM_InAppPurchaseManager Client = new UM_InAppPurchaseManager();

	public event System.Action<UM_PurchaseResult> OnPurchaseFinished;

	public void Purchase(string productId) { Finish(productId, false); }

	public void Finish(string productId, bool paid)
	{
		if (OnPurchaseFinished != null) OnPurchaseFinished(new UM_PurchaseResult { isSuccess = paid, product = new UM_InAppProduct { id = productId } });
	}
}
