using System;
using System.Collections.Generic;
using GaldeZa.Dominio.Sbo.LancamentosContabeis;

namespace GaldeZa.Dominio.FonteDeDadosFiscais.LancamentosContabeis.LancamentosContabeisDoRegistroF120Contribuicoes
{
    public interface ITodasAsLinhasDoLCMDoSAP
    {
        IEnumerable<LinhaLancamentoContabilSap> ObterTodasAsLinhasDoLCMDoSAPPorContaContabil(ParametrosBuscaLCM parametros);

        /// <summary>As linhas da conta nas filiais e no período, com os campos de usuário.</summary>
        IEnumerable<LinhaLancamentoContabilComCamposUsuario> ObterTodasAsLinhasDoLCMDoSAPPorContaContabil(List<int> bplIds, DateTime dataInicial, DateTime dataFinal, string contaContabil, string companyDb);

        /// <summary>Os TransIds dos lançamentos, entre os gerados pelos documentos informados, que foram estornados.</summary>
        List<int> ObterTransIdsDeLCMSCanceladosPorDocEntry(ParametrosBuscaLCM parametros, int[] docEntrys);

        /// <summary>Os documentos (DocEntry e tipo de objeto), entre os dados, que já têm lançamento contábil na empresa.</summary>
        IEnumerable<(string DocEntry, string ObjType)> ObterLcmsExistentesEmLote(string companyDb, string[] docEntries, string[] objTypes);
    }
}
