/*
 * Imports an item list for invoices from a spreadsheet into the preview grid fpqd_PreviewDGV,
 * checks each row, computes totals and fills in missing tax classification codes from the
 * configuration database. InputExcelDoWork runs as a BackgroundWorker DoWork handler. It reads the
 * file through ExcelHelp into a DataTable and shows it either by copying user-mapped columns into
 * eight fixed grid columns or by binding a 13-column template table directly. It then calls
 * CheckListMsgValid. That check walks the grid rows, colours bad cells, fills the per-row amount
 * arrays and the Input_ totals, and sets the form flags fListExsitErr, fSingleRowOverInvoLimt and
 * fGetProdCodeFail. If the user agrees, it then calls RetryGetProdCodeByName. Every step reports
 * progress through the worker it is given, and isNumberic decides what counts as a number.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using AccessHelper;
using ExcelHelper;

namespace EleInvoicePrint
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// e.Argument must carry the spreadsheet path; calling ToString on a null argument would
        /// throw before any work starts.
        /// </summary>
        public void InputExcelDoWork(System.Object sender, DoWorkEventArgs e)
        {
            int i = 0;
            int rows = 0;
            string FileName = e.Argument.ToString();  //获取传递参数
            //全局变量初始化
            Input_BhsHjJe = 0.0M;
            Input_HsHjJe = 0.0M;
            Input_HjSe = 0.0M;
            //导入Excel清单
            ExcelHelp EleExcel;
            // If the helper cannot be created, there is nothing to dispose yet, so the method only
            // reports the error and returns.
            try
            {
                EleExcel = new ExcelHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "导入提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.toolStripStatusLabel5.Text = "";
                return;
            }
            DataTable dtFpQd = new DataTable();
            try
            {
                // From here on, every exit path disposes EleExcel, and disposes dtFpQd too once it
                // holds data.
                dtFpQd = EleExcel.ExcelToTable(FileName);    //Excel导入到dt表
            }
            catch (Exception ex)
            {
                MessageBox.Show("导入失败\r\n" + ex.Message, "导入提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.toolStripStatusLabel5.Text = "导入失败！";
                EleExcel.Dispose();
                return;
            }
            // A null table from ExcelToTable is treated as "no valid data", not as an exception.
            if (dtFpQd == null)
            {
                MessageBox.Show("未导入有效数据！", "导入提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.toolStripStatusLabel5.Text = "未导入有效数据！";
                EleExcel.Dispose();
                return;
            }
            // The suffix marks whether the sheet's price and amount are pre-tax or tax-inclusive;
            // the same checkbox later decides whether CheckListMsgValid adds tax to the amount or
            // takes it out.
            string titleMsg = "(含税)";
            if (this.bhsExcelChkBox.Checked)
            {
                titleMsg = ("(不含税)");
            }
            // In custom mode, ExcelMinColNo is the largest configured column index, so the sheet
            // needs at least ExcelMinColNo+1 columns; for example, a setting of 9 rejects a sheet
            // with only 9 columns. The message uses UserDefExcelHeadCol to turn column indexes
            // into their header labels.
            if (SelUserExcelType.Checked)      //自定义表头Excel格式导入
            {
                if (dtFpQd.Columns.Count < (ExcelMinColNo+1))
                {
                    MessageBox.Show("请确认选择的Excel清单文件是否正确或软件中的列号设定是否正确\r\n软件设定的列号最大为“ " + UserDefExcelHeadCol[ExcelMinColNo] + "”，实际导入的Excle文件只有“" + UserDefExcelHeadCol[dtFpQd.Columns.Count - 1] + "”列", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    dtFpQd.Dispose();
                    EleExcel.Dispose();
                    this.toolStripStatusLabel5.Text = "";
                    return;
                }
                // WinForms refuses to set ColumnCount or RowCount on a grid that still has a
                // DataSource, so unbinding has to come first.
                fpqd_PreviewDGV.DataSource = null;   //不显示数据源绑定，要放在设置强制列宽的前面，否则绑定数据源后重置了显示列数
                // The eight cells are name, model, unit, quantity, price, amount, tax rate and tax
                // code. CheckListMsgValid and RetryGetProdCodeByName address them by these
                // indexes, with cell 7 holding the code.
                fpqd_PreviewDGV.ColumnCount = 8;
                fpqd_PreviewDGV.RowCount = dtFpQd.Rows.Count;
                rows = fpqd_PreviewDGV.RowCount;
                fpqd_PreviewDGV.Columns[0].HeaderText = "名称";
                fpqd_PreviewDGV.Columns[1].HeaderText = "型号";
                fpqd_PreviewDGV.Columns[2].HeaderText = "单位";
                fpqd_PreviewDGV.Columns[3].HeaderText = "数量";
                fpqd_PreviewDGV.Columns[4].HeaderText = "单价" + titleMsg;
                fpqd_PreviewDGV.Columns[5].HeaderText = "金额" + titleMsg;
                fpqd_PreviewDGV.Columns[6].HeaderText = "税率";
                fpqd_PreviewDGV.Columns[7].HeaderText = "税收分类编码";
                // Fill mode spreads the remaining width over the columns, while columns 0, 6 and 7
                // get the fixed widths set right after.
                fpqd_PreviewDGV.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                fpqd_PreviewDGV.Columns[0].Width = 160;        //强制列宽，避免点击列添加按钮使列重置
                fpqd_PreviewDGV.Columns[6].Width = 80;
                fpqd_PreviewDGV.Columns[7].Width = 160;  
                
                // Progress is reported as i+1 per row, so the last row lands exactly on Maximum.
                toolStripProgressBar1.Maximum = dtFpQd.Rows.Count;
                toolStripProgressBar1.Minimum = 0;
                toolStripProgressBar1.Value = 0;
                toolStripProgressBar1.Visible = true;
                fpqd_PreviewDGV.RowHeadersWidth = 60;   //设置行标题列头宽度
                for (i = 0; i < dtFpQd.Rows.Count; i++)
                {
                    System.Threading.Thread.Sleep(1);  //线程等待导入动作完成，否则影响进度条刷新
                    Application.DoEvents();            //刷新界面
                    InputExcelListBgWorker.ReportProgress(i + 1, null); //报告进度条的值
                    //显示表数据
                    fpqd_PreviewDGV.Rows[i].Cells[0].Value = dtFpQd.Rows[i][spmcColNo].ToString();
                    // 999 marks an unmapped optional column; writing an empty string keeps every
                    // cell non-null, so the later Value.ToString() calls work. Name, quantity,
                    // price and amount have no such marker and are always read from their mapped
                    // column.
                    if (ggxhColNo == 999) //未导入
                    {
                        fpqd_PreviewDGV.Rows[i].Cells[1].Value = "";
                    }
                    else 
                    {
                        fpqd_PreviewDGV.Rows[i].Cells[1].Value = dtFpQd.Rows[i][ggxhColNo].ToString();
                    }
                    if (dwColNo == 999) //未导入
                    {
                        fpqd_PreviewDGV.Rows[i].Cells[2].Value = "";
                    }
                    else
                    {
                        fpqd_PreviewDGV.Rows[i].Cells[2].Value = dtFpQd.Rows[i][dwColNo].ToString();
                    }
                    fpqd_PreviewDGV.Rows[i].Cells[3].Value = dtFpQd.Rows[i][slColNo].ToString();
                    fpqd_PreviewDGV.Rows[i].Cells[4].Value = dtFpQd.Rows[i][djColNo].ToString();
                    fpqd_PreviewDGV.Rows[i].Cells[5].Value = dtFpQd.Rows[i][jeColNo].ToString();
                    if (slvColNo == 999) //未导入
                    {
                        fpqd_PreviewDGV.Rows[i].Cells[6].Value = "";
                    }
                    else
                    {
                        fpqd_PreviewDGV.Rows[i].Cells[6].Value = dtFpQd.Rows[i][slvColNo].ToString();
                    }
                    if (ssflbmColNo == 999) //未导入
                    {
                        fpqd_PreviewDGV.Rows[i].Cells[7].Value = "";
                    }
                    else 
                    {
                        fpqd_PreviewDGV.Rows[i].Cells[7].Value = dtFpQd.Rows[i][ssflbmColNo].ToString();             
                    }            
                }
            }
            else if (SelDefaultExcelType.Checked)  //判断Excel格式是否正确
            {
                // Template mode accepts exactly 13 columns, so a sheet with 12 or 14 columns is
                // rejected. The grid is then bound to the table itself, and cells 9 and 10 checked
                // later exist only in this mode.
                if (dtFpQd.Columns.Count != 13)
                {
                    MessageBox.Show("选择的Excel文件不符合要求，请参考Excel模板制作清单！\r\n应该有13列，实际Excel中是" + dtFpQd.Columns.Count + "列", "导入提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    dtFpQd.Dispose();
                    EleExcel.Dispose();
                    this.toolStripStatusLabel5.Text = "Excel导入失败";
                    return;
                }
                // AutoSize is turned off so the fixed widths below stick, and rows grow to fit
                // wrapped text.
                fpqd_PreviewDGV.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
                fpqd_PreviewDGV.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;     //自适应行高
                // In custom mode rows came from the grid's RowCount; here it comes from the table,
                // since binding sets the rows.
                rows = dtFpQd.Rows.Count;
                fpqd_PreviewDGV.DataSource = dtFpQd.DefaultView;
                fpqd_PreviewDGV.Columns[0].Width = 180;
                fpqd_PreviewDGV.Columns[1].Width = 120;
                fpqd_PreviewDGV.Columns[2].Width = 80;
                fpqd_PreviewDGV.Columns[3].Width = 80;
                fpqd_PreviewDGV.Columns[4].Width = 90;
                fpqd_PreviewDGV.Columns[5].Width = 90;
                fpqd_PreviewDGV.Columns[6].Width = 80;
                fpqd_PreviewDGV.Columns[7].Width = 140;
                fpqd_PreviewDGV.Columns[8].Width = 140;
                fpqd_PreviewDGV.Columns[9].Width = 160;
                fpqd_PreviewDGV.Columns[10].Width = 120;
                fpqd_PreviewDGV.Columns[11].Width = 130;
                fpqd_PreviewDGV.Columns[12].Width = 90;
                // Binding takes header text from the table's column names, so only price and
                // amount are renamed to show the tax basis.
                fpqd_PreviewDGV.Columns[4].HeaderText = "单价" + titleMsg;
                fpqd_PreviewDGV.Columns[5].HeaderText = "金额" + titleMsg;
            }
            // rows stays 0 if the table is empty or neither format option is checked; then no
            // check runs and only the status text is cleared.
            if (rows > 0)
            {
                // CheckListMsgValid compares each discount row with the row just above it and
                // fills arrays by row index, so a user sort would break those pairings.
                for (i = 0; i < fpqd_PreviewDGV.ColumnCount; i++)
                {
                    fpqd_PreviewDGV.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;  //禁止列排序
                }
                //自定义录入格式数据完整性检查
                toolStripStatusLabel5.Text = "开始检查清单";
                toolStripProgressBar1.Visible = false;
                statusStrip1.Refresh();  //此处刷新状态条以更新提示,注意刷新进度条会闪动
                System.Threading.Thread.Sleep(2);
                // The check must finish before the message below, because it is what fills
                // Input_BhsHjJe, Input_HsHjJe and Input_HjSe.
                CheckListMsgValid(InputExcelListBgWorker);
                MessageBox.Show("成功导入" + rows.ToString() + "条数据\r\n不含税金额为：" + Input_BhsHjJe.ToString() + "元\r\n含税金额为：" + Input_HsHjJe.ToString() + "元\r\n税额为：" + Input_HjSe.ToString() + "元\r\n请注意与Excel中的清单进行核对！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.toolStripStatusLabel5.Text = "已导入" + rows.ToString() + "条数据！不含税" + Input_BhsHjJe.ToString() + "元；含税" + Input_HsHjJe.ToString() + "元；税额" + Input_HjSe.ToString() + "元";
            }
            else
            {
                this.toolStripStatusLabel5.Text = "";
            }
            dtFpQd.Dispose();
            EleExcel.Dispose();
            //显示结束，进度条清零
            System.Threading.Thread.Sleep(100);  
            // -100 lies outside the 1..rows values sent during the loops, so the ProgressChanged
            // handler can tell the end-of-import report apart.
            InputExcelListBgWorker.ReportProgress(-100, null);  //报告进度条的值
            // CancelAsync only sets CancellationPending, and it throws unless the worker allows
            // cancellation; the work actually ends because this method returns.
            InputExcelListBgWorker.CancelAsync();   //结束线程
            Application.DoEvents();
            fpqd_PreviewDGV.PerformLayout();
        }

         //用商品名称重新赋码
        private bool  RetryGetProdCodeByName(BackgroundWorker RetryGetProdCodeBk)
        {
            // Fills empty tax codes (cell 7) by matching the product name alone, which is looser
            // than the name-plus-model lookup in CheckListMsgValid. It returns true if at least
            // one looked-up row still has no match. Rows that already hold a code, including codes
            // filled during the check, are skipped.
            bool p = false;
            DataSet Ds = new DataSet();
            AccessMultItems MultItems = new AccessMultItems();
            AccessHelp DbAcc = new AccessHelp();
            toolStripProgressBar1.Maximum = fpqd_PreviewDGV.RowCount;
            toolStripProgressBar1.Minimum = 0;
            toolStripProgressBar1.Value = 0;
            toolStripProgressBar1.Visible = true;
            for (int j = 0; j < fpqd_PreviewDGV.RowCount; j++)  
            {
                // Progress is reported before the skip test, so the bar moves for every row, not
                // only for the rows that get looked up.
                RetryGetProdCodeBk.ReportProgress(j + 1, null); //报告进度条的值
                // Cell 7 must be non-null here; the import paths write an empty string into
                // unmapped cells so that this ToString works.
                if (!fpqd_PreviewDGV.Rows[j].Cells[7].Value.ToString().Trim().Equals(String.Empty)) continue; //已经赋过码的不再处理
                MultItems.name = "spmc";
                MultItems.val = fpqd_PreviewDGV.Rows[j].Cells[0].Value.ToString().Trim();
                MultItems.fFuzzyQuery = false;
                // One exact-match condition on the spmc field of the UserProdNo table; the same
                // MultItems object is refilled for each row.
                Ds = DbAcc.MultCondGetTabRecord(InvoConfDbFullName, DbPsw, "UserProdNo", new AccessMultItems[] { MultItems });
                // Only the first matching record is used, so if a name appears more than once in
                // UserProdNo, that first record's code is taken.
                if (Ds != null && Ds.Tables.Count > 0 && Ds.Tables[0].Rows.Count > 0)   //赋码成功
                {
                    //第3列为税务编码
                    fpqd_PreviewDGV.Rows[j].Cells[7].Value = Ds.Tables[0].Rows[0][2].ToString();
                    fpqd_PreviewDGV.Rows[j].Cells[7].Style.BackColor = System.Drawing.Color.White;
                }
                else 
                {
                    fpqd_PreviewDGV.Rows[j].Cells[7].Style.BackColor = System.Drawing.Color.Red;
                    p = true;   //部分商品赋码失败
                }      
            }
            return p;
        }

        //Excel清单完整性检查，以拆分出的折扣和商品信息进行检查
        private void CheckListMsgValid(BackgroundWorker ChkListBk)
        {
            // Checks every grid row in order: name, then quantity, price and amount, then discount
            // pairing, tax rate, amount split, per-row limit and tax code, plus the two flag
            // columns in template mode. Red marks an invalid cell, yellow an amount over the
            // limit, and white a cell that passed. Most errors only colour the cell and set
            // ErrorMarkFlg. A missing name, a negative first amount or a bad discount pair instead
            // stops the check at once, with fListExsitErr set to true.
            bool ErrorMarkFlg = false;      //表格数据存在错误的标志变量
            String TaxCode = "";
            decimal BhsHjJe = 0.0M;  //不含税金额
            decimal HsHjJe = 0.0M;   //含税金额
            decimal TaxLv = 0.0M;    //税率
            decimal test_HsHjJe = 0.0M;   //含税金额
            decimal test_BhsHjJe = 0.0M;  //不含税金额
            toolStripStatusLabel5.Text = "";
            //获取指定表的一条记录
            DataSet Ds = new DataSet();
            // Two lookup conditions (name and model) are allocated once and refilled for each row
            // that needs a code.
            AccessMultItems[] MultItems = new AccessMultItems[2];
            AccessHelp DbAcc = new AccessHelp();
            for (int i = 0; i < MultItems.Length; i++)
            {
                MultItems[i] = new AccessMultItems();
            }
            // Both flags are reset on every check, so they describe only the latest run.
            fSingleRowOverInvoLimt = false;         //此标志用于检测是否有单行超过了开票限额
            fGetProdCodeFail = false;              //此标志用于检测是否有商品赋码失败
            // All four arrays are indexed by grid row. DecBhsJeTab and DecHsJeTab hold amounts
            // rounded to 2 decimals, DecSeTab is their difference, and StrOrgSeTab keeps the
            // unrounded tax as text.
            StrOrgSeTab = new string[fpqd_PreviewDGV.RowCount];
            DecSeTab = new decimal[fpqd_PreviewDGV.RowCount];
            DecBhsJeTab = new decimal[fpqd_PreviewDGV.RowCount];
            DecHsJeTab = new decimal[fpqd_PreviewDGV.RowCount];
            toolStripStatusLabel5.Text = "正在检查清单";
            toolStripProgressBar1.Maximum = fpqd_PreviewDGV.RowCount;
            toolStripProgressBar1.Minimum = 0;
            toolStripProgressBar1.Value = 0;
            toolStripProgressBar1.Visible = true;
            //获取手工输入的税率 和 定额征收的税率
            string sltStr = SoftSelSlv_cb.Text.Trim();
            string sltStr2 = "";
            if (SelSingleSlv_cb.Checked && sltStr.Length > 0)     //如果软件强制统一税率,且为征、减免税税率
            {
                if (sltStr.Contains("%")) sltStr2 = sltStr.Substring(0, sltStr.Length - 1);
                else sltStr2 = sltStr;
                decimal.TryParse(sltStr2, out TaxLv);
                TaxLv = TaxLv / 100;
            }
            for (int i = 0; i < fpqd_PreviewDGV.RowCount; i++)
            {
                System.Threading.Thread.Sleep(5);  //线程等待导入动作完成，否则影响进度条刷新
                ChkListBk.ReportProgress(i + 1, null); //报告进度条的值
                // A missing name returns at the first such row, so later rows are neither checked
                // nor added to the totals.
                if (fpqd_PreviewDGV.Rows[i].Cells[0].Value.ToString().Trim().Equals(String.Empty))
                {
                    ErrorMarkFlg = true;
                    fpqd_PreviewDGV.Rows[i].Cells[0].Style.BackColor = System.Drawing.Color.Red;
                    MessageBox.Show("第" + (i + 1).ToString() + "行商品名称未填写！\r\n", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    fListExsitErr = true;
                    return;
                }
                else
                {
                    fpqd_PreviewDGV.Rows[i].Cells[0].Style.BackColor = System.Drawing.Color.White;
                }
                //检查数量信息,可以为负
                if (!isNumberic(fpqd_PreviewDGV.Rows[i].Cells[3].Value.ToString().Trim()))
                {
                    ErrorMarkFlg = true;
                    fpqd_PreviewDGV.Rows[i].Cells[3].Style.BackColor = System.Drawing.Color.Red;
                }
                else
                {
                    fpqd_PreviewDGV.Rows[i].Cells[3].Style.BackColor = System.Drawing.Color.White;
                }
                //检查单价信息,可为负
                if (!isNumberic(fpqd_PreviewDGV.Rows[i].Cells[4].Value.ToString().Trim()))
                {
                    ErrorMarkFlg = true;
                    fpqd_PreviewDGV.Rows[i].Cells[4].Style.BackColor = System.Drawing.Color.Red;
                }
                else
                {
                    fpqd_PreviewDGV.Rows[i].Cells[4].Style.BackColor = System.Drawing.Color.White;
                }
                //检查金额信息
                if (!isNumberic(fpqd_PreviewDGV.Rows[i].Cells[5].Value.ToString().Trim()))
                {
                    ErrorMarkFlg = true;
                    fpqd_PreviewDGV.Rows[i].Cells[5].Style.BackColor = System.Drawing.Color.Red;
                }
                else
                {
                    // The amount is parsed as a double only to test its sign; the decimal values
                    // used in the sums are parsed again further down.
                    double lcTmp5 = 0.0;
                    double.TryParse(fpqd_PreviewDGV.Rows[i].Cells[5].Value.ToString().Trim(), out lcTmp5);
                    // A negative amount marks a discount row. The first row cannot be one, because
                    // a discount must follow the item it reduces.
                    if (lcTmp5 < 0)    //折扣首行不能为负
                    {
                        if (i == 0)
                        {
                            MessageBox.Show("首行的商品金额不能为负数", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            fpqd_PreviewDGV.Rows[i].Cells[5].Style.BackColor = System.Drawing.Color.Red;
                            this.toolStripStatusLabel5.Text = "";
                            toolStripProgressBar1.Visible = false;
                            fListExsitErr = true;
                            return;
                        }
                        //金额为负数的表示折扣行,判断折扣行前一行是否将要折扣的商品名称、数量、单价等正确
                        string Pspmc = fpqd_PreviewDGV.Rows[i - 1].Cells[0].Value.ToString().Trim();  //商品名称
                        string Pggxh = fpqd_PreviewDGV.Rows[i - 1].Cells[1].Value.ToString().Trim();  //规格型号
                        string Pdw = fpqd_PreviewDGV.Rows[i - 1].Cells[2].Value.ToString().Trim();    //单位
                        string Psl = fpqd_PreviewDGV.Rows[i - 1].Cells[3].Value.ToString().Trim();    //数量
                        string Pdj = fpqd_PreviewDGV.Rows[i - 1].Cells[4].Value.ToString().Trim();    //单价
                        //折扣数据行
                        string Cspmc = fpqd_PreviewDGV.Rows[i].Cells[0].Value.ToString().Trim();  //商品名称
                        string Cggxh = fpqd_PreviewDGV.Rows[i].Cells[1].Value.ToString().Trim();  //规格型号
                        string Cdw = fpqd_PreviewDGV.Rows[i].Cells[2].Value.ToString().Trim();    //单位
                        string Csl = fpqd_PreviewDGV.Rows[i].Cells[3].Value.ToString().Trim();    //数量
                        string Cdj = fpqd_PreviewDGV.Rows[i].Cells[4].Value.ToString().Trim();    //单价
                        //判断
                        if ((Pspmc != Cspmc) || (Pggxh != Cggxh) || (Pdw != Cdw) || (Psl != Csl) || (Pdj != Cdj))
                        {
                            MessageBox.Show("第" + (i + 1).ToString() + "行的金额为负数，表示当前行为折扣行！\r\n"
                            + "商品折扣必填填写2行，格式如下：\r\n"
                            + "第1行为折扣前的商品价格信息，第2行为折扣的价格信息！\r\n"
                            + "且2行的商品名称、规格、单位、数量和单价必须相同！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            fpqd_PreviewDGV.Rows[i].Cells[5].Style.BackColor = System.Drawing.Color.Red;
                            this.toolStripStatusLabel5.Text = "";
                            toolStripProgressBar1.Visible = false;
                            fListExsitErr = true;
                            return;
                        }
                    }
                    else
                    {
                        fpqd_PreviewDGV.Rows[i].Cells[5].Style.BackColor = System.Drawing.Color.White;
                    }
                }
                // A per-row rate must be a fraction from 0 to 0.2; "0.13" passes, "13" fails the
                // range test, and "13%" fails isNumberic. When the cell is not numeric, TaxLv
                // keeps its value from the previous row (or the forced value), and the amount
                // split below uses that value.
                if (!SelSingleSlv_cb.Checked)  //征税
                {
                    if (!isNumberic(fpqd_PreviewDGV.Rows[i].Cells[6].Value.ToString().Trim()))
                    {
                        ErrorMarkFlg = true;
                        fpqd_PreviewDGV.Rows[i].Cells[6].Style.BackColor = System.Drawing.Color.Red;
                    }
                    else
                    {
                        decimal.TryParse(fpqd_PreviewDGV.Rows[i].Cells[6].Value.ToString().Trim(), out TaxLv);
                        if (TaxLv > 0.2M || TaxLv < 0M)
                        {
                            ErrorMarkFlg = true;
                            fpqd_PreviewDGV.Rows[i].Cells[6].Style.BackColor = System.Drawing.Color.Red;
                        }
                        else
                        {
                            fpqd_PreviewDGV.Rows[i].Cells[6].Style.BackColor = System.Drawing.Color.White;
                        }
                    }
                }
                else    //按手工输入的税率
                {
                    // The forced rate overwrites the cell as a fraction, for example "0.13". In
                    // template mode this writes into the bound table.
                    fpqd_PreviewDGV.Rows[i].Cells[6].Value = TaxLv.ToString();  //直接用输入的替换增值税率
                    fpqd_PreviewDGV.Rows[i].Cells[6].Style.BackColor = System.Drawing.Color.White;
                }
                //重新计算总金额和总税额
                //以Excel中不含税金额为基础
                if (bhsExcelChkBox.Checked)  //为不含税金额,需要计算税额
                {
                    decimal.TryParse(fpqd_PreviewDGV.Rows[i].Cells[5].Value.ToString(), out BhsHjJe);   //不含税金额
                    HsHjJe = BhsHjJe * (1 + TaxLv);
                }
                else          //为含税金额
                {
                    decimal.TryParse(fpqd_PreviewDGV.Rows[i].Cells[5].Value.ToString(), out HsHjJe);    //含税金额
                    BhsHjJe = HsHjJe / (1 + TaxLv);
                }
                // Rounding goes through ToString("f2") and back, so the totals are sums of
                // 2-decimal row values, not rounded sums.
                decimal.TryParse(BhsHjJe.ToString("f2"), out DecBhsJeTab[i]);
                Input_BhsHjJe += DecBhsJeTab[i];
                decimal.TryParse(HsHjJe.ToString("f2"), out DecHsJeTab[i]);
                Input_HsHjJe += DecHsJeTab[i];
                DecSeTab[i] = DecHsJeTab[i] - DecBhsJeTab[i];
                StrOrgSeTab[i] = (HsHjJe - BhsHjJe).ToString();
                Input_HjSe += DecSeTab[i];
                test_HsHjJe += HsHjJe;
                test_BhsHjJe += BhsHjJe;
                //单笔超限额检查
                decimal _FPXEHS = 0.0M;
                decimal.TryParse(ColNoCB_fpxeHs.Text.Trim(), out _FPXEHS);
                if (BhsHjJe > _FPXEHS)
                {
                    ErrorMarkFlg = true;
                    fSingleRowOverInvoLimt = true;  //存在单行超过开票限额，后续关联操作会据此标志判断是否拆分
                    fpqd_PreviewDGV.Rows[i].Cells[5].Style.BackColor = System.Drawing.Color.Yellow;
                    fpqd_PreviewDGV.Rows[i].Selected = true;
                }
                else if (isNumberic(fpqd_PreviewDGV.Rows[i].Cells[5].Value.ToString().Trim()))  //金额无效时保留红色
                {
                    fpqd_PreviewDGV.Rows[i].Cells[5].Style.BackColor = System.Drawing.Color.White;
                }
                //从数据库中检查税收分类编码和简称信息是否匹配,通过名字和规格查询DB
                if (fpqd_PreviewDGV.Rows[i].Cells[7].Value.ToString().Trim().Equals(String.Empty))
                {
                    MultItems[0].name = "spmc";
                    MultItems[0].val = fpqd_PreviewDGV.Rows[i].Cells[0].Value.ToString().Trim();
                    MultItems[0].fFuzzyQuery = false;
                    MultItems[1].name = "ggxh";
                    if (fpqd_PreviewDGV.Rows[i].Cells[1].Value.ToString().Trim().Equals(String.Empty))
                    {
                        MultItems[1].val = " ";
                    }
                    else
                    {
                        MultItems[1].val = fpqd_PreviewDGV.Rows[i].Cells[1].Value.ToString();
                    }
                    MultItems[1].fFuzzyQuery = false;
                    Ds = DbAcc.MultCondGetTabRecord(InvoConfDbFullName, DbPsw, "UserProdNo", MultItems);
                    if (Ds != null && Ds.Tables.Count > 0 && Ds.Tables[0].Rows.Count > 0)
                    {
                        //第3列为税务编码
                        fpqd_PreviewDGV.Rows[i].Cells[7].Value = Ds.Tables[0].Rows[0][2].ToString();
                        fpqd_PreviewDGV.Rows[i].Cells[7].Style.BackColor = System.Drawing.Color.White;
                    }
                    else //无匹配
                    {
                        fpqd_PreviewDGV.Rows[i].Cells[7].Style.BackColor = System.Drawing.Color.Red;
                        fGetProdCodeFail = true;   //赋码失败
                    }
                }
                else      //不以商品库为主，以用户填写的为主
                {
                    //判断税务编码
                    TaxCode =  fpqd_PreviewDGV.Rows[i].Cells[7].Value.ToString().Trim();
                    if (!isNumberic(TaxCode) || TaxCode.Length>19)
                    {
                        ErrorMarkFlg = true;
                        fpqd_PreviewDGV.Rows[i].Cells[7].Style.BackColor = System.Drawing.Color.Red;
                    }
                    else
                    {
                        fpqd_PreviewDGV.Rows[i].Cells[7].Style.BackColor = System.Drawing.Color.White;
                    }
                }
                //检查零税率标识和扣除标识(界面选择表格无须校验)
                if (SelDefaultExcelType.Checked)    //非界面选择的表格
                {
                    TaxCode = fpqd_PreviewDGV.Rows[i].Cells[9].Value.ToString().Trim();
                    if (!TaxCode.Equals(string.Empty) && TaxCode != "0" && TaxCode != "1")
                    {
                        ErrorMarkFlg = true;
                        fpqd_PreviewDGV.Rows[i].Cells[9].Style.BackColor = System.Drawing.Color.Red;
                    }
                    else
                    {
                        fpqd_PreviewDGV.Rows[i].Cells[9].Style.BackColor = System.Drawing.Color.White;
                    }
                    TaxCode = fpqd_PreviewDGV.Rows[i].Cells[10].Value.ToString().Trim();
                    if (!TaxCode.Equals(string.Empty))
                    {
                        if (isNumberic(TaxCode))  //不为空例是数字
                        {
                            if (TaxCode != "0" && TaxCode != "1" && TaxCode != "2" && TaxCode != "3")
                            {
                                ErrorMarkFlg = true;
                                fpqd_PreviewDGV.Rows[i].Cells[10].Style.BackColor = System.Drawing.Color.Red;
                            }
                            else
                            {
                                fpqd_PreviewDGV.Rows[i].Cells[10].Style.BackColor = System.Drawing.Color.White;
                            }
                        }
                        else
                        {
                            ErrorMarkFlg = true;
                            fpqd_PreviewDGV.Rows[i].Cells[10].Style.BackColor = System.Drawing.Color.Red;
                        }
                    }
                }
            }
            // Product code lookups that failed do not set ErrorMarkFlg, so they affect
            // fListExsitErr only through the retry result below.
            if (ErrorMarkFlg == true)
            {
                fListExsitErr = true;
            }
            else
            {
                fListExsitErr = false;
            }
            // If the user chooses Retry, the name-only lookup runs with the same worker, and its
            // result replaces fGetProdCodeFail. If codes are still missing, fListExsitErr is set;
            // if the user cancels, the flag stays as it was set just above.
            if (fGetProdCodeFail)  //尝试以商品名称重新赋码
            {
                if (MessageBox.Show("Excel清单中部分商品的税收编码未填写且软件以商品名称和规格进行匹配赋码失败！\r\n是否尝试以商品名称重新尝试赋码？\r\n", "辅助检查提示", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning) == DialogResult.Retry)
                {
                    toolStripStatusLabel5.Text = "正在尝试重新赋码";
                    // The bar is hidden before the retry; RetryGetProdCodeByName resets it and
                    // shows it again.
                    toolStripProgressBar1.Visible = false;
                    statusStrip1.Refresh();  //此处刷新状态条以更新提示,注意刷新进度条会闪动
                    fpqd_PreviewDGV.Refresh();
                    fGetProdCodeFail = RetryGetProdCodeByName(ChkListBk);
                    if (fGetProdCodeFail)
                    {
                        fListExsitErr = true;
                        MessageBox.Show("软件尝试以商品名称重新赋码，仍存在部分商品未成功赋码，请确认！\r\n软件匹配赋码失败的主要原因：\r\n1、该商品编码信息未导入或添加到本软件系统中！\r\n2、Excel中填写的商品名称和规格与本软件系统中的商品名称和规格不一致！\r\n如果多次尝试赋码失败，请确认以上原因，建议将该商品在Excel中手工填写商品编码！", "辅助检查提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            toolStripStatusLabel5.Text = "";
            toolStripProgressBar1.Visible = false;
        }
        //判断字符串是否为数值
        private bool isNumberic(string str) //判断数值清单是否为数字
        {
            // Text containing "." goes through double.Parse and anything else through long.Parse,
            // so "3.5" and "-5" pass, while "1,000", "" and whole numbers beyond the long range
            // fail. Null also yields false, because the exception from Contains is caught here.
            try
            {
                if (str.Contains("."))
                {
                    double.Parse(str);
                }
                else 
                {
                    long.Parse(str);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
