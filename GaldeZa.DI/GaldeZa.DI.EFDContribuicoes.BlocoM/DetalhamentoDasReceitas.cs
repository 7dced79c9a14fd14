/*
 * Plain data holder that pairs a PIS CST and an account code with a goods value and a type string.
 */
namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class DetalhamentoDasReceitas
    {
        public string CstPis { get; set; }
        public string AccountCode { get; set; }
        public decimal ValorMercadoria { get; set; }
        public string Tipo { get; set; }
    }
}
