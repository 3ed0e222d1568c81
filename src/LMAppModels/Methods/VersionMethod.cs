/*
 * Reads and resets the Version table that stores the database version. Initialize must run after
 * Unity injects the properties so the base-class fields and table name are set. GetVersion and
 * DbVersionCheckBefore then read the stored value, and Init replaces it with the version constant.
 */
using LMAppModels.Extentions;
using LMAppModels.Models;
using System;
using System.Data.SQLite;
using Unity;

namespace LMAppModels.Methods
{
    public class VersionMethod : MethodBase, IVersionMethod
    {
        [Dependency]
        public IUnityContainer UnityContainer { get; set; }
        [Dependency]
        public log4net.ILog Log { get; set; }
        [Dependency]
        public Models.Database.IDbConnection DbConnection { get; set; }

        [InjectionMethod]
        public void Initialize()
        {
            container = UnityContainer;
            log = Log;
            dbConnection = DbConnection;

            tableName = "Version";
        }
        /// <summary>
        /// If the table holds several rows, the last one read wins; if it is empty, DbVersion keeps
        /// whatever the resolved IVersion starts with.
        /// </summary>
        public IVersion GetVersion()
        {
            IVersion ret = container.Resolve<IVersion>();

            using (var reader = SelectAll())
            {
                while (reader.Read())
                {
                    ret.DbVersion = reader["DbVersion"].ToString();
                }
            }

            return ret;

        }

        public bool DbVersionCheckBefore(string ver)
        {
            using (var reader = SelectAll())
            {
                string dbVersion = "";
                while (reader.Read())
                {
                    dbVersion = reader["DbVersion"].ToString();
                }

                return dbVersion.ToDouble() < ver.ToDouble();
            }
        }

        /// <summary>
        /// Clears the table, then inserts one row holding Consts.DbVersion, which is written
        /// straight into the SQL text rather than bound as a parameter.
        /// </summary>
        public void Init()
        {
            TruncateTable();

            string sql =
            $@"insert into {tableName}
                        values ({Models.Consts.DbVersion})";
            ExecQuery(sql);

        }
    }
}
