-- The local database, built when its file is new. Statements end with a semicolon.
CREATE TABLE [Tbl_Stage] ([Game_Mode] INTEGER NOT NULL, [Stage_Id] INTEGER NOT NULL, [Stage_Data] INTEGER NOT NULL);
CREATE TABLE [Tbl_Data_Int] ([Id] INTEGER NOT NULL, [Data] INTEGER);
CREATE TABLE [Tbl_Data_Str] ([Id] INTEGER NOT NULL, [Data] TEXT);
CREATE TABLE [Tbl_Score] ([Score] INTEGER NOT NULL, [User_Name] TEXT, [Country] TEXT, [Insert_Time] TEXT);
CREATE TABLE [Tbl_User_Item] ([category_id] INTEGER NOT NULL, [item_id] INTEGER NOT NULL, [use_flag] INTEGER NOT NULL, [name] TEXT, [state01] INTEGER, [state02] INTEGER, [state03] INTEGER, [state04] INTEGER, [state05] INTEGER, [state06] INTEGER, [state07] INTEGER, [state08] INTEGER, [state09] INTEGER, [state10] INTEGER);
CREATE TABLE [Tbl_Create_Stage] ([Stage_No] INTEGER NOT NULL UNIQUE,[Stage_Data] TEXT NOT NULL,[User_Name] TEXT NOT NULL,[Star_Num] INTEGER,[state_num_01] INTEGER,[state_num_02] INTEGER,[state_str_01] TEXT,[state_str_02] TEXT,PRIMARY KEY(Stage_No));
