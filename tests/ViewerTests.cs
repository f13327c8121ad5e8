using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using viewer01;
using Xunit;

namespace Tests
{
    public class ViewerTests
    {
        [Fact]
        public void MainListOpensTheLog()
        {
            Db.Exec("DELETE tb_Basic");
            Db.Exec("INSERT tb_Basic VALUES(@p0, @p1, NULL, NULL)", "G1", "PC1");
            var form = new Form1();
            form.Show();
            Application.DoEvents();
            Assert.Equal("G1", form.dataGrid1[0, 0].Value);
        }
    }
}
