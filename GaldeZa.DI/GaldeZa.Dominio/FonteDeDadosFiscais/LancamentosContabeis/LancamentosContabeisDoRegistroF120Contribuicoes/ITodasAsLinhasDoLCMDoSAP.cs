using System.Collections.Generic;
using GaldeZa.Dominio.Sbo.LancamentosContabeis;

namespace GaldeZa.Dominio.FonteDeDadosFiscais.LancamentosContabeis.LancamentosContabeisDoRegistroF120Contribuicoes
{
    public interface ITodasAsLinhasDoLCMDoSAP
    {
        IEnumerable<LinhaLancamentoContabilComCamposUsuario> ObterTodasAsLinhasDoLCMDoSAPPorContaContabil(ParametrosBuscaLCM parametros);

        /// <summary>Os TransIds dos lançamentos, entre os gerados pelos documentos informados, que foram estornados.</summary>
        List<int> ObterTransIdsDeLCMSCanceladosPorDocEntry(ParametrosBuscaLCM parametros, int[] docEntrys);
    }
}
