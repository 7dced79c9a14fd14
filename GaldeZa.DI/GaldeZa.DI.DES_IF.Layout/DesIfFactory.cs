/*
 * Builds a 0400 dependency record for the given store, after loading the Entidade keyed by the
 * store's EntidadeId.
 */
using Obberel.DI;
using GaldeZa.DI.DES_IF.Layout.Registos;
using GaldeZa.DI.Entidades;
using DBTaxOne = Obberel.DI.DI;

namespace GaldeZa.DI.DES_IF.Layout
{
    public static class DesIfFactory
    {
        public static int NumeroDaLinha { get; private set; }

        public static IRegistroMovimentoDesIf CriarResponsavel(IDesIfStore DmedStore)
        {
            var movimentoS = DBTaxOne.GetByKey<Entidade>(DmedStore.EntidadeId);
            return new Registro0400_Identificacao_da_Dependencia(DmedStore);
        }
    }
}
