namespace LMAppModels.Models.Database
{
    /// <summary>
    /// Connection settings for the SQLite database, filled from the DbInfo login in the XML.
    /// </summary>
    public class DbCommon : IDbCommon
    {
        // SQLite User Name
        public string UserId { get; set; }
        // Sqlite Password
        public string Passwd { get; set; }
        // SQLite Data source
        public string DataSource { get; set; }
    }
}
