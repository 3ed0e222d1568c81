/*
 * Reads and writes match results in the VsResult table, one row for each side of a game. Reads
 * turn each row into a result object and attach team and player info by ID. Saving updates only
 * point and result for one game and team. Point checking compares a game's two sides and sets or
 * clears point errors on each. Init empties the table and inserts a left row and a right row per
 * match, with result set to invalid.
 */
using LMAppModels.Extentions;
using LMAppModels.Models;
using LMAppModels.Models.Database;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using Unity;

namespace LMAppModels.Methods
{
    public class VsResultMethod : MethodBase , IVsResultMethod
    {
        [Dependency()] public IUnityContainer UnityContainer { get; set; }
        [Dependency()] public log4net.ILog Log { get; set; }
        [Dependency()] public IDbConnection DbConnection { get; set; }
        [Dependency()] public ITeamMemberInfoMethod TeamMemberInfoMethod { get; set; }
        [Dependency()] public ITeamInfoMethod TeamInfoMethod { get; set; }
        [Dependency()] public IPlayerInfoMethod PlayerInfoMethod { get; set; }
        [Dependency()] public IBaseInfo BaseInfo { get; set; }
        /// <summary>
        /// Unity runs this after injecting the properties above. It copies them into the inherited
        /// fields the query helpers use and sets the table name those queries need.
        /// </summary>
        [InjectionMethod()]
        public void Initialize()
        {
            container = UnityContainer;
            log = Log;
            dbConnection = DbConnection;
            tableName = "VsResult";
        }
        #region public method 各テーブルに記載
        /// <summary>
        /// vs全結果取得メソッド
        /// </summary>
        /// <returns></returns>
        public List<IVsResult> GetVsResult()
        {
            List<IVsResult> cls = new List<IVsResult>();
            // Each row read becomes one result, with a team lookup and a player lookup per row.
            using (var reader = SelectAll())
            {
                while (reader.Read())
                {
                    cls.Add(ItemEdit(reader));
                }
                return cls;
            }
        }
        /// <summary>
        /// vs取得メソッド
        /// </summary>
        /// <param name="gameNo">対戦ＩＤ</param>
        /// <returns></returns>
        public List<IVsResult> GetVsResult(int gameNo)
        {
            // Values go in as SQLite parameters, and only the table name is placed into the SQL
            // text. The 1 = 1 lets every condition begin with and.
            string sql = $@"select * from {tableName}
                         where 1 = 1
                           and GameNo = @GameNo";

            SQLiteParameter[] sqlParam = new SQLiteParameter[]
            {
                new SQLiteParameter("@GameNo", gameNo)
            };
            List<IVsResult> cls = new List<IVsResult>();
            using (var reader = SelectData(sql, sqlParam))
            {
                while (reader.Read())
                {
                    cls.Add(ItemEdit(reader));
                }
                return cls;
            }
        }
        /// <summary>
        /// vs情報取得メソッド
        /// </summary>
        /// <param name="gameNo">対戦ＩＤ</param>
        /// <param name="teamID">チームＩＤ</param>
        /// <returns></returns>
        public IVsResult GetVsResult(int gameNo, int teamID)
        {
            string sql = $@"select * from {tableName}
                         where 1 = 1
                           and GameNo = @GameNo
                           and TeamID = @TeamID";

            SQLiteParameter[] sqlParam = new SQLiteParameter[]
            {
                new SQLiteParameter("@GameNo", gameNo) ,
                new SQLiteParameter("@TeamID", teamID) ,
            };
            // Starts from a container-resolved object, so no matching row returns that object
            // instead of null. If several rows match, the last one read is returned.
            var vsResult = container.Resolve<IVsResult>();
            using (var reader = SelectData(sql, sqlParam))
            {
                while (reader.Read())
                {
                    vsResult = ItemEdit(reader);
                }
                return vsResult;
            }
        }
        #endregion
        #region private method 各テーブルに記載
        /// <summary>
        /// アイテム調整
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private IVsResult ItemEdit(SQLiteDataReader reader)
        {
            // The row is converted first because the converted TeamID and PlayerID drive the two
            // lookups that follow.
            var rslt = reader.DataReaderConverter<IVsResult>(container);
            rslt.TeamInfo = TeamInfoMethod.GetTeamInfo(rslt.TeamID);
            rslt.PlayerInfo = PlayerInfoMethod.GetPlayerInfo(rslt.PlayerID);
            return rslt;
        }
        #endregion
        #region public update method 各テーブルに記載
        /// <summary>
        /// vs情報変更メソッド
        /// </summary>
        public void SaveValue(IVsResult vsResult)
        {
            // Only Point and Result change; a game and team pair with no row updates nothing.
            string sql = $@"update {tableName}
                         set Point = @Point ,
                             Result = @Result
                         where 1 = 1
                           and GameNo = @GameNo
                           and TeamID = @TeamID";
            SQLiteParameter[] sqlParam = new SQLiteParameter[]
            {
                new SQLiteParameter("@GameNo", vsResult?.GameNo) ,
                new SQLiteParameter("@TeamID", vsResult?.TeamID) ,
                new SQLiteParameter("@Point", vsResult?.Point) ,
                new SQLiteParameter("@Result", vsResult?.Result) ,
            };
            ExecQuery(sql, sqlParam);
        }
        #endregion
        #region チェック
        /// <summary>
        /// Expects exactly two entries, one for each side of the same game; any null entry skips
        /// the check and leaves earlier errors in place. param names the side whose point was
        /// edited ("Left" or "Right"); that side is checked first.
        /// </summary>
        public void PointCheck(List<IVsResult> vsResult, string param)
        {
            // Builds a new list so index 0 is always the edited side. For Right, [left, right]
            // becomes [right, left]; the caller's list is unchanged.
            if (param == "Right") vsResult = [vsResult[1], vsResult[0]];
            if(vsResult.Any(x => x == null))
            {
                return;
            }
            // Clearing the edited point removes point errors on both sides and skips every check.
            if(vsResult[0].Point is null)
            {
                vsResult.ForEach(x => { x.ErrContainer.ClearErrors(nameof(x.Point)); });
                return;
            }
            // With a nonzero base win point, each side's WinPoint drives the check; with zero, the
            // two points simply must differ.
            if(BaseInfo.WinPoint != 0)
            {
                if(!vsResult[0].HasErrors)
                {
                    // If the edited side is error-free and below its win point, the other side
                    // gets its win point. With WinPoint 3, entering 1 on the left sets the right
                    // to 3.
                    if(vsResult[0].Point != vsResult[0].WinPoint)
                    {
                        vsResult[1].Point = vsResult[1].WinPoint;
                    }
                }
                // Both sides at their win point marks both as errors, for example left set to 3
                // while right already holds 3.
                if(vsResult[0].Point == vsResult[0].WinPoint &&
                   vsResult[1].Point == vsResult[1].WinPoint)
                {
                    vsResult[0].ErrContainer.SetErrors(nameof(IVsResult.Point), new List<string>() { Properties.Resources.PointErrorDoubleWinPoint });
                    vsResult[1].ErrContainer.SetErrors(nameof(IVsResult.Point), new List<string>() { Properties.Resources.PointErrorDoubleWinPoint });
                    return;
                }

            }
            else
            {
                // Without a win point, equal scores such as 2 and 2 mark both sides as a tie, and
                // any difference clears both.
                if (vsResult[0].Point == vsResult[1].Point)
                {
                    vsResult[0].ErrContainer.SetErrors(nameof(IVsResult.Point), new List<string>() { Properties.Resources.PointErrorTie });
                    vsResult[1].ErrContainer.SetErrors(nameof(IVsResult.Point), new List<string>() { Properties.Resources.PointErrorTie });
                    return;
                }
                else
                {
                    vsResult[0].ErrContainer.ClearErrors(nameof(IVsResult.Point));
                    vsResult[1].ErrContainer.ClearErrors(nameof(IVsResult.Point));
                }
            }
        }
        #endregion

        public void Init(List<IVsList> vsLists)
        {
            // The table is emptied first, so a null list leaves it empty.
            TruncateTable();
            if(vsLists is null)
            {
                return;
            }
            string sql = $@"insert into {tableName}
                         values(
                            @GameNo ,
                            @TeamID ,
                            @PlayerID ,
                            @Point ,
                            @Result
                         )";

            // Every new row starts with result Invalid and a null point.
            int initialResult = (int)ResultType.Invalid;

            // One parameter array is reused for every insert, with only its values changing. The
            // insert names no columns, so the table's column order must be game, team, player,
            // point, result.
            SQLiteParameter[] sqlParam = new SQLiteParameter[]
            {
                new SQLiteParameter("@GameNo" ,null) ,
                new SQLiteParameter("@TeamID" ,null) ,
                new SQLiteParameter("@PlayerID" ,null) ,
                new SQLiteParameter("@Point" ,null) ,
                new SQLiteParameter("@Result" ,initialResult)
            };

            // All team members are loaded once and searched in memory for each side.
            var teamMembers = TeamMemberInfoMethod.GetTeamMemberInfos();
            foreach (var vsList in vsLists)
            {
                sqlParam[0].Value = vsList.GameNo;
                sqlParam[1].Value = vsList.LeftTeamID;
                // First() throws if the team has no member at this match's order number.
                sqlParam[2].Value = teamMembers.Where(x => x.TeamID == vsList.LeftTeamID && x.OrderNum == vsList.OrderInTeam).First().PlayerID;
                ExecQuery(sql, sqlParam);
                // Only team and player change for the right side; the game number and other values
                // carry over from the left insert.
                sqlParam[1].Value = vsList.RightTeamID;
                sqlParam[2].Value = teamMembers.Where(x => x.TeamID == vsList.RightTeamID && x.OrderNum == vsList.OrderInTeam).First().PlayerID;
                ExecQuery(sql, sqlParam);
            }

        }
    }
}
