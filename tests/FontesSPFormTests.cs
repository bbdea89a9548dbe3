/*
 * Tests FontesSPForm on a password zip holding BeltaroServicePack/FontesSP.xml, a dataset of three
 * source rows and five version rows. The form gets the zip through the checked items of a
 * CheckedListBox, and its tree is flattened by Arvore to one string for comparison. The test also
 * checks that the extracted file's folder under the temp path does not exist once the form is
 * shown, and that the toolbar's expand and collapse buttons act on the tree.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Beltaro.ServicePack.Windows.Forms;
using Xunit;

namespace Beltaro.ServicePack.Tests
{
    public class FontesSPFormTests
    {
        static string Fonte(int id, string modulo, string transacao)
        {
            return string.Format("<clsLxControleAlteracaoFonte><Id>{0}</Id><DescricaoModulo>{1}</DescricaoModulo><CodigoTransacao>{2}</CodigoTransacao></clsLxControleAlteracaoFonte>", id, modulo, transacao);
        }

        static string Versao(int id, string versao)
        {
            return string.Format("<clsLxControleAlteracaoFonteLxBeltaroVersao><IdLxControleAlteracaoFonte>{0}</IdLxControleAlteracaoFonte><DescricaoBeltaroVersao>{1}</DescricaoBeltaroVersao></clsLxControleAlteracaoFonteLxBeltaroVersao>", id, versao);
        }

        static string Arvore(TreeNodeCollection nodes)
        {
            // A leaf gives its text and any other node its text followed by its children in
            // parentheses, so module Vendas holding T01 with version 10.1 gives
            // "Vendas(T01(10.1))".
            return string.Join(" ", nodes.Cast<TreeNode>().Select(n => n.Nodes.Count == 0 ? n.Text : n.Text + "(" + Arvore(n.Nodes) + ")"));
        }

        [Fact]
        public void MostraCadaModuloTransacaoEVersaoEExpandeEFecha()
        {
            string pacote = Banco.Zip(Path.Combine(Banco.NovaPasta(), "SP01.zip"), "zip#Senha",
                "BeltaroServicePack/FontesSP.xml",
                "<NewDataSet>" + Fonte(1, "Vendas", "T01") + Fonte(2, "Compras", "T01") + Fonte(3, "Vendas", "T02") +
                Versao(1, "10.1") + Versao(2, "10.1") + Versao(2, "10.2") + Versao(2, "10.1") + Versao(3, "10.2") + "</NewDataSet>");
            // The path matches the zip entry's path under the temp folder, where the extracted
            // file is looked for.
            FileInfo pastaArquivoDestino = new FileInfo(Path.Combine(Path.GetTempPath(), "BeltaroServicePack", "FontesSP.xml"));

            using (CheckedListBox pacotes = new CheckedListBox())
            {
                // The item is added checked, since the form receives only pacotes.CheckedItems.
                pacotes.Items.Add(new FileInfo(pacote), true);
                using (FontesSPForm form = new FontesSPForm(pacotes.CheckedItems, pastaArquivoDestino, "zip#Senha"))
                {
                    form.Show();
                    TreeView arvore = (TreeView)form.Controls.Find("tvFontesSP", true)[0];

                    // Rows give Vendas/T01 with 10.1, Compras/T01 with 10.1, 10.2 and 10.1 again,
                    // and Vendas/T02 with 10.2; the expected text puts Compras before Vendas
                    // although Vendas comes first in the XML, and shows the repeated 10.1 under
                    // Compras/T01 once.
                    Assert.Equal("Compras(T01(10.1 10.2)) Vendas(T01(10.1) T02(10.2))", Arvore(arvore.Nodes));
                    Assert.False(Directory.Exists(pastaArquivoDestino.DirectoryName));

                    ToolStrip barra = (ToolStrip)form.Controls.Find("toolStrip1", true)[0];
                    barra.Items["btnExpand"].PerformClick();
                    // After expand, every module and every transaction under it must be open.
                    Assert.True(arvore.Nodes.Cast<TreeNode>().All(n => n.IsExpanded && n.Nodes.Cast<TreeNode>().All(t => t.IsExpanded)));
                    barra.Items["btnCollapse"].PerformClick();
                    // After collapse only the modules are checked, and none may stay open.
                    Assert.True(arvore.Nodes.Cast<TreeNode>().All(n => !n.IsExpanded));
                }
            }
        }
    }
}
