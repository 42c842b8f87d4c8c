/*
 * Exercises the two procedures LJT_MSFX_Auto and LJT_NORRIREX_Auto through IDbAccess, with @type
 * choosing the operation. Most tests insert rows of their own and read them back through a read
 * type. They then flag the rows through a write-back type and check that the read type no longer
 * lists them, so each write-back is proven by what disappears. Call and Mark put @type first and
 * append any further parameters, and Col turns one column into strings for the assertions. The
 * last two tests check that server errors reach the caller as SqlException, with the offending
 * name in the message.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DataTransport.Code;
using Xunit;

namespace MsfxPrpgram.Tests
{
    [Collection("standins")]
    public class DatabaseTests
    {
        /// <summary>
        /// xUnit builds a new object for each test, so each test gets its own data access object.
        /// </summary>
        private readonly IDbAccess da = new SqlExec().GetDbAccess();
        /// <summary>
        /// Drops the six leading digits of the tick count, which barely change, and keeps twelve
        /// fast-changing digits on present-day clocks. Values such as "82" + no therefore stay at
        /// 14 characters and do not clash with rows from earlier runs.
        /// </summary>
        private readonly string no = DateTime.Now.Ticks.ToString().Substring(6);

        private static KeyValueModel K(string key, string value)
        {
            return new KeyValueModel(key, value);
        }

        private DataTable Call(string proc, string type, params KeyValueModel[] p)
        {
            // For example, Call("LJT_MSFX_Auto", "读取监管码", keys) sends @type, @djbh, @djbs and
            // @spid, in that order.
            return da.ExecuteDataTable(proc, new[] { K("@type", type) }.Concat(p).ToArray());
        }

        private int Mark(string proc, string type, params KeyValueModel[] p)
        {
            // Returns the affected-row count, which the write-back assertions expect to be 1.
            return da.ExecuteNonQuery(proc, new[] { K("@type", type) }.Concat(p).ToArray());
        }

        private static string[] Col(DataTable dt, string column)
        {
            return dt.Rows.Cast<DataRow>().Select(r => r[column].ToString()).ToArray();
        }

        [Fact]
        public void BillLinesAreReadWithTheirCodesAndMarkedUploaded()
        {
            string bill = "XS" + no;
            // The bill line names unit DW002, and the read below is expected to return that unit's
            // name in dwmch.
            da.ExecuteNonQuery("INSERT INTO wms_msfx_dj (BillCode, djbs, BillType, BillTime, PhysicType, FromUserId, DrugId, dwbh) " +
                "VALUES (@b, N'XS', N'销售出库', '2026-12-11 08:00:00', 1, N'3000000000000001', N'D0001', N'DW002')", K("@b", bill));
            // One code row keyed by the same bill number, bill type XS and drug D0001 that the
            // code read filters on.
            da.ExecuteNonQuery("INSERT INTO wms_msfx_jgm (djbh, djbs, spid, dzjgm) VALUES (@b, N'XS', N'D0001', @c)",
                K("@b", bill), K("@c", "82" + no));

            // Single requires exactly one row for this bill among all listed bills, including rows
            // left by other runs.
            DataRow row = Call("LJT_MSFX_Auto", "读取单据").Rows.Cast<DataRow>().Single(r => r["BillCode"].ToString() == bill);
            Assert.Equal("仁和大药房", row["dwmch"]);
            // This key triple is shared by the code read and the write-back.
            KeyValueModel[] keys = { K("@djbh", bill), K("@djbs", "XS"), K("@spid", "D0001") };
            Assert.Equal(new[] { "82" + no }, Col(Call("LJT_MSFX_Auto", "读取监管码", keys), "dzjgm"));

            // 上传回写 is expected to mark only the one line matching the triple.
            Assert.Equal(1, Mark("LJT_MSFX_Auto", "上传回写", keys));
            // After the write-back, 读取单据 drops the line, so the read lists only lines that have
            // not been written back.
            Assert.DoesNotContain(bill, Col(Call("LJT_MSFX_Auto", "读取单据"), "BillCode"));
        }

        [Fact]
        public void DownloadedCodesAreStoredAndTheBillMarkedDownloaded()
        {
            string bill = "RK" + no, code = "81" + no;
            // An inbound bill for unit DW001, with its shipped bill number in shtxdh.
            da.ExecuteNonQuery("INSERT INTO wms_rk_xz (djbh, dwbh, shtxdh) VALUES (@b, N'DW001', N'CK20261205002')", K("@b", bill));
            DataRow row = Call("LJT_MSFX_Auto", "读取未下载").Rows.Cast<DataRow>().Single(r => r["djbh"].ToString() == bill);
            // msfxRefEntid is not a column of the inserted bill, so it is expected to come from
            // unit DW001's row.
            Assert.Equal("3000000000000002", row["msfxRefEntid"]);
            Assert.Equal("CK20261205002", row["shtxdh"]);

            // The bill number and code are built from digits only and placed straight into the
            // text. The trailing SQL comments give each column's type; for example, xgdjbh is
            // varchar(15) and holds the 13-character shipped bill number.
            string sql = $@"INSERT INTO dbo.wms_dzjg_rk
                (djbh,
                dj_sn,
                dzjgm,
                is_zx,
                spid,
                pihao2,
                isk,
                dzjgm_type,
                dzyid,
                xgdjbh,
                ydj_sn
                )
                VALUES('{bill}', --djbh - varchar(25)
                0, --dj_sn - int
                '{code}', --dzjgm - varchar(24)
                '', --is_zx - char(2)
                '', --spid - char(11)
                'B2611', --pihao2 - varchar(40)
                N'否', --isk - nchar(2)
                N'', --dzjgm_type - nchar(2)
                '系统下载', --dzyid - char(11)
                'CK20261205002', --xgdjbh - varchar(15)
                0-- ydj_sn - int
                )";
            Assert.Equal(1, da.ExecuteNonQuery(sql));
            // 下载回写 is keyed on the bill number alone and is expected to mark one row.
            Assert.Equal(1, Mark("LJT_MSFX_Auto", "下载回写", K("@djbh", bill)));

            Assert.DoesNotContain(bill, Col(Call("LJT_MSFX_Auto", "读取未下载"), "djbh"));
        }

        [Fact]
        public void UnitsWithoutCodesGetTheirCodesUpdated()
        {
            string dwbh = "DW" + no;
            // A new unit without codes should appear in the manual-lookup list 读取单位手动.
            da.ExecuteNonQuery("INSERT INTO wms_dw (dwbh, dwmch) VALUES (@d, N'新单位')", K("@d", dwbh));
            Assert.Contains(dwbh, Col(Call("LJT_MSFX_Auto", "读取单位手动"), "dwbh"));

            // 更新编码 writes both entid and refentid for the unit and should touch one row.
            Assert.Equal(1, Mark("LJT_MSFX_Auto", "更新编码", K("@dwbh", dwbh), K("@entid", "1" + no), K("@refentid", "3" + no)));

            // Once coded, the unit leaves the manual list and is instead expected in 读取单位, with
            // the stored refentid and a positive WMSID《0 value.
            Assert.DoesNotContain(dwbh, Col(Call("LJT_MSFX_Auto", "读取单位手动"), "dwbh"));
            DataRow row = Call("LJT_MSFX_Auto", "读取单位").Rows.Cast<DataRow>().Single(r => r["dwbh"].ToString() == dwbh);
            Assert.Equal("3" + no, row["msfxRefEntid"]);
            Assert.True(Convert.ToInt32(row["WMSID《0"]) > 0);
            // Unlike the bill tests, this test removes its row.
            da.ExecuteNonQuery("DELETE FROM wms_dw WHERE dwbh = @d", K("@d", dwbh));
        }

        [Fact]
        public void ManufacturerBillsAreReadWithTheirCodesAndMarkedUploaded()
        {
            string inNo = "HYRK" + no, invNo = "HYCK" + no;
            // An inbound bill (hy_rk) and an outbound bill (hy_ck); only the outbound bill gets a
            // code row, keyed on bill number and djbs.
            da.ExecuteNonQuery("INSERT INTO hy_rk (IN_NO, IN_TYPE, CORP_CODE, IN_DATE, CREATER, djbs) VALUES (@n, N'10101', N'HY0002', N'2026-12-11', N'张三', N'HYRK')",
                K("@n", inNo));
            da.ExecuteNonQuery("INSERT INTO hy_ck (INVNO, INVTYPE, FROMNO, TONO, djbs) VALUES (@n, N'10202', N'HY0001', N'HY0003', N'HYCK')",
                K("@n", invNo));
            da.ExecuteNonQuery("INSERT INTO hy_jgm (djbh, djbs, dzjgm) VALUES (@n, N'HYCK', @c)", K("@n", invNo), K("@c", "83" + no));

            Assert.Contains(inNo, Col(Call("LJT_NORRIREX_Auto", "读取哈药入库"), "IN_NO"));
            Assert.Contains(invNo, Col(Call("LJT_NORRIREX_Auto", "读取哈药出库"), "INVNO"));
            Assert.Equal(new[] { "83" + no }, Col(Call("LJT_NORRIREX_Auto", "读取哈药码", K("@djbh", invNo), K("@djbs", "HYCK")), "dzjgm"));

            // Writing back with djbs HYCK removes only the outbound bill.
            Assert.Equal(1, Mark("LJT_NORRIREX_Auto", "哈药上传回写", K("@djbh", invNo), K("@djbs", "HYCK")));
            Assert.DoesNotContain(invNo, Col(Call("LJT_NORRIREX_Auto", "读取哈药出库"), "INVNO"));
            // The inbound bill is still listed, so the write-back matches on both bill number and
            // djbs, and the inbound bill needs its own call below.
            Assert.Contains(inNo, Col(Call("LJT_NORRIREX_Auto", "读取哈药入库"), "IN_NO"));
            Assert.Equal(1, Mark("LJT_NORRIREX_Auto", "哈药上传回写", K("@djbh", inNo), K("@djbs", "HYRK")));
        }

        [Fact]
        public void UnknownProcedureRaisesTheServerMessage()
        {
            // A procedure that does not exist surfaces as SqlException, with its name in the
            // message.
            var e = Assert.Throws<SqlException>(() => Call("LJT_NO_SUCH_PROC", "读取单位"));
            Assert.Contains("LJT_NO_SUCH_PROC", e.Message);
        }

        [Fact]
        public void BadSqlRaisesTheServerMessage()
        {
            // A missing table surfaces in the same way.
            var e = Assert.Throws<SqlException>(() => da.ExecuteDataTable("SELECT dwbh FROM no_such_table WHERE dwbh = @d", K("@d", "DW001")));
            Assert.Contains("no_such_table", e.Message);
        }
    }
}
