namespace SolvoRio.Code_Conversion
{
    //FieldName_Code_Conversion suppose to be the Field inside each Source CSV file
    public struct FieldName_Code_Conversion
    {
        //Code_Conversion_Type : sys_tablename.Code_Conversion_Type
        public string Table_Type;
        public string Sync_Mode;
    }

    public static class Init_FieldName
    {
        //Define FieldName of 'Code_Conversion'
        public static FieldName_Code_Conversion Code_Conversion()
        {
            // Starts with no table type and sync mode "N" until a caller assigns other values.
            return new FieldName_Code_Conversion() 
                { Table_Type = "", Sync_Mode = "N" };
        }
    }

    //Define all Table Datafield for SMK Error Code
    public class SMK_RESCode_TableInfo
    {
        //Destination Table Name
        public const string TableName = "SMKRESPCODE";
        //Description
        public const string Table_Description = "SMK Error Code";
        //SolvoRio.sys_tablename
        public const string Sync_Mode = "Y";
        //Source File Name
        public const string DNT_Filename = "EMSG.CSV";

        //Destination_Table_ColumnName : [0], Source_File_ColumnName : [1]
        //Reserved_Marks_for_ColumnValue : [1], Identity_Column_for_Update_Statement : [2]
        public string[] Field1 = new string[] { "CODE", "EMSG_CODE", "Y" };
        /// <summary>
        /// Flag "N" keeps this column out of the WHERE clause. On UPDATE it goes to the SET list
        /// instead.
        /// </summary>
        public string[] Field2 = new string[] { "DESCRIPTION", "EMSG_DESC", "N" };
        /// <summary>
        /// The "?" prefix makes the rest a fixed value, so every generated row gets TYPE='E' and no
        /// CSV column is read.
        /// </summary>
        public string[] Field3 = new string[] { "TYPE", "?E", "N" };
    }

    //Define all Table Datafield for Country Language
    public class Country_TableInfo
    {
        //Destination Table Name
        public const string TableName = "COUNTRY";
        //Description
        public const string Table_Description = "Country";
        //SolvoRio.sys_tablename
        public const string Sync_Mode = "Y";
        //Source File Name
        public const string DNT_Filename = "ZREF016.CSV";

        //Destination_Table_ColumnName : [0], Source_File_ColumnName : [1]
        //Reserved_Marks_for_ColumnValue : [1], Identity_Column_for_Update_Statement : [2]
        public string[] Field1 = new string[] { "CODE", "ZREF_KEY", "Y" };
        /// <summary>
        /// Every public string[] field is picked up by reflection. Adding one adds a column to the
        /// INSERT, SELECT and UPDATE statements.
        /// </summary>
        public string[] Field2 = new string[] { "DESCRIPTION", "ZREF_DES", "N" };
    }
}
