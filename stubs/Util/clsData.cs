// Stand-in for the maker's Util library (clsData), which can't be had here: only the members that this
// program calls, doing real ADO.NET work through System.Data.SqlClient.
using System;
using System.Data;
using System.Data.SqlClient;

namespace Util.Classes
{
    public class clsData
    {
        public string GetConnectionString(string strDataSource, string strUser, string strPassword, string strDataBase)
        {
            return new SqlConnectionStringBuilder
            {
                DataSource = strDataSource,
                UserID = strUser,
                Password = strPassword,
                InitialCatalog = strDataBase
            }.ConnectionString;
        }

        /// <summary>
        /// Opens and closes a connection; a refused login throws.
        /// </summary>
        public void ConnectionAuthentication(string strDataSource, string strUser, string strPassword, string strDataBase)
        {
            using (SqlConnection connection = new SqlConnection(GetConnectionString(strDataSource, strUser, strPassword, strDataBase)))
            {
                connection.Open();
            }
        }

        public DataTable GetDataTable(CommandType commandType, string strCommand, string strConnectionString)
        {
            return Execute(commandType, strCommand, null, strConnectionString, command =>
            {
                DataTable table = new DataTable();
                new SqlDataAdapter(command).Fill(table);
                return table;
            });
        }

        public int GetNonQuery(CommandType commandType, string strCommand, string strConnectionString)
        {
            return GetNonQuery(commandType, strCommand, null, strConnectionString);
        }

        public int GetNonQuery(CommandType commandType, string strCommand, SqlParameter[] parameters, string strConnectionString)
        {
            return Execute(commandType, strCommand, parameters, strConnectionString, command => command.ExecuteNonQuery());
        }

        public object GetScalar(CommandType commandType, string strCommand, string strConnectionString)
        {
            return GetScalar(commandType, strCommand, null, strConnectionString);
        }

        public object GetScalar(CommandType commandType, string strCommand, SqlParameter[] parameters, string strConnectionString)
        {
            return Execute(commandType, strCommand, parameters, strConnectionString, command => command.ExecuteScalar());
        }

        /// <summary>
        /// Runs the command on a new connection to strConnectionString, closed afterwards.
        /// </summary>
        static T Execute<T>(CommandType commandType, string strCommand, SqlParameter[] parameters, string strConnectionString, Func<SqlCommand, T> execute)
        {
            using (SqlConnection connection = new SqlConnection(strConnectionString))
            using (SqlCommand command = new SqlCommand(strCommand, connection) { CommandType = commandType })
            {
                if (parameters != null)
                    command.Parameters.AddRange(parameters);
                connection.Open();
                return execute(command);
            }
        }
    }
}
