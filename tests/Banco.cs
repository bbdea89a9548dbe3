/*
 * Shared database setup for every test: the static constructor starts a SqlServerStandIn loaded
 * with BeltaroServicePack.sql from the output folder, stores its address in Servidor and logs
 * Program.Usuario in to the Beltaro database. Scalar and Table then run plain SQL on
 * Program.Usuario.ConnectionString, while NovaPasta and Zip build the folders and password zips
 * the tests feed to the forms. Parallel test runs are turned off because every test class shares
 * this one server and the one Program.Usuario.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using Beltaro.ServicePack.Windows;
using ICSharpCode.SharpZipLib.Zip;
using Util.Classes;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Beltaro.ServicePack.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in with the schema on a free port and logs Program.Usuario in, once.
    /// </summary>
    static class Banco
    {
        /// <summary>
        /// Login and Senha are constants, so reading only them does not run the static constructor;
        /// reading Servidor or calling any method here does.
        /// </summary>
        public const string Login = "sa";
        public const string Senha = "Senha#1";
        public static readonly string Servidor;

        static Banco()
        {
            SqlServerStandIn server = new SqlServerStandIn(0, Login, Senha,
                File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BeltaroServicePack.sql")));
            server.Start();
            Servidor = "127.0.0.1," + server.Port;
            Program.Usuario.GetUser(Servidor, Login, Senha, "Beltaro");
        }

        public static object Scalar(string sql)
        {
            return new clsData().GetScalar(CommandType.Text, sql, Program.Usuario.ConnectionString);
        }

        public static DataTable Table(string sql)
        {
            return new clsData().GetDataTable(CommandType.Text, sql, Program.Usuario.ConnectionString);
        }

        /// <summary>
        /// Each call makes a new, empty folder under the temp path with a random name, so tests
        /// never see each other's files.
        /// </summary>
        public static string NovaPasta()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }

        /// <summary>Writes a password zip; entries come as name, text pairs.</summary>
        public static string Zip(string arquivo, string senha, params string[] entradas)
        {
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(arquivo)) { Password = senha })
            {
                // i steps by two: ("a.txt", "x", "b/c.txt", "y") writes two entries, a.txt holding
                // x and b/c.txt holding y.
                for (int i = 0; i < entradas.Length; i += 2)
                {
                    byte[] conteudo = Encoding.UTF8.GetBytes(entradas[i + 1]);
                    zip.PutNextEntry(new ZipEntry(entradas[i]));
                    zip.Write(conteudo, 0, conteudo.Length);
                }
            }
            return arquivo;
        }
    }
}
