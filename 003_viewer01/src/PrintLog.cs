using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace viewer01 {
    public partial class PrintLog : Form {
        public string strDBConnect = "";

        public PrintLog() {
            InitializeComponent();
        }

        //起動時
        private void PrintLog_Load(object sender, EventArgs e) {
            using (SqlConnection sqlConnection1 = new SqlConnection(strDBConnect)) {
                sqlConnection1.Open();
                DataSet dataSet = new DataSet();
                // AppLog reads the GUID from column 0, the computer name from 1 and the time from 4.
                SqlDataAdapter da = new SqlDataAdapter("SELECT * FROM tb_PrintLog ORDER BY PrintTime DESC", sqlConnection1);
                da.Fill(dataSet);
                DataView dataView = new DataView(dataSet.Tables[0]);
                dataView.AllowNew = false;
                dataGridView1.DataSource = dataView;
                dataGridView1.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            }
        }

        //その日のアプリケーション使用ログ
        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
            // Header-row double-clicks have RowIndex -1 and are ignored.
            if (e.RowIndex < 0) { return; }
            AppLog appLog = new AppLog(3);
            appLog.Show(this);
        }
    }
}
