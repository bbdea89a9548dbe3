/*
 * Applies service-pack files to a SQL Server database and records the outcome in LxProcessoSP and
 * LxProcessoSPItem. InserirLxProcessoSP opens a process row and returns its id. CopiarArquivo and
 * ExecSql each handle one file, and when they fail they write an item row under that id before
 * throwing again. AtualizarStatusProcesso then sets the process row's status from its item rows.
 * Calls on one instance share the public fields intID, strCommand, Linha and the reader, which
 * each call overwrites.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Util.Classes;
using System.IO;
using System.Linq;
using System.Text;

namespace Beltaro.ServicePack.Classes
{
    public class clsFunctionsSP
    {
        clsData data = new clsData();
        public string strMensagem = "";
        public string strArquivo = "";
        public int intID = 0;
        /// <summary>
        /// Command text reused by InserirLxProcessoSP, AtualizarStatusProcesso and
        /// InserirLxProcessoSPItem; ExecSql uses a local variable of the same name instead.
        /// </summary>
        public string strCommand = "";
        /// <summary>
        /// Kept as a field so the catch block in ExecSql can dispose a reader opened inside the
        /// try.
        /// </summary>
        StreamReader srReader;
        public string Linha = "";
        public ArrayList Retorno = new ArrayList();
        public string[] strArray = new string[3];

        /// <summary>
        /// Target folders come from PastaDestino.xml next to the file. For example, a file
        /// C:\SP\a.dll with pastaDestino D:\Sistema and a Pasta entry Bin is copied to
        /// D:\Sistema\Bin\a.dll, overwriting any existing copy. An XML file with no entries copies
        /// nothing and raises no error.
        /// </summary>
        public void CopiarArquivo(FileInfo arquivo, string pastaDestino,
                                        int intId, int intIdLxTipoTransacao, string strConnectionString)
        {
            try
            {
                foreach (clsPastaDestino sp in clsPastaDestino.GetPastaDestino(arquivo.DirectoryName + "\\PastaDestino.xml"))
                {
                    // A missing folder stops the loop, so copies already made to earlier folders
                    // stay in place; the message is wrapped in # marks.
                    if (!Directory.Exists(pastaDestino + "\\" + sp.Pasta))
                        throw new Exception(string.Format("#Pasta Destino ({0}) não encontrada.#",
                                                            pastaDestino + "\\" + sp.Pasta));

                    System.IO.File.Copy(arquivo.FullName, Path.Combine(pastaDestino + "\\" + sp.Pasta, arquivo.Name), true);                    
                }
            }
            catch (Exception ex)
            {
                // The failure is logged under the process id before the exception is thrown again,
                // so the caller still sees it.
                InserirLxProcessoSPItem(intId, arquivo.Name, intIdLxTipoTransacao, 
                                        (int)enumStatus.ProcessamentoIncorreto, ex.Message, strConnectionString);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Drops any existing function, view, procedure or trigger that has the same name as the
        /// script, then runs the script batch by batch, separated at GO lines. Batches and drops
        /// that ran before an error stay applied.
        /// </summary>
        public void ExecSql(FileInfo arquivo, int intId, int intIdLxTipoTransacao, string strConnectionString)
        {
            try
            {
                // The object name is the part after the first dash, or the whole name when there
                // is no dash. For example, "001-Proc_X.sql" gives "PROC_X", "Proc_X.sql" gives
                // "PROC_X", and "001-A-B.sql" gives only "A".
                string[] tmpTransacao = arquivo.Name.Split('-');

                string tmpNomeObjeto = tmpTransacao.Count() > 1 ? 
                    tmpTransacao[1].Replace(arquivo.Extension, "").Trim().ToUpper() :
                    tmpTransacao[0].Replace(arquivo.Extension, "").Trim().ToUpper();

                // Matches the name in every schema, compared in upper case and trimmed; single
                // quotes are doubled so the name stays inside the string literal.
                string strCommand = string.Format(@"
                                                SELECT  B.NAME AS NAME_SCHEMA, A.NAME AS NAME_OBJECT, A.TYPE AS TYPE
                                                FROM    SYS.OBJECTS AS A 
                                                        INNER JOIN SYS.SCHEMAS AS B ON  A.SCHEMA_ID =   B.SCHEMA_ID
                                                WHERE   LTRIM(RTRIM(UPPER(A.NAME)))   =   '{0}'", tmpNomeObjeto.Replace("'", "''"));

                var objetos = (from d in data.GetDataTable(CommandType.Text, strCommand, strConnectionString).AsEnumerable()
                               select new clsObjects
                               {
                                   NameObject = d.Field<String>("Name_Object"),
                                   NameSchema = d.Field<String>("Name_Schema"),
                                   Type = d.Field<String>("Type")
                               }).ToList();

                // Closing brackets are doubled so names can sit inside [ ] identifiers.
                string nomeObjetoSeguro = tmpNomeObjeto.Replace("]", "]]");

                foreach (clsObjects obj in objetos)
                {
                    string nomeSchemaSeguro = obj.NameSchema.Trim().ToUpper().Replace("]", "]]");

                    // FN, IF and TF are scalar, inline table and multi-statement table functions.
                    // Any other type, such as a table (U), is not dropped.
                    switch(obj.Type.Trim().ToUpper())
                    {
                        case "FN": case "IF": case "TF":
                            data.GetNonQuery(CommandType.Text,
                                string.Format("DROP FUNCTION [{0}].[{1}]", nomeSchemaSeguro, nomeObjetoSeguro), strConnectionString);
                            break;                        
                        case "V":
                            data.GetNonQuery(CommandType.Text,
                                string.Format("DROP VIEW [{0}].[{1}]", nomeSchemaSeguro, nomeObjetoSeguro), strConnectionString);
                            break;                       
                        case "P":
                            data.GetNonQuery(CommandType.Text,
                                string.Format("DROP PROCEDURE [{0}].[{1}]", nomeSchemaSeguro, nomeObjetoSeguro), strConnectionString);
                            break;                        
                        case "TR":
                            data.GetNonQuery(CommandType.Text,
                                string.Format("DROP TRIGGER [{0}].[{1}]", nomeSchemaSeguro, nomeObjetoSeguro), strConnectionString);
                            break;                       
                    }
                }

            // Encoding.Default is the system's default code page, so the script is read as ANSI
            // text rather than UTF-8.
            srReader = new StreamReader(arquivo.FullName, Encoding.Default);

            strCommand = "";

            // Lines are gathered into one batch until a line that is only GO, in any case and with
            // surrounding spaces. For example, "CREATE ...", "GO", "GRANT ..." runs as two
            // commands. Blank batches between two GO lines are skipped.
            while (srReader.Peek() != -1)
            {
                Linha = srReader.ReadLine();

                if (Linha.ToUpper().Trim() != "GO")
                {
                    strCommand = strCommand + "\n" + Linha;
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(strCommand))
                    {
                        data.GetNonQuery(CommandType.Text, strCommand, strConnectionString);
                        strCommand = string.Empty;
                    }
                }
            }

            // Runs the last batch when the script does not end with GO.
            if (!string.IsNullOrWhiteSpace(strCommand))
            {
                data.GetNonQuery(CommandType.Text, strCommand, strConnectionString);
                strCommand = string.Empty;
            }

            srReader.Dispose();
        }
            catch (Exception ex)
            {
                // The reader may still be null if the failure came before the file was opened.
                if (srReader != null)
                    srReader.Dispose();
                InserirLxProcessoSPItem(intId, arquivo.Name, intIdLxTipoTransacao, 
                                        (int)enumStatus.ProcessamentoIncorreto, ex.Message, strConnectionString);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Inserts the process row with status 0 and the current time, and returns the new
        /// identity. It also resets intID and clears Retorno first, so a failure leaves intID at 0.
        /// </summary>
        public int InserirLxProcessoSP(string strVersao, string strUsuario, string strCheckBoxMarcado,
                                        int intVersao, int intBuild, string strConnectionString)
        {
            intID = 0;
            Retorno.Clear();

            try
            {               
                SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter("@DataSP", SqlDbType.DateTime),
                    new SqlParameter("@VersaoSP", SqlDbType.VarChar, 200),
                    new SqlParameter("@Status", SqlDbType.Int),
                    new SqlParameter("@Usuario", SqlDbType.VarChar, 30),
                    new SqlParameter("@CheckBox", SqlDbType.VarChar, 100),
                    new SqlParameter("@Versao", SqlDbType.Int),
                    new SqlParameter("@Build", SqlDbType.Int)
                };

                parameters[0].Value = DateTime.Now;
                parameters[1].Value = strVersao;
                parameters[2].Value = 0;
                parameters[3].Value = strUsuario;
                parameters[4].Value = strCheckBoxMarcado;
                parameters[5].Value = intVersao;
                parameters[6].Value = intBuild;

                strCommand = @"
                            INSERT INTO LxProcessoSP    (   Data, SP, Status, Usuario, CheckBox, Versao, Build    )
                                                VALUES  (   @DataSP, @VersaoSP, @Status, @Usuario, @CheckBox, @Versao, @Build    );
                            SELECT  CAST(@@IDENTITY AS INT)
                            ";

                // The identity is read by the SELECT in the same batch as the INSERT.
                intID = Convert.ToInt32(data.GetScalar(CommandType.Text, strCommand, parameters, strConnectionString));
                
            }
            catch (Exception ex)
            {                
                throw new Exception(ex.Message);
            }

            return intID;
        }

        /// <summary>
        /// Sets the process to status 0 and returns 0 when any of its items has status 0.
        /// Otherwise, including when it has no items at all, it sets status 1 and returns 1. For
        /// example, items with statuses 1 and 0 give 0. The id is an int, so only digits are
        /// formatted into the SQL.
        /// </summary>
        public int AtualizarStatusProcesso(string strConnectionString, int intId)
        {
            strCommand = string.Format(@"
                                        IF	EXISTS	(	SELECT	1	
					                                    FROM	LxProcessoSPItem AS A
					                                    WHERE	A.IdLxProcessoSP	=	{0}	AND
							                                    A.Status			=	0	)
                                        BEGIN
                                            UPDATE	A	SET	A.STATUS	=	0
                                            FROM	LxProcessoSP AS A
                                            WHERE	A.Id = {0}

                                            SELECT	CAST(0 AS INT)
                                        END
                                        ELSE
                                        BEGIN
                                            UPDATE	A	SET	A.STATUS	=	1
                                            FROM	LxProcessoSP AS A
                                            WHERE	A.Id = {0}
                                        	
                                            SELECT	CAST(1 AS INT)
                                        END
                                        ", intId.ToString());

            return Convert.ToInt32(data.GetScalar(CommandType.Text, strCommand, strConnectionString).ToString());
        }

        /// <summary>
        /// Writes one item row under process intID with the current time. Transacao holds the value
        /// callers pass, which here is the file name, and Mensagem holds up to 8000 characters.
        /// </summary>
        public void InserirLxProcessoSPItem(int intID, string strTransacao, int intTipoTransacao,
                                            int intStatus, string strMensagem, string strConnectionString)
        {
            try
            {
                SqlParameter[] parameters = new SqlParameter[]
                {
                    new SqlParameter("@IdLxProcessoSP", SqlDbType.Int),
                    new SqlParameter("@Data", SqlDbType.DateTime),
                    new SqlParameter("@Transacao", SqlDbType.VarChar, 800),
                    new SqlParameter("@IdLxTipoTransacao", SqlDbType.Int),
                    new SqlParameter("@Status", SqlDbType.Int),
                    new SqlParameter("@Mensagem", SqlDbType.VarChar, 8000)
                };

                parameters[0].Value = intID;
                parameters[1].Value = DateTime.Now;
                parameters[2].Value = strTransacao;
                parameters[3].Value = intTipoTransacao;
                parameters[4].Value = intStatus;
                parameters[5].Value = strMensagem;

                strCommand = @" INSERT INTO LxProcessoSPItem   (  IdLxProcessoSP, Data, Transacao, 
                                                            IdLxTipoTransacao, Status, Mensagem )
                                                VALUES  (   @IdLxProcessoSP, @Data, @Transacao, 
                                                            @IdLxTipoTransacao, @Status, @Mensagem)";

                data.GetNonQuery(CommandType.Text, strCommand, parameters, strConnectionString);
                
            }
            catch (Exception ex)
            {
                
                throw new Exception(ex.Message);
            }
        }

    }
}
