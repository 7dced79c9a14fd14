/*
 * Declares record "19" as seven NumericoZeroEsquerda fields, created with each instance. The
 * constructor registers them through AddField in declaration order. It follows the same pattern as
 * records 16 to 18: a code string is passed to the base constructor, then the fields are added
 * once.
 */
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DmaBA
{
    public class Tipo19_Dados_Credito_Fiscal_Acumulado : RegistroDmaBaWithDefaults
    {
        #region Campos

        private readonly NumericoZeroEsquerda _valorCredFiscalAcumImportacao = new NumericoZeroEsquerda("VL_CRED_FISCAL_IMPORT", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorCredFiscalAcumDenunciaExpontanea = new NumericoZeroEsquerda("VL_CRED_FISCAL_DENUNC_EXPONTANEA", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorCredFiscalAutuacaoFiscal = new NumericoZeroEsquerda("VL_CRED_FISCAL_AUTUACAO", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorSaldoAntCredFiscalDifIsencaoOutros = new NumericoZeroEsquerda("VL_SALDO_ANT_DIF_ISENCAO_OUTROS", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorCredMesDiferimento = new NumericoZeroEsquerda("VL_CRED_MES_DIF", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorCredMesIsencao = new NumericoZeroEsquerda("VL_CRED_MES_ISENCAO", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorCredMesReducaoBaseCalculo = new NumericoZeroEsquerda("VL_CRED_MES_REDUCAO_BC", 12, true, true, 2);

        #endregion Campos

        /// <summary>
        /// The record code "19" reaches the base before any field is registered.
        /// </summary>
        public Tipo19_Dados_Credito_Fiscal_Acumulado() : base("19")
        {
            AddFieldS();
        }

        /// <summary>
        /// Runs once, from the constructor. Changing the order of these calls changes the order in
        /// which the fields are registered.
        /// </summary>
        private void AddFieldS()
        {
            AddField(_valorCredFiscalAcumImportacao);
            AddField(_valorCredFiscalAcumDenunciaExpontanea);
            AddField(_valorCredFiscalAutuacaoFiscal);
            AddField(_valorSaldoAntCredFiscalDifIsencaoOutros);
            AddField(_valorCredMesDiferimento);
            AddField(_valorCredMesIsencao);
            AddField(_valorCredMesReducaoBaseCalculo);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
