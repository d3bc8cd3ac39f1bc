namespace Seagull.Framework.License
{
	/// <summary>
	/// The product key data a licence status comes with; handed on to the licence's SetLicense.
	/// </summary>
	public class ProductKeyCodeData
	{
	}
}
