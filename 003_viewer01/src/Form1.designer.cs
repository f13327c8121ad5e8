namespace viewer01 {
    partial class Form1 {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のすべてのリソースをクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonPCUsage = new System.Windows.Forms.Button();
            this.buttonPrintLog = new System.Windows.Forms.Button();
            this.buttonFileLog = new System.Windows.Forms.Button();
            this.dataGrid1 = new System.Windows.Forms.DataGridView();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.buttonPCUsage);
            this.flowLayoutPanel1.Controls.Add(this.buttonPrintLog);
            this.flowLayoutPanel1.Controls.Add(this.buttonFileLog);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(800, 29);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // buttonPCUsage
            // 
            this.buttonPCUsage.AutoSize = true;
            this.buttonPCUsage.Name = "buttonPCUsage";
            this.buttonPCUsage.TabIndex = 0;
            this.buttonPCUsage.Text = "PC使用状況";
            this.buttonPCUsage.Click += new System.EventHandler(this.buttonPCUsage_Click);
            // 
            // buttonPrintLog
            // 
            this.buttonPrintLog.AutoSize = true;
            this.buttonPrintLog.Name = "buttonPrintLog";
            this.buttonPrintLog.TabIndex = 1;
            this.buttonPrintLog.Text = "印刷ログ";
            this.buttonPrintLog.Click += new System.EventHandler(this.buttonPrintLog_Click);
            // 
            // buttonFileLog
            // 
            this.buttonFileLog.AutoSize = true;
            this.buttonFileLog.Name = "buttonFileLog";
            this.buttonFileLog.TabIndex = 2;
            this.buttonFileLog.Text = "ファイルログ";
            this.buttonFileLog.Click += new System.EventHandler(this.buttonFileLog_Click);
            // 
            // dataGrid1
            // 
            this.dataGrid1.AllowUserToAddRows = false;
            this.dataGrid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid1.GridColor = System.Drawing.Color.LightGray;
            this.dataGrid1.Location = new System.Drawing.Point(0, 29);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.ReadOnly = true;
            this.dataGrid1.RowHeadersWidth = 10;
            this.dataGrid1.RowTemplate.Height = 21;
            this.dataGrid1.Size = new System.Drawing.Size(800, 571);
            this.dataGrid1.TabIndex = 1;
            this.dataGrid1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGrid1_CellDoubleClick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.dataGrid1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "Form1";
            this.Text = "viewer01";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button buttonPCUsage;
        private System.Windows.Forms.Button buttonPrintLog;
        private System.Windows.Forms.Button buttonFileLog;
        public System.Windows.Forms.DataGridView dataGrid1;
    }
}
