using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace viewer01 {
    public partial class PCUsage : Form {
        public string strDBConnect = "";

        public PCUsage() {
            InitializeComponent();
        }

        //起動時
        private void PCUsage_Load(object sender, EventArgs e) {
            // One row per PC and day: GUID, computer name, date, then one column per 10-minute slot
            // from 00:00 (column 3 is 00:00 to 00:10, as AppLog adds (column - 2) * 10 minutes),
            // holding the minutes of the entries that start in that slot.
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("GUID", typeof(string));
            dataTable.Columns.Add("コンピュータ名", typeof(string));
            dataTable.Columns.Add("日付", typeof(DateTime));
            // 144 slots of 10 minutes cover one day, so the slot columns are 3 to 146. The fixed
            // date only supplies the HH:mm header text.
            for (int i = 0; i < 144; i++) {
                dataTable.Columns.Add(new DateTime(2000, 1, 1).AddMinutes(i * 10).ToString("HH:mm"), typeof(int));
            }
            Dictionary<string, DataRow> dicRow = new Dictionary<string, DataRow>();
            using (SqlConnection sqlConnection1 = new SqlConnection(strDBConnect)) {
                sqlConnection1.Open();
                SqlDataReader dataReader = new SqlCommand("SELECT [ﾕﾆｰｸID], [ｺﾝﾋﾟｭｰﾀ名], [使用開始], [分] FROM vw_AppLog ORDER BY [使用開始] DESC, [ｺﾝﾋﾟｭｰﾀ名]", sqlConnection1).ExecuteReader();
                while (dataReader.Read()) {
                    DateTime dtStart = dataReader.GetDateTime(2);
                    // Rows are keyed by GUID and start day, so an entry running past midnight
                    // counts wholly on its start day.
                    string strKey = dataReader.GetString(0) + " " + dtStart.Date.ToString("yyyyMMdd");
                    if (!dicRow.ContainsKey(strKey)) {
                        dicRow[strKey] = dataTable.Rows.Add(dataReader.GetString(0), dataReader.IsDBNull(1) ? "" : dataReader.GetString(1), dtStart.Date);
                    }
                    // A start at 09:35 is 575 minutes into the day. That is slot 57, which is
                    // column 60, headed 09:30.
                    int intColumn = 3 + (int)(dtStart - dtStart.Date).TotalMinutes / 10;
                    DataRow dataRow = dicRow[strKey];
                    // An empty cell means no entry yet. Cells hold summed minutes, so one can
                    // exceed 10 when entries outlast their slot.
                    dataRow[intColumn] = (dataRow.IsNull(intColumn) ? 0 : (int)dataRow[intColumn]) + dataReader.GetInt32(3);
                }
                dataReader.Close();
            }
            DataView dataView = new DataView(dataTable);
            dataView.AllowNew = false;
            dataGridView1.DataSource = dataView;
            dataGridView1.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        //その日のアプリケーション使用ログ
        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
            if (e.RowIndex < 0) { return; }
            AppLog appLog = new AppLog(1);
            appLog.Show(this);
        }
    }
}
