using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using AccessHelper;
using Xunit;

namespace EleInvoicePrint.Tests
{
    public class StartTests
    {
        static DataTable Table(string name)
        {
            return new AccessHelp().GetTabAllRecord(Form1.InvoConfDbFullName, Form1.DbPsw, name).Tables[0];
        }

        [Fact]
        public void FirstStartSetsUpTablesSettingsShortcutAndTrial()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.Open();
                Assert.Contains("已在桌面创建快捷方式", Ui.Shown.Single());
                Assert.Equal(new object[] { "fy", "pelralio", "91000000000000000X", "示例银行**支行6200000000000000", "示例市示例区示例路010-00000000" }, Table("gfxx").Rows[0].ItemArray);
                Assert.Equal(new object[] { "螺栓套", "Q235U型", "10903100299" }, Table("UserProdNo").Rows[0].ItemArray);
                Assert.Equal(0, Table("PcHwMsg").Rows.Count);
                Assert.Single(Table("dbFileMsg").Rows);
                XmlDocument cfg = new XmlDocument();
                cfg.Load(Form1.SoftCfgXmlFullName);
                Assert.Equal("33.0", cfg.SelectSingleNode("config/ssbmbbh").InnerText);
                Assert.Equal("dafault", cfg.SelectSingleNode("config/SelExcelType").InnerText);
                string shortcut = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), form.Text + ".lnk");
                Assert.Contains(form.Text + ".exe", File.ReadAllText(shortcut));
                Assert.Contains("pelralio", form.C<ComboBox>("gfmc_home_cb").Items.Cast<string>());
                Assert.NotNull(form.C<PictureBox>("pictureBox3").Image);
                Assert.NotNull(form.C<PictureBox>("wxgzh_pb").Image);
                Assert.Same(form.C<TabPage>("helpPage"), form.C<TabControl>("tabControl1").SelectedTab);
                Assert.True(form.C<Button>("ImportExcelFileBtm").Enabled);
                Assert.NotEqual("", Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\EleInvoicePrint").GetValue("per"));
            });
        }

        [Fact]
        public void SecondStartLoadsBuyersAndSettingsAndCreatesNothing()
        {
            Ui.Run(() =>
            {
                Ui.Open().Dispose();
                Ui.Shown.Clear();
                DateTime dbTime = File.GetLastWriteTime(Form1.InvoConfDbFullName);
                Form1 form = Ui.Open();
                Assert.Empty(Ui.Shown);
                Assert.Equal(dbTime, File.GetLastWriteTime(Form1.InvoConfDbFullName));
                Assert.Single(Table("gfxx").Rows);
                Assert.Equal(new[] { "", "pelralio" }, form.C<ComboBox>("gfmc_home_cb").Items.Cast<string>());
                Assert.Equal("33.0", form.C<TextBox>("textBox53").Text);
                Assert.True(form.C<RadioButton>("SelDefaultExcelType").Checked);
                Assert.True(form.C<RadioButton>("SelList_RB").Checked);
            });
        }
    }
}
