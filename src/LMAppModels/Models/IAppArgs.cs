/*
 * Startup arguments: database file name and start type, both nullable.
 */
namespace LMAppModels.Models
{
    public interface IAppArgs
    {
        /// <summary>DB名</summary>
        string? DataFileName { get; set; }

        /// <summary>起動タイプ</summary>
        string? StartType { get; set; }
    }
}
