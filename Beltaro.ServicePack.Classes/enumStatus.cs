namespace Beltaro.ServicePack.Classes
{
    /// <summary>
    /// Status of a run or item in LxProcessoSP and LxProcessoSPItem.
    /// </summary>
    public enum enumStatus
    {
        ProcessamentoIncorreto = 0,
        ProcessamentoCorreto = 1
    }
}
