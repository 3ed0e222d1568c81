/*
 * Holds the database version text in a property that raises no change notification.
 */
namespace LMAppModels.Models
{
    /// <summary>
    /// データベースバージョンの保持クラス
    /// </summary>
    public class Version : IVersion
    {
        public string DbVersion { get; set; }
    }
    
}
