/*
 * Stores a single record of base settings in the BaseInfo table, using the SQL helpers inherited
 * from MethodBase. Unity injects the container, logger and connection as properties, and
 * Initialize copies them into the base-class fields and fixes the table name, so every other
 * method relies on that injection step having run. Init clears the table and inserts one row of
 * column defaults. SaveValue later overwrites that row, and GetBaseInfo reads it back.
 */
using System.Data.SQLite;
using log4net;
using LMAppModels.Extentions;
using LMAppModels.Models;
using LMAppModels.Models.Database;
using Unity;

namespace LMAppModels.Methods;

public class BaseInfoMethod : MethodBase, IBaseInfoMethod
{
    [Dependency]
    public IUnityContainer UnityContainer { get; set; }
    [Dependency]
    public ILog Log { get; set; }
    [Dependency]
    public IDbConnection DbConnection { get; set; }

    [InjectionMethod]
    public void Initialize()
    {
        this.container = UnityContainer;
        this.log = Log;
        this.dbConnection = DbConnection;
        this.tableName = "BaseInfo";
    }

    public void GetBaseInfo(IBaseInfo baseInfo)
    {
        // All rows are read with no filter; Init leaves exactly one, so normally the loop runs
        // once.
        using var reader = SelectAll();
        while (reader.Read())
        {
            // The last row read is only assigned to the local parameter; the caller's object is
            // not changed by this assignment. It is filled all the same: the converter resolves the
            // one IBaseInfo the container holds, which callers pass.
            baseInfo = reader.DataReaderConverter<IBaseInfo>(this.container);
        }
    }
    public void SaveValue(IBaseInfo baseInfo)
    {
        // The update has no where clause, so it rewrites every row in the table; this relies on
        // Init having left a single row, and on an empty table it changes nothing.
        var sql = $"update {this.tableName}\r\n" +
                             $"set GameName      = @GameName ,\r\n" +
                             $"    HoleName      = @HoleName ,\r\n" +
                             $"    FromDay       = @FromDay ,\r\n" +
                             $"    ToDay         = @ToDay ,\r\n" +
                             $"    GameType      = @GameType ,\r\n" +
                             $"    MemberNum     = @MemberNum ,\r\n" +
                             $"    BlockNameType = @BlockNameType ,\r\n" +
                             $"    Ptn2UseFlag   = @Ptn2UseFlag ,\r\n" +
                             $"    UseClass      = @UseClass ,\r\n" +
                             $"    RankingPtn    = @RankingPtn ,\r\n" +
                             $"    Playoff       = @Playoff ,\r\n" +
                             $"    GameMemo      = @GameMemo ,\r\n" +
                             $"    WinPoint      = @WinPoint ,\r\n" +
                             $"    TablePrefix   = @TablePrefix\r\n" +
                             $"    ";

        // A null argument is not ignored: the container's IBaseInfo is saved in its place.
        if (baseInfo == null)
        {
            baseInfo = this.container.Resolve<IBaseInfo>();
        }

        // Enum-typed settings are cast to int for storage; the other values are bound as they are.
        SQLiteParameter[] parm = [
            new SQLiteParameter("@GameName",baseInfo.GameName),
            new SQLiteParameter("@HoleName",baseInfo.HoleName),
            new SQLiteParameter("@FromDay",baseInfo.FromDay),
            new SQLiteParameter("@ToDay",baseInfo.ToDay),
            new SQLiteParameter("@GameType",(int)baseInfo.GameType),
            new SQLiteParameter("@MemberNum",baseInfo.MemberNum),
            new SQLiteParameter("@BlockNameType",(int)baseInfo.BlockNameType),
            new SQLiteParameter("@Ptn2UseFlag",(int)baseInfo.Ptn2UseFlag),
            new SQLiteParameter("@UseClass",(int)baseInfo.UseClass),
            new SQLiteParameter("@RankingPtn",(int)baseInfo.RankingPtn),
            new SQLiteParameter("@Playoff", (int)baseInfo.Playoff),
            new SQLiteParameter("@GameMemo",baseInfo.GameMemo),
            new SQLiteParameter("@WinPoint",baseInfo.WinPoint),
            new SQLiteParameter("@TablePrefix",baseInfo.TablePrefix),

        ];

        this.ExecQuery(sql, parm);
        // PlaceName is written by a second, separate update on the same rows after the main one.
        this.ExecQuery($"update {this.tableName} set PlaceName = @PlaceName", [new SQLiteParameter("@PlaceName", baseInfo.PlaceName)]);
    }

    /// <summary>
    /// 基本情報を初期化します
    /// </summary>
    public void Init()
    {
        // Truncating first means repeated Init calls still leave exactly one row.
        this.TruncateTable();

        var sql = $"insert into {this.tableName} default values";

        this.ExecQuery(sql);
    }

}
