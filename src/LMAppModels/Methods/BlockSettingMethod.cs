/*
 * Keeps the BlockSetting table, with one row per pattern holding its block count and its teams per
 * block. Init creates rows for patterns 1 and 2, and SaveValue edits one pattern's row.
 * TotalTeamCount multiplies the counts it reads through GetBlockSettings.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using log4net;
using LMAppModels.Extentions;
using LMAppModels.Models;
using LMAppModels.Models.Database;
using Unity;

namespace LMAppModels.Methods;

public class BlockSettingMethod : MethodBase, IBlockSettingMethod
{
    [Dependency]
    public IUnityContainer UnityContainer { get; set; }
    [Dependency]
    public ILog Log { get; set; }
    [Dependency]
    public IDbConnection DbConnection { get; set; }
    [Dependency]
    public IBaseInfo BaseInfo { get; set; }

    [InjectionMethod]
    public void Initialize()
    {
        this.container = UnityContainer;
        this.log = Log;
        this.dbConnection = DbConnection;
        this.tableName = "BlockSetting";
    }

    public List<IBlockSetting> GetBlockSettings()
    {
        var res = new List<IBlockSetting>();

        using var reader = this.SelectAll();
        while (reader.Read())
        {
            res.Add(reader.DataReaderConverter<IBlockSetting>(this.container));
        }
        return res;
    }
    public void SaveValue(IBlockSetting blockSetting)
    {
        if (blockSetting == null) { return; }

        // The row is chosen by Ptn; a Ptn with no row changes nothing.
        var sql = $"update {this.tableName}\r\n" +
                          $"set BlockNum = @BlockNum ,\r\n" +
                          $"    TeamNum = @TeamNum\r\n" +
                          $"where 1 = 1\r\n" +
                          $"  and Ptn = @Ptn\r\n";

        SQLiteParameter[] parm = [
            new SQLiteParameter("@Ptn",blockSetting.Ptn),
            new SQLiteParameter("@BlockNum",blockSetting.BlockNum),
            new SQLiteParameter("@TeamNum",blockSetting.TeamNum)
        ];

        this.ExecQuery(sql, parm);
    }
    /// <summary>
    /// リーグ情報を初期化します
    /// </summary>
    public void Init()
    {
        this.TruncateTable();

        var sql = $"insert into {this.tableName}\r\n" +
                          $"values (\r\n" +
                          $"    @Ptn ,\r\n" +
                          $"    @BlockNum ,\r\n" +
                          $"    @TeamNum\r\n" +
                          $")\r\n";

        // Both patterns get a row even when pattern 2 is unused, each with one block of
        // Consts.TeamNumMin teams.
        for (var i = 1; i <= 2; i++)
        {
            SQLiteParameter[] parm = [
            new SQLiteParameter("@Ptn",i),
            new SQLiteParameter("@BlockNum",1),
            new SQLiteParameter("@TeamNum",Consts.TeamNumMin),
        ];

            this.ExecQuery(sql, parm);
        }
    }
    /// <summary>
    /// 総参加チーム数を返します
    /// </summary>
    /// <returns></returns>
    public int TotalTeamCount()
    {
        var bsList = this.GetBlockSettings();
        // Index 0 is taken as pattern 1 and index 1 as pattern 2, in the order SelectAll returns
        // the rows; .Value throws InvalidOperationException if a count is null.
        var res = bsList[0].BlockNum.Value * bsList[0].TeamNum.Value;
        if (this.BaseInfo.Ptn2UseFlag == Ptn2UseType.Use)
        {
            // Pattern 2 is added only when in use: 4 blocks of 5 teams plus 2 blocks of 3 gives 20
            // + 6 = 26.
            res += bsList[1].BlockNum.Value * bsList[1].TeamNum.Value;
        }

        return res;
    }

}
