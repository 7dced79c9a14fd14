/*
 * Builds record "18" lines with the same grouping as record 17: ParametroDmaBa.Movimentos grouped
 * by Entidade and by DocLanc year and month, one line per group, or one all-zero line when there
 * are no movements. Per group, two values come from cfopTransfMaterial movements taxed at exactly
 * 17: the ICMS sum and the SaldoCredor sum. The other five fields are written as zero. The seven
 * fields are registered once in the constructor and overwritten before every AppendLine.
 */
using System.Linq;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.DmaBA
{
    public class Tipo18_Dados_Valor_De_Compra : RegistroDmaBaWithDefaults
    {
        #region Campos
        private readonly NumericoZeroEsquerda _valorIcmsTransfMaterialEstadoExterior = new NumericoZeroEsquerda("VL_ICMS_MAT_ESTADO_EXT", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorSaldoAnteriorCredFiscal = new NumericoZeroEsquerda("VL_SALDO_ANT_CRED_FISCAL", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorCredFiscalExportDireta = new NumericoZeroEsquerda("VL_CRED_FISCAL_EXPORT_DIRETA", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorCredFiscalExportIndireta = new NumericoZeroEsquerda("VL_CRED_FISCAL_EXPORT_INDIRETA", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorPgtoIcmsCreditos = new NumericoZeroEsquerda("VL_PGTO_ICMS_CRED", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorTransfOutrosEstabel = new NumericoZeroEsquerda("VL_TRANSF_OUTROS", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorTransfTerceiros = new NumericoZeroEsquerda("VL_TRANSF_TERCEIROS", 12, true, true, 2);

        #endregion

        public Tipo18_Dados_Valor_De_Compra(): base("18")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_valorIcmsTransfMaterialEstadoExterior);
            AddField(_valorSaldoAnteriorCredFiscal);
            AddField(_valorCredFiscalExportDireta);
            AddField(_valorCredFiscalExportIndireta);
            AddField(_valorPgtoIcmsCreditos);
            AddField(_valorTransfOutrosEstabel);
            AddField(_valorTransfTerceiros);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // ToList fixes the groups, so the emptiness test and the loop see the same list.
            var movimentosDaEntidade = ParametroDmaBa.Movimentos.GroupBy(c => new mg<int, int, int>(c.Entidade, c.DocLanc.Year, c.DocLanc.Month)).ToList();

            if (movimentosDaEntidade.Count() == 0m)
            {
                _valorIcmsTransfMaterialEstadoExterior.Value = 0m;
                _valorSaldoAnteriorCredFiscal.Value = 0m;
                _valorCredFiscalExportDireta.Value = 0m;
                _valorCredFiscalExportIndireta.Value = 0m;
                _valorPgtoIcmsCreditos.Value = 0m;
                _valorTransfOutrosEstabel.Value = 0m;
                _valorTransfTerceiros.Value = 0m;
                AppendLine(stringBuilder);
                return;
            }

            foreach (var movimentoPeriodoEntidadeGrupo in movimentosDaEntidade)
            {
                // cfopTransfMaterial is used as is, with no in-state or out-of-state conversion
                // and no UF filter, unlike record 17. The test is decimal equality, so 17.00m
                // matches but 17.5m or 18m does not. A group with no matching movement gives 0.
                _valorIcmsTransfMaterialEstadoExterior.Value = movimentoPeriodoEntidadeGrupo
                    .SomenteComCfops(CfopsDma.cfopTransfMaterial)
                    .Where(c => c.AliqIcms == 17m)
                    .Sum(c => c.ValorIcms);

                // Uses the same filter as the field above but sums SaldoCredor instead of
                // ValorIcms. For example, two matching movements with SaldoCredor 30.00 and 12.50
                // give 42.50.
                _valorSaldoAnteriorCredFiscal.Value = movimentoPeriodoEntidadeGrupo
                    .SomenteComCfops(CfopsDma.cfopTransfMaterial)
                    .Where(c => c.AliqIcms == 17m)
                    .Sum(c => c.SaldoCredor);

                _valorCredFiscalExportDireta.Value = 0m;
                _valorCredFiscalExportIndireta.Value = 0m;
                _valorPgtoIcmsCreditos.Value = 0m;
                _valorTransfOutrosEstabel.Value = 0m;
                _valorTransfTerceiros.Value = 0m;
                // One line per group, written after all seven values for that group are set.
                AppendLine(stringBuilder);
            }
        }
    }
}
