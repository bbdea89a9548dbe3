// Stand-in for the maker's Util library (clsData), which can't be had here: only the members that this
// program calls, doing real ADO.NET work through System.Data.SqlClient.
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
            DataTable table = new DataTable();
            using (SqlConnection connection = new SqlConnection(strConnectionString))
            using (SqlDataAdapter adapter = new SqlDataAdapter(NewCommand(commandType, strCommand, null, connection)))
            {
                adapter.Fill(table);
            }
            return table;
        }

        public int GetNonQuery(CommandType commandType, string strCommand, string strConnectionString)
        {
            return GetNonQuery(commandType, strCommand, null, strConnectionString);
        }

        public int GetNonQuery(CommandType commandType, string strCommand, SqlParameter[] parameters, string strConnectionString)
        {
            using (SqlConnection connection = new SqlConnection(strConnectionString))
            {
                connection.Open();
                return NewCommand(commandType, strCommand, parameters, connection).ExecuteNonQuery();
            }
        }

        public object GetScalar(CommandType commandType, string strCommand, string strConnectionString)
        {
            return GetScalar(commandType, strCommand, null, strConnectionString);
        }

        public object GetScalar(CommandType commandType, string strCommand, SqlParameter[] parameters, string strConnectionString)
        {
            using (SqlConnection connection = new SqlConnection(strConnectionString))
            {
                connection.Open();
                return NewCommand(commandType, strCommand, parameters, connection).ExecuteScalar();
            }
        }

        static SqlCommand NewCommand(CommandType commandType, string strCommand, SqlParameter[] parameters, SqlConnection connection)
        {
            SqlCommand command = new SqlCommand(strCommand, connection) { CommandType = commandType };
            if (parameters != null)
                command.Parameters.AddRange(parameters);
            return command;
        }
    }
}
