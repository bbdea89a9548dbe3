using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Beltaro.ServicePack.Classes;
using Util.Classes;

namespace Beltaro.ServicePack.Windows.Forms
{
    /// <summary>
    /// Main window: lists the service pack zips of a folder, shows the sources of the checked pack and
    /// applies the checked packs, showing each file's result in lstResultado.
    /// </summary>
    public partial class ServicePackForm : System.Windows.Forms.Form
    {
        clsData data = new clsData();
        clsFunctions funcao = new clsFunctions();
        clsFunctionsSP funcoesSP = new clsFunctionsSP();

        public ServicePackForm()
        {
            InitializeComponent();
        }

        private void btnListar_Click(object sender, EventArgs e)
        {
            clbServicePack.Items.Clear();
            try
            {
                foreach (FileInfo arquivo in new DirectoryInfo(txtPasta.Text).GetFiles("*.zip").OrderBy(f => f.Name))
                    clbServicePack.Items.Add(arquivo);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void btnFontes_Click(object sender, EventArgs e)
        {
            using (FontesSPForm fontes = new FontesSPForm(clbServicePack.CheckedItems,
                       new FileInfo(Path.Combine(Path.GetTempPath(), "BeltaroServicePack", "FontesSP.xml")), txtSenha.Text))
                fontes.ShowDialog(this);
        }

        private void btnAplicar_Click(object sender, EventArgs e)
        {
            lstResultado.Items.Clear();
            string conexao = Program.Usuario.ConnectionString;
            try
            {
                clsServicePack servicePack = clsServicePack.GetServicePack(Path.Combine(txtPasta.Text, "ServicePack.xml")).First();
                if (!clsVersaoLiberada.GetVersaoLiberada(Path.Combine(txtPasta.Text, "VersaoLiberada.xml"))
                                      .Any(v => v.Versao == Convert.ToInt32(servicePack.VersaoSP)))
                {
                    lstResultado.Items.Add(string.Format("Versão {0} do Service Pack não liberada.", servicePack.VersaoSP));
                    return;
                }

                int id = funcoesSP.InserirLxProcessoSP(servicePack.VersaoSPCompleto, Program.Usuario.Login,
                    string.Join(", ", clbServicePack.CheckedItems.Cast<FileInfo>().Select(f => f.Name)),
                    Convert.ToInt32(servicePack.VersaoSP), Convert.ToInt32(servicePack.BuildSP), conexao);

                var tiposTransacao = (from d in data.GetDataTable(CommandType.Text,
                                          "SELECT Id, DescricaoTipoTransacao, Extensao, TipoAcao FROM LxTipoTransacao", conexao).AsEnumerable()
                                      select new clsLxTipoTransacao
                                      {
                                          Id = d.Field<int>("Id"),
                                          DescricaoTipoTransacao = d.Field<string>("DescricaoTipoTransacao"),
                                          Extensao = d.Field<string>("Extensao"),
                                          TipoAcao = d.Field<string>("TipoAcao")
                                      }).ToList();

                foreach (FileInfo pacote in clbServicePack.CheckedItems)
                {
                    string pastaTemporaria = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                    try
                    {
                        funcao.UnZipFiles(pacote.FullName, pastaTemporaria, "", txtSenha.Text);
                        foreach (FileInfo arquivo in new DirectoryInfo(pastaTemporaria).GetFiles("*", SearchOption.AllDirectories)
                                                                                        .OrderBy(f => f.FullName, StringComparer.Ordinal))
                        {
                            // Files whose extension has no transaction type, such as the XML control files, are not items.
                            clsLxTipoTransacao tipo = tiposTransacao.FirstOrDefault(t => string.Equals(t.Extensao, arquivo.Extension, StringComparison.OrdinalIgnoreCase));
                            if (tipo == null)
                                continue;
                            try
                            {
                                if (tipo.TipoAcao == "ExecSql")
                                    funcoesSP.ExecSql(arquivo, id, tipo.Id, conexao);
                                else
                                    funcoesSP.CopiarArquivo(arquivo, txtPastaSistema.Text, id, tipo.Id, conexao);
                                funcoesSP.InserirLxProcessoSPItem(id, arquivo.Name, tipo.Id, (int)enumStatus.ProcessamentoCorreto, "", conexao);
                                lstResultado.Items.Add(arquivo.Name + ": OK");
                            }
                            catch (Exception ex)
                            {
                                // ExecSql and CopiarArquivo have already logged the item as incorrect.
                                lstResultado.Items.Add(arquivo.Name + ": " + ex.Message);
                            }
                        }
                    }
                    finally
                    {
                        if (Directory.Exists(pastaTemporaria))
                            Directory.Delete(pastaTemporaria, true);
                    }
                }

                lstResultado.Items.Add("Status do processo: " + funcoesSP.AtualizarStatusProcesso(conexao, id));
            }
            catch (Exception ex)
            {
                lstResultado.Items.Add(ex.Message);
            }
        }
    }
}
