/*
 * Drives ServicePackForm through its controls, found by name, and checks what applying a pack
 * leaves behind: copied files, database objects counted in sys.objects, and the LxProcessoSP and
 * LxProcessoSPItem rows of the newest process. Pacote writes a pack folder, Aplicar lists, checks
 * and applies it the way a user would, and ItensDoUltimoProcesso and Objetos read the outcome
 * through Banco. All tests share one database, so each uses its own object names and reads only
 * the process with the highest Id. clsFunctionsSP.ExecSql is also called directly to test how a
 * script is split into batches.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Beltaro.ServicePack.Classes;
using Beltaro.ServicePack.Windows;
using Beltaro.ServicePack.Windows.Forms;
using Xunit;

namespace Beltaro.ServicePack.Tests
{
    public class ServicePackFormTests
    {
        static T Controle<T>(Form form, string nome) where T : Control
        {
            // Searches child controls at every depth; a name that is not found makes the [0] index
            // throw, and a control of another type makes the cast throw.
            return (T)form.Controls.Find(nome, true)[0];
        }

        /// <summary>A pack folder: version 10 in ServicePack.xml, the released one and SP01.zip with the entries.</summary>
        static string Pacote(int versaoLiberada, params string[] entradas)
        {
            // Banco.NovaPasta also makes sure Banco's static constructor has logged
            // Program.Usuario in before the form runs.
            string pasta = Banco.NovaPasta();
            File.WriteAllText(Path.Combine(pasta, "ServicePack.xml"), "<ServicePack><Versao><SPCompleto>SP01</SPCompleto><VersaoSPCompleto>10.1.5</VersaoSPCompleto>" +
                "<SP>1</SP><VersaoSP>10</VersaoSP><VersaoSPMes>12</VersaoSPMes><VersaoSPAno>2026</VersaoSPAno><BuildSP>5</BuildSP><ParametroSP /></Versao></ServicePack>");
            // The released version is 9 or 10 from the caller, while ServicePack.xml always states
            // VersaoSP 10, so 9 gives a pack that is not released.
            File.WriteAllText(Path.Combine(pasta, "VersaoLiberada.xml"), "<V><VersaoLiberada><Versao>" + versaoLiberada + "</Versao></VersaoLiberada></V>");
            // The zip's name matches SPCompleto, and its password is the one Aplicar types into
            // txtSenha.
            Banco.Zip(Path.Combine(pasta, "SP01.zip"), "zip#Senha", entradas);
            return pasta;
        }

        /// <summary>Lists the folder in the main window, checks every pack and applies them; returns the result list.</summary>
        static string[] Aplicar(string pasta, string pastaSistema)
        {
            using (ServicePackForm form = new ServicePackForm())
            {
                form.Show();
                Controle<TextBox>(form, "txtPasta").Text = pasta;
                Controle<Button>(form, "btnListar").PerformClick();
                CheckedListBox pacotes = Controle<CheckedListBox>(form, "clbServicePack");
                // Every listed pack is checked, since only checked packs are applied.
                for (int i = 0; i < pacotes.Items.Count; i++)
                    pacotes.SetItemChecked(i, true);
                Controle<TextBox>(form, "txtSenha").Text = "zip#Senha";
                Controle<TextBox>(form, "txtPastaSistema").Text = pastaSistema;
                Controle<Button>(form, "btnAplicar").PerformClick();
                // The result list is read right after the click, so it holds what one run of
                // btnAplicar wrote.
                return Controle<ListBox>(form, "lstResultado").Items.Cast<string>().ToArray();
            }
        }

        static string[] ItensDoUltimoProcesso()
        {
            // Each row becomes "Transacao Status Mensagem" in Transacao order; an empty or NULL
            // Mensagem leaves a trailing space, as in "Programa.exe 1 ".
            return Banco.Table("SELECT Transacao, Status, Mensagem FROM LxProcessoSPItem WHERE IdLxProcessoSP = (SELECT MAX(Id) FROM LxProcessoSP) ORDER BY Transacao")
                        .Select().Select(i => i[0] + " " + i[1] + " " + i[2]).ToArray();
        }

        static int Objetos(string nome)
        {
            // Gives 1 when an object of that name exists and 0 when none does.
            return Convert.ToInt32(Banco.Scalar("SELECT COUNT(*) FROM SYS.OBJECTS WHERE NAME = '" + nome + "'"));
        }

        [Fact]
        public void ListarMostraOsZipsDaPasta()
        {
            string pasta = Banco.NovaPasta();
            foreach (string arquivo in new[] { "SP02.zip", "SP01.zip", "ServicePack.xml" })
                File.WriteAllText(Path.Combine(pasta, arquivo), "");
            using (ServicePackForm form = new ServicePackForm())
            {
                form.Show();
                Controle<TextBox>(form, "txtPasta").Text = pasta;
                Controle<Button>(form, "btnListar").PerformClick();
                // SP02.zip is written first and ServicePack.xml is in the folder too, yet the list
                // must hold only the zips, in name order.
                Assert.Equal(new[] { "SP01.zip", "SP02.zip" }, Controle<CheckedListBox>(form, "clbServicePack").Items.Cast<FileInfo>().Select(f => f.Name));
            }
        }

        [Fact]
        public void AplicarRodaOsScriptsCopiaOsArquivosERegistraOProcesso()
        {
            string pasta = Pacote(10, "BeltaroServicePack/Scripts/0001-usp_Aplicar.sql", "CREATE PROCEDURE usp_Aplicar AS SELECT 1\nGO\n",
                "BeltaroServicePack/Bin/Programa.exe", "MZ",
                "BeltaroServicePack/Bin/PastaDestino.xml", "<P><PastaDestino><Pasta>bin</Pasta></PastaDestino><PastaDestino><Pasta>web</Pasta></PastaDestino></P>");
            string sistema = Banco.NovaPasta();
            Directory.CreateDirectory(Path.Combine(sistema, "bin"));
            Directory.CreateDirectory(Path.Combine(sistema, "web"));

            // Copied files are reported before scripts and the process status comes last;
            // PastaDestino.xml itself gets no line.
            Assert.Equal(new[] { "Programa.exe: OK", "0001-usp_Aplicar.sql: OK", "Status do processo: 1" }, Aplicar(pasta, sistema));
            Assert.Equal("MZ", File.ReadAllText(Path.Combine(sistema, "bin", "Programa.exe")));
            // The file is copied into each folder that PastaDestino.xml names.
            Assert.Equal("MZ", File.ReadAllText(Path.Combine(sistema, "web", "Programa.exe")));
            Assert.Equal(1, Objetos("usp_Aplicar"));
            // SP comes from VersaoSPCompleto, CheckBox is the checked zip's name, and Versao and
            // Build come from VersaoSP and BuildSP in ServicePack.xml.
            Assert.Equal(new object[] { "10.1.5", 1, Banco.Login, "SP01.zip", 10, 5 },
                         Banco.Table("SELECT SP, Status, Usuario, CheckBox, Versao, Build FROM LxProcessoSP WHERE Id = (SELECT MAX(Id) FROM LxProcessoSP)").Rows[0].ItemArray);
            // Ordered by Transacao, the script name starting with digits sorts before
            // Programa.exe.
            Assert.Equal(new[] { "0001-usp_Aplicar.sql 1 ", "Programa.exe 1 " }, ItensDoUltimoProcesso());
        }

        [Fact]
        public void AplicarDeNovoRecriaAProcedure()
        {
            string pasta = Pacote(10, "BeltaroServicePack/Scripts/0001-usp_DeNovo.sql", "CREATE PROCEDURE usp_DeNovo AS SELECT 1");
            Aplicar(pasta, Banco.NovaPasta());

            // A bare CREATE PROCEDURE fails on a name that exists, yet the second run must report
            // OK and leave exactly one usp_DeNovo.
            Assert.Equal(new[] { "0001-usp_DeNovo.sql: OK", "Status do processo: 1" }, Aplicar(pasta, Banco.NovaPasta()));
            Assert.Equal(1, Objetos("usp_DeNovo"));
        }

        [Fact]
        public void ScriptComErroEPastaInexistenteSaoRegistradosComStatusZero()
        {
            string pasta = Pacote(10, "BeltaroServicePack/Scripts/0001-usp_Erro.sql", "SELECT * FROM TabelaInexistente",
                "BeltaroServicePack/Scripts/0002-usp_Certo.sql", "CREATE PROCEDURE usp_Certo AS SELECT 1",
                "BeltaroServicePack/Bin/Programa.exe", "MZ",
                "BeltaroServicePack/Bin/PastaDestino.xml", "<P><PastaDestino><Pasta>naoExiste</Pasta></PastaDestino></P>");

            string[] resultado = Aplicar(pasta, Banco.NovaPasta());

            Assert.Contains("naoExiste", resultado[0]);
            Assert.Contains("TabelaInexistente", resultado[1]);
            // usp_Certo must still run after usp_Erro fails, while the process as a whole gets
            // status 0.
            Assert.Equal(new[] { "0002-usp_Certo.sql: OK", "Status do processo: 0" }, resultado.Skip(2));
            Assert.Equal(0, Convert.ToInt32(Banco.Scalar("SELECT Status FROM LxProcessoSP WHERE Id = (SELECT MAX(Id) FROM LxProcessoSP)")));
            string[] itens = ItensDoUltimoProcesso();
            Assert.StartsWith("0001-usp_Erro.sql 0 ", itens[0]);
            Assert.Contains("TabelaInexistente", itens[0]);
            Assert.Equal("0002-usp_Certo.sql 1 ", itens[1]);
            // The file item for a missing destination folder gets status 0 and a message starting
            // "#Pasta Destino (".
            Assert.StartsWith("Programa.exe 0 #Pasta Destino (", itens[2]);
        }

        [Fact]
        public void ExecSqlEnviaCadaLoteEntreGosEPulaOsVazios()
        {
            string script = Path.Combine(Banco.NovaPasta(), "0003-vw_Lotes.sql");
            // CREATE VIEW, CREATE PROCEDURE and CREATE FUNCTION must each start their own batch,
            // so all three objects exist only if the lowercase "  go " line with spaces counts as
            // a separator, the empty batch after it is skipped and the last batch is run without a
            // trailing GO.
            File.WriteAllText(script, "CREATE VIEW vw_Lotes AS SELECT 1 AS Um\n  go \nGO\nCREATE PROCEDURE usp_Lotes AS SELECT 1\nGO\nCREATE FUNCTION fn_Lotes() RETURNS INT AS BEGIN RETURN 1 END");

            new clsFunctionsSP().ExecSql(new FileInfo(script), 0, 1, Program.Usuario.ConnectionString);

            Assert.Equal(3, Objetos("vw_Lotes") + Objetos("usp_Lotes") + Objetos("fn_Lotes"));
        }

        [Fact]
        public void VersaoNaoLiberadaNaoAplicaNada()
        {
            string pasta = Pacote(9, "BeltaroServicePack/Scripts/0001-usp_NaoLiberada.sql", "CREATE PROCEDURE usp_NaoLiberada AS SELECT 1");
            object processos = Banco.Scalar("SELECT COUNT(*) FROM LxProcessoSP");

            Assert.Equal(new[] { "Versão 10 do Service Pack não liberada." }, Aplicar(pasta, Banco.NovaPasta()));
            // An unreleased version must leave the count of processes as it was, so no
            // LxProcessoSP row is written.
            Assert.Equal(processos, Banco.Scalar("SELECT COUNT(*) FROM LxProcessoSP"));
            Assert.Equal(0, Objetos("usp_NaoLiberada"));
        }
    }
}
