/*
 * Converts the rows loaded into fpqd_PreviewDGV into invoice import XML files, and manages the
 * buyer records in the gfxx table of the Access database. The conversion handler checks the
 * settings and the flags fNeedCheckAgin, fListExsitErr and fSingleRowOverInvoLimt, which are set
 * elsewhere. It then reads the grid cells together with the per-row arrays DecBhsJeTab, DecHsJeTab
 * and DecSeTab, and writes GBK-declared documents, starting a new file whenever the invoice limit
 * or the eight-row cap would be passed. Settings controls save their values through
 * UpdateXmlNodeVal, several after a short timer delay, and set fNeedCheckAgin so that a loaded
 * list is checked again before conversion. The buyer handlers query, add, update and delete gfxx
 * rows through AccessHelp, mostly keyed on the tax number, and fill the buyer fields that the
 * conversion writes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ExcelHelper;
using System.Management;
using AccessHelper;
using System.Xml;

namespace EleInvoicePrint
{
    public partial class Form1 : Form
    {
        void button14_Click(object sender, EventArgs e)
        {
            // The guards run in order and any of them can end the click. The first four refuse
            // outright, and the later ones ask the user first.
            if (ColNoCB_fpxeHs.Text.Trim().Equals(string.Empty))
            {
                MessageBox.Show("请选择发票限额（单张发票开具的最大金额，含税）！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ColNoCB_fpxeHs.Focus();
                return;
            }

            if (textBox53.Text.Trim().Equals(string.Empty))
            {
                MessageBox.Show("请填写税收编码版本号！\r\n税收分类编码版本号需要从开票软件中查询，填写错误会导入失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBox53.Focus();
                return;
            }
            // A grid with no rows means no Excel list has been imported yet, so there is nothing
            // to convert.
            if (fpqd_PreviewDGV.RowCount < 1)
            {
                MessageBox.Show("请先将Excel清单导入本软件后再进行此操作！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (fSingleRowOverInvoLimt)
            {
                MessageBox.Show("清单中标黄单元格的金额超过发票限额，请检查！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult userChoose;
            if (fListExsitErr)
            {
                userChoose = MessageBox.Show("清单中存在错误内容或格式，是否继续转换？\r\n如果清单内容已更正，建议点击“检查清单内容”按钮进行确认！", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (userChoose == DialogResult.Cancel)
                {
                    return;
                }
            }
            // The flag is cleared and the check runs in place of the conversion. The method then
            // returns, so the user has to click again to convert.
            if (fNeedCheckAgin)
            {
                userChoose = MessageBox.Show("软件检测到发票清单内容已被更改或软件设定已变更，需要重新检查清单内容!\r\n是否立即执行检查？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (userChoose == DialogResult.Cancel)
                {
                    return;
                }
                else
                {
                    fNeedCheckAgin = false;
                    ExeCheckListOp();       //立即执行检查，检查后请再次转换
                    return;
                }
            }
            if (gfmc_home_cb.Text.Trim().Equals(string.Empty))
            {
                // The custom box puts the three labels on Yes, No and Cancel. Yes sends focus to
                // the shortcut box and No opens the buyer tab. Cancel ("no buyer") falls through
                // and converts with empty buyer fields.
                userChoose = MessageBoxExHelper.MessageBoxEx.Show("未选择购方信息，是否要填写？\r\n新建购方信息请到“购方信息管理”界面进行手工添加或批量导入！", "提示", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1,new string[]{ "选择购方信息", "新添购方信息", "不填购方信息" });
                if (userChoose == DialogResult.Yes)
                {
                    gfjp_home_tb.Focus();
                    return;
                }
                if (userChoose == DialogResult.No)
                {
                    tabControl1.SelectedTab = buyerMgmtPage;
                    return;
                }
            }
            if (SelNoList_RB.Checked)
            {
                userChoose = MessageBox.Show("当前的清单选项设定为：不附带销货清单，若清单超多8行，软件将成多张发票！", "提示",MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (userChoose == DialogResult.Cancel)
                {
                    return;
                }
            }
            // excelTransType only feeds the confirmation text. The amount math below tests
            // bhsExcelChkBox.Checked directly.
            string excelTransType = String.Empty;
            if (bhsExcelChkBox.Checked)
            {
                excelTransType = "不含税";
            }
            else
            {
                excelTransType = "含税";
            }

            string str4MsgBox;
            string gfsh, gfyhzh, gfdhdz,fhr,skr;
                gfsh = gfsh_home_tb.Text;
                gfyhzh = gfyhzh_home_tb.Text;
                gfdhdz = gfdhdz_home_tb.Text;
                fhr = fhr_home_tb.Text;
                skr = skr_home_tb.Text;

            
            // Buyer details appear in the confirmation only when a buyer name is set.
            if (!gfmc_home_cb.Text.Trim().Equals(string.Empty))
            {
                str4MsgBox = "请确认以下信息：\r\nExcel表中金额为：" + excelTransType +
                    "\r\n购方名称位为：" + gfmc_home_cb.Text.Trim()+"\r\n购方税号为：" + gfsh + "\r\n购方银行账号为：" + gfyhzh +
                     "\r\n购方地址电话为：" + gfdhdz+ "\r\n发票复核人为：" + fhr + "\r\n发票收款人为：" + skr + 
                    "\r\n发票限额为：" + ColNoCB_fpxeHs.Text + "元(不含税)\r\n当前开票软件中的税收编码版本号为：" + textBox53.Text + "\r\n确认无误请继续，否则请更改软件中的设定！";
            }
            else
            {
                str4MsgBox = "请确认以下信息：\r\nExcel表中金额为：" + excelTransType +
                    "\r\n发票限额为：" + ColNoCB_fpxeHs.Text + "元(不含税)\r\n当前开票软件中的税收编码版本号为：" + textBox53.Text + "\r\n确认无误请继续，否则请更改软件中的设定！"; 
            }
            userChoose = MessageBox.Show(str4MsgBox, "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            if (userChoose == DialogResult.Cancel)
            {
                return;
            }

            string newFileName = String.Empty;

            // IdRowCnt is the grid index where the current file starts, and RowCnt counts the rows
            // written to that file. SamePageCnt counts saved files. progressCnt counts rows
            // written across all files, and it ends the outer loop.
            int i, IdRowCnt=0, RowCnt=0, SamePageCnt = 0, progressCnt = 0;
            decimal dPrice, dPriceWithSlv,sumHsAmount=0.0M,sumBhsAmount=0.0M,dXeLimit,dSlv=0.00M,fpxeBhs;
            string slvStr, slvNumStr = "";

            // 设置发票最大限额
            dXeLimit=0.0M;
            // If the limit text fails to parse, dXeLimit stays 0. Then every row after the first
            // in a file splits whenever its amount is positive, giving one row per file.
            decimal.TryParse(ColNoCB_fpxeHs.Text.Trim(), out dXeLimit);
            //将该税率标准化为小数
            
                slvStr = SoftSelSlv_cb.Text.Trim();
                // A single rate chosen in the settings replaces the per-row rates. When the text
                // holds "%", its last character is dropped, so "13%" becomes "13" and then 0.13.
                // Text that fails to parse leaves the rate at 0.
                if (SelSingleSlv_cb.Checked && slvStr.Length > 0)
                {
                    if (slvStr.Contains("%"))
                    {
                        slvNumStr = slvStr.Substring(0, slvStr.Length - 1);
                    }
                    else
                    {
                        slvNumStr = slvStr;
                    }
                    decimal.TryParse(slvNumStr, out dSlv);
                    dSlv /= 100;
                }
                else
                {
                    dSlv = 0.00M;
                }
            
            
            // 获取发票路径
            string xmlSavePath = SelectPath("选择文件保存路径");
            // An empty path from SelectPath ends the click before any file is written.
            if (xmlSavePath.Equals(string.Empty))
            {
                return;
            }

            // 设置状态栏进度条显示数据最大值及其他参数
            toolStripProgressBar1.Maximum = fpqd_PreviewDGV.RowCount;
            toolStripProgressBar1.Minimum = 0;
            toolStripProgressBar1.Visible = true;

            XmlDocument xmlDoc;
            // Each pass builds one document. A pass ends either by saving at a split and breaking,
            // or by running past the last row. In that second case progressCnt equals RowCount and
            // the final document is saved after the loop.
            do
            {
                //生成XML格式开票信息代码
                xmlDoc = new XmlDocument();
                XmlNode decNode = xmlDoc.CreateXmlDeclaration("1.0", "GBK", "");
                xmlDoc.AppendChild(decNode);

                // 根元素
                XmlNode kpNode = xmlDoc.CreateElement("Kp");
                xmlDoc.AppendChild(kpNode);

                CreateNode(xmlDoc, kpNode, "Version", "2.0");

                // 发票总信息
                XmlNode fpxxNode = CreateNode(xmlDoc, kpNode, "Fpxx", "");
                // Zsl is fixed at 1 because each file holds exactly one Fp element.
                CreateNode(xmlDoc, fpxxNode, "Zsl", "1");

                XmlNode fpsjNode = CreateNode(xmlDoc, fpxxNode, "Fpsj", "");

                // 一张发票信息
                XmlNode fpNode = CreateNode(xmlDoc, fpsjNode, "Fp", "");
                // Djh comes from the clock, to the second, at the moment this document is created.
                string djhStr = System.DateTime.Now.ToString("yyMMddHHmmss");
                CreateNode(xmlDoc, fpNode, "Djh", djhStr);
            
                CreateNode(xmlDoc, fpNode, "Gfmc", gfmc_home_cb.Text.Trim());
                CreateNode(xmlDoc, fpNode, "Gfsh", gfsh);
                CreateNode(xmlDoc, fpNode, "Gfyhzh", gfyhzh);
                CreateNode(xmlDoc, fpNode, "Gfdzdh", gfdhdz);
                CreateNode(xmlDoc, fpNode, "Bz", textBox50.Text.Trim());
                CreateNode(xmlDoc, fpNode, "Fhr", fhr);
                CreateNode(xmlDoc, fpNode, "Skr", skr);
                CreateNode(xmlDoc, fpNode, "Spbmbbh", textBox53.Text.Trim());
                CreateNode(xmlDoc, fpNode, "Hsbz", "0");
                CreateNode(xmlDoc, fpNode, "Sgbz", "0");

                XmlNode spxxNode=CreateNode(xmlDoc, fpNode, "Spxx","");
                fpxeBhs=new decimal(0.0);
                // After a split, IdRowCnt points at the row that did not fit, so that row opens
                // the next file.
                for (i = IdRowCnt; i < fpqd_PreviewDGV.RowCount; i++)
                {
                    //计算当前明细若并入当前发票则会超过最大限额，则结束本次循环，重新生成发票数据 
                    if (!SelSingleSlv_cb.Checked||slvStr.Length==0)
                    {
                        // Without a single rate, the rate comes from column 6 and is used unscaled
                        // in 1 + dSlv: a cell of 0.13 divides by 1.13. A cell that fails to parse
                        // gives rate 0.
                        decimal.TryParse(fpqd_PreviewDGV.Rows[i].Cells[6].Value.ToString(), out dSlv);
                    }

                    // fpxeBhs is the tax-exclusive total of the current file, this row included.
                    // For tax-exclusive input, column 5 is added as is. Otherwise column 5 is
                    // divided by 1 + rate, so 1130 at 0.13 adds 1000.
                    if (bhsExcelChkBox.Checked)
                    {
                        decimal.TryParse(fpqd_PreviewDGV.Rows[i].Cells[5].Value.ToString(), out dPriceWithSlv);
                        fpxeBhs += dPriceWithSlv;
                    }
                    else
                    {
                        decimal.TryParse(fpqd_PreviewDGV.Rows[i].Cells[5].Value.ToString(), out dPrice);
                        fpxeBhs += dPrice / (1 + dSlv);
                    }

                    //当选择了，不附加销货清单时，达到八行就需要重新生成清单
                    if (RowCnt > 0 && (fpxeBhs > dXeLimit || (SelNoList_RB.Checked && RowCnt == 8)))
                    {
                        // Row i is not written here. IdRowCnt = i makes the next pass restart from
                        // it, and the totals are reset only after the save, so the file name shows
                        // the totals of the file just saved.
                        RowCnt = 0; IdRowCnt = i; ++SamePageCnt;

                        try
                        {
                            // The name joins the buyer name, a minute timestamp, the page number
                            // and both totals to two decimals. The page number keeps names apart
                            // within the same minute.
                            newFileName = gfmc_home_cb.Text.Trim() + DateTime.Now.ToString("yyMMddHHmm") + "第" + SamePageCnt.ToString() + "页(未税总额" + sumBhsAmount.ToString("0.00") + "元&含税总额" + sumHsAmount.ToString("0.00") + "元).xml";
                            xmlDoc.Save(System.IO.Path.Combine(xmlSavePath, newFileName));
                        }
                        catch (Exception ep)
                        {
                            // Files saved at earlier splits stay on disk when a later save fails.
                            MessageBox.Show("发票文件保存失败！\r\n" + ep.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            toolStripProgressBar1.Visible = false;
                            return;
                        }

                        sumHsAmount = 0.0M; sumBhsAmount = 0.0M; fpxeBhs = 0.0M;
                        break;
                    }
                    //生成一行
                    RowCnt++;
                    progressCnt++;
                    toolStripProgressBar1.Value = progressCnt;
                    XmlNode spNode = CreateNode(xmlDoc, spxxNode, "Sph", "");
                    // Xh restarts at 1 in each file because it counts from IdRowCnt.
                    CreateNode(xmlDoc, spNode, "Xh", (i - IdRowCnt + 1).ToString());
                    CreateNode(xmlDoc, spNode, "Spmc", fpqd_PreviewDGV.Rows[i].Cells[0].Value.ToString());
                    CreateNode(xmlDoc, spNode, "Ggxh", fpqd_PreviewDGV.Rows[i].Cells[1].Value.ToString());
                    CreateNode(xmlDoc, spNode, "Jldw", fpqd_PreviewDGV.Rows[i].Cells[2].Value.ToString());

                    string shuiNo = fpqd_PreviewDGV.Rows[i].Cells[7].Value.ToString();
                    // PadRight only lengthens, so a code of 19 or more characters is written
                    // unchanged. "1010101" becomes "1010101000000000000".
                    shuiNo = shuiNo.PadRight(19, '0');       //税收编码不足十九位，补全为十九位

                    CreateNode(xmlDoc, spNode, "Spbm", shuiNo);

                    // Columns 8 to 12 are read only in the default Excel layout. Otherwise these
                    // elements are written empty, or "0" for Syyhzcbz.
                    if (SelDefaultExcelType.Checked)
                    {
                        CreateNode(xmlDoc, spNode, "Qyspbm", fpqd_PreviewDGV.Rows[i].Cells[8].Value.ToString());
                    }
                    else
                    {
                        CreateNode(xmlDoc, spNode, "Qyspbm", "");
                    }
                    if (SelDefaultExcelType.Checked)
                    {
                        CreateNode(xmlDoc, spNode, "Syyhzcbz", fpqd_PreviewDGV.Rows[i].Cells[9].Value.ToString().Trim());
                    }
                    else
                    {
                        CreateNode(xmlDoc, spNode, "Syyhzcbz", "0");
                    }
                    if (SelDefaultExcelType.Checked)
                    {
                        CreateNode(xmlDoc, spNode, "Lslbz", fpqd_PreviewDGV.Rows[i].Cells[10].Value.ToString());
                    }
                    else
                    {
                        CreateNode(xmlDoc, spNode, "Lslbz", "");
                    }
                    if (SelDefaultExcelType.Checked)
                    {
                        CreateNode(xmlDoc, spNode, "Yhzcsm", fpqd_PreviewDGV.Rows[i].Cells[11].Value.ToString());
                    }
                    else
                    {
                        CreateNode(xmlDoc, spNode, "Yhzcsm", "");
                        
                    }
                    // For tax-exclusive input the unit price is column 4 as is. Otherwise it is
                    // divided by 1 + rate and written with 18 decimals, so 113 at 0.13 gives
                    // 100.000000000000000000.
                    if (bhsExcelChkBox.Checked)
                    {
                        CreateNode(xmlDoc, spNode, "Dj", fpqd_PreviewDGV.Rows[i].Cells[4].Value.ToString());
                    }
                    else
                    {
                        decimal.TryParse(fpqd_PreviewDGV.Rows[i].Cells[4].Value.ToString(), out dPriceWithSlv);
                        dPrice = dPriceWithSlv / (1 + dSlv);
                        CreateNode(xmlDoc, spNode, "Dj", dPrice.ToString("f18"));
                    }
                    CreateNode(xmlDoc, spNode, "Sl", fpqd_PreviewDGV.Rows[i].Cells[3].Value.ToString());

                    // Je and Se come from the arrays indexed by grid row, not from the cells. The
                    // running sums are used only in the file names.
                    sumHsAmount += DecHsJeTab[i];
                    sumBhsAmount += DecBhsJeTab[i];

                    CreateNode(xmlDoc, spNode, "Je", DecBhsJeTab[i].ToString());
                    // Slv is copied from column 6 even when a single rate from the settings drove
                    // the price and limit math.
                    CreateNode(xmlDoc, spNode, "Slv", fpqd_PreviewDGV.Rows[i].Cells[6].Value.ToString());
                    CreateNode(xmlDoc, spNode, "Se", DecSeTab[i].ToString());
                    if (SelDefaultExcelType.Checked)
                    {
                        CreateNode(xmlDoc, spNode, "Kce", fpqd_PreviewDGV.Rows[i].Cells[12].Value.ToString());
                    }
                    else
                    {
                        CreateNode(xmlDoc, spNode, "Kce", "");
                        
                    }
                }
            } while (progressCnt != fpqd_PreviewDGV.RowCount);     //循环生成多行Excel清单
            try
            {
                // The last document, or the only one, is counted and saved here with the totals
                // left from its rows.
                SamePageCnt++;
                newFileName = gfmc_home_cb.Text.Trim() + DateTime.Now.ToString("yyMMddHHmm") + "第" + SamePageCnt.ToString() + "页(未税总额" + sumBhsAmount.ToString("0.00") + "元&含税总额" + sumHsAmount.ToString("0.00") + "元).xml";
                xmlDoc.Save(System.IO.Path.Combine(xmlSavePath, newFileName));
            }
            catch (Exception ep)
            {
                MessageBox.Show("发票文件保存失败！\r\n" + ep.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                toolStripProgressBar1.Visible = false;
                return;
            }
            MessageBox.Show("发票清单转换成功！" + "\r\n共" + SamePageCnt.ToString() + "份文件\r\n本软件仅提供数据格式转换功能，导入开票软件后请注意核对发票所有内容！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            toolStripStatusLabel5.Text = "清单转换成功，共" + SamePageCnt.ToString() + "份文件";
            toolStripProgressBar1.Visible = false;

        }

        #region 计时器
        private void timer4_Tick(object sender, EventArgs e)
        {
            // timer4 is stopped first, so each activation runs a single lookup.
            timer4.Stop();
            timer4.Enabled = false;

            AccessHelp myAccess = new AccessHelp();
            DataSet dsInfo = new DataSet();
            AccessMultItems item = new AccessMultItems();
            item.name = "gfjp";
            item.val = gfjp_home_tb.Text.Trim();
            item.fFuzzyQuery = true;          //模糊查询
            // A fuzzy search on gfjp with the shortcut text. The fields are filled by position
            // from the first match: column 1 name, 2 tax number, 3 bank account, 4 address and
            // phone.
            dsInfo = myAccess.MultCondGetTabRecord(InvoConfDbFullName, DbPsw, "gfxx", new AccessMultItems[] { item });
            if (dsInfo != null)
            {
                if (dsInfo.Tables.Count > 0 && dsInfo.Tables[0].Rows != null && dsInfo.Tables[0].Rows.Count > 0)               //防止查询结果为空
                {
                        gfmc_home_cb.Text = dsInfo.Tables[0].Rows[0][1].ToString();
                        gfsh_home_tb.Text = dsInfo.Tables[0].Rows[0][2].ToString();
                        gfyhzh_home_tb.Text = dsInfo.Tables[0].Rows[0][3].ToString();
                        gfdhdz_home_tb.Text = dsInfo.Tables[0].Rows[0][4].ToString();
                    
                }
                else
                {
                    // With no match or a null result, the combo is deselected and the details are
                    // cleared, so no stale buyer stays on screen.
                    gfmc_home_cb.SelectedIndex = -1;
                    gfsh_home_tb.Text = "";
                    gfyhzh_home_tb.Text = "";
                    gfdhdz_home_tb.Text = "";
                }
                dsInfo.Dispose();
            }
            else
            {
                gfmc_home_cb.SelectedIndex = -1;
                gfsh_home_tb.Text = "";
                gfyhzh_home_tb.Text = "";
                gfdhdz_home_tb.Text = "";
            }
        }


        #endregion

        private void textBox46_KeyUp(object sender, KeyEventArgs e)
        {
            // Each key release enables timer4 and leaves the lookup to its Tick. The interval is
            // not set here.
            timer4.Enabled = true;
            timer4.Start();
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An exact search on the selected buyer name. It fills the shortcut from column 0 and
            // the details from columns 2 to 4. With no match it clears those fields but keeps the
            // name.
            AccessHelp myAccess = new AccessHelp();
            DataSet dsInfo = new DataSet();
            AccessMultItems item = new AccessMultItems();
            item.name = "gfmc";
            item.val = gfmc_home_cb.Text.Trim();
            item.fFuzzyQuery = false;          //精确查询
            dsInfo = myAccess.MultCondGetTabRecord(InvoConfDbFullName, DbPsw, "gfxx", new AccessMultItems[] { item });
            if (dsInfo != null)
            {
                if (dsInfo.Tables.Count > 0 && dsInfo.Tables[0].Rows != null && dsInfo.Tables[0].Rows.Count > 0)               //防止查询结果为空
                {
                    gfjp_home_tb.Text = dsInfo.Tables[0].Rows[0][0].ToString();
                    gfsh_home_tb.Text = dsInfo.Tables[0].Rows[0][2].ToString();
                    gfyhzh_home_tb.Text = dsInfo.Tables[0].Rows[0][3].ToString();
                    gfdhdz_home_tb.Text = dsInfo.Tables[0].Rows[0][4].ToString();
                }
                else
                {
                    gfjp_home_tb.Text = "";
                    gfsh_home_tb.Text = "";
                    gfyhzh_home_tb.Text = "";
                    gfdhdz_home_tb.Text = "";
                }
                dsInfo.Dispose();
            }
            else
            {
                gfjp_home_tb.Text = "";
                gfsh_home_tb.Text = "";
                gfyhzh_home_tb.Text = "";
                gfdhdz_home_tb.Text = "";
            }
        }

        private void bhsExcelChkBox_MouseClick(object sender, MouseEventArgs e)
        {
            // Saves IsHsjImport as "Y" when the box is checked, "N" otherwise. Conversion itself
            // reads the checkbox, not the config.
            if (bhsExcelChkBox.Checked)
            {
                UpdateXmlNodeVal(AppPath, SoftCfgXmlName, "config/", "IsHsjImport", "Y");
            }
            else
            {
                UpdateXmlNodeVal(AppPath, SoftCfgXmlName, "config/", "IsHsjImport", "N");
            }
            // Only a grid with more than one row marks the list for rechecking.
            if (fpqd_PreviewDGV.RowCount > 1)            //已经加载清单
            {
                fNeedCheckAgin = true;
            }
        }

        private void SelDefaultExcelType_MouseClick(object sender, MouseEventArgs e)
        {
            // The default layout enables button10 and disables groupBox3. It also decides whether
            // conversion reads columns 8 to 12.
            if (SelDefaultExcelType.Checked)
            {
                button10.Enabled = true;
                groupBox3.Enabled = false;
                UpdateXmlNodeVal(AppPath, SoftCfgXmlName, "config/", "SelExcelType", "dafault");  
            }
        }

        private void SelUserExcelType_MouseClick(object sender, MouseEventArgs e)
        {
            // The user layout reverses the control states of the default handler and saves
            // "userType".
            if (SelUserExcelType.Checked)
            {
                button10.Enabled = false;
                groupBox3.Enabled = true;
                UpdateXmlNodeVal(AppPath, SoftCfgXmlName, "config/", "SelExcelType", "userType");
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The limit text is read at tick time, so the saved value includes every key typed
            // before the delay ran out.
            timer1.Stop();
            timer1.Enabled = false;
            UpdateXmlNodeVal(AppPath, SoftCfgXmlName, "config/", "fpxe", ColNoCB_fpxeHs.Text.Trim());
            if (fpqd_PreviewDGV.RowCount > 1)            //已经加载清单
            {
                fNeedCheckAgin = true;
            }
        }

        private void ColNoCB_fpxeHs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!ColNoCB_fpxeHs.Text.Trim().Equals(string.Empty))
            {
                // A 500 ms delay puts off the save. Empty text starts no timer, so an empty limit
                // is not written.
                timer1.Interval = 500;
                timer1.Enabled = true;
                timer1.Start();
            }
        }

        private void ColNoCB_fpxeHs_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyDown fires before the key's character is applied, so this check sees the previous
            // text. The value saved later in timer1_Tick includes the key.
            if (!ColNoCB_fpxeHs.Text.Trim().Equals(string.Empty))
            {
                timer1.Interval = 500;
                timer1.Enabled = true;
                timer1.Start();
            }
        }

        private void textBox53_KeyPress(object sender, KeyPressEventArgs e)
        {

            // 根据Ascii进行输入合法性判断
            if (e.KeyChar >= 48 && e.KeyChar <= 57 || e.KeyChar == 8 || e.KeyChar == 46)
            {
                // 小数点（.）处理规则：
                //（1）已存在小数点，则不接受小数点的输入；
                //（2）不存在小数点，当小数点作为第一个字符输入时，不接受输入；
                //（3）若不存在小数点，当小数点不是第一个字符输入时，可直接输入。
                if (e.KeyChar == '.')
                {
                    // A '.' is refused in an empty box. It is also refused when the current text
                    // parses as a float but the text plus '.' does not, which blocks a second
                    // point: "1.2" parses, "1.2." does not. Parsing follows the current culture.
                    if (textBox53.Text.Length <= 0)
                        e.Handled = true;
                    else
                    {
                        float f, f2;
                        bool b = false;
                        b = float.TryParse(textBox53.Text, out f2);
                        if (!float.TryParse(textBox53.Text + e.KeyChar.ToString(), out f))
                        {
                            if (b == true)
                            {
                                e.Handled = true;
                            }
                            else
                            {
                                e.Handled = false;
                            }
                        }
                    }
                }
            }
            else
            {
                e.Handled = true;
            }
            // KeyPress also runs before the character is applied, so typing into an empty box does
            // not schedule a save for that key. Refused keys still start the timer.
            if (!textBox53.Text.Trim().Equals(string.Empty))
            {
                timer2.Interval = 500;
                timer2.Enabled = true;
                timer2.Start();
            }
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
            timer2.Stop();
            timer2.Enabled = false;
            // Saves the version number after the 500 ms delay, using the text as it is at tick
            // time.
            UpdateXmlNodeVal(AppPath, SoftCfgXmlName, "config/", "ssbmbbh", textBox53.Text.Trim());
        }
        // 查询
        private void button55_Click(object sender, EventArgs e)
        {
            AccessHelp myAccess = new AccessHelp();
            DataSet dsInfo = new DataSet();

            // 查询条件为空
            if (textBox66.Text.Trim().Equals(string.Empty) && textBox65.Text.Trim().Equals(string.Empty)
                && textBox63.Text.Trim().Equals(string.Empty) && textBox61.Text.Trim().Equals(string.Empty) && textBox60.Text.Trim().Equals(string.Empty))
            {
                // With all five search boxes empty, the whole gfxx table is loaded.
                dsInfo = myAccess.GetTabAllRecord(InvoConfDbFullName, DbPsw, "gfxx");  
            }
            else
            {
                // Otherwise the search is an exact match on shortcut, name and tax number. The
                // bank and address boxes count only in the empty test above.
                AccessMultItems[] items = new AccessMultItems[3];
                for (int i = 0; i < 3; i++)
                {
                    items[i] = new AccessMultItems();
                }
                items[0].name = "gfjp";
                items[0].val = textBox66.Text.Trim();
                items[0].fFuzzyQuery = false;           //使用精确查询
                items[1].name = "gfmc";
                items[1].val = textBox65.Text.Trim();
                items[1].fFuzzyQuery = false;           //使用精确查询
                items[2].name = "gfsh";
                items[2].val = textBox63.Text.Trim();
                items[2].fFuzzyQuery = false;           //使用精确查询
                dsInfo = myAccess.MultCondGetTabRecord(InvoConfDbFullName, DbPsw, "gfxx", items);
            }

            if (dsInfo != null)
            {
                // Only a non-empty result replaces the grid source and renames the headers.
                // Otherwise the grid keeps its earlier content and no message is shown.
                if (dsInfo.Tables.Count > 0 && dsInfo.Tables[0].Rows != null && dsInfo.Tables[0].Rows.Count > 0)               //防止查询结果为空
                {
                    dataGridView4.DataSource = dsInfo.Tables[0].DefaultView;
                    dataGridView4.Columns["gfjp"].HeaderText = "购方简拼";
                    dataGridView4.Columns["gfmc"].HeaderText = "购方名称";
                    dataGridView4.Columns["gfsh"].HeaderText = "购方税号";
                    dataGridView4.Columns["gfyhzh"].HeaderText = "购方银行账号";
                    dataGridView4.Columns["gfdzdh"].HeaderText = "购方地址电话";
                    MessageBox.Show("查询到" + dsInfo.Tables[0].Rows.Count.ToString() + "条数据！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                dsInfo.Dispose();
            }
        }
        // 添加
        private void button54_Click(object sender, EventArgs e)
        {
            // Only the tax number is required. Name and shortcut may be left empty after the user
            // confirms.
            if (textBox63.Text.Trim().Equals(string.Empty))
            {
                MessageBox.Show("购方税号不能为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBox63.Focus();
                return;
            }
            if (textBox65.Text.Trim().Equals(string.Empty))
            {
                if (MessageBox.Show("购方名称是否为空？\r\n添加购方简拼方便快捷查询！", "提示",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                {
                    textBox65.Focus();
                    return;
                }
            }
            if (textBox66.Text.Trim().Equals(string.Empty))
            {
                if (MessageBox.Show("购方简拼是否为空？\r\n添加购方简拼方便快捷查询！", "提示",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                {
                    textBox66.Focus();
                    return;
                }
            }
            AccessHelp myAccess = new AccessHelp();
            // Duplicate checks run on the tax number always, on the shortcut only when one is
            // given, and on the name even when it is empty.
            if (myAccess.MatchItemValue(InvoConfDbFullName, DbPsw, "gfxx", "gfsh", textBox63.Text.Trim()))
            {
                MessageBox.Show("购方税号已存在！\r\n请确认！", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBox63.Focus();
                return;
            }
            if (!textBox66.Text.Trim().Equals(string.Empty))
            {
                if(myAccess.MatchItemValue(InvoConfDbFullName, DbPsw, "gfxx","gfjp",  textBox66.Text.Trim()))
                {
                    MessageBox.Show("购方简拼已存在！\r\n请确认！", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBox66.Focus();
                    return;
                }
            }
            if (myAccess.MatchItemValue(InvoConfDbFullName, DbPsw, "gfxx", "gfmc", textBox65.Text.Trim()))
            {
                MessageBox.Show("购方名称已存在！\r\n请确认！", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBox65.Focus();
                return;
            }
            AccessItem[] item = new AccessItem[5];
            for (int i = 0; i < item.Length; i++)
            {
                item[i] = new AccessItem();
            }
            item[0].name = "gfjp";
            item[0].val = textBox66.Text.Trim();
            item[1].name = "gfmc";
            item[1].val = textBox65.Text.Trim();
            item[2].name = "gfsh";
            item[2].val = textBox63.Text.Trim();
            item[3].name = "gfyhzh";
            item[3].val = textBox61.Text.Trim();
            item[4].name = "gfdzdh";
            item[4].val = textBox60.Text.Trim();
            // After a successful insert, the name is added to the home combo so it can be chosen
            // without reloading. A failed insert shows no message here.
            if (myAccess.InsertNewVals(InvoConfDbFullName, DbPsw, "gfxx", item))
            {
                gfmc_home_cb.Items.Add(textBox65.Text.Trim());
                gfmc_home_cb.Refresh();
               MessageBox.Show("添加成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }
        // 修改
        private void button2_Click(object sender, EventArgs e)
        {
            AccessHelp myAccess = new AccessHelp();
            // Edit needs shortcut, name and tax number.
            if (textBox66.Text.Trim().Equals(string.Empty))
            {
                MessageBox.Show("购方简拼不能为空！", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBox66.Focus();
                return;
            }
            if (textBox65.Text.Trim().Equals(string.Empty))
            {
                MessageBox.Show("购方名称不能为空！", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBox65.Focus();
                return;
            }
            if (textBox63.Text.Trim().Equals(string.Empty))
            {
                MessageBox.Show("购方税号不能为空！", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBox63.Focus();
                return;
            }
            // The tax number is the key and can't be changed. It must already exist, and the
            // update then writes the other four fields of the row that matches it.
            if (!myAccess.MatchItemValue(InvoConfDbFullName, DbPsw, "gfxx", "gfsh", textBox63.Text.Trim()))
            {
                MessageBox.Show("未查询到与当前购方税号所对应的购方信息！\r\n购方税号不能修改！\r\n若税号错误，需要重新建一条购方信息！", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBox63.Focus();
                return;
            }

            AccessItem[] item = new AccessItem[4];
            for (int i = 0; i < item.Length; i++ )
            {
                item[i] = new AccessItem();    
            }
            item[0].name = "gfjp";
            item[0].val = textBox66.Text.Trim();
            item[1].name = "gfmc";
            item[1].val = textBox65.Text.Trim();
            item[2].name = "gfyhzh";
            item[2].val = textBox61.Text.Trim();
            item[3].name = "gfdzdh";
            item[3].val = textBox60.Text.Trim();
            // The new shortcut and name are not checked for duplicates before this update.
            if (myAccess.UpdateValue(InvoConfDbFullName, DbPsw, "gfxx", "gfsh", textBox63.Text.Trim(), item))
            {
                MessageBox.Show("修改成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }           
        }
        // 清空
        private void button53_Click(object sender, EventArgs e)
        {
            textBox66.Clear();
            textBox65.Clear();
            textBox63.Clear();
            textBox61.Clear();
            textBox60.Clear();
            // Unbinding the grid leaves it empty until the next search.
            if (dataGridView4.DataSource != null)
            {
                dataGridView4.DataSource = null;
            }
        }
        // 删除
        private void button1_Click(object sender, EventArgs e)
        {
            // Rows are deleted only from a filled grid with at least one selected row, after a
            // Yes.
            if (dataGridView4.RowCount == 0)
            {
                MessageBox.Show("请查询后再删除！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (dataGridView4.SelectedRows.Count == 0)
            {
                MessageBox.Show("请选中要删除的行！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (MessageBox.Show("确定要删除选中行的数据吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
            {
                return;
            }
            DataSet dsInfo=new DataSet();

            AccessMultItems item = new AccessMultItems();
            int delRowCnt = dataGridView4.SelectedRows.Count;
            int succDelRowCnt = 0;
            // Each pass handles SelectedRows[0]. Success removes that grid row, and failure
            // deselects it. Either way it leaves the selection, so the loop runs once per selected
            // row.
            while (delRowCnt > 0)
            {
                delRowCnt--;
                item = new AccessMultItems();
                item.name = "gfsh";
                // The record is deleted by the tax number in column 2. The name in column 1 is
                // then removed from the home combo.
                item.val = dataGridView4.SelectedRows[0].Cells[2].Value.ToString().Trim();
                item.fFuzzyQuery = false;
                AccessHelp myAccess = new AccessHelp();
                if (myAccess.MultCondDelTabRecord(InvoConfDbFullName, DbPsw, "gfxx", new AccessMultItems[] { item }))
                {
                    gfmc_home_cb.Items.Remove(dataGridView4.SelectedRows[0].Cells[1].Value.ToString());
                    dataGridView4.Rows.RemoveAt(dataGridView4.SelectedRows[0].Index);
                    succDelRowCnt++;
                }
                else
                {
                    dataGridView4.SelectedRows[0].Selected = false;
                }
            }
            if (succDelRowCnt > 0)
            {
                MessageBox.Show("已成功删除" + succDelRowCnt.ToString() + "条记录", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Reuses the clear handler to empty the input boxes and unbind the grid, so the
                // user searches again to see the remaining rows.
                button53_Click(null, null);
                gfmc_home_cb.Refresh();
            }
            if (dsInfo != null)
            {
                dsInfo.Dispose();
            }
        }
    }
}
