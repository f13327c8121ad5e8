using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // The README's login, through the SQL Server stand-in that scripts/start-db.sh starts.
    static class Db
    {
        /// <summary>
        /// Every test shares this database, which is why test parallelization is off.
        /// </summary>
        public const string Connect = "server=localhost;database=Data1;User ID=eam;Password=eampass";
        /// <summary>
        /// Four levels up from the test output directory. Scripts run with this as their working
        /// directory.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));

        /// <summary>
        /// Runs once, before the first query. If the script fails, every later use of Db throws
        /// TypeInitializationException.
        /// </summary>
        static Db() { Run("bash", "scripts/start-db.sh"); }

        public static void Exec(string sql, params object[] values) => Scalar(sql, values);

        public static object Scalar(string sql, params object[] values)
        {
            using (var connection = new SqlConnection(Connect))
            {
                connection.Open();
                var command = new SqlCommand(sql, connection);
                // Values bind in order to @p0, @p1 …, and their SQL types come from the .NET
                // values.
                for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("@p" + i, values[i]);
                // Returns the first column of the first row, or null when there is no row.
                return command.ExecuteScalar();
            }
        }

        public static string Run(string file, string arguments)
        {
            var process = Process.Start(new ProcessStartInfo(file, arguments) { WorkingDirectory = Root, UseShellExecute = false, RedirectStandardOutput = true });
            // stdout is read to the end before WaitForExit, so a full pipe cannot block the child.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.True(process.ExitCode == 0, file + " " + arguments + " failed: " + output);
            return output;
        }
    }
}
