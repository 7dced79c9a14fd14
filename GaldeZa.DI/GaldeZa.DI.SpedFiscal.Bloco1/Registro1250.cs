/*
 * Writes at most one record 1250 per Append call. Nothing happens unless the store's Registro1250
 * flag is set. Otherwise it sums the ICMS and ICMS-ST refund amounts over the store's
 * RessarcimentosRestituicaoICMSSTSaidas, writes zero into the three remaining fields and emits the
 * line. The field objects are instance state, and Append overwrites their Value each time before
 * AppendLine.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.SpedFiscal.Dominio.Bloco1;
using System.Linq;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1250:Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly GaldeZa.DI.Sped.Campos.Numerico _totalCreditoIcmsOperacaoPropria = new GaldeZa.DI.Sped.Campos.Numerico("VL_CREDITO_ICMS_OP", 18, false, false, 2);
        private readonly GaldeZa.DI.Sped.Campos.Numerico _totalIcmsStRestituir = new GaldeZa.DI.Sped.Campos.Numerico("VL_ICMS_ST_REST", 18, false, false, 2);
        private readonly GaldeZa.DI.Sped.Campos.Numerico _totalFcpStRestituir = new GaldeZa.DI.Sped.Campos.Numerico("VL_FCP_ST_REST", 18, false, false, 2);
        private readonly GaldeZa.DI.Sped.Campos.Numerico _totalicmsstcomplemento = new GaldeZa.DI.Sped.Campos.Numerico("VL_ICMS_ST_COMPL", 18, false, false, 2);
        private readonly GaldeZa.DI.Sped.Campos.Numerico _totalfcpstcomplemento = new GaldeZa.DI.Sped.Campos.Numerico("VL_FCP_ST_COMPL", 18, false, false, 2);

        public Registro1250(IFiscalStore fiscalStore) : base("1250")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }
                /// <summary>
                /// Registers the five fields in the order they are added. Changing this order
                /// changes the order in which the base class holds them.
                /// </summary>
                private void AddFields()
        {
            AddField(_totalCreditoIcmsOperacaoPropria);
            AddField(_totalIcmsStRestituir);
            AddField(_totalFcpStRestituir);
            AddField(_totalicmsstcomplemento);
            AddField(_totalfcpstcomplemento);
        }
        
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            if (!_fiscalStore.Registro1250)
                return;
            // Sum over an empty collection yields 0m, so with the flag set but no refunds the line
            // is still written with zero totals.
            _totalCreditoIcmsOperacaoPropria.Value = _fiscalStore.RessarcimentosRestituicaoICMSSTSaidas.Sum(c => c.ValorRessarcimentoICMS);
            _totalIcmsStRestituir.Value = _fiscalStore.RessarcimentosRestituicaoICMSSTSaidas.Sum(c => c.ValorRessarcimentoICMST);
             // These three fields are set on every call, so they never keep a value from an
             // earlier Append on this instance.
             _totalFcpStRestituir.Value = 0m;
            _totalicmsstcomplemento.Value = 0m;
            _totalfcpstcomplemento.Value = 0m;
            AppendLine(stringBuilder);
        }
    }
}
