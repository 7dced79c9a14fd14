/*
 * Builds record 64 for annual declarations only. Exit movements outside AL and EX are grouped by
 * state and ordered by state code, and each state yields one line of totals split between
 * contributors and non-contributors. As in the other records, the field objects are shared across
 * iterations and each is reassigned before AppendLine.
 */
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Enuns;
using GaldeZa.DI.DAC.Settings;
using System;
using System.Linq;
using Obberel.Framework;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.DAC.Registros
{
    public class Tipo64_Operacoes_Realizadas_Por_UF_Saidas : RegistroDac
    {
        readonly IParametroDac _parametroDac;
        readonly AlphaDac _uf = new("UF", 2);
        readonly NumericoDac _valorContabilContribuinte = new("VL_CONTABIL_CONTRIBUINTE", 14, true, true, 2);
        readonly NumericoDac _valorContabilNaoContribuinte = new("VL_CONTABIL_NAO_CONTRIBUINTE", 14, true, true, 2);
        readonly NumericoDac _valorBaseCalculoContribuinte = new("VL_BASE_CALCULO_CONTRIBUINTE", 14, true, true, 2);
        readonly NumericoDac _valorBaseCalculoNaoContribuinte = new("VL_BASE_CALCULO_NAO_CONTRIBUINTE", 14, true, true, 2);
        readonly NumericoDac _valorOutras = new("VL_OUTRAS", 14, true, true, 2);
        readonly NumericoDac _valorIcmsRetidoSt = new("VL_ICMS_RETIDO_ST", 14, true, true, 2);

        public Tipo64_Operacoes_Realizadas_Por_UF_Saidas(IParametroDac parametroDac)
            : base("64")
        {
            AddFields();
            _parametroDac = parametroDac;
        }

        private void AddFields()
        {
            AddField(_uf);
            AddField(_valorContabilContribuinte);
            AddField(_valorContabilNaoContribuinte);
            AddField(_valorBaseCalculoContribuinte);
            AddField(_valorBaseCalculoNaoContribuinte);
            AddField(_valorOutras);
            AddField(_valorIcmsRetidoSt);
        }

        public override void Append(GaldeZa.DI.Sped.IStringBuilder stringBuilder, params Object[] chaveRegistroSuperior)
        {
            // Any other periodicity writes nothing at all for this record.
            if (_parametroDac.Periodicidade != PeriodicidadeDacEnum.Anual) return;

            var movimentoList = _parametroDac.Movimentos
                .SomenteSaidas()
                .SomenteSemEstados("AL", "EX")
                .ToList();

            var movimentos = movimentoList
                .GroupBy(c => new { c.Estado })
                .OrderBy(c => c.Key.Estado);
                
            foreach (var item in movimentos)
            {
                // The UF is set before the emptiness check. A skipped group leaves it set but
                // writes no line, and the next group overwrites it.
                _uf.Value = item.Key.Estado;

                if (item.IsEmpty()) continue;

                // The contributor and non-contributor subsets each feed both the accounting value
                // and the ICMS base. For a state with contributor rows of 300 and 200 and one
                // non-contributor row of 50, the accounting values are 500 and 50.
                _valorContabilContribuinte.Value = item.SomenteContribuintes().Sum(c => c.ValorContabil);
                _valorContabilNaoContribuinte.Value = item.SomenteNaoContribuintes().Sum(c => c.ValorContabil);
                _valorBaseCalculoContribuinte.Value = item.SomenteContribuintes().Sum(c => c.BaseIcms);
                _valorBaseCalculoNaoContribuinte.Value = item.SomenteNaoContribuintes().Sum(c => c.BaseIcms);
                // Outras and retained ST are summed over the whole state group, without the
                // contributor split.
                _valorOutras.Value = item.Sum(c => c.ValorIcmsOutras);
                _valorIcmsRetidoSt.Value = item.Sum(c => c.ValorICMSSTRetido);

                AppendLine(stringBuilder);
            }
        }
    }
}
