/*
 * Shows the source changes listed in a service pack archive as a tree of module, transaction and
 * version. The constructor stores the checked archives, the target file path and a password. On
 * Load the form extracts the first checked archive, reads the extracted XML into a DataSet, joins
 * two of its tables and builds the tree, then deletes the extraction directory. The toolbar
 * buttons expand or collapse every node.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Util.Classes;
using System.IO;

namespace Beltaro.ServicePack.Windows.Forms
{
    public partial class FontesSPForm : System.Windows.Forms.Form
    {
        clsData data = new clsData();
        clsFunctions funcao = new clsFunctions();

        /// <summary>
        /// Set only by the constructor; Load enumerates it as FileInfo items, so a checked entry of
        /// any other type throws there and is reported by the catch.
        /// </summary>
        CheckedListBox.CheckedItemCollection _checkedItems = null;
        FileInfo _pastaArquivoDestino = null;
        string _password = null;

        public FontesSPForm(CheckedListBox.CheckedItemCollection checkedItems, FileInfo pastaArquivoDestino, string password)
        {
            InitializeComponent();
            _checkedItems = checkedItems;
            _pastaArquivoDestino = pastaArquivoDestino;
            _password = password;
        }

        /// <summary>
        /// Hold the latest module and transaction nodes while Load builds the tree, so each version
        /// node goes under the transaction node created last.
        /// </summary>
        TreeNode nodeModulo = new TreeNode();
        TreeNode nodeTransacao = new TreeNode();
        TreeNode nodeVersao = new TreeNode();
        private void FontesSPForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The break at the end of the body stops after the first checked archive, so any
                // others are neither extracted nor shown.
                foreach (FileInfo arquivo in _checkedItems)
                {
                    // Extracts into the target file's directory with the text BeltaroServicePack
                    // removed from its path, using the target file's name; the XML is read below
                    // only if a file then exists at the target path.
                    funcao.UnZipFiles(arquivo.FullName, _pastaArquivoDestino.DirectoryName.Replace("BeltaroServicePack", ""), _pastaArquivoDestino.Name, _password);
                    if (File.Exists(_pastaArquivoDestino.FullName))
                    {
                        DataSet ds = new DataSet();
                        ds.ReadXml(_pastaArquivoDestino.FullName);

                        // Joins version rows to change rows by their string ids parsed as
                        // integers, then sorts by module and transaction and drops repeated
                        // module, transaction and version triples. The loop below groups rows by
                        // comparing each one to the previous row, so it depends on this sort.
                        var lstFonteLxBeltaroVersao = (from cafv in ds.Tables["clsLxControleAlteracaoFonteLxBeltaroVersao"].AsEnumerable()
                                                    join caf in ds.Tables["clsLxControleAlteracaoFonte"].AsEnumerable()
                                        on Convert.ToInt32(cafv.Field<string>("IdLxControleAlteracaoFonte")) equals Convert.ToInt32(caf.Field<string>("Id"))
                                                    select new { cafv, caf }).OrderBy(s => s.caf.Field<string>("DescricaoModulo"))
                                        .ThenBy(s => s.caf.Field<string>("CodigoTransacao"))
                                        .Select(s => new { DescricaoModulo = s.caf.Field<string>("DescricaoModulo"), CodigoTransacao = s.caf.Field<string>("CodigoTransacao"), DescricaoBeltaroVersao = s.cafv.Field<string>("DescricaoBeltaroVersao") })
                                        .Distinct()
                                        .Select(s => new Beltaro.ServicePack.Classes.clsLxControleAlteracaoFonteLxBeltaroVersao
                                        {
                                            DescricaoModulo = s.DescricaoModulo,
                                            CodigoTransacao = s.CodigoTransacao,
                                            DescricaoBeltaroVersao = s.DescricaoBeltaroVersao
                                        });

                        string descricaoModulo = "";
                        string codigoTransacao = "";
                        tvFontesSP.Nodes.Clear();

                        foreach (Beltaro.ServicePack.Classes.clsLxControleAlteracaoFonteLxBeltaroVersao item in lstFonteLxBeltaroVersao)
                        {
                            // Example: rows (A,T1,v1), (A,T1,v2), (A,T2,v1), (B,T1,v1) give module
                            // A with T1 holding v1 and v2 and T2 holding v1, then B with T1
                            // holding v1. Resetting codigoTransacao for a new module gives a
                            // transaction code repeated under another module its own node.
                            if (descricaoModulo != item.DescricaoModulo)
                            {
                                nodeModulo = tvFontesSP.Nodes.Add(item.DescricaoModulo);
                                descricaoModulo = item.DescricaoModulo;
                                codigoTransacao = "";
                            }
                            if (descricaoModulo == item.DescricaoModulo && codigoTransacao != item.CodigoTransacao)
                            {
                                nodeTransacao = new TreeNode(item.CodigoTransacao);
                                nodeModulo.Nodes.Add(nodeTransacao);
                                codigoTransacao = item.CodigoTransacao;
                            }

                            nodeVersao = new TreeNode(item.DescricaoBeltaroVersao);
                            nodeTransacao.Nodes.Add(nodeVersao);
                        }
                    }
                    // Leaving here still reaches the deletion below, which removes the extraction
                    // directory and everything in it.
                    break;
                }

                //Deleta a pasta de destino
                if (Directory.Exists(_pastaArquivoDestino.DirectoryName))
                    Directory.Delete(_pastaArquivoDestino.DirectoryName, true);
            }
            catch (Exception ex)
            {
                // Any failure only shows its message, including a missing table, which makes
                // AsEnumerable throw. The tree keeps the nodes already added, and the extraction
                // directory is not deleted.
                MessageBox.Show(ex.Message, "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void btnExpand_Click(object sender, EventArgs e)
        {
            tvFontesSP.ExpandAll();
        }

        private void btnCollapse_Click(object sender, EventArgs e)
        {
            tvFontesSP.CollapseAll();
        }
    }
}
