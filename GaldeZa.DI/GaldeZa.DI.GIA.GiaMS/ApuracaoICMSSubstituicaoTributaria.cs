/*
 * Builds the record with code "03" from ParametroGiaMs.Movimentos, keeping only movements for
 * which IsSt() holds. Outgoing movements give the ST base and tax, and incoming ST tax is split by
 * CFOP into returns, reimbursements and other credits. Their difference becomes either tax to pay
 * or credit to carry. The remaining fields are fixed at zero before the line is emitted.
 */
using System;
using System.Linq;
using GaldeZa.DI.GIA.GiaMS.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.GIA.GiaMS
{
    public class ApuracaoICMSSubstituicaoTributaria : RegistroGiaMs
    {
        public ApuracaoICMSSubstituicaoTributaria() : base("03")
        {
            AddFields();
        }

        #region Campos
        private readonly NumericoGiaMs _valorBaseCalculoSubstTrib = new NumericoGiaMs("Gia_ValorBaseCalculoSubstTrib", 15, true, true, 2);
        private readonly NumericoGiaMs _valorIcmsSubstTrib = new NumericoGiaMs("Gia_ValorIcmsSubstTrib", 15, true, true, 2);
        private readonly NumericoGiaMs _valorSaldoCredorAnterior = new NumericoGiaMs("Gia_ValorSaldoCredorAnterior", 15, true, true, 2);
        private readonly NumericoGiaMs _valorDevolucaoRessarcimento = new NumericoGiaMs("Gia_ValorDevolucaoRessarcimento", 15, true, true, 2);
        private readonly NumericoGiaMs _valorImpostoRecolherSubstTrib = new NumericoGiaMs("Gia_ValorImpostoRecolherSubstTrib", 15, true, true, 2);
        private readonly NumericoGiaMs _valorSaldoCredorTransportarSubstTrib = new NumericoGiaMs("Gia_ValorSaldoCredorTransportarSubstTrib", 15, true, true, 2);
        private readonly NumericoGiaMs _valorOutrosCreditosSubstTrib = new NumericoGiaMs("Gia_ValorOutrosCreditosSubstTrib", 15, true, true, 2);
        private readonly NumericoGiaMs _valorBaseCalculoServicosSubstTribTransp = new NumericoGiaMs("Gia_ValorBaseCalculoSubstTribTransp", 15, true, true, 2);
        private readonly NumericoGiaMs _valorImpostoServicosDevidoSubstTribTransp = new NumericoGiaMs("Gia_ValorImpostoDevidoSubstTribTransp", 15, true, true, 2);

        private void AddFields()
        {
            AddField(_valorBaseCalculoSubstTrib);
            AddField(_valorIcmsSubstTrib);
            AddField(_valorSaldoCredorAnterior);
            AddField(_valorDevolucaoRessarcimento);
            AddField(_valorImpostoRecolherSubstTrib);
            AddField(_valorSaldoCredorTransportarSubstTrib);
            AddField(_valorOutrosCreditosSubstTrib);
            AddField(_valorBaseCalculoServicosSubstTribTransp);
            AddField(_valorImpostoServicosDevidoSubstTribTransp);
        }
        #endregion

        //Para o esse resgistro somente apurações de ICMS de Substituição Tributária
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // ToList evaluates the filter once, and each sum below then walks this list instead of
            // re-filtering the source.
            var movsimentosFiltrados = ParametroGiaMs.Movimentos.Where(c => c.IsSt()).ToList();

            _valorBaseCalculoSubstTrib.Value = movsimentosFiltrados.SomenteSaidas().Sum(c=>c.BaseIcmsSt);
            _valorIcmsSubstTrib.Value = movsimentosFiltrados.SomenteSaidas().Sum(c => c.ValorIcmsSt);
            _valorSaldoCredorAnterior.Value = 0d;

            // This equals the sum written to _valorIcmsSubstTrib. It is the starting figure of
            // calculoImposto, not the value written to _valorDevolucaoRessarcimento.
            var valorDevolucaoRessarcimento = movsimentosFiltrados.SomenteSaidas().Sum(c => c.ValorIcmsSt);
            // Only CFOPs 1603 and 2603 count as returned ST tax. This sum is both written to the
            // field and subtracted in the balance below.
            var valorIcmsStDevolvido = movsimentosFiltrados.SomenteComCfops("1603", "2603").Sum(c => c.ValorIcmsSt);
            _valorDevolucaoRessarcimento.Value = valorIcmsStDevolvido;

            // The CFOP list is passed as one comma-separated string. Its sum enters only the
            // balance and is written to no field.
            var valorIcmsStRessarcimento = movsimentosFiltrados.SomenteComCfops("1410, 1411, 1414, 1415, 1660, 1661, 1662, 2410, 2411, 2414, 2415, 2660, 2661").Sum(c => c.ValorIcmsSt);
            // Other credits take the ST tax of movements whose CFOP begins with 1 or 2, filtered
            // through SomenteSemCfops with the same string used for the reimbursement sum.
            var valorIcmsStAjustes = movsimentosFiltrados.Where(c => c.Cfop[0] == '1' || c.Cfop[0] == '2')
                .SomenteSemCfops("1410, 1411, 1414, 1415, 1660, 1661, 1662, 2410, 2411, 2414, 2415, 2660, 2661").Sum(c => c.ValorIcmsSt);
            _valorOutrosCreditosSubstTrib.Value = valorIcmsStAjustes;

            // Example: outgoing ST 500, other credits 100, reimbursement 50 and returned 30 give
            // 500 - 180 = 320.
            var calculoImposto = (valorDevolucaoRessarcimento - (valorIcmsStAjustes + valorIcmsStRessarcimento + valorIcmsStDevolvido));

            // A negative balance pays 0. At exactly zero, calculoImposto itself is written, which
            // is also 0.
            if (calculoImposto < 0)
                _valorImpostoRecolherSubstTrib.Value = 0d;
            else
                _valorImpostoRecolherSubstTrib.Value = calculoImposto;

            // This is the mirror test. The 320 from the example carries 0. A balance of -80
            // carries Math.Abs(-80) = 80 and pays 0, and at zero both fields end as 0.
            if (calculoImposto > 0)
                _valorSaldoCredorTransportarSubstTrib.Value = 0d;
            else
                _valorSaldoCredorTransportarSubstTrib.Value = Math.Abs(calculoImposto);

            _valorBaseCalculoServicosSubstTribTransp.Value = 0d;
            _valorImpostoServicosDevidoSubstTribTransp.Value = 0d;

            AppendLine(stringBuilder);
        }
    }
}
