/*
 * Holds small SPED enums: a no/yes flag for bloco K, production order types and a product movement
 * type, all starting at 0.
 */
namespace GaldeZa.DI.Sped.Models
{
    public enum BlocoKEnum
    {
        /// <summary>Nao</summary>
        Nao,

        /// <summary>Sim</summary>
        Sim
    }

    public enum TipoOrdemProducaoEnum
    {
        Normal,
        Terceiros,
        Desmontagem,
        /// <summary>
        /// Propria and Produção share Normal's value 0, so all three compare equal and cannot be
        /// told apart at run time.
        /// </summary>
        Propria = Normal,
        Produção = Normal
    }
    public enum TipoMovimentoProdutoEnum
    {
        Nenhum,
        EstornoProdutoConsumido
    }
}
