/*
 * Checks the main window's start-up path through the Ui driver. The cases are a first start
 * against an empty configuration, a second start that must reuse what the first created, a round
 * trip of settings through a restart, and the trial and activation gate. Each test runs inside
 * Ui.Run, which deletes the database, settings file and registry key beforehand, so every test
 * begins as a first start. Table reads the database directly with AccessHelp, so assertions check
 * the stored rows rather than what the form shows.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using AccessHelper;
using Microsoft.Win32;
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
                // Opening on a clean slate takes the first-start path; Shown must hold exactly one
                // message box, the shortcut notice, so any other dialog during setup fails Single.
                Form1 form = Ui.Open();
                Assert.Contains("已在桌面创建快捷方式", Ui.Shown.Single());
                // The seed rows are compared column by column through ItemArray: one buyer row in
                // gfxx and one product row in UserProdNo, so a change in column order or count
                // fails here.
                Assert.Equal(new object[] { "fy", "pelralio", "91000000000000000X", "示例银行**支行6200000000000000", "示例市示例区示例路010-00000000" }, Table("gfxx").Rows[0].ItemArray);
                Assert.Equal(new object[] { "螺栓套", "Q235U型", "10903100299" }, Table("UserProdNo").Rows[0].ItemArray);
                // PcHwMsg starts empty while dbFileMsg gets exactly one row on first start.
                Assert.Equal(0, Table("PcHwMsg").Rows.Count);
                Assert.Single(Table("dbFileMsg").Rows);
                XmlDocument cfg = new XmlDocument();
                cfg.Load(Form1.SoftCfgXmlFullName);
                Assert.Equal("33.0", cfg.SelectSingleNode("config/ssbmbbh").InnerText);
                Assert.Equal("dafault", cfg.SelectSingleNode("config/SelExcelType").InnerText);
                // The shortcut is named after the window title; reading it as text only checks
                // that the exe name appears somewhere in the .lnk contents.
                string shortcut = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), form.Text + ".lnk");
                Assert.Contains(form.Text + ".exe", File.ReadAllText(shortcut));
                Assert.Contains("pelralio", form.C<ComboBox>("gfmc_home_cb").Items.Cast<string>());
                Assert.NotNull(form.C<PictureBox>("pictureBox3").Image);
                Assert.NotNull(form.C<PictureBox>("wxgzh_pb").Image);
                // First start lands on the help page with the import button enabled, since a fresh
                // trial is running.
                Assert.Same(form.C<TabPage>("helpPage"), form.C<TabControl>("tabControl1").SelectedTab);
                Assert.True(form.C<Button>("ImportExcelFileBtm").Enabled);
                // The trial start writes a per value under the same registry key that Ui.Clean
                // deletes.
                Assert.NotEqual("", Registry.CurrentUser.OpenSubKey(@"Software\EleInvoicePrint").GetValue("per"));
            });
        }

        [Fact]
        public void SecondStartLoadsBuyersAndSettingsAndCreatesNothing()
        {
            Ui.Run(() =>
            {
                // The first open runs the setup and is disposed; its messages are cleared so the
                // second open's messages are checked on their own.
                Ui.Open().Dispose();
                Ui.Shown.Clear();
                // The database's write time is taken here so the second start can be shown not to
                // rewrite the file.
                DateTime dbTime = File.GetLastWriteTime(Form1.InvoConfDbFullName);
                Form1 form = Ui.Open();
                Assert.Empty(Ui.Shown);
                Assert.Equal(dbTime, File.GetLastWriteTime(Form1.InvoConfDbFullName));
                Assert.Single(Table("gfxx").Rows);
                // The buyer combo gets a leading empty item before the stored names, so with only
                // the seed buyer it holds exactly two entries.
                Assert.Equal(new[] { "", "pelralio" }, form.C<ComboBox>("gfmc_home_cb").Items.Cast<string>());
                Assert.Equal("33.0", form.C<TextBox>("textBox53").Text);
                Assert.True(form.C<RadioButton>("SelDefaultExcelType").Checked);
                Assert.True(form.C<RadioButton>("SelList_RB").Checked);
            });
        }

        /// <summary>
        /// Calls a protected On* method of Control by reflection, raising the event as user input
        /// would, so the form's handlers run without a real mouse or keyboard.
        /// </summary>
        static void Raise(Control control, string method, EventArgs args)
        {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { args });
        }

        [Fact]
        public void EverySettingSurvivesARestart()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.Open();
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
                // The state is set and the click is raised as well, so handlers bound to either
                // event run as they would for a real click.
                form.C<RadioButton>("SelUserExcelType").Checked = true;
                Raise(form.C<RadioButton>("SelUserExcelType"), "OnMouseClick", click);
                form.C<CheckBox>("bhsExcelChkBox").Checked = true;
                Raise(form.C<CheckBox>("bhsExcelChkBox"), "OnMouseClick", click);
                string[] boxes = { "spmc", "ggxh", "dw", "sl", "dj", "je", "slv", "ssflbm" };
                // Column letters are taken from the string by index, and index 1 gets 空 instead of
                // B: i=0 gives A, i=1 gives 空, i=2 gives C, so a non-letter value must also
                // survive the restart.
                for (int i = 0; i < boxes.Length; i++) form.C<ComboBox>("ColNoCB_" + boxes[i]).Text = i == 1 ? "空" : "ABCDEFGH".Substring(i, 1);
                form.C<ComboBox>("ColNoCB_fpxeHs").Text = "999999.99";
                TextBox version = form.C<TextBox>("textBox53");
                // The version box refuses a letter. It already holds 33.0, so the dot would be a
                // second one and is refused as well; both keys come back with Handled set.
                KeyPressEventArgs letter = new KeyPressEventArgs('a');
                Raise(version, "OnKeyPress", letter);
                Assert.True(letter.Handled);
                KeyPressEventArgs secondDot = new KeyPressEventArgs('.');
                Raise(version, "OnKeyPress", secondDot);
                Assert.True(secondDot.Handled);
                version.Text = "39.0";
                Raise(version, "OnKeyPress", new KeyPressEventArgs('0'));
                form.C<RadioButton>("SelNoList_RB").Checked = true;
                form.C<CheckBox>("SelSingleSlv_cb").Checked = true;
                form.C<ComboBox>("SoftSelSlv_cb").Text = "3%";
                form.C<TextBox>("skr_home_tb").Text = "张三";
                form.C<TextBox>("fhr_home_tb").Text = "李四";
                // Lets queued UI messages run for 800 ms before the form is disposed, so any work
                // these changes posted is processed before the restart.
                Ui.Pump(800);
                form.Dispose();

                form = Ui.Open();
                Assert.True(form.C<RadioButton>("SelUserExcelType").Checked);
                // groupBox3 is never set by this test; it is expected enabled once the user Excel
                // type choice is restored.
                Assert.True(form.C<GroupBox>("groupBox3").Enabled);
                Assert.True(form.C<CheckBox>("bhsExcelChkBox").Checked);
                Assert.Equal(new[] { "A", "空", "C", "D", "E", "F", "G", "H" }, boxes.Select(b => form.C<ComboBox>("ColNoCB_" + b).Text));
                Assert.Equal("999999.99", form.C<ComboBox>("ColNoCB_fpxeHs").Text);
                Assert.Equal("39.0", form.C<TextBox>("textBox53").Text);
                Assert.True(form.C<RadioButton>("SelNoList_RB").Checked);
                Assert.True(form.C<CheckBox>("SelSingleSlv_cb").Checked);
                Assert.Equal("3%", form.C<ComboBox>("SoftSelSlv_cb").Text);
                Assert.Equal("张三", form.C<TextBox>("skr_home_tb").Text);
                Assert.Equal("李四", form.C<TextBox>("fhr_home_tb").Text);
            });
        }

        /// <summary>
        /// Shared check for a blocked licence: the three job buttons are disabled and the licence
        /// tab is selected.
        /// </summary>
        static void AssertJobsDisabledOnLicencePage(Form1 form)
        {
            Assert.False(form.C<Button>("ImportExcelFileBtm").Enabled);
            Assert.False(form.C<Button>("button7").Enabled);
            Assert.False(form.C<Button>("Conv2XmlBtm").Enabled);
            Assert.Same(form.C<TabPage>("getSoftAuth"), form.C<TabControl>("tabControl1").SelectedTab);
        }

        [Fact]
        public void EndedTrialDisablesTheJobsAndAnInvalidActivationCodeIsRefused()
        {
            Ui.Run(() =>
            {
                Form1 form = Ui.Open();
                // The registry paths are read from the form's private fields. The form is then
                // disposed so the next open reads the values written below.
                string regPath = form.C<string>("RegPath"), regPathBak = form.C<string>("RegPathBak");
                form.Dispose();
                General.Utility.EncryptHelper aes = new General.Utility.EncryptHelper();
                RegistryKey key = Registry.CurrentUser.CreateSubKey(regPath), bak = Registry.CurrentUser.CreateSubKey(regPathBak);
                // The main key and its backup both get an expiry one day back, e.g. the day before
                // the run formatted as yyyyMMdd. It is encrypted with the same helper and null key
                // argument, so both copies agree on an ended trial.
                string ended = aes.AESEncrypt(DateTime.Now.AddDays(-1).ToString("yyyyMMdd"), null);
                key.SetValue("per", ended);
                bak.SetValue("per", ended);
                form = Ui.Open();
                Assert.Contains("试用已结束", Ui.Shown.Last());
                AssertJobsDisabledOnLicencePage(form);
                // The machine code box is filled from the MAC address helper.
                Assert.Equal(ComputerMsg.GetHardwareMsg.GetMacAddressByNetworkInformation(), form.C<TextBox>("machineCode_tb").Text);
                form.Dispose();

                // The date three days ahead alone would be a running trial, but with a cnt value
                // added to the backup key the start still reports an ended trial and blocks the
                // jobs.
                string running = aes.AESEncrypt(DateTime.Now.AddDays(3).ToString("yyyyMMdd"), null);
                key.SetValue("per", running);
                bak.SetValue("per", running);
                bak.SetValue("cnt", aes.AESEncrypt("20130437", null));
                form = Ui.Open();
                Assert.Contains("试用已结束", Ui.Shown.Last());
                AssertJobsDisabledOnLicencePage(form);

                // The activation code is saved on press without being checked. The check comes at
                // the next start, which shows the refusal as its first message and keeps the jobs
                // blocked.
                form.C<TextBox>("authCode_tb").Text = Convert.ToBase64String(new byte[128]);
                form.Press("activate_btn");
                Assert.Contains("激活码已保存", Ui.Shown.Last());
                form.Dispose();
                // Messages are cleared so Shown[0] is the first message of the new start.
                Ui.Shown.Clear();
                form = Ui.Open();
                Assert.Equal("不是有效的授权号。", Ui.Shown[0]);
                AssertJobsDisabledOnLicencePage(form);
            });
        }
    }
}
