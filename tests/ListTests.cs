/*
 * Drives the main form end to end. Lists are written as Excel files, imported with the import
 * button, checked with button7 and converted with Conv2XmlBtm, and Press passes the answers the
 * dialogs need. Results are read from grid cell values and colours, from the messages recorded in
 * Ui.Shown and from the XML files written to a temp folder. Most tests start from Imported, which
 * sets the invoice limit before importing, so the limit is already in force when a check runs.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace EleInvoicePrint.Tests
{
    public class ListTests
    {
        static readonly string[] Head = { "名称", "规格型号", "单位", "数量", "单价", "金额", "税率", "税收分类编码", "企业商品编码", "优惠政策标识", "零税率标识", "优惠政策说明", "扣除额" };

        static string[] Line(string name, string spec, string qty, string price, string amount, string rate, string code)
        {
            // Fills the unit with 个 and leaves the last five of the thirteen columns empty.
            return new[] { name, spec, "个", qty, price, amount, rate, code, "", "", "", "", "" };
        }

        /// <summary>Presses a list button (import, check) and waits for its background job.</summary>
        static void Run(Form1 form, string button, params string[] answers)
        {
            form.Press(button, answers);
            // The import button stays disabled while a job runs, so its re-enabling marks the end
            // of the job.
            Ui.WaitFor(() => form.C<Button>("ImportExcelFileBtm").Enabled);
        }

        /// <summary>Types a new invoice limit: timer1 saves it and marks a loaded list of more than one line for a new check.</summary>
        static void TypeLimit(Form1 form, string limit)
        {
            ComboBox box = form.C<ComboBox>("ColNoCB_fpxeHs");
            box.Text = limit;
            // OnKeyDown is protected, so reflection raises the Enter key as a user would.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
            // Pumps messages for 700 ms so timer1 can fire and save the limit.
            Ui.Pump(700);
        }

        static Form1 Imported(string file, string limit = "99999.99")
        {
            Form1 form = Ui.Open();
            TypeLimit(form, limit);
            Run(form, "ImportExcelFileBtm", file);
            return form;
        }

        [Fact]
        public void ImportDefaultFormatFillsGridAndShowsTotals()
        {
            Ui.Run(() =>
            {
                string file = Ui.Excel("list.xls", Head,
                    Line("螺栓套", "Q235U型", "10", "11.3", "113", "0.13", ""),
                    Line("螺栓套", "Q235U型", "10", "11.3", "-13", "0.13", ""),
                    Line("垫片", "M8", "100", "1.06", "106", "0.06", "1090310029900000000"));
                Form1 form = Imported(file);
                DataGridView grid = form.C<DataGridView>("fpqd_PreviewDGV");
                Assert.Equal(3, grid.RowCount);
                // The first line's blank code is filled from its name and spec and shown with 11
                // digits.
                Assert.Equal("10903100299", grid.Rows[0].Cells[7].Value);
                Assert.Equal("金额(含税)", grid.Columns[5].HeaderText);
                // The second line is a -13 discount. Before tax, 113/1.13 = 100, -13/1.13 ≈ -11.50
                // and 106/1.06 = 100, giving 188.50; the amounts sum to 206.00, and tax is 13 -
                // 1.50 + 6 = 17.50.
                Assert.Contains("不含税金额为：188.50元\r\n含税金额为：206.00元\r\n税额为：17.50元", Ui.Last("成功导入3条数据"));
                Assert.Equal("已导入3条数据！不含税188.50元；含税206.00元；税额17.50元", form.C<ToolStripStatusLabel>("toolStripStatusLabel5").Text);

                form.C<ComboBox>("ColNoCB_fpxeHs").Text = "";
                // Dropping the first column leaves 12 columns, which the default format rejects.
                Run(form, "ImportExcelFileBtm", Ui.Excel("short.xlsx", Head.Skip(1).ToArray(), Line("a", "", "1", "1", "1", "0.13", "").Skip(1).ToArray()));
                Assert.Contains("应该有13列，实际Excel中是12列", Ui.Shown.Last());
            });
        }

        [Fact]
        public void ImportUserDefinedColumnsShowsTheChosenColumns()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.Open();
                form.C<RadioButton>("SelUserExcelType").Checked = true;
                // B, C, D, E and F map to indexes 1 to 5, so the largest is 5 and the six-column
                // sheet is wide enough.
                string[] letters = { "B", "空", "空", "C", "D", "E", "F", "空" };
                string[] boxes = { "spmc", "ggxh", "dw", "sl", "dj", "je", "slv", "ssflbm" };
                for (int i = 0; i < boxes.Length; i++) form.C<ComboBox>("ColNoCB_" + boxes[i]).Text = letters[i];
                form.C<ComboBox>("ColNoCB_fpxeHs").Text = "99999.99";
                string file = Ui.Excel("user.xlsx", new[] { "序号", "品名", "数量", "单价", "金额", "税率" },
                    new[] { "1", "螺栓套", "2", "5.65", "11.3", "0.13" }, new[] { "2", "垫片", "1", "1", "1", "0.13" });
                // Retry answers a prompt the import raises; 垫片 still ends up without a code, and a
                // message says so.
                Run(form, "ImportExcelFileBtm", file, "Retry");
                DataGridView grid = form.C<DataGridView>("fpqd_PreviewDGV");
                Assert.Equal(8, grid.ColumnCount);
                // Columns follow the spmc to ssflbm order; the unmapped ggxh and dw stay empty,
                // while the unmapped ssflbm is filled by coding.
                Assert.Equal(new object[] { "螺栓套", "", "", "2", "5.65", "11.3", "0.13", "10903100299" }, grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray());
                Assert.Equal(Color.Red, grid.Rows[1].Cells[7].Style.BackColor);
                Assert.Contains("仍存在部分商品未成功赋码", Ui.Shown[Ui.Shown.Count - 2]);
                Assert.Contains("成功导入2条数据", Ui.Shown.Last());

                form.C<ComboBox>("ColNoCB_ssflbm").Text = "H";
                // H is index 7, beyond the sheet's last column F, so the import stops with a
                // message naming both.
                Run(form, "ImportExcelFileBtm", file);
                Assert.Contains("软件设定的列号最大为“ H”，实际导入的Excle文件只有“F”列", Ui.Shown.Last());
            });
        }

        [Fact]
        public void TemplateButtonWritesTheThirteenColumnTemplate()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.Open();
                // The answer is the folder chosen for the template.
                form.Press("button10", Ui.Temp);
                using (FileStream fs = File.OpenRead(Path.Combine(Ui.Temp, "Excel清单模板.xls")))
                {
                    NPOI.SS.UserModel.IRow head = new NPOI.HSSF.UserModel.HSSFWorkbook(fs).GetSheetAt(0).GetRow(0);
                    Assert.Equal(Head, head.Cells.Select(c => c.StringCellValue).ToArray());
                }
            });
        }

        [Fact]
        public void CheckMarksErrorsAndCodesByNameAndSpec()
        {
            Ui.Run(() =>
            {
                Form1 form = Imported(Ui.Excel("check.xls", Head,
                    Line("螺母", "M8", "1", "1", "1", "0.13", ""),
                    Line("垫片", "", "1", "1", "12a", "0.13", ""),
                    Line("垫圈", "", "1", "200000", "200000", "0.13", "1090"),
                    Line("垫板", "", "1", "1", "1", "0.3", "12A")), "99999.99");
                DataGridView grid = form.C<DataGridView>("fpqd_PreviewDGV");
                // The edit before the check gives the first row a name and spec that can be coded.
                grid.Rows[0].Cells[0].Value = "螺栓套";
                grid.Rows[0].Cells[1].Value = "Q235U型";
                // Cancel declines the offer to retry coding by name alone.
                Run(form, "button7", "Cancel");
                Assert.Equal("10903100299", grid.Rows[0].Cells[7].Value);
                Assert.Equal(Color.White, grid.Rows[0].Cells[7].Style.BackColor);
                // 12a is not a number, so its amount is red, and the uncoded row's code cell is
                // red too.
                Assert.Equal(Color.Red, grid.Rows[1].Cells[5].Style.BackColor);
                Assert.Equal(Color.Red, grid.Rows[1].Cells[7].Style.BackColor);
                Assert.Contains("是否尝试以商品名称重新尝试赋码", Ui.Shown.Last());
                // 200000 at 13% is about 176991 before tax, which is over the 99999.99 limit and
                // marked yellow rather than red.
                Assert.Equal(Color.Yellow, grid.Rows[2].Cells[5].Style.BackColor);
                // The 0.3 rate is outside 0 to 20%, and the code 12A is rejected.
                Assert.Equal(Color.Red, grid.Rows[3].Cells[6].Style.BackColor);
                Assert.Equal(Color.Red, grid.Rows[3].Cells[7].Style.BackColor);

                // A name of one space counts as not filled in.
                grid.Rows[2].Cells[0].Value = " ";
                Run(form, "button7");
                Assert.Equal("第3行商品名称未填写！\r\n", Ui.Shown.Last());
                Assert.Equal(Color.Red, grid.Rows[2].Cells[0].Style.BackColor);
            });
        }

        [Fact]
        public void CheckRefusesBadDiscountAndNegativeFirstLineAndRateOutsideZeroToTwentyPercent()
        {
            Ui.Run(() =>
            {
                Form1 form = Imported(Ui.Excel("rules.xls", Head,
                    Line("螺栓套", "Q235U型", "1", "113", "113", "0.2", ""),
                    Line("螺栓套", "Q235U型", "2", "113", "-13", "0", ""),
                    Line("螺栓套", "Q235U型", "1", "1", "1", "-0.01", "")));
                DataGridView grid = form.C<DataGridView>("fpqd_PreviewDGV");
                Assert.NotNull(Ui.Last("表示当前行为折扣行"));
                Assert.Equal(Color.Red, grid.Rows[1].Cells[5].Style.BackColor);
                form.C<TextBox>("textBox53").Text = "33.0";
                // Conversion is refused while the list still holds errors.
                form.Press("Conv2XmlBtm", "Cancel");
                Assert.StartsWith("清单中存在错误内容或格式", Ui.Shown.Last());

                grid.Rows[1].Cells[3].Value = "1";
                Run(form, "button7");
                // Rates 0.2 and 0 pass and -0.01 fails, so the accepted range is 0 to 20%
                // inclusive.
                Assert.Equal(Color.White, grid.Rows[0].Cells[6].Style.BackColor);
                Assert.Equal(Color.White, grid.Rows[1].Cells[6].Style.BackColor);
                Assert.Equal(Color.Red, grid.Rows[2].Cells[6].Style.BackColor);

                grid.Rows[0].Cells[5].Value = "-1";
                Run(form, "button7");
                // A negative amount on the first line is refused with its own message.
                Assert.Equal("首行的商品金额不能为负数", Ui.Shown.Last());
            });
        }

        static XmlDocument[] Converted(Form1 form, params string[] answers)
        {
            // The buyer chosen here supplies Gfmc and Gfsh in the XML.
            form.C<ComboBox>("gfmc_home_cb").SelectedItem = "pelralio";
            form.C<TextBox>("textBox53").Text = "33.0";
            string dir = Path.Combine(Ui.Temp, "xml");
            Directory.CreateDirectory(dir);
            // The folder is the last answer, after the confirmations.
            form.Press("Conv2XmlBtm", answers.Concat(new[] { dir }).ToArray());
            // Sorting by name puts page 1 first.
            return Directory.GetFiles(dir).OrderBy(f => f).Select(f => { XmlDocument doc = new XmlDocument(); doc.Load(f); return doc; }).ToArray();
        }

        [Fact]
        public void ConvertWritesXmlFilesSplitAtTheInvoiceLimit()
        {
            Ui.Run(() =>
            {
                // Before tax the lines are 100, 50 and 100, and the limit is 150: 100 + 50 = 150
                // fits, while adding the third would make 250, so it starts page 2. Page 1's
                // tax-inclusive 169.50 is above 150, so pages are cut on pre-tax totals.
                Form1 form = Imported(Ui.Excel("conv.xlsx", Head,
                    Line("螺栓套", "Q235U型", "1", "113", "113", "0.13", ""),
                    Line("垫片", "M8", "1", "56.5", "56.5", "0.13", "1090"),
                    Line("垫圈", "M8", "1", "113", "113", "0.13", "1090")), "150");
                XmlDocument[] docs = Converted(form, "OK");
                Assert.Contains("共2份文件", Ui.Shown.Last());
                Assert.Equal(2, docs.Length);
                Assert.Contains("encoding=\"GBK\"", docs[0].FirstChild.OuterXml);
                XmlNode fp = docs[0].SelectSingleNode("Kp/Fpxx/Fpsj/Fp");
                Assert.Equal("pelralio", fp.SelectSingleNode("Gfmc").InnerText);
                Assert.Equal("91000000000000000X", fp.SelectSingleNode("Gfsh").InnerText);
                Assert.Equal("33.0", fp.SelectSingleNode("Spbmbbh").InnerText);
                XmlNodeList lines = fp.SelectNodes("Spxx/Sph");
                Assert.Equal(2, lines.Count);
                // The 11-digit code from the grid appears here padded with zeros to 19 digits.
                Assert.Equal("1090310029900000000", lines[0].SelectSingleNode("Spbm").InnerText);
                // 113 including 13% tax gives Je 100.00 and Se 13.00.
                Assert.Equal("100.00", lines[0].SelectSingleNode("Je").InnerText);
                Assert.Equal("13.00", lines[0].SelectSingleNode("Se").InnerText);
                Assert.Equal("50.00", lines[1].SelectSingleNode("Je").InnerText);
                Assert.Equal(1, docs[1].SelectNodes("Kp/Fpxx/Fpsj/Fp/Spxx/Sph").Count);
                // The file name carries the page number and the page's pre-tax and tax-inclusive
                // totals.
                Assert.Single(Directory.GetFiles(Path.Combine(Ui.Temp, "xml"), "*第1页(未税总额150.00元&含税总额169.50元).xml"));

                // With limit 99, the first line's 100 before tax is over it: the new check marks
                // that amount yellow, and no further file is written.
                TypeLimit(form, "99");
                Run(form, "Conv2XmlBtm", "OK");
                Assert.Equal(Color.Yellow, form.C<DataGridView>("fpqd_PreviewDGV").Rows[0].Cells[5].Style.BackColor);
                Assert.Equal(2, Directory.GetFiles(Path.Combine(Ui.Temp, "xml")).Length);
            });
        }

        [Fact]
        public void ConvertPutsALoneLineOverTheLimitOnItsOwnPageAndStopsWhenAFileCannotBeSaved()
        {
            Ui.Run(() =>
            {
                string[] line = Line("垫片", "M8", "1", "113", "113", "0.13", "1090");
                Form1 form = Imported(Ui.Excel("one.xls", Head, line));
                TypeLimit(form, "50");   // a one-line list is not marked for a new check
                // A single line of 100 before tax, over the 50 limit, still makes one file.
                Assert.Single(Converted(form, "OK"));
                Assert.Contains("共1份文件", Ui.Shown.Last());

                // A buyer name containing a slash ends in the save-failure message.
                form.C<ComboBox>("gfmc_home_cb").Text = "甲/乙";
                form.Press("Conv2XmlBtm", "OK", Ui.Temp);
                Assert.StartsWith("发票文件保存失败！", Ui.Shown.Last());

                TypeLimit(form, "150");
                // Two such lines at limit 150 make two pages; the save failure on the first stops
                // the conversion.
                Run(form, "ImportExcelFileBtm", Ui.Excel("two.xls", Head, line, line));
                form.C<ComboBox>("gfmc_home_cb").Text = "甲/乙";
                form.Press("Conv2XmlBtm", "OK", Ui.Temp);
                Assert.StartsWith("发票文件保存失败！", Ui.Shown.Last());
            });
        }

        [Fact]
        public void ConvertWithoutSalesListSplitsAtEightLines()
        {
            Ui.Run(() =>
            {
                Form1 form = Imported(Ui.Excel("nine.xls", new[] { Head }.Concat(Enumerable.Range(1, 9).Select(i => Line("垫片" + i, "", "1", "1", "1", "0.13", "1090"))).ToArray()));
                form.C<RadioButton>("SelNoList_RB").Checked = true;
                // Without a sales list one more confirmation is asked, hence two OK answers before
                // the folder.
                XmlDocument[] docs = Converted(form, "OK", "OK");
                Assert.Contains("不附带销货清单", Ui.Shown[Ui.Shown.Count - 3]);
                // Without a sales list, each invoice holds at most 8 lines, so the nine lines
                // split into 8 and 1.
                Assert.Equal(new[] { 8, 1 }, docs.Select(d => d.SelectNodes("Kp/Fpxx/Fpsj/Fp/Spxx/Sph").Count));
            });
        }
    }
}
