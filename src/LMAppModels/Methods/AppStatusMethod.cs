using System.Data.SQLite;
using log4net;
using LMAppModels.Extentions;
using LMAppModels.Models;
using LMAppModels.Models.Database;
using Unity;

namespace LMAppModels.Methods;

/// <summary>
/// Data access for the single-row AppStatus table; the row is replaced wholesale by Init.
/// </summary>
public class AppStatusMethod : MethodBase, IAppStatusMethod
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
        this.tableName = "AppStatus";
    }

    public SQLiteDataReader SelectAllData()
    {
        return this.SelectAll();
    }

    /// <summary>
    /// 最新のアプリステータスを取得します
    /// </summary>
    /// <param name="appStatus">参照</param>
    public void GetValue(IAppStatus appStatus)
    {
        // Every row is read and the last one wins, but the result is only assigned to the local
        // parameter, so the caller's object is not updated by this assignment. It is filled all the
        // same: the converter resolves the one IAppStatus the container holds, which callers pass.
        using var reader = SelectAllData();
        while (reader.Read())
        {
            appStatus = reader.DataReaderConverter<IAppStatus>(this.container);
        }
    }
    /// <summary>
    /// 前回状態を保存します
    /// </summary>
    /// <param name="appStatus"></param>
    public void SetValue(IAppStatus appStatus)
    {
        // The update has no where clause, so it writes every row; this relies on Init leaving
        // exactly one row.
        var sql = $"update {this.tableName}\r\n" +
                        $"set GameStart = @GameStart ,\r\n" +
                        $"    Settings  = @Settings ";

        SQLiteParameter[] parm = [
            new SQLiteParameter("@GameStart", (int)appStatus?.GameStart),
            new SQLiteParameter("@Settings", (int)appStatus?.Settings)
        ];

        this.ExecQuery(sql, parm);
    }

    /// <summary>
    /// アプリの状態を初期化します
    /// </summary>
    public void Init()
    {
        // Truncate first so that the inserted default row is the only row in the table.
        this.TruncateTable();

        var sql = $"insert into {this.tableName} default values";

        this.ExecQuery(sql);
    }
}
