/// <summary>
/// A jewel pack of the phone's store.
/// </summary>
public class RechargeModel
{
	public string id;
}
