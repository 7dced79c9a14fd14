using System.Collections.Generic;
using GaldeZa.DI.AnaliseFiscal;
using GaldeZa.Dominio.Sbo.Utilizacao;

namespace GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais
{
    /// <summary>Os movimentos fiscais da análise fiscal de uma entidade no período, item a item, e as utilizações do SAP Business One que eles usam.</summary>
    public interface IAnaliseDeMovimentoFiscalRepositorio
    {
        List<AnaliseDeMovimentoFiscal> ObterMovimentos(ParametrosAnaliseFiscal parametros);

        List<UtilizacaoDoSap> ObterUtilizacao(ParametrosAnaliseFiscal parametros);
    }
}
