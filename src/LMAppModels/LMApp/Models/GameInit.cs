/*
 * Brings the game's in-memory info up at startup. Unity fills the [Dependency] properties, and
 * Initialize copies three of them into inherited fields. GameInitRtn then reads the block settings
 * and runs each info method's Init in turn. It reports the outcome as a bool, and only SQLite
 * errors become false.
 */
using log4net;
using Unity;
using LMAppModels.Models;
using LMAppModels.Models.Database;
using LMAppModels.Methods;

namespace LMApp.Models
{
  public class GameInit : MethodBase, IGameInit
  {
    [Dependency]
    public IUnityContainer? UnityContainer { get; set; }
    [Dependency]
    public ILog? Log { get; set; }
    [Dependency]
    public IDbConnection? DbConnection { get; set; }
    [Dependency]
    public IBlockInfoMethod? BlockInfoMethod { get; set; }
    [Dependency]
    public IBlockNameInfoMethod? BlockNameInfoMethod { get; set; }
    [Dependency]
    public IBlockSettingMethod? BlockSettingMethod { get; set; }
    [Dependency]
    public ITeamInfoMethod? TeamInfoMethod { get; set; }
    [Dependency]
    public ITeamMemberInfoMethod? TeamMemberInfoMethod { get; set; }
    [Dependency]
    public IPlayerInfoMethod? PlayerInfoMethod { get; set; }

    /// <summary>
    /// Unity calls this after property injection; until it runs, the inherited log field that
    /// GameInitRtn writes to is unset.
    /// </summary>
    [InjectionMethod]
    public void Initialize()
    {

      container = UnityContainer;
      log = Log;
      dbConnection = DbConnection;
    }

    public GameInit()
    {
    }

    public bool GameInitRtn()
    {
      try
      {
        // The settings are read once and shared by both block inits, so the two work from the same
        // data.
        var blockSettings = BlockSettingMethod!.GetBlockSettings();

        BlockInfoMethod!.Init(blockSettings);
        log!.Debug("BlockInfo Init.");
        BlockNameInfoMethod!.Init(blockSettings);
        log!.Debug("BlockNameInfo Init.");
        TeamInfoMethod!.Init();
        log!.Debug("TeamInfo Init.");
        TeamMemberInfoMethod!.Init();
        log!.Debug("TeamMemberInfo Init.");
        PlayerInfoMethod!.Init();
        log!.Debug("PlayerInfo Init.");
        log!.Info("GameInit OK.");
        return true;
      }
      catch (System.Data.SQLite.SQLiteException Se)
      {
        // Only SQLite failures are caught here; any other exception leaves the method, and either
        // way the Init steps after the failing one are skipped.
        log!.Error(Se.Message);
        return false;
      }
    }
  }

}
