using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using PacketDotNet;
using SharpPcap;
using Xunit;

namespace Tests
{
    // Each test builds Form1 as Program does (settings from the tests' App.config: GUID PC-TEST,
    // capture on eamvethA) and runs a job as the timer or the capture does.
    public class AgentTests : IDisposable
    {
        readonly Agent.Form1 agent;

        public AgentTests()
        {
            // Packets sent on eamvethB arrive on eamvethA, where Form1 captures. The pair is made
            // only when it is missing, so a rerun does not fail Run's exit-code check.
            Db.Run("sh", "-c \"ip link show eamvethA >/dev/null 2>&1 || (ip link add eamvethA type veth peer name eamvethB && ip link set eamvethA up && ip link set eamvethB up)\"");
            Db.Exec("DELETE tb_ZyogaiPC");
            // 02000000000E, listed here, is expected never to reach tb_KanrigaiNew.
            Db.Exec("INSERT tb_ZyogaiPC VALUES('02000000000E')");
            agent = new Agent.Form1();
        }

        public void Dispose()
        {
            ((ICaptureDevice)Field("device")).Close();
            agent.Dispose();
        }

        /// <summary>
        /// A renamed field makes GetField return null, and this line then throws
        /// NullReferenceException.
        /// </summary>
        object Field(string name) => typeof(Agent.Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(agent);
        /// <summary>
        /// Finds only non-public instance methods with no parameters. An exception thrown by the
        /// job comes back wrapped in TargetInvocationException.
        /// </summary>
        void Call(string name) => typeof(Agent.Form1).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(agent, null);
        /// <summary>
        /// Reads Data0 to Data7 of the PC-TEST row, one per FieldNumber 1 to 8. A NULL column would
        /// fail the cast to string, so every slot must be written, with unused ones as "".
        /// </summary>
        static string[] Data(string table) => Enumerable.Range(0, 8).Select(i => (string)Db.Scalar("SELECT Data" + i + " FROM " + table + " WHERE GUID = 'PC-TEST'")).ToArray();
        static int Count(string sql, params object[] values) => (int)Db.Scalar(sql, values);

        static void Arp(ILiveDevice device, string mac, string sender)
        {
            var ethernet = new EthernetPacket(PhysicalAddress.Parse(mac), PhysicalAddress.Parse("FFFFFFFFFFFF"), EthernetType.Arp);
            ethernet.PayloadPacket = new ArpPacket(ArpOperation.Request, PhysicalAddress.Parse("000000000000"), IPAddress.Parse("192.0.2.1"), PhysicalAddress.Parse(mac), IPAddress.Parse(sender));
            device.SendPacket(ethernet);
        }

        [Fact]
        public void ArpFromUnmanagedDevicesIsRecordedOncePerHour()
        {
            Db.Exec("DELETE tb_KanrigaiNew");
            // B was last seen two hours ago and C ten minutes ago. B is therefore expected to get
            // a second row and C none, giving counts of 2 and 1 below.
            Db.Exec("INSERT tb_KanrigaiNew (DetectTime, MACAddress) VALUES(@p0, '02000000000B')", DateTime.Now.AddHours(-2));
            Db.Exec("INSERT tb_KanrigaiNew (DetectTime, MACAddress) VALUES(@p0, '02000000000C')", DateTime.Now.AddMinutes(-10));
            var sender = CaptureDeviceList.Instance.First(d => d.Name == "eamvethB");
            sender.Open();
            // A comes twice and is recorded once. E is kept out by tb_ZyogaiPC.
            foreach (var mac in new[] { "02000000000A", "02000000000E", "02000000000B", "02000000000C", "02000000000A" })
                Arp(sender, mac, "192.0.2.10");
            Arp(sender, "02000000000F", "0.0.0.0");
            // D is sent last. Its row, waited for up to 100 × 100 ms = 10 s, is taken as the sign
            // that the earlier packets were handled.
            Arp(sender, "02000000000D", "192.0.2.13");
            for (int i = 0; i < 100 && Count("SELECT COUNT(*) FROM tb_KanrigaiNew WHERE MACAddress = '02000000000D'") == 0; i++) Thread.Sleep(100);
            sender.Close();

            // ComputerName is expected to hold the sender IP itself, and DetectorComputerName the
            // capturing host.
            Assert.Equal(1, Count("SELECT COUNT(*) FROM tb_KanrigaiNew WHERE MACAddress = '02000000000A' AND IPAddress = '192.0.2.10' AND ComputerName = '192.0.2.10' AND DetectorComputerName = @p0", Dns.GetHostName()));
            Assert.Equal(0, Count("SELECT COUNT(*) FROM tb_KanrigaiNew WHERE MACAddress IN ('02000000000E', '02000000000F')"));
            Assert.Equal(2, Count("SELECT COUNT(*) FROM tb_KanrigaiNew WHERE MACAddress = '02000000000B'"));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM tb_KanrigaiNew WHERE MACAddress = '02000000000C'"));
            // alSyadan holds "MAC senderIP targetIP" once per MAC, in arrival order. C is in it
            // even though it got no new row; E and F are not.
            Assert.Equal(new[] { "02000000000A 192.0.2.10 192.0.2.1", "02000000000B 192.0.2.10 192.0.2.1", "02000000000C 192.0.2.10 192.0.2.1", "02000000000D 192.0.2.13 192.0.2.1" },
                ((ArrayList)Field("alSyadan")).Cast<string>().ToArray());
        }

        [Fact]
        public void RegistryValuesOfSwitchedOnTablesAreStored()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\EamTest")) key.SetValue("Version", "1.2.3");
            Db.Exec("DELETE tb_RegistryOnOff");
            // Table 1 is switched on with ○ and table 2 off with ×, so tb_RegistryData2 must stay
            // empty.
            Db.Exec("INSERT tb_RegistryOnOff VALUES(1, N'○'), (2, N'×')");
            Db.Exec("DELETE tb_RegistrySet1");
            // The rows give a present value, a missing value, a missing key, and a hive written as
            // HKCU, which is expected to yield "".
            Db.Exec(@"INSERT tb_RegistrySet1 VALUES(1, 'a', 'HKEY_CURRENT_USER', 'Software\EamTest', 'Version'), (2, 'b', 'HKEY_CURRENT_USER', 'Software\EamTest', 'Nothing'),
                (3, 'c', 'HKEY_CURRENT_USER', 'Software\EamNoSuchKey', 'Version'), (4, 'd', 'HKCU', 'Software\EamTest', 'Version')");
            Db.Exec("DELETE tb_RegistrySet2");
            Db.Exec(@"INSERT tb_RegistrySet2 VALUES(1, 'a', 'HKEY_CURRENT_USER', 'Software\EamTest', 'Version')");
            Db.Exec("DELETE tb_RegistryData2");

            Call("GetRegistry");

            Assert.Equal(new[] { "1.2.3", "データなし", "キーなし", "", "", "", "", "" }, Data("tb_RegistryData1"));
            Assert.Equal(0, Count("SELECT COUNT(*) FROM tb_RegistryData2"));
        }

        // Switches table 1 of a collection on, fills its set with rows (files as @p0, @p1 …), runs the job.
        string[] Collect(string kind, string rows, params object[] files)
        {
            Db.Exec("DELETE tb_" + kind + "OnOff");
            Db.Exec("INSERT tb_" + kind + "OnOff VALUES(1, '1')");
            Db.Exec("DELETE tb_" + kind + "Set1");
            // The files bind in order as @p0, @p1 …, and the rows refer to them by those names.
            Db.Exec("INSERT tb_" + kind + "Set1 VALUES" + rows, files);
            // The job is found by the name "Get" + kind and must take no parameters.
            Call("Get" + kind);
            return Data("tb_" + kind + "Data1");
        }

        [Fact]
        public void FileVersionsAreStored()
        {
            string exe = typeof(Agent.Form1).Assembly.Location;
            // A file with no version resource is stored as "", beside the other values.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "collect.tmp");
            File.WriteAllText(file, "");
            // An empty path is stored as "", the same as a file with no version resource.
            Assert.Equal(new[] { "1.0.0.0", "ファイルなし", "", "", "", "", "", "" },
                Collect("FileVersion", "(1, 'a', @p0), (2, 'b', '/nonexistent/a.dll'), (3, 'c', ''), (4, 'd', @p1)", exe, file));
        }

        [Fact]
        public void FileUpdateTimesAreStored()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "collect.tmp");
            File.WriteAllText(file, "");
            File.SetLastWriteTime(file, new DateTime(2020, 5, 6, 7, 8, 9));
            // The time is stored as DateTime.ToString() in the culture of the test process.
            Assert.Equal(new[] { new DateTime(2020, 5, 6, 7, 8, 9).ToString(), "ファイルなし", "", "", "", "", "", "" },
                Collect("FileUpdate", "(1, 'a', @p0), (2, 'b', '/nonexistent/b.txt')", file));
        }

        [Fact]
        public void IniValuesAreStored()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "collect.tmp");
            // Mixed \n and \r\n endings, a comment line, spaces around key and value, and a quoted
            // value. Key under [Other] must not be read.
            File.WriteAllText(file, "[Other]\nKey=no\n[Main]\r\n ; comment\r\n key = 値 \r\nQuoted=\"a b\"\r\n");
            // Section and key match regardless of case ('main', 'KEY'). A missing key gives "",
            // and a missing file gives ファイルなし.
            Assert.Equal(new[] { "値", "a b", "", "ファイルなし", "", "", "", "" },
                Collect("INIFile", "(1, 'a', @p0, 'main', 'KEY'), (2, 'b', @p0, 'Main', 'Quoted'), (3, 'c', @p0, 'Main', 'Missing'), (4, 'd', '/nonexistent/c.ini', 'Main', 'Key')", file));
        }

        // Answers each modal window as it appears, in order, from the message loop of the dialogs.
        static void Answer(params Action<Form>[] steps)
        {
            // A Forms timer ticks on the UI thread, so it keeps firing inside a dialog's
            // ShowDialog loop. Answer must therefore be called before the job that opens the
            // dialogs.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            Form last = null;
            int step = 0;
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                // last stops a window that stays visible from also receiving the next step.
                if (form == null || form == last || step >= steps.Length) return;
                last = form;
                steps[step++](form);
                if (step == steps.Length) timer.Stop();
            };
            timer.Start();
        }

        /// <summary>
        /// Setting DialogResult closes a modal form with that result.
        /// </summary>
        static void Click(Form form, DialogResult result) => form.DialogResult = result;

        static void Set(Form form, string control, string text)
        {
            var found = form.Controls.Find(control, true)[0];
            // A ComboBox is set through SelectedItem, so text must be one of its items.
            if (found is ComboBox) ((ComboBox)found).SelectedItem = text; else found.Text = text;
            ((Button)form.Controls.Find("buttonOK", true)[0]).PerformClick();
        }

        static void Questionnaire()
        {
            Db.Exec("DELETE tb_QuestionTask");
            // Only PC-TEST's task is expected to run; OTHER's task stays ×.
            Db.Exec("INSERT tb_QuestionTask VALUES(1, 'PC-TEST', '1', N'×'), (2, 'OTHER', '1', N'×')");
            Db.Exec("DELETE tb_QuestionSet1");
            var blank = string.Concat(Enumerable.Repeat(", ''", 16));
            // The rows go in out of FieldNumber order, yet the dialogs come in FieldNumber order.
            Db.Exec("INSERT tb_QuestionSet1 (FieldNumber, FieldName, Category) VALUES(1, 'a', N'年代')");
            // Rows 3 and 4 open no window and leave their slots as "".
            Db.Exec("INSERT tb_QuestionSet1 VALUES(3, 'c', ''" + blank + "), (4, 'd', N'出ない'" + blank + ")");
            // The blank choice between the two options is expected to be left out of the combo.
            Db.Exec("INSERT tb_QuestionSet1 VALUES(2, 'b', 'OS', 'Windows 10', '', 'Windows 11'" + string.Concat(Enumerable.Repeat(", ''", 13)) + ")");
            Db.Exec("DELETE tb_QuestionData1");
        }

        [Fact]
        public void QuestionnaireAnswersAreStored()
        {
            Questionnaire();
            // The steps are: Yes to the opening question, a text answer for field 1, a choice for
            // field 2, then OK to close.
            Answer(f => Click(f, DialogResult.Yes),
                f => Set(f, "textBoxAnswer", "30代"),
                f => { Assert.Equal(new object[] { "Windows 10", "Windows 11" }, ((ComboBox)f.Controls.Find("comboBoxAnswer", true)[0]).Items.Cast<object>()); Set(f, "comboBoxAnswer", "Windows 11"); },
                f => Click(f, DialogResult.OK));
            Call("GetQuestion");
            Assert.Equal(new[] { "30代", "Windows 11", "", "", "", "", "", "" }, Data("tb_QuestionData1"));
            // ○ marks the task as done.
            Assert.Equal("○", Db.Scalar("SELECT Completed FROM tb_QuestionTask WHERE TaskID = 1"));
            Assert.Equal("×", Db.Scalar("SELECT Completed FROM tb_QuestionTask WHERE TaskID = 2"));
        }

        [Fact]
        public void QuestionnaireDeclinedStaysPending()
        {
            Questionnaire();
            Answer(f => Click(f, DialogResult.No));
            Call("GetQuestion");
            Assert.Equal(0, Count("SELECT COUNT(*) FROM tb_QuestionData1"));
            // A declined task stays × and stores nothing.
            Assert.Equal("×", Db.Scalar("SELECT Completed FROM tb_QuestionTask WHERE TaskID = 1"));
        }
    }
}
