using System;
using System.Collections.Generic;

namespace GaldeZa.Dominio.Sbo.LancamentosContabeis
{
    /// <summary>As linhas dos lançamentos contábeis do período de que o F550 (regime de competência) sai.</summary>
    public interface ITodosOsLcmsF550
    {
        IEnumerable<LinhaLancamentoContabilComCamposUsuario> ObterLinhasLcms(GaldeZa.Dominio.ConfiguracoesGerais.Entidades.Entidade entidade, DateTime dataInicio, DateTime dataFim, bool existeCstDeUsuario);
    }
}
