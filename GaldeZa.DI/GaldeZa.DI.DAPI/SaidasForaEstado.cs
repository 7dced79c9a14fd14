/*
 * Builds the DAPI record "10" lines for outgoing operations to other states. For each of seven
 * operation rows and ten fiscal-value columns, it sums the matching outgoing movements from the
 * injected store and writes one line per row-column pair that has movements, then writes ten total
 * lines under row 59. Append drives the whole process: it fills the six field objects registered
 * by AddFields and calls AppendLine after each fill, so those fields act as one line buffer that
 * every pass overwrites. Rows are chosen by CFOP lists, and columns by which movement amount is
 * summed, often narrowed by the ICMS CST suffix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DAPI.Settings;
using GaldeZa.DI.DAPI.Settings.Extentions;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;
using static GaldeZa.DI.DAPI.Settings.ConstantesDapi;

namespace GaldeZa.DI.DAPI
{
    public class SaidasForaEstado : RegistroDapi, IRegistroMovimentoGia
    {

        /// <summary>
        /// Row codes written into the Linha field. The numeric value is what gets emitted, so
        /// VendasFora goes out as 52. TotalizadorFora (59) is used only by the totals pass and
        /// never appears in the per-row table.
        /// </summary>
        public enum TipoOreracaoSaidaForaEstado
        {
            VendasFora = 52,
            TransferenciaFora = 53,
            DevolucaoFora = 54,
            EnergiaEletricaFora = 55,
            ComunicacaoFora = 56,
            TransporteFora = 57,
            OutrasFora = 58,
            TotalizadorFora = 59
        }

        /// <summary>
        /// Column codes 1 to 10 written into the Coluna field. The switch statements in Append map
        /// each one to the movement amount and CST filter used for its sum.
        /// </summary>
        public enum ValorFiscalSaidaForaEstado
        {
            ValorContabil = 1,
            BaseCalculo = 2,
            ImpostoDebitado = 3,
            Isentas = 4,
            NaoTributadas = 5,
            Reduzida = 6,
            Diferidas = 7,
            Suspensas = 8,
            Substituicao = 9,
            Outras = 10,
        }

        /// <summary>
        /// Source of the outgoing movements, the entity, and the period dates. Append reads it on
        /// every call, so the output reflects whatever the store holds at that moment.
        /// </summary>
        private readonly IDapiStore _dapiStore;
        /// <summary>
        /// Receives the entity's IE with symbols stripped, in a field 13 characters wide.
        /// </summary>
        private readonly AlphaDapiZerosAEsquerda _inscricaoEstadual = new AlphaDapiZerosAEsquerda("InscricaoEstadual", 13, false);
        private readonly NumericoDataGiaSp _anoMesDia = new NumericoDataGiaSp("AnoMesDiaReferencia");
        private readonly NumericoDia _diaInical = new NumericoDia("DiaInicialReferencia");
        /// <summary>
        /// Width 3 holds the row codes 52 to 59.
        /// </summary>
        private readonly NumericoCodigoIdentificacaoDmaBa _linha = new NumericoCodigoIdentificacaoDmaBa("Linha", 3);
        /// <summary>
        /// Width 2 holds the column codes 1 to 10.
        /// </summary>
        private readonly NumericoCodigoIdentificacaoDmaBa _coluna = new NumericoCodigoIdentificacaoDmaBa("Coluna", 2);
        /// <summary>
        /// Fifteen positions with scale 2, for the summed amount.
        /// </summary>
        private readonly NumericoGiaSp _valor = new NumericoGiaSp("Valor", 15, scale: 2);

        /// <summary>
        /// Passes the record code "10" to the base class. The field initializers have already run
        /// before this body executes, so AddFields registers fully built field objects.
        /// </summary>
        public SaidasForaEstado(IDapiStore dapiStore)
            : base("10")
        {
            _dapiStore = dapiStore;
            AddFields();
        }

        /// <summary>
        /// Registers the fields in the same order as the numbered layout comments, 1 to 6.
        /// Reordering these calls would reorder the positions in each emitted line.
        /// </summary>
        private void AddFields()
        {
            AddField(_inscricaoEstadual); //1-IE
            AddField(_anoMesDia);//2-Ano(4)+Mês(2)+Dia(2) (Data final da apuração)
            AddField(_diaInical);//3-Dia inicial da apuração (2)
            AddField(_linha);//4-Tabela “Linha” que indica o Tipo de Operação da apuração (3)
            AddField(_coluna);//5-Tabela “Coluna”, que indica o Valor Fiscal (2)
            AddField(_valor);//6-Valor (Soma do Valor Fiscal- coluna X- da operação- linha Y- em reais sem pontos ou vírgulas (15 caracteres)
        }

        /// <summary>
        /// Runs two passes over the same movement list: per-row lines chosen by CFOP, then row-59
        /// totals chosen by the interstate filter. Each line is written only after all six field
        /// values are set, because the fields are shared between lines.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            // Materialized once because the list is enumerated many times: once per row-column
            // pair in the first pass and again in every totals column.
            var movimentos = _dapiStore.ObterMovimentosSaidas().ToList();
            // Seven rows, each paired with its CFOP set. Every row carries all ten columns, and
            // all ten columns of a row share the same CFOP set, so the column affects only which
            // amount is summed. Adding a row or column here means adding a matching enum value.
            // The totals pass reads only the column list of the first entry.
            var FilterTipoOreracaoSaidaForaEstado = new[] {
                new { TipoOperacao = TipoOreracaoSaidaForaEstado.VendasFora, Detalhamentos = new[] { new { TipoValor = ValorFiscalSaidaForaEstado.ValorContabil, Cfops = ForaDoEstadoSaidas(CfopsSaidasVendas) },  new { TipoValor = ValorFiscalSaidaForaEstado.BaseCalculo, Cfops = ForaDoEstadoSaidas(CfopsSaidasVendas) },  new { TipoValor = ValorFiscalSaidaForaEstado.ImpostoDebitado, Cfops = ForaDoEstadoSaidas(CfopsSaidasVendas) },  new { TipoValor = ValorFiscalSaidaForaEstado.Isentas, Cfops = ForaDoEstadoSaidas(CfopsSaidasVendas) },  new { TipoValor = ValorFiscalSaidaForaEstado.NaoTributadas, Cfops = ForaDoEstadoSaidas(CfopsSaidasVendas) },  new { TipoValor = ValorFiscalSaidaForaEstado.Reduzida, Cfops = ForaDoEstadoSaidas(CfopsSaidasVendas) },  new { TipoValor = ValorFiscalSaidaForaEstado.Diferidas, Cfops = ForaDoEstadoSaidas(CfopsSaidasVendas) },  new { TipoValor = ValorFiscalSaidaForaEstado.Suspensas, Cfops = ForaDoEstadoSaidas(CfopsSaidasVendas) },  new { TipoValor = ValorFiscalSaidaForaEstado.Substituicao, Cfops = ForaDoEstadoSaidas(CfopsSaidasVendas) },  new { TipoValor = ValorFiscalSaidaForaEstado.Outras, Cfops = ForaDoEstadoSaidas(CfopsSaidasVendas) }   } }    ,
                new { TipoOperacao = TipoOreracaoSaidaForaEstado.TransferenciaFora, Detalhamentos = new[] { new { TipoValor = ValorFiscalSaidaForaEstado.ValorContabil, Cfops = ForaDoEstadoSaidas(CfopsSaidasTransferencias) },  new { TipoValor = ValorFiscalSaidaForaEstado.BaseCalculo, Cfops = ForaDoEstadoSaidas(CfopsSaidasTransferencias) },  new { TipoValor = ValorFiscalSaidaForaEstado.ImpostoDebitado, Cfops = ForaDoEstadoSaidas(CfopsSaidasTransferencias) },  new { TipoValor = ValorFiscalSaidaForaEstado.Isentas, Cfops = ForaDoEstadoSaidas(CfopsSaidasTransferencias) },  new { TipoValor = ValorFiscalSaidaForaEstado.NaoTributadas, Cfops = ForaDoEstadoSaidas(CfopsSaidasTransferencias) },  new { TipoValor = ValorFiscalSaidaForaEstado.Reduzida, Cfops = ForaDoEstadoSaidas(CfopsSaidasTransferencias) },  new { TipoValor = ValorFiscalSaidaForaEstado.Diferidas, Cfops = ForaDoEstadoSaidas(CfopsSaidasTransferencias) },  new { TipoValor = ValorFiscalSaidaForaEstado.Suspensas, Cfops = ForaDoEstadoSaidas(CfopsSaidasTransferencias) },  new { TipoValor = ValorFiscalSaidaForaEstado.Substituicao, Cfops = ForaDoEstadoSaidas(CfopsSaidasTransferencias) },  new { TipoValor = ValorFiscalSaidaForaEstado.Outras, Cfops = ForaDoEstadoSaidas(CfopsSaidasTransferencias) }   } }    ,
                new { TipoOperacao = TipoOreracaoSaidaForaEstado.DevolucaoFora, Detalhamentos = new[] { new { TipoValor = ValorFiscalSaidaForaEstado.ValorContabil, Cfops = ForaDoEstadoSaidas(CfopsSaidasDevolucoes) },  new { TipoValor = ValorFiscalSaidaForaEstado.BaseCalculo, Cfops = ForaDoEstadoSaidas(CfopsSaidasDevolucoes) },  new { TipoValor = ValorFiscalSaidaForaEstado.ImpostoDebitado, Cfops = ForaDoEstadoSaidas(CfopsSaidasDevolucoes) },  new { TipoValor = ValorFiscalSaidaForaEstado.Isentas, Cfops = ForaDoEstadoSaidas(CfopsSaidasDevolucoes) },  new { TipoValor = ValorFiscalSaidaForaEstado.NaoTributadas, Cfops = ForaDoEstadoSaidas(CfopsSaidasDevolucoes) },  new { TipoValor = ValorFiscalSaidaForaEstado.Reduzida, Cfops = ForaDoEstadoSaidas(CfopsSaidasDevolucoes) },  new { TipoValor = ValorFiscalSaidaForaEstado.Diferidas, Cfops = ForaDoEstadoSaidas(CfopsSaidasDevolucoes) },  new { TipoValor = ValorFiscalSaidaForaEstado.Suspensas, Cfops = ForaDoEstadoSaidas(CfopsSaidasDevolucoes) },  new { TipoValor = ValorFiscalSaidaForaEstado.Substituicao, Cfops = ForaDoEstadoSaidas(CfopsSaidasDevolucoes) },  new { TipoValor = ValorFiscalSaidaForaEstado.Outras, Cfops = ForaDoEstadoSaidas(CfopsSaidasDevolucoes) }   } }    ,
                new { TipoOperacao = TipoOreracaoSaidaForaEstado.EnergiaEletricaFora, Detalhamentos = new[] { new { TipoValor = ValorFiscalSaidaForaEstado.ValorContabil, Cfops = ForaDoEstadoSaidas(CfopsSaidasEnergia) },  new { TipoValor = ValorFiscalSaidaForaEstado.BaseCalculo, Cfops = ForaDoEstadoSaidas(CfopsSaidasEnergia) },  new { TipoValor = ValorFiscalSaidaForaEstado.ImpostoDebitado, Cfops = ForaDoEstadoSaidas(CfopsSaidasEnergia) },  new { TipoValor = ValorFiscalSaidaForaEstado.Isentas, Cfops = ForaDoEstadoSaidas(CfopsSaidasEnergia) },  new { TipoValor = ValorFiscalSaidaForaEstado.NaoTributadas, Cfops = ForaDoEstadoSaidas(CfopsSaidasEnergia) },  new { TipoValor = ValorFiscalSaidaForaEstado.Reduzida, Cfops = ForaDoEstadoSaidas(CfopsSaidasEnergia) },  new { TipoValor = ValorFiscalSaidaForaEstado.Diferidas, Cfops = ForaDoEstadoSaidas(CfopsSaidasEnergia) },  new { TipoValor = ValorFiscalSaidaForaEstado.Suspensas, Cfops = ForaDoEstadoSaidas(CfopsSaidasEnergia) },  new { TipoValor = ValorFiscalSaidaForaEstado.Substituicao, Cfops = ForaDoEstadoSaidas(CfopsSaidasEnergia) },  new { TipoValor = ValorFiscalSaidaForaEstado.Outras, Cfops = ForaDoEstadoSaidas(CfopsSaidasEnergia) }   } }    ,
                new { TipoOperacao = TipoOreracaoSaidaForaEstado.ComunicacaoFora, Detalhamentos = new[] { new { TipoValor = ValorFiscalSaidaForaEstado.ValorContabil, Cfops = ForaDoEstadoSaidas(CfopsSaidasComunicacoes) },  new { TipoValor = ValorFiscalSaidaForaEstado.BaseCalculo, Cfops = ForaDoEstadoSaidas(CfopsSaidasComunicacoes) },  new { TipoValor = ValorFiscalSaidaForaEstado.ImpostoDebitado, Cfops = ForaDoEstadoSaidas(CfopsSaidasComunicacoes) },  new { TipoValor = ValorFiscalSaidaForaEstado.Isentas, Cfops = ForaDoEstadoSaidas(CfopsSaidasComunicacoes) },  new { TipoValor = ValorFiscalSaidaForaEstado.NaoTributadas, Cfops = ForaDoEstadoSaidas(CfopsSaidasComunicacoes) },  new { TipoValor = ValorFiscalSaidaForaEstado.Reduzida, Cfops = ForaDoEstadoSaidas(CfopsSaidasComunicacoes) },  new { TipoValor = ValorFiscalSaidaForaEstado.Diferidas, Cfops = ForaDoEstadoSaidas(CfopsSaidasComunicacoes) },  new { TipoValor = ValorFiscalSaidaForaEstado.Suspensas, Cfops = ForaDoEstadoSaidas(CfopsSaidasComunicacoes) },  new { TipoValor = ValorFiscalSaidaForaEstado.Substituicao, Cfops = ForaDoEstadoSaidas(CfopsSaidasComunicacoes) },  new { TipoValor = ValorFiscalSaidaForaEstado.Outras, Cfops = ForaDoEstadoSaidas(CfopsSaidasComunicacoes) }   } }    ,
                new { TipoOperacao = TipoOreracaoSaidaForaEstado.TransporteFora, Detalhamentos = new[] { new { TipoValor = ValorFiscalSaidaForaEstado.ValorContabil, Cfops = ForaDoEstadoSaidas(CfopsSaidasTransportes) },  new { TipoValor = ValorFiscalSaidaForaEstado.BaseCalculo, Cfops = ForaDoEstadoSaidas(CfopsSaidasTransportes) },  new { TipoValor = ValorFiscalSaidaForaEstado.ImpostoDebitado, Cfops = ForaDoEstadoSaidas(CfopsSaidasTransportes) },  new { TipoValor = ValorFiscalSaidaForaEstado.Isentas, Cfops = ForaDoEstadoSaidas(CfopsSaidasTransportes) },  new { TipoValor = ValorFiscalSaidaForaEstado.NaoTributadas, Cfops = ForaDoEstadoSaidas(CfopsSaidasTransportes) },  new { TipoValor = ValorFiscalSaidaForaEstado.Reduzida, Cfops = ForaDoEstadoSaidas(CfopsSaidasTransportes) },  new { TipoValor = ValorFiscalSaidaForaEstado.Diferidas, Cfops = ForaDoEstadoSaidas(CfopsSaidasTransportes) },  new { TipoValor = ValorFiscalSaidaForaEstado.Suspensas, Cfops = ForaDoEstadoSaidas(CfopsSaidasTransportes) },  new { TipoValor = ValorFiscalSaidaForaEstado.Substituicao, Cfops = ForaDoEstadoSaidas(CfopsSaidasTransportes) },  new { TipoValor = ValorFiscalSaidaForaEstado.Outras, Cfops = ForaDoEstadoSaidas(CfopsSaidasTransportes) }   } }    ,
                new { TipoOperacao = TipoOreracaoSaidaForaEstado.OutrasFora, Detalhamentos = new[] { new { TipoValor = ValorFiscalSaidaForaEstado.ValorContabil, Cfops = ForaDoEstadoSaidas(CfopsSaidasOutras) },  new { TipoValor = ValorFiscalSaidaForaEstado.BaseCalculo, Cfops = ForaDoEstadoSaidas(CfopsSaidasOutras) },  new { TipoValor = ValorFiscalSaidaForaEstado.ImpostoDebitado, Cfops = ForaDoEstadoSaidas(CfopsSaidasOutras) },  new { TipoValor = ValorFiscalSaidaForaEstado.Isentas, Cfops = ForaDoEstadoSaidas(CfopsSaidasOutras) },  new { TipoValor = ValorFiscalSaidaForaEstado.NaoTributadas, Cfops = ForaDoEstadoSaidas(CfopsSaidasOutras) },  new { TipoValor = ValorFiscalSaidaForaEstado.Reduzida, Cfops = ForaDoEstadoSaidas(CfopsSaidasOutras) },  new { TipoValor = ValorFiscalSaidaForaEstado.Diferidas, Cfops = ForaDoEstadoSaidas(CfopsSaidasOutras) },  new { TipoValor = ValorFiscalSaidaForaEstado.Suspensas, Cfops = ForaDoEstadoSaidas(CfopsSaidasOutras) },  new { TipoValor = ValorFiscalSaidaForaEstado.Substituicao, Cfops = ForaDoEstadoSaidas(CfopsSaidasOutras) },  new { TipoValor = ValorFiscalSaidaForaEstado.Outras, Cfops = ForaDoEstadoSaidas(CfopsSaidasOutras) }   } }    };

            // The entity supplies the IE written on every line.
            var e = _dapiStore.Entidade;

            // The nesting fixes the output order: row 52 columns 1 to 10, then row 53 columns 1 to
            // 10, and so on through row 58.
            foreach (var tipoOreracaoSaidaForaEstado in FilterTipoOreracaoSaidaForaEstado)
                foreach (var detalhamento in tipoOreracaoSaidaForaEstado.Detalhamentos)
                {
                    // Listed because it is checked for emptiness and then summed again in the
                    // switch.
                    var movmentosByCfops = movimentos.SomenteComCfops(detalhamento.Cfops).ToList();

                    // A row-column pair with no movement in its CFOP set produces no line at all.
                    // A row whose CFOP set matches nothing therefore contributes nothing to the
                    // file.
                    if (movmentosByCfops.IsEmpty())
                        continue;
                    // The IE and both dates are the same for every line of a call, but they are
                    // written here together with the row and column so the field buffer is
                    // complete before AppendLine.
                    _inscricaoEstadual.Value = e.IE.NoSimbols();
                    _anoMesDia.Value = _dapiStore.DataFinal;
                    _diaInical.Value = _dapiStore.DataInicio;
                    _linha.Value = tipoOreracaoSaidaForaEstado.TipoOperacao;
                    _coluna.Value = detalhamento.TipoValor;
                    // Computed for every column but assigned only in the Diferidas case. It sums
                    // ValorIcmsOutras over movements whose CST ends with any entry of
                    // CstDifereridas.
                    var diferidos = movmentosByCfops.Where(c => CstDifereridas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcmsOutras);

                    // Worked example: two matched movements with ValorContabil 100.00 and 50.00
                    // give 150.00 in column 1. Columns 1 to 3 sum the whole CFOP subset. Columns 4
                    // to 6 sum ValorIcsmIsentas over a CST-filtered subset, and columns 7 to 10
                    // sum ValorIcmsOutras. A CST-filtered subset can be empty even when the CFOP
                    // subset is not, and then the line is still written with 0, since a LINQ Sum
                    // over no items is zero.
                    switch (detalhamento.TipoValor)
                    {
                        case ValorFiscalSaidaForaEstado.ValorContabil:
                            _valor.Value = movmentosByCfops.Sum(c => c.ValorContabil);
                            break;
                        case ValorFiscalSaidaForaEstado.BaseCalculo:
                            _valor.Value = movmentosByCfops.Sum(c => c.BaseIcms);
                            break;
                        case ValorFiscalSaidaForaEstado.ImpostoDebitado:
                            _valor.Value = movmentosByCfops.Sum(c => c.ValorIcms);
                            break;
                        case ValorFiscalSaidaForaEstado.Isentas:
                            // CST matching compares suffixes: a CST counts if it ends with any
                            // listed entry. GetEmptyIfNull is applied first so that EndsWith is
                            // never called on a null CST.
                            _valor.Value = movmentosByCfops.Where(c => CstIsentas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcsmIsentas);
                            break;
                        case ValorFiscalSaidaForaEstado.NaoTributadas:
                            // Unlike Isentas and Reduzida, this is a complement filter. It keeps
                            // movements whose CST ends with none of the CstIsencaoReducao entries,
                            // including movements with no CST.
                            _valor.Value = movmentosByCfops.Where(c => !CstIsencaoReducao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcsmIsentas);
                            break;
                        case ValorFiscalSaidaForaEstado.Reduzida:
                            // Uses the same amount as Isentas but a different CST list, so one
                            // movement can contribute to both columns only if its CST ends with an
                            // entry found in both lists.
                            _valor.Value = movmentosByCfops.Where(c => CstReducao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcsmIsentas);
                            break;
                        case ValorFiscalSaidaForaEstado.Diferidas:
                            _valor.Value = diferidos;
                            break;
                        case ValorFiscalSaidaForaEstado.Suspensas:
                            // Suspensas and Substituicao each keep only CSTs ending in their own
                            // list, while Outras takes the complement of the combined list.
                            _valor.Value = movmentosByCfops.Where(c => CstSuspensas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcmsOutras);
                            break;
                        case ValorFiscalSaidaForaEstado.Substituicao:
                            _valor.Value = movmentosByCfops.Where(c => CstSubstituicao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcmsOutras);
                            break;
                        case ValorFiscalSaidaForaEstado.Outras:
                            // Complement filter: keeps movements whose CST ends with none of the
                            // CstSuspensaoDiferimentoSubstituicaoTributaria entries, and sums
                            // their ValorIcmsOutras.
                            _valor.Value = movmentosByCfops.Where(c => !CstSuspensaoDiferimentoSubstituicaoTributaria.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcmsOutras);
                            break;
                    }
                    // Emits the line for this row-column pair from the values just set. The next
                    // iteration overwrites those values.
                    AppendLine(stringBuilder);
                }

            // The first table entry (the VendasFora row) is taken only for its ten column codes.
            // Its CFOP sets are not used in the totals pass.
            var filterTotalizadorFora = FilterTipoOreracaoSaidaForaEstado.FirstOrDefault();
            if (filterTotalizadorFora != null)
                foreach (var detalhamento in filterTotalizadorFora.Detalhamentos)
                {
                    // The check does not depend on the column, so either all ten total lines are
                    // written or none are. Totals are skipped only when the store returned no
                    // outgoing movements at all.
                    if (movimentos.IsEmpty())
                        continue;
                    // Same buffer refill as in the first pass, with the row fixed to 59.
                    _inscricaoEstadual.Value = e.IE.NoSimbols();
                    _anoMesDia.Value = _dapiStore.DataFinal;
                    _diaInical.Value = _dapiStore.DataInicio;
                    // Every total line carries row code 59, whatever row the borrowed column list
                    // came from.
                    _linha.Value = TipoOreracaoSaidaForaEstado.TotalizadorFora;
                    _coluna.Value = detalhamento.TipoValor;
                    // Totals select movements with SomenteSaidasInterestaduais instead of the
                    // per-row CFOP sets, so row 59 is not computed by adding up rows 52 to 58.
                    var diferidos = movimentos.Where(c => CstDifereridas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteSaidasInterestaduais().Sum(c => c.ValorIcmsOutras);

                    switch (detalhamento.TipoValor)
                    {
                        case ValorFiscalSaidaForaEstado.ValorContabil:
                            // If movements exist but none pass the interstate filter, each total
                            // line is still written with 0.
                            _valor.Value = movimentos.SomenteSaidasInterestaduais().Sum(c => c.ValorContabil);
                            break;
                        case ValorFiscalSaidaForaEstado.BaseCalculo:
                            _valor.Value = movimentos.SomenteSaidasInterestaduais().Sum(c => c.BaseIcms);
                            break;
                        case ValorFiscalSaidaForaEstado.ImpostoDebitado:
                            _valor.Value = movimentos.SomenteSaidasInterestaduais().Sum(c => c.ValorIcms);
                            break;
                        case ValorFiscalSaidaForaEstado.Isentas:
                            // Same CST suffix rule and amount as the per-row Isentas column,
                            // applied to the whole movement list and then narrowed to interstate
                            // outgoing movements.
                            _valor.Value = movimentos.Where(c => CstIsentas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteSaidasInterestaduais().Sum(c => c.ValorIcsmIsentas);
                            break;
                        case ValorFiscalSaidaForaEstado.NaoTributadas:
                            // Complement filter, as in the per-row pass: it keeps CSTs ending in
                            // no CstIsencaoReducao entry before applying the interstate filter.
                            _valor.Value = movimentos.Where(c => !CstIsencaoReducao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteSaidasInterestaduais().Sum(c => c.ValorIcsmIsentas);
                            break;
                        case ValorFiscalSaidaForaEstado.Reduzida:
                            _valor.Value = movimentos.Where(c => CstReducao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteSaidasInterestaduais().Sum(c => c.ValorIcsmIsentas);
                            break;
                        case ValorFiscalSaidaForaEstado.Diferidas:
                            _valor.Value = diferidos;
                            break;
                        case ValorFiscalSaidaForaEstado.Suspensas:
                            _valor.Value = movimentos.Where(c => CstSuspensas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteSaidasInterestaduais().Sum(c => c.ValorIcmsOutras);
                            break;
                        case ValorFiscalSaidaForaEstado.Substituicao:
                            _valor.Value = movimentos.Where(c => CstSubstituicao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteSaidasInterestaduais().Sum(c => c.ValorIcmsOutras);
                            break;
                        case ValorFiscalSaidaForaEstado.Outras:
                            // Complement of the combined suspension, deferral and substitution
                            // list, restricted to interstate movements, summing ValorIcmsOutras.
                            _valor.Value = movimentos.Where(c => !CstSuspensaoDiferimentoSubstituicaoTributaria.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteSaidasInterestaduais().Sum(c => c.ValorIcmsOutras);
                            break;
                    }
                    // Writes one total line per column, in column order 1 to 10.
                    AppendLine(stringBuilder);
                }
        }

        /// <summary>
        /// The movement-list overload required by IRegistroMovimentoGia always throws
        /// NotSupportedException, so this record can only be produced through
        /// Append(IStringBuilder), which reads its movements from the store.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            throw new NotSupportedException();
        }
    }
}
