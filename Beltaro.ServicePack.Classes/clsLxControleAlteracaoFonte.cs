/*
 * Carries an id with a module description, a transaction code and a transaction description as
 * plain properties.
 */
namespace Beltaro.ServicePack.Classes
{
    public class clsLxControleAlteracaoFonte
    {
        public int Id { get; set; }
        public string DescricaoModulo { get; set; }
        public string CodigoTransacao { get; set; }
        public string DescricaoTransacao { get; set; }
    }
}
