namespace GaldeZa.DI.Impostos.Contabilizacao.Dominio
{
    /// <summary>O que o cenário de contabilização da apuração lança (ConstantesCenarioContabilizacao.IMPOSTO_PAGAR_DESC, SALDO_TRANSPORTAR_DESC).</summary>
    public enum TipoCenarioContabilizacaoEnum
    {
        ImpostoApagar = 1,
        SaldoTransportar = 2,
        ImpostoAPagar = ImpostoApagar,
        SaldoCreditoTransportarPeriodoSeguinte = SaldoTransportar
    }

    /// <summary>As datas do lançamento contábil da apuração (ConstantesCenarioContabilizacao.GERAR_LCM_*, na mesma ordem).</summary>
    public enum TipoDataContabilizacaoEnum
    {
        UltimoDiaDoPeriodo = 1,
        DiaDoVencimento = 2,
        DiaDoVencimentoDataLancamentoUltimoDiaPeriodo = 3
    }

    /// <summary>O valor do resumo da apuração que uma linha do cenário de contabilização lança.</summary>
    public enum CamposApuracaoContabilizacaoEnum
    {
        Divida = 1,
        Apuracao = 2,
        DocMovFiscal = 3,
        ISSRetido = 4,
        DocMovFiscalDebito = 5,
        SaldoCredorPeriodoAnterior = 6,
        SaldoCredorPeriodoSeguinte = 7,
        AjusteApuracaoMovimento = 8,
        DebitoEspecial = 9
    }

    /// <summary>Situação de um lançamento contábil gerado pela contabilização da apuração.</summary>
    public enum StatusHistoricoContabilizacaoDocumentoGeradoEnum
    {
        EmAberto = 1,
        Cancelado = 2
    }
}
