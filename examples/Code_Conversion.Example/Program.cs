/*
 * Turns each code-table CSV named on the command line into SQL text and bundles it into one zip.
 * The file name picks the target table and the sync mode. The CSV rows are read into a DataTable,
 * and every row yields a CHECK, INSERT and UPDATE statement that is both printed and collected in
 * one buffer. Files with an unknown name or a read error are reported and skipped.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using SolvoRio.Code_Conversion.Shared;

namespace SolvoRio.Code_Conversion.Example
{
    class Program
    {
        //Print the CHECK, INSERT and UPDATE statements of each code-table file given, then zip them all
        static void Main(string[] args)
        {
            string[] Modes = new string[] { "CHECK", "INSERT", "UPDATE" };
            StringBuilder Statements = new StringBuilder();

            foreach (string file in args)
            {
                FieldName_Code_Conversion Field = Init_FieldName.Code_Conversion();
                // Only the bare name is matched, so data/EMSG.CSV is detected as EMSG.CSV.
                string[] Type = General_Function.Detect_TableType(Path.GetFileName(file));
                Field.Table_Type = Type[0];
                Field.Sync_Mode = Type[1];

                if (Field.Table_Type == "")
                {
                    Console.WriteLine(file + ": not a known code table, skipped");
                    continue;
                }

                // Read failures come back through Errmsg rather than as an exception, so an empty
                // value means the table is usable.
                string Errmsg = "";
                DataTable dt = General_Function.CSVToDataTable(file, true, ref Errmsg);
                if (Errmsg != "")
                {
                    Console.WriteLine(file + ": " + Errmsg);
                    continue;
                }

                Console.WriteLine(file + ": table " + Field.Table_Type + ", sync mode " + Field.Sync_Mode);
                foreach (DataRow dr in dt.Rows)
                {
                    // Each row gives CHECK, INSERT and UPDATE in that order, so two rows add six
                    // lines to Statements.
                    foreach (string Mode in Modes)
                    {
                        string Table_Desc = "";
                        string SQL_Stat = General_Function.Generate_SQL_Statement(Mode, Field.Table_Type, dr, ref Table_Desc);
                        Console.WriteLine("  " + Table_Desc + " " + Mode + ": " + SQL_Stat);
                        Statements.AppendLine(SQL_Stat);
                    }
                }
            }

            // The statement file is written and zipped even when no file was usable, and is then
            // empty.
            string Statement_File = Path.GetFullPath("STATEMENTS.SQL");
            string Zip_File = Path.GetFullPath(new Global_Parameter().MDB_ZipName);
            File.WriteAllText(Statement_File, Statements.ToString());
            General_Function.WriteZipFile(Statement_File, Zip_File, 9);
            Console.WriteLine("Zipped " + Path.GetFileName(Statement_File) + " into " + Zip_File);
        }
    }
}
