/*
 * Exercises the buyer and goods tables through the form's own buttons. The buyer cases cover quick
 * fill, add, modify, query, delete, clear and Excel import and export. The goods cases cover code
 * import from text, XML and Excel, and export to text. Buttons go through Ui.Press, which selects
 * the button's tab and feeds queued answers to the dialogs it opens; results are judged from
 * message texts in Ui.Shown and from the grid contents. Every test starts from the first-start
 * seed data, one buyer with simple pinyin fy and one product, and the expected counts and lists
 * below include them.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace EleInvoicePrint.Tests
{
    public class TableTests
    {
        /// <summary>
        /// Reads one column of every grid row as strings; a null cell value would throw, so it is
        /// only used on grids filled from the tables.
        /// </summary>
        static string[] Column(DataGridView grid, int col)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[col].Value.ToString()).ToArray();
        }

        /// <summary>
        /// Takes alternating control names and texts, e.g. ("textBox66", "jf", "textBox65", ...)
        /// sets textBox66 to jf, then the next pair; an odd count throws on the missing text.
        /// </summary>
        static void Fill(Form1 form, params string[] nameAndText)
        {
            for (int i = 0; i < nameAndText.Length; i += 2) form.C<TextBox>(nameAndText[i]).Text = nameAndText[i + 1];
        }

        [Fact]
        public void QuickFillFromSimplePinyinAndFromName()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.Open();
                TextBox jp = form.C<TextBox>("gfjp_home_tb");
                jp.Text = "f";
                // KeyUp is raised after the text is set, so the form's key handler sees f; that
                // one letter is enough to find the seed buyer fy, and 800 ms of pumping lets the
                // fill finish.
                typeof(Control).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(jp, new object[] { new KeyEventArgs(Keys.F) });
                Ui.Pump(800);
                Assert.Equal("pelralio", form.C<ComboBox>("gfmc_home_cb").Text);
                Assert.Equal("91000000000000000X", form.C<TextBox>("gfsh_home_tb").Text);
                Assert.Equal("示例银行**支行6200000000000000", form.C<TextBox>("gfyhzh_home_tb").Text);
                Assert.Equal("示例市示例区示例路010-00000000", form.C<TextBox>("gfdhdz_home_tb").Text);

                // The fields are cleared, then the name is deselected and reselected so the
                // selection change fires again and fills the simple pinyin and tax number back
                // from the name.
                jp.Text = "";
                form.C<TextBox>("gfsh_home_tb").Text = "";
                form.C<ComboBox>("gfmc_home_cb").SelectedIndex = -1;
                form.C<ComboBox>("gfmc_home_cb").SelectedItem = "pelralio";
                Assert.Equal("fy", jp.Text);
                Assert.Equal("91000000000000000X", form.C<TextBox>("gfsh_home_tb").Text);

                // Two buyers whose names share a prefix: selecting 甲公司 must give 9202, not the
                // 9201 of 甲公司分部, so the name lookup is exact rather than a prefix match.
                Fill(form, "textBox66", "jf", "textBox65", "甲公司分部", "textBox63", "9201");
                form.Press("button54");
                Fill(form, "textBox66", "jg", "textBox65", "甲公司", "textBox63", "9202");
                form.Press("button54");
                form.C<ComboBox>("gfmc_home_cb").SelectedItem = "甲公司";
                Assert.Equal("9202", form.C<TextBox>("gfsh_home_tb").Text);
            });
        }

        [Fact]
        public void BuyerQueryAddModifyDeleteAndClear()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.Open();
                DataGridView grid = form.C<DataGridView>("dataGridView4");
                ComboBox names = form.C<ComboBox>("gfmc_home_cb");
                // Add with every field empty is refused with the empty tax number message before
                // anything is stored.
                form.Press("button54");
                Assert.Equal("购方税号不能为空！", Ui.Shown.Last());
                Fill(form, "textBox66", "ab", "textBox65", "甲公司", "textBox63", "9101", "textBox61", "银行1", "textBox60", "地址1");
                form.Press("button54");
                Assert.Equal("添加成功！", Ui.Shown.Last());
                Assert.Contains("甲公司", names.Items.Cast<string>());
                // The duplicate checks run in the order tax number, simple pinyin, then name. Each
                // retry changes only the field last reported (9101 to 9102, then ab to cd), so the
                // next check is reached.
                form.Press("button54");
                Assert.Contains("购方税号已存在", Ui.Shown.Last());
                Fill(form, "textBox63", "9102");
                form.Press("button54");
                Assert.Contains("购方简拼已存在", Ui.Shown.Last());
                Fill(form, "textBox66", "cd");
                form.Press("button54");
                Assert.Contains("购方名称已存在", Ui.Shown.Last());

                // Modify keeps simple pinyin ab and tax number 9101 and changes the other three
                // fields; the filtered query below confirms the row now holds them.
                Fill(form, "textBox66", "ab", "textBox65", "甲公司二", "textBox63", "9101", "textBox61", "银行2", "textBox60", "地址2");
                form.Press("button2");
                Assert.Equal("修改成功！", Ui.Shown.Last());
                // Clear empties the input boxes, so the following query has no filter and returns
                // both buyers, the seed and the new one.
                form.Press("button53");
                Assert.Equal("", form.C<TextBox>("textBox65").Text);
                form.Press("button55");
                Assert.Equal("查询到2条数据！", Ui.Shown.Last());
                Fill(form, "textBox63", "9101");
                form.Press("button55");
                Assert.Equal(new[] { "ab", "甲公司二", "9101", "银行2", "地址2" }, grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value.ToString()));
                Assert.Equal(1, grid.RowCount);
                // A partial tax number 91 shows no message at all, seen by the unchanged Shown
                // count, unlike the unfiltered query that reports a count.
                Fill(form, "textBox63", "91");
                int shown = Ui.Shown.Count;
                form.Press("button55");
                Assert.Equal(shown, Ui.Shown.Count);

                // After clearing, the grid lists every buyer with the seed in row 0. Deleting it
                // with a Yes answer also removes its name from the home combo.
                form.Press("button53");
                form.Press("button55");
                grid.ClearSelection();
                grid.Rows[0].Selected = true;
                form.Press("button1", "Yes");
                Assert.Equal("已成功删除1条记录", Ui.Shown.Last());
                Assert.DoesNotContain("pelralio", names.Items.Cast<string>());
                form.Press("button55");
                Assert.Equal(new[] { "甲公司二" }, Column(grid, 1));
            });
        }

        [Fact]
        public void BuyerImportCountsRepeatsAndExportWritesEveryBuyer()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.Open();
                string[] head = { "购方简拼", "购方名称", "购方税号", "购方银行账号", "购方地址电话" };
                // A sheet whose headers differ from the expected five is refused as a whole with
                // the format message.
                form.Press("button52", "OK", Ui.Excel("wrong.xls", new[] { "简拼", "名称", "税号", "账号", "地址" }, new[] { "a", "b", "c", "d", "e" }));
                Assert.Equal("Excel数据格式不对，请确认！", Ui.Shown.Last());
                // Of the four data rows, yi and bing are new and fy repeats the seed buyer. The
                // note row is dropped without being counted either way, so the totals are 2
                // imported and 1 repeated.
                form.Press("button52", "OK", Ui.Excel("buyers.xlsx", head,
                    new[] { "yi", "乙公司", "9103", "", "" }, new[] { "fy", "pelralio", "91000000000000000X", "", "" },
                    new[] { "说明：第一行为表头", "", "", "", "" }, new[] { "bing", "丙公司", "9104", "银行", "地址" }));
                Assert.Equal(new[] { "成功导入2条数据！", "Excel表中有1条数据与系统中数据重复，无法导入！" }, Ui.Shown.Skip(Ui.Shown.Count - 2));
                Assert.Contains("丙公司", form.C<ComboBox>("gfmc_home_cb").Items.Cast<string>());

                // Export asks for a folder, answered with Ui.Temp, and writes a fixed file name
                // there; the read-back has the same five headers and the buyers in stored order.
                form.Press("button15", Ui.Temp);
                Assert.Equal("导出成功！", Ui.Shown.Last());
                DataTable dt = new ExcelHelper.ExcelHelp().ExcelToTable(Path.Combine(Ui.Temp, "购方信息.xls"));
                Assert.Equal(head, dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(new[] { "pelralio", "乙公司", "丙公司" }, dt.Select().Select(r => r[1].ToString()));
            });
        }

        [Fact]
        public void GoodsQueryAddDeleteAndClear()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.Open();
                DataGridView grid = form.C<DataGridView>("dataGridView6");
                // Add with no product name is refused.
                form.Press("button59");
                Assert.Equal("商品名称不能为空！", Ui.Shown.Last());
                Fill(form, "textBox56", "螺栓", "textBox1", "M8", "textBox55", "1090");
                form.Press("button59");
                Assert.Equal("添加成功！", Ui.Shown.Last());
                // Changing only the tax code still hits the duplicate check, which is keyed on
                // name together with specification.
                Fill(form, "textBox55", "2090");
                form.Press("button59");
                Assert.Contains("该商品名称和规格型号已存在", Ui.Shown.Last());
                // With specification and code cleared, the name 螺栓 also matches the seed 螺栓套, so
                // the name filter accepts a partial match.
                Fill(form, "textBox1", "", "textBox55", "");
                form.Press("button60");
                Assert.Equal(new[] { "螺栓套", "螺栓" }, Column(grid, 0));
                // Code 109 finds nothing and 1090 finds only the new row, although the seed code
                // 10903100299 starts with both; the code filter is an exact match.
                Fill(form, "textBox56", "", "textBox55", "109");
                form.Press("button60");
                Assert.Equal("未查询到数据！", Ui.Shown.Last());
                Fill(form, "textBox55", "1090");
                form.Press("button60");
                Assert.Equal(new[] { "螺栓" }, Column(grid, 0));
                grid.Rows[0].Selected = true;
                form.Press("button61", "Yes");
                Assert.Equal("已成功删除1条记录", Ui.Shown.Last());
                form.Press("button58");
                Assert.Equal("", form.C<TextBox>("textBox55").Text);
                form.Press("button60");
                Assert.Equal(new[] { "螺栓套" }, Column(grid, 0));
            });
        }

        /// <summary>
        /// Waits until button57 is enabled again, at most 60 seconds, so the import's messages are
        /// already in Shown when the caller checks them.
        /// </summary>
        static void ImportCodes(Form1 form, string file)
        {
            form.Press("button57", "OK", file);
            Ui.WaitFor(() => form.C<Button>("button57").Enabled);
        }

        [Fact]
        public void GoodsImportReadsTxtXmlAndExcelAndExportWritesTxt()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.Open();
                string txt = Path.Combine(Ui.Temp, "codes.txt");
                // The text file is written in code page 936 with ~~ separators; the first line
                // names the separator and the second is a header comment. Row 01 is new and row 02
                // matches the seed product by name and specification, giving 1 imported and 1
                // repeated.
                File.WriteAllText(txt, "{商品编码}[分隔符]\"~~\"\r\n//编码~~名称~~简码~~商品税目~~税率~~规格型号~~计量单位~~单价~~含税价标志~~隐藏标志~~中外合作油气田~~税收分类编码~~是否享受优惠政策~~税收分类编码名称~~优惠政策类型~~零税率标识~~编码版本号\r\n"
                    + "01~~六角螺母~~~~~~0.13~~M10~~个~~~~~~~~~~1090310020000000000~~~~~~~~~~33.0\r\n"
                    + "02~~螺栓套~~~~~~0.13~~Q235U型~~个~~~~~~~~~~1090310029900000000~~~~~~~~~~33.0\r\n", Encoding.GetEncoding(936));
                ImportCodes(form, txt);
                Assert.Equal(new[] { "成功导入1条数据！", "Excel表中有1条数据与系统中数据重复，无法导入！" }, Ui.Shown.Skip(Ui.Shown.Count - 2));
                // Opening the file with FileShare.None throws if the importer left a handle open
                // on it.
                using (new FileStream(txt, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }

                string xml = Path.Combine(Ui.Temp, "codes.xml");
                // 垫圈 and 垫板 are new and 螺栓套 with Q235U型 repeats the seed, so 2 are imported and 1
                // repeated; the row without GGXH is still accepted.
                File.WriteAllText(xml, "<Data><SPXX><Row MC=\"垫圈\" GGXH=\"M6\" SPFLBM=\"10903100200000000001\" SL=\"0.13\"/><Row MC=\"螺栓套\" GGXH=\"Q235U型\" SPFLBM=\"1090\"/><Row MC=\"垫板\" SPFLBM=\"1090\"/></SPXX></Data>");
                ImportCodes(form, xml);
                Assert.Equal(new[] { "成功导入2条数据！", "Excel表中有1条数据与系统中数据重复，无法导入！" }, Ui.Shown.Skip(Ui.Shown.Count - 2));

                string[] head = { "编码", "名称", "规格", "单位", "单价", "含税", "税率", "税收编码" };
                // The header in reverse, with the real header as the only data row, is refused as
                // a wrong format.
                ImportCodes(form, Ui.Excel("bad.xls", head.Reverse().ToArray(), head));
                Assert.Contains("所选的Excel文件格式不对", Ui.Shown.Last());
                // Of the two data rows only one is counted as imported.
                ImportCodes(form, Ui.Excel("codes.xlsx", head, new[] { "1001001", "垫片", "M8", "个", "", "", "0.13", "1090310029900000000" }, new[] { "01", "短码", "", "", "", "", "", "1" }));
                Assert.Equal("成功导入1条数据！", Ui.Shown.Last());

                // Export writes 税收编码.txt with comma separators. The fourth line is the 垫圈 row: its
                // 20-digit XML code comes out as its first 19 digits, with an empty code field and
                // 编码版本号 in the last column.
                form.Press("button56", Ui.Temp);
                string[] lines = File.ReadAllLines(Path.Combine(Ui.Temp, "税收编码.txt"));
                Assert.StartsWith("//编码,名称", lines[0]);
                Assert.Equal(",垫圈,,,,M6,,,,,,1090310020000000000,,,,,编码版本号", lines[3]);
                Assert.Contains(lines, l => l.StartsWith(",垫板,,,,,"));
                // Six non-empty lines: the header and the five stored products (seed, 六角螺母, 垫圈,
                // 垫板, 垫片). Importing that file back reports all five as repeats.
                Assert.Equal(6, lines.Count(l => l.Length > 0));
                ImportCodes(form, Path.Combine(Ui.Temp, "税收编码.txt"));
                Assert.Equal("Excel表中有5条数据与系统中数据重复，无法导入！", Ui.Shown.Last());
            });
        }
    }
}
