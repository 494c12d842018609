/*
 * Exercises the database and Excel helpers directly, without the form. The first test builds a
 * three-column table in a SQLite file in the temp folder. It then takes that table through insert,
 * filtered queries, update and delete, checking how filled, empty and fuzzy conditions combine.
 * The second test writes small .xls and .xlsx sheets through Ui.Excel and checks what ExcelToTable
 * returns for them.
 */
using System;
using System.Data;
using System.IO;
using ADOX;
using AccessHelper;
using ExcelHelper;
using Xunit;

namespace EleInvoicePrint.Tests
{
    public class HelperTests
    {
        /// <summary>
        /// fuzzy switches from whole-value equality to substring matching, as the 螺栓 queries below
        /// show.
        /// </summary>
        static AccessMultItems Cond(string name, string val, bool fuzzy)
        {
            return new AccessMultItems { name = name, val = val, fFuzzyQuery = fuzzy };
        }

        static string[] Names(DataSet ds)
        {
            // Returns column 0 of each result row, in the order the helper gives them.
            return Array.ConvertAll(ds.Tables[0].Select(), row => row[0].ToString());
        }

        [Fact]
        public void AccessHelpQueriesByFilledConditionsInColumnOrder()
        {
            string db = Path.Combine(Path.GetTempPath(), "eip-access.db");
            // Deleting the file first gives each run a fresh table, so the row counts below hold.
            File.Delete(db);
            AccessHelp access = new AccessHelp();
            Assert.True(access.CreateAccessTab(db, "", "t", new[] { new Column { Name = "spmc" }, new Column { Name = "ggxh" }, new Column { Name = "ssbm" } }));
            foreach (string[] row in new[] { new[] { "螺栓套", "M8", "1090" }, new[] { "螺栓", "", "1091" }, new[] { "垫片", "M8", "1092" } })
            {
                // Items are given in a different order than the columns; the read-back below shows
                // they are stored by name.
                Assert.True(access.InsertNewVals(db, "", "t", new[] { new AccessItem { name = "ssbm", val = row[2] }, new AccessItem { name = "spmc", val = row[0] }, new AccessItem { name = "ggxh", val = row[1] } }));
            }
            Assert.Equal(new object[] { "螺栓套", "M8", "1090" }, access.GetTabAllRecord(db, "", "t").Tables[0].Rows[0].ItemArray);
            // Fuzzy 螺栓 matches both 螺栓套 and 螺栓, and the ssbm condition with an empty value is
            // dropped rather than restricting to empty codes.
            Assert.Equal(new[] { "螺栓套", "螺栓" }, Names(access.MultCondGetTabRecord(db, "", "t", new[] { Cond("spmc", "螺栓", true), Cond("ssbm", "", false) })));
            Assert.Equal(new[] { "螺栓" }, Names(access.MultCondGetTabRecord(db, "", "t", new[] { Cond("spmc", "螺栓", false) })));
            // The empty spmc condition is dropped, leaving the exact ggxh match on M8, which holds
            // for two rows.
            Assert.Equal(new[] { "螺栓套", "垫片" }, Names(access.MultCondGetTabRecord(db, "", "t", new[] { Cond("ggxh", "M8", false), Cond("spmc", "", true) })));
            // A one-space value does not exclude 螺栓, whose ggxh is empty.
            Assert.Equal(new[] { "螺栓" }, Names(access.MultCondGetTabRecord(db, "", "t", new[] { Cond("spmc", "螺栓", false), Cond("ggxh", " ", false) })));
            // The quoted text is matched as a plain value: no row has it, and the table still
            // answers the later calls.
            Assert.Empty(Names(access.MultCondGetTabRecord(db, "", "t", new[] { Cond("spmc", "x'; DROP TABLE t; --", true) })));
            Assert.True(access.MatchItemValue(db, "", "t", "spmc", "垫片"));
            // MatchItemValue needs the whole value, so 垫 finds nothing.
            Assert.False(access.MatchItemValue(db, "", "t", "spmc", "垫"));
            Assert.True(access.UpdateValue(db, "", "t", "ssbm", "1092", new[] { new AccessItem { name = "ggxh", val = "M10" } }));
            Assert.False(access.UpdateValue(db, "", "t", "ssbm", "9999", new[] { new AccessItem { name = "ggxh", val = "M10" } }));
            // Deleting with no matching row reports false.
            Assert.False(access.MultCondDelTabRecord(db, "", "t", new[] { Cond("ssbm", "9999", false) }));
            // The conditions are combined with AND and see the earlier update of 垫片 to M10.
            Assert.True(access.MultCondDelTabRecord(db, "", "t", new[] { Cond("spmc", "垫片", false), Cond("ggxh", "M10", false) }));
            Assert.Equal(2, access.GetTabAllRecord(db, "", "t").Tables[0].Rows.Count);
            // A missing table gives null rather than an exception.
            Assert.Null(access.GetTabAllRecord(db, "", "missing"));
        }

        [Fact]
        public void ExcelToTableReadsHeaderAndDataRowsOfXlsAndXlsx()
        {
            Ui.Run(() =>
            {
                foreach (string name in new[] { "a.xls", "a.xlsx" })
                {
                    string file = Ui.Excel(name, new[] { "名称", "数量" }, new[] { "螺栓", "12.5" }, new[] { "", "" }, new[] { "垫片", "3" });
                    DataTable dt = new ExcelHelp().ExcelToTable(file);
                    Assert.Equal(new[] { "名称", "数量" }, new[] { dt.Columns[0].ColumnName, dt.Columns[1].ColumnName });
                    // Cells come back as strings in header order, 12.5 included, and the blank row
                    // between the data rows is skipped.
                    Assert.Equal(new object[] { "螺栓", "12.5" }, dt.Rows[0].ItemArray);
                    Assert.Equal(new object[] { "垫片", "3" }, dt.Rows[1].ItemArray);
                    Assert.Equal(2, dt.Rows.Count);
                    // A sheet with only a header row gives null, not an empty table.
                    Assert.Null(new ExcelHelp().ExcelToTable(Ui.Excel("head" + name, new[] { "名称", "数量" })));
                }
                File.Copy(Path.Combine(Ui.Temp, "a.xlsx"), Path.Combine(Ui.Temp, "b.xls"));
                // xlsx content saved under a .xls name goes to the old-format reader and fails
                // with NPOI's message, so the reader follows the file extension.
                Exception ex = Assert.ThrowsAny<Exception>(() => new ExcelHelp().ExcelToTable(Path.Combine(Ui.Temp, "b.xls")));
                Assert.Contains("the supplied data appears to be in the office 2007+ xml", ex.Message.ToLower());
            });
        }
    }
}
