using System;
using System.Windows.Forms;

namespace Agent {
    /// <summary>
    /// アンケート (自由回答)
    /// </summary>
    public partial class Question1 : Form {
        private int intIndex;

        /// <summary>
        /// The index is this dialog's slot in the owner's strAnswerResult, so it must be 0 to 7.
        /// </summary>
        public Question1(int index, string category) {
            InitializeComponent();
            intIndex = index;
            labelCategory.Text = category;
        }

        //回答
        private void buttonOK_Click(object sender, EventArgs e) {
            ((Form1)Owner).strAnswerResult[intIndex] = textBoxAnswer.Text;
            // Closing the dialog any other way leaves this category's answer unchanged.
            Close();
        }
    }
}
