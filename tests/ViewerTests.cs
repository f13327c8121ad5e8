using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using viewer01;
using Xunit;

namespace Tests
{
    // The viewer's windows as a user opens them, on PC1 (G1): today's entries, a day D with its
    // next day's midnight, another PC, a banned URL host and a banned app (in another case).
    public class ViewerTests
    {
        /// <summary>
        /// D's log holds notepad at 0:00 (4 minutes), excel at 12:00 (10) and notepad at 12:30 (6).
        /// Excel at D+1 0:00 (2) belongs to the next day.
        /// </summary>
        static readonly DateTime D = new DateTime(2026, 1, 5);

        public ViewerTests()
        {
            Db.Exec("DELETE tb_Basic");
            Db.Exec("INSERT tb_Basic VALUES('G1', 'PC1', NULL, NULL)");
            Db.Exec("DELETE tb_AppLog");
            // Today's PC1 log is iexplore 9:00, notepad 9:30 and Game 10:00. The notepad entry
            // five minutes before midnight is yesterday's, and G2's entry belongs to another PC.
            var rows = new object[][] {
                new object[] { "G1", DateTime.Today.AddHours(9), 15, "iexplore", "http://www.bad.example.com/x" },
                new object[] { "G1", DateTime.Today.AddHours(9.5), 5, "notepad", "ftp://files.example.org/" },
                new object[] { "G1", DateTime.Today.AddHours(10), 7, "Game", "https://ok.example.org/bad.example" },
                new object[] { "G1", DateTime.Today.AddMinutes(-5), 3, "notepad", "" },
                new object[] { "G2", DateTime.Today.AddHours(11), 1, "other", "" },
                new object[] { "G1", D, 4, "notepad", "" },
                new object[] { "G1", D.AddHours(12), 10, "excel", "" },
                new object[] { "G1", D.AddHours(12.5), 6, "notepad", "" },
                new object[] { "G1", D.AddDays(1), 2, "excel", "" } };
            foreach (var row in rows) Db.Exec("INSERT tb_AppLog VALUES(@p0, 'PC1', @p1, @p2, @p3, 'title', @p4)", row);
            Db.Exec("DELETE tb_KinsiURL");
            Db.Exec("INSERT tb_KinsiURL VALUES('bad.example')");
            Db.Exec("DELETE tb_KinsiApp");
            // Upper case, against "Game" in the log.
            Db.Exec("INSERT tb_KinsiApp VALUES('GAME')");
        }

        static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        /// <summary>
        /// GetMethod by name alone throws AmbiguousMatchException if the handler is overloaded.
        /// </summary>
        static void Call(object o, string name, params object[] args) => o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        static bool Pink(DataGridViewCell cell) => cell.Style.BackColor == Color.LightPink;
        static DataGridView Log(AppLog log) => Field<DataGridView>(log, "dataGridView1");
        static DataGridView Apps(AppLog log) => Field<DataGridView>(log, "dataGridView2");
        /// <summary>
        /// A null cell value throws here.
        /// </summary>
        static string[] Column(DataGridView grid, int column) => grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[column].Value.ToString()).ToArray();

        // A double-click on a cell of a window's grid, as the user does it; returns the log it opens.
        static AppLog DoubleClick(Form owner, DataGridView grid, int row, int column)
        {
            // The owner is shown so that the window it opens appears in OwnedForms.
            owner.Show();
            Application.DoEvents();
            // CurrentCell is set to the clicked cell, as a real double-click would do.
            grid.CurrentCell = grid[column, row];
            Call(owner, grid.Name + "_CellDoubleClick", grid, new DataGridViewCellEventArgs(column, row));
            Application.DoEvents();
            return owner.OwnedForms.OfType<AppLog>().Last();
        }

        static AppLog MainLog()
        {
            var main = new viewer01.Form1();
            main.Show();
            Application.DoEvents();
            Assert.Equal(new[] { "G1", "PC1" }, new[] { main.dataGrid1[0, 0].Value, main.dataGrid1[1, 0].Value });
            return DoubleClick(main, main.dataGrid1, 0, 1);
        }

        [Fact]
        public void MainListShowsThePcsLogFromTodayWithBannedEntriesPink()
        {
            var log = MainLog();
            Assert.Contains("[PC1]", log.Text);
            var grid = Log(log);
            // Newest first: Game 10:00, notepad 9:30, iexplore 9:00.
            Assert.Equal(new[] { "Game", "notepad", "iexplore" }, Column(grid, 4));
            Assert.IsType<DataGridViewLinkColumn>(grid.Columns["URL"]);
            // Banned URL: the host only; banned app: either case.
            Assert.Equal(new[] { false, false, true }, grid.Rows.Cast<DataGridViewRow>().Select(r => Pink(r.Cells[6])));
            Assert.Equal(new[] { true, false, false }, grid.Rows.Cast<DataGridViewRow>().Select(r => Pink(r.Cells[4])));
            var apps = Apps(log);
            // Minutes per app, largest first. An app with a banned entry has a pink name.
            Assert.Equal(new[] { "15", "7", "5" }, Column(apps, 1));
            Assert.Equal(new[] { true, true, false }, apps.Rows.Cast<DataGridViewRow>().Select(r => Pink(r.Cells[2])));
        }

        [Fact]
        public void PcUsageSlotOpensThatDayAtTheSlot()
        {
            var usage = new PCUsage { strDBConnect = Db.Connect };
            usage.Show();
            Application.DoEvents();
            var grid = usage.dataGridView1;
            int row = grid.Rows.Cast<DataGridViewRow>().Single(r => (DateTime)r.Cells[2].Value == D).Index;
            // Column 3 + n is the n-th ten-minute slot of the day. Column 3 is 0:00 with 4
            // minutes, not the next day's 2; 3 + 72 is 12:00 and 3 + 75 is 12:30.
            Assert.Equal(new object[] { "G1", "PC1", 4, 10, 6 }, new[] { grid[0, row].Value, grid[1, row].Value, grid[3, row].Value, grid[3 + 72, row].Value, grid[3 + 75, row].Value });
            // 12:10 to 12:20: the last entry that started by 12:20 is excel at 12:00.
            var log = DoubleClick(usage, grid, row, 3 + 73);
            Assert.Equal(new[] { "notepad", "excel", "notepad" }, Column(Log(log), 4));
            // Rows run newest first, so row 1 is excel at 12:00.
            Assert.Equal(1, Log(log).CurrentCell.RowIndex);
            // Unticking an app reloads that whole day, not the day from the slot on.
            var apps = Apps(log);
            apps[0, apps.Rows.Cast<DataGridViewRow>().Single(r => r.Cells[2].Value.Equals("excel")).Index].Value = false;
            Assert.Equal(new[] { "notepad", "notepad" }, Column(Log(log), 4));
        }

        [Fact]
        public void PrintAndFileLogsOpenThatDayAtTheirTime()
        {
            Db.Exec("DELETE tb_PrintLog");
            // 12:10 is after excel starts at 12:00, so row 1 is expected to be current.
            Db.Exec("INSERT tb_PrintLog VALUES('G1', 'PC1', 'printer', 'doc', @p0, 1)", D.AddHours(12).AddMinutes(10));
            Db.Exec("DELETE tb_FileLog");
            Db.Exec("INSERT tb_FileLog VALUES('G1', 'PC1', 'copy', @p0, 'a.txt')", D.AddHours(12).AddMinutes(45));
            var print = new PrintLog { strDBConnect = Db.Connect };
            print.Show();
            Application.DoEvents();
            Assert.Equal(1, Log(DoubleClick(print, print.dataGridView1, 0, 0)).CurrentCell.RowIndex);
            var file = new FileLog { strDBConnect = Db.Connect };
            file.Show();
            Application.DoEvents();
            var log = DoubleClick(file, file.dataGridView1, 0, 0);
            Assert.Equal(new[] { "notepad", "excel", "notepad" }, Column(Log(log), 4));
            // 12:45 is after the newest row, notepad at 12:30, so row 0 is current.
            Assert.Equal(0, Log(log).CurrentCell.RowIndex);
        }

        [Fact]
        public void UntickedAppsLeaveTheLogAndComeBack()
        {
            var log = MainLog();
            var apps = Apps(log);
            // By minutes, rows 0 and 2 of the app list are iexplore (15) and notepad (5).
            apps[0, 0].Value = false;
            apps[0, 2].Value = false;
            Assert.Equal(new[] { "Game" }, Column(Log(log), 4));
            apps[0, 2].Value = true;
            // A re-ticked app comes back in its time order.
            Assert.Equal(new[] { "Game", "notepad" }, Column(Log(log), 4));
        }

        [Fact]
        public void AnotherDayShowsThatDaysLogAndMinutes()
        {
            var log = MainLog();
            Call(log, "monthCalendar1_DateSelected", null, new DateRangeEventArgs(D, D));
            Assert.Equal(new[] { "notepad", "excel", "notepad" }, Column(Log(log), 4));
            // notepad 4 + 6 = 10 and excel 10. The next day's 2 minutes are not counted.
            Assert.Equal(new[] { "10", "10" }, Column(Apps(log), 1));
        }

        [Fact]
        public void ClicksOnOtherTextOrAHeaderOpenNothing()
        {
            var log = MainLog();
            var grid = Log(log);
            int url = grid.Columns["URL"].Index;
            // An attempt to open would end in ErrLog's message box, a window of its own.
            Call(log, "dataGridView1_CellContentClick", grid, new DataGridViewCellEventArgs(url, 1));
            Call(log, "dataGridView1_CellContentClick", grid, new DataGridViewCellEventArgs(url, -1));
            Call(log, "dataGridView1_CellContentClick", grid, new DataGridViewCellEventArgs(4, 2));
            // Any other open form means something was opened.
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => !(f is AppLog || f is viewer01.Form1 || f is PCUsage || f is PrintLog || f is FileLog));
        }

        [Fact]
        public void SortingKeepsPinkCellsOnTheirRows()
        {
            var grid = Log(MainLog());
            // Pink is expected to follow the rows, not stay at fixed row positions.
            grid.Sort(grid.Columns[4], ListSortDirection.Ascending);
            Assert.Equal(new[] { "Game", "iexplore", "notepad" }, Column(grid, 4));
            Assert.Equal(new[] { false, true, false }, grid.Rows.Cast<DataGridViewRow>().Select(r => Pink(r.Cells[6])));
            Assert.Equal(new[] { true, false, false }, grid.Rows.Cast<DataGridViewRow>().Select(r => Pink(r.Cells[4])));
        }
    }
}
