/*
 * Chooses how dates are set on generated LCM entries. Option 1 uses the last day of the calculated
 * month for all of them. Option 2 uses the payment date for all. Option 3 uses month-end but takes
 * only the due date from the payment.
 */
using System.ComponentModel;

namespace GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao
{
    public enum TipoDataContabilizacaoPISCOFINSEnum
    {
        [Description("Gerar LCM Com Todas As Datas Do Último Dia Do Mês Apurado")]
        GerarLCMTodasDatasUltimoDiaMesApurado = 1,
        [Description("Gerar LCM Com Todas As Datas Iguais Do Recolhimento")]
        GerarLCMTodasDatasIguaisRecolhimento = 2,
        [Description("Gerar LCM Com Datas Do Último Dia Do Mês Apurado e Apenas Vencimento Conforme Recolhimento")]
        GerarLCMDatasUltimoDiaMesApuradoApenasVencimentoConformeRecolhimento = 3
    }
}
