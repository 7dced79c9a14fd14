/*
 * Builds the single record 65 line for annual declarations, taking the balance date, inventory
 * valuations and company settings from the parameter object. The initial inventory items give the
 * four opening totals and the final inventory items the four closing ones, each split by the
 * BaseIcms, BaseIcmsIsentas, BaseIcmsSt and BaseIcmsOutras columns. Unlike the per-group records,
 * Append writes at most one line per call.
 */
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Enuns;
using GaldeZa.DI.DAC.Settings;
using System;
using System.Linq;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.SpedFiscal;

namespace GaldeZa.DI.DAC.Registros
{
    public class Tipo65_Estoque_Balanco : RegistroDac
    {
        readonly IParametroDac _parametroDac;
        /// <summary>
        /// Formatted with the yyyyMMdd pattern, so year, month and day appear as eight digits with
        /// no separators.
        /// </summary>
        readonly NumericoPeriodoDac _dataBalanco = new("DATA_BALANCO", true, "yyyyMMdd");
        readonly NumericoDac _valorMercadoriasTributadasInicial = new("VL_MERC_TRIBUTADAS_INICIAL", 14, true, true, 2);
        readonly NumericoDac _valorMercadoriasTributadasFinal = new("VL_MERC_TRIBUTADAS_FINAL", 14, true, true, 2);
        readonly NumericoDac _valorMercadoriasIsentasOuNaoTributadasInicial = new("VL_MERC_ISENTAS_OU_NAO_TRIBUTADAS_INICIAL", 14, true, true, 2);
        readonly NumericoDac _valorMercadoriasIsentasOuNaoTributadasFinal = new("VL_MERC_ISENTAS_OU_NAO_TRIBUTADAS_FINAL", 14, true, true, 2);
        readonly NumericoDac _valorMercadoriasAntecipadoOuStInicial = new("VL_MERC_ANTECIPADAS_ST_INICIAL", 14, true, true, 2);
        readonly NumericoDac _valorMercadoriasAntecipadoOuStFinal = new("VL_MERC_ANTECIPADAS_ST_FINAL", 14, true, true, 2);
        readonly NumericoDac _valorOutrasMercadoriasInicial = new("VL_OUTRAS_MERCADORIAS_INICIAL", 14, true, true, 2);
        readonly NumericoDac _valorOutrasMercadoriasFinal = new("VL_OUTRAS_MERCADORIAS_FINAL", 14, true, true, 2);
        readonly AlphaDac _apuracao_Lucro_Bruto = new("APURACAO_LUCRO_BRUTO", 1);
        readonly AlphaDac _sistema_Inventario = new("SISTEMA_INVENTARIO", 1);
        readonly AlphaDac _calculoEstoque = new("CALCULO_ESTOQUE", 1);
        readonly NumericoDac _numeroEmpregados = new("QUANTIDADE_EMPREGADOS", 5, true, true, 0);
        readonly NumericoDac _outrasReceitas = new("OUTRAS_RECEITAS", 14, true, true, 2);

        public Tipo65_Estoque_Balanco(IParametroDac parametroDac)
            : base("65")
        {
            AddFields();
            _parametroDac = parametroDac;
        }

        private void AddFields()
        {
            AddField(_dataBalanco);
            AddField(_valorMercadoriasTributadasInicial);
            AddField(_valorMercadoriasTributadasFinal);
            AddField(_valorMercadoriasIsentasOuNaoTributadasInicial);
            AddField(_valorMercadoriasIsentasOuNaoTributadasFinal);
            AddField(_valorMercadoriasAntecipadoOuStInicial);
            AddField(_valorMercadoriasAntecipadoOuStFinal);
            AddField(_valorOutrasMercadoriasInicial);
            AddField(_valorOutrasMercadoriasFinal);
            AddField(_apuracao_Lucro_Bruto);
            AddField(_sistema_Inventario);
            AddField(_calculoEstoque);
            AddField(_numeroEmpregados);
            AddField(_outrasReceitas);
        }

        public override void Append(GaldeZa.DI.Sped.IStringBuilder stringBuilder, params Object[] chaveRegistroSuperior)
        {
            // Non-annual periodicities emit no record 65.
            if (_parametroDac.Periodicidade != PeriodicidadeDacEnum.Anual) return;

            var parametros = _parametroDac;
            var inventarioItens = _parametroDac.InventarioItensInicial;

            // When the initial inventory id is zero or the initial items are null, nothing is
            // written, so the line never appears without an opening side.
            if (parametros.InventarioIniId == 0) return;
            if (inventarioItens == null) return;

            // DataIniBalanco, the initial balance date, fills the single date field of the line.
            _dataBalanco.Value = parametros.DataIniBalanco;
            // Each opening total is a plain sum over the initial items. For items with BaseIcms
            // 1000 and 250 the taxed opening value is 1250, and an empty item list gives 0.
            _valorMercadoriasTributadasInicial.Value = inventarioItens.Sum(c => c.BaseIcms);
            _valorMercadoriasIsentasOuNaoTributadasInicial.Value = inventarioItens.Sum(c => c.BaseIcmsIsentas);
            _valorMercadoriasAntecipadoOuStInicial.Value = inventarioItens.Sum(c => c.BaseIcmsSt);
            _valorOutrasMercadoriasInicial.Value = inventarioItens.Sum(c => c.BaseIcmsOutras);

            // The closing side sums the same four columns over InventarioFiscalItemsFinal, so
            // opening and closing pairs line up column by column.
            var inventarioFinalItens = parametros.InventarioFiscalItemsFinal;

            _valorMercadoriasTributadasFinal.Value = inventarioFinalItens.Sum(c => c.BaseIcms);
            _valorMercadoriasIsentasOuNaoTributadasFinal.Value = inventarioFinalItens.Sum(c => c.BaseIcmsIsentas);
            _valorMercadoriasAntecipadoOuStFinal.Value = inventarioFinalItens.Sum(c => c.BaseIcmsSt);
            _valorOutrasMercadoriasFinal.Value = inventarioFinalItens.Sum(c => c.BaseIcmsOutras);

            // The three one-character fields and the employee count are copied straight from the
            // parameter object with no conversion here.
            _apuracao_Lucro_Bruto.Value = parametros.ApuracaoLucroBruto;
            _sistema_Inventario.Value = parametros.SistemaInventario;
            _calculoEstoque.Value = parametros.MetodoCalculoEstoque;
            _numeroEmpregados.Value = parametros.QuantidadeFuncionarios;
            // OUTRAS_RECEITAS is always written as zero, and no movement or parameter feeds it.
            _outrasReceitas.Value = 0m;

            AppendLine(stringBuilder);
        }
    }
}
