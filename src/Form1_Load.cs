/*
 * Runs once when the main form loads and decides what the user may do. It fills the column-mapping
 * combo boxes, draws two QR codes and empties an oversized error log, then checks a license. A USB
 * key is tried first. If no key validates, a machine code taken from the MAC address or CPU ID is
 * matched against an RSA-encrypted license in the registry; without such a license, a seven-day
 * trial tracked in two registry paths applies. The result is held in fKeyValid, fExistAuthMsg and
 * KeyType and shown by disabling buttons and revealing the getSoftAuth tab, after which the Access
 * settings database and the XML config file are opened or created and loaded into the form.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ADOX;
using AccessHelper;
using DemoQrCode;
using General.Utility;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using ShortcutCreatHelper;
using ZXing;
using ZXing.QrCode;

namespace EleInvoicePrint
{
    /// <summary>
    /// 主窗体
    /// </summary>
    public partial class Form1 : Form
    {
        private void Form1_Load(object sender, EventArgs e)
        {
            // Starts from an unlicensed state: only the USB-key branch and the registry-license
            // branch below set fKeyValid back to true, so every other outcome leaves the program
            // unlicensed.
            toolStripProgressBar1.Visible = false;
            //加密锁是否有效
            fKeyValid = false;

            // Clearing first means that running this again does not duplicate the choices added by
            // the loop below.
            ColNoCB_spmc.Items.Clear();
            ColNoCB_ggxh.Items.Clear();
            ColNoCB_dw.Items.Clear();
            ColNoCB_sl.Items.Clear();
            ColNoCB_dj.Items.Clear();
            ColNoCB_je.Items.Clear();
            ColNoCB_slv.Items.Clear();
            ColNoCB_ssflbm.Items.Clear();

            string tmval = string.Empty;
            // Each of the eight mapping combo boxes gets the same header names, in the order they
            // appear in UserDefExcelHeadCol, so an index in one box matches the same index in the
            // others.
            for (int i = 0; i < Form1.UserDefExcelHeadCol.Length; i++)
            {
                tmval = Form1.UserDefExcelHeadCol[i];
                ColNoCB_spmc.Items.Add(tmval);
                ColNoCB_ggxh.Items.Add(tmval);
                ColNoCB_dw.Items.Add(tmval);
                ColNoCB_sl.Items.Add(tmval);
                ColNoCB_dj.Items.Add(tmval);
                ColNoCB_je.Items.Add(tmval);
                ColNoCB_slv.Items.Add(tmval);
                ColNoCB_ssflbm.Items.Add(tmval);
            }
            // Only these four mappings get the extra "空" choice; the other four offer real header
            // columns only.
            ColNoCB_ggxh.Items.Add("空");
            ColNoCB_dw.Items.Add("空");
            ColNoCB_ssflbm.Items.Add("空");
            ColNoCB_slv.Items.Add("空");
            // Setting Parent to null takes the tab page out of tabControl1, which hides it; every
            // failure or warning branch below shows it again by setting Parent back to
            // tabControl1.
            getSoftAuth.Parent = null;
            // The link text is encoded into a bitmap sized to the picture box, so changing the box
            // size in the designer also changes the generated image.
            string qqweb = "http://wpa.qq.com/msgrd?v=3&uin=12345678&site=qq&menu=yes";
            //BarcodeHelper.Generate() 方法生成指定宽度和高度的二维码，返回 Bitmap类型的二维码图片
            pictureBox3.Image = BarcodeHelper.Generate(qqweb, pictureBox3.Width, pictureBox3.Height);
            // The same variable is reused for the second link, which is drawn into the second
            // picture box the same way.
            qqweb = "http://weixin.qq.com/r/exampleAccount000000";
            wxgzh_pb.Image = BarcodeHelper.Generate(qqweb, wxgzh_pb.Width, wxgzh_pb.Height);

            //错误日志清空
            Int64 fileLen = 0;
            // fileLen stays 0 when the log file does not exist, so the size test below is then
            // skipped.
            if (File.Exists(Form1.ErrLogFile))
            {
                FileInfo fileToZero = new FileInfo(ErrLogFile);
                fileLen = fileToZero.Length;
            }
            // The limit is 50 × 1024 × 1024 = 52,428,800 bytes; only a log larger than that is
            // emptied at startup.
            if (fileLen > (50 * 1024 * 1024))
            {
                ClearFileContent(Form1.ErrLogFile);
            }

            // Becomes true as soon as FindPort reports any device, even one that never validates;
            // after the loop this flag drives the warning about a key that does not belong to this
            // program.
            bool fExistUsbFlag = false;
            // At most ten device indexes are scanned. A nonzero FindPort result is taken to mean
            // there are no more devices: the scan stops and DevicePath is cleared so later calls
            // do not use a stale path.
            for (int DevNum = 0; DevNum < 10; DevNum++)
            {
                // DevicePath is a static field filled by reference, and every later key call in
                // this iteration passes it back in.
                int FindKstat = mSoftkey.FindPort(DevNum, ref Form1.DevicePath);
                if (FindKstat != 0)
                {
                    DevicePath = string.Empty;
                    break;
                }

                fExistUsbFlag = true;

                if (Form1.DevicePath != String.Empty)
                {                    
                    // today is first built as yyyy-MM-dd and has its dashes removed a few steps
                    // later, so it can be compared as an integer.
                    string today = DateTime.Now.ToString("yyyy-MM-dd");
                    string systoday = "";
                    short sOffset = 0;
                    // Offset 0 of the key holds the date of last use, which this method writes
                    // back after a successful check. If the read fails, systoday stays empty,
                    // int.TryParse below fails and the whole license check for this device is
                    // skipped.
                    int ireadval = readstringex(ref systoday, sOffset, "ffffffff", "ffffffff");
                    if (ireadval != 0)
                    {
                        MessageBox.Show("未能从加密锁中获取授权证书，错误码为：" + ireadval.ToString() + "\r\n请将错误码反馈给服务人员!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Form1.AppendNewData2TxtFile(Form1.ErrLogFile, (DateTime.Now.ToString() + "   软件检测到电脑已插入加密锁，但未能从加密锁中获取授权证书；错误码为：" + ireadval.ToString()));
                    }

                    // Removing the dashes turns both dates into eight-digit yyyyMMdd numbers, so a
                    // later date is always a larger integer.
                    today = today.Replace("-", "");
                    systoday = systoday.Replace("-", "");
                    int tm1 = 0;
                    int tm2 = 0;

                    if (int.TryParse(today, out tm1)
                        && int.TryParse(systoday, out tm2))
                    {
                        // A stored last-use date later than the local date suggests the clock was
                        // set back, so network time is consulted before continuing.
                        if (tm1 < tm2)
                        {
                            // Up to ten attempts are made, one second apart. They run on the UI
                            // thread, so the form can take about ten seconds to appear when no
                            // network time is available.
                            int tmcnt = 10;
                            string tmdate = string.Empty;
                            while (tmcnt > 0)
                            {
                                tmcnt--;
                                tmdate = getNetTimeUser();
                                if (!tmdate.Equals(string.Empty))
                                {
                                    break;
                                }
                                else
                                {
                                    System.Threading.Thread.Sleep(1000);
                                }
                            }
                            // If no network time was obtained, the message is shown and
                            // Environment.Exit ends the process at once with code 0.
                            if (tmdate.Equals(string.Empty)) {
                                MessageBox.Show("本台电脑系统时间早于上次使用加密锁的时间\r\n,请将本台电脑时间设定不早于" + systoday + "；否则无法正常使用！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                System.Environment.Exit(0);
                            }
                            else
                            {
                                // Only the date part is compared. The network date must equal the
                                // local date or the process exits; if they match, checking
                                // continues even though the key's stored date is later.
                                DateTime dt11 = Convert.ToDateTime(tmdate);
                                string tmdate1 = dt11.ToString("yyyyMMdd");
                                if (!today.Equals(tmdate1))
                                {
                                    MessageBox.Show("本台电脑系统时间未与网络时间同步,请检测本台电脑时间设置！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    System.Environment.Exit(0);
                                }
                            }
                        }

                        // Offset 50 holds the RSA-encrypted license text, kept apart from the
                        // last-use date at offset 0.
                        systoday = "";
                        sOffset = 50;
                        ireadval = readstringex(ref systoday, sOffset, "ffffffff", "ffffffff");
                        if (ireadval != 0)
                        {
                            Form1.AppendNewData2TxtFile(Form1.ErrLogFile, (DateTime.Now.ToString() + "   软件检测到电脑已插入加密锁，但未能读取到有效数据；错误码为：" + ireadval.ToString()));
                        }
                        else
                        {
                            /*加密锁1、授权信息先进行RSA解密，然后按逗号分割成三段，第一段是过期时间；第二段是ID；第三段是授权软件名称
                            此处若授权段不等于RSA解密的结果，则提示未授权*/
                            string RSADeVal = rsaHelper.RSACrypt.decryptData(systoday, Form1.privatekey, "UTF-8");
                            // An empty decryption result is logged and nothing else is done for
                            // this device, so the loop goes on to the next index.
                            if (RSADeVal.Equals(string.Empty))
                            {
                                Form1.AppendNewData2TxtFile(Form1.ErrLogFile, (DateTime.Now.ToString() + "   加密锁【编号：" + DevNum.ToString() + "】，未授权"));
                            }
                            else
                            {
                                // The decrypted text is expected as "end date,key ID,software
                                // type". Fewer than three parts, or a type other than the two
                                // accepted values, is logged as a mismatch and the next device is
                                // tried.
                                string[] getAuthVals = RSADeVal.Split(',');
                                if (getAuthVals.Length < 3 || (!getAuthVals[2].Equals(Form1.SoftType.InvoExcel2XmlUsb) && !getAuthVals[2].Equals("ETCUSB1002")))
                                {
                                    Form1.AppendNewData2TxtFile(Form1.ErrLogFile, (DateTime.Now.ToString() + "   加密锁【编号：" + DevNum.ToString() + "】，授权信息与本软件不匹配！"));
                                }
                                else
                                {
                                    /*加密锁2、获取加密锁ID进行比对；获取到的授权信息是否匹配加密锁ID，若不匹配则提示信息*/
                                    int keyid1 = 0, keyid2 = 0;
                                    // Each of the two ints from GetID is formatted as 8 uppercase
                                    // hex digits, so keyid is 16 characters; for example, keyid1 =
                                    // 255 gives "000000FF" as its first half.
                                    int iret = mSoftkey.GetID(ref keyid1, ref keyid2, Form1.DevicePath);
                                    if ((iret) != 0)
                                    {
                                        MessageBox.Show("获取加密锁ID错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        Form1.keyid = string.Empty;
                                    }
                                    else
                                    {
                                        Form1.keyid = keyid1.ToString("X8") + keyid2.ToString("X8");
                                    }

                                    string ProduceDate = string.Empty;
                                    iret = mSoftkey.GetProduceDate(ref ProduceDate, Form1.DevicePath);
                                    if (iret != 0)
                                    {
                                        MessageBox.Show("获取加密锁短ID错误。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }

                                    // The license's second field must equal that 16-character ID.
                                    // An empty keyid (GetID failed) is rejected even if the field
                                    // is empty too.
                                    if (getAuthVals[1] != Form1.keyid || Form1.keyid == string.Empty)
                                    {
                                        fKeyValid = false;
                                        Form1.AppendNewData2TxtFile(Form1.ErrLogFile, (DateTime.Now.ToString() + "   加密锁【编号：" + DevNum.ToString() + "】 ID不匹配！"));
                                    }
                                    else
                                    {
                                        //显示加密锁ID到对应状态栏
                                        this.toolStripStatusLabel3.Text = "加密锁ID:" + Form1.keyid;

                                        // Writes today's date (yyyyMMdd, since its dashes were
                                        // removed earlier) to offset 0, so that the next start can
                                        // detect a clock set back.
                                        sOffset = 0;
                                        iret = writeData(today, sOffset, "ffffffff", "ffffffff");
                                        if (iret != 0)
                                        {
                                            MessageBox.Show("未能将数据与加密锁同步，错误码为：" + iret.ToString() + "\r\n请将错误码反馈给服务人员!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        }
                                        // KeyType is set before the expiry test, so even an
                                        // expired key stops the hardware and registry checks below
                                        // from running.
                                        Form1.KeyType = KEY_TYPE.USB_KEY;
                                        // The end date becomes a yyyyMMdd integer and is compared
                                        // with tm1, the local date computed above.
                                        string endDate = getAuthVals[0].Replace("-", "");
                                        int tmDate = 0;
                                        if (int.TryParse(endDate, out tmDate))
                                        {
                                            // Past the end date, the import and convert buttons
                                            // are disabled and the authorization tab is shown and
                                            // selected.
                                            if (tm1 > tmDate)
                                            {
                                                MessageBox.Show("软件使用时间已到，授权请联系服务人员,QQ12345678", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                fKeyValid = false;
                                                ImportExcelFileBtm.Enabled = false;
                                                Conv2XmlBtm.Enabled = false;
                                                getSoftAuth.Parent = tabControl1;
                                                tabControl1.SelectedTab = getSoftAuth;
                                            }
                                            else if ((tm1 + 3) > tmDate)
                                            {
                                                // This branch uses plain integer arithmetic on
                                                // yyyyMMdd values: for an end value E, the warning
                                                // appears when today's value is E-2, E-1 or E. The
                                                // program still runs, and the authorization tab is
                                                // shown.
                                                fKeyValid = true;
                                                fExistAuthMsg = true;
                                                MessageBox.Show("软件即将在" + getAuthVals[0] + "到期！\r\n为不影响您正常使用，请及时联系服务人员进行授权！联系方式：QQ 12345678", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                getSoftAuth.Parent = tabControl1;
                                                tabControl1.SelectedTab = getSoftAuth;
                                            }
                                            else
                                            {
                                                fKeyValid = true;
                                                fExistAuthMsg = true;
                                            }
                                        }
                                        else
                                        {
                                            // An end field that is not a number leaves the key
                                            // invalid, while KeyType stays USB_KEY.
                                            fKeyValid = false;
                                        }
                                        // Stops the device scan at the first key whose ID matched,
                                        // whatever the expiry result was.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // A key was found but none was accepted: KeyType becomes UNKOWN, a single warning is
            // shown, and the hardware path below then runs.
            if (fExistUsbFlag && (Form1.KeyType != KEY_TYPE.USB_KEY))
            {
                Form1.KeyType = KEY_TYPE.UNKOWN;
                MessageBox.Show("软件检测到电脑已插入加密锁，但其授权信息与本软件不匹配！\r\n如果您使用的是飞鱼软件加密锁，请联系软件服务人员，否则请忽略本条提示！", "加密锁检测提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }


            // Machine-code licensing and the trial run only when no USB key was accepted above.
            if (Form1.KeyType != KEY_TYPE.USB_KEY)
            {
                string CpuSecurForGhostTool = string.Empty;
                string ucGetCpu = string.Empty;
                string MacSecurForGhostTool = string.Empty;
                try
                {
                    //获取mac地址作为授权标识
                    MacSecurForGhostTool = ComputerMsg.GetHardwareMsg.GetMacAddressByNetworkInformation();
                    // Separators are stripped (colon, dash or full-width colon) so the machine
                    // code is the bare address; only the first kind of separator found is removed.
                    if (MacSecurForGhostTool.Contains(":"))
                    {
                        MacSecurForGhostTool = MacSecurForGhostTool.Replace(":", "");
                    }
                    else if (MacSecurForGhostTool.Contains("-"))
                    {
                        MacSecurForGhostTool = MacSecurForGhostTool.Replace("-", "");
                    }
                    else if (MacSecurForGhostTool.Contains("："))
                    {
                        MacSecurForGhostTool = MacSecurForGhostTool.Replace("：", "");
                    }
                } catch (Exception e0)
                {
                    System.Console.WriteLine("获取电脑硬件信息失败:" + e0.Message);                    
                    MessageBox.Show("软件初始化失败！\r\n无法获取电脑硬件信息！\r\n" + e0.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // An empty MAC, whether the lookup returned nothing or threw, falls back to the
                // CPU ID.
                if (MacSecurForGhostTool.Equals(string.Empty))
                {
                    try
                    {
                        ComputerMsg.GetHardwareMsg ghMsg = new ComputerMsg.GetHardwareMsg();
                        ucGetCpu = ghMsg.GetCpuID();
                    }
                    catch (Exception e1)
                    {
                        System.Console.WriteLine("获取电脑硬件信息失败:" + e1.Message);
                        MessageBox.Show("软件初始化失败！\r\n无法获取电脑硬件信息！\r\n" + e1.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // A CPU ID of "unknow" or an empty one requests application exit, since no
                    // machine code can be formed.
                    if (ucGetCpu.Equals("unknow") || ucGetCpu.Equals(string.Empty))
                    {
                        Application.Exit();
                    }
                    else
                    {
                        CpuSecurForGhostTool = ucGetCpu;
                    }
                }
                else
                {
                    CpuSecurForGhostTool = MacSecurForGhostTool;
                }                
                // The machine code is shown in machineCode_tb so that the user can supply it when
                // requesting a license.
                Form1.KeyType = KEY_TYPE.PC_HW;
                machineCode_tb.Text = CpuSecurForGhostTool;
                // Reset here because only a matching registry license sets it true, and its value
                // decides whether the trial block below runs.
                Form1.fExistAuthMsg = false;
                EncryptHelper en1 = new EncryptHelper();
                //校验授权信息
                DateTime dtnow0 = DateTime.Now;
                // resdt is today's yyyyMMdd string and is used for every registry date comparison
                // below.
                string resdt = dtnow0.ToString("yyyyMMdd");
                int iresdt = 0;

                // lasopedat stores the AES-encrypted last-open date. When it is absent it stays
                // empty, parses to 0 below, and no clock rollback can be detected.
                string mLastDate = ReadReg(RegPath, "lasopedat");
                if (!mLastDate.Equals(string.Empty))
                {
                    //解密注册表数据
                    mLastDate = en1.AESDecrypt(mLastDate, null);
                }
                //更换授权方式
                string mAuthDateMsg = ReadReg(RegPath, "AuthMsg");
                // AuthMsg holds the RSA-encrypted machine license; when it is absent the code
                // falls through to the trial logic.
                if (!mAuthDateMsg.Equals(string.Empty)) {
                    // If decryption yields an empty string, Split returns a single element and the
                    // length test sends control to the "not a valid license" branch.
                    string[] getAuthVals = rsaHelper.RSACrypt.decryptData(mAuthDateMsg, Form1.privatekey, "UTF-8").Split(',');
                    // The type field must equal InvoExcel2XmlCpu, so a license issued for the USB
                    // key fails here.
                    if (getAuthVals.Length > 2 && getAuthVals[2].Equals(Form1.SoftType.InvoExcel2XmlCpu)) {
                        // Contains is used rather than equality, so the ID field passes as long as
                        // the machine code appears anywhere inside it.
                        if (getAuthVals[1].Contains(CpuSecurForGhostTool))
                        {
                            Form1.fExistAuthMsg = true;
                            string endDate = getAuthVals[0].Replace("-", "");
                            DateTime dtnow1 = DateTime.Now;
                            string today = dtnow1.ToString("yyyyMMdd");
                            //解决可能出现授权信息为空情况
                            if (ParseInt(endDate, 0) != 0 && ParseInt(today, 0) != 0)
                            {
                                // The comparison uses >=, so the end date itself already counts as
                                // expired here, while the USB path uses >.
                                if (ParseInt(today, 0) >= ParseInt(endDate, 0))
                                {
                                    fKeyValid = false;
                                    MessageBox.Show("软件使用时间已到！\r\n请联系服务人员索取新的激活码！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    ImportExcelFileBtm.Enabled = false;
                                    Conv2XmlBtm.Enabled = false;
                                    button7.Enabled = false;
                                    getSoftAuth.Parent = tabControl1;
                                    tabControl1.SelectedTab = getSoftAuth;
                                }
                                else
                                {
                                    int.TryParse(resdt, out iresdt);
                                    int ilastopedt = 0;
                                    int.TryParse(mLastDate, out ilastopedt);
                                    // As with the key, a last-open date later than today triggers
                                    // a network-time check. lasopedat is rewritten only when the
                                    // network date matches today, and fKeyValid is set true
                                    // afterwards in every outcome of this check.
                                    if (iresdt < ilastopedt)
                                    {
                                        int tmcnt = 10;
                                        string tmdate = string.Empty;
                                        while (tmcnt > 0)
                                        {
                                            tmcnt--;
                                            tmdate = getNetTimeUser();
                                            if (!tmdate.Equals(string.Empty))
                                            {
                                                break;
                                            }
                                            else
                                            {
                                                System.Threading.Thread.Sleep(1000);
                                            }
                                        }
                                        if (tmdate.Equals(string.Empty))
                                        {
                                            MessageBox.Show("本台电脑网络异常，请检测网络连接！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        }
                                        else
                                        {
                                            DateTime dt11 = Convert.ToDateTime(tmdate);
                                            string tmdate1 = dt11.ToString("yyyyMMdd");
                                            if (today.Equals(tmdate1))
                                            {
                                                string encdate1 = en1.AESEncrypt(resdt, null);
                                                ModifyReg(RegPath, "lasopedat", encdate1, false);
                                            }
                                            else
                                            {
                                                MessageBox.Show("本台电脑系统时间未与网络时间同步,请检查本台电脑时间设置！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            }
                                        }
                                    }
                                    fKeyValid = true;
                                    // Since today < end here, the warning covers today values E-3,
                                    // E-2 and E-1 for an end value E. The tab is shown but not
                                    // selected, unlike in the expired cases.
                                    if ((ParseInt(today, 0) + 3) >= ParseInt(endDate, 0))
                                    {
                                        MessageBox.Show("软件即将在" + endDate + "到期！\r\n为不影响您正常使用，请及时联系服务人员进行授权！\r\n联系方式：QQ 12345678", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        getSoftAuth.Parent = tabControl1;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The license decrypted and had the right type, but the machine code
                            // is not contained in its ID field.
                            fKeyValid = false;
                            MessageBox.Show("不是与当前电脑相匹配的授权号。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            ImportExcelFileBtm.Enabled = false;
                            Conv2XmlBtm.Enabled = false;
                            button7.Enabled = false;
                            getSoftAuth.Parent = tabControl1;
                            tabControl1.SelectedTab = getSoftAuth;
                        }
                    } else {
                        // Covers undecryptable text, fewer than three fields and a wrong type
                        // field.
                        fKeyValid = false;
                        MessageBox.Show("不是有效的授权号。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        ImportExcelFileBtm.Enabled = false;
                        Conv2XmlBtm.Enabled = false;
                        button7.Enabled = false;
                        getSoftAuth.Parent = tabControl1;
                        tabControl1.SelectedTab = getSoftAuth;
                    }
                }                


                //增加使用次数限制计数
                if (!Form1.fExistAuthMsg)
                {
                    // Trial state: RegPathBak "cnt" holds an encrypted counter, and "per" under
                    // both RegPath and RegPathBak holds the encrypted trial end. All three are
                    // read before the first-run writes below, so the first run never reaches the
                    // checks that use them.
                    string hisUserCnt = ReadReg(RegPathBak, "cnt");
                    string hisLoacalSt = ReadReg(RegPathBak, "per");
                    string hisMinDate = ReadReg(RegPath, "per");
                    if (hisUserCnt.Trim() == "")
                    {
                        // The counter starts at 20130430, and the trial ends once it exceeds
                        // 20130436. Seven increments bring it to 20130437, and the next load then
                        // reports that the trial has ended.
                        int hisUsetimes = 20130430;
                        string hisUserCnt1 = en1.AESEncrypt(hisUsetimes.ToString(), null);
                        ModifyReg(RegPathBak, "cnt", hisUserCnt1, false);
                    }
                    // Both "per" copies empty means a first run: the trial end is set to now plus
                    // 7 days and written identically to both registry paths.
                    if (hisMinDate.Trim() == "" && hisLoacalSt.Trim() == "")
                    {
                        DateTime dtnow = DateTime.Now;
                        DateTime dt0 = dtnow.AddDays(7);
                        string tm_hisMinDate = dt0.ToString("yyyyMMdd");
                        string hisMinDate1 = en1.AESEncrypt(tm_hisMinDate, null);
                        ModifyReg(RegPath, "per", hisMinDate1, false);
                        ModifyReg(RegPathBak, "per", hisMinDate1, false);

                        //记录当前日期
                        hisMinDate1 = en1.AESEncrypt(resdt, null);
                        // Records today as the last-open date, so rollback detection works from
                        // the first run onward.
                        ModifyReg(RegPath, "lasopedat", hisMinDate1, false);

                        //构造校验码
                        byte[] bytes = System.Text.Encoding.Default.GetBytes(tm_hisMinDate);
                        MD5CryptoServiceProvider calmd5 = new MD5CryptoServiceProvider();
                        // MD5 of the end-date string's bytes in the system default encoding.
                        // BitConverter gives "XX-XX-…" for the 16-byte hash, and removing the
                        // dashes leaves 32 uppercase hex characters, which are stored under
                        // "date".
                        string md5secode = BitConverter.ToString(calmd5.ComputeHash(bytes)).Replace("-", "");
                        ModifyReg(RegPath, "date", md5secode, false);
                    }
                    else
                    {
                        //过期时间逻辑判断
                        //若当前日期小于上次打开当前日期则判定时间被修改，不允许使用软件
                        int.TryParse(resdt, out iresdt);
                        int ilastopedt = 0;
                        int.TryParse(mLastDate, out ilastopedt);
                        // Same clock-rollback check as in the license path: network time is
                        // fetched, and lasopedat is rewritten only when the network date matches
                        // today.
                        if (iresdt < ilastopedt)
                        {
                            int tmcnt = 10;
                            string tmdate = string.Empty;
                            while (tmcnt > 0)
                            {
                                tmcnt--;
                                tmdate = getNetTimeUser();
                                if (!tmdate.Equals(string.Empty))
                                {
                                    break;
                                }
                                else
                                {
                                    System.Threading.Thread.Sleep(1000);
                                }
                            }
                            if (tmdate.Equals(string.Empty))
                            {
                                MessageBox.Show("本台电脑网络异常，请检测网络连接！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else
                            {
                                DateTime dt11 = Convert.ToDateTime(tmdate);
                                string tmdate1 = dt11.ToString("yyyyMMdd");
                                if (resdt.Equals(tmdate1))
                                {
                                    string encdate1 = en1.AESEncrypt(resdt, null);
                                    ModifyReg(RegPath, "lasopedat", encdate1, false);
                                }
                                else
                                {
                                    MessageBox.Show("本台电脑系统时间未与网络时间同步,请检查本台电脑时间设置！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                            }
                        }

                        // Any value that fails to decrypt or parse leaves its integer at 0. A
                        // trial end of 0 makes today greater than it, which ends the trial.
                        string his_usercnt = en1.AESDecrypt(hisUserCnt, null);
                        int iHisUserCnt = 0;
                        int.TryParse(his_usercnt, out iHisUserCnt);
                        int iTmHisMinDate = 0;
                        string tmpHimMinDate = en1.AESDecrypt(hisMinDate, null);
                        int.TryParse(tmpHimMinDate, out iTmHisMinDate);
                        int.TryParse(resdt, out iresdt);
                        // The trial ends when today is past the trial end, when the two stored
                        // "per" values differ (compared as stored ciphertext after trimming), or
                        // when the counter has exceeded its limit.
                        if ((iresdt > iTmHisMinDate) || (hisLoacalSt.Trim() != hisMinDate.Trim()) || (iHisUserCnt > 20130436))
                        {
                            MessageBox.Show("试用已结束，激活软件请联系服务人员,QQ12345678", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            ImportExcelFileBtm.Enabled = false;
                            Conv2XmlBtm.Enabled = false;
                            button7.Enabled = false;
                            getSoftAuth.Parent = tabControl1;
                            tabControl1.SelectedTab = getSoftAuth;
                        }
                        else if (!resdt.Equals(mLastDate))
                        {
                            //记录当前日期
                            string encdate = string.Empty;
                            // The counter advances at most once per calendar day: only when today
                            // differs from the last-open date is that date rewritten and cnt
                            // incremented, so three starts on one day add 1.
                            encdate = en1.AESEncrypt(resdt, null);
                            ModifyReg(RegPath, "lasopedat", encdate, false);

                            iHisUserCnt++;
                            encdate = en1.AESEncrypt(iHisUserCnt.ToString(), null);
                            ModifyReg(RegPathBak, "cnt", encdate, false);
                        }
                    }
                }
            }
            
            //初始化数据库
            myAccessHelp = new AccessHelp();
            // A missing database file is treated as the program's first start on this machine.
            if (!File.Exists(Form1.InvoConfDbFullName))
            {
                //初始化桌面创建快捷方式并创建不存在的数据库
                ShortcutCreator.CreateShortcutOnDesktop(this.Text, AppDomain.CurrentDomain.BaseDirectory + this.Text + ".exe", null, AppDomain.CurrentDomain.BaseDirectory + this.Text + ".exe");
                MessageBox.Show("已在桌面创建快捷方式\n以后使用建议从桌面快捷方式打开本软件！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                helpPage.Parent = tabControl1;
                tabControl1.SelectedTab = helpPage;
                //创建数据文件同时创建表
                Column[] TmpColumn = new Column[5];
                int j;
                for (j = 0; j < TmpColumn.Length; j++)
                {
                    TmpColumn[j] = new Column();
                    TmpColumn[j].Type = DataTypeEnum.adLongVarWChar;
                    TmpColumn[j].DefinedSize = 255;
                    TmpColumn[j].Attributes = ColumnAttributesEnum.adColNullable;
                }
                TmpColumn[0].Name = "gfjp";
                TmpColumn[1].Name = "gfmc";
                TmpColumn[2].Name = "gfsh";
                TmpColumn[3].Name = "gfyhzh";
                TmpColumn[4].Name = "gfdzdh";
                myAccessHelp.CreateAccessTab(Form1.InvoConfDbFullName, Form1.DbPsw, "gfxx", TmpColumn);
                //插入新数据
                AccessItem[] addedData = new AccessItem[5];
                for (j = 0; j < addedData.Length; j++)
                {
                    addedData[j] = new AccessItem();
                }
                addedData[0].name = "gfjp";
                addedData[0].val = "fy";
                addedData[1].name = "gfmc";
                addedData[1].val = "pelralio";
                addedData[2].name = "gfsh";
                addedData[2].val = "91000000000000000X";
                addedData[3].name = "gfyhzh";
                addedData[3].val = "示例银行**支行6200000000000000";
                addedData[4].name = "gfdzdh";
                addedData[4].val = "示例市示例区示例路010-00000000";
                myAccessHelp.InsertNewVals(Form1.InvoConfDbFullName, Form1.DbPsw, "gfxx", addedData);
                gfmc_home_cb.Items.Add(addedData[1].val);
                gfmc_home_cb.Refresh();


                //初始化习惯产品编码
                TmpColumn = new Column[3];
                for (j = 0; j < 3; j++)
                {
                    TmpColumn[j] = new Column();
                    TmpColumn[j].Type = DataTypeEnum.adLongVarWChar;
                    TmpColumn[j].DefinedSize = 255;
                    TmpColumn[j].Attributes = ColumnAttributesEnum.adColNullable;
                }
                TmpColumn[0].Name = "spmc";
                TmpColumn[1].Name = "ggxh";
                TmpColumn[2].Name = "ssbm";
                myAccessHelp.CreateAccessTab(Form1.InvoConfDbFullName, Form1.DbPsw, "UserProdNo", TmpColumn);
                //插入新数据
                addedData = new AccessItem[3];
                for (j = 0; j < 3; j++)
                {
                    addedData[j] = new AccessItem();
                }
                addedData[0].name = "spmc";
                addedData[0].val = "螺栓套";
                addedData[1].name = "ggxh";
                addedData[1].val = "Q235U型";
                addedData[2].name = "ssbm";
                addedData[2].val = "10903100299";
                myAccessHelp.InsertNewVals(Form1.InvoConfDbFullName, Form1.DbPsw, "UserProdNo", addedData);

                // The PcHwMsg table is created with three nullable text columns and no rows.
                Column[] addedPcHwMsg = new Column[3] { new Column(), new Column(), new Column() };
                addedPcHwMsg[0].Type = DataTypeEnum.adLongVarWChar;
                addedPcHwMsg[0].DefinedSize = 255;
                addedPcHwMsg[0].Name = "pcHwMsg";
                addedPcHwMsg[0].Attributes = ColumnAttributesEnum.adColNullable;
                addedPcHwMsg[1].Type = DataTypeEnum.adLongVarWChar;
                addedPcHwMsg[1].DefinedSize = 255;
                addedPcHwMsg[1].Name = "macAddr";
                addedPcHwMsg[1].Attributes = ColumnAttributesEnum.adColNullable;
                addedPcHwMsg[2].Type = DataTypeEnum.adLongVarWChar;
                addedPcHwMsg[2].DefinedSize = 255;
                addedPcHwMsg[2].Name = "diskId";
                addedPcHwMsg[2].Attributes = ColumnAttributesEnum.adColNullable;
                myAccessHelp.CreateAccessTab(InvoConfDbFullName, DbPsw, "PcHwMsg", addedPcHwMsg);


                //初始化创建时间
                Column addedDbFileMsg = new Column();
                addedDbFileMsg.Type = DataTypeEnum.adLongVarWChar;
                addedDbFileMsg.DefinedSize = 255;
                addedDbFileMsg.Name = "dbCreateDate";
                addedDbFileMsg.Attributes = ColumnAttributesEnum.adColNullable;
                myAccessHelp.CreateAccessTab(InvoConfDbFullName, DbPsw, "dbFileMsg", new Column[] { addedDbFileMsg });
                AccessItem[] addedCrtData = new AccessItem[] { new AccessItem() };
                addedCrtData[0].name = "dbCreateDate";
                addedCrtData[0].val = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                myAccessHelp.InsertNewVals(Form1.InvoConfDbFullName, Form1.DbPsw, "dbFileMsg", addedCrtData);

            }
            else
            {
                try
                {
                    gfmc_home_cb.Items.Clear();
                    // The empty first entry lets the user pick no buyer; buyer names follow in row
                    // order.
                    gfmc_home_cb.Items.Add("");
                    DataSet ds = new DataSet();
                    ds = myAccessHelp.GetTabAllRecord(Form1.InvoConfDbFullName, Form1.DbPsw, "gfxx");
                    if (ds != null)
                    {
                        if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                        {
                            int j = 0;
                            for (j = 0; j < ds.Tables[0].Rows.Count; j++)
                            {
                                // Column index 1 is gfmc in the schema the first-run branch
                                // creates.
                                gfmc_home_cb.Items.Add(ds.Tables[0].Rows[j][1].ToString());
                            }
                        }
                        ds.Dispose();
                    }
                }
                catch
                {
                    // Any exception while reading gfxx is reported as a database and software
                    // mismatch, and an application exit is requested.
                    MessageBox.Show("数据库与软件版本不兼容，请尝试将软件（.exe）复制到其他其他文件夹重新打开确认！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                }
                gfmc_home_cb.Refresh();
            }

            //判断是否存在配置文件，不存在则创建
            if (System.IO.File.Exists(SoftCfgXmlFullName))
            {
                // Each mapping is read from config/ExcelFormat and put into the combo box as text;
                // it is not checked against the box's items.
                ColNoCB_spmc.Text = GetXmlNodeVal(AppPath, SoftCfgXmlName, "config/ExcelFormat/", "spmcColNo");
                ColNoCB_ggxh.Text = GetXmlNodeVal(AppPath, SoftCfgXmlName, "config/ExcelFormat/", "spggxhColNo");
                ColNoCB_dw.Text = GetXmlNodeVal(AppPath, SoftCfgXmlName, "config/ExcelFormat/", "jldwColNo");
                ColNoCB_sl.Text = GetXmlNodeVal(AppPath, SoftCfgXmlName, "config/ExcelFormat/", "slColNo");
                ColNoCB_dj.Text = GetXmlNodeVal(AppPath, SoftCfgXmlName, "config/ExcelFormat/", "djColNo");
                ColNoCB_je.Text = GetXmlNodeVal(AppPath, SoftCfgXmlName, "config/ExcelFormat/", "jeColNo");
                ColNoCB_slv.Text = GetXmlNodeVal(AppPath, SoftCfgXmlName, "config/ExcelFormat/", "slvColNo");
                ColNoCB_ssflbm.Text = GetXmlNodeVal(AppPath, SoftCfgXmlName, "config/ExcelFormat/", "slbmColNo");
                string tmpval = GetXmlNodeVal(AppPath, SoftCfgXmlName, "config/", "SelExcelType");
                // "dafault" must match the literal written when the config is created; an empty
                // value also selects the default layout, which disables the mapping group.
                if (tmpval.Trim().Equals("dafault") || (tmpval.Trim().Equals(string.Empty)))
                {
                    SelDefaultExcelType.Checked = true;
                    groupBox3.Enabled = false;
                }
                else
                {
                    SelUserExcelType.Checked = true;
                    groupBox3.Enabled = true;
                }
                tmpval = GetXmlNodeVal(AppPath, SoftCfgXmlName, "config/", "IsHsjImport");
                // Only an exact "Y" ticks the box; any other value leaves it as designed.
                if (tmpval.Trim().Equals("Y"))
                {
                    bhsExcelChkBox.Checked = true;
                }
                tmpval = GetXmlNodeVal(AppPath, SoftCfgXmlName, "config/", "AppendList");
                // Only "N" selects the no-list option; the empty value written at creation selects
                // the list option.
                if (tmpval.Trim().Equals("N"))
                {
                    SelNoList_RB.Checked = true;
                }
                else
                {
                    SelList_RB.Checked = true;
                }
                ColNoCB_fpxeHs.Text = GetXmlNodeVal(AppPath, SoftCfgXmlName, "config/", "fpxe");
                textBox53.Text = GetXmlNodeVal(AppPath, SoftCfgXmlName, "config/", "ssbmbbh");
                SoftSelSlv_cb.Text = GetXmlNodeVal(AppPath, SoftCfgXmlName, "config/", "SoftSelSlvVal");
                tmpval = GetXmlNodeVal(AppPath, SoftCfgXmlName, "config/", "SelSingleSlv");
                // Any value other than "Y", including empty, unticks the single-rate box.
                if (tmpval.Trim().Equals("Y"))
                {
                    SelSingleSlv_cb.Checked = true;
                }
                else
                {
                    SelSingleSlv_cb.Checked = false;
                }
                skr_home_tb.Text = GetXmlNodeVal(AppPath, SoftCfgXmlName, "config/", "skr");
                fhr_home_tb.Text = GetXmlNodeVal(AppPath, SoftCfgXmlName, "config/", "fhr");
            }
            else
            {
                //创建一个文档对象    
                XmlDocument xmlDoc = new XmlDocument();
                //创建xmldeclaration，使用GBK支持excel导入中文内容
                XmlNode xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "GBK", "");
                xmlDoc.AppendChild(xmldecl);
                //创建根节点
                XmlNode root = xmlDoc.CreateElement("config");
                xmlDoc.AppendChild(root);

                // These node names are the ones the reading branch above queries, so renaming one
                // means renaming it in both places.
                XmlNode tmpnode = CreateNode(xmlDoc, root, "ExcelFormat", "");
                CreateNode(xmlDoc, tmpnode, "spmcColNo", "");
                CreateNode(xmlDoc, tmpnode, "spggxhColNo", "");
                CreateNode(xmlDoc, tmpnode, "jldwColNo", "");
                CreateNode(xmlDoc, tmpnode, "slColNo", "");
                CreateNode(xmlDoc, tmpnode, "djColNo", "");
                CreateNode(xmlDoc, tmpnode, "jeColNo", "");
                CreateNode(xmlDoc, tmpnode, "slvColNo", "");
                CreateNode(xmlDoc, tmpnode, "seColNo", "");
                CreateNode(xmlDoc, tmpnode, "slbmColNo", "");
                CreateNode(xmlDoc, root, "SelExcelType", "dafault");
                CreateNode(xmlDoc, root, "IsHsjImport", "N");
                CreateNode(xmlDoc, root, "fpxe", "");
                CreateNode(xmlDoc, root, "ssbmbbh", "33.0");
                CreateNode(xmlDoc, root, "AppendList", "");
                CreateNode(xmlDoc, root, "SelSingleSlv", "");
                CreateNode(xmlDoc, root, "SoftSelSlvVal", "");
                CreateNode(xmlDoc, root, "skr", "");
                CreateNode(xmlDoc, root, "fhr", "");
                //保存创建好的xml文档
                xmlDoc.Save(SoftCfgXmlFullName);
                // A fresh config means the default Excel layout, so the form state matches the
                // "dafault" value just written.
                SelDefaultExcelType.Checked = true;
                groupBox3.Enabled = false;
            }
            // The status label is cleared after startup.
            toolStripStatusLabel5.Text = string.Empty;
            if (fKeyValid)
            {
                Form1.KeyType = KEY_TYPE.PC_HW;
                //改为CPUID激活
                if (Form1.KeyType == KEY_TYPE.USB_KEY)
                {
                    groupBox9.Enabled = false;
                }
            }
        }
    }
}
