/*
 * Sets up the agent form and holds the state its partial parts share: the connection string, this
 * PC's GUID, host name and first non-loopback IPv4 address, the excluded MAC list and the answer
 * array. The constructor loads these settings, starts promiscuous packet capture on the configured
 * device and starts a timer. On each tick, the timer runs the registry, file-version, file-update,
 * INI and questionnaire collectors in that order. Each captured ARP packet from a non-excluded
 * sender is recorded in memory and inserted into tb_KanrigaiNew at most once per hour per MAC.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Net;
using SharpPcap;
using PacketDotNet;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;

using System.Data.OleDb;
using System.Data.SqlClient;
using Microsoft.VisualBasic;

using System.Printing;



namespace Agent {
    public partial class Form1 : Form {

        //DB接続文字列
        public string strDBConnect = "";
        //このPCのGUID、コンピューター名、IPアドレス
        public string strGUID = "";
        public string strComputerName = "";
        /// <summary>
        /// Stays empty when the host has no non-loopback IPv4 address; it is stored as the detector
        /// address with each detection.
        /// </summary>
        public string strIPAddress = "";
        //除外PCのMACアドレス(12桁)
        public ArrayList alZyogaiPC = new ArrayList();
        //検出した管理外PC(MACアドレス IPアドレス 宛先IPアドレス)
        public ArrayList alSyadan = new ArrayList();
        //最終検出時間
        public DateTime dtLastDetect;
        //アンケートの回答(Question1, Question2が書き込む)
        public string[] strAnswerResult = new string[8] { "", "", "", "", "", "", "", "" };
        //キャプチャデバイス
        private ILiveDevice device;

        /// <summary>
        /// Settings come from the appSettings keys DBConnect, GUID, CaptureDevice and Interval;
        /// failures loading the excluded list or starting capture are only logged, so the timer
        /// still starts.
        /// </summary>
        public Form1() {
            InitializeComponent();

            //設定読込
            strDBConnect = ConfigurationManager.AppSettings["DBConnect"];
            strGUID = ConfigurationManager.AppSettings["GUID"];
            strComputerName = Dns.GetHostName();
            // The first IPv4 address that is not loopback is kept.
            foreach (IPAddress ipAddress in Dns.GetHostAddresses(strComputerName)) {
                if (ipAddress.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(ipAddress)) {
                    strIPAddress = ipAddress.ToString();
                    break;
                }
            }

            //除外PC読込
            try {
                using (SqlConnection cn = new SqlConnection(strDBConnect)) {
                    cn.Open();
                    SqlDataReader dr = new SqlCommand("SELECT MACAddress FROM tb_ZyogaiPC", cn).ExecuteReader();
                    while (dr.Read()) {
                        // MACs are normalised to upper-case hex with no - or : separators to match
                        // the captured sender MAC form; for example 00-1a-2b-3c-4d-5e becomes
                        // 001A2B3C4D5E.
                        alZyogaiPC.Add(dr.GetString(0).Replace("-", "").Replace(":", "").ToUpper());
                    }
                    dr.Close();
                }
            }
            catch (Exception ex) {
                ErrLog(ex);
            }

            //キャプチャ開始
            try {
                // First throws when no device has the configured name, which lands in the catch
                // and leaves capture off.
                device = CaptureDeviceList.Instance.First(d => d.Name == ConfigurationManager.AppSettings["CaptureDevice"]);
                device.OnPacketArrival += new PacketArrivalEventHandler(OnPacketArrival);
                // Promiscuous mode with a 1000 ms read timeout; the handler is attached before
                // StartCapture so it receives the first packets.
                device.Open(DeviceModes.Promiscuous, 1000);
                device.StartCapture();
            }
            catch (Exception ex) {
                ErrLog(ex);
            }

            //定期収集
            timer1.Interval = int.Parse(ConfigurationManager.AppSettings["Interval"]);
            timer1.Start();
        }

        /// <summary>
        /// 定期収集 (レジストリ、ファイルバージョン、ファイル更新日時、INIファイル、アンケート)
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e) {
            // Stopped while collecting, so that a questionnaire left open does not start another.
            timer1.Stop();
            // Each collector catches its own errors, so a failure in one does not stop the next or
            // prevent the timer from restarting.
            GetRegistry();
            GetFileVersion();
            GetFileUpdate();
            GetINIFile();
            GetQuestion();
            // Restarting here means the next interval counts from the end of this pass rather than
            // from its start.
            timer1.Start();
        }

        /// <summary>
        /// エラーログ (プログラムと同じフォルダのerr.txt)
        /// </summary>
        private void ErrLog(Exception ex) {
            // Appends a timestamp, the full exception text and a blank line to err.txt beside the
            // executable in Shift_JIS; any failure while logging is swallowed, so logging does not
            // throw to callers.
            try {
                string strErrPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + @"\err.txt";
                System.IO.File.AppendAllText(
                    strErrPath,
                    DateTime.Now.ToString() + Environment.NewLine + ex.ToString() + Environment.NewLine + Environment.NewLine,
                    System.Text.Encoding.GetEncoding("shift_jis"));
            }
            catch { }
        }

        /// <summary>
        /// SQL実行
        /// </summary>
        private void SqlExe(string strSQL) {
            // Opens a fresh connection for each statement and binds no parameters, so the caller
            // supplies complete SQL text.
            using (SqlConnection cn = new SqlConnection(strDBConnect)) {
                cn.Open();
                new SqlCommand(strSQL, cn).ExecuteNonQuery();
            }
        }

        #region レジストリ

        /// <summary>
        /// The single-hive wrappers let callers choose a hive by method name; each passes the
        /// matching root key to one of the three RegistryKey overloads below.
        /// </summary>
        private bool RegKeyExist(string strKey) { return RegKeyExist(Registry.LocalMachine, strKey); }
        private bool RegKeyExistHKCU(string strKey) { return RegKeyExist(Registry.CurrentUser, strKey); }
        private bool RegKeyExistHKCR(string strKey) { return RegKeyExist(Registry.ClassesRoot, strKey); }
        private bool RegKeyExistHKU(string strKey) { return RegKeyExist(Registry.Users, strKey); }
        private bool RegKeyExistHKCC(string strKey) { return RegKeyExist(Registry.CurrentConfig, strKey); }
        private bool RegDataExist(string strKey, string strValue) { return RegDataExist(Registry.LocalMachine, strKey, strValue); }
        private bool RegDataExistHKCU(string strKey, string strValue) { return RegDataExist(Registry.CurrentUser, strKey, strValue); }
        private bool RegDataExistHKCR(string strKey, string strValue) { return RegDataExist(Registry.ClassesRoot, strKey, strValue); }
        private bool RegDataExistHKU(string strKey, string strValue) { return RegDataExist(Registry.Users, strKey, strValue); }
        private bool RegDataExistHKCC(string strKey, string strValue) { return RegDataExist(Registry.CurrentConfig, strKey, strValue); }
        private string GetRegValue(string strKey, string strValue) { return GetRegValue(Registry.LocalMachine, strKey, strValue); }
        private string GetRegValueHKCU(string strKey, string strValue) { return GetRegValue(Registry.CurrentUser, strKey, strValue); }
        private string GetRegValueHKCR(string strKey, string strValue) { return GetRegValue(Registry.ClassesRoot, strKey, strValue); }
        private string GetRegValueHKU(string strKey, string strValue) { return GetRegValue(Registry.Users, strKey, strValue); }
        private string GetRegValueHKCC(string strKey, string strValue) { return GetRegValue(Registry.CurrentConfig, strKey, strValue); }

        /// <summary>
        /// OpenSubKey opens the key read-only and returns null for a missing key; the using
        /// disposes any key it opens.
        /// </summary>
        private bool RegKeyExist(RegistryKey rkRoot, string strKey) {
            using (RegistryKey rk = rkRoot.OpenSubKey(strKey)) {
                return rk != null;
            }
        }

        /// <summary>
        /// A missing key and a present key without the value both give false.
        /// </summary>
        private bool RegDataExist(RegistryKey rkRoot, string strKey, string strValue) {
            using (RegistryKey rk = rkRoot.OpenSubKey(strKey)) {
                return rk != null && rk.GetValue(strValue) != null;
            }
        }

        /// <summary>
        /// Callers check RegKeyExist and RegDataExist first, so the key and value are expected to
        /// exist here; the stored text is the value object's ToString, for example a DWORD of 1
        /// becomes 1.
        /// </summary>
        private string GetRegValue(RegistryKey rkRoot, string strKey, string strValue) {
            using (RegistryKey rk = rkRoot.OpenSubKey(strKey)) {
                return rk.GetValue(strValue).ToString();
            }
        }

        #endregion

        /// <summary>
        /// INIファイル読込 (Windows API)
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern uint GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault,
            StringBuilder lpReturnedString, uint nSize, string lpFileName);

        /// <summary>
        /// パケットキャプチャー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPacketArrival(object sender, PacketCapture e) {

            // For an ARP packet whose sender passes the filters below, updates dtLastDetect and
            // alSyadan. Unless tb_KanrigaiNew already has a row for that MAC within the last hour,
            // it then inserts one with the sender's resolved host name and this detector's
            // address. Any failure, including a failed lookup, is logged and the packet dropped.
            try {
                // 一度パケットをパースして解釈する  
                Packet packet = e.GetPacket().GetPacket();

                // ARPパケットから、[1]に送信元MACアドレス(12桁)、[11]に送信元IPアドレス、[13]に宛先IPアドレス+"]"を置く。ARPでなければ空。
                ArpPacket arpPacket = packet.Extract<ArpPacket>();
                string[] array = arpPacket == null ? new string[0] : new string[14] { "", packet.Extract<EthernetPacket>().SourceHardwareAddress.ToString(), "", "", "", "", "", "", "", "", "", arpPacket.SenderProtocolAddress.ToString(), "", arpPacket.TargetProtocolAddress.ToString() + "]" };

                // 除外PC一致
                if (array.Length >= 12 && !array[11].Equals("0.0.0.0") && array[1].Length == 12 &&
                    !alZyogaiPC.Contains(array[1])) {

                    // 最終クレンイン検出時間
                    dtLastDetect = System.DateTime.Now;


                    // MACアドレス IPアドレス
                    string strSyadan = array[1] + " " + array[11] + " " + array[13].TrimEnd(']');

                    // Each distinct MAC, IP and target combination is kept once in alSyadan for
                    // the life of the process.
                    if (!alSyadan.Contains(strSyadan)) {
                        alSyadan.Add(strSyadan);
                    }

                    // SQLサーバーより一時間以内の検出履歴を読む
                    SqlConnection cn = new SqlConnection(strDBConnect);
                    try {
                        cn.Open();
                        SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM tb_KanrigaiNew " + 
                            "WHERE MACAddress = @MACAddress AND " +
                            "DetectTime > @DetectTime ", cn);
                        cmd.Parameters.AddWithValue("@MACAddress", array[1]);
                        // The cutoff is the current time minus one hour, sent as culture-formatted
                        // text for the server to compare with DetectTime.
                        cmd.Parameters.AddWithValue("@DetectTime", DateTime.Now.AddHours(-1).ToString());
                        SqlDataReader dr = cmd.ExecuteReader();

                        if (dr.Read() && dr.GetInt32(0) > 0) {
                            // 一時間以内の検出履歴が見つかったら
                            dr.Close();
                            // Returning here skips the insert, but dtLastDetect and alSyadan were
                            // already updated above.
                            return;
                        }
                        dr.Close();
                    }
                    finally {
                        cn.Dispose();
                    }




                    // SQLサーバーに保存

                    string strSQL = "INSERT INTO tb_KanrigaiNew(" +
                        "DetectTime, MACAddress, IPAddress, ComputerName, DetectorIPAddress, DetectorComputerName" +
                        ")VALUES(" +
                        "'" + DateTime.Now.ToString() + "'" +
                        ",'" + SqlQuote(array[1]) + "'" +
                        ",'" + SqlQuote(array[11]) + "'" +
                        ",'" + SqlQuote(Dns.Resolve(array[11]).HostName) + "'" +
                        ",'" + SqlQuote(strIPAddress) + "'" +
                        ",'" + SqlQuote(strComputerName) + "'" +
                        ") ";

                    // Values are embedded as quoted literals, with SqlQuote doubling single
                    // quotes; Dns.Resolve performs a lookup on the sender IP, and if it throws the
                    // insert is skipped through the catch below.
                    SqlExe(strSQL);


                }

            }
            catch (Exception ex) {
                ErrLog(ex);
            }

        }

        /// <summary>
        /// SQL文字列リテラル用に単一引用符をエスケープする
        /// </summary>
        private static string SqlQuote(string value) {
            // Doubles each single quote so the value fits inside a quoted literal, turning it's
            // into it''s; null stays null, which string concatenation treats as empty.
            return value == null ? null : value.Replace("'", "''");
        }

        public delegate int EnumProc(IntPtr hWnd, ref IntPtr lParam);

        /// <summary>
        /// Sequential layout with 4-byte packing keeps the fields in the native structure's order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        struct WKSTA_INFO_100 {
            public int wki100_platform_id;
            public IntPtr wki100_computername;
            public IntPtr wki100_langroup;
            public int wki100_ver_major;
            public int wki100_ver_minor;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct LASTINPUTINFO {
            /// <summary>
            /// cbSize carries the structure's size in bytes, which the native side checks before
            /// filling dwTime.
            /// </summary>
            public UInt32 cbSize;
            public UInt32 dwTime;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct OSVERSIONINFOEX {
            public int dwOSVersionInfoSize;
            public int dwMajorVersion;
            public int dwMinorVersion;
            public int dwBuildNumber;
            public int dwPlatformId;
            /// <summary>
            /// szCSDVersion is marshalled inline as a fixed 128-character buffer rather than as a
            /// pointer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCSDVersion;
            public short wServicePackMajor;
            public short wServicePackMinor;
            public short wSuiteMask;
            public byte wProductType;
            public byte wReserved;
        }

        #region SHChangeNotify Enums & Consts

        /// <summary>
        /// Each member is a single bit, so values can be combined with bitwise OR.
        /// </summary>
        [Flags]
        private enum SHCNE : uint {
            SHCNE_MEDIAINSERTED = 0x00000020,
            SHCNE_MEDIAREMOVED = 0x00000040,
        }

        private enum SHCNF : int {
            SHCNF_IDLIST = 0x0000,
            SHCNF_PATHA = 0x0001,
            SHCNF_PRINTERA = 0x0002,
            SHCNF_DWORD = 0x0003,
            SHCNF_PATHW = 0x0005,
            SHCNF_PRINTERW = 0x0006,
            SHCNF_TYPE = 0x00FF,
            SHCNF_FLUSH = 0x1000,
            SHCNF_FLUSHNOWAIT = 0x2000
        }

        private struct SHChangeNotifyEntry {
            public IntPtr pIdl;
            /// <summary>
            /// Recursively is marshalled as a four-byte Win32 BOOL.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool Recursively;
        }
        #endregion

    }
}
