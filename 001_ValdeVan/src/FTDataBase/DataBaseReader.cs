namespace FTDataBase
{
    /// <summary>
    /// The database interface under the name the exporter and the main window create it by.
    /// </summary>
    public class DataBaseReader : DataBaseInterface
    {
        public DataBaseReader(string an, string appdir, string dbv, bool flag)
            : base(an, appdir, dbv, flag)
        {
        }

        public string _f2b8e_ => DbName;
    }
}
