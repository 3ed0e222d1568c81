/*
 * Builds, stores and reads the list of matches kept in the VsList table. Unity fills the
 * dependency properties and then runs Initialize, which copies them into the base-class fields
 * used by the query helpers and caches the block names once. Init empties the table, creates one
 * row per match (or one per member slot in team play) from the pattern tables, numbers the rows
 * with SetGameNo and inserts them with DbInsert. The GetVsList readers select rows by block and
 * status. Each row passes through ItemEdit, which attaches both sides' results, the cached block
 * name and the caller's UI actions. SaveValue writes the editable columns of one row back, found
 * by GameNo.
 */
using LMAppModels.Extentions;
using LMAppModels.Models;
using LMAppModels.Models.Database;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using Unity;

namespace LMAppModels.Methods
{
    /// <summary>
    /// The inherited helpers called here (SelectAll, SelectData, ExecQuery, TruncateTable) are used
    /// only after Initialize has assigned the container, log, dbConnection and tableName fields.
    /// </summary>
    public class VsListMethod : MethodBase, IVsListMethod
    {
        /// <summary>
        /// DIコンテナ
        /// </summary>
        [Dependency]
        public IUnityContainer UnityContainer { get; set; }

        /// <summary>
        /// ロガー
        /// </summary>
        [Dependency]
        public ILog Log { get; set; }

        /// <summary>
        /// DB接続情報
        /// </summary>
        [Dependency]
        public IDbConnection DbConnection { get; set; }

        /// <summary>
        /// ブロック情報検索メソッド
        /// </summary>
        [Dependency]
        public IBlockInfoMethod BlockInfoMethod { get; set; }

        /// <summary>
        /// ブロック名情報検索メソッド
        /// </summary>
        [Dependency]
        public IBlockNameInfoMethod BlockNameInfoMethod { get; set; }

        /// <summary>
        /// 試合結果メソッド
        /// </summary>
        [Dependency]
        public IVsResultMethod VsResultMethod { get; set; }

        /// <summary>
        /// ブロック名リスト
        /// </summary>
        private List<IBlockNameInfo> blockNames;

        /// <summary>
        /// 初期化
        /// </summary>
        [InjectionMethod]
        public void Initialize()
        {
            // Unity runs an [InjectionMethod] after property injection, so the [Dependency]
            // properties are already set here. The container copy is the one AddVsList resolves
            // new rows from and ItemEdit passes to the row converter.
            container = UnityContainer;
            log = Log;
            dbConnection = DbConnection;
            // Every query written in this class puts this name into its SQL text, so all reads,
            // updates and inserts here act on this one table.
            tableName = "VsList";

            // Read once and kept for the life of this instance. ItemEdit looks block names up only
            // in this list, never in the database.
            blockNames = BlockNameInfoMethod.GetBlockNames();
        }

        /// <summary>
        /// 取組一覧の取得
        /// </summary>
        /// <param name="PrintCommand">印刷用アクション</param>
        /// <param name="GameStartCommand">試合開始アクション</param>
        /// <param name="GameEndCommand">試合終了アクション</param>
        /// <param name="GameStopCommand">一時中断アクション</param>
        /// <param name="GameTorikeshiCommand">試合取消アクション</param>
        /// <param name="AutoSpeakCommand">自動アナウンスアクション</param>
        /// <param name="RefreeSelectCommand">審判選択アクション</param>
        /// <returns>取組一覧</returns>
        public List<IVsList> GetVsList(Action PrintCommand = null, Action GameStartCommand = null, Action GameEndCommand = null,
            Action GameStopCommand = null, Action GameTorikeshiCommand = null, Action AutoSpeakCommand = null, Action RefreeSelectCommand = null)
        {
            // No filter or ordering is applied in this method; rows come in the order SelectAll
            // yields them.
            List<IVsList> vsList = [];
            using SQLiteDataReader reader = SelectAll();
            while (reader.Read())
            {
                // Each row costs two further result lookups inside ItemEdit, one for each side, so
                // the work grows with the number of rows.
                IVsList item = ItemEdit<IVsList>(reader, PrintCommand, GameStartCommand, GameEndCommand, GameStopCommand, GameTorikeshiCommand, AutoSpeakCommand, RefreeSelectCommand);
                vsList.Add(item);
            }
            return vsList;
        }

        /// <summary>
        /// 取組一覧の取得
        /// </summary>
        /// <param name="blockID">ブロックID</param>
        /// <param name="PrintCommand">印刷用アクション</param>
        /// <param name="GameStartCommand">試合開始アクション</param>
        /// <param name="GameEndCommand">試合終了アクション</param>
        /// <param name="GameStopCommand">一時中断アクション</param>
        /// <param name="GameTorikeshiCommand">試合取消アクション</param>
        /// <param name="AutoSpeakCommand">自動アナウンスアクション</param>
        /// <param name="RefreeSelectCommand">審判選択アクション</param>
        /// <returns>取組一覧</returns>
        public List<IVsList> GetVsList(int blockID, Action PrintCommand = null, Action GameStartCommand = null, Action GameEndCommand = null,
            Action GameStopCommand = null, Action GameTorikeshiCommand = null, Action AutoSpeakCommand = null, Action RefreeSelectCommand = null)
        {
            // Sorted by position in the schedule rather than by GameNo: setsu first, then the
            // match within the setsu, then the member slot. A team match's member rows therefore
            // stay next to each other.
            string query = $@"
                select * from {tableName}
                where 1 = 1
                  and BlockID = @BlockID
                order by
                  SetsuNo, OrderInSetsu, OrderInTeam
            ";
            // Only the table name is part of the SQL text; the block ID is bound as a parameter.
            SQLiteParameter[] parameters =
            [
                new SQLiteParameter("@BlockID", blockID),
            ];

            List<IVsList> vsList = [];
            using SQLiteDataReader reader = SelectData(query, parameters);
            while (reader.Read())
            {
                IVsList item = ItemEdit<IVsList>(reader, PrintCommand, GameStartCommand, GameEndCommand, GameStopCommand, GameTorikeshiCommand, AutoSpeakCommand, RefreeSelectCommand);
                vsList.Add(item);
            }
            return vsList;
        }

        /// <summary>
        /// 大会進行一覧の取得
        /// </summary>
        /// <param name="PrintCommand">印刷用アクション</param>
        /// <param name="GameStartCommand">試合開始アクション</param>
        /// <param name="GameEndCommand">試合終了アクション</param>
        /// <param name="GameStopCommand">一時中断アクション</param>
        /// <param name="GameTorikeshiCommand">試合取消アクション</param>
        /// <param name="AutoSpeakCommand">自動アナウンスアクション</param>
        /// <param name="RefreeSelectCommand">審判選択アクション</param>
        /// <returns>取組一覧</returns>
        public List<T> GetVsListSchedule<T>(Action PrintCommand = null, Action GameStartCommand = null, Action GameEndCommand = null,
            Action GameStopCommand = null, Action GameTorikeshiCommand = null, Action AutoSpeakCommand = null, Action RefreeSelectCommand = null)
        {
            // Every status whose number is at or below Standby (not yet started) is included. The list is sorted
            // by GameNo, so it follows the order SetGameNo assigned.
            string query = $@"
                select * from {tableName}
                where 1 = 1
                  and Status <= @Status
                order by
                  GameNo
            ";
            // Status is stored as the enum's integer value, which is why the enum is cast here and
            // in SaveValue.
            SQLiteParameter[] parameters =
            [
                new SQLiteParameter("@Status", (int)StatusType.Standby),
            ];

            // ItemEdit casts every converted item to IVsList, so T must be a type whose converted
            // instances implement IVsList; any other T fails with InvalidCastException on the
            // first row.
            List<T> vsList = [];
            using SQLiteDataReader reader = SelectData(query, parameters);
            while (reader.Read())
            {
                T item = ItemEdit<T>(reader, PrintCommand, GameStartCommand, GameEndCommand, GameStopCommand, GameTorikeshiCommand, AutoSpeakCommand, RefreeSelectCommand);
                vsList.Add(item);
            }
            return vsList;
        }

        /// <summary>
        /// 進行中一覧の取得
        /// </summary>
        /// <param name="blockID">ブロックID</param>
        /// <param name="PrintCommand">印刷用アクション</param>
        /// <param name="GameStartCommand">試合開始アクション</param>
        /// <param name="GameEndCommand">試合終了アクション</param>
        /// <param name="GameStopCommand">一時中断アクション</param>
        /// <param name="GameTorikeshiCommand">試合取消アクション</param>
        /// <param name="AutoSpeakCommand">自動アナウンスアクション</param>
        /// <param name="RefreeSelectCommand">審判選択アクション</param>
        /// <returns>取組一覧</returns>
        public List<IVsList> GetVsListDuring(int blockID, Action PrintCommand = null, Action GameStartCommand = null, Action GameEndCommand = null,
            Action GameStopCommand = null, Action GameTorikeshiCommand = null, Action AutoSpeakCommand = null, Action RefreeSelectCommand = null)
        {
            // Only matches of one block whose Status equals GameStart, listed in numbering order.
            string query = $@"
                select * from {tableName}
                where 1 = 1
                  and BlockID = @BlockID
                  and Status = @Status
                order by
                  GameNo
            ";
            // GameStart is bound as its integer value, matching how SaveValue and DbInsert write
            // Status.
            SQLiteParameter[] parameters =
            [
                new SQLiteParameter("@BlockID", blockID),
                new SQLiteParameter("@Status", (int)StatusType.GameStart),
            ];

            List<IVsList> vsList = [];
            using SQLiteDataReader reader = SelectData(query, parameters);
            while (reader.Read())
            {
                IVsList item = ItemEdit<IVsList>(reader, PrintCommand, GameStartCommand, GameEndCommand, GameStopCommand, GameTorikeshiCommand, AutoSpeakCommand, RefreeSelectCommand);
                vsList.Add(item);
            }
            return vsList;
        }

        /// <summary>
        /// 進行中一覧の取得
        /// </summary>
        /// <param name="PrintCommand">印刷用アクション</param>
        /// <param name="GameStartCommand">試合開始アクション</param>
        /// <param name="GameEndCommand">試合終了アクション</param>
        /// <param name="GameStopCommand">一時中断アクション</param>
        /// <param name="GameTorikeshiCommand">試合取消アクション</param>
        /// <param name="AutoSpeakCommand">自動アナウンスアクション</param>
        /// <param name="RefreeSelectCommand">審判選択アクション</param>
        /// <returns>取組一覧</returns>
        public List<IVsList> GetVsListDuring(Action PrintCommand = null, Action GameStartCommand = null, Action GameEndCommand = null,
            Action GameStopCommand = null, Action GameTorikeshiCommand = null, Action AutoSpeakCommand = null, Action RefreeSelectCommand = null)
        {
            // Same as the block overload but across all blocks. Rows of different blocks
            // interleave in the GameNo order that SetGameNo assigned.
            string query = $@"
                select * from {tableName}
                where 1 = 1
                  and Status = @Status
                order by
                  GameNo
            ";
            // With no block filter, Status is the only condition.
            SQLiteParameter[] parameters =
            [
                new SQLiteParameter("@Status", (int)StatusType.GameStart),
            ];

            List<IVsList> vsList = [];
            using SQLiteDataReader reader = SelectData(query, parameters);
            while (reader.Read())
            {
                IVsList item = ItemEdit<IVsList>(reader, PrintCommand, GameStartCommand, GameEndCommand, GameStopCommand, GameTorikeshiCommand, AutoSpeakCommand, RefreeSelectCommand);
                vsList.Add(item);
            }
            return vsList;
        }

        /// <summary>
        /// 試合結果一覧の取得
        /// </summary>
        /// <param name="blockID">ブロックID</param>
        /// <param name="PrintCommand">印刷用アクション</param>
        /// <param name="GameStartCommand">試合開始アクション</param>
        /// <param name="GameEndCommand">試合終了アクション</param>
        /// <param name="GameStopCommand">一時中断アクション</param>
        /// <param name="GameTorikeshiCommand">試合取消アクション</param>
        /// <param name="AutoSpeakCommand">自動アナウンスアクション</param>
        /// <param name="RefreeSelectCommand">審判選択アクション</param>
        /// <returns>取組一覧</returns>
        public List<IVsList> GetVsListResult(int blockID, Action PrintCommand = null, Action GameStartCommand = null, Action GameEndCommand = null,
            Action GameStopCommand = null, Action GameTorikeshiCommand = null, Action AutoSpeakCommand = null, Action RefreeSelectCommand = null)
        {
            // Finished matches of one block, highest GameNo first because of the descending sort.
            string query = $@"
                select * from {tableName}
                where 1 = 1
                  and BlockID = @BlockID
                  and Status = @Status
                order by
                  GameNo desc
            ";
            // GameEnd is compared as its integer value.
            SQLiteParameter[] parameters =
            [
                new SQLiteParameter("@BlockID", blockID),
                new SQLiteParameter("@Status", (int)StatusType.GameEnd),
            ];

            List<IVsList> vsList = [];
            using SQLiteDataReader reader = SelectData(query, parameters);
            while (reader.Read())
            {
                IVsList item = ItemEdit<IVsList>(reader, PrintCommand, GameStartCommand, GameEndCommand, GameStopCommand, GameTorikeshiCommand, AutoSpeakCommand, RefreeSelectCommand);
                vsList.Add(item);
            }
            return vsList;
        }

        /// <summary>
        /// 試合結果一覧の取得
        /// </summary>
        /// <param name="PrintCommand">印刷用アクション</param>
        /// <param name="GameStartCommand">試合開始アクション</param>
        /// <param name="GameEndCommand">試合終了アクション</param>
        /// <param name="GameStopCommand">一時中断アクション</param>
        /// <param name="GameTorikeshiCommand">試合取消アクション</param>
        /// <param name="AutoSpeakCommand">自動アナウンスアクション</param>
        /// <param name="RefreeSelectCommand">審判選択アクション</param>
        /// <returns>取組一覧</returns>
        public List<IVsList> GetVsListResult(Action PrintCommand = null, Action GameStartCommand = null, Action GameEndCommand = null,
            Action GameStopCommand = null, Action GameTorikeshiCommand = null, Action AutoSpeakCommand = null, Action RefreeSelectCommand = null)
        {
            // Finished matches of every block, highest GameNo first, so the most recently numbered
            // results come at the top.
            string query = $@"
                select * from {tableName}
                where 1 = 1
                  and Status = @Status
                order by
                  GameNo desc
            ";
            SQLiteParameter[] parameters =
            [
                new SQLiteParameter("@Status", (int)StatusType.GameEnd),
            ];

            // An empty table or no finished match gives an empty list, not null.
            List<IVsList> vsList = [];
            using SQLiteDataReader reader = SelectData(query, parameters);
            while (reader.Read())
            {
                IVsList item = ItemEdit<IVsList>(reader, PrintCommand, GameStartCommand, GameEndCommand, GameStopCommand, GameTorikeshiCommand, AutoSpeakCommand, RefreeSelectCommand);
                vsList.Add(item);
            }
            return vsList;
        }

        /// <summary>
        /// データリーダーをリストにコンバートした取組データを取得します。
        /// </summary>
        /// <typeparam name="T">戻り値の型</typeparam>
        /// <param name="reader">SQLiteDataReader</param>
        /// <param name="PrintCommand">対戦表印刷アクション</param>
        /// <param name="GameStartCommand">試合開始アクション</param>
        /// <param name="GameEndCommand">試合終了アクション</param>
        /// <param name="GameStopCommand">一時中止アクション</param>
        /// <param name="GameTorikeshiCommand">試合取消アクション</param>
        /// <param name="AutoSpeakCommand">自動アナウンスアクション</param>
        /// <param name="RefreeSelectCommand">審判選択アクション</param>
        /// <returns></returns>
        private T ItemEdit<T>(SQLiteDataReader reader, Action? PrintCommand = null, Action? GameStartCommand = null, Action? GameEndCommand = null,
            Action? GameStopCommand = null, Action? GameTorikeshiCommand = null, Action? AutoSpeakCommand = null, Action? RefreeSelectCommand = null)
        {
            // データリーダーをT型にコンバート
            T item = reader.DataReaderConverter<T>(container);

            // 左のプレイヤーと右のプレイヤーの結果取得
            ((IVsList)item).LeftResult = VsResultMethod.GetVsResult(((IVsList)item).GameNo, ((IVsList)item).LeftTeamID);
            ((IVsList)item).RightResult = VsResultMethod.GetVsResult(((IVsList)item).GameNo, ((IVsList)item).RightTeamID);

            // ブロック名情報の取得
            ((IVsList)item).BlockNameInfo = blockNames.FirstOrDefault(x => x.BlockID == ((IVsList)item).BlockID);

            // 表印刷アクションの設定
            ((IVsList)item).PrintAction = PrintCommand;

            // 試合開始アクションの設定
            ((IVsList)item).GameStartAction = GameStartCommand;

            // 試合終了アクションの設定
            ((IVsList)item).GameEndAction = GameEndCommand;

            // 一時中止アクションの設定
            ((IVsList)item).GameStopAction = GameStopCommand;

            // 試合取消アクションの設定
            ((IVsList)item).GameTorikeshiAction = GameTorikeshiCommand;

            // 自動アナウンスアクションの設定
            ((IVsList)item).AutoSpeakAction = AutoSpeakCommand;

            // 審判選択アクションの設定
            ((IVsList)item).RefreeSelectAction = RefreeSelectCommand;

            // At this point the item carries the row's columns, the left and right results looked
            // up by GameNo and team ID, and the block name. The block name is null when blockNames
            // has no entry for the BlockID. Each action is null when the caller did not pass it.
            return item;
        }

        /// <summary>
        /// 取組情報の更新
        /// </summary>
        /// <param name="vsList">取組情報</param>
        public void SaveValue(IVsList vsList)
        {
            // A null argument writes nothing, and the caller is given no sign of that.
            if (vsList == null)
            {
                return;
            }

            // Only these columns are written; BlockID, the setsu order fields, the team IDs and
            // GameNo keep the values Init stored. The row is found by GameNo alone, which
            // SetGameNo makes distinct for every row. A team match's member rows are therefore
            // saved one call at a time.
            string query = $@"
                        update {tableName}
                        set MatchLeft = @MatchLeft ,
                            MatchRight = @MatchRight ,
                            TableNo = @TableNo,
                            RefreeTeamName = @RefreeTeamName ,
                            RefreePlayerName = @RefreePlayerName ,
                            Status = @Status ,
                            StandbyCall = @StandbyCall ,
                            GameStartDateTime = @GameStartDateTime ,
                            GameEndDateTime = @GameEndDateTime ,
                            Memo = @Memo
                        where 1 = 1
                          and GameNo = @GameNo
            ";
            // StandbyCall is stored as 1 only when it is true; false and null both become 0.
            SQLiteParameter[] parameters =
            [
                new SQLiteParameter("@GameNo", vsList.GameNo),
                new SQLiteParameter("@MatchLeft", vsList.MatchLeft),
                new SQLiteParameter("@MatchRight", vsList.MatchRight),
                new SQLiteParameter("@TableNo", vsList.TableNo),
                new SQLiteParameter("@RefreeTeamName", vsList.RefreeTeamName),
                new SQLiteParameter("@RefreePlayerName", vsList.RefreePlayerName),
                new SQLiteParameter("@Status", (int)vsList.Status),
                new SQLiteParameter("@StandbyCall", vsList.StandbyCall == true ? 1 : 0),
                new SQLiteParameter("@GameStartDateTime", vsList.GameStartDateTime),
                new SQLiteParameter("@GameEndDateTime", vsList.GameEndDateTime),
                new SQLiteParameter("@Memo", vsList.Memo),
            ];

            // If no row has this GameNo, the update changes nothing, and this method does not
            // check the outcome.
            ExecQuery(query, parameters);
        }

        /// <summary>
        /// 取組一覧作成
        /// </summary>
        /// <param name="baseInfo">基本設定情報</param>
        /// <param name="blockSetting">ブロック設定情報</param>
        /// <param name="vsMatch">対戦表情報</param>
        /// <param name="setsuInfos">節情報</param>
        public void Init(IBaseInfo baseInfo, List<IBlockSetting> blockSetting, VsMatch vsMatch, List<ISetsuInfoDisp> setsuInfos)
        {
            // A missing base or match setting ends the call before any truncation, so the existing
            // list stays. Otherwise the table is emptied at the start and again just before
            // DbInsert. The insert therefore always begins on an empty table, and old rows cannot
            // mix with the new numbering.
            if (vsMatch == null || baseInfo == null)
            {
                return;
            }

            // 取組情報一括削除
            TruncateTable();

            // 節パターンリスト
            List<NumberOfPeople> setsuList =
            [
                vsMatch.NumPeople.First(x => x.Num == blockSetting.First(by => by.Ptn == 1).TeamNum),
            ];

            // 2つめの節パターン（2つ使用しているブロックがある場合）
            if (baseInfo.Ptn2UseFlag == Ptn2UseType.Use)
            {
                // Pattern 2 is matched through the first block setting with Ptn 2, as pattern 1 is
                // through Ptn 1. First throws InvalidOperationException when no setting has that
                // Ptn or no NumPeople entry has that team count.
                setsuList.Add(vsMatch.NumPeople.First(x => x.Num == blockSetting.First(by => by.Ptn == 2).TeamNum));
            }

            // 各ブロックの節情報を1つにしたリスト
            List<int?> blockNumList = [];
            // AddVsList reads this list by pattern index, so element 0 must be pattern 1's block
            // count and element 1 pattern 2's. The order comes straight from blockSetting. For
            // example, settings with 3 and 2 blocks give [3, 2].
            blockNumList = blockSetting.Select(x => x.BlockNum).ToList();

            (List<IVsList> vsLists, List<int> gameCount) = AddVsList(baseInfo, setsuList, setsuInfos, blockNumList);

            // 試合番号セット
            vsLists = SetGameNo(baseInfo, vsLists, gameCount);

            // 取組情報一括削除
            TruncateTable();

            // 取組情報更新
            DbInsert(vsLists);
        }

        /// <summary>
        /// 取組一覧作成
        /// </summary>
        /// <param name="baseInfo">基本情報</param>
        /// <param name="setsuList">節人数リスト</param>
        /// <param name="setsuInfos">節情報リスト</param>
        /// <param name="blockNumList">ブロック設定リスト</param>
        /// <returns>取組一覧、各ブロックの対戦数</returns>
        private (List<IVsList> vsLists, List<int> gameCounts) AddVsList(IBaseInfo baseInfo, List<NumberOfPeople> setsuList, List<ISetsuInfoDisp> setsuInfos, List<int?> blockNumList)
        {
            // Rows are collected for every used setsu of every pattern and are left unnumbered;
            // SetGameNo assigns GameNo afterwards.
            List<IVsList> vsLists = [];

            // One slot per block across both patterns, indexed by BlockID - 1. It counts matches,
            // not rows, and SetGameNo spends it as the number of matches each block still has to
            // number.
            List<int> gameCount = [];
            // Match count of the current pattern's first setsu. It is added once for each used
            // setsu to every block of the pattern, so a block's total is this count times the
            // number of used setsu: 4 matches and 3 used setsu give 12.
            int preCount = 0;

            // 使用しているブロックが分かるように予め追加
            List<IBlockInfo> blockInfo = BlockInfoMethod.GetBlockInfo(false, false);

            // 各ブロックの対戦数初期化
            for (int i = 0; i < blockNumList.Sum(); i++)
            {
                // Sum skips null block counts. With counts [3, 2] there are five slots, all
                // starting at zero.
                gameCount.Add(0);
            }

            // 節パターン分繰り返し
            foreach ((NumberOfPeople setsu, int ptnIdx) in setsuList.Select((setsu, idx) => (setsu, idx)))
            {
                // break rather than continue, so a null pattern also stops any pattern after it
                // from being processed.
                if (setsu == null)
                {
                    break;
                }
                // SetsuList[0] must exist. The count is taken from it even when setsu 1 itself is
                // marked NotUse.
                preCount = setsu.SetsuList[0].NoList.Count;

                // 節情報分繰り返し
                foreach (ISetsuInfoDisp setsuInfo in setsuInfos.Where(x => x.Ptn == ptnIdx + 1))
                {
                    // 使用するブロックのみ処理
                    if (setsuInfo.UseFlag == SetsuUseFlagType.NotUse)
                    {
                        // A skipped setsu adds neither rows nor match counts.
                        continue;
                    }
                    // ブロック毎の対戦数加算
                    for (int blockIdx = 1; blockIdx <= blockNumList[ptnIdx]; blockIdx++)
                    {
                        int blockIdValue;
                        // Pattern 1 blocks are numbered from 1, and pattern 2 blocks continue
                        // after them. With counts [3, 2], pattern 2's blockIdx 1 and 2 become
                        // BlockID 4 and 5 and use gameCount slots 3 and 4.
                        if (ptnIdx == 0)
                        {
                            gameCount[blockIdx - 1] += preCount;
                            blockIdValue = blockIdx;
                        }
                        else
                        {
                            // blockNumList[0] must hold a value here, since .Value throws on null.
                            gameCount[blockNumList[0].Value + blockIdx - 1] += preCount;
                            blockIdValue = blockNumList[0].Value + blockIdx;
                        }

                        // 試合のNo分繰り返し
                        foreach ((No noList, int idx) in setsu.SetsuList[setsuInfo.Setsu - 1].NoList.Select((x, idx) => (x, idx)))
                        {
                            // 団体戦の場合、人数分の組数
                            // 個人戦の場合、1組
                            int memberTeamCNT = (baseInfo.GameType == GameType.Team) ? baseInfo.MemberNum : 1;

                            // 人数分繰り返し
                            for (int memberTeamIdx = 1; memberTeamIdx <= memberTeamCNT; memberTeamIdx++)
                            {
                                // Setsu is 1-based, so the pattern's NoList is read at Setsu - 1.
                                // Each match yields memberTeamCNT rows that share the same players
                                // and team IDs and differ only in OrderInTeam. With MemberNum 3, a
                                // setsu of 4 matches gives 12 rows in each block.
                                IVsList vsList = container.Resolve<IVsList>();
                                vsList.BlockID = blockIdValue;
                                vsList.SetsuNo = setsuInfo.Setsu;
                                vsList.OrderInSetsu = idx + 1;
                                vsList.OrderInTeam = memberTeamIdx;
                                // MatchLeft and MatchRight hold the players' order numbers from
                                // the pattern, not team IDs.
                                vsList.MatchLeft = noList.Player1;
                                vsList.MatchRight = noList.Player2;
                                // Team IDs are found by matching those order numbers against
                                // OrderNum within this block's block info. Every order number used
                                // must have a block-info row, because .TeamID is read straight
                                // from the FirstOrDefault result.
                                vsList.LeftTeamID = blockInfo.FirstOrDefault(x => x.BlockID == blockIdValue && x.OrderNum == noList.Player1).TeamID;
                                vsList.RightTeamID = blockInfo.FirstOrDefault(x => x.BlockID == blockIdValue && x.OrderNum == noList.Player2).TeamID;
                                // Only StandbyCall is set here. Status, times, referee, table and
                                // memo keep whatever the resolved IVsList holds, and DbInsert
                                // writes those values as they are.
                                vsList.StandbyCall = false;
                                vsLists.Add(vsList);
                            }
                        }
                    }
                }
            }

            // The counts go back with the rows because SetGameNo uses them as its per-block
            // counter of matches still to number.
            return (vsLists, gameCount);
        }

        /// <summary>
        /// 試合番号設定
        /// </summary>
        /// <param name="baseInfo">基本設定情報</param>
        /// <param name="vsLists">取組情報リスト</param>
        /// <param name="gameCount">ブロック別対戦数リスト</param>
        /// <returns>試合番号が設定された取組リスト</returns>
        private static List<IVsList> SetGameNo(IBaseInfo baseInfo, List<IVsList> vsLists, List<int> gameCount)
        {
            // blockID is a zero-based gameCount index; the BlockID it stands for is blockID + 1.
            int blockID = 0;
            int maxGameCount = 0;
            int gameNo = 0;
            // Each pass numbers one match from the block with the most matches left. IndexOf
            // returns the first maximum, so ties go to the lower block. Example, individual play
            // with counts [2, 1]: block 1 gets 1; the counts become [1, 1] and the tie gives block
            // 1 number 2; block 2 gets 3. The Sum check also keeps Max from running on an empty
            // list.
            while (gameCount.Sum() != 0)
            {
                maxGameCount = gameCount.Max();
                blockID = gameCount.IndexOf(maxGameCount);

                // Each turn numbers one match: the next unnumbered rows of the chosen block in
                // SetsuNo, OrderInSetsu, OrderInTeam order. An individual match is one row. A team
                // match is MemberNum rows with consecutive numbers, so with MemberNum 3 one match
                // gets 1, 2, 3.
                foreach (IVsList vsItem in vsLists
                    .Where(x => x.BlockID == blockID + 1 && x.GameNo == 0)
                    .OrderBy(x => x.SetsuNo)
                    .ThenBy(x => x.OrderInSetsu)
                    .ThenBy(x => x.OrderInTeam)
                    .Take((baseInfo.GameType == GameType.Team) ? baseInfo.MemberNum : 1)
                    .ToList())
                {
                    // One global sequence from 1 across all blocks. Rows with GameNo 0 count as
                    // unnumbered, so every row must arrive with GameNo 0 for the Where filter to
                    // find it.
                    gameNo++;
                    vsItem.GameNo = gameNo;
                }
                // The counter drops by one on every pass, even when no unnumbered rows were left
                // to take. The loop therefore ends after as many passes as the starting counts add
                // up to.
                gameCount[blockID] -= 1;
            }

            // The same list instance is returned, with its items changed in place.
            return vsLists;
        }

        /// <summary>
        /// DBに追加
        /// </summary>
        /// <param name="vsList">取組一覧</param>
        private void DbInsert(List<IVsList> vsList)
        {
            // The insert names no columns, so the values must follow the table's column order
            // exactly. Adding, removing or reordering a VsList column means changing this list and
            // the parameters below.
            string query = $@"
                insert into {tableName}
                values(
                      @BlockID
                    , @GameNo
                    , @SetsuNo
                    , @OrderInSetsu
                    , @OrderInTeam
                    , @MatchLeft
                    , @MatchRight
                    , @LeftTeamID
                    , @RightTeamID
                    , @RefreeTeamName
                    , @RefreePlayerName
                    , @Status
                    , @StandbyCall
                    , @GameStartDateTime
                    , @GameEndDateTime
                    , @TableNo
                    , @Memo
                )
            ";

            // Each row is written with its own ExecQuery call; nothing here groups the inserts.
            foreach (IVsList vs in vsList)
            {
                // StandbyCall is mapped to 1 or 0 as in SaveValue, and Status goes in as its
                // integer value.
                SQLiteParameter[] parameters =
                [
                    new SQLiteParameter("@BlockID", vs.BlockID),
                    new SQLiteParameter("@GameNo", vs.GameNo),
                    new SQLiteParameter("@SetsuNo", vs.SetsuNo),
                    new SQLiteParameter("@OrderInSetsu", vs.OrderInSetsu),
                    new SQLiteParameter("@OrderInTeam", vs.OrderInTeam),
                    new SQLiteParameter("@MatchLeft", vs.MatchLeft),
                    new SQLiteParameter("@MatchRight", vs.MatchRight),
                    new SQLiteParameter("@LeftTeamID", vs.LeftTeamID),
                    new SQLiteParameter("@RightTeamID", vs.RightTeamID),
                    new SQLiteParameter("@RefreeTeamName", vs.RefreeTeamName),
                    new SQLiteParameter("@RefreePlayerName", vs.RefreePlayerName),
                    new SQLiteParameter("@Status", (int)vs.Status),
                    new SQLiteParameter("@StandbyCall", vs.StandbyCall == true ? 1 : 0),
                    new SQLiteParameter("@GameStartDateTime", vs.GameStartDateTime),
                    new SQLiteParameter("@GameEndDateTime", vs.GameEndDateTime),
                    new SQLiteParameter("@TableNo", vs.TableNo),
                    new SQLiteParameter("@Memo", vs.Memo),
                ];

                ExecQuery(query, parameters);
            }
        }
    }
}
