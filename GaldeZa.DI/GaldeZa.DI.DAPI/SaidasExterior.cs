/*
 * Writes the DAPI lines for exits abroad. For each of four operation kinds and ten fiscal value
 * columns, it filters the store's exit movements and emits one line per cell that has movements,
 * then emits a totals row built from all exterior exits. The constructor registers six field
 * objects with the base record. Append reuses those objects, overwriting their values before every
 * AppendLine call, so each line carries only what was set just before it. The operation kind and
 * value column go into the Linha and Coluna fields as enum values, and a switch on the column
 * picks which amount is summed and which CST filter applies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DAPI.Settings;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Settings;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DAPI
{
    /// <summary>
    /// The constructor passes "10" to the base. Implementing IRegistroMovimentoGia brings in the
    /// two-argument Append, which this class does not support.
    /// </summary>
    public class SaidasExterior : RegistroDapi, IRegistroMovimentoGia
    {
        /// <summary>
        /// Supplies the exit movements, the declaring entity and the period dates. It is set once
        /// in the constructor and read again on every Append, so the output reflects the store's
        /// contents at call time.
        /// </summary>
        private readonly IDapiStore _dapiStore;
        #region Campos

        /// <summary>
        /// Width 13. Receives the entity's IE after NoSimbols, rewritten on every line.
        /// </summary>
        readonly AlphaDapiZerosAEsquerda _inscricaoEstadual = new AlphaDapiZerosAEsquerda("InscricaoEstadual", 13);
        readonly NumericoDataGiaSp _anoMesDia = new NumericoDataGiaSp("AnoMesDiaReferencia", true);
        readonly NumericoDia _diaInical = new NumericoDia("DiaInicialReferencia", true);
        /// <summary>
        /// Width 3, so it holds the operation values 60 to 64, for example 60 for VendasExterior.
        /// </summary>
        readonly NumericoCodigoIdentificacaoDmaBa _linha = new NumericoCodigoIdentificacaoDmaBa("Linha", 3, true);
        /// <summary>
        /// Width 2, so it holds the value-column numbers 1 to 10, for example 10 for Outras.
        /// </summary>
        readonly NumericoCodigoIdentificacaoDmaBa _coluna = new NumericoCodigoIdentificacaoDmaBa("Coluna", 2, true);
        /// <summary>
        /// Width 15 with scale 2; it receives the decimal sum selected by the column switch in
        /// Append.
        /// </summary>
        readonly NumericoGiaSp _valor = new NumericoGiaSp("Valor", 15, true, scale: 2);

        #endregion Campos

        /// <summary>
        /// Each value is written directly into the three-digit Linha field. Values 60 to 63 come
        /// from the CFOP table in Append; 64 is used only by the totals section.
        /// </summary>
        public enum TipoOreracaoSaidaExterior
        {
            /// <summary>
            /// Vendas realizadas para o exterior – CFOP de faixa 7000, código de operação fiscal prot.233
            /// </summary>
            VendasExterior = 60,
            /// <summary>
            /// Devolução de mercadoria recebida do exterior – CFOP de faixa 7.200, código de operação fiscal prot.233
            /// subcódigo 08
            /// </summary>
            DevolucaoExterior = 61,
            /// <summary>
            /// Prestação de Serviços de Comunicação e Transporte p/ o Exterior
            /// </summary>
            ComunicacaoExterior = 62,
            /// <summary>
            /// Outras saídas ao exterior
            /// </summary>
            OutrasExterior = 63,
            /// <summary>
            /// Total de saídas ao exterior
            /// </summary>
            TotalizadorExterior = 64
        }

        /// <summary>
        /// Each value is written directly into the two-digit Coluna field. Every operation row
        /// yields up to ten lines, in the order the details are listed in Append, from
        /// ValorContabil (1) to Outras (10).
        /// </summary>
        public enum ValorFiscalExterior
        {
            /// <summary>
            /// O VALOR CONTÁBIL corresponde ao valor total de cada nota fiscal, incluindo todos os seus encargos (despesas
            /// acessórias, seguros, frete, e ipi, se incluso na nota).
            /// </summary>
            ValorContabil = 1,
            /// <summary>
            /// A BASE DE CÁLCULO ICMS corresponde ao valor da mercadoria descrita nos documentos ﬁscais excetuando o
            /// valor do IPI (se incluído no valor da mercadoria) e dos valores dos encargos, como fretes, despesas acessórias e
            /// seguros, caso a situação tributária seja de “Tributada Integralmente” “Com redução” ou “Completamente
            /// diferida” ou ainda “substituição tributária”.
            /// </summary>
            BaseCalculo = 2,
            /// <summary>
            /// O IMPOSTO DEBITADO corresponde ao valor do ICMS indicado na nota ﬁscal ou nos documentos ﬁscais de
            /// prestação de serviços ﬁnalizados em transporte, acrescidos do valor do ICMS-ST debitado (recolhido ou não).
            /// </summary>
            ImpostoDebitado = 3,
            /// <summary>
            /// Operações com valores isentos: Neste campo devem ser declaradas apenas as operações com valores
            /// expressamente isentos. Não inclua aquelas que o imposto é devido, porém o valor da operação foi reduzido ou nos
            /// casos de diferimento parcial.
            /// </summary>
            Isentas = 4,
            /// <summary>
            /// Operações não tributadas: Registrar a diferença entre o valor contábil e o correspondente do valor da BASE DE
            /// CÁLCULO ICMS. A diferença de valores é considerada que é operação não tributada.
            /// </summary>
            NaoTributadas = 5,
            /// <summary>
            /// OUTRAS OPERAÇÕES: Usado para substituições tributárias recuperadas ou redução de base de cálculo e que
            /// não se enquadram nos códigos de situação tributária 20, 30, 70 e 90.
            /// </summary>
            Reduzida = 6,
            /// <summary>
            /// Representam valores relativos às situações tributárias que tiveram diferimento do imposto nas saídas ou
            /// recolhimento parcial.As operações que possuem diferimento total devem ser declaradas no Campo 42.Certifique-se
            /// de que na situação tributária indica que o valor do ICMS que a empresa recolhe ou deixa de recolher por ter o
            /// recolhimento diferido, destaque-o neste item. (CST 51 – 90/70 – 20)
            /// 7.1.4. ICMS Diferido 
            /// </summary>
            Diferidas = 7,
            /// <summary>
            /// Representam valores relativos às situações tributárias com saídas com suspensão do imposto.Certifique-se de
            /// que a situação  tributária  indica  que  o  valor  da  operação  teve  a  suspensão  do  imposto  (cobrança  antecipada)
            /// destaque-o neste campo.
            /// </summary>
            Suspensas = 8,
            /// <summary>
            /// SUBSTITUIÇÃO TRIBUTÁRIA: Valor do imposto devido por substituição tributária na condição de contribuinte
            /// substituto ou substituído destacado em nota fiscal.
            /// </summary>
            Substituicao = 9,
            /// <summary>
            /// OUTRAS OPERAÇÕES: Usado para outras situações não previstas no campo “28” e nos campos anteriores de
            /// Impostos Debitados.
            /// </summary>
            Outras = 10
        }

        /// <summary>
        /// Stores the store for later use and registers the fields. Nothing is read from the store
        /// here.
        /// </summary>
        public SaidasExterior(IDapiStore dapiStore) : base("10")
        {
            _dapiStore = dapiStore;

            // Field initializers run before the constructor body, so all six field objects already
            // exist when AddFields registers them.
            AddFields();
        }

        /// <summary>
        /// Registers the fields in declaration order. Reordering these calls changes the order in
        /// which the base holds them.
        /// </summary>
        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_anoMesDia);
            AddField(_diaInical);
            AddField(_linha);
            AddField(_coluna);
            AddField(_valor);
        }

        /// <summary>
        /// Reads all exit movements once and walks a fixed table of four operation rows by ten
        /// value columns. It writes a line for each cell with at least one movement whose CFOP
        /// matches. It then writes up to ten total lines that use every exterior exit instead of
        /// the table's CFOP lists.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            // Materialized with ToList because the list is filtered up to forty times in the table
            // loop and many more times in the totals section.
            var movimentos = _dapiStore.ObterMovimentosSaidas().ToList();

            #region Operacoes com o Exterior

            // An array of anonymous types in which each entry pairs an operation kind with ten
            // details. Within one entry every detail gets the same CFOP list, built by passing a
            // ConstantesDapi set to ConstantesDapi.Exterior; only TipoValor differs between
            // details. All entries must share the same anonymous shape for the array to compile.
            var tipos = new[]
            {
                new
                {
                    // Row 60 takes its CFOPs from the exterior form of CfopsSaidasVendas.
                    TipoOperacao = TipoOreracaoSaidaExterior.VendasExterior,
                    Detalhamentos = new[]
                    {
                        new
                        {
                            // Detail order decides line order within a row: column 1 is written
                            // first and column 10 last.
                            TipoValor = ValorFiscalExterior.ValorContabil,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasVendas)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.BaseCalculo,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasVendas)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.ImpostoDebitado,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasVendas)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.Isentas,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasVendas)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.NaoTributadas,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasVendas)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.Reduzida,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasVendas)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.Diferidas,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasVendas)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.Suspensas,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasVendas)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.Substituicao,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasVendas)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.Outras,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasVendas)
                        }
                    }
                },
                new
                {
                    TipoOperacao = TipoOreracaoSaidaExterior.DevolucaoExterior,
                    Detalhamentos = new[]
                    {
                        new
                        {
                            // Row 61 uses the exterior form of CfopsSaidasDevolucoes for all ten
                            // columns.
                            TipoValor = ValorFiscalExterior.ValorContabil,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasDevolucoes)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.BaseCalculo,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasDevolucoes)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.ImpostoDebitado,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasDevolucoes)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.Isentas,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasDevolucoes)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.NaoTributadas,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasDevolucoes)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.Reduzida,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasDevolucoes)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.Diferidas,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasDevolucoes)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.Suspensas,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasDevolucoes)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.Substituicao,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasDevolucoes)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.Outras,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasDevolucoes)
                        }
                    }
                },
                new
                {
                    TipoOperacao = TipoOreracaoSaidaExterior.ComunicacaoExterior,
                    Detalhamentos = new[]
                    {
                        new
                        {
                            // Row 62 uses the exterior form of CfopsSaidasComunicacoes for all ten
                            // columns.
                            TipoValor = ValorFiscalExterior.ValorContabil,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasComunicacoes)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.BaseCalculo,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasComunicacoes)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.ImpostoDebitado,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasComunicacoes)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.Isentas,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasComunicacoes)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.NaoTributadas,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasComunicacoes)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.Reduzida,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasComunicacoes)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.Diferidas,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasComunicacoes)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.Suspensas,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasComunicacoes)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.Substituicao,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasComunicacoes)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.Outras,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasComunicacoes)
                        }
                    }
                },
                new
                {
                    TipoOperacao = TipoOreracaoSaidaExterior.OutrasExterior,
                    Detalhamentos = new[]
                    {
                        new
                        {
                            // Row 63 uses the exterior form of CfopsSaidasOutras. The table has no
                            // entry for 64, which is written only by the totals section.
                            TipoValor = ValorFiscalExterior.ValorContabil,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasOutras)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.BaseCalculo,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasOutras)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.ImpostoDebitado,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasOutras)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.Isentas,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasOutras)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.NaoTributadas,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasOutras)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.Reduzida,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasOutras)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.Diferidas,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasOutras)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.Suspensas,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasOutras)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.Substituicao,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasOutras)
                        },
                        new
                        {
                            TipoValor = ValorFiscalExterior.Outras,
                            Cfops = ConstantesDapi.Exterior(ConstantesDapi.CfopsSaidasOutras)
                        }
                    }
                }
            };
			#endregion Operacoes com o Exterior

            // Read once; its IE is written to every line, including the totals.
            var empresa = _dapiStore.Entidade;
            // The outer loop runs over rows and the inner loop over columns, so output goes row by
            // row: 60/1 through 60/10, then 61/1, and so on.
            foreach (var tipo in tipos)
            {
                foreach (var detalhamento in tipo.Detalhamentos)
                {
                    // Keeps only movements whose CFOP is in this detail's list. Because all
                    // details of a row share one list, movs is the same set for all ten columns of
                    // that row.
                    var movs = movimentos.SomenteComCfops(detalhamento.Cfops).ToList();
                    // An empty cell writes no line. Since the set is the same across a row, a row
                    // with no matching movements produces no lines at all.
                    if (movs.IsEmpty()) continue;

                    // All six values are reassigned before each AppendLine because the field
                    // objects are shared across lines. Dropping one assignment would carry the
                    // previous line's value over.
                    _inscricaoEstadual.Value = empresa.IE.NoSimbols();
                    // The period end goes to the date field and the period start to the day field.
                    // Both come from the store, not from the movements.
                    _anoMesDia.Value = _dapiStore.DataFinal;
                    _diaInical.Value = _dapiStore.DataInicio;
                    // Enum values are assigned as they are: VendasExterior with ImpostoDebitado
                    // gives Linha 60 and Coluna 3.
                    _linha.Value = tipo.TipoOperacao;
                    _coluna.Value = detalhamento.TipoValor;

                    // Sums ValorIcmsOutras over movements whose CST ends with any entry of
                    // CstDifereridas. It is computed for every column but read only by the
                    // Diferidas case.
                    var icmsDifreidoRedicaoBase = movs.Where(c => ConstantesDapi.CstDifereridas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcmsOutras);

                    // For columns 4 to 10 each case applies a CST filter, matching by suffix with
                    // EndsWith. If a list held "40", both "40" and "140" would match it.
                    switch (detalhamento.TipoValor)
                    {
                        // Columns 1 to 3 sum a single amount over every movement in the cell, with
                        // no CST filter.
                        case ValorFiscalExterior.ValorContabil:
                            _valor.Value = movs.Sum(c => c.ValorContabil);
                            break;
                        case ValorFiscalExterior.BaseCalculo:
                            _valor.Value = movs.Sum(c => c.BaseIcms);
                            break;
                        case ValorFiscalExterior.ImpostoDebitado:
                            _valor.Value = movs.Sum(c => c.ValorIcms);
                            break;
                        // Isentas and Reduzida both sum ValorIcsmIsentas; they differ only in
                        // which CST list the suffix must match.
                        case ValorFiscalExterior.Isentas:
                            _valor.Value = movs.Where(c => ConstantesDapi.CstIsentas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcsmIsentas);
                            break;
                        // Negated filter: it keeps movements whose CST matches no entry of
                        // CstIsencaoReducao and sums their ValorIcsmIsentas.
                        case ValorFiscalExterior.NaoTributadas:
                            _valor.Value = movs.Where(c => !ConstantesDapi.CstIsencaoReducao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcsmIsentas);
                            break;
                        case ValorFiscalExterior.Reduzida:
                            _valor.Value = movs.Where(c => ConstantesDapi.CstReducao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcsmIsentas);
                            break;
                        // Reuses the deferred sum computed above the switch.
                        case ValorFiscalExterior.Diferidas:
                            _valor.Value = icmsDifreidoRedicaoBase;
                            break;
                        // Suspensas and Substituicao sum ValorIcmsOutras, each filtered by its own
                        // CST list.
                        case ValorFiscalExterior.Suspensas:
                            _valor.Value = movs.Where(c => ConstantesDapi.CstSuspensas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcmsOutras);
                            break;
                        case ValorFiscalExterior.Substituicao:
                            _valor.Value = movs.Where(c => ConstantesDapi.CstSubstituicao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcmsOutras);
                            break;
                        // Negated filter: every movement whose CST matches none of the
                        // CstSuspensaoDiferimentoSubstituicaoTributaria entries contributes
                        // ValorIcmsOutras. If the filter keeps nothing, the sum of the empty
                        // sequence is zero.
                        case ValorFiscalExterior.Outras:
                            _valor.Value = movs.Where(c => !ConstantesDapi.CstSuspensaoDiferimentoSubstituicaoTributaria.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcmsOutras);
                            break;
                    }

                    // Writes one line with the current field values. A zero amount still produces
                    // a line, because only an empty movs skips the cell.
                    AppendLine(stringBuilder);
                }
            }
            #region TotalizadorExterior

            // Used only as the source of the ten value columns in their order. This entry's CFOP
            // lists play no part in the totals.
            var totalizadorOperacaoExterior = tipos.FirstOrDefault();
            if (totalizadorOperacaoExterior != null)
            {
                foreach (var detalhamento in totalizadorOperacaoExterior.Detalhamentos)
                {
                    // Tests the full movement list, not the exterior subset. With no exit
                    // movements at all, no total line is written. If movements exist but none are
                    // exterior, ten total lines are written with zero amounts.
                    if (movimentos.IsEmpty()) continue;
                    // The same six fields are refilled here, because the totals share the field
                    // objects used by rows 60 to 63.
                    _inscricaoEstadual.Value = empresa.IE.NoSimbols();
                    _anoMesDia.Value = _dapiStore.DataFinal;
                    _diaInical.Value = _dapiStore.DataInicio;
                    // Linha is fixed at 64 for all ten total lines; only Coluna changes.
                    _linha.Value = TipoOreracaoSaidaExterior.TotalizadorExterior;
                    _coluna.Value = detalhamento.TipoValor;

                    // The same deferred sum as in the table loop, but taken over all movements
                    // narrowed by SomenteSaidasExterior instead of a CFOP list. It is read only by
                    // the Diferidas case.
                    var exteriorDif = movimentos.Where(c => ConstantesDapi.CstDifereridas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteSaidasExterior().Sum(c => c.ValorIcmsOutras);

                    // Each case mirrors the table loop's case for the same column, with
                    // SomenteSaidasExterior in place of the CFOP filter. The totals are therefore
                    // computed separately, not added up from rows 60 to 63.
                    switch (detalhamento.TipoValor)
                    {
                        // Columns 1 to 3 total every exterior exit without a CST filter.
                        case ValorFiscalExterior.ValorContabil:
                            _valor.Value = movimentos.SomenteSaidasExterior().Sum(c => c.ValorContabil);
                            break;
                        case ValorFiscalExterior.BaseCalculo:
                            _valor.Value = movimentos.SomenteSaidasExterior().Sum(c => c.BaseIcms);
                            break;
                        case ValorFiscalExterior.ImpostoDebitado:
                            _valor.Value = movimentos.SomenteSaidasExterior().Sum(c => c.ValorIcms);
                            break;
                        // The CST filter runs first and SomenteSaidasExterior second; the amounts
                        // are the same ones summed in the matching table cases.
                        case ValorFiscalExterior.Isentas:
                            _valor.Value = movimentos.Where(c => ConstantesDapi.CstIsentas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteSaidasExterior().Sum(c => c.ValorIcsmIsentas);
                            break;
                        // Negated filter: exterior exits whose CST matches no CstIsencaoReducao
                        // entry contribute ValorIcsmIsentas.
                        case ValorFiscalExterior.NaoTributadas:
                            _valor.Value = movimentos.Where(c => !ConstantesDapi.CstIsencaoReducao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteSaidasExterior().Sum(c => c.ValorIcsmIsentas);
                            break;
                        case ValorFiscalExterior.Reduzida:
                            _valor.Value = movimentos.Where(c => ConstantesDapi.CstReducao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteSaidasExterior().Sum(c => c.ValorIcsmIsentas);
                            break;
                        case ValorFiscalExterior.Diferidas:
                            _valor.Value = exteriorDif;
                            break;
                        case ValorFiscalExterior.Suspensas:
                            _valor.Value = movimentos.Where(c => ConstantesDapi.CstSuspensas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteSaidasExterior().Sum(c => c.ValorIcmsOutras);
                            break;
                        case ValorFiscalExterior.Substituicao:
                            _valor.Value = movimentos.Where(c => ConstantesDapi.CstSubstituicao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteSaidasExterior().Sum(c => c.ValorIcmsOutras);
                            break;
                        // Negated filter: exterior exits whose CST matches no
                        // CstSuspensaoDiferimentoSubstituicaoTributaria entry contribute
                        // ValorIcmsOutras.
                        case ValorFiscalExterior.Outras:
                            _valor.Value = movimentos.Where(c => !ConstantesDapi.CstSuspensaoDiferimentoSubstituicaoTributaria.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteSaidasExterior().Sum(c => c.ValorIcmsOutras);
                            break;
                    }

                    // Runs after the table loop, so total lines always follow rows 60 to 63 in the
                    // output.
                    AppendLine(stringBuilder);
                }
            }
            #endregion Totalizador Operacoes Externas
        }

        /// <summary>
        /// Interface overload that takes a movement list. It always throws NotSupportedException,
        /// so callers must use Append(IStringBuilder), which gets its movements from the store.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            throw new NotSupportedException();
        }
    }
}
