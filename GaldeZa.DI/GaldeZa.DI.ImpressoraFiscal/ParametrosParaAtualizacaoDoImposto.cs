/*
 * Bundles an ECF, a sale movement, an entity, a usage ID and a card code into one object of
 * settable properties, with no behaviour of its own.
 */
namespace GaldeZa.DI.ImpressoraFiscal
{
    using GaldeZa.DI.Entidades;


    public class ParametrosParaAtualizacaoDoImposto
    {
        public ECF ECF { get; set; }
        public MovEcf MovimentoECF { get; set; }
        public Entidade Entidade { get; set; }
        public int UsageId { get; set; }
        public string CardCode { get; set; }
    }
}
