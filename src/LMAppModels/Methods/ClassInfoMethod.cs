/*
 * Keeps the ClassInfo table, whose rows hold a class ID, name and point value. GetClassInfo
 * returns either all rows or the one for a given ID, and SaveValue inserts or replaces a row. Init
 * empties the table without seeding any row.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using log4net;
using LMAppModels.Extentions;
using LMAppModels.Models;
using LMAppModels.Models.Database;
using Unity;

namespace LMAppModels.Methods;

public class ClassInfoMethod : MethodBase, IClassInfoMethod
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
        this.tableName = "ClassInfo";
    }

    /// <summary>
    /// 階級データを返します
    /// </summary>
    /// <returns></returns>
    public List<IClassInfo> GetClassInfo()
    {
        var res = new List<IClassInfo>();

        using var reader = SelectAll();
        while (reader.Read())
        {
            res.Add(reader.DataReaderConverter<IClassInfo>(this.container));
        }

        return res;
    }
    /// <summary>
    /// 引数の階級コードの階級データを返します
    /// </summary>
    /// <param name="classID">階級コード</param>
    /// <returns></returns>
    public IClassInfo GetClassInfo(int classID)
    {
        var sql = $"select * from {this.tableName}\r\n" +
                         $"where 1 = 1\r\n" +
                         $"  and ClassID = @ClassID\r\n";

        SQLiteParameter[] parm = [
            new SQLiteParameter("@ClassID",classID)
        ];

        // Starting from a resolved instance means an unknown ClassID returns that default object
        // instead of null; if several rows match, the last one wins.
        IClassInfo res = this.container.Resolve<IClassInfo>();

        using var reader = SelectData(sql, parm);
        while (reader.Read())
        {
            res = reader.DataReaderConverter<IClassInfo>(this.container);
        }
        return res;
    }
    /// <summary>
    /// 階級情報を保存します
    /// </summary>
    /// <param name="classInfo"></param>
    public void SaveValue(IClassInfo classInfo)
    {
        // A null argument writes nothing.
        if (classInfo == null) { return; }

        // With insert or replace, SQLite deletes any existing row that conflicts on a unique or
        // primary key and then inserts this one, so the call adds or overwrites depending on the
        // table's keys.
        var sql = $"insert or replace into {this.tableName}\r\n" +
                          $"(\r\n" +
                          $"    ClassID ,\r\n" +
                          $"    ClassName ,\r\n" +
                          $"    Point\r\n" +
                          $")\r\n" +
                          $"values\r\n" +
                          $"( @ClassID ,\r\n" +
                          $"  @ClassName ,\r\n" +
                          $"  @Point\r\n" +
                          $")\r\n";

        SQLiteParameter[] parm = [
            new SQLiteParameter("@ClassID", classInfo.ClassID),
            new SQLiteParameter("@ClassName", classInfo.ClassName),
            new SQLiteParameter("@Point", classInfo.Point)
        ];

        this.ExecQuery(sql, parm);
    }

    /// <summary>
    /// 階級情報を初期化します
    /// </summary>
    public void Init()
    {
        // After Init the table is empty, so GetClassInfo() returns an empty list until SaveValue
        // adds classes.
        this.TruncateTable();
    }

}
