/*
 * Reads and writes the TeamMemberInfo table, where each row ties a player ID to a numbered slot
 * (OrderNum) within a team. Unity fills the properties and then calls Initialize, which copies
 * them into the base-class container, log and connection fields and sets the table name, so the
 * queries below depend on it having run. Init rebuilds the table with empty slots sized from the
 * team count and game settings. SaveValue fills or overwrites a slot, DeleteValue clears a whole
 * team, and reads can also attach each member's player record.
 */
using LMAppModels.Extentions;
using LMAppModels.Models;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using Unity;

namespace LMAppModels.Methods
{
    public class TeamMenberInfoMethod : MethodBase, ITeamMemberInfoMethod
    {
        [Dependency]
        public IUnityContainer UnityContainer { get; set; }
        [Dependency]
        public log4net.ILog Log { get; set; }
        [Dependency]
        public Models.Database.IDbConnection DbConnection { get; set; }

        [Dependency]
        public IPlayerInfoMethod PlayerInfoMethod { get; set; }

        [Dependency]
        public IBlockSettingMethod BlockSettingMethod { get; set; }

        [Dependency]
        public IBaseInfo BaseInfo { get; set; }

        [InjectionMethod]
        public void Initialize()
        {

            // These are assigned here rather than in a constructor because Unity sets [Dependency]
            // properties only after construction; the reads and SQL below use container and
            // tableName.
            container = UnityContainer;
            log = Log;
            dbConnection = DbConnection;

            tableName = "TeamMemberInfo";
        }

        /// <summary>
        /// Returns all rows without player details, and no ordering is applied here; the using
        /// block disposes the reader even if a conversion throws.
        /// </summary>
        public List<ITeamMemberInfo> GetTeamMemberInfos()
        {
            List<ITeamMemberInfo> ret = new List<ITeamMemberInfo>();

            using (var reader = SelectAll())
            {
                while (reader.Read())
                {
                    ret.Add(reader.DataReaderConverter<ITeamMemberInfo>(container));
                }
            }

            return ret;
        }

        public List<ITeamMemberInfo> GetTeamMemberInfos(int teamID)
        {
            return GetTeamMemberInfos(teamID, false);
        }

        /// <summary>
        /// Rows are sorted by OrderNum so slot 1 comes first, and only the table name is
        /// interpolated while teamID is bound as a parameter. When playerInfoFlg is true, each row
        /// makes its own GetPlayerInfo call, so a team of 3 costs 3 extra lookups; a team with no
        /// rows returns an empty list.
        /// </summary>
        public List<ITeamMemberInfo> GetTeamMemberInfos(int teamID, bool playerInfoFlg)
        {

            string sql =
            $"select * from {tableName}" +
            $@"
                        where 1 = 1
                          and TeamID = @TeamID
                        order by OrderNum
            ";
            SQLiteParameter[] paramList =
            {
                new SQLiteParameter("@TeamID", teamID),
            };

            List<ITeamMemberInfo> ret = new List<ITeamMemberInfo>();
            using (var reader = SelectData(sql, paramList))
            {
                while (reader.Read())
                {
                    ITeamMemberInfo info = reader.DataReaderConverter<ITeamMemberInfo>(container);
                    if (playerInfoFlg)
                    {
                        info.PlayerInfo = PlayerInfoMethod.GetPlayerInfo(info.PlayerID);
                    }
                    ret.Add(info);

                }
            }

            return ret;
        }

        /// <summary>
        /// Null input is ignored. "insert or replace" makes a row with a matching key overwrite the
        /// existing one instead of failing; which columns form that key is set by the table schema,
        /// not here.
        /// </summary>
        public void SaveValue(ITeamMemberInfo teamMemberInfo)
        {
            if (teamMemberInfo is null) { return; }

            string sql =
            $@"insert or replace into {tableName}
                         (
                            TeamID ,
                            OrderNum ,
                            PlayerID
                         ) values (
                            @TeamID ,
                            @OrderNum ,
                            @PlayerID
                         )";


            SQLiteParameter[] paramList =
            {
                new SQLiteParameter("@TeamID", teamMemberInfo.TeamID),
                new SQLiteParameter("@OrderNum", teamMemberInfo.OrderNum),
                new SQLiteParameter("@PlayerID", teamMemberInfo.PlayerID),
            };
            ExecQuery(sql, paramList);

        }

        /// <summary>
        /// Only TeamID is matched, so every slot of that team is removed, not just this member's
        /// OrderNum; a team with 3 slots loses all 3 rows.
        /// </summary>
        public void DeleteValue(ITeamMemberInfo teamMemberInfo)
        {
            if (teamMemberInfo is null) { return; }

            string sql =
            $@"delete from {tableName}
                        where 1 = 1
                          and TeamID = @TeamID";


            SQLiteParameter[] paramList =
            {
                new SQLiteParameter("@TeamID", teamMemberInfo.TeamID),
            };
            ExecQuery(sql, paramList);

        }

        /// <summary>
        /// TruncateTable runs first so the plain insert does not add rows beside the old ones. The
        /// insert has no column list, so it relies on the table's column order being TeamID,
        /// OrderNum, PlayerID.
        /// </summary>
        public void Init()
        {
            TruncateTable();

            string sql =
            $@"insert into {tableName}
                        values (
                            @TeamID ,
                            @OrderNum ,
                            @PlayerID
                        )
            ";

            int teamCount = BlockSettingMethod.TotalTeamCount();
            // An individual game gives each team a single slot; any other type uses MemberNum. For
            // example, 8 teams with MemberNum 3 produce 24 rows.
            int membernum = BaseInfo.GameType == GameType.Individual ? 1 : BaseInfo.MemberNum;
            // Team IDs and OrderNum both start at 1; a teamCount of 0 inserts nothing and leaves
            // the table empty.
            for (int i = 1; i <= teamCount; i++)
            {
                for (int j = 1; j <= membernum; j++)
                {
                    SQLiteParameter[] paramList =
                    {
                        new SQLiteParameter("@TeamID", i),
                        new SQLiteParameter("@OrderNum", j),
                        new SQLiteParameter("@PlayerID", Models.Consts.PlayerNotSet),
                    };
                    ExecQuery(sql, paramList);
                }
            }
        }

        /// <summary>
        /// Placeholder rows from Init keep PlayerNotSet and are excluded, so 24 slots with 5
        /// assigned players give 5. All rows are loaded and counted in memory.
        /// </summary>
        public int RegistPlayerCount()
        {
            return GetTeamMemberInfos().Where(info => info.PlayerID != Models.Consts.PlayerNotSet).Count();
        }
    }
}
