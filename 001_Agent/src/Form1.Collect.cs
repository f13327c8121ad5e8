/*
 * Collects per-PC inventory values and questionnaire answers, driven by settings tables in SQL
 * Server. There are four collection families: registry values, file versions, file update times
 * and INI values. For each family, a parent method reads up to eight on/off flags and calls its
 * worker once for each enabled table number from 1 to 8. The worker reads up to eight item
 * definitions from the numbered Set table and evaluates them on this machine. It then replaces
 * this PC's row in the numbered Data table with a DELETE followed by an INSERT of eight values
 * keyed by strGUID and strComputerName. GetQuestion follows the same read, ask and write pattern
 * for one pending questionnaire, storing what the shared strAnswerResult array holds after its
 * dialogs close.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Security.Principal;
using System.Text;

using System.IO.Ports;				//シリアルポート用

//キャプチャ
using SharpPcap;
using PacketDotNet;

//プリンター制御
using System.Printing;

namespace Agent
{
	/// <summary>
	/// Form1 の概要の説明です。
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		// *** 101221
		private void GetRegistry2(int intTable)
		{
			// Every step, from reading settings to writing results, sits in this one try, so a
			// missing numbered table or an unexpected column type is logged and ends this call
			// without affecting other table numbers.
			try
			{
				// Every slot starts empty, so when the Set table has fewer than eight rows the
				// unused slots reach the final else below and are written as empty strings.
				string[] RegistryDataHive = new string[8] {"", "", "", "", "", "", "", ""};;
				string[] RegistryDataKey = new string[8] {"", "", "", "", "", "", "", ""};;
				string[] RegistryDataValue = new string[8] {"", "", "", "", "", "", "", ""};;
				string[] RegistryData = new string[8] {"", "", "", "", "", "", "", ""};;
				using (SqlConnection sqlConnection = new SqlConnection(strDBConnect))
				{
					sqlConnection.Open();
					SqlDataReader dataReader;
					// Rows are taken in FieldNumber order, so the n-th row read fills slot n-1
					// whatever the FieldNumber values are; columns 2, 3 and 4 hold the hive name,
					// key path and value name, and GetString needs them to be non-null strings.
					SqlCommand sqlCommand = new SqlCommand("SELECT * from tb_RegistrySet" + intTable.ToString()                                                                            + " ORDER BY FieldNumber", sqlConnection);
					dataReader = sqlCommand.ExecuteReader();
					// At most eight rows are consumed and any further rows are ignored; once Read
					// returns false the remaining slots keep their empty defaults.
					for (int i= 0; i < 8; i++)
					{
						if (dataReader.Read())
						{
							RegistryDataHive[i] = dataReader.GetString(2);
							RegistryDataKey[i] = dataReader.GetString(3);
							RegistryDataValue[i] = dataReader.GetString(4);
						}
					}
					dataReader.Close();
				}
				// Each slot is matched on its exact, case-sensitive hive name, then the key is
				// checked before the value, giving the value text, データなし when the key exists
				// without that value, or キーなし when the key itself is missing.
				for (int i= 0; i < 8; i++)
				{
					if (RegistryDataHive[i].Equals("HKEY_LOCAL_MACHINE"))
					{
						if(RegKeyExist(RegistryDataKey[i]) == true)
						{
							if (RegDataExist(RegistryDataKey[i], RegistryDataValue[i]) == true)
							{
								RegistryData[i] = GetRegValue(RegistryDataKey[i], RegistryDataValue[i]);
							}
							else
							{
								RegistryData[i] = "データなし";
							}
						}
						else
						{
							RegistryData[i] = "キーなし";
						}
					}
					else if (RegistryDataHive[i].Equals("HKEY_CURRENT_USER"))
					{
						if(RegKeyExistHKCU(RegistryDataKey[i]) == true)
						{
							if (RegDataExistHKCU(RegistryDataKey[i], RegistryDataValue[i]) == true)
							{
								RegistryData[i] = GetRegValueHKCU(RegistryDataKey[i], RegistryDataValue[i]);
							}
							else
							{
								RegistryData[i] = "データなし";
							}
						}
						else
						{
							RegistryData[i] = "キーなし";
						}
					}
					else if (RegistryDataHive[i].Equals("HKEY_CLASSES_ROOT"))
					{
						if(RegKeyExistHKCR(RegistryDataKey[i]) == true)
						{
							if (RegDataExistHKCR(RegistryDataKey[i], RegistryDataValue[i]) == true)
							{
								RegistryData[i] = GetRegValueHKCR(RegistryDataKey[i], RegistryDataValue[i]);
							}
							else
							{
								RegistryData[i] = "データなし";
							}
						}
						else
						{
							RegistryData[i] = "キーなし";
						}
					}
					else if (RegistryDataHive[i].Equals("HKEY_USERS"))
					{
						if(RegKeyExistHKU(RegistryDataKey[i]) == true)
						{
							if (RegDataExistHKU(RegistryDataKey[i], RegistryDataValue[i]) == true)
							{
								RegistryData[i] = GetRegValueHKU(RegistryDataKey[i], RegistryDataValue[i]);
							}
							else
							{
								RegistryData[i] = "データなし";
							}
						}
						else
						{
							RegistryData[i] = "キーなし";
						}
					}
					else if (RegistryDataHive[i].Equals("HKEY_CURRENT_CONFIG"))
					{
						if(RegKeyExistHKCC(RegistryDataKey[i]) == true)
						{
							if (RegDataExistHKCC(RegistryDataKey[i], RegistryDataValue[i]) == true)
							{
								RegistryData[i] = GetRegValueHKCC(RegistryDataKey[i], RegistryDataValue[i]);
							}
							else
							{
								RegistryData[i] = "データなし";
							}
						}
						else
						{
							RegistryData[i] = "キーなし";
						}
					}
					else
					{
						// An unrecognised hive name, including an empty slot, yields an empty
						// string rather than a marker; for example a hive written as
						// hkey_local_machine in lower case lands here.
						RegistryData[i] = "";
					}
				}
				// The DELETE for this GUID followed by the INSERT leaves one row per PC in the
				// numbered Data table after a successful run.
				using (SqlConnection sqlConnection = new SqlConnection(strDBConnect))
				{
					sqlConnection.Open();
					SqlCommand sqlCommand = new SqlCommand("DELETE tb_RegistryData" + intTable.ToString() + " WHERE GUID = @GUID", sqlConnection);
					// A null GUID or computer name is sent as an empty string so every parameter
					// has a value.
					sqlCommand.Parameters.AddWithValue("@GUID", strGUID ?? "");
					sqlCommand.ExecuteNonQuery();
					// The INSERT names no columns, so the Data table's columns must be, in order,
					// the GUID, the computer name and exactly eight data columns.
					sqlCommand = new SqlCommand("INSERT tb_RegistryData" + intTable.ToString() + " VALUES(@GUID, @ComputerName, @Data0, @Data1, @Data2, @Data3, @Data4, @Data5, @Data6, @Data7)", sqlConnection);
					sqlCommand.Parameters.AddWithValue("@GUID", strGUID ?? "");
					sqlCommand.Parameters.AddWithValue("@ComputerName", strComputerName ?? "");
					// @Data0 to @Data7 are added in slot order, so each data column matches the
					// Set row with the same position.
					for (int i= 0; i < 8; i++)
					{
						sqlCommand.Parameters.AddWithValue("@Data" + i.ToString(), RegistryData[i]);
					}
					sqlCommand.ExecuteNonQuery();
				}
			}
			catch (System.Exception RegErr3)
			{
				ErrLog(RegErr3);
			}
		}

		/// <summary>
		/// Reads the first eight rows of tb_RegistryOnOff in TableNumber order; the n-th row
		/// enables table n when its second column is exactly ○ or 1, and GetRegistry2 then runs for
		/// each enabled number in ascending order. For example, rows ○, 0, 1 enable tables 1 and 3
		/// only.
		/// </summary>
		private void GetRegistry()
		{
			try
			{
				int[] intTableCheck = new int[8] {0, 0, 0, 0, 0, 0, 0, 0};;
				using (SqlConnection sqlConnection = new SqlConnection(strDBConnect))
				{
					sqlConnection.Open();
					SqlDataReader dataReader;
					SqlCommand sqlCommand = new SqlCommand("SELECT * from tb_RegistryOnOff ORDER BY TableNumber", sqlConnection);
					dataReader = sqlCommand.ExecuteReader();
					for (int i= 0; i < 8; i++)
					{
						if (dataReader.Read())
						{
							// A null in column 1 makes GetString throw, which ends the whole pass
							// through the catch below with no table collected.
							if (dataReader.GetString(1).Equals("○")||dataReader.GetString(1).Equals("1"))	{intTableCheck[i] = 1;}
						}
					}
					dataReader.Close();
				}
				// The flags are gathered and the connection closed before any worker runs; each
				// worker opens its own connections.
				for (int i= 0; i < 8; i++)
				{
					if (intTableCheck[i] == 1)
					{
						GetRegistry2(i+1);
					}
				}
			}
			catch (System.Exception RegErr2)
			{
				ErrLog(RegErr2);
			}
		}

		/// <summary>
		/// Runs the same read, evaluate and replace cycle as GetRegistry2 over tb_FileVersionSet
		/// and tb_FileVersionData for table number intTable, reading only column 2, a file path,
		/// from each Set row.
		/// </summary>
		private void GetFileVersion2(int intTable)
		{
			try
			{
				string[] FileName = new string[8] {"", "", "", "", "", "", "", ""};;
				string[] FileVersion = new string[8] {"", "", "", "", "", "", "", ""};;
				using (SqlConnection sqlConnection = new SqlConnection(strDBConnect))
				{
					sqlConnection.Open();
					SqlDataReader dataReader;
					SqlCommand sqlCommand = new SqlCommand("SELECT * from tb_FileVersionSet" + intTable.ToString()                                                                            + " ORDER BY FieldNumber", sqlConnection);
					dataReader = sqlCommand.ExecuteReader();
					for (int i= 0; i < 8; i++)
					{
						if (dataReader.Read())
						{
							FileName[i] = dataReader.GetString(2);
						}
					}
					dataReader.Close();
				}
				for (int i= 0; i < 8; i++)
				{
					// Only an exactly empty path counts as an unused slot; a path of a single
					// space is not empty, fails File.Exists and is stored as ファイルなし.
					if (FileName[i].Equals(""))
					{
						FileVersion[i] = "";
					}
					else if (File.Exists(FileName[i]))
					{
						// FileVersionInfo.FileVersion is null for a file without version
						// information, and ?? turns that into an empty string so the parameter
						// still carries a string.
						FileVersion[i] = FileVersionInfo.GetVersionInfo(FileName[i]).FileVersion ?? "";
					}
					else
					{
						FileVersion[i] = "ファイルなし";
					}
				}
				using (SqlConnection sqlConnection = new SqlConnection(strDBConnect))
				{
					sqlConnection.Open();
					SqlCommand sqlCommand = new SqlCommand("DELETE tb_FileVersionData" + intTable.ToString() + " WHERE GUID = @GUID", sqlConnection);
					sqlCommand.Parameters.AddWithValue("@GUID", strGUID ?? "");
					sqlCommand.ExecuteNonQuery();
					sqlCommand = new SqlCommand("INSERT tb_FileVersionData" + intTable.ToString() + " VALUES(@GUID, @ComputerName, @Data0, @Data1, @Data2, @Data3, @Data4, @Data5, @Data6, @Data7)", sqlConnection);
					sqlCommand.Parameters.AddWithValue("@GUID", strGUID ?? "");
					sqlCommand.Parameters.AddWithValue("@ComputerName", strComputerName ?? "");
					for (int i= 0; i < 8; i++)
					{
						sqlCommand.Parameters.AddWithValue("@Data" + i.ToString(), FileVersion[i]);
					}
					sqlCommand.ExecuteNonQuery();
				}
			}
			catch (System.Exception FileErr3)
			{
				ErrLog(FileErr3);
			}
		}

		/// <summary>
		/// Enables file-version tables from tb_FileVersionOnOff with the same ○ or 1 rule as
		/// GetRegistry, then runs GetFileVersion2 for each enabled number from 1 to 8.
		/// </summary>
		private void GetFileVersion()
		{
			try
			{
				int[] intTableCheck = new int[8] {0, 0, 0, 0, 0, 0, 0, 0};;
				using (SqlConnection sqlConnection = new SqlConnection(strDBConnect))
				{
					sqlConnection.Open();
					SqlDataReader dataReader;
					SqlCommand sqlCommand = new SqlCommand("SELECT * from tb_FileVersionOnOff ORDER BY TableNumber", sqlConnection);
					dataReader = sqlCommand.ExecuteReader();
					for (int i= 0; i < 8; i++)
					{
						if (dataReader.Read())
						{
							if (dataReader.GetString(1).Equals("○")||dataReader.GetString(1).Equals("1"))	{intTableCheck[i] = 1;}
						}
					}
					dataReader.Close();
				}
				for (int i= 0; i < 8; i++)
				{
					if (intTableCheck[i] == 1)
					{
						GetFileVersion2(i+1);
					}
				}
			}
			catch (System.Exception FileErr2)
			{
				ErrLog(FileErr2);
			}
		}

		/// <summary>
		/// Runs the same cycle over tb_FileUpdateSet and tb_FileUpdateData for table number
		/// intTable, storing each listed file's last write time.
		/// </summary>
		private void GetFileUpdate2(int intTable)
		{
			try
			{
				string[] FileName = new string[8] {"", "", "", "", "", "", "", ""};;
				string[] FileUpdate = new string[8] {"", "", "", "", "", "", "", ""};;
				using (SqlConnection sqlConnection = new SqlConnection(strDBConnect))
				{
					sqlConnection.Open();
					SqlDataReader dataReader;
					SqlCommand sqlCommand = new SqlCommand("SELECT * from tb_FileUpdateSet" + intTable.ToString()                                                                            + " ORDER BY FieldNumber", sqlConnection);
					dataReader = sqlCommand.ExecuteReader();
					for (int i= 0; i < 8; i++)
					{
						if (dataReader.Read())
						{
							FileName[i] = dataReader.GetString(2);
						}
					}
					dataReader.Close();
				}
				for (int i= 0; i < 8; i++)
				{
					if (FileName[i].Equals(""))
					{
						FileUpdate[i] = "";
					}
					else if (File.Exists(FileName[i]))
					{
						// GetLastWriteTime returns local time and ToString uses the current
						// culture's format, so the stored text follows this machine's regional
						// settings.
						FileUpdate[i] = File.GetLastWriteTime(FileName[i]).ToString();
					}
					else
					{
						FileUpdate[i] = "ファイルなし";
					}
				}
				using (SqlConnection sqlConnection = new SqlConnection(strDBConnect))
				{
					sqlConnection.Open();
					SqlCommand sqlCommand = new SqlCommand("DELETE tb_FileUpdateData" + intTable.ToString() + " WHERE GUID = @GUID", sqlConnection);
					sqlCommand.Parameters.AddWithValue("@GUID", strGUID ?? "");
					sqlCommand.ExecuteNonQuery();
					sqlCommand = new SqlCommand("INSERT tb_FileUpdateData" + intTable.ToString() + " VALUES(@GUID, @ComputerName, @Data0, @Data1, @Data2, @Data3, @Data4, @Data5, @Data6, @Data7)", sqlConnection);
					sqlCommand.Parameters.AddWithValue("@GUID", strGUID ?? "");
					sqlCommand.Parameters.AddWithValue("@ComputerName", strComputerName ?? "");
					for (int i= 0; i < 8; i++)
					{
						sqlCommand.Parameters.AddWithValue("@Data" + i.ToString(), FileUpdate[i]);
					}
					sqlCommand.ExecuteNonQuery();
				}
			}
			catch (System.Exception FileErr3)
			{
				ErrLog(FileErr3);
			}
		}

		/// <summary>
		/// Enables file-update tables from tb_FileUpdateOnOff with the same ○ or 1 rule, then runs
		/// GetFileUpdate2 for each enabled number.
		/// </summary>
		private void GetFileUpdate()
		{
			try
			{
				int[] intTableCheck = new int[8] {0, 0, 0, 0, 0, 0, 0, 0};;
				using (SqlConnection sqlConnection = new SqlConnection(strDBConnect))
				{
					sqlConnection.Open();
					SqlDataReader dataReader;
					SqlCommand sqlCommand = new SqlCommand("SELECT * from tb_FileUpdateOnOff ORDER BY TableNumber", sqlConnection);
					dataReader = sqlCommand.ExecuteReader();
					for (int i= 0; i < 8; i++)
					{
						if (dataReader.Read())
						{
							if (dataReader.GetString(1).Equals("○")||dataReader.GetString(1).Equals("1"))	{intTableCheck[i] = 1;}
						}
					}
					dataReader.Close();
				}
				for (int i= 0; i < 8; i++)
				{
					if (intTableCheck[i] == 1)
					{
						GetFileUpdate2(i+1);
					}
				}
			}
			catch (System.Exception FileErr2)
			{
				ErrLog(FileErr2);
			}
		}

		/// <summary>
		/// Runs the same cycle over tb_INIFileSet and tb_INIFileData for table number intTable;
		/// each Set row gives a file path in column 2, a section in column 3 and a key in column 4,
		/// and the slot receives that key's value.
		/// </summary>
		private void GetINIFile2(int intTable)
		{
			try
			{
				string[] INIFileName = new string[8] {"", "", "", "", "", "", "", ""};;
				string[] INIFileSection = new string[8] {"", "", "", "", "", "", "", ""};;
				string[] INIFileKey = new string[8] {"", "", "", "", "", "", "", ""};;
				string[] INIFileValue = new string[8] {"", "", "", "", "", "", "", ""};;
				using (SqlConnection sqlConnection = new SqlConnection(strDBConnect))
				{
					sqlConnection.Open();
					SqlDataReader dataReader;
					SqlCommand sqlCommand = new SqlCommand("SELECT * from tb_INIFileSet" + intTable.ToString()                                                                            + " ORDER BY FieldNumber", sqlConnection);
					dataReader = sqlCommand.ExecuteReader();
					for (int i= 0; i < 8; i++)
					{
						if (dataReader.Read())
						{
							INIFileName[i] = dataReader.GetString(2);
							INIFileSection[i] = dataReader.GetString(3);
							INIFileKey[i] = dataReader.GetString(4);
						}
					}
					dataReader.Close();
				}
				for (int i= 0; i < 8; i++)
				{
					if (INIFileName[i].Equals(""))
					{
						INIFileValue[i] = "";
					}
					else if (File.Exists(INIFileName[i]))
					{
						// The 1024-character buffer caps the value read; GetPrivateProfileString
						// truncates longer values to fit and copies the empty default when the
						// section or key is missing.
						StringBuilder stringBuilder = new StringBuilder(1024);
						// *** 111123
						GetPrivateProfileString(INIFileSection[i],
							INIFileKey[i],
							"",
							stringBuilder,
							Convert.ToUInt32(stringBuilder.Capacity),
							INIFileName[i]);
						// The builder holds the text up to the terminating null, so the character
						// count the API returns is not needed.
						INIFileValue[i] = stringBuilder.ToString();
						// ***
					}
					else
					{
						INIFileValue[i] = "ファイルなし";
					}
				}
				using (SqlConnection sqlConnection = new SqlConnection(strDBConnect))
				{
					sqlConnection.Open();
					SqlCommand sqlCommand = new SqlCommand("DELETE tb_INIFileData" + intTable.ToString() + " WHERE GUID = @GUID", sqlConnection);
					sqlCommand.Parameters.AddWithValue("@GUID", strGUID ?? "");
					sqlCommand.ExecuteNonQuery();
					sqlCommand = new SqlCommand("INSERT tb_INIFileData" + intTable.ToString() + " VALUES(@GUID, @ComputerName, @Data0, @Data1, @Data2, @Data3, @Data4, @Data5, @Data6, @Data7)", sqlConnection);
					sqlCommand.Parameters.AddWithValue("@GUID", strGUID ?? "");
					sqlCommand.Parameters.AddWithValue("@ComputerName", strComputerName ?? "");
					for (int i= 0; i < 8; i++)
					{
						sqlCommand.Parameters.AddWithValue("@Data" + i.ToString(), INIFileValue[i]);
					}
					sqlCommand.ExecuteNonQuery();
				}
			}
			catch (System.Exception INIFileErr3)
			{
				ErrLog(INIFileErr3);
			}
		}

		/// <summary>
		/// Enables INI tables from tb_INIFileOnOff with the same ○ or 1 rule, then runs GetINIFile2
		/// for each enabled number.
		/// </summary>
		private void GetINIFile()
		{
			try
			{
				int[] intTableCheck = new int[8] {0, 0, 0, 0, 0, 0, 0, 0};;
				using (SqlConnection sqlConnection = new SqlConnection(strDBConnect))
				{
					sqlConnection.Open();
					SqlDataReader dataReader;
					SqlCommand sqlCommand = new SqlCommand("SELECT * from tb_INIFileOnOff ORDER BY TableNumber", sqlConnection);
					dataReader = sqlCommand.ExecuteReader();
					for (int i= 0; i < 8; i++)
					{
						if (dataReader.Read())
						{
							if (dataReader.GetString(1).Equals("○")||dataReader.GetString(1).Equals("1"))	{intTableCheck[i] = 1;}
						}
					}
					dataReader.Close();
				}
				for (int i= 0; i < 8; i++)
				{
					if (intTableCheck[i] == 1)
					{
						GetINIFile2(i+1);
					}
				}
			}
			catch (System.Exception INIFileErr2)
			{
				ErrLog(INIFileErr2);
			}
		}
		// ****

		private void GetQuestion()
		{
			// Handles one pending questionnaire: the lowest-TaskID row in tb_QuestionTask for this
			// GUID whose Completed mark is ×. If the user answers Yes, it loads the named question
			// set, shows one dialog per category, writes strAnswerResult to tb_QuestionData for
			// that set and marks the task ○. Answering No leaves the task pending, so it is
			// offered again on a later call.
			try
			{
				string QuestionSet = "";
				int TaskID = 0;
				DialogResult result = DialogResult.None;
				using(SqlConnection sqlConnection = new SqlConnection(strDBConnect))
				{
					sqlConnection.Open();
					SqlDataReader dataReader;
					SqlCommand sqlCommand = new SqlCommand("SELECT * from tb_QuestionTask WHERE GUID = @GUID AND Completed = '×' ORDER BY TaskID", sqlConnection);
					sqlCommand.Parameters.AddWithValue("@GUID", strGUID ?? "");
					dataReader = sqlCommand.ExecuteReader();
					// Only the first row is read, so at most one task is handled per call; column
					// 2 is the question-set suffix and column 0 the task ID.
					if (dataReader.Read())
					{
						QuestionSet = dataReader.GetString(2);
						TaskID = dataReader.GetInt32(0);
					}
					dataReader.Close();
				}
				// With no pending task, or an empty set suffix, result stays None and everything
				// below is skipped without a prompt.
				if (QuestionSet != "")
				{
					result = MessageBox.Show("システム管理者がアンケートを要請しています。今すぐ答えますか?", "アンケート",
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question);
				}
				if (result == DialogResult.Yes)
				{
					string[] strQuestionCategory = new string[8] {"", "", "", "", "", "", "", ""}; ;
					string[,] strQuestion = new string[8, 16]{
																				{"", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""},
																				{"", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""},
																				{"", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""},
																				{"", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""},
																				{"", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""},
																				{"", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""},
																				{"", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""},
																				{"", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""}											};;
					// The shared answer array is reset before any dialog opens, and its contents
					// are what gets inserted below, so a slot that nothing fills is stored as an
					// empty string.
					strAnswerResult = new string[8] {"", "", "", "", "", "", "", ""}; ;
					using (SqlConnection sqlConnection = new SqlConnection(strDBConnect))
					{
						sqlConnection.Open();
						SqlDataReader dataReader;
						// Each Set row supplies a category in column 2 and sixteen question texts
						// in columns 3 to 18, all read as non-null strings.
						SqlCommand sqlCommand = new SqlCommand("SELECT * FROM tb_QuestionSet" + QuestionSet
																													+ " ORDER BY FieldNumber", sqlConnection);
						dataReader = sqlCommand.ExecuteReader();
						for (int i= 0; i < 8; i++)
						{
							if (dataReader.Read())
							{
								strQuestionCategory[i] = dataReader.GetString(2);
								for (int j = 0; j < 16; j++)
								{
									strQuestion[i, j] = dataReader.GetString(j + 3);
								}
							}
						}
						dataReader.Close();
					}
					// Categories are shown in order and stop at the first empty or single-space
					// category, so later rows are skipped even if filled; for example categories
					// A, B, blank, D show dialogs for A and B only.
					for (int i = 0; i < 8; i++)
					{
						if (strQuestionCategory[i].Equals("") || strQuestionCategory[i].Equals(" "))
						{
							break;
						}
						else if (strQuestion[i, 0].Equals("") || strQuestion[i, 0].Equals(" "))
						{
							// A category whose first question is empty or a space gets Question1
							// with only its index and name; otherwise Question2 also receives the
							// whole 8 by 16 question grid.
							Question1 question1 = new Question1(i, strQuestionCategory[i]);
							// ShowDialog blocks until the dialog closes, and Dispose is called
							// because a form shown modally is not disposed when it closes.
							question1.ShowDialog(this);
							question1.Dispose();
						}
						else
						{
							Question2 question2 = new Question2(i, strQuestionCategory[i],strQuestion);
							question2.ShowDialog(this);
							question2.Dispose();
						}
					}
					// Answers are written and the task is marked only after every dialog has
					// closed.
					using (SqlConnection sqlConnection = new SqlConnection(strDBConnect))
					{
						sqlConnection.Open();
						SqlCommand sqlCommand = new SqlCommand("DELETE tb_QuestionData" + QuestionSet + " WHERE GUID = @GUID", sqlConnection);
						sqlCommand.Parameters.AddWithValue("@GUID", strGUID ?? "");
						sqlCommand.ExecuteNonQuery();
						sqlCommand = new SqlCommand("INSERT tb_QuestionData" + QuestionSet + " VALUES(@GUID, @ComputerName, @Data0, @Data1, @Data2, @Data3, @Data4, @Data5, @Data6, @Data7)", sqlConnection);
						sqlCommand.Parameters.AddWithValue("@GUID", strGUID ?? "");
						sqlCommand.Parameters.AddWithValue("@ComputerName", strComputerName ?? "");
						for (int i = 0; i < 8; i++)
						{
							sqlCommand.Parameters.AddWithValue("@Data" + i.ToString(), strAnswerResult[i]);
						}
						sqlCommand.ExecuteNonQuery();
						// Setting Completed to ○ takes the task out of the pending query at the
						// top, so the next call picks the next pending task.
						sqlCommand = new SqlCommand("UPDATE tb_QuestionTask SET Completed = '○' WHERE TaskID = '" + TaskID.ToString() + "'", sqlConnection);
						sqlCommand.ExecuteNonQuery();
					}
					MessageBox.Show("アンケートを送信しました。", "アンケート",
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
				}
			}
			catch (System.Exception QuestionErr)
			{
				ErrLog(QuestionErr);
			}
		}
	}
}
