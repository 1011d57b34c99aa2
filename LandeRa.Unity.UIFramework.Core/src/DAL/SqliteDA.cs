#region Namespace References
using System;
using System.Data;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;
#endregion

namespace LandeRa.Unity.UIFramework.Core.DAL
{
    //=========================================================================//
    /// <summary>
    /// Base for data access classes: runs SQL on the application's copy of the database.
    /// </summary>
    //=========================================================================//
    public class SqliteDA
    {
        #region Properties
        /// <summary>
        /// Name of the bundled database file, as given to SetDatabaseFile.
        /// </summary>
        public static string DATABASE_FILE { get; private set; }

        /// <summary>
        /// Path of the database's copy under the persistent data path.
        /// </summary>
        public static string DATA_SOURCE { get; private set; }
        #endregion

        //=========================================================================//
        /// <summary>
        /// Constructor
        /// </summary>
        //=========================================================================//
        public SqliteDA()
        {
        }
        //=========================================================================//
        /// <summary>
        /// Sets the database file that every data access class uses.
        /// </summary>
        //=========================================================================//
        public static void SetDatabaseFile(string file)
        {
            DATABASE_FILE = file;
            DATA_SOURCE = Path.Combine(Application.persistentDataPath, file);
        }
        //=========================================================================//
        /// <summary>
        /// Runs the query and calls perRow once for each row read.
        /// </summary>
        //=========================================================================//
        protected void ExecuteReader(string sql, Action<IDataReader> perRow)
        {
            using (SqliteConnection connection = OpenConnection())
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read()) perRow(reader);
            }
        }
        //=========================================================================//
        /// <summary>
        /// Runs a command and returns the number of rows it changed.
        /// </summary>
        //=========================================================================//
        protected int ExecuteNonQuery(string sql)
        {
            using (SqliteConnection connection = OpenConnection())
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            {
                return command.ExecuteNonQuery();
            }
        }
        //=========================================================================//
        /// <summary>
        /// Runs the query and returns the first column of its first row (null when no row).
        /// </summary>
        //=========================================================================//
        protected object ExecuteScalar(string sql)
        {
            using (SqliteConnection connection = OpenConnection())
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            {
                return command.ExecuteScalar();
            }
        }
        //=========================================================================//
        /// <summary>
        /// Opens a connection without pooling, so no handle stays on the file once it is closed
        /// (the director deletes and replaces the file while the program runs).
        /// </summary>
        //=========================================================================//
        private static SqliteConnection OpenConnection()
        {
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = DATA_SOURCE;
            builder.Pooling = false;
            SqliteConnection connection = new SqliteConnection(builder.ToString());
            connection.Open();
            return connection;
        }
    }
}
