/*
 * Builds record "17" lines from ParametroDmaBa.Movimentos grouped by Entidade and by the year and
 * month of DocLanc, one line per group in the order each key first appears. For each group it sums
 * the ICMS of out-of-state asset and material entries, split into two UF lists. In-state and
 * foreign asset entries are summed into a single field, and the employee, kWh and COFINS fields
 * are written as zero. With no movements it writes one all-zero line instead, so the record is
 * emitted at least once. All eight values live in instance fields that are overwritten before each
 * AppendLine call.
 */
using System;
using System.Linq;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.DmaBA
{
    public class Tipo17_Informacoes_Complementares : RegistroDmaBaWithDefaults
    {
        #region Campos

        private readonly NumericoZeroEsquerda _numeroEmpregados = new NumericoZeroEsquerda("NR_EMPREGADOS", 6, true, true, 0);
        private readonly NumericoZeroEsquerda _kwhConsumidos = new NumericoZeroEsquerda("KWH_CONSUMIDOS", 7, true, true, 0);
        private readonly NumericoZeroEsquerda _valorRecolhidoCofins = new NumericoZeroEsquerda("VL_RECOLHIDO_COFINS", 11, true, true, 2);
        private readonly NumericoZeroEsquerda _valorIcmsTransfAtivoSulSudeste = new NumericoZeroEsquerda("VL_ICMS_ATIVO_SUL_SE", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorIcmsTransfAtivoNorteNeCentroOeste = new NumericoZeroEsquerda("VL_ICMS_ATIVO_NO_NE_CO", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorIcmsTransfAtivoEstadoExterior = new NumericoZeroEsquerda("VL_ICMS_ATIVO_ESTADO_EXT", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorIcmsTransfMaterialSulSudeste = new NumericoZeroEsquerda("VL_ICMS_MAT_SUL_SE", 12, true, true, 2);
        private readonly NumericoZeroEsquerda _valorIcmsTransfMaterialNorteNeCentroOeste = new NumericoZeroEsquerda("VL_ICMS_MAT_NO_NE_CO", 12, true, true, 2);

        #endregion Campos

        public Tipo17_Informacoes_Complementares(): base("17")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_numeroEmpregados);
            AddField(_kwhConsumidos);
            AddField(_valorRecolhidoCofins);
            AddField(_valorIcmsTransfAtivoSulSudeste);
            AddField(_valorIcmsTransfAtivoNorteNeCentroOeste);
            AddField(_valorIcmsTransfAtivoEstadoExterior);
            AddField(_valorIcmsTransfMaterialSulSudeste);
            AddField(_valorIcmsTransfMaterialNorteNeCentroOeste);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The key is an mg built from three ints. ToList fixes the groups once, so the
            // emptiness test and the loop see the same list.
            var movimentosDaEntidade = ParametroDmaBa.Movimentos.GroupBy(c => new mg<int, int, int>(c.Entidade, c.DocLanc.Year, c.DocLanc.Month)).ToList();

            // The int count is converted to decimal for the comparison with 0m, so the test is
            // true only for an empty list.
            if (movimentosDaEntidade.Count() == 0m)
            {
                _numeroEmpregados.Value               = 0m;
                _kwhConsumidos.Value                  = 0m;
                _valorRecolhidoCofins.Value           = 0m;
                _valorIcmsTransfAtivoSulSudeste.Value = 0m;
                _valorIcmsTransfAtivoEstadoExterior.Value = 0m;
                _valorIcmsTransfAtivoNorteNeCentroOeste.Value = 0m;
                _valorIcmsTransfMaterialSulSudeste.Value = 0m;
                _valorIcmsTransfMaterialNorteNeCentroOeste.Value = 0m;
                AppendLine(stringBuilder);
                return;
            }

            // Each iteration reassigns every field before AppendLine, so no value carries over
            // from the previous group. Two entities in the same month yield two lines.
            foreach (var movimentoPeriodoEntidadeGrupo in movimentosDaEntidade)
            {
                _numeroEmpregados.Value = 0;
                _kwhConsumidos.Value = 0;
                _valorRecolhidoCofins.Value = 0m;

                // Sums entries whose CFOP is an out-of-state asset entry and whose UF is in this
                // seven-state list. The next field uses the same CFOP set with the 18-state list,
                // and a movement whose UF is in neither list is counted in neither field.
                _valorIcmsTransfAtivoSulSudeste.Value = movimentoPeriodoEntidadeGrupo
                    .SomenteComCfops(CfopsDma.ForaDoEstadoEntradas(CfopsDma.cfopsEntradasAtivoImob))
                    .SomenteEstados(new[] { "SP", "MG", "RJ", "ES", "PR", "SC", "RS" })
                    .Sum(c => c.ValorIcms);

                _valorIcmsTransfAtivoNorteNeCentroOeste.Value = movimentoPeriodoEntidadeGrupo
                    .SomenteComCfops(CfopsDma.ForaDoEstadoEntradas(CfopsDma.cfopsEntradasAtivoImob))
                    .SomenteEstados(new[] { "AC", "AM", "PA", "RO", "RR", "AP", "TO", "MA", "PI", "CE", "RN", "PB", "PE", "AL", "SE", "GO", "MT", "MS" })
                    .Sum(c => c.ValorIcms);

                // valor1 adds in-state asset entries and in-state transfers to assets, and valor2
                // adds the foreign asset CFOPs. For example, 100.00 + 20.00 + 5.00 gives 125.00 in
                // the combined field. Unlike record 16, nothing here is rounded.
                var valor1 = movimentoPeriodoEntidadeGrupo
                    .SomenteComCfops(CfopsDma.DentroDoEstadoEntradas(CfopsDma.cfopsEntradasAtivoImob))
                    .Sum(c => c.ValorIcms);

                valor1 += movimentoPeriodoEntidadeGrupo
                    .SomenteComCfops(CfopsDma.DentroDoEstadoEntradas(CfopsDma.cfopTransfParaAtivoImob))
                    .Sum(c => c.ValorIcms);

                var valor2 = movimentoPeriodoEntidadeGrupo
                    .SomenteComCfops(CfopsDma.Exterior(CfopsDma.cfopsExteriorAtivoImob))
                    .Sum(c => c.ValorIcms);

                _valorIcmsTransfAtivoEstadoExterior.Value = valor1 + valor2;

                // Applies the same UF split as the asset fields to cfopTransfMaterial after the
                // ForaDoEstadoEntradas conversion.
                _valorIcmsTransfMaterialSulSudeste.Value = movimentoPeriodoEntidadeGrupo
                    .SomenteComCfops(CfopsDma.ForaDoEstadoEntradas(CfopsDma.cfopTransfMaterial))
                    .SomenteEstados(new[] { "SP", "MG", "RJ", "ES", "PR", "SC", "RS" })
                    .Sum(c => c.ValorIcms);

                _valorIcmsTransfMaterialNorteNeCentroOeste.Value = movimentoPeriodoEntidadeGrupo
                    .SomenteComCfops(CfopsDma.ForaDoEstadoEntradas(CfopsDma.cfopTransfMaterial))
                    .SomenteEstados(new[] { "AC", "AM", "PA", "RO", "RR", "AP", "TO", "MA", "PI", "CE", "RN", "PB", "PE", "AL", "SE", "GO", "MT", "MS" })
                    .Sum(c => c.ValorIcms);

                AppendLine(stringBuilder);
            }
        }
    }
}
