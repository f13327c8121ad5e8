-- Data1: the schema of the whole program (agent, web pages, viewer). T-SQL; it can be applied again
-- to an existing database: each object is created only when it is missing.

-- Web pages (002_eamweb)
IF OBJECT_ID('tb_Basic') IS NULL CREATE TABLE tb_Basic (GUID nvarchar(50) NULL, ComputerName nvarchar(255) NULL, WinVersion nvarchar(255) NULL, WorkGroup nvarchar(255) NULL)
GO
IF OBJECT_ID('tb_Group') IS NULL CREATE TABLE tb_Group (GroupName nvarchar(255) NULL)
GO
IF OBJECT_ID('tb_Search') IS NULL CREATE TABLE tb_Search (SearchName nvarchar(255) NULL)
GO
IF OBJECT_ID('tb_CustomView') IS NULL CREATE TABLE tb_CustomView (ViewName nvarchar(255) NULL)
GO

-- Agent (001_Agent): unmanaged devices and the excluded ones
IF OBJECT_ID('tb_KanrigaiNew') IS NULL CREATE TABLE tb_KanrigaiNew (DetectTime datetime NULL, MACAddress nvarchar(12) NULL, IPAddress nvarchar(50) NULL, ComputerName nvarchar(255) NULL, DetectorIPAddress nvarchar(50) NULL, DetectorComputerName nvarchar(255) NULL)
GO
IF OBJECT_ID('tb_ZyogaiPC') IS NULL CREATE TABLE tb_ZyogaiPC (MACAddress nvarchar(12) NOT NULL)
GO

-- Agent: collection tables. OnOff: row n (in TableNumber order) switches table n on with ○ or 1.
-- Set n: up to eight rows in FieldNumber order. Data n: one row per PC, GUID, ComputerName, Data0 to Data7.
IF OBJECT_ID('tb_RegistryOnOff') IS NULL CREATE TABLE tb_RegistryOnOff (TableNumber int NOT NULL, OnOff nvarchar(10) NOT NULL)
GO
IF OBJECT_ID('tb_RegistrySet1') IS NULL CREATE TABLE tb_RegistrySet1 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, RegistryHive nvarchar(255) NOT NULL, RegistryKey nvarchar(1000) NOT NULL, RegistryValue nvarchar(255) NOT NULL)
GO
IF OBJECT_ID('tb_RegistryData1') IS NULL CREATE TABLE tb_RegistryData1 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_RegistrySet2') IS NULL CREATE TABLE tb_RegistrySet2 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, RegistryHive nvarchar(255) NOT NULL, RegistryKey nvarchar(1000) NOT NULL, RegistryValue nvarchar(255) NOT NULL)
GO
IF OBJECT_ID('tb_RegistryData2') IS NULL CREATE TABLE tb_RegistryData2 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_RegistrySet3') IS NULL CREATE TABLE tb_RegistrySet3 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, RegistryHive nvarchar(255) NOT NULL, RegistryKey nvarchar(1000) NOT NULL, RegistryValue nvarchar(255) NOT NULL)
GO
IF OBJECT_ID('tb_RegistryData3') IS NULL CREATE TABLE tb_RegistryData3 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_RegistrySet4') IS NULL CREATE TABLE tb_RegistrySet4 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, RegistryHive nvarchar(255) NOT NULL, RegistryKey nvarchar(1000) NOT NULL, RegistryValue nvarchar(255) NOT NULL)
GO
IF OBJECT_ID('tb_RegistryData4') IS NULL CREATE TABLE tb_RegistryData4 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_RegistrySet5') IS NULL CREATE TABLE tb_RegistrySet5 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, RegistryHive nvarchar(255) NOT NULL, RegistryKey nvarchar(1000) NOT NULL, RegistryValue nvarchar(255) NOT NULL)
GO
IF OBJECT_ID('tb_RegistryData5') IS NULL CREATE TABLE tb_RegistryData5 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_RegistrySet6') IS NULL CREATE TABLE tb_RegistrySet6 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, RegistryHive nvarchar(255) NOT NULL, RegistryKey nvarchar(1000) NOT NULL, RegistryValue nvarchar(255) NOT NULL)
GO
IF OBJECT_ID('tb_RegistryData6') IS NULL CREATE TABLE tb_RegistryData6 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_RegistrySet7') IS NULL CREATE TABLE tb_RegistrySet7 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, RegistryHive nvarchar(255) NOT NULL, RegistryKey nvarchar(1000) NOT NULL, RegistryValue nvarchar(255) NOT NULL)
GO
IF OBJECT_ID('tb_RegistryData7') IS NULL CREATE TABLE tb_RegistryData7 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_RegistrySet8') IS NULL CREATE TABLE tb_RegistrySet8 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, RegistryHive nvarchar(255) NOT NULL, RegistryKey nvarchar(1000) NOT NULL, RegistryValue nvarchar(255) NOT NULL)
GO
IF OBJECT_ID('tb_RegistryData8') IS NULL CREATE TABLE tb_RegistryData8 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_FileVersionOnOff') IS NULL CREATE TABLE tb_FileVersionOnOff (TableNumber int NOT NULL, OnOff nvarchar(10) NOT NULL)
GO
IF OBJECT_ID('tb_FileVersionSet1') IS NULL CREATE TABLE tb_FileVersionSet1 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, FileName nvarchar(1000) NOT NULL)
GO
IF OBJECT_ID('tb_FileVersionData1') IS NULL CREATE TABLE tb_FileVersionData1 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_FileVersionSet2') IS NULL CREATE TABLE tb_FileVersionSet2 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, FileName nvarchar(1000) NOT NULL)
GO
IF OBJECT_ID('tb_FileVersionData2') IS NULL CREATE TABLE tb_FileVersionData2 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_FileVersionSet3') IS NULL CREATE TABLE tb_FileVersionSet3 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, FileName nvarchar(1000) NOT NULL)
GO
IF OBJECT_ID('tb_FileVersionData3') IS NULL CREATE TABLE tb_FileVersionData3 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_FileVersionSet4') IS NULL CREATE TABLE tb_FileVersionSet4 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, FileName nvarchar(1000) NOT NULL)
GO
IF OBJECT_ID('tb_FileVersionData4') IS NULL CREATE TABLE tb_FileVersionData4 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_FileVersionSet5') IS NULL CREATE TABLE tb_FileVersionSet5 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, FileName nvarchar(1000) NOT NULL)
GO
IF OBJECT_ID('tb_FileVersionData5') IS NULL CREATE TABLE tb_FileVersionData5 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_FileVersionSet6') IS NULL CREATE TABLE tb_FileVersionSet6 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, FileName nvarchar(1000) NOT NULL)
GO
IF OBJECT_ID('tb_FileVersionData6') IS NULL CREATE TABLE tb_FileVersionData6 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_FileVersionSet7') IS NULL CREATE TABLE tb_FileVersionSet7 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, FileName nvarchar(1000) NOT NULL)
GO
IF OBJECT_ID('tb_FileVersionData7') IS NULL CREATE TABLE tb_FileVersionData7 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_FileVersionSet8') IS NULL CREATE TABLE tb_FileVersionSet8 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, FileName nvarchar(1000) NOT NULL)
GO
IF OBJECT_ID('tb_FileVersionData8') IS NULL CREATE TABLE tb_FileVersionData8 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_FileUpdateOnOff') IS NULL CREATE TABLE tb_FileUpdateOnOff (TableNumber int NOT NULL, OnOff nvarchar(10) NOT NULL)
GO
IF OBJECT_ID('tb_FileUpdateSet1') IS NULL CREATE TABLE tb_FileUpdateSet1 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, FileName nvarchar(1000) NOT NULL)
GO
IF OBJECT_ID('tb_FileUpdateData1') IS NULL CREATE TABLE tb_FileUpdateData1 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_FileUpdateSet2') IS NULL CREATE TABLE tb_FileUpdateSet2 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, FileName nvarchar(1000) NOT NULL)
GO
IF OBJECT_ID('tb_FileUpdateData2') IS NULL CREATE TABLE tb_FileUpdateData2 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_FileUpdateSet3') IS NULL CREATE TABLE tb_FileUpdateSet3 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, FileName nvarchar(1000) NOT NULL)
GO
IF OBJECT_ID('tb_FileUpdateData3') IS NULL CREATE TABLE tb_FileUpdateData3 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_FileUpdateSet4') IS NULL CREATE TABLE tb_FileUpdateSet4 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, FileName nvarchar(1000) NOT NULL)
GO
IF OBJECT_ID('tb_FileUpdateData4') IS NULL CREATE TABLE tb_FileUpdateData4 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_FileUpdateSet5') IS NULL CREATE TABLE tb_FileUpdateSet5 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, FileName nvarchar(1000) NOT NULL)
GO
IF OBJECT_ID('tb_FileUpdateData5') IS NULL CREATE TABLE tb_FileUpdateData5 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_FileUpdateSet6') IS NULL CREATE TABLE tb_FileUpdateSet6 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, FileName nvarchar(1000) NOT NULL)
GO
IF OBJECT_ID('tb_FileUpdateData6') IS NULL CREATE TABLE tb_FileUpdateData6 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_FileUpdateSet7') IS NULL CREATE TABLE tb_FileUpdateSet7 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, FileName nvarchar(1000) NOT NULL)
GO
IF OBJECT_ID('tb_FileUpdateData7') IS NULL CREATE TABLE tb_FileUpdateData7 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_FileUpdateSet8') IS NULL CREATE TABLE tb_FileUpdateSet8 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, FileName nvarchar(1000) NOT NULL)
GO
IF OBJECT_ID('tb_FileUpdateData8') IS NULL CREATE TABLE tb_FileUpdateData8 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_INIFileOnOff') IS NULL CREATE TABLE tb_INIFileOnOff (TableNumber int NOT NULL, OnOff nvarchar(10) NOT NULL)
GO
IF OBJECT_ID('tb_INIFileSet1') IS NULL CREATE TABLE tb_INIFileSet1 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, FileName nvarchar(1000) NOT NULL, Section nvarchar(255) NOT NULL, KeyName nvarchar(255) NOT NULL)
GO
IF OBJECT_ID('tb_INIFileData1') IS NULL CREATE TABLE tb_INIFileData1 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_INIFileSet2') IS NULL CREATE TABLE tb_INIFileSet2 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, FileName nvarchar(1000) NOT NULL, Section nvarchar(255) NOT NULL, KeyName nvarchar(255) NOT NULL)
GO
IF OBJECT_ID('tb_INIFileData2') IS NULL CREATE TABLE tb_INIFileData2 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_INIFileSet3') IS NULL CREATE TABLE tb_INIFileSet3 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, FileName nvarchar(1000) NOT NULL, Section nvarchar(255) NOT NULL, KeyName nvarchar(255) NOT NULL)
GO
IF OBJECT_ID('tb_INIFileData3') IS NULL CREATE TABLE tb_INIFileData3 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_INIFileSet4') IS NULL CREATE TABLE tb_INIFileSet4 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, FileName nvarchar(1000) NOT NULL, Section nvarchar(255) NOT NULL, KeyName nvarchar(255) NOT NULL)
GO
IF OBJECT_ID('tb_INIFileData4') IS NULL CREATE TABLE tb_INIFileData4 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_INIFileSet5') IS NULL CREATE TABLE tb_INIFileSet5 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, FileName nvarchar(1000) NOT NULL, Section nvarchar(255) NOT NULL, KeyName nvarchar(255) NOT NULL)
GO
IF OBJECT_ID('tb_INIFileData5') IS NULL CREATE TABLE tb_INIFileData5 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_INIFileSet6') IS NULL CREATE TABLE tb_INIFileSet6 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, FileName nvarchar(1000) NOT NULL, Section nvarchar(255) NOT NULL, KeyName nvarchar(255) NOT NULL)
GO
IF OBJECT_ID('tb_INIFileData6') IS NULL CREATE TABLE tb_INIFileData6 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_INIFileSet7') IS NULL CREATE TABLE tb_INIFileSet7 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, FileName nvarchar(1000) NOT NULL, Section nvarchar(255) NOT NULL, KeyName nvarchar(255) NOT NULL)
GO
IF OBJECT_ID('tb_INIFileData7') IS NULL CREATE TABLE tb_INIFileData7 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_INIFileSet8') IS NULL CREATE TABLE tb_INIFileSet8 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, FileName nvarchar(1000) NOT NULL, Section nvarchar(255) NOT NULL, KeyName nvarchar(255) NOT NULL)
GO
IF OBJECT_ID('tb_INIFileData8') IS NULL CREATE TABLE tb_INIFileData8 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO

-- Agent: questionnaires. A task names its question set (1 to 8) and is × until answered, then ○.
IF OBJECT_ID('tb_QuestionTask') IS NULL CREATE TABLE tb_QuestionTask (TaskID int NOT NULL, GUID nvarchar(50) NOT NULL, QuestionSet nvarchar(10) NOT NULL, Completed nvarchar(10) NOT NULL)
GO
IF OBJECT_ID('tb_QuestionSet1') IS NULL CREATE TABLE tb_QuestionSet1 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, Category nvarchar(255) NOT NULL, Choice1 nvarchar(255) NOT NULL DEFAULT N'', Choice2 nvarchar(255) NOT NULL DEFAULT N'', Choice3 nvarchar(255) NOT NULL DEFAULT N'', Choice4 nvarchar(255) NOT NULL DEFAULT N'', Choice5 nvarchar(255) NOT NULL DEFAULT N'', Choice6 nvarchar(255) NOT NULL DEFAULT N'', Choice7 nvarchar(255) NOT NULL DEFAULT N'', Choice8 nvarchar(255) NOT NULL DEFAULT N'', Choice9 nvarchar(255) NOT NULL DEFAULT N'', Choice10 nvarchar(255) NOT NULL DEFAULT N'', Choice11 nvarchar(255) NOT NULL DEFAULT N'', Choice12 nvarchar(255) NOT NULL DEFAULT N'', Choice13 nvarchar(255) NOT NULL DEFAULT N'', Choice14 nvarchar(255) NOT NULL DEFAULT N'', Choice15 nvarchar(255) NOT NULL DEFAULT N'', Choice16 nvarchar(255) NOT NULL DEFAULT N'')
GO
IF OBJECT_ID('tb_QuestionData1') IS NULL CREATE TABLE tb_QuestionData1 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_QuestionSet2') IS NULL CREATE TABLE tb_QuestionSet2 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, Category nvarchar(255) NOT NULL, Choice1 nvarchar(255) NOT NULL DEFAULT N'', Choice2 nvarchar(255) NOT NULL DEFAULT N'', Choice3 nvarchar(255) NOT NULL DEFAULT N'', Choice4 nvarchar(255) NOT NULL DEFAULT N'', Choice5 nvarchar(255) NOT NULL DEFAULT N'', Choice6 nvarchar(255) NOT NULL DEFAULT N'', Choice7 nvarchar(255) NOT NULL DEFAULT N'', Choice8 nvarchar(255) NOT NULL DEFAULT N'', Choice9 nvarchar(255) NOT NULL DEFAULT N'', Choice10 nvarchar(255) NOT NULL DEFAULT N'', Choice11 nvarchar(255) NOT NULL DEFAULT N'', Choice12 nvarchar(255) NOT NULL DEFAULT N'', Choice13 nvarchar(255) NOT NULL DEFAULT N'', Choice14 nvarchar(255) NOT NULL DEFAULT N'', Choice15 nvarchar(255) NOT NULL DEFAULT N'', Choice16 nvarchar(255) NOT NULL DEFAULT N'')
GO
IF OBJECT_ID('tb_QuestionData2') IS NULL CREATE TABLE tb_QuestionData2 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_QuestionSet3') IS NULL CREATE TABLE tb_QuestionSet3 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, Category nvarchar(255) NOT NULL, Choice1 nvarchar(255) NOT NULL DEFAULT N'', Choice2 nvarchar(255) NOT NULL DEFAULT N'', Choice3 nvarchar(255) NOT NULL DEFAULT N'', Choice4 nvarchar(255) NOT NULL DEFAULT N'', Choice5 nvarchar(255) NOT NULL DEFAULT N'', Choice6 nvarchar(255) NOT NULL DEFAULT N'', Choice7 nvarchar(255) NOT NULL DEFAULT N'', Choice8 nvarchar(255) NOT NULL DEFAULT N'', Choice9 nvarchar(255) NOT NULL DEFAULT N'', Choice10 nvarchar(255) NOT NULL DEFAULT N'', Choice11 nvarchar(255) NOT NULL DEFAULT N'', Choice12 nvarchar(255) NOT NULL DEFAULT N'', Choice13 nvarchar(255) NOT NULL DEFAULT N'', Choice14 nvarchar(255) NOT NULL DEFAULT N'', Choice15 nvarchar(255) NOT NULL DEFAULT N'', Choice16 nvarchar(255) NOT NULL DEFAULT N'')
GO
IF OBJECT_ID('tb_QuestionData3') IS NULL CREATE TABLE tb_QuestionData3 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_QuestionSet4') IS NULL CREATE TABLE tb_QuestionSet4 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, Category nvarchar(255) NOT NULL, Choice1 nvarchar(255) NOT NULL DEFAULT N'', Choice2 nvarchar(255) NOT NULL DEFAULT N'', Choice3 nvarchar(255) NOT NULL DEFAULT N'', Choice4 nvarchar(255) NOT NULL DEFAULT N'', Choice5 nvarchar(255) NOT NULL DEFAULT N'', Choice6 nvarchar(255) NOT NULL DEFAULT N'', Choice7 nvarchar(255) NOT NULL DEFAULT N'', Choice8 nvarchar(255) NOT NULL DEFAULT N'', Choice9 nvarchar(255) NOT NULL DEFAULT N'', Choice10 nvarchar(255) NOT NULL DEFAULT N'', Choice11 nvarchar(255) NOT NULL DEFAULT N'', Choice12 nvarchar(255) NOT NULL DEFAULT N'', Choice13 nvarchar(255) NOT NULL DEFAULT N'', Choice14 nvarchar(255) NOT NULL DEFAULT N'', Choice15 nvarchar(255) NOT NULL DEFAULT N'', Choice16 nvarchar(255) NOT NULL DEFAULT N'')
GO
IF OBJECT_ID('tb_QuestionData4') IS NULL CREATE TABLE tb_QuestionData4 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_QuestionSet5') IS NULL CREATE TABLE tb_QuestionSet5 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, Category nvarchar(255) NOT NULL, Choice1 nvarchar(255) NOT NULL DEFAULT N'', Choice2 nvarchar(255) NOT NULL DEFAULT N'', Choice3 nvarchar(255) NOT NULL DEFAULT N'', Choice4 nvarchar(255) NOT NULL DEFAULT N'', Choice5 nvarchar(255) NOT NULL DEFAULT N'', Choice6 nvarchar(255) NOT NULL DEFAULT N'', Choice7 nvarchar(255) NOT NULL DEFAULT N'', Choice8 nvarchar(255) NOT NULL DEFAULT N'', Choice9 nvarchar(255) NOT NULL DEFAULT N'', Choice10 nvarchar(255) NOT NULL DEFAULT N'', Choice11 nvarchar(255) NOT NULL DEFAULT N'', Choice12 nvarchar(255) NOT NULL DEFAULT N'', Choice13 nvarchar(255) NOT NULL DEFAULT N'', Choice14 nvarchar(255) NOT NULL DEFAULT N'', Choice15 nvarchar(255) NOT NULL DEFAULT N'', Choice16 nvarchar(255) NOT NULL DEFAULT N'')
GO
IF OBJECT_ID('tb_QuestionData5') IS NULL CREATE TABLE tb_QuestionData5 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_QuestionSet6') IS NULL CREATE TABLE tb_QuestionSet6 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, Category nvarchar(255) NOT NULL, Choice1 nvarchar(255) NOT NULL DEFAULT N'', Choice2 nvarchar(255) NOT NULL DEFAULT N'', Choice3 nvarchar(255) NOT NULL DEFAULT N'', Choice4 nvarchar(255) NOT NULL DEFAULT N'', Choice5 nvarchar(255) NOT NULL DEFAULT N'', Choice6 nvarchar(255) NOT NULL DEFAULT N'', Choice7 nvarchar(255) NOT NULL DEFAULT N'', Choice8 nvarchar(255) NOT NULL DEFAULT N'', Choice9 nvarchar(255) NOT NULL DEFAULT N'', Choice10 nvarchar(255) NOT NULL DEFAULT N'', Choice11 nvarchar(255) NOT NULL DEFAULT N'', Choice12 nvarchar(255) NOT NULL DEFAULT N'', Choice13 nvarchar(255) NOT NULL DEFAULT N'', Choice14 nvarchar(255) NOT NULL DEFAULT N'', Choice15 nvarchar(255) NOT NULL DEFAULT N'', Choice16 nvarchar(255) NOT NULL DEFAULT N'')
GO
IF OBJECT_ID('tb_QuestionData6') IS NULL CREATE TABLE tb_QuestionData6 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_QuestionSet7') IS NULL CREATE TABLE tb_QuestionSet7 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, Category nvarchar(255) NOT NULL, Choice1 nvarchar(255) NOT NULL DEFAULT N'', Choice2 nvarchar(255) NOT NULL DEFAULT N'', Choice3 nvarchar(255) NOT NULL DEFAULT N'', Choice4 nvarchar(255) NOT NULL DEFAULT N'', Choice5 nvarchar(255) NOT NULL DEFAULT N'', Choice6 nvarchar(255) NOT NULL DEFAULT N'', Choice7 nvarchar(255) NOT NULL DEFAULT N'', Choice8 nvarchar(255) NOT NULL DEFAULT N'', Choice9 nvarchar(255) NOT NULL DEFAULT N'', Choice10 nvarchar(255) NOT NULL DEFAULT N'', Choice11 nvarchar(255) NOT NULL DEFAULT N'', Choice12 nvarchar(255) NOT NULL DEFAULT N'', Choice13 nvarchar(255) NOT NULL DEFAULT N'', Choice14 nvarchar(255) NOT NULL DEFAULT N'', Choice15 nvarchar(255) NOT NULL DEFAULT N'', Choice16 nvarchar(255) NOT NULL DEFAULT N'')
GO
IF OBJECT_ID('tb_QuestionData7') IS NULL CREATE TABLE tb_QuestionData7 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO
IF OBJECT_ID('tb_QuestionSet8') IS NULL CREATE TABLE tb_QuestionSet8 (FieldNumber int NOT NULL, FieldName nvarchar(255) NULL, Category nvarchar(255) NOT NULL, Choice1 nvarchar(255) NOT NULL DEFAULT N'', Choice2 nvarchar(255) NOT NULL DEFAULT N'', Choice3 nvarchar(255) NOT NULL DEFAULT N'', Choice4 nvarchar(255) NOT NULL DEFAULT N'', Choice5 nvarchar(255) NOT NULL DEFAULT N'', Choice6 nvarchar(255) NOT NULL DEFAULT N'', Choice7 nvarchar(255) NOT NULL DEFAULT N'', Choice8 nvarchar(255) NOT NULL DEFAULT N'', Choice9 nvarchar(255) NOT NULL DEFAULT N'', Choice10 nvarchar(255) NOT NULL DEFAULT N'', Choice11 nvarchar(255) NOT NULL DEFAULT N'', Choice12 nvarchar(255) NOT NULL DEFAULT N'', Choice13 nvarchar(255) NOT NULL DEFAULT N'', Choice14 nvarchar(255) NOT NULL DEFAULT N'', Choice15 nvarchar(255) NOT NULL DEFAULT N'', Choice16 nvarchar(255) NOT NULL DEFAULT N'')
GO
IF OBJECT_ID('tb_QuestionData8') IS NULL CREATE TABLE tb_QuestionData8 (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Data0 ntext, Data1 ntext, Data2 ntext, Data3 ntext, Data4 ntext, Data5 ntext, Data6 ntext, Data7 ntext)
GO

-- Viewer (003_viewer01): application-usage log, banned URLs and apps, print and file logs
IF OBJECT_ID('tb_AppLog') IS NULL CREATE TABLE tb_AppLog (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, StartTime datetime NOT NULL, Minutes int NOT NULL, ProcessName nvarchar(255) NOT NULL, WindowTitle nvarchar(1000) NULL, URL nvarchar(2000) NULL)
GO
IF OBJECT_ID('vw_AppLog') IS NOT NULL DROP VIEW vw_AppLog
GO
CREATE VIEW vw_AppLog AS SELECT GUID AS [ﾕﾆｰｸID], ComputerName AS [ｺﾝﾋﾟｭｰﾀ名], StartTime AS [使用開始], Minutes AS [分], ProcessName AS [プロセス名], WindowTitle AS [ウィンドウタイトル], URL AS [URL] FROM tb_AppLog
GO
IF OBJECT_ID('tb_KinsiURL') IS NULL CREATE TABLE tb_KinsiURL (URL nvarchar(255) NOT NULL)
GO
IF OBJECT_ID('tb_KinsiApp') IS NULL CREATE TABLE tb_KinsiApp (AppName nvarchar(255) NOT NULL)
GO
IF OBJECT_ID('tb_PrintLog') IS NULL CREATE TABLE tb_PrintLog (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, PrinterName nvarchar(255) NULL, DocumentName nvarchar(1000) NULL, PrintTime datetime NOT NULL, Pages int NULL)
GO
IF OBJECT_ID('tb_FileLog') IS NULL CREATE TABLE tb_FileLog (GUID nvarchar(50) NOT NULL, ComputerName nvarchar(255) NULL, Operation nvarchar(50) NULL, LogTime datetime NOT NULL, FileName nvarchar(1000) NULL)
GO
