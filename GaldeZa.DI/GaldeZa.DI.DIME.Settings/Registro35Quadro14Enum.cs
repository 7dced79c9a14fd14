/*
 * Item codes for one DIME table, held as enum values. The values are the item numbers themselves,
 * mostly in steps of ten, with 31 placed between 30 and 40 and a jump from 40 to 120.
 */
using GaldeZa.DI.DIME.Settings.Dominio;
using GaldeZa.DI.DIME.Settings.Enuns;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.DIME.Settings
{
    /// <summary>
    /// The range is sparse (10, 20, 30, 31, 40, 120, 130, 198, 199), so do not treat it as
    /// contiguous when iterating or casting from int.
    /// </summary>
    public enum Registro35Quadro14Enum
    {
        ValorDaBaseDeCalculodasSaidasComCreditoPresumido = 10,
        DebitosRelativosAsSaidasComCreditoPresumidoEmSubstituicaoAosCreditosPelasEntradas = 20,
        CreditoPresumidoUtilizadoEmSubstituicaoAosCreditosPelasEntradas = 30,
        CreditoPermitidosACompensarComDebitoNaUtilizacao = 31,
        SaldoDevedorApuradoPelaApropriacaoDoCreditoPresumidoNoMes = 40,

        CreditoDecorrentePagamentoAntecipadoICMSDevidoSaidaSubsequenteImportacao = 120,
        TotalAntecipacoes = 130,
        SaldoCredorDasAntecipacoesParaOMesSeguinte = 198,
        ImpostoARecolherPelaUtilizacaoDoCreditoPresumido = 199,
    }
}
