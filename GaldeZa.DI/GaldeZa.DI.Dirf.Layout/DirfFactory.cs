/*
 * Chooses which declarant record class to build for a DIRF store by loading the entity whose key
 * is the store's EntidadeId and checking its CPF and CNPJ.
 */
using GaldeZa.DI.Dirf.Layout.Registos;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped.Registros;
using TaxOne.Tipos;

namespace GaldeZa.DI.Dirf.Layout
{
    public static class DirfFactory
    {
        public static IRegistroMovimentoDirf CriarResponsavel(IDirfStore dirfStore)
        {
            var vEntidade = DBTaxOne.GetByKey<GaldeZa.DI.Entidades.Entidade>(dirfStore.EntidadeId);

            // Only an entity with a CPF and an empty CNPJ gets RegistroInfDeclarantePessoaFisica;
            // one with both, or with neither, falls through to RegistroInfPessoaJuridica.
            if (!string.IsNullOrEmpty(vEntidade.CPF) && string.IsNullOrEmpty(vEntidade.CNPJ))
            {
                return new RegistroInfDeclarantePessoaFisica(dirfStore);
            }

            return new RegistroInfPessoaJuridica(dirfStore);
        }
    }
}
