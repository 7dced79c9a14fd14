using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.Sbo.Empresas;

namespace GaldeZa.Infra.BancoDeDados
{
    /// <summary>O mesmo repositório que RepositorioDoDbTaxOne, sob o nome que parte dos arquivos usa.</summary>
    public abstract class RepositorioDoDbGaldeZa<T> : TaxOne.Infra.BancoDeDados.RepositorioDoDbTaxOne<T> where T : class
    {
        protected RepositorioDoDbGaldeZa(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada)
            : base(controleDeTransacao, empresaDoSapConectada) { }
    }
}
