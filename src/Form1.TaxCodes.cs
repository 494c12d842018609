/*
 * Handles the form's buyer-information and product tax-code screens, and starts the list check.
 * Buyer records in table gfxx are imported from, and exported to, a five-column Excel sheet, and
 * names already stored are skipped. Product codes in table UserProdNo can be queried, added,
 * deleted and exported to a comma-separated TXT, or imported from TXT, XML or Excel on a
 * BackgroundWorker whose reports drive toolStripProgressBar1. Every database call goes through
 * AccessHelper with InvoConfDbFullName and DbPsw, and when adding or importing, a product is a
 * duplicate when both its name (spmc) and its spec (ggxh) match exactly. The import worker field
 * is created for each run and cleared by its completion handler.
 */
using System;
using System.Xml;
using System.IO;
using System.ComponentModel;
using System.Management;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Data;
using System.Security.Cryptography;
namespace EleInvoicePrint
{
	public partial class Form1 : Form
	{	
	
		#region 税收编码管理

		/// <summary>
		/// 导入购方信息Excel
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button52_Click(object sender, EventArgs e)
		{
			// The required column layout is shown first, and pressing Cancel ends the import
			// before any file is chosen.
			if(MessageBox.Show("所选导入的Excel文件需要满足以下格式\r\n" +
			    "第一行为表头\r\n" +
			    "第一列为“购方简拼”\r\n" +
			    "第二列为“购方名称”\r\n" +
			    "第三列为“购方税号”\r\n" +
			    "第四列为“购方银行账号”\r\n" +
			    "第五列为“购方地址电话”\r\n" +
			    "",
			    "导入提示",
			        MessageBoxButtons.OKCancel,
			        MessageBoxIcon.Asterisk)== DialogResult.Cancel)
			{
				return;
			}
		    // An empty path from SelectFile is treated as no file and ends the import.
		    string path = SelectFile("选择Excel格式的购方信息");
			
			if(path.Equals(String.Empty))
			{	
				return;
			}
			ExcelHelper.ExcelHelp basExcel;
			DataTable dt = new DataTable();
			// The helper and the table are created inside the try, so a failure opening or parsing
			// the workbook is reported and ends the handler before the database is touched.
			try
			{
				basExcel = new ExcelHelper.ExcelHelp();
				dt = basExcel.ExcelToTable(path);
	
				// The table must have exactly five columns whose names match the prompt text in
				// order, so a sixth column or a renamed header rejects the whole file.
				if(dt == null || dt.Columns.Count != 5
				   || !dt.Columns[0].ColumnName.Equals("购方简拼")
				   || !dt.Columns[1].ColumnName.Equals("购方名称")
				   || !dt.Columns[2].ColumnName.Equals("购方税号")
				   || !dt.Columns[3].ColumnName.Equals("购方银行账号")
				   || !dt.Columns[4].ColumnName.Equals("购方地址电话"))
				{
				    MessageBox.Show("Excel数据格式不对，请确认！",
				    		"提示",
				    		MessageBoxButtons.OK,
				    		MessageBoxIcon.Error);
				    if(dt != null)
				    {
				    	dt.Dispose();
				    }
				    basExcel.Dispose();
				    return;
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "错误提示", 
				        MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			
			
			// One five-slot array is reused for every row, and both names and values are
			// overwritten each time, so nothing carries over from the previous row.
			AccessHelper.AccessItem[] gfxx_val = new AccessHelper.AccessItem[5];
			for (int i = 0; i < gfxx_val.Length; i++) 
			{
				gfxx_val[i] = new AccessHelper.AccessItem();
			}
			int counter = 0;
			int same_counter = 0;

			// For each row, a duplicate buyer name is counted and skipped, note rows are skipped,
			// and every other row is inserted and, on success, added to gfmc_home_cb. For example,
			// 10 rows with 2 existing names and 1 note row give counter 7 and same_counter 2 when
			// all inserts succeed.
			for(int rowNum = 0; rowNum < dt.Rows.Count; rowNum++)
			{
				// The duplicate test uses only the buyer name (gfmc, column 1), so tax number,
				// bank account and address are not compared.
				if(myAccessHelp.MatchItemValue
				   (InvoConfDbFullName, DbPsw, "gfxx",
				    		"gfmc", dt.Rows[rowNum][1].ToString()))
				{
					same_counter++;
					continue;
				}
				// A row whose first cell contains 说明： is treated as explanation text: it is
				// neither inserted nor counted.
				if(!dt.Rows[rowNum][0].ToString().Contains("说明："))
				{
				    gfxx_val[0].name = "gfjp";
				    gfxx_val[0].val = dt.Rows[rowNum][0].ToString();
				    gfxx_val[1].name = "gfmc";
				    gfxx_val[1].val = dt.Rows[rowNum][1].ToString();
				    gfxx_val[2].name = "gfsh";
				    gfxx_val[2].val = dt.Rows[rowNum][2].ToString();
				    gfxx_val[3].name = "gfyhzh";
				    gfxx_val[3].val = dt.Rows[rowNum][3].ToString();
				    gfxx_val[4].name = "gfdzdh";
				    gfxx_val[4].val = dt.Rows[rowNum][4].ToString();
				    if(myAccessHelp.InsertNewVals
				    				   (InvoConfDbFullName, DbPsw, "gfxx", gfxx_val))
				    {
				    	counter++;
				    	// The dropdown gets only names the database accepted, which keeps it in
				    	// step with gfxx.
				    	gfmc_home_cb.Items.Add(dt.Rows[rowNum][1].ToString());
				    }
				}
			}
		    
		    
		    
		    // The success and duplicate messages are independent, so an import with both new and
		    // duplicate rows shows two dialogs.
		    if(counter>0)
		    {
		    	gfmc_home_cb.Refresh();
		    	MessageBox.Show("成功导入" + counter + "条数据！",
			    				"提示", 
			    				MessageBoxButtons.OK,
			    				MessageBoxIcon.Information);
		    }
		    else
		    {
			    MessageBox.Show("未导入有效数据！",
			    				"提示", 
			    				MessageBoxButtons.OK,
			    				MessageBoxIcon.Warning);
		    }
		    if(same_counter>0)
		    {
		    	MessageBox.Show("Excel表中有" + same_counter + "条数据与系统中数据重复，无法导入！",
			    				"提示", 
			    				MessageBoxButtons.OK,
			    				MessageBoxIcon.Warning);
		    }
		    if(dt != null)
		    {
		    	dt.Dispose();
		    }
			basExcel.Dispose();
		}

		/// <summary>
		/// 导出购方信息Excel
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button15_Click(object sender, EventArgs e)
		{
			// An empty path from SelectPath ends the export with no file written.
			string expPath = SelectPath("选择导出路径");
			if(expPath.Equals(String.Empty))
			{	
				return;
			}
			DataSet fpMsgSet = new DataSet();
			try
			{
				fpMsgSet = myAccessHelp.GetTabAllRecord(InvoConfDbFullName, DbPsw, "gfxx");
			}
			catch(Exception ex)
			{
				MessageBox.Show("查询异常！\r\n" + ex.Message.ToString(),"提示", 
				        MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// When gfxx has no rows, nothing is written and no message appears.
			if(fpMsgSet != null && fpMsgSet.Tables.Count > 0
			   && fpMsgSet.Tables[0].Rows != null 
			   && fpMsgSet.Tables[0].Rows.Count > 0)
			{
				ExcelHelper.ExcelHelp exphelper;
				NPOI.SS.UserModel.ICellStyle zwkStyle = null;
				try
				{
					exphelper = new ExcelHelper.ExcelHelp();
					// The cell style is created from the helper's static workbook obook after the
					// helper is built, and this one style is applied to every cell written below.
					zwkStyle = ExcelHelper.ExcelHelp.obook.CreateCellStyle();
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message, "错误提示", 
				        	MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				
				// Row 0 holds the same five header names that the import above compares against,
				// and each SetColumnWidth sets the column just written.
				exphelper.SetValue(0,0,"购方简拼",zwkStyle);
				exphelper.SetColumnWidth(0,14);
				exphelper.SetValue(0,1,"购方名称",zwkStyle);
				exphelper.SetColumnWidth(1,14);
				exphelper.SetValue(0,2,"购方税号",zwkStyle);
				exphelper.SetColumnWidth(2,16);
				exphelper.SetValue(0,3,"购方银行账号",zwkStyle);
				exphelper.SetColumnWidth(3,16);
				exphelper.SetValue(0,4,"购方地址电话",zwkStyle);
				exphelper.SetColumnWidth(4,18);
				// Database row i goes to sheet row i+1 because row 0 is the header, and the first
				// five columns of each record are copied in order.
				for (int i = 0; i < fpMsgSet.Tables[0].Rows.Count; i++)
				{
					exphelper.SetValue((i+1), 0, fpMsgSet.Tables[0].Rows[i][0].ToString(), zwkStyle);
					exphelper.SetValue((i+1), 1, fpMsgSet.Tables[0].Rows[i][1].ToString(), zwkStyle);
					exphelper.SetValue((i+1), 2, fpMsgSet.Tables[0].Rows[i][2].ToString(), zwkStyle);
					exphelper.SetValue((i+1), 3, fpMsgSet.Tables[0].Rows[i][3].ToString(), zwkStyle);
					exphelper.SetValue((i+1), 4, fpMsgSet.Tables[0].Rows[i][4].ToString(), zwkStyle);
				}
				try
				{
					string exp_file_name = "购方信息.xls";
					// The file name is fixed as 购方信息.xls inside the chosen folder, and the success
					// dialog appears only when ExportToExcel returns true.
					if(exphelper.ExportToExcel(Path.Combine(expPath, exp_file_name)))
					{
						MessageBox.Show("导出成功！","提示", 
				                MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
				catch(Exception ex)
				{
					MessageBox.Show("导出失败\r\n" + ex.Message,"错误提示", 
				        MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				
				exphelper.Dispose();
				if(fpMsgSet != null)
				{
					fpMsgSet.Dispose();
				}
			}
		}
		#region 商品编码管理
		#region 开启/关闭提示文本
		/// <summary>
		/// Shows a status text on UserProdCodeOpTips. The product-code handlers pair it with
		/// StopUserProdCodeOpTip, which hides it again.
		/// </summary>
		private void StartUserProdCodeOpTip(string tips)
		{	
			UserProdCodeOpTips.Text = tips;
			UserProdCodeOpTips.Visible = true;
		}
		
		private void StopUserProdCodeOpTip()
		{
			UserProdCodeOpTips.Visible = false;
		}
		#endregion
		/// <summary>
		/// 查询按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button60_Click(object sender, EventArgs e)
		{
			StartUserProdCodeOpTip("正在查询中。。。");
			AccessHelper.AccessHelp userProdCodeAccessHelper
					= new AccessHelper.AccessHelp();
			DataSet userProdCodeRecordSet = new DataSet();
			// With all three boxes empty, the whole UserProdNo table is loaded. Otherwise all
			// three boxes, empty ones included, are passed as conditions to MultCondGetTabRecord.
			if(textBox56.Text.Trim().Equals(String.Empty)
			    && textBox55.Text.Trim().Equals(String.Empty)
			    && textBox1.Text.Trim().Equals(String.Empty))
			{
				userProdCodeRecordSet
						= userProdCodeAccessHelper.GetTabAllRecord
						(InvoConfDbFullName,DbPsw,"UserProdNo");
			}
			else
			{
				AccessHelper.AccessMultItems[] queryCon
							= new AccessHelper.AccessMultItems[3];
				for (int i = 0; i < 3; i++) 
				{
					queryCon[i] = new AccessHelper.AccessMultItems();
				}
				// Name (textBox56) and spec (textBox1) are fuzzy matches, while the tax code
				// (textBox55) must match exactly.
				queryCon[0].name = "spmc";
				queryCon[0].val = textBox56.Text.Trim();
				queryCon[0].fFuzzyQuery = true;
				
				queryCon[1].name = "ggxh";
				queryCon[1].val = textBox1.Text.Trim();
				queryCon[1].fFuzzyQuery = true;
				
				queryCon[2].name = "ssbm";
				queryCon[2].val = textBox55.Text.Trim();
				queryCon[2].fFuzzyQuery = false;
				userProdCodeRecordSet
					= userProdCodeAccessHelper.MultCondGetTabRecord
					(InvoConfDbFullName,DbPsw,"UserProdNo",queryCon);
			}
			if(userProdCodeRecordSet != null 
			       && userProdCodeRecordSet.Tables.Count > 0
			       && userProdCodeRecordSet.Tables[0].Rows.Count > 0)
			{
				// The grid binds to the table's DefaultView and renames headers by column name, so
				// the result must contain the spmc, ggxh and ssbm columns.
				dataGridView6.DataSource 
				        = userProdCodeRecordSet.Tables[0].DefaultView;
				dataGridView6.Columns["spmc"].HeaderText = "商品名称";
				dataGridView6.Columns["ggxh"].HeaderText = "规格型号";
				dataGridView6.Columns["ssbm"].HeaderText = "税收编码";
				MessageBox.Show("查询到" 
				                + userProdCodeRecordSet.Tables[0].Rows.Count.ToString()
				                + "条数据！",
			    				"提示", 
			    				MessageBoxButtons.OK,
			    				MessageBoxIcon.Information);
			}
			else
			{
				MessageBox.Show("未查询到数据！",
			    				"提示", 
			    				MessageBoxButtons.OK,
			    				MessageBoxIcon.Information);
			}
			
			if(userProdCodeRecordSet != null)
			{
				userProdCodeRecordSet.Dispose();
			}
			userProdCodeAccessHelper = null;
			StopUserProdCodeOpTip();
		}
		
		/// <summary>
		/// 清除按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button58_Click(object sender, EventArgs e)
		{
			textBox1.Clear();
			textBox55.Clear();
			textBox56.Clear();
			// Clearing the data source empties the grid, and the delete button then refuses to run
			// until a new query fills it.
			if(dataGridView6.DataSource != null)
			{
				dataGridView6.DataSource = null;
			}
		}

		/// <summary>
		/// 删除按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button61_Click(object sender, EventArgs e)
		{
			StartUserProdCodeOpTip("正在删除。。。");
			// Three guards run in order: the grid must have rows, at least one row must be
			// selected, and the user must confirm. Each early exit hides the status tip again.
			if(dataGridView6.RowCount == 0)
			{
				MessageBox.Show("请查询后再删除！",
			    				"提示", 
			    				MessageBoxButtons.OK,
			    				MessageBoxIcon.Error);
				StopUserProdCodeOpTip();
				return;
			}
			if(dataGridView6.SelectedRows.Count == 0)
			{
				MessageBox.Show("请选中要删除的行！",
			    				"提示", 
			    				MessageBoxButtons.OK,
			    				MessageBoxIcon.Error);	
				StopUserProdCodeOpTip();
				return;
			}
			if(MessageBox.Show("确定要删除选中行的数据吗？",
			                   "提示",
			    				MessageBoxButtons.YesNo,
			    				MessageBoxIcon.Warning)== DialogResult.No)
			{
				StopUserProdCodeOpTip();
				return;
			}
			DataSet userProdCodeRecordSet = new DataSet();
			AccessHelper.AccessMultItems[] queryCon
							= new AccessHelper.AccessMultItems[2];
			// The loop runs once per originally selected row and always works on SelectedRows[0].
			// A successful delete removes that row from the grid and a failed one deselects it, so
			// either way the next selected row moves to index 0. For example, with 3 rows selected
			// and the second delete failing, deleteCounter ends at 2 and one row stays visible but
			// unselected.
			int counter = dataGridView6.SelectedRows.Count;
			int deleteCounter = 0;
			while(counter > 0)
			{
				counter--;
				queryCon[0] = new AccessHelper.AccessMultItems();
				queryCon[0].name = "spmc";
				// The record is matched exactly on cell 0 as spmc and cell 2 as ssbm, so these
				// cell positions must line up with those grid columns.
				queryCon[0].val = dataGridView6.SelectedRows[0].Cells[0].Value.ToString().Trim();
				queryCon[0].fFuzzyQuery = false;
				queryCon[1] = new AccessHelper.AccessMultItems();
				queryCon[1].name = "ssbm";
				queryCon[1].val = dataGridView6.SelectedRows[0].Cells[2].Value.ToString().Trim();
				queryCon[1].fFuzzyQuery = false;
				
				if(myAccessHelp.MultCondDelTabRecord
						(InvoConfDbFullName,DbPsw,"UserProdNo", queryCon))
				{
					dataGridView6.Rows.RemoveAt(dataGridView6.SelectedRows[0].Index);
					deleteCounter++;
				}
				else
				{
					dataGridView6.SelectedRows[0].Selected = false;
				}
			}
			if(deleteCounter > 0)
			{
				MessageBox.Show("已成功删除"+deleteCounter.ToString()+"条记录",
			    				"提示", 
			    				MessageBoxButtons.OK,
			    				MessageBoxIcon.Information);
				// After at least one successful delete, button53_Click is run with null sender and
				// arguments.
				button53_Click(null,null);
			}
			if(userProdCodeRecordSet != null)
			{
				userProdCodeRecordSet.Dispose();
			}
			StopUserProdCodeOpTip();
		}

		/// <summary>
		/// 导入编码按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button57_Click(object sender, EventArgs e)
		{
			// Tells the user which file type each supported invoicing package produces before the
			// file dialog opens.
			MessageBox.Show("航天信息开票软件请选择TXT格式文件！\r\n"
			                +"百旺开票软件请选择EXCEL格式文件或XML格式文件！",
			    				"提示", 
			    				MessageBoxButtons.OK,
			    				MessageBoxIcon.Information);
			StartUserProdCodeOpTip("正在导入数据。。。");
			String userProdCodeFileFullName = string.Empty;
			OpenFileDialog ofg = new OpenFileDialog();
		    ofg.Multiselect = false;
		    ofg.Title = "请选择导入文件";
		    ofg.Filter = "商品编码文件|*.txt;*.xls;*.xlsx;*.xml";
		    // On cancel, the tip is hidden, any existing import worker is asked to cancel, and no
		    // new worker is started.
		    if(ofg.ShowDialog() == DialogResult.OK)
		    {
		    	userProdCodeFileFullName = ofg.FileName;
		    	ofg.Dispose();
		    }
		    else
		    {
		    	ofg.Dispose();
				StopUserProdCodeOpTip();
		    	ofg.Dispose();
		    	if(InputUserProdCodeBgWorker != null)
		    	{
		    		InputUserProdCodeBgWorker.CancelAsync();
		    	}
		    	return ;
		    }

		    // Turning off the cross-thread check lets the worker's handlers touch controls and
		    // show message boxes without the runtime raising an InvalidOperationException.
		    Control.CheckForIllegalCrossThreadCalls = false;
			// A new worker is created for every import and stored in the field, because
			// InputUserProdCodeDoWork and InputUserProdCodeCompleted both reach it through
			// InputUserProdCodeBgWorker. A fresh worker is not busy, so the branch runs.
			InputUserProdCodeBgWorker = new System.ComponentModel.BackgroundWorker();
			if(!InputUserProdCodeBgWorker.IsBusy)
			{
				// The import button stays disabled until InputUserProdCodeCompleted re-enables it,
				// so a second import cannot replace the field while one is running.
				button57.Enabled = false;
				InputUserProdCodeBgWorker.WorkerSupportsCancellation = true;
				InputUserProdCodeBgWorker.WorkerReportsProgress = true;
				InputUserProdCodeBgWorker.DoWork += OnUiThread(InputUserProdCodeDoWork);
				InputUserProdCodeBgWorker.ProgressChanged += InputUserProdCodeProgressChanged;
				InputUserProdCodeBgWorker.RunWorkerCompleted += InputUserProdCodeCompleted;
				// The selected path is the worker argument, and InputUserProdCodeDoWork reads it
				// back from e.Argument.
				InputUserProdCodeBgWorker.RunWorkerAsync(userProdCodeFileFullName);
			}
			// Maximum is set later in InputUserProdCodeDoWork, once the number of rows is known.
			toolStripProgressBar1.Minimum = 0;
			toolStripProgressBar1.Value = 0;
			toolStripProgressBar1.Visible = true;
		}
		
		/// <summary>
		/// Takes AsyncCompletedEventArgs, the base class of RunWorkerCompletedEventArgs, which lets
		/// it subscribe to RunWorkerCompleted. It hides and resets the bar, re-enables the import
		/// button, then disposes the worker and sets the field to null so the next import starts
		/// fresh.
		/// </summary>
		public void InputUserProdCodeCompleted(object sender,
		                                       System.ComponentModel.AsyncCompletedEventArgs e)
		{
			toolStripProgressBar1.Visible = false;
			toolStripProgressBar1.Value = 0;
			button57.Enabled = true;
			InputUserProdCodeBgWorker.CancelAsync();
			InputUserProdCodeBgWorker.Dispose();
			InputUserProdCodeBgWorker = null;
		}
		
		public void InputUserProdCodeProgressChanged(object sender,
		                                             System.ComponentModel.ProgressChangedEventArgs e)
		{
			// The reported value is a row counter, not a percentage. Each parsing branch of
			// InputUserProdCodeDoWork sets Maximum before reporting, so the counter stays within
			// the bar's range.
			toolStripProgressBar1.Value = e.ProgressPercentage;
		}
		
		public void InputUserProdCodeDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// Chooses a parser by file extension: .txt and .xml are parsed directly and anything
			// else is read as Excel. All three share the counters, the reusable value arrays and
			// the duplicate rule on spmc plus ggxh. Unless a branch returns early, all three reach
			// the same summary messages.
			string userProdCodeFileFullName = e.Argument.ToString();
			int counter = 0;
			int sameCounter = 0;
			// csErrorCounter counts failed inserts in a row. It resets on each success, and the
			// loop stops once it exceeds 5, so six failures in a row end the import.
			int csErrorCounter = 0;
			AccessHelper.AccessItem[] userProdCodeVal = new AccessHelper.AccessItem[3];
			AccessHelper.AccessMultItems[] sameUserProdCodeChk
						= new AccessHelper.AccessMultItems[2];
			DataSet sameUserProdCode;
			AccessHelper.AccessHelp userProdCodeDbHelp;
			for (int i = 0; i < userProdCodeVal.Length; i++) 
			{
				userProdCodeVal[i] = new AccessHelper.AccessItem();
			}
			sameUserProdCode = new DataSet();
			userProdCodeDbHelp = new AccessHelper.AccessHelp();
    		if(Path.GetExtension(userProdCodeFileFullName).Trim().ToLower() == ".txt")//txt商品编码
    		{
    			string[] spliterArray;
    			// The file is read twice with the same detected encoding: once to size the
    			// progress bar, then once line by line.
    			StreamReader userProdCodeStreamReader 
			         		= new StreamReader(userProdCodeFileFullName,
			         		                   FileEncoding.EncodingType.GetType(userProdCodeFileFullName));
    			sameUserProdCodeChk[0] = new AccessHelper.AccessMultItems();
				sameUserProdCodeChk[0].name = "spmc";
				sameUserProdCodeChk[0].fFuzzyQuery = false;
				sameUserProdCodeChk[1] = new AccessHelper.AccessMultItems();
				sameUserProdCodeChk[1].name = "ggxh";
				sameUserProdCodeChk[1].fFuzzyQuery = false;
		    	userProdCodeVal[0].name = "spmc";
		    	userProdCodeVal[1].name = "ggxh";
		    	userProdCodeVal[2].name = "ssbm";
		    	// Maximum is the number of pieces after splitting on '\n'. A file of 10 lines
		    	// ending in a newline gives 11, one more than ReadLine returns, so the reported
		    	// counter never passes it.
		    	this.toolStripProgressBar1.Maximum = userProdCodeStreamReader.ReadToEnd().Split('\n').Length;
			    userProdCodeStreamReader.Close();
			    userProdCodeStreamReader = new StreamReader(userProdCodeFileFullName,
			         		FileEncoding.EncodingType.GetType(userProdCodeFileFullName));
			    string nextRow = string.Empty;
			    int counter_num = 0;
			    // The separator starts as a comma and may be changed by header lines below.
			    string spliter = ",";//分隔符--逗号 or ~~
				while ((nextRow = userProdCodeStreamReader.ReadLine()) != null)
				{
					InputUserProdCodeBgWorker.ReportProgress((counter_num+=1), null);
 					// Any line containing // is treated as a header: it sets the separator to ~~
 					// if present, otherwise to a comma, and is not imported. ~~ wins when a line
 					// contains both.
 					if(nextRow.Contains("//"))
					{
						if(nextRow.Contains("~~"))
						{
							spliter = "~~";
						}
						else if(nextRow.Contains(","))
						{
							spliter = ",";
						}
						continue;
					}
					
					// StringSplitOptions.None keeps empty fields, so field positions stay fixed. A
					// data line written by the export button, ",名称,,,,规格,,,,,,编码,,,,,编码版本号",
					// splits into exactly 17 fields, with the name at index 1, the spec at 5 and
					// the tax code at 11.
					spliterArray = nextRow.Split(new string[]{spliter},StringSplitOptions.None);
					// Lines with fewer than 17 fields are skipped and counted nowhere.
					if(spliterArray.Length>=17)
					{
						sameUserProdCodeChk[0].val = spliterArray[1].Trim();
						sameUserProdCodeChk[1].val = spliterArray[5].Trim();
						sameUserProdCode
							= userProdCodeDbHelp.MultCondGetTabRecord
							(InvoConfDbFullName,DbPsw,"UserProdNo",sameUserProdCodeChk);
						if(sameUserProdCode != null && sameUserProdCode.Tables.Count > 0
			       			&& sameUserProdCode.Tables[0].Rows.Count > 0)//如果数据库已有该记录
						{
							sameCounter++;
							continue;
						}
						userProdCodeVal[0].val = spliterArray[1].Trim();
						userProdCodeVal[1].val = spliterArray[5].Trim();
						userProdCodeVal[2].val = spliterArray[11].Trim();
				    	
				    	if(	userProdCodeDbHelp.InsertNewVals(InvoConfDbFullName,DbPsw, "UserProdNo"
				    	                                 	,userProdCodeVal))
				    	{
				    		counter++;
				    		csErrorCounter = 0;
				    	}
				    	else
				    	{
				    		csErrorCounter++;
				    	}
				    	// Reached only after an insert attempt, because duplicates continue
				    	// earlier, so the sixth failure in a row breaks out of the read loop.
				    	if(csErrorCounter>5)
				    	{
				    		break;
				    	}
					}
				}
				userProdCodeStreamReader.Close();
    		}
    		else if(Path.GetExtension(userProdCodeFileFullName).Trim().ToLower() == ".xml")//xml商品编码
    		{
	    		XmlDocument xdoc = new XmlDocument();
			    xdoc.Load(userProdCodeFileFullName);
	
			    // Only Row elements under Data/SPXX are imported, and each product is carried in
			    // the row's attributes rather than in child elements.
			    XmlNodeList xnList = xdoc.SelectNodes("Data/SPXX/Row");
				string prodName = string.Empty;	
				string prodType = string.Empty;
				string taxCode = string.Empty;
				string prodNum = string.Empty;
	
				if(xnList != null)
				{
	    			this.toolStripProgressBar1.Maximum = xnList.Count;
					for (int rowNum = 0; rowNum < xnList.Count; rowNum++)
				    {
						InputUserProdCodeBgWorker.ReportProgress(rowNum, null);
					    XmlNode xn = xnList.Item(rowNum);
					    string attrName = string.Empty;
					    // The four fields are cleared for each row, so a missing attribute cannot
					    // inherit the previous row's value.
					    prodName = string.Empty; prodType = string.Empty; taxCode = string.Empty; prodNum = string.Empty;
		
					    for (int i = 0; i < xn.Attributes.Count; i++)
					    {
						    attrName = xn.Attributes.Item(i).Name.Trim();
		
						    // Attribute names are matched exactly: MC gives the name, GGXH the
						    // spec and SPFLBM the tax code.
						    if (attrName.Equals("MC"))
						    {
							    prodName = xn.Attributes.Item(i).Value;
						    }
						    else if (attrName.Equals("GGXH"))
						    {
							    prodType = xn.Attributes.Item(i).Value;
						    }
						    else if (attrName.Equals("SPFLBM"))
						    {
							    taxCode = xn.Attributes.Item(i).Value;
							    // A tax code longer than 19 characters is cut to its first 19, so
							    // a 21-character value keeps characters 0 to 18.
							    if(taxCode.Length>19)
							    {
							    	taxCode = taxCode.Substring(0, 19);
							    }
						    }
						    else if (attrName.Equals("SL"))
						    {
							    prodNum = xn.Attributes.Item(i).Value;
						    }
						}
					    // A row without a name or a tax code is skipped uncounted, while an empty
					    // spec is allowed.
					    if(prodName.Trim().Equals(String.Empty)
					       ||taxCode.Trim().Equals(String.Empty))
					    {
					    	continue;
					    }
					    sameUserProdCodeChk[0] = new AccessHelper.AccessMultItems();
						sameUserProdCodeChk[0].name = "spmc";
						sameUserProdCodeChk[0].val = prodName;
						sameUserProdCodeChk[0].fFuzzyQuery = false;
						sameUserProdCodeChk[1] = new AccessHelper.AccessMultItems();
						sameUserProdCodeChk[1].name = "ggxh";
						sameUserProdCodeChk[1].val = prodType;
						sameUserProdCodeChk[1].fFuzzyQuery = false;
						sameUserProdCode
							= userProdCodeDbHelp.MultCondGetTabRecord
							(InvoConfDbFullName,DbPsw,"UserProdNo",sameUserProdCodeChk);
					    
						// A null query result is treated as no duplicate, and the row is inserted.
						if(sameUserProdCode != null)
						{
							if(sameUserProdCode.Tables.Count > 0
			       			&& sameUserProdCode.Tables[0].Rows.Count > 0)//如果数据库已有该记录
							{
								sameCounter++;
								continue;
							}
							else
							{
								sameUserProdCode.Dispose();
							}
						}
					    userProdCodeVal[0].name = "spmc";
					    userProdCodeVal[0].val = prodName;
					    userProdCodeVal[1].name = "ggxh";
						userProdCodeVal[1].val = prodType;
						userProdCodeVal[2].name = "ssbm";
					    userProdCodeVal[2].val = taxCode;
					    if(userProdCodeDbHelp.InsertNewVals(InvoConfDbFullName,DbPsw, "UserProdNo"
				                                 ,userProdCodeVal))
				    	{
				    		counter++;
				    		csErrorCounter = 0;
				    	}
				    	else
				    	{
				    		csErrorCounter++;
				    	}
				    	if(csErrorCounter>5)
				    	{
				    		break;
				    	}
				    }
				}
				else
				{
					// Runs only when SelectNodes returns null, and the summary messages after the
					// branches still follow.
					MessageBox.Show("软件无法识别选择的XML格式文件内容格式！\r\n请尝试以其他方式导入！",
					                    "导入提示",
					                    MessageBoxButtons.OK,
					                    MessageBoxIcon.Error);
					StopUserProdCodeOpTip();
					InputUserProdCodeBgWorker.CancelAsync(); 
				}
    		}
    		else//Excel格式商品编码
    		{
    			ExcelHelper.ExcelHelp userCodeExcelHlp;
    			try
				{
    				// A failure creating the Excel helper ends the worker before any row is read,
    				// skipping the summary messages.
    				userCodeExcelHlp = new ExcelHelper.ExcelHelp();
				}
    			catch(Exception ex)
    			{
    				MessageBox.Show(ex.Message, "导入提示", 
				        MessageBoxButtons.OK, MessageBoxIcon.Error);
    				StopUserProdCodeOpTip();
					InputUserProdCodeBgWorker.CancelAsync(); 
    				return;
    			}
    			DataTable dt = new DataTable();
    			try
    			{
    				dt = userCodeExcelHlp.ExcelToTable(userProdCodeFileFullName);
    			}
    			catch (Exception ex)
    			{
    				// The message for an Office 2007+ workbook saved under an older extension is
    				// recognised by its text, so the user gets a specific hint to re-save the
    				// file.
    				if(ex.Message.ToLower().Contains("the supplied data appears to be in the office 2007+ xml"))
    				{
    					MessageBox.Show("Excel文件格式与扩展名不匹配！\r\n"
    					  	+ "请将该Excel文件打开后另存为Excel2003或Excel2007版本再尝试导入！\r\n"
    					                ,"导入提示", 
				           					MessageBoxButtons.OK, MessageBoxIcon.Error);
    				}
    				else
    				{
    					MessageBox.Show("导入失败\r\n" + ex.Message,"导入提示", 
				           MessageBoxButtons.OK, MessageBoxIcon.Error);
    				}
    				StopUserProdCodeOpTip();
					InputUserProdCodeBgWorker.CancelAsync(); 
    				return;
    			}
    			
    			// A null table ends the import with its own message and skips the summary.
    			if(dt == null)
    			{
    				MessageBox.Show("未导入有效数据！\r\n请检查文件是否存在有效的商品编码信息！",
    				                 "导入提示", 
			           					MessageBoxButtons.OK, MessageBoxIcon.Error);
    				StopUserProdCodeOpTip();
    				return;
    			}
    			// Exactly eight columns are required, but only the headers of columns 1 to 3, 7
    			// and 8 are checked, so columns 4 to 6 may carry any header.
    			if(dt.Columns.Count != 8 //验证列数是否为8列
				   || !dt.Columns[0].ColumnName.Trim().Equals("编码") //验证第1列名称是否为 "编码"
				   || !dt.Columns[1].ColumnName.Trim().Equals("名称") //验证第2列名称是否为 "名称"
				   || !dt.Columns[2].ColumnName.Trim().Equals("规格") //验证第3列名称是否为 "规格"
				   || !dt.Columns[6].ColumnName.Trim().Equals("税率") //验证第7列名称是否为 "税率"
				   || !dt.Columns[7].ColumnName.Trim().Equals("税收编码")) //验证第8列名称是否为 "税收编码"
				{
    				MessageBox.Show("所选的Excel文件格式不对！\r\n"
    				                +"所选的Excel文件必须满足以下格式才可以正确导入！\r\n"
    				                +"第1列为“编码”\r\n"
    				                +"第2列为“名称”\r\n"
    				                +"第3列为“规格”\r\n"
    				                +"第7列为“税率”\r\n"
    				                +"第8列为“税收编码”",
    				                 "导入提示", 
			           					MessageBoxButtons.OK, MessageBoxIcon.Error);
    				StopUserProdCodeOpTip();
					InputUserProdCodeBgWorker.CancelAsync(); 
    				return;
				}
    			this.toolStripProgressBar1.Maximum = dt.Rows.Count;
    			for (int rowNum = 0; rowNum < dt.Rows.Count; rowNum++)
				{
					InputUserProdCodeBgWorker.ReportProgress(rowNum, null);
					sameUserProdCodeChk[0] = new AccessHelper.AccessMultItems();
					sameUserProdCodeChk[0].name = "spmc";
					sameUserProdCodeChk[0].val = dt.Rows[rowNum][1].ToString().Trim();
					sameUserProdCodeChk[0].fFuzzyQuery = false;
					sameUserProdCodeChk[1] = new AccessHelper.AccessMultItems();
					sameUserProdCodeChk[1].name = "ggxh";
					sameUserProdCodeChk[1].val = dt.Rows[rowNum][2].ToString().Trim();
					sameUserProdCodeChk[1].fFuzzyQuery = false;
					sameUserProdCode
							= userProdCodeDbHelp.MultCondGetTabRecord
							(InvoConfDbFullName,DbPsw,"UserProdNo",sameUserProdCodeChk);
					if(sameUserProdCode != null)
					{
						if(sameUserProdCode.Tables.Count > 0
			       			&& sameUserProdCode.Tables[0].Rows.Count > 0)//如果数据库已有该记录
						{
							sameCounter++;
							continue;
						}
						else
						{
							sameUserProdCode.Dispose();
						}
					}
					// Only rows whose 编码 cell trims to more than 3 characters are inserted. A
					// 3-character code such as 101 is skipped uncounted, although the duplicate
					// check above has already run for it.
					if(dt.Rows[rowNum][0].ToString().Trim().Length > 3)
					{
					    userProdCodeVal[0].name = "spmc";
					    userProdCodeVal[0].val = dt.Rows[rowNum][1].ToString().Trim();
					    userProdCodeVal[1].name = "ggxh";
						userProdCodeVal[1].val = dt.Rows[rowNum][2].ToString().Trim();
						userProdCodeVal[2].name = "ssbm";
					    // The tax code comes from column 8 (index 7). The 编码 and 税率 values and the
					    // unchecked columns are not stored.
					    userProdCodeVal[2].val = dt.Rows[rowNum][7].ToString().Trim();
						if(userProdCodeDbHelp.InsertNewVals(InvoConfDbFullName,DbPsw, "UserProdNo"
				                                 ,userProdCodeVal))
				    	{
				    		counter++;
				    		csErrorCounter = 0;
				    	}
				    	else
				    	{
				    		csErrorCounter++;
				    	}
				    	if(csErrorCounter>5)
				    	{
				    		break;
				    	}
					}
				}
    		}

    		// The message is chosen in order: any success wins, otherwise a non-zero
    		// csErrorCounter means the last insert attempts failed, otherwise nothing valid was
    		// found.
    		if(counter>0)
		    {
		    	MessageBox.Show("成功导入" + counter + "条数据！",
			    				"提示", 
			    				MessageBoxButtons.OK,
			    				MessageBoxIcon.Information);
		    }
		    else if(csErrorCounter > 0)
		    {
			    MessageBox.Show("数据导入出错！",
			    				"提示", 
			    				MessageBoxButtons.OK,
			    				MessageBoxIcon.Warning);
		    }
		    else
		    {
			    MessageBox.Show("未导入有效数据！",
			    				"提示", 
			    				MessageBoxButtons.OK,
			    				MessageBoxIcon.Warning);
		    }
		    // The duplicate count is reported separately, so it can follow any of the three
		    // messages above.
		    if(sameCounter>0)
		    {
		    	MessageBox.Show("Excel表中有" + sameCounter + "条数据与系统中数据重复，无法导入！",
			    				"提示", 
			    				MessageBoxButtons.OK,
			    				MessageBoxIcon.Warning);
		    }
			StopUserProdCodeOpTip();
			
			// CancelAsync is called at the end of the worker's own DoWork, and
			// InputUserProdCodeCompleted then disposes it.
			InputUserProdCodeBgWorker.CancelAsync(); 
		}

		/// <summary>
		/// 导出编码按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button56_Click(object sender, EventArgs e)
		{
			string expPath = SelectPath("选择导出路径");
			if(expPath.Equals(String.Empty))
			{	
				return;
			}
			string content = string.Empty;
			// The writer is opened before the query with append set to false, so an existing
			// 税收编码.txt in the folder is overwritten even when no records are found.
			StreamWriter queryResultWriter 
			        = new StreamWriter(Path.Combine(expPath, "税收编码.txt"), 
			                           false);
			DataSet userProdCodeRecord = new DataSet();
			try
			{
				userProdCodeRecord
						= myAccessHelp.GetTabAllRecord
						(InvoConfDbFullName,DbPsw,"UserProdNo");
			}
			catch(Exception ex)
			{
				MessageBox.Show("查询异常！\r\n" + ex.Message.ToString(),
				                "提示", 
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Error);
			}
			if(userProdCodeRecord != null && userProdCodeRecord.Tables.Count > 0
			   && userProdCodeRecord.Tables[0].Rows != null 
			   && userProdCodeRecord.Tables[0].Rows.Count > 0)
			{
				// The header starts with //, so the TXT import treats it as a separator-setting
				// header. It names 17 comma-separated columns.
				content =   	"//编码,名称,简码,商品税目,税率,规格型号,计量单位,单价,"
						+ 	"含税价标志,隐藏标志,中外合作油气田,税收分类编码,是否享受优惠政策,"
						+ 	"税收分类编码名称,优惠政策类型,零税率标识,编码版本号\r\n";
				for (int rownum = 0; rownum < userProdCodeRecord.Tables[0].Rows.Count; rownum++) 
				{
					// Each record becomes a 17-field line with table columns 0, 1 and 2 at field
					// positions 1, 5 and 11, the positions the TXT import reads as name, spec and
					// tax code. The last field holds the fixed text 编码版本号.
					content +=  	"," + userProdCodeRecord.Tables[0].Rows[rownum][0].ToString()
							+ 	",,,," + userProdCodeRecord.Tables[0].Rows[rownum][1].ToString()
							+ 	",,,,,," + userProdCodeRecord.Tables[0].Rows[rownum][2].ToString()
							+   	",,,,,编码版本号\r\n";
				}
				try
				{
					// WriteLine adds one more line break after the content's final \r\n.
					queryResultWriter.WriteLine(content);
					MessageBox.Show("导出成功！","提示", 
			                MessageBoxButtons.OK,
			                MessageBoxIcon.Information);
				}
				catch(Exception ex)
				{
					MessageBox.Show("导出失败\r\n" + ex.Message,
					                "错误提示", 
				        			MessageBoxButtons.OK,
				        			MessageBoxIcon.Error);
				}
			}
			userProdCodeRecord.Dispose();
			// The writer is closed only at the end, which flushes the text to the file.
			queryResultWriter.Close();
		}

		/// <summary>
		/// 添加按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button59_Click(object sender, EventArgs e)
		{
			// Name and tax code are required. The spec box may be empty, and its empty string is
			// then both matched and stored.
			if(textBox56.Text.Trim().Equals(String.Empty))
			{
				MessageBox.Show("商品名称不能为空！", "提示", 
				                    MessageBoxButtons.OK, 
				                    MessageBoxIcon.Warning);
				textBox56.Focus();
				return;
			}
			if(textBox55.Text.Trim().Equals(String.Empty))
			{
				MessageBox.Show("商品编码不能为空！", "提示", 
				                    MessageBoxButtons.OK, 
				                    MessageBoxIcon.Warning);
				textBox55.Focus();
				return;
			}
			AccessHelper.AccessItem[] userProdCodeVal = new AccessHelper.AccessItem[3];
			AccessHelper.AccessMultItems[] sameUserProdCodeChk
						= new AccessHelper.AccessMultItems[2];
			DataSet sameUserProdCode;
			for (int i = 0; i < 3; i++) 
			{
				userProdCodeVal[i] = new AccessHelper.AccessItem();
			}
			sameUserProdCodeChk[0] = new AccessHelper.AccessMultItems();
			sameUserProdCodeChk[0].name = "spmc";
			sameUserProdCodeChk[0].val = textBox56.Text.Trim();
			sameUserProdCodeChk[0].fFuzzyQuery = false;
			sameUserProdCodeChk[1] = new AccessHelper.AccessMultItems();
			sameUserProdCodeChk[1].name = "ggxh";
			sameUserProdCodeChk[1].val = textBox1.Text.Trim();
			sameUserProdCodeChk[1].fFuzzyQuery = false;
			// Uses the same duplicate rule as the import, an exact name plus an exact spec, and
			// the tax code is not compared.
			sameUserProdCode
						= myAccessHelp.MultCondGetTabRecord
						(InvoConfDbFullName,DbPsw,"UserProdNo",sameUserProdCodeChk);
			if(sameUserProdCode != null)
			{
				if(sameUserProdCode.Tables.Count > 0
			       			&& sameUserProdCode.Tables[0].Rows.Count > 0)//如果数据库已有该记录
				{
					MessageBox.Show("添加失败！\r\n该商品名称和规格型号已存在！", "提示", 
				                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
					sameUserProdCode.Dispose();
					return;
				}
				else
				{
					sameUserProdCode.Dispose();
				}
			}
			userProdCodeVal[0].name = "spmc";
			userProdCodeVal[0].val = textBox56.Text.Trim();
			userProdCodeVal[1].name = "ggxh";
			userProdCodeVal[1].val = textBox1.Text.Trim();
			userProdCodeVal[2].name = "ssbm";
			userProdCodeVal[2].val = textBox55.Text.Trim();
			if(myAccessHelp.InsertNewVals
			   (InvoConfDbFullName,DbPsw, "UserProdNo", userProdCodeVal))
			{
				MessageBox.Show("添加成功！", "提示", 
				                    MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		#endregion
		#region 清单检查
		/// <summary>
		/// 辅助检查开票清单按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button7_Click(object sender, EventArgs e)
		{
			ExeCheckListOp();
		}

		private void ExeCheckListOp()
		{
			// The check needs an imported list, and it stops only when the grid has no rows and no
			// data source.
			if(fpqd_PreviewDGV.RowCount == 0
			   && fpqd_PreviewDGV.DataSource == null)
			{
				MessageBox.Show("请先导入Excel开票清单后再执行辅助检查！", "辅助检查提示",
			    				MessageBoxButtons.OK,
			    				MessageBoxIcon.Warning);
				return;
			}
			Control.CheckForIllegalCrossThreadCalls
					= false;
			// A new worker is made on each call, so IsBusy is false. The worker passes itself as
			// its argument so that ManCheckListDoWork can hand it to CheckListMsgValid.
			BackgroundWorker bw
					= new System.ComponentModel.BackgroundWorker();
		    if (!bw.IsBusy)
		    {
		    	// ImportExcelFileBtm stays disabled while the check runs, and
		    	// ManCheckListCompleted re-enables it.
		    	ImportExcelFileBtm.Enabled = false;
		        bw.WorkerSupportsCancellation = true;
		        bw.WorkerReportsProgress = true;
		        bw.DoWork += OnUiThread(ManCheckListDoWork);
		        bw.ProgressChanged += ManCheckListProgressChanged;
		        bw.RunWorkerCompleted += ManCheckListCompleted;
		        bw.RunWorkerAsync(bw);
		    }
		}

		public void ManCheckListDoWork(object sender,
		                               System.ComponentModel.DoWorkEventArgs e)
		{
			// Unpacks the worker that ExeCheckListOp passed as its own argument.
			System.ComponentModel.BackgroundWorker bw =
				(System.ComponentModel.BackgroundWorker)e.Argument;
			CheckListMsgValid(bw);
		}
		
		public void ManCheckListProgressChanged(object sender,
		                               System.ComponentModel.ProgressChangedEventArgs e)
		{
			toolStripProgressBar1.Value = e.ProgressPercentage;
		}

		public void ManCheckListCompleted(object sender,
		                               System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			// After the check, the progress bar is hidden, the import button is re-enabled and
			// fNeedCheckAgin is reset to false.
			toolStripProgressBar1.Visible = false;
			ImportExcelFileBtm.Enabled = true;
			fNeedCheckAgin = false;
		}
		#endregion
	}
		#endregion
}
