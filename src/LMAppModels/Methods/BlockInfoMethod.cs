/*
 * Keeps the BlockInfo table, where each row is one slot: a block ID, an order number within the
 * block, the team placed there and the block's pattern. Init lays out empty slots from the block
 * settings, and SaveValue assigns a team to one slot. The GetBlockInfo overloads read slots back,
 * attach the block name from BlockNameInfoMethod and, on request, the team from TeamInfoMethod.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using log4net;
using LMAppModels.Extentions;
using LMAppModels.Models;
using LMAppModels.Models.Database;
using Unity;

namespace LMAppModels.Methods;

public class BlockInfoMethod : MethodBase, IBlockInfoMethod
{
    [Dependency]
    public IUnityContainer UnityContainer { get; set; }
    [Dependency]
    public ILog Log { get; set; }
    [Dependency]
    public IDbConnection DbConnection { get; set; }
    [Dependency]
    public IBaseInfo BaseInfo { get; set; }
    [Dependency]
    public ITeamInfoMethod TeamInfoMethod { get; set; }
    [Dependency]
    public IBlockNameInfoMethod BlockNameInfoMethod { get; set; }

    /// <summary>
    /// Holds the block names loaded by the latest GetBlockInfo call; each call reloads it before
    /// matching.
    /// </summary>
    private List<IBlockNameInfo> blockNameInfos;

    [InjectionMethod]
    public void Initialize()
    {
        this.container = UnityContainer;
        this.log = Log;
        this.dbConnection = DbConnection;
        this.tableName = "BlockInfo";
    }

    public List<IBlockInfo> GetBlockInfo(bool teamInfoFlg = false, bool memberInfoFlg = false)
    {
        this.blockNameInfos = this.BlockNameInfoMethod.GetBlockNames();

        var res = new List<IBlockInfo>();

        using var reader = SelectAll();
        while (reader.Read())
        {
            var bi = reader.DataReaderConverter<IBlockInfo>(this.container);
            // FirstOrDefault leaves BlockNameInfo null when no name row has this BlockID.
            bi.BlockNameInfo = this.blockNameInfos.FirstOrDefault(x => x.BlockID == bi.BlockID);
            if (teamInfoFlg == true)
            {
                // Costs one extra query per slot; memberInfoFlg is only passed on to GetTeamInfo.
                bi.TeamInfo = this.TeamInfoMethod.GetTeamInfo(bi.TeamID, memberInfoFlg);
            }
            res.Add(bi);
        }

        return res;
    }
    public List<IBlockInfo> GetBlockInfo(int blockID)
    {
        return this.GetBlockInfo(blockID, false);
    }
    public List<IBlockInfo> GetBlockInfo(int blockID, bool teamInfoFlg)
    {
        return this.GetBlockInfo(blockID, teamInfoFlg, false);
    }
    public List<IBlockInfo> GetBlockInfo(int blockID, bool teamInfoFlg, bool memberInfoFlg)
    {
        // Unlike the parameterless overload, this one filters to a single block and orders its
        // slots by OrderNum.
        var sql = $"select * from {this.tableName}\r\n" +
                         $"where 1 = 1\r\n" +
                         $"  and BlockID = @BlockID\r\n" +
                         $"order by OrderNum\r\n";

        SQLiteParameter[] parm = [
            new SQLiteParameter("@BlockID",blockID)
        ];

        var res = new List<IBlockInfo>();
        this.blockNameInfos = this.BlockNameInfoMethod.GetBlockNames();

        using var reader = SelectData(sql, parm);
        while (reader.Read())
        {
            var bi = reader.DataReaderConverter<IBlockInfo>(this.container);
            bi.BlockNameInfo = this.blockNameInfos.FirstOrDefault(x => x.BlockID == bi.BlockID);
            if (teamInfoFlg == true)
            {
                bi.TeamInfo = this.TeamInfoMethod.GetTeamInfo(bi.TeamID, memberInfoFlg);
            }
            res.Add(bi);
        }

        return res;
    }


    public void SaveValue(IBlockInfo blockInfo)
    {
        if (blockInfo == null) { return; }

        // A slot is identified by BlockID plus OrderNum; if no row matches, nothing changes.
        var sql = $"update {this.tableName}\r\n" +
                         $"set TeamID = @TeamID\r\n" +
                         $"where 1 = 1\r\n" +
                         $"  and BlockID = @BlockID\r\n" +
                         $"  and OrderNum = @OrderNum\r\n";

        SQLiteParameter[] parm = [
            new SQLiteParameter("@BlockID" ,blockInfo.BlockID),
            new SQLiteParameter("@OrderNum",blockInfo.OrderNum),
            new SQLiteParameter("@TeamID"  ,blockInfo.TeamID)
        ];
        this.ExecQuery(sql, parm);
    }


    /// <summary>
    /// ブロック情報を初期化します
    /// </summary>
    /// <param name="blockSettings"></param>
    public void Init(List<IBlockSetting> blockSettings)
    {
        // A null list returns before truncation, so the existing slots are kept.
        if (blockSettings == null) { return; }

        this.TruncateTable();

        var sql = $"insert into {this.tableName}\r\n" +
                         $"values(\r\n" +
                         $"@BlockID, @OrderNum, @TeamID, @Ptn\r\n" +
                         $")\r\n";

        var ptn = 0;
        var blockID = 0;
        foreach (var blockSetting in blockSettings)
        {
            // ptn counts list entries, so the first setting is treated as pattern 1 and the second
            // as pattern 2, whatever their own Ptn values are.
            ptn++;
            // With pattern 2 unused, the loop stops before the second setting and any that follow
            // it.
            if (ptn == 2
                && (this.BaseInfo.Ptn2UseFlag == Ptn2UseType.NotUse))
            {
                break;
            }
            for (var i = 1; i <= blockSetting.BlockNum; i++)
            {
                // blockID keeps counting across patterns, as BlockNameInfoMethod.Init numbers its
                // names. With pattern 1 at 2 blocks of 3 teams and pattern 2 at 1 block, pattern 1
                // gets BlockIDs 1 and 2, each with OrderNum 1 to 3. Pattern 2 then starts at
                // BlockID 3.
                blockID++;
                for (var j = 1; j <= blockSetting.TeamNum; j++)
                {
                    // Each slot starts with Consts.TeamNotSet as its team until SaveValue assigns
                    // one.
                    SQLiteParameter[] parm = [
                        new SQLiteParameter("@BlockID",blockID),
                        new SQLiteParameter("@OrderNum",j),
                        new SQLiteParameter("@TeamID",Consts.TeamNotSet),
                        new SQLiteParameter("@Ptn",ptn),
                    ];

                    this.ExecQuery(sql, parm);
                }
            }
        }
    }
}
