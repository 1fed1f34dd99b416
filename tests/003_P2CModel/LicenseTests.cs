using P2CModel.NativeWrappers;
using Xunit;

namespace Security.Tests.P2CModel
{
    public class LicenseTests
    {
        [Fact]
        public void TheLicenceCheckRefusesAsAnExpiredTrialAndTakesNoKeyOrSerial()
        {
            Assert.Equal(RegistrationStatus.TrialExpired, LicenseInfo.RegistrationStatus);
            Assert.False(LicenseInfo.LicenseValid);
            Assert.Equal(0, LicenseInfo.GetDaysLeft());
            Assert.False(LicenseInfo.InstallSmartKey("AAAA-BBBB-CCCC-DDDD"));
            Assert.False(LicenseInfo.CheckSerial());
            Assert.False(LicenseInfo.IsPermanentKey());
            Assert.Equal(RegistrationStatus.TrialExpired, LicenseInfo.RegistrationStatus);
        }
    }
}
