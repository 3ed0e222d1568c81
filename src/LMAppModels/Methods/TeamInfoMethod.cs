/*
 * Reads, writes and rebuilds the TeamInfo table, one row per team. Unity injects the dependencies
 * and then calls Initialize, which sets the base-class fields the queries use. Init sizes the
 * table from BlockSettingMethod.TotalTeamCount, creating numbered teams with no names that are not
 * playoff targets. GetTeamInfo can also load each team's members through TeamMemberInfoMethod.
 * SaveValue uses insert-or-replace, so it serves for both adding and editing a team.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using LMAppModels.Extentions;
using LMAppModels.Models;
using LMAppModels.Models.Database;
using Unity;
using Unity;
using log4net;

namespace LMAppModels.Methods
{
    /// <summary>
    /// Team table access. Member loading is delegated to TeamMemberInfoMethod.
    /// </summary>
    public class TeamInfoMethod : MethodBase, ITeamInfoMethod, IMethodBase
    {
        #region プロパティ
        /// <summary>
        /// UnityContainer
        /// </summary>
        [Dependency]
        public IUnityContainer UnityContainer { get; set; }

        /// <summary>
        /// Log
        /// </summary>
        [Dependency]
        public ILog Log { get; set; }

        /// <summary>
        /// DbConnectionクラス
        /// </summary>
        [Dependency]
        public IDbConnection DbConnection { get; set; }

        /// <summary>
        /// TeamMemberInfoMethodクラス
        /// </summary>
        [Dependency]
        public ITeamMemberInfoMethod TeamMemberInfoMethod { get; set; }

        /// <summary>
        /// BlockSettingMethodクラス
        /// </summary>
        [Dependency]
        public IBlockSettingMethod BlockSettingMethod { get; set; }

        /// <summary>
        /// BaseInfoクラス
        /// </summary>
        [Dependency]
        public IBaseInfo BaseInfo { get; set; }
        #endregion

        /// <summary> 
        /// 初期化.
        /// </summary>
        [InjectionMethod]
        public void Initialize()
        {
            // Unity calls this after property injection. tableName and container are set only
            // here, and the queries below depend on them.
            container = UnityContainer;
            log = Log;
            dbConnection = DbConnection;
            tableName = "TeamInfo";
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TeamInfoMethod()
        {
        }

        #region 取得
        /// <summary>
        /// TeamInfoのリストを取得する
        /// </summary>
        /// <returns></returns>
        public List<ITeamInfo> GetTeamInfos()
        {
            return GetTeamInfos<ITeamInfo>();
        }

        /// <summary>
        /// TeamInfoのリストを取得する
        /// </summary>
        /// <returns></returns>
        public List<T> GetTeamInfos<T>()
        {
            // Each row is converted to T with the container. The using block closes the reader
            // even if a conversion throws.
            var teamInfos = new List<T>();

            using (var reader = SelectAll())
            {
                while (reader.Read())
                {
                    teamInfos.Add(reader.DataReaderConverter<T>(container));
                }
                return teamInfos;
            }
        }

        /// <summary>
        /// TeamInfoを取得する
        /// </summary>
        /// <returns></returns>
        public ITeamInfo GetTeamInfo(int teamID)
        {
            // The single-argument form never loads team members.
            return GetTeamInfo(teamID, false);
        }

        /// <summary>
        /// TeamInfoを取得する
        /// </summary>
        /// <param name="teamID"></param>
        /// <param name="teamMemberFlg"></param>
        /// <returns></returns>
        public ITeamInfo GetTeamInfo(int teamID, bool teamMemberFlg)
        {
            var sql = @"select * from " + tableName + @"
                         where 1 = 1
                           and TeamID = @TeamID
            ";

            var para = new[]
            {
                new SQLiteParameter("@TeamID"     , teamID)
            };

            // With no matching row, the method returns null, unlike
            // PlayerInfoMethod.GetPlayerInfo, which returns an empty instance.
            ITeamInfo teamInfo = null;

            using (var reader = SelectData(sql, para))
            {
                while (reader.Read())
                {
                    teamInfo = reader.DataReaderConverter<ITeamInfo>(container);
                    if (teamMemberFlg)
                    {
                        // Members are appended to the converted object's list, with one member
                        // query for each matching row. The second argument is always true here.
                        teamInfo.TeamMemberInfos.AddRange(TeamMemberInfoMethod.GetTeamMemberInfos(teamInfo.TeamID, true));
                    }
                }
                return teamInfo;
            }
        }
        #endregion

        #region 保存

        /// <summary>
        /// TeamInfoの情報を保存する（1レコード登録）
        /// </summary>
        /// <returns></returns>
        public void SaveValue(ITeamInfo teamInfo)
        {
            // A null team is ignored.
            if (teamInfo == null)
            {
                return;
            }

            // In SQLite, a conflict on a unique or primary key replaces the old row, so this both
            // adds and edits teams.
            var sql = @"insert or replace into " + tableName + @"
                         (
                            TeamID ,
                            TeamName ,
                            TeamNameKana ,
                            Playoff
                         ) values (
                            @TeamID ,
                            @TeamName ,
                            @TeamNameKana ,
                            @Playoff
                         )";

            // Playoff is stored as its enum's integer value.
            var para = new[]
            {
                new SQLiteParameter("@TeamID"         , teamInfo.TeamID        ),
                new SQLiteParameter("@TeamName"       , teamInfo.TeamName      ),
                new SQLiteParameter("@TeamNameKana"   , teamInfo.TeamNameKana  ),
                new SQLiteParameter("@Playoff"        , ((int)teamInfo.Playoff))
            };

            ExecQuery(sql, para);
        }
        #endregion


        #region 削除
        /// <summary>
        /// TeamInfoの情報を削除する（1レコード削除）
        /// </summary>
        /// <returns></returns>
        public void DeleteValue(ITeamInfo teamInfo)
        {
            // A null team deletes nothing.
            if (teamInfo == null)
            {
                return;
            }

            var sql = @"delete from " + tableName + @"
                        where 1 = 1
                          and TeamID = @TeamID";

            var para = new[]
            {
                new SQLiteParameter("@TeamID" , teamInfo.TeamID)
            };

            ExecQuery(sql, para);
        }
        #endregion

        /// <summary>
        /// TeamInfoテーブルを初期化
        /// </summary>
        public void Init()
        {
            // Truncating first means the rebuilt table holds only teams 1 to N.
            TruncateTable();

            // No column list is given, so the four values fill the table's columns in order.
            var sql = @"insert into " + tableName + @"
                        values (
                            @TeamID ,
                            @TeamName ,
                            @TeamNameKana ,
                            @PlayoffTarget
                        )
            ";

            // For example, a total of 12 teams creates TeamIDs 1 to 12. A total of 0 or less
            // leaves the table empty.
            int teamCount = BlockSettingMethod.TotalTeamCount();

            int playoffTarget = (int)PlayoffTarget.NotTarget;

            for (int index = 1; index <= teamCount; index++)
            {
                // New teams start with null names and as not a playoff target. The names are
                // filled in later through SaveValue.
                var para = new[]
                {
                    new SQLiteParameter("@TeamID"           , index),
                    new SQLiteParameter("@TeamName"         , null),
                    new SQLiteParameter("@TeamNameKana"     , null),
                    new SQLiteParameter("@PlayoffTarget"    , playoffTarget)
                };
                ExecQuery(sql, para);
            }
        }
    }
}
