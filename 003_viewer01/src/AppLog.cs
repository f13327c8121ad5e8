/*
 * Shows one machine's application usage log for a single day, read from vw_AppLog by the unique ID
 * taken from the owner form's current row. AppLog_Load copies the connection string, ID and date
 * from the owner form that the constructor argument selects, loads the tb_KinsiURL and tb_KinsiApp
 * lists, and builds the two queries. It then calls ReadAppLog for the detail grid and ReadAppLog2
 * for the per-process totals grid. ReadAppLog must run first, because it sets intKinsiURLFlag,
 * which ReadAppLog2 reads to colour the iexplore row. Unticking a process in the totals grid
 * rebuilds strSQL with one exclusion per unticked row and reloads only the detail grid, while
 * picking a calendar date resets the filters and reloads both grids.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace viewer01 {
    public partial class AppLog : Form {
        /// <summary>
        /// Copied from the owner form in AppLog_Load; every query opens its own short-lived
        /// connection with it.
        /// </summary>
        private string strDBConnect = "";
        private string strGUID = "";
        private string strSQL = "";
        /// <summary>
        /// Per-process totals query for dataGridView2, which sums minutes per process name and
        /// orders the largest total first.
        /// </summary>
        private string strSQL2 = "";
        /// <summary>
        /// Picks the owner form AppLog_Load reads from: 0, 2, 5 and 6 read Form1, 1 reads PCUsage,
        /// 3 reads PrintLog, 4 reads FileLog. Any other value leaves strDBConnect empty and no
        /// query set.
        /// </summary>
        private int intMainOrPCUsage;

        private DateTime dtDate;

        /// <summary>
        /// 0 while dataGridView2 is being filled and 1 afterwards; dataGridView2_CellValueChanged
        /// ignores edits while it is 0.
        /// </summary>
        private int intLoad;

        /// <summary>
        /// Entries read from tb_KinsiURL; a URL cell is highlighted when its host part contains any
        /// of them as a substring.
        /// </summary>
        private ArrayList alKinsiURL = new ArrayList();
        /// <summary>
        /// Process names from tb_KinsiApp, compared with whole process names in both grids,
        /// ignoring case.
        /// </summary>
        private ArrayList alKinsiApp = new ArrayList();
        private ArrayList alHideApp = new ArrayList();

        /// <summary>
        /// Set to 1 by SetCellColor when any URL row matches; ReadAppLog resets it to 0 before each
        /// load.
        /// </summary>
        private int intKinsiURLFlag;

        /// <summary>
        /// AppLog_Load casts Owner to the form type this argument names, so the form must be shown
        /// with an owner of that type.
        /// </summary>
        public AppLog(int intArg) {
            InitializeComponent();
            intMainOrPCUsage = intArg;
        }

        /// <summary>
        /// Appends a timestamp and the full exception text to err.txt beside the executable in
        /// Shift_JIS, then shows the same text in a message box. Any failure while doing so is
        /// swallowed, so this never throws into its caller.
        /// </summary>
        private void ErrLog(Exception ex) {
            try {
                string strErrPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + @"\err.txt";
                System.IO.File.AppendAllText(
                    strErrPath,
                    DateTime.Now.ToString() + Environment.NewLine + ex.ToString() + Environment.NewLine + Environment.NewLine,
                    System.Text.Encoding.GetEncoding("shift_jis"));
                MessageBox.Show(ex.ToString());
            }
            catch { }
        }
        private void SetCellColor() {
            try {
                //禁止URL列のチェック
                DataGridViewCellStyle dgvcs = new DataGridViewCellStyle();
                dgvcs.BackColor = Color.LightPink;

                // The row count comes from the grid's binding manager, which is the number of rows
                // in the bound DataView.
                for (int j = 0; j < dataGridView1.BindingContext[dataGridView1.DataSource, dataGridView1.DataMember].Count; j++) {
                    string[] s = dataGridView1[6, j].Value.ToString().Split('/');
                    if (s.Length >= 3) {
                        for (int i = 0; i < alKinsiURL.Count; i++) {
                            if (s[2].Contains((String)alKinsiURL[i])) {
                                dataGridView1[6, j].Style = dgvcs;
                                // Stays 1 for the rest of this pass once any row matches; only
                                // ReadAppLog clears it.
                                intKinsiURLFlag = 1;
                            }
                        }
                    }
                }
                for (int j = 0; j < dataGridView1.BindingContext[dataGridView1.DataSource, dataGridView1.DataMember].Count; j++) {
                    for (int i = 0; i < alKinsiApp.Count; i++) {
                        // Whole-name comparison after lower-casing, so "iexplore" does not match
                        // "iexplore.exe".
                        if (dataGridView1[4, j].Value.ToString().ToLower().Equals(((String)alKinsiApp[i]).ToLower())) {
                            dataGridView1[4, j].Style = dgvcs;
                        }
                    }
                }
            }
            catch (Exception ex) { ErrLog(ex); }
        }
        private void ReadAppLog() {
            try {
                // Cleared so that SetCellColor recomputes it from the rows this load returns.
                intKinsiURLFlag = 0;

                using (SqlConnection sqlConnection1 = new SqlConnection(strDBConnect)) {
                    sqlConnection1.Open();
                    DataSet dataSet = new DataSet();
                    SqlDataAdapter da = new SqlDataAdapter(strSQL, sqlConnection1);
                    da.SelectCommand.Parameters.AddWithValue("@GUID", strGUID);
                    da.SelectCommand.Parameters.AddWithValue("@Start", dtDate);
                    da.SelectCommand.Parameters.AddWithValue("@End", dtDate.AddDays(1));
                    // The number of entries must equal the number of @App placeholders in strSQL.
                    // dataGridView2_CellValueChanged builds both together, and every other place
                    // that rewrites strSQL clears this list.
                    for (int i = 0; i < alHideApp.Count; i++) {
                        da.SelectCommand.Parameters.AddWithValue("@App" + i, alHideApp[i]);
                    }
                    da.Fill(dataSet);
                    DataView dataView = new DataView(dataSet.Tables[0]);
                    dataView.AllowNew = false;
                    dataGridView1.Columns.Clear();
                    dataGridView1.DataSource = dataView;
                    dataGridView1.Columns[0].Visible = false;
                    dataGridView1.Columns[1].Visible = false;

                    //URL
                    DataGridViewLinkColumn dgvlcTemp = new DataGridViewLinkColumn();
                    dgvlcTemp.Name = "URL";
                    // The link column binds to the same data column through DataPropertyName and
                    // is appended last. dataGridView1_CellContentClick finds it by the name "URL".
                    dgvlcTemp.DataPropertyName = dataSet.Tables[0].Columns[6].ColumnName;
                    dataGridView1.Columns.RemoveAt(6);
                    dataGridView1.Columns.Add(dgvlcTemp);

                    dataGridView1.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
                    dataGridView1.ClearSelection();
                }
                // Runs after the using block, once the grid holds the new rows; its result in
                // intKinsiURLFlag is read by ReadAppLog2.
                SetCellColor();
            }
            catch (Exception ex) { ErrLog(ex); }
        }
        private void ReadAppLog2() {
            try {
                using (SqlConnection sqlConnection1 = new SqlConnection(strDBConnect)) {
                    sqlConnection1.Open();
                    DataSet dataSet = new DataSet();
                    SqlDataAdapter da = new SqlDataAdapter(strSQL2, sqlConnection1);
                    da.SelectCommand.Parameters.AddWithValue("@GUID", strGUID);
                    da.SelectCommand.Parameters.AddWithValue("@Start", dtDate);
                    da.SelectCommand.Parameters.AddWithValue("@End", dtDate.AddDays(1));
                    da.Fill(dataSet);
                    DataView dataView = new DataView(dataSet.Tables[0]);
                    dataView.AllowNew = false;
                    dataGridView2.Columns.Clear();
                    dataGridView2.DataSource = dataView;

                    //チェックボックス
                    DataGridViewCheckBoxColumn dgvcbcTemp = new DataGridViewCheckBoxColumn();
                    // Inserted at index 0, so the query's minutes and process-name columns move to
                    // indexes 1 and 2, which the indexes used here and in the checkbox handler
                    // depend on.
                    dataGridView2.Columns.Insert(0, dgvcbcTemp);

                    dataGridView2.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
                    // Minutes and process name are read-only; only the checkbox stays editable.
                    dataGridView2.Columns[1].ReadOnly = true;
                    dataGridView2.Columns[2].ReadOnly = true;

                    //TRUEで初期化 (チェックを外したアプリを非表示)
                    for (int i = 0; i < dataGridView2.BindingContext[dataGridView2.DataSource, dataGridView2.DataMember].Count; i++) {
                        // Every process starts ticked, which matches alHideApp being cleared by
                        // each caller before this runs.
                        dataGridView2[0, i].Value = true;
                    }
                }
                //禁止URL列のチェック
                {
                    DataGridViewCellStyle dgvcs = new DataGridViewCellStyle();
                    dgvcs.BackColor = Color.LightPink;

                    // Uses the value left by the ReadAppLog call just before this one; when any
                    // URL row matched, the iexplore row is highlighted as well.
                    if (intKinsiURLFlag == 1) {
                        for (int j = 0; j < dataGridView2.BindingContext[dataGridView2.DataSource, dataGridView2.DataMember].Count; j++) {
                            if (dataGridView2[2, j].Value.ToString().ToLower().Equals("iexplore")) {
                                dataGridView2[2, j].Style = dgvcs;
                            }
                        }
                    }

                    for (int j = 0; j < dataGridView2.BindingContext[dataGridView2.DataSource, dataGridView2.DataMember].Count; j++) {
                        for (int i = 0; i < alKinsiApp.Count; i++) {
                            if (dataGridView2[2, j].Value.ToString().ToLower().Equals(((String)alKinsiApp[i]).ToLower())) {
                                dataGridView2[2, j].Style = dgvcs;
                            }
                        }
                    }
                    dataGridView2.ClearSelection();
                    // Set only after the checkboxes are filled; an exception earlier in this
                    // method skips it and leaves checkbox edits ignored.
                    intLoad = 1;
                }
            }
            catch (Exception ex) { ErrLog(ex); }
        }

        //起動時
        private void AppLog_Load(object sender, EventArgs e) {
            try {
                // Defaults to today; the branches below replace it with the date of the owner's
                // current row, except mode 0 when intPCUsage1 is neither 1 nor 2.
                dtDate = DateTime.Today;
                // Each branch reads column 1 for the title and column 0 for the ID. The date
                // column differs by owner: column 2 for Form1 and PCUsage, column 4 for PrintLog
                // and Form1 in mode 6, and column 3 for FileLog.
                if (intMainOrPCUsage == 0) {
                    Text = "アプリケーション使用ログ [" + ((Form1)Owner).dataGrid1[1, ((Form1)Owner).dataGrid1.CurrentCell.RowIndex].Value.ToString() + "]";
                    strDBConnect = ((Form1)Owner).strDBConnect;
                    strGUID = ((Form1)Owner).dataGrid1[0, ((Form1)Owner).dataGrid1.CurrentCell.RowIndex].Value.ToString();
                    if (((Form1)Owner).intPCUsage1 == 1 || ((Form1)Owner).intPCUsage1 == 2) {
                        dtDate = DateTime.Parse(((Form1)Owner).dataGrid1[2, ((Form1)Owner).dataGrid1.CurrentCell.RowIndex].Value.ToString());
                        monthCalendar1.SelectionStart = dtDate;
                    }
                }
                else if (intMainOrPCUsage == 1) {
                    Text = "アプリケーション使用ログ [" + ((PCUsage)Owner).dataGridView1[1, ((PCUsage)Owner).dataGridView1.CurrentCell.RowIndex].Value.ToString() + "]";
                    strDBConnect = ((PCUsage)Owner).strDBConnect;
                    strGUID = ((PCUsage)Owner).dataGridView1[0, ((PCUsage)Owner).dataGridView1.CurrentCell.RowIndex].Value.ToString();
                    dtDate = DateTime.Parse(((PCUsage)Owner).dataGridView1[2, ((PCUsage)Owner).dataGridView1.CurrentCell.RowIndex].Value.ToString());
                    monthCalendar1.SelectionStart = dtDate;
                }
                else if (intMainOrPCUsage == 2) {
                    Text = "アプリケーション使用ログ [" + ((Form1)Owner).dataGrid1[1, ((Form1)Owner).dataGrid1.CurrentCell.RowIndex].Value.ToString() + "]";
                    strDBConnect = ((Form1)Owner).strDBConnect;
                    strGUID = ((Form1)Owner).dataGrid1[0, ((Form1)Owner).dataGrid1.CurrentCell.RowIndex].Value.ToString();
                    dtDate = DateTime.Parse(((Form1)Owner).dataGrid1[2, ((Form1)Owner).dataGrid1.CurrentCell.RowIndex].Value.ToString());
                    monthCalendar1.SelectionStart = dtDate;
                }
                else if (intMainOrPCUsage == 3) {
                    Text = "アプリケーション使用ログ [" + ((PrintLog)Owner).dataGridView1[1, ((PrintLog)Owner).dataGridView1.CurrentCell.RowIndex].Value.ToString() + "]";
                    strDBConnect = ((PrintLog)Owner).strDBConnect;
                    strGUID = ((PrintLog)Owner).dataGridView1[0, ((PrintLog)Owner).dataGridView1.CurrentCell.RowIndex].Value.ToString();
                    dtDate = DateTime.Parse(((PrintLog)Owner).dataGridView1[4, ((PrintLog)Owner).dataGridView1.CurrentCell.RowIndex].Value.ToString());
                    // .Date drops the time, so the query window starts at midnight of that day.
                    dtDate = dtDate.Date;
                    monthCalendar1.SelectionStart = dtDate;
                }
                else if (intMainOrPCUsage == 4) {
                    Text = "アプリケーション使用ログ [" + ((FileLog)Owner).dataGridView1[1, ((FileLog)Owner).dataGridView1.CurrentCell.RowIndex].Value.ToString() + "]";
                    strDBConnect = ((FileLog)Owner).strDBConnect;
                    strGUID = ((FileLog)Owner).dataGridView1[0, ((FileLog)Owner).dataGridView1.CurrentCell.RowIndex].Value.ToString();
                    dtDate = DateTime.Parse(((FileLog)Owner).dataGridView1[3, ((FileLog)Owner).dataGridView1.CurrentCell.RowIndex].Value.ToString());
                    dtDate = dtDate.Date;
                    monthCalendar1.SelectionStart = dtDate;
                }
                else if (intMainOrPCUsage == 5) {
                    Text = "アプリケーション使用ログ [" + ((Form1)Owner).dataGrid1[1, ((Form1)Owner).dataGrid1.CurrentCell.RowIndex].Value.ToString() + "]";
                    strDBConnect = ((Form1)Owner).strDBConnect;
                    strGUID = ((Form1)Owner).dataGrid1[0, ((Form1)Owner).dataGrid1.CurrentCell.RowIndex].Value.ToString();
                    dtDate = DateTime.Parse(((Form1)Owner).dataGrid1[2, ((Form1)Owner).dataGrid1.CurrentCell.RowIndex].Value.ToString());
                    dtDate = dtDate.Date;
                    monthCalendar1.SelectionStart = dtDate;
                }
                else if (intMainOrPCUsage == 6) {
                    Text = "アプリケーション使用ログ [" + ((Form1)Owner).dataGrid1[1, ((Form1)Owner).dataGrid1.CurrentCell.RowIndex].Value.ToString() + "]";
                    strDBConnect = ((Form1)Owner).strDBConnect;
                    strGUID = ((Form1)Owner).dataGrid1[0, ((Form1)Owner).dataGrid1.CurrentCell.RowIndex].Value.ToString();
                    dtDate = DateTime.Parse(((Form1)Owner).dataGrid1[4, ((Form1)Owner).dataGrid1.CurrentCell.RowIndex].Value.ToString());
                    dtDate = dtDate.Date;
                    monthCalendar1.SelectionStart = dtDate;
                }
                // Both lists are filled here only, once per form, and apply to every later reload
                // and sort.
                using (SqlConnection sqlConnection1 = new SqlConnection(strDBConnect)) {
                    sqlConnection1.Open();
                    //禁止URL
                    SqlDataReader sqldatareaderKinsiURL = new SqlCommand("SELECT URL FROM tb_KinsiURL", sqlConnection1).ExecuteReader();
                    while (sqldatareaderKinsiURL.Read()) {
                        alKinsiURL.Add(sqldatareaderKinsiURL.GetString(0));
                    }
                    sqldatareaderKinsiURL.Close();
                    //禁止アプリ
                    SqlDataReader sqldatareaderKinsiApp = new SqlCommand("SELECT AppName FROM tb_KinsiApp", sqlConnection1).ExecuteReader();
                    while (sqldatareaderKinsiApp.Read()) {
                        alKinsiApp.Add(sqldatareaderKinsiApp.GetString(0));
                    }
                    sqldatareaderKinsiApp.Close();
                }
                //SQL文
                alHideApp.Clear();
                // Mode 0 without intPCUsage1 1 or 2 leaves out the @End bound and lists everything
                // from today onward; every other mode limits both queries to one day.
                if (intMainOrPCUsage == 0) {
                    if (((Form1)Owner).intPCUsage1 == 1 || ((Form1)Owner).intPCUsage1 == 2) {
                        strSQL = "SELECT * FROM vw_AppLog WHERE [ﾕﾆｰｸID] = @GUID AND [使用開始] >= @Start AND [使用開始] < @End ORDER BY [使用開始] DESC";
                        strSQL2 = "SELECT SUM([分]) AS [分], [プロセス名] FROM vw_AppLog WHERE [ﾕﾆｰｸID] = @GUID AND [使用開始] >= @Start AND [使用開始] < @End GROUP BY [プロセス名] ORDER BY [分] DESC";
                    }
                    else {
                        strSQL = "SELECT * FROM vw_AppLog WHERE [ﾕﾆｰｸID] = @GUID AND [使用開始] >= @Start ORDER BY [使用開始] DESC";
                        strSQL2 = "SELECT SUM([分]) AS [分], [プロセス名] FROM vw_AppLog WHERE [ﾕﾆｰｸID] = @GUID AND [使用開始] >= @Start GROUP BY [プロセス名] ORDER BY [分] DESC";
                    }
                }
                else if (intMainOrPCUsage == 1
                      || intMainOrPCUsage == 2
                      || intMainOrPCUsage == 3
                      || intMainOrPCUsage == 4
                      || intMainOrPCUsage == 5
                      || intMainOrPCUsage == 6
                      ) {
                    strSQL = "SELECT * FROM vw_AppLog WHERE [ﾕﾆｰｸID] = @GUID AND [使用開始] >= @Start AND [使用開始] < @End ORDER BY [使用開始] DESC";
                    strSQL2 = "SELECT SUM([分]) AS [分], [プロセス名] FROM vw_AppLog WHERE [ﾕﾆｰｸID] = @GUID AND [使用開始] >= @Start AND [使用開始] < @End GROUP BY [プロセス名] ORDER BY [分] DESC";

                }

                // The order matters because ReadAppLog sets intKinsiURLFlag, which ReadAppLog2
                // reads.
                ReadAppLog();
                ReadAppLog2();
                //指定セル
                {
                    // Selects the detail row nearest the time the user picked in the owner. This
                    // always happens for modes 3, 4 and 6, and for modes 0 and 1 only when the
                    // owner's current column is 3 or higher.
                    if ((intMainOrPCUsage == 0 && ((Form1)Owner).dataGrid1.CurrentCell.ColumnIndex >= 3)
                        || (intMainOrPCUsage == 1 && ((PCUsage)Owner).dataGridView1.CurrentCell.ColumnIndex >= 3)
                        || intMainOrPCUsage == 3 || intMainOrPCUsage == 4
                        || intMainOrPCUsage == 6) {
                        if (intMainOrPCUsage == 0) {
                            dtDate = DateTime.Parse(((Form1)Owner).dataGrid1[2, ((Form1)Owner).dataGrid1.CurrentCell.RowIndex].Value.ToString());
                            // Each column after column 2 adds ten minutes to the row's date:
                            // column 3 gives +10 minutes and column 8 gives +60.
                            dtDate = dtDate.AddMinutes((((Form1)Owner).dataGrid1.CurrentCell.ColumnIndex - 2) * 10);
                        }
                        else if (intMainOrPCUsage == 1) {
                            dtDate = DateTime.Parse(((PCUsage)Owner).dataGridView1[2, ((PCUsage)Owner).dataGridView1.CurrentCell.RowIndex].Value.ToString());
                            dtDate = dtDate.AddMinutes((((PCUsage)Owner).dataGridView1.CurrentCell.ColumnIndex - 2) * 10);
                        }
                        else if (intMainOrPCUsage == 3) {
                            dtDate = DateTime.Parse(((PrintLog)Owner).dataGridView1[4, ((PrintLog)Owner).dataGridView1.CurrentCell.RowIndex].Value.ToString());
                        }
                        else if (intMainOrPCUsage == 4) {
                            dtDate = DateTime.Parse(((FileLog)Owner).dataGridView1[3, ((FileLog)Owner).dataGridView1.CurrentCell.RowIndex].Value.ToString());
                        }
                        else if (intMainOrPCUsage == 6) {
                            dtDate = DateTime.Parse(((Form1)Owner).dataGrid1[4, ((Form1)Owner).dataGrid1.CurrentCell.RowIndex].Value.ToString());
                        }
                        // Rows arrive in descending start time, so the first row whose start is at
                        // or before dtDate is the nearest earlier entry. It becomes current, and
                        // scrolling leaves up to three newer rows above it (a match at i = 5 shows
                        // from row 2). If no row matches, the last, oldest row is selected. An
                        // empty grid skips the loop.
                        for (int i = 0; i < dataGridView1.BindingContext[dataGridView1.DataSource, dataGridView1.DataMember].Count; i++) {
                            if (dtDate >= DateTime.Parse(dataGridView1[2, i].Value.ToString())) {
                                dataGridView1.CurrentCell = dataGridView1[2, i];
                                if (i == 0) { dataGridView1.FirstDisplayedScrollingRowIndex = i; break; }
                                else if (i == 1) { dataGridView1.FirstDisplayedScrollingRowIndex = i - 1; break; }
                                else if (i == 2) { dataGridView1.FirstDisplayedScrollingRowIndex = i - 2; break; }
                                else if (i >= 3) { dataGridView1.FirstDisplayedScrollingRowIndex = i - 3; break; }
                            }
                            if (i == dataGridView1.BindingContext[dataGridView1.DataSource, dataGridView1.DataMember].Count - 1) {
                                dataGridView1.CurrentCell = dataGridView1[2, i];
                                dataGridView1.FirstDisplayedScrollingRowIndex = i;
                                break;
                            }
                        }
                        // The time was only for finding the row; the checkboxes reload the whole day.
                        dtDate = dtDate.Date;
                    }
                }
            }
            catch (Exception ex) { ErrLog(ex); }
        }

        //アプリチェック
        private void dataGridView2_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            try {
                // ReadAppLog2 writes true into every checkbox, which raises CellValueChanged once
                // per row. intLoad stays 0 until that fill is done, so those writes do not trigger
                // a reload.
                if (intLoad == 0) { return; }
                // Only the checkbox column triggers a reload.
                if (e.ColumnIndex != 0) { return; }
                // Rebuilt from scratch on every change. With rows "a" and "b" unticked, the query
                // gains AND [プロセス名] != @App0 AND [プロセス名] != @App1, and alHideApp becomes {"a",
                // "b"} in the same order.
                strSQL = "SELECT * FROM vw_AppLog WHERE [ﾕﾆｰｸID] = @GUID AND [使用開始] >= @Start AND [使用開始] < @End ";
                alHideApp.Clear();
                for (int i = 0; i < dataGridView2.BindingContext[dataGridView2.DataSource, dataGridView2.DataMember].Count; i++) {
                    // The cast expects a bool; ReadAppLog2 filled every cell in this column with
                    // true.
                    if (!((bool)dataGridView2[0, i].Value)) {
                        strSQL = strSQL + "AND [プロセス名] != @App" + alHideApp.Count + " ";
                        alHideApp.Add(dataGridView2[2, i].Value.ToString());
                    }
                }
                strSQL = strSQL + " ORDER BY [使用開始] DESC";
                // Only the detail grid reloads; the totals grid keeps its rows and ticks.
                ReadAppLog();
            }
            catch (Exception ex) { ErrLog(ex); }
        }

        //日付選択
        private void monthCalendar1_DateSelected(object sender, DateRangeEventArgs e) {
            // Reset so that ReadAppLog2's re-ticking of every row does not fire reloads;
            // ReadAppLog2 sets it back to 1 when it finishes.
            intLoad = 0;
            // MaxSelectionCount is 1 in the designer, so e.Start is the one chosen day.
            dtDate = e.Start;
            // The fresh query text has no @App placeholders, so the hidden list must be emptied to
            // match; ReadAppLog2 re-ticks every process.
            alHideApp.Clear();
            strSQL = "SELECT * FROM vw_AppLog WHERE [ﾕﾆｰｸID] = @GUID AND [使用開始] >= @Start AND [使用開始] < @End ORDER BY [使用開始] DESC";
            strSQL2 = "SELECT SUM([分]) AS [分], [プロセス名] FROM vw_AppLog WHERE [ﾕﾆｰｸID] = @GUID AND [使用開始] >= @Start AND [使用開始] < @End GROUP BY [プロセス名] ORDER BY [分] DESC";
            ReadAppLog();
            ReadAppLog2();
        }

        //URL開く
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e) {
            // Opens the URL cell's trimmed value with the shell, but only when it parses as an
            // absolute http or https URI; any other value is ignored.
            try {
                // Clicks on the column header report row -1, and clicks on the row header report
                // column -1.
                if (e.RowIndex == -1) { return; }
                if (e.ColumnIndex == -1) { return; }
                if (dataGridView1.Columns[e.ColumnIndex].Name == "URL") {
                    Uri uri;
                    if (Uri.TryCreate(dataGridView1[e.ColumnIndex, e.RowIndex].Value.ToString().Trim(), UriKind.Absolute, out uri)
                        && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)) {
                        System.Diagnostics.Process.Start(uri.AbsoluteUri);
                    }
                }
            }
            catch (Exception ex) { ErrLog(ex); }
        }

        /// <summary>
        /// Gives the grid focus when the pointer enters it, then clears the selection that taking
        /// focus brings.
        /// </summary>
        private void dataGridView1_MouseEnter(object sender, EventArgs e) {
            dataGridView1.Select();
            dataGridView1.ClearSelection();
        }

        /// <summary>
        /// A checkbox click only marks the cell dirty. Committing it here raises CellValueChanged
        /// at once instead of when the cell loses focus, so each click reloads the detail grid.
        /// </summary>
        private void dataGridView2_CurrentCellDirtyStateChanged(object sender, EventArgs e) {
            try {
                //チェックボックスをクリックしたときのみ処理
                if (dataGridView2.CurrentCellAddress.X == 0) {
                    if (dataGridView2.IsCurrentCellDirty == true) {
                        dataGridView2.CommitEdit(DataGridViewDataErrorContexts.Commit);
                    }
                }
            }
            catch (Exception ex) { ErrLog(ex); }
        }

        /// <summary>
        /// Sorting changes which row sits at each position, so the colours are reapplied to the
        /// rows in their new order.
        /// </summary>
        private void dataGridView1_Sorted(object sender, EventArgs e) {
            SetCellColor();
        }
    }
}
