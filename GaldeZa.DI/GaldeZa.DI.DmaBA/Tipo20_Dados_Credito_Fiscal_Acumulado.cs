/*
 * Declares record "20" as six NumericoZeroEsquerda fields, created with each instance and
 * registered by the constructor through AddFields. It has the same shape as records 16 to 19: a
 * code string passed to the base constructor, then fields added once in a fixed order.
 */
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DmaBA
{
    public class Tipo20_Dados_Credito_Fiscal_Acumulado : RegistroDmaBaWithDefaults
    {
        #region Campos

        private readonly NumericoZeroEsquerda _valorCredMesOutrosMotivos = new NumericoZeroEsquerda("VL_CRED_MES_OUTROS", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorCredMesPgtoIcmsNormal = new NumericoZeroEsquerda("VL_CRED_MES_PGTO", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorCredMesImportMercadorias = new NumericoZeroEsquerda("", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorCredMesDenunciaEspontanea = new NumericoZeroEsquerda("", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorCredMesAutuacaoFiscal = new NumericoZeroEsquerda("", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorCredMesTransferido = new NumericoZeroEsquerda("", 12, true, true, 2);

        #endregion Campos

        /// <summary>
        /// The record code "20" reaches the base before AddFields runs.
        /// </summary>
        public Tipo20_Dados_Credito_Fiscal_Acumulado() : base("20")
        {
            AddFields();
        }

        /// <summary>
        /// Registers the six fields in declaration order, once per instance.
        /// </summary>
        private void AddFields()
        {
            AddField(_valorCredMesOutrosMotivos);
            AddField(_valorCredMesPgtoIcmsNormal);
            AddField(_valorCredMesImportMercadorias);
            AddField(_valorCredMesDenunciaEspontanea);
            AddField(_valorCredMesAutuacaoFiscal);
            AddField(_valorCredMesTransferido);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
