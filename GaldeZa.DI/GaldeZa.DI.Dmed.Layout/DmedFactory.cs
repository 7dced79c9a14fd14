/*
 * Supplies the record that BlocoDmed places second in its list: a new RegistroInfPessoaJuridica
 * bound to the store.
 */
using GaldeZa.DI.Dmed.Layout.Registos;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.Dmed.Layout
{
    public static class DmedFactory
    {
        public static IRegistroMovimentoDmed CriarResponsavel(IDmedStore DmedStore)
        {
            var entidade = DBTaxOne.GetByKey<Entidade>(DmedStore.EntidadeId);
            return  new RegistroInfPessoaJuridica(DmedStore);
        }
    }
}
