/*
 * Holds two settable strings: DataFileName, defaulting to empty, and StartType, defaulting to "1".
 */
namespace LMAppModels.Models
{
  public class AppArgs : IAppArgs
  {
    public string DataFileName { get; set; } = "";
    public string StartType { get; set; } = "1";
  }
}
