/*
 * How an asset is used. None = 0 is the default, and 9 stands for other.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    public enum UtilizacaoAtivoEnum
    {
        None = 0,
        Venda = 1,
        Servico = 2,
        Terceiros = 3,
        Outros = 9
    }
}
