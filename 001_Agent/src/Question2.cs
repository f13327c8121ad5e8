using System;
using System.Windows.Forms;

namespace Agent {
    /// <summary>
    /// アンケート (選択回答)
    /// </summary>
    public partial class Question2 : Form {
        private int intIndex;

        public Question2(int index, string category, string[,] choices) {
            InitializeComponent();
            intIndex = index;
            labelCategory.Text = category;
            //空白でない選択肢
            for (int j = 0; j < 16; j++) {
                // Blank or whitespace-only choices are skipped, so list positions need not match
                // column positions. The stored answer is the choice text.
                if (!choices[index, j].Trim().Equals("")) {
                    comboBoxAnswer.Items.Add(choices[index, j]);
                }
            }
        }

        //回答
        private void buttonOK_Click(object sender, EventArgs e) {
            ((Form1)Owner).strAnswerResult[intIndex] = comboBoxAnswer.Text;
            Close();
        }
    }
}
