using System;
using System.Collections.Generic;

namespace GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao
{
    /// <summary>
    /// Consultas da provisão contábil do PIS/COFINS: registros F100 e configurações das apurações do período,
    /// e o histórico das contabilizações.
    /// </summary>
    public interface IRepositorioConfiguracaoCenarioContabilizacao
    {
        List<EntidadeApuracaoPisCofinsF100> ObterRegistroF100PorApuracao(DateTime dataInicial, DateTime dataFinal, params int[] pisCofinsSettingIds);

        List<EntidadeApuracaoPisCofinsSetting> ObterConfiguracoesApuracaoPisCofins(DateTime dataInicial, DateTime dataFinal, params int[] entidadesIds);

        List<HistoricoContabilizacaoPISCOFINS> ObterHistoricoContabilizacaoPisCofins(int tipoDeContabilizacao, List<int> idsPisCofinsSettings, params int[] entidadeIds);
    }

    /// <summary>Registro F100 de uma apuração, como a provisão contábil o lê.</summary>
    public class EntidadeApuracaoPisCofinsF100
    {
    }

    /// <summary>Configuração de uma apuração do PIS/COFINS de uma entidade, como a provisão contábil a lê.</summary>
    public class EntidadeApuracaoPisCofinsSetting
    {
    }
}
