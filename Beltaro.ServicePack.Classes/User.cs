/*
 * Holds the server, login and database of a user whose credentials have been checked. GetUser
 * first asks clsData to authenticate against the given server and database. Only when that call
 * returns without throwing does it fill the fields, set IsAuthentication to true and build
 * ConnectionString. If it fails, the object keeps its earlier values and a new exception carrying
 * the original message is thrown.
 */
using System;
using Util.Classes;
using System.Data.SqlClient;

namespace Beltaro.ServicePack.Classes
{
    public class User
    {
        public string DataSource { get; set; }
        public string Login { get; set; }
        public string DataBase { get; set; }        
        public int? AccessType { get; set; }

        public bool IsAuthentication { get; set; }
        public string ConnectionString { get; set; }

        clsData data = new clsData();

        public User()
        {
            DataSource = "";
            Login = "";
            DataBase = "";
            // A new user starts with the EscritaLeitura access type and is not authenticated.
            AccessType = (int)enumAccessType.EscritaLeitura;
            IsAuthentication = false;
            ConnectionString = "";
        }

        public void GetUser(string strDataSource, string strUser, string strPassword, string strDataBase)
        {           
            try
            {
                // Runs before any assignment, so a failed login leaves every property unchanged.
                data.ConnectionAuthentication(strDataSource, strUser, strPassword, strDataBase);                

                this.DataSource = strDataSource;
                this.Login = strUser;
                this.DataBase = strDataBase;
                this.AccessType = (int)enumAccessType.EscritaLeitura;
                this.IsAuthentication = true;
                // The password is only passed into the connection string; no property holds it on
                // its own.
                this.ConnectionString = data.GetConnectionString(strDataSource, strUser, strPassword, strDataBase);
            }
            catch (Exception ex)
            {                
                throw new Exception(ex.Message); 
            }
        }
    }
}
