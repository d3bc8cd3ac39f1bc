using Seagull.Framework.License;
using Xunit;

namespace ATL.Tests
{
	public class LicenseTests
	{
		[Fact]
		public unsafe void LicensedStatusesLeaveTrialOthersAreStandardAutomationTrial()
		{
			var licensed = new SLicense(0x106, new ProductKeyCodeData(), null);
			Assert.True(licensed.IsValid);
			Assert.False(licensed.IsTrial);
			Assert.NotEqual(LicenseConstants.ActivationState.Trial, licensed.ActivationState);

			var other = new SLicense(7, new ProductKeyCodeData(), null);
			Assert.True(other.IsTrial);
			Assert.Equal(LicenseConstants.Edition.StandardAutomation, other.Edition);
			Assert.Equal(LicenseConstants.ActivationState.Trial, other.ActivationState);
			Assert.Equal(other.TrialDaysRemaining <= 0, other.IsTrialExpired);
		}
	}
}
