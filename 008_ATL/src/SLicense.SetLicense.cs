using Seagull.Framework.License;

public partial class SLicense
{
  /// <summary>
  /// The licensed half of CollectData: it leaves the trial state. The edition comes with the key's
  /// native data, which is not readable here, so none is set.
  /// </summary>
  unsafe void SetLicense(ProductKeyCodeData pkcData, ATL.NativeString * pkcString, bool bIsEntG, int licenseStatus)
  {
    this.Edition = LicenseConstants.Edition.None;
    ActivationState = LicenseConstants.ActivationState.None;
    TrialDaysRemaining = 0;
  }
}
