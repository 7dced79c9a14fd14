/*
 * Builds the type 25 record lines for goods entries. Append takes the period's movements whose
 * CFOP is in the entry lists gathered by ObterMovimentosEntrada, keeps those for the states RS,
 * SC, PR, SP, RJ and MG, and groups them by CFOP in ascending order. It writes one line per group.
 * The nine field objects are created once per instance and registered in the constructor, then
 * overwritten for each group before AppendLine, so every line reuses the same fields.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.DAC.Registros.Extentions;
using GaldeZa.DI.DAC.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Enuns;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;

namespace GaldeZa.DI.DAC.Registros
{
    public class Tipo25_Entradas_Mercadorias : RegistroDacWithDefaults
    {
        private readonly NumericoPeriodoDac _periodoInicial =
            new NumericoPeriodoDac("PERIODO_INICIAL", true, "yyyyMM");

        private readonly NumericoPeriodoDac _periodoFinal =
            new NumericoPeriodoDac("PERIODO_FINAL", true, "yyyyMM");

        private readonly NumericoDac _valorTipoOperacao =
            new NumericoDac("VL_TIPO_OPERACAO", 1, true, true, 0);

        private readonly NumericoDac _valorContabilEntradas =
            new NumericoDac("VL_CONTABIL_ENTRADAS", 14, true, true, 2);

        private readonly NumericoDac _valorBaseCalculoEntradas =
            new NumericoDac("VL_BASE_CALCULO_ENTRADAS", 14, true, true, 2);

        private readonly NumericoDac _valorIcms =
            new NumericoDac("VL_ICMS", 14, true, true, 2);

        private readonly NumericoDac _valorIsentas =
            new NumericoDac("VL_ICMS_ISENTAS_NAO_TRIBT", 14, true, true, 2);

        private readonly NumericoDac _valorOutrasEntradas =
            new NumericoDac("VL_OUTRAS_ENTRADAS", 14, true, true, 2);

        private readonly NumericoDac _valorContabilICMSSAntecipado =
            new NumericoDac("VL_CONTABIL_ICMS_ANTECIPADO", 14, true, true, 2);

        public Tipo25_Entradas_Mercadorias()
            : base("25")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_periodoInicial);
            AddField(_periodoFinal);
            AddField(_valorTipoOperacao);
            AddField(_valorContabilEntradas);
            AddField(_valorBaseCalculoEntradas);
            AddField(_valorIcms);
            AddField(_valorIsentas);
            AddField(_valorOutrasEntradas);
            AddField(_valorContabilICMSSAntecipado);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var parametro = ParametroDac;
            // Movements are filtered by CFOP first and by state second. ToList fixes the result so
            // the grouping below walks a stable list. When no movement matches, no group exists
            // and nothing is written.
            var movimentosRegistro = ObterMovimentosEntrada().SomenteEstados("RS","SC","PR","SP","RJ","MG").ToList();
            // The key holds only Cfop, so movements with one CFOP from different states fall into
            // the same group. OrderBy makes the output lines follow CFOP order.
            var movimentosAgrupados = movimentosRegistro.GroupBy(c => new { c.Cfop, }).OrderBy(c=>c.Key.Cfop);

            foreach (var movimentos in movimentosAgrupados)
            {
                if (!movimentos.IsEmpty())
                {
                    // Both period fields take the same parameter dates on every line; only the
                    // sums change from one group to the next.
                    _periodoInicial.Value = parametro.DataInicio;
                    _periodoFinal.Value = parametro.DataFinal;
                    // Operation type is fixed at 4 for every group, whatever its CFOP, using the
                    // code list below.
                    _valorTipoOperacao.Value = "4";
                    // Each value is a sum over the group's movements. For example, two movements
                    // of one CFOP with ValorContabil 100.00 and 50.00 give 150.00 here, on a
                    // single line.
                    _valorContabilEntradas.Value = movimentos.Sum(c => c.ValorContabil);
                    _valorBaseCalculoEntradas.Value = movimentos.Sum(c => c.BaseIcms);
                    _valorIcms.Value = movimentos.Sum(c => c.ValorIcms);
                    _valorIsentas.Value = movimentos.Sum(c => c.ValorIcsmIsentas);
                    _valorOutrasEntradas.Value = movimentos.Sum(c => c.ValorIcmsOutras);
                    _valorContabilICMSSAntecipado.Value = movimentos.Sum(c => c.BaseIcmsStAntecipado);

                    // AppendLine runs only after all nine values of this group are set, so a line
                    // never mixes values from two groups.
                    AppendLine(stringBuilder);
                }
            }
        }

        //Tipo_Operacao =
        //"1"-Compras para Comercialização
        //"2"-Compras de Insumos
        //"3"-Compras de Outras Mercadorias
        //"4"-Entradas por Transferência
        //"5"-Entradas por Devolução de Vendas
        //"6"-Entradas por Devolução de Mercadorias Remetidas para Conserto/Reparo
        //"7"-Entradas por Devolução de Mercadorias Remetidas para Exposição ou Feira
        //"8"-Retorno de Merc. Rem. p/ Exposição ou Feira e não Vendida no Local
        //"9"-Outras Entradas

        private IEnumerable<Movimento> ObterMovimentosEntrada()
        {
            // Merges the domestic, foreign and specific entry CFOP lists from CfopsDac into one
            // list, and this combined array is what SomenteComCfops receives. A code present in
            // more than one list is added more than once.
            var cfopsEntrada = new List<string>();

            cfopsEntrada.AddRange(CfopsDac.CfopsEnergiaEletricaPetroleo);
            cfopsEntrada.AddRange(CfopsDac.CfopsEntradasCompras);
            cfopsEntrada.AddRange(CfopsDac.cfopsEntradasTransferencias);
            cfopsEntrada.AddRange(CfopsDac.cfopsEntradasDevolucoesAnulacoes);
            cfopsEntrada.AddRange(CfopsDac.cfopsEntradasComunicacoes);
            cfopsEntrada.AddRange(CfopsDac.cfopsEntradasTransportes);
            cfopsEntrada.AddRange(CfopsDac.cfopsEntradasAtivoImob);
            cfopsEntrada.AddRange(CfopsDac.cfopsEntradasMatUsoConsumo);
            cfopsEntrada.AddRange(CfopsDac.cfopsEntradasOutras);

            cfopsEntrada.AddRange(CfopsDac.cfopsExteriorDevolucoesAnulacoesEntradas);
            cfopsEntrada.AddRange(CfopsDac.cfopsExteriorComunicacoesEntradas);
            cfopsEntrada.AddRange(CfopsDac.cfopsExteriorAtivoImob);
            cfopsEntrada.AddRange(CfopsDac.cfopsExteriorMatUsoConsumo);
            cfopsEntrada.AddRange(CfopsDac.cfopsExteriorOutrasEntradas);

            cfopsEntrada.AddRange(CfopsDac.cfopAquisicaoMaterial);
            cfopsEntrada.AddRange(CfopsDac.cfopTransfParaAtivoImob);
            cfopsEntrada.AddRange(CfopsDac.cfopTransfMaterial);
            cfopsEntrada.AddRange(CfopsDac.cfopEntradasRetornos);
            cfopsEntrada.AddRange(CfopsDac.cfopOutrasEntradasAquisicoes);

            // ToList evaluates the filter on ParametroDac.Movimentos at the moment of the call, so
            // Append works on that snapshot.
            return ParametroDac.Movimentos.SomenteComCfops(cfopsEntrada.ToArray()).ToList();
        }
    }
}
