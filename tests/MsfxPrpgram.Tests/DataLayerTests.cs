/*
 * Checks two behaviours of the data layer on the sample database. DataServer.Merge first adds a
 * company row, then changes that same row, matched on the corpId column, rather than adding a
 * second one. A procedure name with no spaces, passed as command text, returns that procedure's
 * result set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DataTransport;
using DataTransport.Code;
using MsfxPrpgram.BeldaRix;
using Xunit;

namespace MsfxPrpgram.Tests
{
    [Collection("standins")]
    public class DataLayerTests
    {
        [Fact]
        public void MergeInsertsNewRowsAndUpdatesThemOnTheKey()
        {
            // The tick-based id gives each run its own row, because the test leaves its row
            // behind.
            string id = "T" + DateTime.Now.Ticks;
            var company = new T_NORRIREX_Company { corpId = id, corpCode = "C1", corpName = "甲公司", corpPinyin = "JGS", corpNo = "C1" };
            DataServer.Merge(new List<T_NORRIREX_Company> { company }, "corpId");
            company.corpName = "乙公司";
            DataServer.Merge(new List<T_NORRIREX_Company> { company }, "corpId");

            DataTable dt = new SqlExec().GetDbAccess().ExecuteDataTable(
                "SELECT corpName, corpCode FROM T_NORRIREX_Company WHERE corpId = @corpId", new KeyValueModel("@corpId", id));
            DataRow row = Assert.Single(dt.Rows.Cast<DataRow>());
            Assert.Equal("乙公司", row["corpName"]);
            Assert.Equal("C1", row["corpCode"]);
        }

        [Fact]
        public void CommandWithoutWhiteSpaceRunsAsStoredProcedure()
        {
            // LJT_MSFX_Auto contains no space, so it is expected to run as a procedure, with @type
            // choosing what it reads.
            DataTable dt = new SqlExec().GetDbAccess().ExecuteDataTable("LJT_MSFX_Auto", new KeyValueModel("@type", "读取单位"));
            Assert.Contains(dt.Rows.Cast<DataRow>(), r => r["dwmch"].ToString() == "华北制药股份有限公司");
        }
    }
}
