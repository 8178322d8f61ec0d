using System;
using System.IO;
using System.Linq;
using Xunit;

namespace JalnoNix.Tests
{
    /// <summary>Options, log and the helpers of CGlobal, as the jobs use them.</summary>
    public class OptionsTests
    {
        [Fact]
        public void WithoutProtdir_TheLogCopyGoesToTheTempFolder_PasswordKeepsItsCase()
        {
            string sL_Copy = Path.Combine(Path.GetTempPath(), "MyGAEB.log");
            File.Delete(sL_Copy);
            COptionen.stcG_Optionen.Init();
            Assert.True(COptionen.Fkt_Optionen(new[] { "JalnoNix.exe", "/silent", "/do=inittable", "/pid=41", "/pwd=GeHeim" }), COptionen.Error);
            Assert.True(File.Exists(sL_Copy));
            Assert.Equal("GeHeim", COptionen.stcG_Optionen.sPwd);
        }

        [Fact]
        public void Log_WritesErrorRowsAgainAfterAFailedInsert()
        {
            Assert.Equal(0, Job.Run("/do=inittable", "/pid=42"));
            // Without /ini the ODBC data source CRGUP is used, which this machine does not have.
            Job.Options("/silent", "/pid=42");
            CGlobal.clLog.WriteException("OptionsTests", new Exception("ohne Datenbank"), "erster Eintrag");
            Job.Options("/silent", "/ini=sql.ini", "/pid=42");
            CGlobal.clLog.WriteException("OptionsTests", new Exception("mit Datenbank"), "zweiter Eintrag");
            Assert.Contains(Job.Rows().ErrorTable.Select(), r => r["langtext"].ToString() == "OptionsTests zweiter Eintrag");
        }
    }
}
