/*
 * Builds league standings tables for one block, or for all blocks together, from each block's
 * entries and its match list. GetDetail and GetDetailTotal fetch those lists. MakeList then
 * creates one row per entry, with one cell per entry in the block. GetDetailList walks the matches
 * and has ResultEdit write each result into both rows, mirrored. TeamWinLoseEdit turns
 * per-opponent game tallies into match wins and losses, and SetRank sorts and numbers the rows.
 * Initialize must run first, because MakeList uses the container field and AppSettings, and rows
 * are indexed by OrderNum − 1, so each entry's list position must equal its OrderNum − 1.
 */
using Unity;
using LMAppModels.Models;
using log4net;
using LMAppModels.Models.Database;

namespace LMAppModels.Methods;

/// <summary>
/// リーグ戦表取得メソッド
/// </summary>
public class GetLeagueTable : MethodBase, IGetLeagueTable
{
    /// <summary>
    /// 基本情報
    /// </summary>
    [Dependency]
    public IBaseInfo BaseInfo { get; set; }

    /// <summary>
    /// アプリ設定情報
    /// </summary>
    [Dependency]
    public AppSettings AppSettings { get; set; } = null!;

    /// <summary>
    /// Vs表情報メソッド
    /// </summary>
    [Dependency]
    public IVsListMethod VsListMethod { get; set; }

    /// <summary>
    /// Vs表結果情報メソッド
    /// </summary>
    [Dependency]
    public IVsResultMethod VsResultMethod { get; set; }

    /// <summary>
    /// 選手情報メソッド
    /// </summary>
    [Dependency]
    public IPlayerInfoMethod PlayerInfoMethod { get; set; }

    /// <summary>
    /// 所属情報メソッド
    /// </summary>
    [Dependency]
    public IHomeInfoMethod HomeInfoMethod { get; set; }

    /// <summary>
    /// 団体情報メソッド
    /// </summary>
    [Dependency]
    public ITeamInfoMethod TeamInfoMethod { get; set; }

    /// <summary>
    /// リーグ戦ブロック情報メソッド
    /// </summary>
    [Dependency]
    public IBlockInfoMethod BlockInfoMethod { get; set; }


    /// <summary>
    /// リーグ戦ブロック設定情報メソッド
    /// </summary>
    [Dependency]
    public IBlockSettingMethod BlockSettingMethod { get; set; }

    /// <summary>
    /// 節情報メソッド
    /// </summary>
    [Dependency]
    public ISetsuInfoMethod SetsuInfoMethod { get; set; }

    /// <summary>
    /// Unityコンテナ
    /// </summary>
    [Dependency]
    public IUnityContainer UnityContainer { get; set; }

    /// <summary>
    /// ログ
    /// </summary>
    [Dependency]
    public ILog Log { get; set; }

    /// <summary>
    /// Database接続
    /// </summary>
    [Dependency]
    public IDbConnection DbConnection { get; set; }

    /// <summary>
    /// 初期化処理
    /// </summary>
    [InjectionMethod]
    public void Initialize()
    {
        this.container = this.UnityContainer;
        this.log = Log;
        this.dbConnection = this.DbConnection;
        this.tableName = "TeamMemberInfo";
        // Whatever was injected into AppSettings is replaced by the value Consts.ReadSettings
        // returns. MakeList takes the win and lose strings from this value.
        AppSettings = Consts.ReadSettings(Log);
    }

    /// <summary>
    /// 団体一覧を取得する
    /// </summary>
    /// <param name="blockID">リーグ戦ブロックID</param>
    /// <returns>リーグ戦表</returns>
    public List<string> GetHeaderList(int blockID, int orderInTeam = 0)
    {
        List<string> headerList = new();
        // Gives one label per block entry, in GetBlockInfo's order. orderInTeam 0 or below gives
        // team names. Otherwise it is a 1-based member position: 2 reads TeamMemberInfos[1], and a
        // team with fewer members throws.
        foreach (var blockInfo in BlockInfoMethod.GetBlockInfo(blockID, true, true))
        {
            if (orderInTeam < 1)
            {
                headerList.Add(blockInfo.TeamInfo.TeamName);
            }
            else
            {
                headerList.Add(blockInfo.TeamInfo.TeamMemberInfos[orderInTeam - 1].PlayerInfo.LastNameJ);
            }
        }
        return headerList;
    }

    /// <summary>
    /// リーグ戦表を取得する
    /// </summary>
    /// <param name="blockID">リーグ戦ブロックID</param>
    /// <param name="orderInTeam">順位付け対象フラグ</param>
    /// <returns>リーグ戦表</returns>
    public List<ILeagueTable> GetDetail(int blockID, int orderInTeam = 0)
    {
        // 取得データ
        List<IBlockInfo> blockInfos = BlockInfoMethod.GetBlockInfo(blockID, true, true);    // ブロック
        List<IVsList> vsLists = VsListMethod.GetVsList(blockID);                            // VS表

        // 取得データ編集
        List<ILeagueTable> detailList = MakeList(blockInfos, orderInTeam);
        // A positive orderInTeam counts only that position's matches as raw game points. Otherwise
        // every match is counted as team tallies, which TeamWinLoseEdit later converts to match
        // wins and losses.
        if (orderInTeam > 0)
        {
            GetDetailList(blockInfos, vsLists, detailList, orderInTeam, false);
        }
        else
        {
            GetDetailList(blockInfos, vsLists, detailList, orderInTeam, true);
            // 団体はVS表の結果＋１で次の団体との勝敗結果が分からないが、
            // 団体からみた勝敗数がWinCountとLoseCountにセットされているので、次の団体との勝敗結果を加味した形に修正する。
            TeamWinLoseEdit(detailList);
        }

        // 順位付け
        SetRank(detailList);

        return detailList;
    }


    /// <summary>
    /// リーグ戦表を全団体分取得する
    /// </summary>
    /// <param name="totalRankTeam">trueの場合　団体   falseの場合　選手予選順位決定</param>
    /// <returns>リーグ戦表</returns>
    public List<ILeagueTable> GetDetailTotal(bool totalRankTeam)
    {
        // 取得データ
        List<IBlockInfo> blockInfos = new();    // ブロック
        List<IVsList> vsLists = new();            // VS表

        // ブロック数、IsPtn2Use取得
        List<IBlockSetting> blockSettings = BlockSettingMethod.GetBlockSettings();
        // The block count is the pattern 1 BlockNum, plus pattern 2's when Ptn2UseFlag is Use, for
        // example 3 + 2 gives blocks 1 to 5. Block IDs are taken to run from 1 up to that count. A
        // missing pattern setting throws at FirstOrDefault(...).BlockNum.
        int blockNum = blockSettings.FirstOrDefault(x => x.Ptn == 1).BlockNum.Value;
        blockNum += (BaseInfo.Ptn2UseFlag == Ptn2UseType.Use ? blockSettings.FirstOrDefault(x => x.Ptn == 2).BlockNum.Value : 0);

        List<ILeagueTable> detailList = new();

        // ブロック数分、団体順位付けリストを編集
        for (int id = 1; id <= blockNum; id++)
        {
            // The two lists are reused for every block, so they are cleared before each fill and a
            // block never sees another block's entries.
            blockInfos.Clear();
            blockInfos.AddRange(BlockInfoMethod.GetBlockInfo(id, true, true));  // ブロック
            vsLists.Clear();
            vsLists.AddRange(VsListMethod.GetVsList(id)); // VS表

            if (totalRankTeam)
            {
                // Rows from every block are appended into one list, so the final ranking compares
                // entries across blocks.
                List<ILeagueTable> detailListBlock = MakeList(blockInfos, 0);
                GetDetailList(blockInfos, vsLists, detailListBlock, 0, true);
                detailList.AddRange(detailListBlock);
            }
            else
            {
                // An individual game has one player per entry, so only order 1 exists. Otherwise there is
                // one table row per member order.
                int maxOrderInTeam = (BaseInfo.GameType == GameType.Individual) ? 1 : BaseInfo.MemberNum;
                // Each member position gets its own set of rows. With MemberNum 3 a block of 4
                // teams adds 12 rows.
                for (int orderInTeam = 1; orderInTeam <= maxOrderInTeam; orderInTeam++)
                {
                    List<ILeagueTable> detailListBlock = MakeList(blockInfos, orderInTeam);
                    GetDetailList(blockInfos, vsLists, detailListBlock, orderInTeam, false);
                    detailList.AddRange(detailListBlock);
                }
            }
        }

        // This runs once over the combined list. Each row's PointList holds only cells for its own
        // block, so blocks do not mix.
        if (totalRankTeam)
        {
            // 団体はVS表の結果＋１で次の団体との勝敗結果が分からないが、
            // 団体からみた勝敗数がWinCountとLoseCountにセットされているので、次の団体との勝敗結果を加味した形に修正する。
            TeamWinLoseEdit(detailList);
        }

        // 順位付け
        SetRank(detailList, true);

        return detailList;
    }

    /// <summary>
    /// リーグ戦表用リストを作成する
    /// </summary>
    /// <param name="blockInfos">リーグ戦ブロック情報</param>
    /// <param name="orderInTeam">順位付け対象フラグ</param>
    /// <returns>リーグ戦表用List</returns>
    private List<ILeagueTable> MakeList(List<IBlockInfo> blockInfos, int orderInTeam = 0)
    {
        List<ILeagueTable> detailList = new();

        foreach (var (blockInfo, index) in blockInfos.Select((blockInfo, index) => (blockInfo, index)))
        {
            var pointList = container.Resolve<ILeagueTable>();
            if (orderInTeam < 1)
            {

                // In team mode the team name goes into PlayerName and TeamName is left empty.
                pointList.PlayerName = blockInfo.TeamInfo.TeamName;
                pointList.TeamName = "";
            }
            else
            {
                string playerName = blockInfo.TeamInfo.TeamMemberInfos[orderInTeam - 1].PlayerInfo.NameJ;
                // For an individual game the second column shows the player's HomeName, otherwise
                // the team name. A null from either source becomes an empty string.
                string teamName = (BaseInfo.GameType == GameType.Individual) ?
                    blockInfo.TeamInfo.TeamMemberInfos[orderInTeam - 1].PlayerInfo.HomeName : blockInfo.TeamInfo.TeamName;
                pointList.PlayerName = playerName ?? "";
                pointList.TeamName = teamName ?? "";
            }

            // There is one cell for every entry in the block, the entry itself included. The cell
            // where i equals index + 1 is the diagonal and is disabled: with 4 entries, row index
            // 2 disables cell 3.
            for (int i = 1; i <= blockInfos.Count; i++)
            {
                var point = container.Resolve<ILeagueTablePoint>();
                point.WinString = AppSettings.ColorSettings.LeaguTableWinString;
                point.LoseString = AppSettings.ColorSettings.LeaguTableLoseString;
                point.DisableFlg = i == index + 1;
                pointList.PointList.Add(point);
            }
            detailList.Add(pointList);
        }

        return detailList;
    }

    /// <summary>
    /// リーグ戦表を取得する
    /// </summary>
    /// <param name="blockInfos">リーグ戦ブロック情報</param>
    /// <param name="vsLists">VS表</param>
    /// <param name="detailList">リーグ戦表用List</param>
    /// <param name="orderInTeam">順位付け対象</param>
    /// <param name="teamDisp">団体戦表示フラグ</param>
    private static void GetDetailList(List<IBlockInfo> blockInfos, List<IVsList> vsLists, List<ILeagueTable> detailList, int orderInTeam, bool teamDisp)
    {
        int left = 0;
        int right = 0;
        ILeagueTable dList;
        ILeagueTablePoint pList;

        bool sumFlg = true;
        // orderInTeam 0 processes every match, otherwise only matches of that member position.
        foreach (var vsList in orderInTeam == 0 ? vsLists : vsLists.Where(x => x.OrderInTeam == orderInTeam))
        {
            if (teamDisp)
            {
                // 団体表示のとき、すべてのゲームが終わっていなかったら勝敗結果対象外とする
                sumFlg = true;
                // All matches sharing SetsuNo and OrderInSetsu form one team meeting. If any of
                // them, in the full list, is not GameEnd, the whole meeting adds nothing to the
                // tallies. In non-team mode sumFlg stays true.
                if (vsLists.Where(x => x.SetsuNo == vsList.SetsuNo && x.OrderInSetsu == vsList.OrderInSetsu).Any(x => x.Status != StatusType.GameEnd))
                {
                    sumFlg = false;
                }
            }

            // OrderNum is 1-based, so OrderNum 3 becomes index 2. A match naming a team absent
            // from blockInfos throws here.
            left = blockInfos.FirstOrDefault(x => x.TeamID == vsList.LeftTeamID).OrderNum - 1;
            right = blockInfos.FirstOrDefault(x => x.TeamID == vsList.RightTeamID).OrderNum - 1;

            // Each match is written twice. With left OrderNum 1 and right OrderNum 3, row 0, cell
            // 2 gets left versus right points, then row 2, cell 0 gets the same points reversed.
            dList = detailList[left];
            pList = dList.PointList[right];
            ResultEdit(vsList, dList, pList, vsList.LeftResult.Point, vsList.RightResult.Point, teamDisp, sumFlg);

            dList = detailList[right];
            pList = dList.PointList[left];
            ResultEdit(vsList, dList, pList, vsList.RightResult.Point, vsList.LeftResult.Point, teamDisp, sumFlg);
        }

        return;
    }

    /// <summary>
    /// リーグ戦表用リストに対戦結果を記録する
    /// </summary>
    /// <param name="vsList">VS表</param>
    /// <param name="dList">リーグ戦表用List</param>
    /// <param name="pList">リーグ戦表用List　ゲーム結果</param>
    /// <param name="winPoint">対戦勝ち点</param>
    /// <param name="lostPoint">対戦負け点</param>
    /// <param name="teamDisp">団体戦表示</param>
    private static void ResultEdit(IVsList vsList, ILeagueTable dList, ILeagueTablePoint pList, int? winPoint, int? lostPoint, bool teamDisp, bool sumFlg)
    {
        // Every call marks the cell as played and copies the status, even for unfinished games.
        // The row's SetsuNo and OrderInSetsu end up holding those of the last match processed.
        pList.NoGameFlg = false;
        pList.Status = vsList.Status;
        dList.SetsuNo = vsList.SetsuNo;
        dList.OrderInSetsu = vsList.OrderInSetsu;

        if (vsList.Status == StatusType.GameEnd)
        {
            if (teamDisp)
            {
                // Team mode adds game points to the row. The cell's Win and Lose count games won
                // and lost against that opponent, and the Sum counts total them. Equal points, for
                // example 3 to 3, count as a loss.
                if (sumFlg && winPoint.HasValue && lostPoint.HasValue)
                {
                    dList.WinPoint += (int)winPoint;
                    dList.LosePoint += (int)lostPoint;
                    if (winPoint > lostPoint)
                    {
                        pList.Win += 1;
                        dList.SumWinCount += 1;
                    }
                    else
                    {
                        pList.Lose += 1;
                        dList.SumLoseCount += 1;
                    }
                }
            }
            else
            {
                // Non-team mode assigns, not adds, the points to the cell, and missing points
                // count as 0. WinCount or LoseCount change only when both points exist, with a tie
                // counted as a loss.
                dList.WinPoint += winPoint.HasValue ? (int)winPoint : 0;
                dList.LosePoint += lostPoint.HasValue ? (int)lostPoint : 0;
                pList.Win = winPoint.HasValue ? (int)winPoint : 0;
                pList.Lose = lostPoint.HasValue ? (int)lostPoint : 0;

                if (winPoint.HasValue && lostPoint.HasValue)
                {
                    if (winPoint > lostPoint)
                    {
                        dList.WinCount += 1;
                    }
                    else
                    {
                        dList.LoseCount += 1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// VS表より作成されたリーグ戦表に、次の団体との結果を考慮するように修正する
    /// </summary>
    /// <param name="detailList">リーグ戦表用List</param>
    private static void TeamWinLoseEdit(List<ILeagueTable> detailList)
    {
        // For each opponent cell, more game wins than losses add one match win and fewer add one
        // loss, for example 3 to 2 is a win. Equal tallies add nothing, which includes unplayed
        // cells and the 0-0 diagonal.
        foreach (var dList in detailList)
        {
            // ブロック内全チームタグ分ループ
            foreach (var pList in dList.PointList)
            {
                if (pList.Win > pList.Lose)
                {
                    dList.WinCount += 1;
                }
                else if (pList.Win < pList.Lose)
                {
                    dList.LoseCount += 1;
                }
            }
        }
    }

    /// <summary>
    /// 順位を決める
    /// </summary>
    /// <param name="leagueTables">リーグ戦表</param>
    private void SetRank(List<ILeagueTable> leagueTables, bool totalRankFlg = false)
    {
        // ソート順を最初に決めてしまう

        IOrderedEnumerable<ILeagueTable> orderedLeagueTables;
        // Win-rate order ranks by WinRate, then more WinPoint, then less LosePoint. The other
        // order compares team tallies, then match counts, then points.
        if (IsWinRate(totalRankFlg))
        {
            orderedLeagueTables = leagueTables
                .OrderByDescending(x => x.WinRate)
                .ThenByDescending(x => x.WinPoint)
                .ThenBy(x => x.LosePoint);
        }
        else
        {
            orderedLeagueTables = leagueTables
            .OrderByDescending(x => x.SumWinCount)
            .ThenByDescending(x => x.WinCount)
            .ThenBy(x => x.SumLoseCount)
            .ThenBy(x => x.LoseCount)
            .ThenByDescending(x => x.WinPoint)
            .ThenBy(x => x.LosePoint);
        }

        // Tied rows share a rank, and the next distinct row skips past them. Keys A, B, B, C give
        // 1, 2, 2, 4: C gets 2 + 1 + 1. punti holds the key of the current tie group, and unclear
        // counts that group's extra rows.
        int rank = 0;
        int punti = 0;
        int unclear = 0; // 不明瞭ポインタ
        foreach (var leagueTable in orderedLeagueTables)
        {
            // Rows with no counted wins or losses go last with Rank int.MaxValue. They do not move
            // the rank counter or the count of tied rows.
            if (leagueTable.WinCount == 0 && leagueTable.LoseCount == 0)
            {
                leagueTable.Rank = int.MaxValue;
            }
            else if (leagueTable.GetPointHashCode(IsWinRate(totalRankFlg), totalRankFlg) == punti) // 同点なら何もしない
            {
                leagueTable.Rank = rank;
                unclear++;
            }
            else // 次の順位
            {
                rank = rank + unclear + 1;
                leagueTable.Rank = rank;
                unclear = 0;
                punti = leagueTable.GetPointHashCode(IsWinRate(totalRankFlg), totalRankFlg);
            }
        }

    }

    /// <summary>
    /// 予選順位で勝率順されるかを取得します
    /// </summary>
    /// <param name="totalRankFlg">予選順位取込時はtrue</param>
    /// /// <returns>予選順位で勝率順位されるパターン場合はtrue</returns>
    public bool IsWinRate(bool totalRankFlg)
    {
        // This is true only when a total ranking is built, pattern 2 is in use, and the two
        // patterns give different numbers of games per player. SetRank calls it for every row, and
        // each call reads the block settings again.
        return totalRankFlg && BaseInfo.Ptn2UseFlag == Ptn2UseType.Use && GamesPerPlayer(1) != GamesPerPlayer(2);
    }

    /// <summary>
    /// プレイヤーあたりのゲーム数を算出します
    /// </summary>
    /// <param name="ptn">取得Ptn</param>
    /// <returns>プレイヤーあたりのゲーム数</returns>
    private int GamesPerPlayer(int ptn)
    {
        // With 5 or fewer entries each entry plays every other one, so 5 gives 4. Above that, used
        // setsu of the pattern are counted: 8 entries with 7 used setsu gives 7, and 7 entries
        // with 3 used setsu gives 3 × 2 = 6.
        int startNum = BlockSettingMethod.GetBlockSettings().FirstOrDefault(x => x.Ptn == ptn).TeamNum.Value;
        if (startNum <= 5)
        {
            return startNum - 1;
        }
        int unit = startNum % 2 == 0 ? 1 : 2;
        return SetsuInfoMethod.GetSetsuInfo().Count(x => x.Ptn == ptn && x.UseFlag == SetsuUseFlagType.Use) * unit;
    }

}
