/*
 * Carries the link between an IdLxControleAlteracaoFonte row and a version description, module,
 * transaction code and inactive flag.
 */
namespace Beltaro.ServicePack.Classes
{
    public class clsLxControleAlteracaoFonteLxBeltaroVersao
    {
        public int IdLxControleAlteracaoFonte { get; set; }
        public string DescricaoBeltaroVersao { get; set; }
        public string DescricaoModulo { get; set; }
        public string CodigoTransacao { get; set; }
        public bool Inativo { get; set; }
    }
}
