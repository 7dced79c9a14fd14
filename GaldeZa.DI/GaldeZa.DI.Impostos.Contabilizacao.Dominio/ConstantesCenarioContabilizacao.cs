/*
 * Shared codes and display texts for posting scenarios: integer codes for debit and credit with
 * their labels, labels for adjustment and balance values, and texts for three ways of choosing
 * entry dates.
 */
namespace GaldeZa.DI.Impostos.Contabilizacao.Dominio
{
    public static class ConstantesCenarioContabilizacao
    {
        /// <summary>
        /// DEBITO is 1 and CREDITO is 2. These and the strings below are public static fields
        /// without readonly, so any code can reassign them at run time.
        /// </summary>
        public static int DEBITO = 1;
        public static string DEBITO_DESC = "Débito";
        public static int CREDITO = 2;
        public static string CREDITO_DESC = "Crédito";
        public static string VALOR_AJUSTE_DESC = "Valor do Ajuste";
        public static string VALOR_SALDO_CREDOR_ANTERIOR = "Valor Saldo Credor Anterior";
        public static string SALDO_CREDOR_TRANSPORTAR = "Saldo Credor a Transportar";
        public static string IMPOSTO_PAGAR_DESC = "Imposto a Pagar";
        public static string SALDO_TRANSPORTAR_DESC = "Saldo a Transportar";

        /// <summary>
        /// Texts for the three date options. Each one describes a different rule for dating the
        /// generated LCM entries.
        /// </summary>
        public static string GERAR_LCM_TODAS_DATAS_ULTIMO_MES_APURADO = "Gerar LCM Com Todas As Datas No Ultimo Dia Do Mês Apurado";
        public static string GERAR_LCM_TODAS_IGUAIS_RECOLHIMENTO = "Gerar LCM Com Todas As Datas Iguais Do Recolhimento";
        public static string GERAR_LCM_DATAS_ULTIMO_DIA_MES_APURADO_E_VENCIMENTO_CONFORME_RECOLHIMENTO = "Gerar LCM Com Datas Do Último Dia Do Mês Apurado e Apenas Vencimento Conforme Recolhimento";
    }
}
