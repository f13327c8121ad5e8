using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Net;
using SharpPcap;
using PacketDotNet;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using System.Data.OleDb;
using System.Data.SqlClient;
using Microsoft.VisualBasic;

using System.Printing;



namespace Agent {
    public partial class Form1 : Form {

        /// <summary>
        /// パケットキャプチャー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPacketArrival(object sender, CaptureEventArgs e) {

            // Every exception in this block is caught and logged, so one bad packet or database
            // error does not end capture.
            try {
                // 一度パケットをパースして解釈する  
                Packet packet = Packet.ParsePacket(e.Packet);

                // パケットの文字列表現を空白で区切って取得する。  
                string[] array = packet.ToString().Split(' ');

                // 除外PC一致
                if (array.Length >= 12 && !array[11].Equals("0.0.0.0") && array[1].Length == 12 &&
                    !alZyogaiPC.Contains(array[1])) {

                    // 最終クレンイン検出時間
                    dtLastDetect = System.DateTime.Now;


                    // MACアドレス IPアドレス
                    string aa = array[1] + " " + array[11] + " " + array[13].TrimEnd(']');

                    // The list holds each hardware address, network address and trailing field
                    // combination once, whatever the number of packets.
                    if (!alSyadan.Contains(aa)) {
                        alSyadan.Add(aa);
                    }

                    // SQLサーバーより一時間以内の検出履歴を読む
                    SqlConnection cn = new SqlConnection(strDBConnect);
                    // The finally block disposes the connection on every path, including the early
                    // return when a recent record exists.
                    try {
                        cn.Open();
                        SqlCommand cmd = new SqlCommand("SELECT COUNT(*) FROM tb_KanrigaiNew " + 
                            "WHERE MACAddress = @MACAddress AND " +
                            "DetectTime > @DetectTime ", cn);
                        cmd.Parameters.AddWithValue("@MACAddress", array[1]);
                        // The cutoff is one hour before now. At 14:30 only records after 13:30
                        // count.
                        cmd.Parameters.AddWithValue("@DetectTime", DateTime.Now.AddHours(-1).ToString());
                        SqlDataReader dr = cmd.ExecuteReader();

                        // A record for this hardware address within the last hour means no new row
                        // is written. This keeps it to at most one row per device per hour.
                        if (dr.Read() && dr.GetInt32(0) > 0) {
                            // 一時間以内の検出履歴が見つかったら
                            dr.Close();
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

                    // This is reached only when no record for the device exists within the last
                    // hour.
                    SqlExe(strSQL);


                }

            }
            catch (Exception ex) {
                // Errors are logged and never rethrown into the capture callback.
                ErrLog(ex);
            }

        }

        /// <summary>
        /// SQL文字列リテラル用に単一引用符をエスケープする
        /// </summary>
        private static string SqlQuote(string value) {
            // Doubling each single quote keeps the value inside one SQL literal. O'Neil becomes
            // O''Neil, and null is returned unchanged.
            return value == null ? null : value.Replace("'", "''");
        }

        public delegate int EnumProc(IntPtr hWnd, ref IntPtr lParam);

        /// <summary>
        /// Pack = 4 keeps the field layout aligned with the native structure when it is marshalled.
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
            /// Set cbSize to the size of this struct before passing it to the native call.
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
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCSDVersion;
            public short wServicePackMajor;
            public short wServicePackMinor;
            public short wSuiteMask;
            public byte wProductType;
            public byte wReserved;
        }

        #region SHChagneNotify Enums & Consts

        /// <summary>
        /// Flags lets these event values be combined bitwise into one mask.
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
            [MarshalAs(UnmanagedType.Bool)]
            public bool Recursively;
        }
        #endregion

    }
}
