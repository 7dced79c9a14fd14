/*
 * Builds the DAPI lines for outgoing movements within the state. Append reads the outgoing
 * movements from the IDapiStore once. For each of seven operation groups it keeps the movements
 * whose CFOP is in that group's in-state list, then reduces them to one amount per value column,
 * using CST endings where a column needs them, and writes one line per column. Ten totals lines
 * are written afterwards from all internal outgoing movements. Six field objects are reused for
 * every line: each line sets all of them and then calls AppendLine, so they are state shared
 * between the assignment steps and the write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DAPI.Settings;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DAPI
{
    /// <summary>
    /// The field objects are created once per instance and overwritten for every line, so an
    /// instance builds one line at a time and two Append calls on the same instance must not run at
    /// once.
    /// </summary>
    public class SaidasDentroEstado : RegistroDapi, IRegistroMovimentoGia {
        /// <summary>
        /// The only source of data for Append: the outgoing movements, the company (Entidade) and
        /// the period's start and end dates are all read through it.
        /// </summary>
        private readonly IDapiStore _dapiStore;
        /// <summary>
        /// Filled on every line from the company's IE with NoSimbols applied.
        /// </summary>
        private readonly AlphaDapiZerosAEsquerda _inscricaoEstadual = new AlphaDapiZerosAEsquerda("InscricaoEstadual", 13);
        private readonly NumericoDataGiaSp _anoMesDia = new NumericoDataGiaSp("AnoMesDiaReferencia", true, 8);
        private readonly NumericoDia _diaInical = new NumericoDia("DiaInicialReferencia");
        private readonly NumericoCodigoIdentificacaoDmaBa _linha = new NumericoCodigoIdentificacaoDmaBa("Linha", 3);
        private readonly NumericoCodigoIdentificacaoDmaBa _coluna = new NumericoCodigoIdentificacaoDmaBa("Coluna", 2);
        private readonly NumericoGiaSp _valor = new NumericoGiaSp("Valor", 15, true, true, 2);

        /// <summary>
        /// Row codes. Each member's number is the row written through _linha. TotalizadorDentro
        /// (51) is used only by the totals loop and never appears in the detalhamentos table.
        /// </summary>
        public enum TipoOperacaoSaidaDentroEstado {
            VendasDentro = 44,
            TransferenciaDentro = 45,
            DevolucaoDentro = 46,
            EnergiaEletricaDentro = 47,
            ComunicacaoDentro = 48,
            TransporteDentro = 49,
            OutrasDentro = 50,
            TotalizadorDentro = 51
        }

        /// <summary>
        /// Column codes. ValorContabil is 1 and the rest follow implicitly, so BaseCalculo is 2,
        /// ImpostoDebitado 3 and Outras 10. The member is written through _coluna and also selects
        /// the switch branch that computes the amount.
        /// </summary>
        public enum ValorFiscalSaidaDentroEstado
        {
            ValorContabil = 1,
            BaseCalculo,
            ImpostoDebitado,
            Isentas,
            NaoTributadas,
            Reduzida,
            Diferidas,
            Suspensas,
            Substituicao,
            Outras
        }

        /// <summary>
        /// Only keeps the store and registers the fields; the store is not read until Append runs.
        /// </summary>
        public SaidasDentroEstado(IDapiStore dapiStore)
            : base("10")
        {
            _dapiStore = dapiStore;
            AddFields();
        }

        /// <summary>
        /// Registers the six fields with the base record in this sequence: inscrição, date, initial
        /// day, row, column, value.
        /// </summary>
        private void AddFields() {
            AddField(_inscricaoEstadual);
            AddField(_anoMesDia);
            AddField(_diaInical);
            AddField(_linha);
            AddField(_coluna);
            AddField(_valor);
        }

        /// <summary>
        /// Writes at most 7 × 10 = 70 group lines plus 10 totals lines, 80 in all. A group with no
        /// matching movements writes none, and with no outgoing movements at all nothing is
        /// written.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder) {
            // ToList materializes the outgoing movements once, so the seventy per-entry filters
            // and the totals below all query the same list instead of calling the store again.
            List<Movimento> movimentosSaidas = _dapiStore.ObterMovimentosSaidas().ToList();


            // Table of seven groups, each with the same ten columns in enum order. Within a group
            // every column uses the same CFOP list, built by DentroDoEstadoSaidas from that
            // group's constant. Because all ten entries share the list, a group writes either all
            // ten of its lines or none. A new group needs its own enum member and a block here
            // with all ten columns.
            var detalhamentos = new[] {
                new {
                    // The order of the groups here is the order their lines are written: sales,
                    // transfers, returns, energy, communication, transport, others.
                    TipoOperacao = TipoOperacaoSaidaDentroEstado.VendasDentro,
                    Detalhamentos = new [] {
                        new {TipoValor = ValorFiscalSaidaDentroEstado.ValorContabil, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasVendas)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.BaseCalculo, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasVendas)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.ImpostoDebitado, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasVendas)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Isentas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasVendas)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.NaoTributadas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasVendas)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Reduzida, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasVendas)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Diferidas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasVendas)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Suspensas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasVendas)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Substituicao, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasVendas)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Outras, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasVendas)}
                    }
                },
                new {
                    TipoOperacao = TipoOperacaoSaidaDentroEstado.TransferenciaDentro,
                    Detalhamentos = new [] {
                        new {TipoValor = ValorFiscalSaidaDentroEstado.ValorContabil, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasTransferencias)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.BaseCalculo, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasTransferencias)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.ImpostoDebitado, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasTransferencias)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Isentas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasTransferencias)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.NaoTributadas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasTransferencias)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Reduzida, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasTransferencias)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Diferidas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasTransferencias)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Suspensas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasTransferencias)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Substituicao, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasTransferencias)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Outras, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasTransferencias)}
                    }
                },
                new {
                    TipoOperacao = TipoOperacaoSaidaDentroEstado.DevolucaoDentro,
                    Detalhamentos = new [] {
                        new {TipoValor = ValorFiscalSaidaDentroEstado.ValorContabil, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasDevolucoes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.BaseCalculo, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasDevolucoes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.ImpostoDebitado, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasDevolucoes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Isentas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasDevolucoes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.NaoTributadas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasDevolucoes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Reduzida, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasDevolucoes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Diferidas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasDevolucoes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Suspensas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasDevolucoes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Substituicao, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasDevolucoes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Outras, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasDevolucoes)}
                    }
                },
                new {
                    TipoOperacao = TipoOperacaoSaidaDentroEstado.EnergiaEletricaDentro,
                    Detalhamentos = new [] {
                        new {TipoValor = ValorFiscalSaidaDentroEstado.ValorContabil, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasEnergia)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.BaseCalculo, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasEnergia)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.ImpostoDebitado, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasEnergia)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Isentas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasEnergia)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.NaoTributadas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasEnergia)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Reduzida, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasEnergia)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Diferidas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasEnergia)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Suspensas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasEnergia)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Substituicao, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasEnergia)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Outras, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasEnergia)}
                    }
                },
                new {
                    TipoOperacao = TipoOperacaoSaidaDentroEstado.ComunicacaoDentro,
                    Detalhamentos = new [] {
                        new {TipoValor = ValorFiscalSaidaDentroEstado.ValorContabil, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasComunicacoes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.BaseCalculo, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasComunicacoes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.ImpostoDebitado, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasComunicacoes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Isentas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasComunicacoes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.NaoTributadas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasComunicacoes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Reduzida, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasComunicacoes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Diferidas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasComunicacoes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Suspensas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasComunicacoes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Substituicao, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasComunicacoes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Outras, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasComunicacoes)}
                    }
                },
                new {
                    TipoOperacao = TipoOperacaoSaidaDentroEstado.TransporteDentro,
                    Detalhamentos = new [] {
                        new {TipoValor = ValorFiscalSaidaDentroEstado.ValorContabil, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasTransportes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.BaseCalculo, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasTransportes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.ImpostoDebitado, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasTransportes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Isentas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasTransportes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.NaoTributadas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasTransportes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Reduzida, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasTransportes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Diferidas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasTransportes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Suspensas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasTransportes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Substituicao, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasTransportes)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Outras, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasTransportes)}
                    }
                },
                new {
                    TipoOperacao = TipoOperacaoSaidaDentroEstado.OutrasDentro,
                    Detalhamentos = new [] {
                        new {TipoValor = ValorFiscalSaidaDentroEstado.ValorContabil, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasOutras)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.BaseCalculo, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasOutras)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.ImpostoDebitado, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasOutras)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Isentas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasOutras)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.NaoTributadas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasOutras)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Reduzida, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasOutras)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Diferidas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasOutras)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Suspensas, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasOutras)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Substituicao, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasOutras)},
                        new {TipoValor = ValorFiscalSaidaDentroEstado.Outras, Cfops = ConstantesDapi.DentroDoEstadoSaidas(ConstantesDapi.CfopsSaidasOutras)}
                    }
                }
            };
            
            // Read once and reused; its IE fills the first field of every line, totals included.
            Entidade empresa = _dapiStore.Entidade;

            // The outer loop runs over the groups and the inner loop over the columns. Each line
            // is fully set and written before the next one starts, because the same field objects
            // are reused.
            foreach (var agrupamento in detalhamentos) {
                // Marks the start of this group with LogMemory; the matching end call comes after
                // the inner loop.
                LogMemory($"Inicio [{agrupamento.TipoOperacao}]");

                // Ten iterations per group, one per column entry in the table.
                foreach (var detalhamento in agrupamento.Detalhamentos) {
                    // Keeps the movements SomenteComCfops returns for this entry's CFOP list.
                    // ToList lets the emptiness test, the deferred-value sum and the branch sum
                    // below enumerate one list.
                    List<Movimento> movimentosOrigem = movimentosSaidas.SomenteComCfops(detalhamento.Cfops).ToList();

                    // No line is written for a column without movements. A column whose movements
                    // exist but sum to zero still writes a line with zero.
                    if (movimentosOrigem.IsEmpty())
                        continue;

                    // All six fields are set again here because they still hold the previous
                    // line's values; leaving one out would carry that value into this line.
                    _inscricaoEstadual.Value = empresa.IE.NoSimbols();
                    _anoMesDia.Value = _dapiStore.DataFinal;
                    _diaInical.Value = _dapiStore.DataInicio;
                    // The row comes from the group and the column from the entry. For example, the
                    // transfers group's ImpostoDebitado entry gives row 45 and column 3.
                    _linha.Value = agrupamento.TipoOperacao;
                    _coluna.Value = detalhamento.TipoValor;
                    // Sum of ValorIcmsOutras over movements whose CST string ends with any code in
                    // CstDifereridas. It is computed for every column, but only the Diferidas
                    // branch uses it. EndsWith compares only the end, so a list entry "0" would
                    // match both "000" and "090".
                    var valorDisaferidas =
                        movimentosOrigem
                            .Where(
                                c => ConstantesDapi.CstDifereridas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                            .Sum(c => c.ValorIcmsOutras);

                    // Each column picks which amount to sum and which CST filter to apply.
                    // ValorContabil, BaseIcms and ValorIcms take every movement; Isentas,
                    // NaoTributadas and Reduzida sum ValorIcsmIsentas; Diferidas, Suspensas,
                    // Substituicao and Outras sum ValorIcmsOutras. An enum value with no case here
                    // would leave _valor holding the previous line's amount.
                    switch (detalhamento.TipoValor) {
                        // Like BaseCalculo and ImpostoDebitado below, this sums over all of the
                        // entry's movements without any CST filter.
                        case ValorFiscalSaidaDentroEstado.ValorContabil:
                            _valor.Value = movimentosOrigem.Sum(c => c.ValorContabil);
                                break;
                        case ValorFiscalSaidaDentroEstado.BaseCalculo:
                            _valor.Value = movimentosOrigem.Sum(c => c.BaseIcms);
                            break;
                        case ValorFiscalSaidaDentroEstado.ImpostoDebitado:
                            _valor.Value = movimentosOrigem.Sum(c => c.ValorIcms);
                            break;
                        // Only movements whose CST ends with a CstIsentas code are counted.
                        case ValorFiscalSaidaDentroEstado.Isentas:
                            _valor.Value = movimentosOrigem
                                 .Where(c => ConstantesDapi.CstIsentas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                                 .Sum(c => c.ValorIcsmIsentas);
                            break;
                        // This filter is negated: it sums every movement whose CST ends with none
                        // of the CstIsencaoReducao codes, so the result is what remains after
                        // excluding matches, not a list of matches.
                        case ValorFiscalSaidaDentroEstado.NaoTributadas:
                            _valor.Value = movimentosOrigem
                                 .Where(c => !ConstantesDapi.CstIsencaoReducao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                                 .Sum(c => c.ValorIcsmIsentas);
                            break;
                        // Sums the same ValorIcsmIsentas property as the two columns above,
                        // restricted to CSTs ending with a CstReducao code.
                        case ValorFiscalSaidaDentroEstado.Reduzida:
                            _valor.Value = movimentosOrigem
                                 .Where(c => ConstantesDapi.CstReducao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                                 .Sum(c => c.ValorIcsmIsentas);
                            break;
                            // Uses the value computed before the switch.
                            case ValorFiscalSaidaDentroEstado.Diferidas:
                                _valor.Value = valorDisaferidas;
                                break;
                           // Sums ValorIcmsOutras over the movements whose CST ends with a
                           // CstSuspensas code.
                           case  ValorFiscalSaidaDentroEstado.Suspensas:
                               _valor.Value = movimentosOrigem
                                    .Where(c => ConstantesDapi.CstSuspensas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                                    .Sum(c => c.ValorIcmsOutras);
                            break;
                        // Same shape as Suspensas, using the CstSubstituicao list.
                        case ValorFiscalSaidaDentroEstado.Substituicao:
                            _valor.Value = movimentosOrigem
                                 .Where(c => ConstantesDapi.CstSubstituicao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                                 .Sum(c => c.ValorIcmsOutras);
                            break;
                            // Negated like NaoTributadas: it counts ValorIcmsOutras for every
                            // movement whose CST ends with none of the
                            // CstSuspensaoDiferimentoSubstituicaoTributaria codes.
                            case ValorFiscalSaidaDentroEstado.Outras:
                                _valor.Value = movimentosOrigem
                                   .Where(c => !ConstantesDapi.CstSuspensaoDiferimentoSubstituicaoTributaria.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                                   .Sum(c => c.ValorIcmsOutras);
                            break;
                    }

                    // Writes the line from the six fields as they are currently set.
                    AppendLine(stringBuilder);
                }
                
                // End marker for the group, reached even when all of its columns were skipped.
                LogMemory($"Fim [{agrupamento.TipoOperacao}]");
            }

            // The totals reuse the first group's entries only for their ten TipoValor members in
            // order; the CFOP lists of those entries are not read below. The array has seven
            // elements, so FirstOrDefault returns the sales group here.
            var totalizador = detalhamentos.FirstOrDefault();

            // Without braces, the if governs the whole foreach.
            if (totalizador != null)
            foreach (var detalhamento in totalizador.Detalhamentos) {
                
                // The check does not depend on the column. With no outgoing movements all ten
                // totals are skipped; otherwise all ten are written.
                if (movimentosSaidas.IsEmpty())
                    continue;

                // The same six fields are set as in the group loop, with the row fixed at
                // TotalizadorDentro (51).
                _inscricaoEstadual.Value = empresa.IE.NoSimbols();
                _anoMesDia.Value = _dapiStore.DataFinal;
                _diaInical.Value = _dapiStore.DataInicio;
                _linha.Value = TipoOperacaoSaidaDentroEstado.TotalizadorDentro;
                _coluna.Value = detalhamento.TipoValor;
                // Unlike the group lines, the totals select from all outgoing movements through
                // SomenteSaidasInternas rather than by CFOP list, applied after the CST filter. A
                // total is therefore computed on its own and matches the sum of the seven group
                // lines only when both selections pick the same movements.
                var valorDisaferidas =
                    movimentosSaidas.Where(
                            c => ConstantesDapi.CstDifereridas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                        .SomenteSaidasInternas().Sum(c => c.ValorIcmsOutras);

                // The branches mirror the group switch, with the same amount properties and the
                // same CST lists per column, and SomenteSaidasInternas added to each.
                switch (detalhamento.TipoValor) {
                    case ValorFiscalSaidaDentroEstado.ValorContabil:
                        // The first three columns filter by SomenteSaidasInternas alone, with no
                        // CST test.
                        _valor.Value = movimentosSaidas.SomenteSaidasInternas().Sum(c => c.ValorContabil);
                        break;
                    case ValorFiscalSaidaDentroEstado.BaseCalculo:
                        _valor.Value = movimentosSaidas.SomenteSaidasInternas().Sum(c => c.BaseIcms);
                        break;
                    case ValorFiscalSaidaDentroEstado.ImpostoDebitado:
                        _valor.Value = movimentosSaidas.SomenteSaidasInternas().Sum(c => c.ValorIcms);
                        break;
                    case ValorFiscalSaidaDentroEstado.Isentas:
                        _valor.Value = movimentosSaidas
                             .Where(c => ConstantesDapi.CstIsentas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                             .SomenteSaidasInternas()
                             .Sum(c => c.ValorIcsmIsentas);
                        break;
                    // Negated as in the group loop: the CST filter removes the matches, and
                    // SomenteSaidasInternas then narrows what remains.
                    case ValorFiscalSaidaDentroEstado.NaoTributadas:
                        _valor.Value = movimentosSaidas
                             .Where(c => !ConstantesDapi.CstIsencaoReducao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                             .SomenteSaidasInternas()
                             .Sum(c => c.ValorIcsmIsentas);
                        break;
                    case ValorFiscalSaidaDentroEstado.Reduzida:
                        _valor.Value = movimentosSaidas
                             .Where(c => ConstantesDapi.CstReducao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                             .SomenteSaidasInternas()
                             .Sum(c => c.ValorIcsmIsentas);
                        break;
                    // Uses valorDisaferidas, computed above with the same SomenteSaidasInternas
                    // selection.
                    case ValorFiscalSaidaDentroEstado.Diferidas:
                        _valor.Value = valorDisaferidas;
                        break;
                    case ValorFiscalSaidaDentroEstado.Suspensas:
                        _valor.Value = movimentosSaidas
                             .Where(c => ConstantesDapi.CstSuspensas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                             .SomenteSaidasInternas()
                             .Sum(c => c.ValorIcmsOutras);
                        break;
                    case ValorFiscalSaidaDentroEstado.Substituicao:
                        _valor.Value = movimentosSaidas
                             .Where(c => ConstantesDapi.CstSubstituicao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                             .SomenteSaidasInternas()
                             .Sum(c => c.ValorIcmsOutras);
                        break;
                    // Excludes CSTs ending with any CstSuspensaoDiferimentoSubstituicaoTributaria
                    // code, then sums ValorIcmsOutras of the internal outgoing movements that
                    // remain.
                    case ValorFiscalSaidaDentroEstado.Outras:
                        _valor.Value = movimentosSaidas
                            .Where(c => !ConstantesDapi.CstSuspensaoDiferimentoSubstituicaoTributaria.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                             .SomenteSaidasInternas()
                             .Sum(c => c.ValorIcmsOutras);
                        break;
                }

                // The ten totals lines follow the group lines, one per column in enum order.
                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// The IRegistroMovimentoGia overload ignores the given movement list and always throws
        /// NotSupportedException. Output for this record comes only from Append(IStringBuilder),
        /// which reads its movements from the store.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos) {
            throw new NotSupportedException();
        }
    }
}
