using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace viewer01 {
    public partial class Form1 : Form {
        public string strDBConnect = "";
        // AppLog reads column 2 as a date when this is 1 or 2; this list has no such column, so it stays 0.
        public int intPCUsage1 = 0;

        public Form1() {
            InitializeComponent();
        }

        //起動時
        private void Form1_Load(object sender, EventArgs e) {
            strDBConnect = ConfigurationManager.AppSettings["DBConnect"];
            using (SqlConnection sqlConnection1 = new SqlConnection(strDBConnect)) {
                sqlConnection1.Open();
                DataSet dataSet = new DataSet();
                // AppLog reads the GUID from column 0 and the computer name from column 1.
                SqlDataAdapter da = new SqlDataAdapter("SELECT GUID AS [GUID], ComputerName AS [コンピュータ名] FROM tb_Basic ORDER BY ComputerName", sqlConnection1);
                da.Fill(dataSet);
                DataView dataView = new DataView(dataSet.Tables[0]);
                dataView.AllowNew = false;
                dataGrid1.DataSource = dataView;
                dataGrid1.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            }
        }

        //PCのアプリケーション使用ログ
        private void dataGrid1_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
            if (e.RowIndex < 0) { return; }
            AppLog appLog = new AppLog(0);
            appLog.Show(this);
        }

        private void buttonPCUsage_Click(object sender, EventArgs e) {
            PCUsage pcUsage = new PCUsage();
            pcUsage.strDBConnect = strDBConnect;
            pcUsage.Show(this);
        }

        private void buttonPrintLog_Click(object sender, EventArgs e) {
            PrintLog printLog = new PrintLog();
            printLog.strDBConnect = strDBConnect;
            printLog.Show(this);
        }

        private void buttonFileLog_Click(object sender, EventArgs e) {
            FileLog fileLog = new FileLog();
            fileLog.strDBConnect = strDBConnect;
            fileLog.Show(this);
        }
    }
}
