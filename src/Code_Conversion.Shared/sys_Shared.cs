/*
 * Maps a source file name to a destination table and sync mode, reads a pipe-delimited source file
 * into a DataTable of strings, and builds INSERT, SELECT or UPDATE text for one row.
 * Generate_SQL_Statement expects the table name that Detect_TableType returns, and passes the
 * growing statement by ref to one of the Get_SQL_*_Details helpers. Those helpers read the
 * string[] descriptor fields of SMK_RESCode_TableInfo or Country_TableInfo by reflection.
 * WriteZipFile separately packs one file into a zip archive, and the class keeps no state between
 * calls.
 */
using System;
using System.Data;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;

namespace SolvoRio.Code_Conversion.Shared
{
    //The General_Function class includes the generic functions
    //which can be used during Ready-To-Insert/Read SQL statement, and load the contents of .CSV file into datatable
    public static class General_Function
    {
        //Based on the filename to detect the 'Code_Conversion' Type,
        //and return the name of 'Code_Conversion' type, and the table syncronization mode.
        public static string[] Detect_TableType(string File_Name)
        {
            // Stays {"",""} when the name matches neither DNT_Filename; the match is exact and
            // case-sensitive, so "emsg.csv" is not recognised.
            string[] rtn = new string[2] { "", "" };

            try
            {
                switch (File_Name)
                {
                    case SMK_RESCode_TableInfo.DNT_Filename:
                        rtn[0] = SMK_RESCode_TableInfo.TableName;
                        rtn[1] = SMK_RESCode_TableInfo.Sync_Mode;
                        break;
                    case Country_TableInfo.DNT_Filename:
                        rtn[0] = Country_TableInfo.TableName;
                        rtn[1] = Country_TableInfo.Sync_Mode;
                        break;
                }
            }
            catch(Exception)
            { }

            return rtn;
        }

        //Based on the input parameters, return an SQL Statement
        //parameter 'ITEM.Field()' is a string[], which context is Fieldname in destination, Fieldname in source (or a '?'-prefixed fixed value), Identity flag (Y/N)
        public static string Generate_SQL_Statement(string sMode, string sTable_Type, DataRow drRecord, ref string sTable_Desc)
        {
            // Any mode other than "INSERT" or "CHECK" produces an UPDATE.
            string SQL_Stat = "";

            if (sMode == "INSERT")
            {
                SQL_Stat = "INSERT INTO ";
            }
            else if (sMode == "CHECK")
            {
                SQL_Stat = "SELECT * FROM ";
            }
            else
            {
                SQL_Stat = "UPDATE ";
            }

            // An unknown table type returns only the verb, such as "UPDATE ", and leaves
            // sTable_Desc unchanged.
            switch (sTable_Type)
            {
                case SMK_RESCode_TableInfo.TableName:
                    SQL_Stat += SMK_RESCode_TableInfo.TableName + " ";
                    SMK_RESCode_TableInfo SMK = new SMK_RESCode_TableInfo();
                    sTable_Desc = SMK_RESCode_TableInfo.Table_Description;

                    if (sMode == "INSERT")
                    {
                        // Example: with EMSG_CODE "A1" and EMSG_DESC "O'K" this yields INSERT INTO
                        // SMKRESPCODE (CODE,DESCRIPTION,TYPE)VALUES('A1','O''K','E').
                        Get_SQL_Insert_Details(SMK, drRecord, ref SQL_Stat);
                    }
                    else if (sMode == "CHECK")
                    {
                        Get_SQL_Select_Details(SMK, drRecord, ref SQL_Stat);
                    }
                    else
                    {
                        Get_SQL_Update_Details(SMK, drRecord, ref SQL_Stat);
                    }
                    break;
                case Country_TableInfo.TableName:
                    SQL_Stat += Country_TableInfo.TableName + " ";
                    Country_TableInfo Country = new Country_TableInfo();
                    sTable_Desc = Country_TableInfo.Table_Description;
                    if (sMode == "INSERT")
                    {
                        Get_SQL_Insert_Details(Country, drRecord, ref SQL_Stat);
                    }
                    else if (sMode == "CHECK")
                    {
                        Get_SQL_Select_Details(Country, drRecord, ref SQL_Stat);
                    }
                    else
                    {
                        Get_SQL_Update_Details(Country, drRecord, ref SQL_Stat);
                    }
                    break;
            }

            return SQL_Stat;

        }

        //For SQL Insert Statement
        //Combine the ITEM.Field()
        public static void Get_SQL_Insert_Details(object sClass, DataRow drRecord, ref string SQL_Stat)
        {
            string[] Fd_Inf = new string[3] { "", "", "" };
            string Fd_All_Name = "";
            string Fd_All_Value = "";

            // GetFields also returns the public const fields, but their type is String, not
            // String[], so the switch skips them; the column order is the order GetFields returns.
            System.Reflection.FieldInfo[] Fds = sClass.GetType().GetFields();

            for (int i = 0; i < Fds.Length; i++)
            {
                System.Reflection.FieldInfo eField = Fds[i];
                switch (eField.FieldType.FullName)
                {
                    case "System.String[]":
                        Fd_Inf = (string[])eField.GetValue(sClass);
                        break;
                    default:
                        continue;
                }

                Fd_All_Name += Fd_Inf[0] + ",";

                // A source name starting with '?' is a fixed value: "?E" writes 'E' instead of
                // reading a row column. An empty source name throws here.
                if (Fd_Inf[1].Substring(0, 1) == "?")
                { Fd_All_Value += "'" + Fd_Inf[1].Substring(1) + "',"; }
                else
                { Fd_All_Value += "'" + drRecord[Fd_Inf[1]].ToString().Replace("'", "''") + "',"; }
            }

            // Removes the trailing comma from each list; a class with no string[] fields would
            // make Substring throw.
            Fd_All_Name = "(" + Fd_All_Name.Substring(0, Fd_All_Name.Length - 1) + ")VALUES";
            Fd_All_Value = "(" + Fd_All_Value.Substring(0, Fd_All_Value.Length - 1) + ")";

            SQL_Stat += (Fd_All_Name + Fd_All_Value);
        }

        //For SQL Select Statement
        public static void Get_SQL_Select_Details(object sClass, DataRow drRecord, ref string SQL_Stat)
        {
            string[] Fd_Inf = new string[3] { "", "", "" };
            // The table name already ends in a space, so the result has two spaces, e.g. SELECT *
            // FROM COUNTRY  WHERE CODE='MY' for ZREF_KEY "MY".
            SQL_Stat += " WHERE ";

            System.Reflection.FieldInfo[] Fds = sClass.GetType().GetFields();

            for (int i = 0; i < Fds.Length; i++)
            {
                System.Reflection.FieldInfo eField = Fds[i];
                switch (eField.FieldType.FullName)
                {
                    case "System.String[]":
                        Fd_Inf = (string[])eField.GetValue(sClass);
                        break;
                    default:
                        continue;
                }

                // Only identity columns (third element "Y") form the condition, and their value
                // always comes from the row, so a '?' fixed value is not handled here.
                if (Fd_Inf[2] == "Y")
                {
                    SQL_Stat += Fd_Inf[0] + "='" + drRecord[Fd_Inf[1]].ToString().Replace("'", "''") + "',";
                }
            }

            // Drops the comma after the last condition; with no identity field it removes the
            // space after WHERE instead.
            SQL_Stat = SQL_Stat.Substring(0, SQL_Stat.Length - 1);
        }

        //For SQL Update Statement
        public static void Get_SQL_Update_Details(object sClass, DataRow drRecord, ref string SQL_Stat)
        {
            string[] Fd_Inf = new string[3] { "", "", "" };
            string Fd_Other = "";
            string Fd_Identity = "";
            // Identity columns go to the WHERE part and all other columns to the SET part, e.g.
            // UPDATE COUNTRY  SET DESCRIPTION='Malaysia' WHERE CODE='MY'.
            SQL_Stat += " SET ";

            System.Reflection.FieldInfo[] Fds = sClass.GetType().GetFields();

            for (int i = 0; i < Fds.Length; i++)
            {
                System.Reflection.FieldInfo eField = Fds[i];
                switch (eField.FieldType.FullName)
                {
                    case "System.String[]":
                        Fd_Inf = (string[])eField.GetValue(sClass);
                        break;
                    default:
                        continue;
                }

                if (Fd_Inf[2] == "Y")
                {
                    Fd_Identity += Fd_Inf[0] + "='" + drRecord[Fd_Inf[1]].ToString().Replace("'", "''") + "',";
                }
                else
                {
                    Fd_Other += Fd_Inf[0] + "=";

                    if (Fd_Inf[1].Substring(0, 1) == "?")
                    { Fd_Other += "'" + Fd_Inf[1].Substring(1) + "',"; }
                    else
                    { Fd_Other += "'" + drRecord[Fd_Inf[1]].ToString().Replace("'", "''") + "',"; }
                }
            }

            // Both lists must hold at least one entry, otherwise Substring gets a length of -1 and
            // throws.
            Fd_Other = Fd_Other.Substring(0, Fd_Other.Length - 1);
            Fd_Identity = Fd_Identity.Substring(0, Fd_Identity.Length - 1);

            SQL_Stat += (Fd_Other + " WHERE " + Fd_Identity);
        }

        //Convert TXT(CSV) to DataTable
        //@file:Path of .csv File
        //isRowOneHeader:Frist row is column name. (true/false)
        //Errmsg:Error Message
        public static DataTable CSVToDataTable(string file, bool isRowOneHeader, ref string Errmsg)
        {
            Errmsg = "";
            DataTable csvData = new DataTable();
            // Reads the whole file into memory; a missing file throws from here rather than
            // setting Errmsg.
            string[] arr = File.ReadAllLines(file);

            if (arr.Length == 0)
            {
                Errmsg = "File is empty";
                return csvData;
            }

            // Fields are split on '|', not commas, and the first line fixes the column count for
            // every row.
            string[] headers = arr[0].Split('|');
            int Start = 0;

            if (isRowOneHeader)
            {
                Start = 1;
                for (int i = 0; i < headers.Length; i++)
                {
                    // Spaces become underscores so rows can be looked up by names like EMSG_CODE;
                    // a repeated header name makes Columns.Add throw.
                    headers[i] = headers[i].Replace(" ", "_");
                    csvData.Columns.Add(headers[i], typeof(string));
                }
            }
            else //is Row First is data..not column name   
            {
                for (int i = 0; i < headers.Length; i++)
                {
                    csvData.Columns.Add("col" + (i + 1), typeof(string));
                }
            }

            // A header-only file gives a table with columns but no rows.
            for (int i = Start; i < arr.Length; i++)
            {

                DataRow row = csvData.NewRow();

                for (int j = 0; j < headers.Length; j++)
                {
                    // Each line is split again for every column; a line with fewer fields than the
                    // first line, such as a blank last line, throws, and extra fields are ignored.
                    row[j] = arr[i].Split('|')[j];
                }

                csvData.Rows.Add(row);
            }
            return csvData;
        }
        //Convert TXT(CSV) to DataTable

        //Zip Process
        public static void WriteZipFile(string filesToZip, string path, int compression)
        {
            // Depending on the directory this could be very large and would require more attention
            // in a commercial package.

            if (compression < 0 || compression > 9)
                throw new ArgumentException("Invalid compression rate.");
            // Only the target folder is checked; File.Create below overwrites an existing archive.
            if (!Directory.Exists(new FileInfo(path).Directory.ToString()))
                throw new ArgumentException("The Path does not exist.");
            if (!File.Exists(filesToZip))
                throw new ArgumentException(string.Format("The File{0}does not exist!", filesToZip));

            Crc32 crc32 = new Crc32();
            ZipOutputStream stream = new ZipOutputStream(File.Create(path));
            stream.SetLevel(compression);

            // The entry keeps just the file name, so the archive holds no folder structure.
            ZipEntry entry = new ZipEntry(Path.GetFileName(filesToZip));
            entry.DateTime = DateTime.Now;
            using (FileStream fs = File.OpenRead(filesToZip))
            {
                // The whole file is read at once so its size and CRC can be set on the entry
                // before PutNextEntry writes the entry header.
                byte[] data = new byte[fs.Length];
                fs.Read(data, 0, data.Length);
                entry.Size = fs.Length;
                fs.Close();
                crc32.Reset();
                crc32.Update(data);
                entry.Crc = crc32.Value;
                stream.PutNextEntry(entry);
                stream.Write(data, 0, data.Length);
            }

            // Finish writes the zip directory, and Close also closes the underlying file stream.
            stream.Finish();
            stream.Close();
        }
        //Zip Process
    }
}
