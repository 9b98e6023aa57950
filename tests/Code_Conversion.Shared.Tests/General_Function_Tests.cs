/*
 * Checks the shared conversion helpers against small files written to a temporary folder. Each
 * test writes its input, then feeds it to Detect_TableType, CSVToDataTable, Generate_SQL_Statement
 * or WriteZipFile. The SQL test reads its rows through CSVToDataTable, so a reader fault also
 * fails there. Dispose removes the folder with everything in it.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using SolvoRio.Code_Conversion.Shared;
using Xunit;

namespace SolvoRio.Code_Conversion.Tests
{
    public class General_Function_Tests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own GUID-named folder
        /// and files never collide.
        /// </summary>
        private readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }

        //Write a file in the temporary folder and return its path
        private string Write_File(string File_Name, string Content)
        {
            string file = Path.Combine(Folder, File_Name);
            File.WriteAllText(file, Content);
            return file;
        }

        [Fact]
        public void Detect_TableType_Knows_Both_Files()
        {
            // Only EMSG.CSV and ZREF016.CSV map to a table. Any other name yields two empty
            // strings, which Program treats as a file to skip.
            Assert.Equal(new[] { "SMKRESPCODE", "Y" }, General_Function.Detect_TableType("EMSG.CSV"));
            Assert.Equal(new[] { "COUNTRY", "Y" }, General_Function.Detect_TableType("ZREF016.CSV"));
            Assert.Equal(new[] { "", "" }, General_Function.Detect_TableType("OTHER.CSV"));
        }

        [Fact]
        public void CSVToDataTable_Reads_With_And_Without_Header()
        {
            // Starting with x proves that a successful read clears Errmsg to empty.
            string Errmsg = "x";
            string file = Write_File("EMSG.CSV", "EMSG CODE|EMSG_DESC\nE01|Card not found\nE02|PIN wrong\n");

            DataTable dt = General_Function.CSVToDataTable(file, true, ref Errmsg);
            Assert.Equal("", Errmsg);
            // The space in the header EMSG CODE comes back as an underscore in the column name.
            Assert.Equal("EMSG_CODE", dt.Columns[0].ColumnName);
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal("PIN wrong", dt.Rows[1]["EMSG_DESC"]);

            // Without a header the first line stays a data row, giving three rows and columns
            // named col1, col2.
            dt = General_Function.CSVToDataTable(file, false, ref Errmsg);
            Assert.Equal("col2", dt.Columns[1].ColumnName);
            Assert.Equal(3, dt.Rows.Count);
            Assert.Equal("EMSG CODE", dt.Rows[0]["col1"]);

            // An empty file reports its error in Errmsg and returns a table with no columns
            // instead of throwing.
            dt = General_Function.CSVToDataTable(Write_File("EMPTY.CSV", ""), true, ref Errmsg);
            Assert.Equal("File is empty", Errmsg);
            Assert.Empty(dt.Columns);
        }

        [Fact]
        public void Generate_SQL_Statement_Gives_Each_Mode()
        {
            string Errmsg = "";
            string Desc = "";
            DataRow dr = General_Function.CSVToDataTable(Write_File("EMSG.CSV", "EMSG_CODE|EMSG_DESC\nE01|Card not found\n"), true, ref Errmsg).Rows[0];

            // For SMKRESPCODE the INSERT adds a TYPE column fixed to E that the CSV lacks, and
            // Desc is filled with the table's readable name.
            Assert.Equal("INSERT INTO SMKRESPCODE (CODE,DESCRIPTION,TYPE)VALUES('E01','Card not found','E')", General_Function.Generate_SQL_Statement("INSERT", "SMKRESPCODE", dr, ref Desc));
            Assert.Equal("SMK Error Code", Desc);
            // CHECK selects by CODE only, while UPDATE sets every other column and keys on CODE.
            Assert.Equal("SELECT * FROM SMKRESPCODE  WHERE CODE='E01'", General_Function.Generate_SQL_Statement("CHECK", "SMKRESPCODE", dr, ref Desc));
            Assert.Equal("UPDATE SMKRESPCODE  SET DESCRIPTION='Card not found',TYPE='E' WHERE CODE='E01'", General_Function.Generate_SQL_Statement("UPDATE", "SMKRESPCODE", dr, ref Desc));

            dr = General_Function.CSVToDataTable(Write_File("ZREF016.CSV", "ZREF_KEY|ZREF_DES\nCI|Cote d'Ivoire\n"), true, ref Errmsg).Rows[0];
            // The apostrophe in Cote d'Ivoire is doubled, as SQL string literals require.
            Assert.Equal("INSERT INTO COUNTRY (CODE,DESCRIPTION)VALUES('CI','Cote d''Ivoire')", General_Function.Generate_SQL_Statement("INSERT", "COUNTRY", dr, ref Desc));
            Assert.Equal("Country", Desc);
            Assert.Equal("UPDATE COUNTRY  SET DESCRIPTION='Cote d''Ivoire' WHERE CODE='CI'", General_Function.Generate_SQL_Statement("UPDATE", "COUNTRY", dr, ref Desc));
        }

        [Fact]
        public void WriteZipFile_Holds_The_File_And_Refuses_Bad_Input()
        {
            string file = Write_File("STATEMENTS.TXT", "INSERT INTO COUNTRY (CODE,DESCRIPTION)VALUES('FR','France')");
            string zip = Path.Combine(Folder, "TABLECENTER.zip");

            // Level 9 is accepted. The archive must then hold exactly one entry named after the
            // source file, with identical text.
            General_Function.WriteZipFile(file, zip, 9);
            using (ZipArchive archive = ZipFile.OpenRead(zip))
            {
                ZipArchiveEntry entry = Assert.Single(archive.Entries);
                Assert.Equal("STATEMENTS.TXT", entry.FullName);
                using (StreamReader reader = new StreamReader(entry.Open()))
                {
                    Assert.Equal(File.ReadAllText(file), reader.ReadToEnd());
                }
            }

            // Each bad argument throws ArgumentException: level 10, a zip inside a missing folder,
            // and a missing source file.
            Assert.Throws<ArgumentException>(() => General_Function.WriteZipFile(file, zip, 10));
            Assert.Throws<ArgumentException>(() => General_Function.WriteZipFile(file, Path.Combine(Folder, "NONE", "A.zip"), 5));
            Assert.Throws<ArgumentException>(() => General_Function.WriteZipFile(Path.Combine(Folder, "NONE.TXT"), zip, 5));
        }
    }
}
