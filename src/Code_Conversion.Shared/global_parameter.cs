/*
 * Holds two default string settings, a zip file name and a table name.
 */
namespace SolvoRio.Code_Conversion
{
    public class Global_Parameter
    {
        public string MDB_ZipName = "TABLECENTER.zip";
        public string RA_TableName = "UPDATELIST";

        public Global_Parameter()
        {
        }
    }
}
