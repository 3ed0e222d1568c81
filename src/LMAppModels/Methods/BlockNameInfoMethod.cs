/*
 * Keeps the BlockNameInfo table, with one row per block holding a numeric name and a letter name.
 * Init rebuilds it from the block settings, giving block 1 the number 1 and the letter A and
 * counting on from there. GetBlockNames and GetBlockName read the table, and SaveValue edits one
 * block's names. BlockInfoMethod matches these rows to its slots by BlockID.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using log4net;
using LMAppModels.Extentions;
using LMAppModels.Models;
using LMAppModels.Models.Database;
using Unity;

namespace LMAppModels.Methods;

public class BlockNameInfoMethod : MethodBase, IBlockNameInfoMethod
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
        this.tableName = "BlockNameInfo";
    }

    public List<IBlockNameInfo> GetBlockNames()
    {
        var res = new List<IBlockNameInfo>();
        using var reader = SelectAll();
        while (reader.Read())
        {
            res.Add(reader.DataReaderConverter<IBlockNameInfo>(this.container));
        }
        return res;
    }
    public IBlockNameInfo GetBlockName(int blockID)
    {
        // Starting from a resolved instance means an unknown BlockID returns that default object
        // rather than null; if several rows match, the last one read wins.
        IBlockNameInfo res = this.container.Resolve<IBlockNameInfo>();

        var sql = $"select * from {this.tableName}\r\n" +
                      $"where 1 = 1\r\n" +
                      $"  and BlockID = @BlockID\r\n";

        SQLiteParameter[] parm = [
            new SQLiteParameter("@BlockID",blockID)
        ];

        using var reader = SelectData(sql, parm);
        while (reader.Read())
        {
            res = reader.DataReaderConverter<IBlockNameInfo>(this.container);
        }
        return res;
    }
    public void SaveValue(IBlockNameInfo blockNameInfo)
    {
        if (blockNameInfo == null) { return; }

        // Only the two name columns change, and the row is chosen by BlockID.
        var sql = $"update {this.tableName}\r\n" +
                        $"set BlockNameNumeric = @BlockNameNumeric ,\r\n" +
                        $"    BlockNameText  = @BlockNameText\r\n" +
                        $"where 1 = 1\r\n" +
                        $"  and BlockID = @BlockID\r\n";

        SQLiteParameter[] parm = [
            new SQLiteParameter("@BlockID",blockNameInfo.BlockID),
            new SQLiteParameter("@BlockNameNumeric",blockNameInfo.BlockNameNumeric),
            new SQLiteParameter("@BlockNameText",blockNameInfo.BlockNameText)
        ];

        this.ExecQuery(sql, parm);
    }

    /// <summary>
    /// ブロック名を初期化します
    /// </summary>
    public void Init(List<IBlockSetting> blockSettings)
    {
        this.TruncateTable();

        var c = 64; // 'A' の直前
        var sql = $"insert into {this.tableName}\r\n" +
                        $"values (\r\n" +
                        $"    @BlockID ,\r\n" +
                        $"    @BlockNameNumeric ,\r\n" +
                        $"    @BlockNameText\r\n" +
                        $")\r\n";

        // First throws InvalidOperationException when no setting has Ptn 1, or no setting has Ptn
        // 2 while pattern 2 is in use; by then the table has already been truncated.
        var ptn1BlockSetting = blockSettings.First(x => x.Ptn == 1);
        var blockCount = ptn1BlockSetting.BlockNum;
        if (this.BaseInfo.Ptn2UseFlag == Ptn2UseType.Use)
        {
            var ptn2BlockSetting = blockSettings.First(x => x.Ptn == 2);
            // With pattern 2 in use the count covers both patterns, e.g. 3 blocks plus 2 blocks
            // gives IDs 1 to 5.
            blockCount = ptn1BlockSetting.BlockNum + ptn2BlockSetting.BlockNum;
        }

        for (var i = 1; i <= blockCount; i++)
        {
            // c is incremented before use, so from 64 the first block gets 65, 'A'; three blocks
            // get A, B and C.
            c++;
            SQLiteParameter[] parm = [
                new SQLiteParameter("@BlockID",i),
                new SQLiteParameter("@BlockNameNumeric",i),
                new SQLiteParameter("@BlockNameText",Convert.ToChar(c).ToString()),
            ];

            this.ExecQuery(sql, parm);
        }
    }
}
