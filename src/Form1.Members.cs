/*
 * Holds the main form's shared paths, settings, licence state and list-import fields, plus the
 * small helpers the rest of the form builds on. Settings live in SoftCfg.xml beside the program,
 * and the file is loaded and saved whole each time a bound control changes. Activation text goes
 * under HKEY_CURRENT_USER. An Excel import has two steps: the click handler fixes the user-defined
 * column positions and picks a file, then a new BackgroundWorker runs the import. OnUiThread hands
 * that worker's DoWork back to the UI thread, and the progress and completion handlers reset the
 * bar, report failures and re-enable the button.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using AccessHelper;
using ExcelHelper;
using Microsoft.Win32;

namespace EleInvoicePrint
{
    public partial class Form1 : Form
    {
        //软件所在目录，以路径分隔符结尾
        public static string AppPath = AppDomain.CurrentDomain.BaseDirectory;
        //数据文件（SQLite，SQLite 不使用密码）
        public static string InvoConfDbFullName = AppPath + "InvoConf.db";
        public static string DbPsw = string.Empty;
        //配置文件
        public static string SoftCfgXmlName = "SoftCfg.xml";
        /// <summary>
        /// AppPath ends in a separator, so plain concatenation gives a full path; the XML helpers
        /// rebuild the same path from AppPath and SoftCfgXmlName.
        /// </summary>
        public static string SoftCfgXmlFullName = AppPath + SoftCfgXmlName;
        //错误日志
        public static string ErrLogFile = AppPath + "ErrLog.txt";
        //加密锁
        public static string DevicePath = string.Empty;
        public static string keyid = string.Empty;
        /// <summary>
        /// One instance per form; readstringex and writeData send every key read and write through
        /// it, together with the static DevicePath.
        /// </summary>
        private SoftKey mSoftkey = new SoftKey();
        //授权信息解密私钥
        public static string privatekey = "<RSAKeyValue><Modulus>twaLkso6F3jiUSff2Kl9CPLvRxG4cGLtorTe+uDXIxf62PeipkyMZLLXqAbGWD1DzklVauHLchZwos06d2l9OK66aKiDRKIwvS8BmfFjT6Hb0P/h0nvaH6LRSfwJ3mygpwHlO4NbcJ/w+Kj6a1SXpUYzByerigUnFBWo8Inq/Ic=</Modulus><Exponent>AQAB</Exponent><P>+iZIRFMtIEcgt13XN4ZtfGt1382aMnVGlkQLvWZpz7SutVZQUtNIVlRjUrvDpeZX//jTSlzCPQ1/gx1XBmd62w==</P><Q>u05fTGbRgvB8tpBIWTnDT9QzWi3E/OB3wTNaq6/sIKeOmtJR0DhJgkqAPzEIdc0oZrCEbID08HmQFLuf4iH2xQ==</Q><DP>xPbtwjbH+nlnDlrqgkLr5KLsnntSpdZn7RvJLqn8ONrpEcnT11ObyrYJuvQzemaj9d5j6FKfctk1BPVON7G1Lw==</DP><DQ>gGwdvv6IC6TjfTCzyilmlmdBxkS3WUJ2GUsikbCOz1zS06f8XC0biW+XOrxdtpcxaicAxHwudGqEtRJnbt4mmQ==</DQ><InverseQ>g/J/UmRtU1lmQnHN7qFEulbiUy1v03zaKpzSSUdog8V55Qz2A+W4/apHfPmLJUu1CJuvqHnXHKJgnEDixyZFhg==</InverseQ><D>YtkLGp1ToIeuG0ygzcBEAkhKSKTeavxTAZQT9YTnTFHQLcwYsR4YmO4qINp/1vpHm6rpkg8etKA/9v1GPWXgtYcNUEsLbl1VqPu7DFYS4z1U1/o/CzhhKrbqdklQc/9BZ6ARjviASn5162QG/F5agTulffY7g0rnZmWYpGavark=</D></RSAKeyValue>";
        public enum KEY_TYPE { UNKOWN, USB_KEY, PC_HW }
        public static KEY_TYPE KeyType = KEY_TYPE.UNKOWN;
        //授权信息中的软件名称
        public static class SoftType
        {
            public const string InvoExcel2XmlUsb = "ETCUSB1001";
            public const string InvoExcel2XmlCpu = "ETCCPU1001";
        }
        public static bool fExistAuthMsg = false;
        private bool fKeyValid = false;
        //注册表中的试用和授权信息
        private string RegPath = @"Software\EleInvoicePrint";
        private string RegPathBak = @"Software\EleInvoicePrint\Bak";
        //时间服务器
        private const string NetTimeUrl = "http://www.baidu.com";

        //自定义格式Excel的列号
        public static string[] UserDefExcelHeadCol = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M",
            "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
        /// <summary>
        /// ImportExcelFileBtm_Click sets this to the largest column index chosen in the
        /// user-defined format, with 999 entries excluded; columns B, C, D, E, F plus three 空 give
        /// 5, the index of F.
        /// </summary>
        private int ExcelMinColNo = 0;
        /// <summary>
        /// These are zero-based indexes into UserDefExcelHeadCol, so A is 0 and F is 5;
        /// GetUserColNo gives -1 for a letter outside A to Z.
        /// </summary>
        private int spmcColNo, ggxhColNo, dwColNo, slColNo, djColNo, jeColNo, slvColNo, ssflbmColNo;   //999 表示“空”，不导入

        //清单合计和检查结果
        private decimal Input_BhsHjJe = 0.0M;
        private decimal Input_HsHjJe = 0.0M;
        private decimal Input_HjSe = 0.0M;
        private bool fSingleRowOverInvoLimt = false;
        private bool fGetProdCodeFail = false;
        private bool fListExsitErr = false;
        /// <summary>
        /// Set when a rate setting changes while at least two list rows are shown.
        /// </summary>
        private bool fNeedCheckAgin = false;
        private string[] StrOrgSeTab;
        private decimal[] DecSeTab;
        private decimal[] DecBhsJeTab;
        private decimal[] DecHsJeTab;

        private AccessHelp myAccessHelp;
        /// <summary>
        /// Each import creates a fresh worker here; InputExcelListCompleted disposes it and sets
        /// the field back to null.
        /// </summary>
        private BackgroundWorker InputExcelListBgWorker;
        private BackgroundWorker InputUserProdCodeBgWorker;

        public Form1()
        {
            InitializeComponent();
        }

        //Mono 的 WinForms（libgdiplus）不能在两个线程中同时排版和绘制控件，后台任务中操作界面的部分交给界面线程执行
        private DoWorkEventHandler OnUiThread(DoWorkEventHandler work)
        {
            // Control.Invoke blocks the worker thread until work has run on the UI thread, and an
            // exception from work comes back out of Invoke, so it still reaches RunWorkerCompleted
            // as e.Error; work gets the same DoWorkEventArgs, so e.Argument and e.Result pass
            // through.
            return (sender, e) => Invoke(work, sender, e);
        }

        //选择文件夹，取消时返回空串
        private string SelectPath(string description)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = description;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : string.Empty;
            }
        }

        //选择Excel文件，取消时返回空串
        private string SelectFile(string title)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = title;
                dialog.Filter = "Excel文件|*.xls;*.xlsx";
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : string.Empty;
            }
        }

        /// <summary>
        /// Creates an element with value as its text, appends it as the last child of parentNode
        /// and returns it so callers can nest more nodes; parentNode must belong to xmlDoc, or
        /// AppendChild throws.
        /// </summary>
        private XmlNode CreateNode(XmlDocument xmlDoc, XmlNode parentNode, string name, string value)
        {
            XmlNode node = xmlDoc.CreateElement(name);
            node.InnerText = value;
            parentNode.AppendChild(node);
            return node;
        }

        //读取配置文件中的节点值，不存在时返回空串
        private string GetXmlNodeVal(string path, string xmlName, string nodePath, string key)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(path + xmlName);
                // nodePath ends in a slash and key is appended to it, giving an XPath such as
                // config/AppendList.
                XmlNode node = xmlDoc.SelectSingleNode(nodePath + key);
                return node == null ? string.Empty : node.InnerText;
            }
            catch (Exception)
            {
                // A missing file, malformed XML or a bad XPath also ends here, so callers cannot
                // tell a failure from an empty node.
                return string.Empty;
            }
        }

        /// <summary>
        /// Loads the whole file, replaces the text of one existing node and saves it again; a
        /// missing node is never created and gives false, as does any load or save error. The
        /// setting handlers below ignore the result.
        /// </summary>
        private bool UpdateXmlNodeVal(string path, string xmlName, string nodePath, string key, string value)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(path + xmlName);
                XmlNode node = xmlDoc.SelectSingleNode(nodePath + key);
                if (node == null) return false;
                node.InnerText = value;
                xmlDoc.Save(path + xmlName);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        //读取 HKEY_CURRENT_USER 下的值，不存在时返回空串
        private string ReadReg(string subKey, string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(subKey))
            {
                // OpenSubKey opens the key read-only and gives null when it is missing, which is
                // treated like a missing value; a non-string value comes back as its ToString
                // text.
                object val = key == null ? null : key.GetValue(name);
                return val == null ? string.Empty : val.ToString();
            }
        }

        private void ModifyReg(string subKey, string name, string value, bool fDelete)
        {
            // CreateSubKey opens the key or creates it, so writing also works when nothing is
            // stored yet; with fDelete set, value is ignored, and the false argument makes
            // removing an absent value no error.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(subKey))
            {
                if (fDelete) key.DeleteValue(name, false);
                else key.SetValue(name, value);
            }
        }

        private int ParseInt(string text, int defaultVal)
        {
            int val;
            // For example, "12" gives 12, while "", "12.5" or a number beyond the int range gives
            // defaultVal.
            return int.TryParse(text, out val) ? val : defaultVal;
        }

        public static void AppendNewData2TxtFile(string fileName, string line)
        {
            // Appends one line ending in CR LF and creates the file if it does not exist.
            File.AppendAllText(fileName, line + "\r\n");
        }

        private void ClearFileContent(string fileName)
        {
            // Truncates the file to zero length, or creates it empty.
            File.WriteAllText(fileName, string.Empty);
        }

        //从时间服务器获取日期时间，无法连接时返回空串
        private string getNetTimeUser()
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(NetTimeUrl);
                request.Method = "HEAD";
                request.Timeout = 3000;
                using (WebResponse response = request.GetResponse())
                {
                    // DateTime.Parse turns the header's GMT time into local time before
                    // formatting; a missing header makes Parse throw, and the catch turns that
                    // into an empty string.
                    return DateTime.Parse(response.Headers["Date"]).ToString("yyyy-MM-dd HH:mm:ss");
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        //读写加密锁中的数据，返回加密锁的错误码
        private int readstringex(ref string outString, short address, string hKey, string lKey)
        {
            // DevicePath is read at each call, so the path last stored there decides which key is
            // used; the key's error code is returned unchanged.
            return mSoftkey.ReadString(ref outString, address, hKey, lKey, DevicePath);
        }

        private int writeData(string inString, short address, string hKey, string lKey)
        {
            return mSoftkey.WriteString(inString, address, hKey, lKey, DevicePath);
        }

        #region 导入Excel清单
        private void ImportExcelFileBtm_Click(object sender, EventArgs e)
        {
            if (SelUserExcelType.Checked)      //自定义表头Excel格式，由列号设定得到各项所在列
            {
                spmcColNo = GetUserColNo(ColNoCB_spmc);
                ggxhColNo = GetUserColNo(ColNoCB_ggxh);
                dwColNo = GetUserColNo(ColNoCB_dw);
                slColNo = GetUserColNo(ColNoCB_sl);
                djColNo = GetUserColNo(ColNoCB_dj);
                jeColNo = GetUserColNo(ColNoCB_je);
                slvColNo = GetUserColNo(ColNoCB_slv);
                ssflbmColNo = GetUserColNo(ColNoCB_ssflbm);
                // Reset first, so a larger value from an earlier import does not carry over.
                ExcelMinColNo = 0;
                foreach (int colNo in new int[] { spmcColNo, ggxhColNo, dwColNo, slColNo, djColNo, jeColNo, slvColNo, ssflbmColNo })
                {
                    // For B, C, D, E, F plus three 空 this leaves 5; neither 999 nor -1 can raise
                    // it.
                    if (colNo != 999 && colNo > ExcelMinColNo) ExcelMinColNo = colNo;
                }
            }
            string fileName = SelectFile("选择Excel格式的发票清单");
            // The column positions above are already stored even if the dialog is cancelled here.
            if (fileName.Equals(string.Empty))
            {
                return;
            }
            InputExcelListBgWorker = new BackgroundWorker();
            // Stays disabled until InputExcelListCompleted re-enables it, so a second import
            // cannot start while one is running.
            ImportExcelFileBtm.Enabled = false;
            InputExcelListBgWorker.WorkerSupportsCancellation = true;
            InputExcelListBgWorker.WorkerReportsProgress = true;
            InputExcelListBgWorker.DoWork += OnUiThread(InputExcelDoWork);
            InputExcelListBgWorker.ProgressChanged += InputExcelListProgressChanged;
            InputExcelListBgWorker.RunWorkerCompleted += InputExcelListCompleted;
            // The chosen file reaches InputExcelDoWork as e.Argument.
            InputExcelListBgWorker.RunWorkerAsync(fileName);
            toolStripStatusLabel5.Text = "正在导入Excel清单";
        }

        //列号字母转为列序号，“空”为 999
        private int GetUserColNo(ComboBox colNoCB)
        {
            // Trims the box text first: 空 gives 999, a letter from A to Z gives its zero-based
            // index (A 0, H 7), and any other text gives -1.
            return colNoCB.Text.Trim().Equals("空") ? 999 : Array.IndexOf(UserDefExcelHeadCol, colNoCB.Text.Trim());
        }

        private void InputExcelListProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage < 0)   //-100 表示导入结束
            {
                toolStripProgressBar1.Value = 0;
                toolStripProgressBar1.Visible = false;
            }
            else
            {
                // Any other value must lie within the bar's Minimum and Maximum, or setting Value
                // throws.
                toolStripProgressBar1.Value = e.ProgressPercentage;
            }
        }

        private void InputExcelListCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            toolStripProgressBar1.Visible = false;
            ImportExcelFileBtm.Enabled = true;
            // Only failures show a message here; in every case the bar is hidden and the button
            // restored.
            if (e.Error != null)
            {
                MessageBox.Show("导入失败\r\n" + e.Error.Message, "导入提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                toolStripStatusLabel5.Text = "导入失败！";
            }
            // Disposed and cleared so the next click starts with a new worker.
            InputExcelListBgWorker.Dispose();
            InputExcelListBgWorker = null;
        }

        //下载默认格式（13列）的Excel清单模板
        private void button10_Click(object sender, EventArgs e)
        {
            string expPath = SelectPath("选择模板保存路径");
            if (expPath.Equals(string.Empty))
            {
                return;
            }
            // The same 13 headings, in the same order, that the default import format requires.
            string[] heads = { "名称", "规格型号", "单位", "数量", "单价", "金额", "税率", "税收分类编码",
                "企业商品编码", "优惠政策标识", "零税率标识", "优惠政策说明", "扣除额" };
            ExcelHelp exphelper = new ExcelHelp();
            NPOI.SS.UserModel.ICellStyle headStyle = ExcelHelp.obook.CreateCellStyle();
            for (int i = 0; i < heads.Length; i++)
            {
                exphelper.SetValue(0, i, heads[i], headStyle);
                exphelper.SetColumnWidth(i, 14);
            }
            try
            {
                string tmplFileName = Path.Combine(expPath, "Excel清单模板.xls");
                // A false result shows no message; exceptions while writing land in the catch
                // below.
                if (exphelper.ExportToExcel(tmplFileName))
                {
                    MessageBox.Show("模板已保存到：\r\n" + tmplFileName, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("导出失败\r\n" + ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            exphelper.Dispose();
        }
        #endregion

        #region 保存设定
        private void SelNoList_RB_CheckedChanged(object sender, EventArgs e)
        {
            // Stored inverted: checking SelNoList_RB writes AppendList as N, and unchecking it
            // writes Y.
            UpdateXmlNodeVal(AppPath, SoftCfgXmlName, "config/", "AppendList", SelNoList_RB.Checked ? "N" : "Y");
        }

        private void SelSingleSlv_cb_CheckedChanged(object sender, EventArgs e)
        {
            UpdateXmlNodeVal(AppPath, SoftCfgXmlName, "config/", "SelSingleSlv", SelSingleSlv_cb.Checked ? "Y" : "N");
            // RowCount above 1 means at least two list rows, so a one-row list leaves
            // fNeedCheckAgin unchanged.
            if (fpqd_PreviewDGV.RowCount > 1)            //已经加载清单
            {
                fNeedCheckAgin = true;
            }
        }

        private void SoftSelSlv_cb_TextChanged(object sender, EventArgs e)
        {
            // Each keystroke rewrites the configuration file with the trimmed text.
            UpdateXmlNodeVal(AppPath, SoftCfgXmlName, "config/", "SoftSelSlvVal", SoftSelSlv_cb.Text.Trim());
            if (fpqd_PreviewDGV.RowCount > 1)            //已经加载清单
            {
                fNeedCheckAgin = true;
            }
        }

        private void skr_home_tb_TextChanged(object sender, EventArgs e)
        {
            UpdateXmlNodeVal(AppPath, SoftCfgXmlName, "config/", "skr", skr_home_tb.Text.Trim());
        }

        private void fhr_home_tb_TextChanged(object sender, EventArgs e)
        {
            UpdateXmlNodeVal(AppPath, SoftCfgXmlName, "config/", "fhr", fhr_home_tb.Text.Trim());
        }

        //自定义格式的列号，Tag 为配置文件中的节点名
        private void ColNoCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox colNoCB = (ComboBox)sender;
            // ToString is called on Tag, so every box wired to this handler needs a non-null Tag.
            UpdateXmlNodeVal(AppPath, SoftCfgXmlName, "config/ExcelFormat/", colNoCB.Tag.ToString(), colNoCB.Text.Trim());
        }
        #endregion

        //保存激活码，下次启动时校验
        private void activate_btn_Click(object sender, EventArgs e)
        {
            // Stores the trimmed text as entered, replacing any earlier AuthMsg under RegPath.
            ModifyReg(RegPath, "AuthMsg", authCode_tb.Text.Trim(), false);
            MessageBox.Show("激活码已保存，请重新打开软件！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
