namespace Beltaro.ServicePack.Classes
{
    /// <summary>
    /// Access a logged-in user has to the database.
    /// </summary>
    public enum enumAccessType
    {
        EscritaLeitura
    }
}
