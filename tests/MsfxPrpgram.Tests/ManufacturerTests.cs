/*
 * Runs the platform client's calls for the own company, the company list, and inbound and outbound
 * bill uploads, and checks the outcomes. The constructor copies the login settings from the ini
 * file beside the test binaries into HaMethod's static fields, so every test starts with the same
 * credentials. Tests that change shared static state (the password, the private token) restore it
 * or rely on the client to recover.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using MsfxPrpgram.BeldaRix;
using WMS.Class;
using Xunit;

namespace MsfxPrpgram.Tests
{
    /// <summary>
    /// xUnit runs classes in one named collection one after another, which matters because these
    /// tests overwrite static HaMethod fields.
    /// </summary>
    [Collection("standins")]
    public class ManufacturerTests
    {
        private readonly HaMethod ha = new HaMethod();
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own tick string;
        /// appended to a prefix such as "HYRK", it keeps bill numbers from colliding with those
        /// uploaded on earlier runs.
        /// </summary>
        private readonly string no = DateTime.Now.Ticks.ToString();

        /// <summary>
        /// 与 FrmMain.GetSetting 一样从程序旁的 ini 读取平台设置
        /// </summary>
        public ManufacturerTests()
        {
            Ini ini = new Ini(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ini", "cb_habit.ini"));
            HaMethod.UserName = ini.ReadValue("PriveLor", "UserName");
            HaMethod.Password = ini.ReadValue("PriveLor", "Password");
            HaMethod.PhoneSn = ini.ReadValue("PriveLor", "PhoneSn");
            HaMethod.Url = ini.ReadValue("PriveLor", "Url");
        }

        /// <summary>
        /// Takes the bill type as a parameter so a valid type (10202) and a refused one (10209) can
        /// share one otherwise identical outbound bill.
        /// </summary>
        private static ChuKu Outbound(string no, string type)
        {
            return new ChuKu { INVNO = "HYCK" + no, INVTYPE = type, FROMNO = "HY0001", TONO = "HY0003",
                CURCODE = new List<string> { "83000000000000000003", "83000000000000000004" } };
        }

        [Fact]
        public void GetSelf_ReturnsUsersCompany()
        {
            CompanySelf self = ha.GetSelf(out string msg);
            Assert.NotNull(self);
            Assert.Equal(101, self.corpId);
            Assert.Equal("HY0001", self.corpCode);
            Assert.Equal("哈药集团制药总厂", self.corpName);
            Assert.Equal("hyuser", self.userName);
        }

        [Fact]
        public void CountAndPages_CoverAllCompanies()
        {
            int count = ha.GetCompanyCount(out string msg);
            Assert.Equal(3, count);
            var all = new List<T_NORRIREX_Company>();
            // Rounds the page count up at 100 per page: 3 companies give (3+99)/100 = 1 page, 101
            // would give 2, and a count of 0 skips the loop.
            for (int page = 1; page <= (count + 99) / 100; page++)
            {
                all.AddRange(ha.GetCompanies(page, out msg));
            }
            // Sorting the ids makes the check independent of the order the pages return them in.
            Assert.Equal(new[] { "101", "102", "103" }, all.Select(c => c.corpId).OrderBy(c => c));
            Assert.Equal("HY0002", all.Single(c => c.corpId == "102").corpNo);
        }

        [Fact]
        public void UploadRuKu_Succeeds()
        {
            var ruKu = new RuKu { IN_NO = "HYRK" + no, IN_TYPE = "10101", CORP_CODE = "HY0002", IN_DATE = "2026-12-10",
                CREATER = "张三", CURCODE = new List<string> { "83000000000000000001", "83000000000000000002" } };
            Assert.True(ha.UploadRuKu(ruKu, out string msg), msg);
        }

        [Fact]
        public void UploadChuKu_Succeeds()
        {
            Assert.True(ha.UploadChuKu(Outbound(no, "10202"), out string msg), msg);
        }

        [Fact]
        public void UploadChuKu_BadTypeIsRefusedWithPlatformMessage()
        {
            Assert.False(ha.UploadChuKu(Outbound(no, "10209"), out string msg));
            Assert.Contains("INVTYPE", msg);
        }

        [Fact]
        public void UploadRuKu_SameBillTwiceIsRefused()
        {
            // The "D" suffix keeps this bill number apart from the one in UploadRuKu_Succeeds,
            // even if both instances read the same tick value.
            var ruKu = new RuKu { IN_NO = "HYRK" + no + "D", IN_TYPE = "10104", CORP_CODE = "HY0002", IN_DATE = "2026-12-10",
                CREATER = "张三", CURCODE = new List<string> { "83000000000000000009" } };
            Assert.True(ha.UploadRuKu(ruKu, out string msg), msg);
            // Resending the identical bill must be refused, and the message must say it was
            // already uploaded.
            Assert.False(ha.UploadRuKu(ruKu, out msg));
            Assert.Contains("已上传", msg);
        }

        [Fact]
        public void WrongPassword_GivesNullAndLoginMessage()
        {
            // The password is static and shared by all tests, so it is saved here and put back in
            // finally, even if an assertion fails.
            string password = HaMethod.Password;
            try
            {
                HaMethod.Password = "wrong";
                Assert.Null(ha.GetSelf(out string msg));
                Assert.Contains("用户名密码不正确", msg);
                Assert.False(ha.UploadChuKu(Outbound(no, "10202"), out msg));
            }
            finally
            {
                HaMethod.Password = password;
            }
            // Succeeding after the restore shows a failed login leaves nothing behind that blocks
            // the next call.
            Assert.NotNull(ha.GetSelf(out string again));
        }

        [Fact]
        public void UnknownToken_LogsInAgainOnce()
        {
            // The first call makes sure a token has been obtained before it is overwritten.
            Assert.NotNull(ha.GetSelf(out string msg));
            // Reflection replaces the private static token with a value the platform will not
            // accept; if the field is renamed, GetField returns null and SetValue throws.
            typeof(HaMethod).GetField("token", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "expired");
            Assert.NotNull(ha.GetSelf(out msg));
        }
    }
}
