/*
 * Converts a native license status code into the LicenseBase properties. Licensed codes pass the
 * key data to SetLicense and clear the trial flags. Every other code falls back to a trial
 * edition, which counts as expired when no trial days remain.
 */
using System;
using Seagull.Framework.License;

public partial class SLicense : LicenseBase, IDisposable
{
  public unsafe SLicense(int licenseStatus, ProductKeyCodeData pkcData, ATL.NativeString * pkcString)
  {
    CollectData(licenseStatus, pkcData, pkcString);
  }

  public unsafe void CollectData(int licenseStatus, ProductKeyCodeData pkcData, ATL.NativeString * pkcString)
  {
    // Bit 8 (0x100) carries a flag for SetLicense and is cleared before the switch. For example,
    // 0x10C gives a flag of true and a status of 12.
    bool bIsEntG = (((licenseStatus >> 8) & 0x01) != 0);
    licenseStatus &= ~0x100;

    this.IsValid = true;
    switch (licenseStatus)
    {
      case 0:
      case 6:
      case 12:
      case 13:
      case 14:
        SetLicense( pkcData, pkcString, bIsEntG, licenseStatus );
        IsTrial = false;
        IsTrialExpired = false;
        return;

      case 1:
      case 2:
      case 3:
      case 4:
      case 5:
      case 7:
      case 8:
      case 9:
      case 10:
      case 11:
      // Because default is grouped with the listed codes, any unlisted status is treated as a
      // trial.
      default:
        break;
    }

    this.Edition = LicenseConstants.Edition.StandardAutomation;

    ActivationState = LicenseConstants.ActivationState.Trial;

    TrialDaysRemaining = 0;
    IsTrial = true;
    int tmpTrialDays = this.GetTrialDaysRemaining();
    // A result of zero or less marks the trial expired and leaves TrialDaysRemaining at 0.
    if ( tmpTrialDays > 0 )
    {
      TrialDaysRemaining = tmpTrialDays;
      IsTrialExpired = false;
    }
    else
    {
      IsTrialExpired = true;
    }

  }

  int GetGraceDaysRemaining()
  {
    return Module1.License_GetGraceDaysRemaining( false );
  }
  #region IDisposable Members
  protected virtual void Dispose( bool disposing )
  {
  }

  public sealed override void Dispose()
  {
    Dispose( true );
    System.GC.SuppressFinalize( this );
  }
  #endregion
}
