/*
 * Keeps the HomeInfo table, whose rows hold a home ID, name, kana name and display order. The
 * GetHomeInfo overloads read all rows or one by ID, SaveValue adds or overwrites a row, and
 * DeleteValue removes one by ID. Init clears the table and seeds a single row for
 * Consts.HomeNothing, so right after Init the table holds exactly that one row.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using log4net;
using LMAppModels.Extentions;
using LMAppModels.Models;
using LMAppModels.Models.Database;
using Unity;

namespace LMAppModels.Methods;

public class HomeInfoMethod : MethodBase, IHomeInfoMethod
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
        this.tableName = "HomeInfo";
    }

    /// <summary>
    /// HOME情報を返します
    /// </summary>
    /// <returns></returns>
    public List<IHomeInfo> GetHomeInfo()
    {
        var res = new List<IHomeInfo>();

        // Rows come back in the order SelectAll gives them; DispOrder is not applied here.
        using var reader = SelectAll();
        while (reader.Read())
        {
            res.Add(reader.DataReaderConverter<IHomeInfo>(this.container));
        }
        return res;
    }
    /// <summary>
    /// 引数のHOME番号を指定して、HOME情報を返します
    /// </summary>
    /// <param name="homeID"></param>
    /// <returns></returns>
    public IHomeInfo GetHomeInfo(int homeID)
    {
        string sql = $"select * from {this.tableName}\r\n" +
                          $"where 1 = 1\r\n" +
                          $"  and HomeID = @HomeID\r\n";

        SQLiteParameter[] parm = [
            new SQLiteParameter("@HomeID",homeID)
        ];

        // A missing HomeID yields this resolved default object rather than null; if several rows
        // match, the last one wins.
        IHomeInfo res = this.container.Resolve<IHomeInfo>();

        using var reader = SelectData(sql, parm);
        while (reader.Read())
        {
            res = reader.DataReaderConverter<IHomeInfo>(this.container);
        }
        return res;
    }
    /// <summary>
    /// 引数の情報で保存します。
    /// </summary>
    /// <param name="homeInfo"></param>
    public void SaveValue(IHomeInfo homeInfo)
    {
        // Null input is ignored, as it is in DeleteValue.
        if (homeInfo == null) { return; }

        // With insert or replace, SQLite deletes any row that conflicts on a unique or primary key
        // before inserting, so saving can overwrite an existing entry instead of failing.
        var sql = $"insert or replace into {this.tableName}\r\n" +
                       $"(\r\n" +
                       $"    HomeID ,\r\n" +
                       $"    HomeName ,\r\n" +
                       $"    HomeNameKana ,\r\n" +
                       $"    DispOrder\r\n" +
                       $")\r\n" +
                       $"values (\r\n" +
                       $"    @HomeID ,\r\n" +
                       $"    @HomeName ,\r\n" +
                       $"    @HomeNameKana ,\r\n" +
                       $"    @DispOrder\r\n" +
                       $")";

        SQLiteParameter[] parm = [
            new SQLiteParameter("@HomeID",homeInfo.HomeID),
            new SQLiteParameter("@HomeName",homeInfo.HomeName),
            new SQLiteParameter("@HomeNameKana",homeInfo.HomeNameKana),
            new SQLiteParameter("@DispOrder",homeInfo.DispOrder)
        ];

        this.ExecQuery(sql, parm);
    }
    /// <summary>
    /// 引数の情報で削除します
    /// </summary>
    /// <param name="homeInfo"></param>
    public void DeleteValue(IHomeInfo homeInfo)
    {
        if (homeInfo == null) { return; }

        // Only HomeID picks the row and the argument's other fields are ignored; an ID with no row
        // deletes nothing.
        var sql = $"delete from {this.tableName}\r\n" +
                        $"where 1 = 1\r\n" +
                        $"  and HomeID = @HomeID";

        SQLiteParameter[] parm = [
            new SQLiteParameter("@HomeID",homeInfo.HomeID)
        ];

        this.ExecQuery(sql, parm);
    }

    /// <summary>
    /// HOME情報を初期化します
    /// </summary>
    public void Init()
    {
        this.TruncateTable();

        // The insert lists no columns, so the four values must follow the table's column order.
        var sql = $"insert into {this.tableName}\r\n" +
                        $"values (\r\n" +
                        $"    @HomeID ,\r\n" +
                        $"    @HomeName ,\r\n" +
                        $"    @HomeNameKana ,\r\n" +
                        $"    @DispOrder\r\n" +
                        $")\r\n" +
                        $"";

        // The seeded row gets display order 0, a null kana name and its name from the resources.
        var dispOrder = 0;
        SQLiteParameter[] parm = [
            new SQLiteParameter("@HomeID",Consts.HomeNothing),
            new SQLiteParameter("@HomeName",Properties.Resources.HomeNothingStr),
            new SQLiteParameter("@HomeNameKana",null),
            new SQLiteParameter("@DispOrder",dispOrder),
        ];
        this.ExecQuery(sql, parm);
    }

}
