using System;
using System.Collections.Generic;

namespace GaldeZa.Dominio.AjusteApuracaoMov
{
    public interface ITodosOsAjusteApuracaoMovimento
    {
        /// <summary>Os ajustes do período da entidade e, quando ela é matriz consolidadora, das suas filiais.</summary>
        List<AjusteApuracaoMovimento> BuscarAjusteApuracaoMovimentoFiliais(int idMatriz, DateTime dataInicio, DateTime dataFinal, bool ehMatriz, int? periodoApuracaoId = null);

        void Incluir(AjusteApuracaoMovimento ajuste);

        void IncluirEmLote(IEnumerable<AjusteApuracaoMovimento> ajustes);

        void Remover(IEnumerable<AjusteApuracaoMovimento> ajustes);
    }

    /// <summary>Tipo de imposto de origem de um ajuste (AjusteApuracaoMovimento.TipoImposto), nos códigos de TipoImpostoEnum.</summary>
    public enum TipoImpostoOrigemAjuste
    {
        ICMS = 1
    }

    /// <summary>Tipo de ajuste do SPED (E111 de ICMS), nos códigos de TipoImpostoEnum.</summary>
    public enum TipoAjusteSped
    {
        ICMS = 1
    }
}
