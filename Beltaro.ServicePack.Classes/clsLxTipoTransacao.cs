/*
 * Carries a transaction type's id, description, file extension and action type as plain
 * properties.
 */
namespace Beltaro.ServicePack.Classes
{
    public class clsLxTipoTransacao
    {
        public int Id { get; set; }
        public string DescricaoTipoTransacao { get; set; }
        public string Extensao { get; set; }
        public string TipoAcao { get; set; }
    }
}
