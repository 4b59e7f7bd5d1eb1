using System.IO;
using System.Text;
using Alririo.eRecovery.Svc;
using Xunit;

namespace Svc.Tests
{
    public class IniTests
    {
        // The engine writes Restore.dat through AdminWritePrivateProfileString; what it wrote must read back,
        // a second section must not disturb the first, and a missing key gives the default.
        [Fact]
        public void WrittenValuesReadBackAndMissingKeyGivesDefault()
        {
            string ini = Path.Combine(Path.GetTempPath(), "SvcTests-" + Path.GetRandomFileName(), "Restore.dat");
            Directory.CreateDirectory(Path.GetDirectoryName(ini));
            eRySvc svc = new eRySvc();

            Assert.True(svc.AdminWritePrivateProfileString("eRecovery", "Source", "HDD", ini));
            Assert.True(svc.AdminWritePrivateProfileString("DiscKind", "DiscKind", "DVD", ini));
            Assert.True(svc.AdminWritePrivateProfileString("eRecovery", "Source", "DVD", ini));

            StringBuilder value = new StringBuilder();
            Assert.Equal(3, svc.AdminGetPrivateProfileString("eRecovery", "Source", "", ref value, 260, ini));
            Assert.Equal("DVD", value.ToString());
            svc.AdminGetPrivateProfileString("DiscKind", "DiscKind", "", ref value, 260, ini);
            Assert.Equal("DVD", value.ToString());
            svc.AdminGetPrivateProfileString("eRecovery", "Missing", "none", ref value, 260, ini);
            Assert.Equal("none", value.ToString());
        }
    }
}
