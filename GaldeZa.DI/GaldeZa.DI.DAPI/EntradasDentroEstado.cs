/*
 * Writes the in-state entry movement lines of a DAPI file from the entry movements an IDapiStore
 * provides. Append builds a fixed table of nine operation types. Each type is paired with eleven
 * fiscal value columns and the CFOP list for that operation. For every pair, Append filters the
 * movements by CFOP, derives one amount and emits one line. A second pass emits up to eleven
 * totalizer lines over the movements that pass SomenteEntradasInternas, without any CFOP grouping.
 * Every line reuses the same six field objects, which are overwritten and then written by
 * AppendLine, so each line must set all six before that call.
 */
using Campos = GaldeZa.DI.Sped.Campos;
namespace GaldeZa.DI.DAPI
{
    using Campos;
    using DmaBA.Campos;
    using Entidades;
    using Extentions;
    using GIA.Campos;
    using GIA.GiaSP;
    using Settings;
    using Sped;
    using Sped.Extentions;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Tipos;

    /// <summary>
    ///     Movimentos de Entrada - Dentro do Estado
    /// </summary>
    public class EntradasDentroEstado : RegistroDapi, IRegistroMovimentoGia
    {
        /// <summary>
        /// Supplies the movements, the entity, the period dates, the presumed-credit flag and the
        /// configured utilization ids; only Append reads it.
        /// </summary>
        private readonly IDapiStore _dapiStore;
        /// <summary>
        /// The six field objects below are created once per instance and reused for every line
        /// Append writes; each value assigned stays in place until the next line overwrites it.
        /// </summary>
        private readonly AlphaDapiZerosAEsquerda _inscricaoEstadual = new("InscricaoEstadual", 13, false, false);
        /// <summary>
        /// Receives the store's DataFinal on every line, in both the detail pass and the totalizer
        /// pass.
        /// </summary>
        private readonly NumericoDataGiaSp _anoMesDia = new("AnoMesDiaReferencia", true, 8);
        /// <summary>
        /// Receives the store's DataInicio on every line, not the end date.
        /// </summary>
        private readonly NumericoDia _diaInical = new("DiaInicialReferencia");
        /// <summary>
        /// Holds the current line's operation type: one of the nine table entries in the detail
        /// pass, and TotalizadorDentro in the totalizer pass.
        /// </summary>
        private readonly NumericoCodigoIdentificacaoDmaBa _linha = new("Linha", 3);
        /// <summary>
        /// Holds the current line's value type, one of the eleven ValorFiscalEntradaDentroEstado
        /// members listed in every table entry.
        /// </summary>
        private readonly NumericoCodigoIdentificacaoDmaBa _coluna = new("Coluna", 2);
        /// <summary>
        /// Holds the amount derived by the switch for the current line;
        /// ImpostoSemAproveitamentoCredito sets it to zero in both passes.
        /// </summary>
        private readonly NumericoGiaSp _valor = new("Valor", 15, true, true, 2);

        /// <summary>
        /// Passes "10" to RegistroDapi; the store must be supplied here because Append takes all
        /// its data from it and has no other source.
        /// </summary>
        public EntradasDentroEstado(IDapiStore dapiStore) : base("10")
        {
            // Only the reference is kept; nothing is read from the store until Append, so each
            // Append call sees the store's state at that moment.
            _dapiStore = dapiStore;
            // Fields are registered once, at construction; Append only changes their values and
            // never adds or removes fields.
            AddFields();
        }

        /// <summary>
        /// Registers the six fields with the base in a fixed order: inscription, end date, start
        /// date, line, column, value. Reordering these calls changes the order in which AddField
        /// receives them.
        /// </summary>
        private void AddFields()
        {
            AddField(_inscricaoEstadual);

            AddField(_anoMesDia);

            AddField(_diaInical);

            // Linha and Coluna carry the operation type and value type of the pair being written,
            // so together they tell which operation/value pair each amount belongs to.
            AddField(_linha);
            AddField(_coluna);
            AddField(_valor);
        }

        /// <summary>
        /// Emits at most 99 detail lines (nine operation types times eleven value types) and at
        /// most 11 totalizer lines. A pair whose CFOP filter matches nothing emits no line. An
        /// empty movement list emits no lines at all, because both passes skip on emptiness.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            // Materialized once because the same list is scanned again for each of the 99 pairs
            // and for each totalizer line; the data reflects the store as of this call.
            var movimentos = _dapiStore.ObterMovimentosEntrada().ToList();

            // Nine entries, each pairing an operation type with the same eleven value types in the
            // same order. Within an entry every value type carries the same CFOP list, wrapped by
            // ConstantesDapi.DentroDoEstadoEntradas, so the CFOP filter depends only on the
            // operation. Adding a value type means adding it to all nine entries and adding a case
            // to both switches below. A value type with no case leaves _valor holding the previous
            // line's amount.
            var cfopsPorTipoOperacao = new[]
            {
                new TipoOperacaoDetalhada<TipoOreracaoEntradaDentroEstado, TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>[]>(
                    TipoOreracaoEntradaDentroEstado.ComprasDentro, new[]
                    {
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ValorContabil,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasCompras)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.BaseCalculo,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasCompras)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ImpostoCreditado,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasCompras)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ImpostoSemAproveitamentoCredito,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasCompras)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Isentas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasCompras)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.NaoTributadas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasCompras)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Reduzida,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasCompras)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Diferidas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasCompras)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Suspensas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasCompras)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Substituicao,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasCompras)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Outras,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasCompras)),
                    }
                ),
                new TipoOperacaoDetalhada<TipoOreracaoEntradaDentroEstado, TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>[]>(
                    TipoOreracaoEntradaDentroEstado.TransferenciasDentro, new[]
                    {
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ValorContabil,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransferencias)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.BaseCalculo,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransferencias)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ImpostoCreditado,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransferencias)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ImpostoSemAproveitamentoCredito,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransferencias)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Isentas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransferencias)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.NaoTributadas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransferencias)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Reduzida,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransferencias)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Diferidas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransferencias)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Suspensas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransferencias)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Substituicao,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransferencias)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Outras,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransferencias)),
                    }
                ),
                new TipoOperacaoDetalhada<TipoOreracaoEntradaDentroEstado, TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>[]>(
                    TipoOreracaoEntradaDentroEstado.DevolucaoDentro, new[]
                    {
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ValorContabil,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasDevolucoes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.BaseCalculo,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasDevolucoes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ImpostoCreditado,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasDevolucoes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ImpostoSemAproveitamentoCredito,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasDevolucoes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Isentas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasDevolucoes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.NaoTributadas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasDevolucoes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Reduzida,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasDevolucoes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Diferidas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasDevolucoes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Suspensas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasDevolucoes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Substituicao,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasDevolucoes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Outras,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasDevolucoes)),
                    }
                ),
                new TipoOperacaoDetalhada<TipoOreracaoEntradaDentroEstado, TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>[]>(
                    TipoOreracaoEntradaDentroEstado.EnergiaEletricaDentro, new[]
                    {
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ValorContabil,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEnergiaEletrica)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.BaseCalculo,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEnergiaEletrica)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ImpostoCreditado,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEnergiaEletrica)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ImpostoSemAproveitamentoCredito,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEnergiaEletrica)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Isentas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEnergiaEletrica)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.NaoTributadas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEnergiaEletrica)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Reduzida,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEnergiaEletrica)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Diferidas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEnergiaEletrica)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Suspensas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEnergiaEletrica)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Substituicao,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEnergiaEletrica)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Outras,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEnergiaEletrica)),
                    }
                ),
                new TipoOperacaoDetalhada<TipoOreracaoEntradaDentroEstado, TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>[]>(
                    TipoOreracaoEntradaDentroEstado.ComunicacaoDentro, new[]
                    {
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ValorContabil,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasComunicacoes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.BaseCalculo,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasComunicacoes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ImpostoCreditado,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasComunicacoes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ImpostoSemAproveitamentoCredito,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasComunicacoes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Isentas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasComunicacoes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.NaoTributadas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasComunicacoes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Reduzida,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasComunicacoes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Diferidas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasComunicacoes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Suspensas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasComunicacoes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Substituicao,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasComunicacoes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Outras,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasComunicacoes)),
                    }
                ),
                new TipoOperacaoDetalhada<TipoOreracaoEntradaDentroEstado, TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>[]>(
                    TipoOreracaoEntradaDentroEstado.TransporteDentro, new[]
                    {
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ValorContabil,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransportes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.BaseCalculo,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransportes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ImpostoCreditado,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransportes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ImpostoSemAproveitamentoCredito,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransportes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Isentas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransportes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.NaoTributadas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransportes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Reduzida,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransportes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Diferidas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransportes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Suspensas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransportes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Substituicao,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransportes)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Outras,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasTransportes)),
                    }
                ),
                new TipoOperacaoDetalhada<TipoOreracaoEntradaDentroEstado, TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>[]>(
                    TipoOreracaoEntradaDentroEstado.AtivoPermanenteDentro, new[]
                    {
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ValorContabil,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasAtivoImob)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.BaseCalculo,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasAtivoImob)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ImpostoCreditado,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasAtivoImob)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ImpostoSemAproveitamentoCredito,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasAtivoImob)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Isentas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasAtivoImob)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.NaoTributadas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasAtivoImob)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Reduzida,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasAtivoImob)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Diferidas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasAtivoImob)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Suspensas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasAtivoImob)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Substituicao,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasAtivoImob)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Outras,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasAtivoImob)),
                    }
                ),
                new TipoOperacaoDetalhada<TipoOreracaoEntradaDentroEstado, TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>[]>(
                    TipoOreracaoEntradaDentroEstado.UsoConsumoDentro, new[]
                    {
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ValorContabil,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasMatUsoConsumo)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.BaseCalculo,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasMatUsoConsumo)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ImpostoCreditado,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasMatUsoConsumo)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ImpostoSemAproveitamentoCredito,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasMatUsoConsumo)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Isentas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasMatUsoConsumo)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.NaoTributadas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasMatUsoConsumo)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Reduzida,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasMatUsoConsumo)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Diferidas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasMatUsoConsumo)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Suspensas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasMatUsoConsumo)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Substituicao,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasMatUsoConsumo)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Outras,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasMatUsoConsumo)),
                    }
                ),
                new TipoOperacaoDetalhada<TipoOreracaoEntradaDentroEstado, TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>[]>(
                    TipoOreracaoEntradaDentroEstado.OutrasDentro, new[]
                    {
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ValorContabil,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasOutras)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.BaseCalculo,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasOutras)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ImpostoCreditado,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasOutras)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.ImpostoSemAproveitamentoCredito,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasOutras)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Isentas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasOutras)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.NaoTributadas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasOutras)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Reduzida,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasOutras)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Diferidas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasOutras)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Suspensas,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasOutras)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Substituicao,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasOutras)),
                        new TipoValorFiscalDetalhe<ValorFiscalEntradaDentroEstado, string[]>(
                            ValorFiscalEntradaDentroEstado.Outras,
                            ConstantesDapi.DentroDoEstadoEntradas(ConstantesDapi.CfopsEntradasOutras)),
                    }
                )
            };

            // Entity, flag and utilization ids are read once before the loops. The period dates,
            // in contrast, are read from the store again on every line.
            var entidade = _dapiStore.Entidade;
            // When true, BaseCalculo and ImpostoCreditado leave out movements whose Utilizacao is
            // configured. Outras then counts those same movements by their full ValorContabil
            // instead of ValorIcmsOutras.
            var ehCreditoPresumidoICMS = _dapiStore.ehCreditoPresumidoICMS;
            // Matched with Contains against each movement's Utilizacao; only the presumed-credit
            // branches of BaseCalculo, ImpostoCreditado and Outras use it.
            var utilizacoesConfiguradas = _dapiStore.IdsUtilizacoesConfiguradas;

            // Follows the table order, so detail lines come out grouped by operation type, with
            // the eleven value types in table order inside each group.
            foreach (var cfopItem in cfopsPorTipoOperacao)
            {
                // Each detail entry holds one value type and the CFOP list of the enclosing
                // operation type.
                foreach (var cfop in cfopItem.Detalhamentos)
                {
                    // Narrows the movements to this operation's CFOPs and materializes them,
                    // because the deferred sum and the chosen case below each scan the result
                    // again.
                    var movimentosDapi = movimentos.SomenteComCfops(cfop.Cfops).ToList();

                    // A pair with no CFOP-matched movements gets no line. A pair whose movements
                    // exist but sum to zero still gets a line with a zero amount.
                    if (movimentosDapi.IsEmpty())
                        continue;


                    // The entity's IE, passed through NoSimbols, fills the 13-position inscription
                    // field on every line.
                    _inscricaoEstadual.Value = entidade.IE.NoSimbols();
                    // End date and start date come from the store on each iteration, in that order
                    // of fields.
                    _anoMesDia.Value = _dapiStore.DataFinal;
                    _diaInical.Value = _dapiStore.DataInicio;
                    // The operation type of the table entry goes into Linha, and the value type of
                    // the detail entry goes into Coluna.
                    _linha.Value = cfopItem.TipoOperacao;
                    _coluna.Value = cfop.TipoValor;

                    // Sums ValorIcmsOutras over the movements whose CST ends with one of the
                    // CstDifereridas suffixes. Matching is by suffix only: a CST of "110" would
                    // match a listed "10" but not a listed "01". The sum is computed on every
                    // iteration, but only the Diferidas case reads it.
                    var valorContabilOutrasCstDiferidas = movimentosDapi
                        .Where(c => ConstantesDapi.CstDifereridas.Any(cst =>
                            c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcmsOutras);

                    // The value type decides which movement field is summed and which CST-suffix
                    // or utilization filter applies. Every case works over the same CFOP-matched
                    // list.
                    switch (cfop.TipoValor)
                    {
                        // ValorContabil has no CST or utilization filter.
                        case ValorFiscalEntradaDentroEstado.ValorContabil:

                            // Total ValorContabil of every CFOP-matched movement.
                            _valor.Value = movimentosDapi.Sum(c => c.ValorContabil);

                            break;
                        // Example with the presumed-credit flag set: bases of 50 (configured
                        // Utilizacao) and 30 (not configured) give 30. Without the flag they give
                        // 80.
                        case ValorFiscalEntradaDentroEstado.BaseCalculo:

                            // The configured-utilization exclusion applies only when the flag is
                            // set; otherwise the whole CFOP-matched list is summed.
                            _valor.Value = ehCreditoPresumidoICMS
                                ? movimentosDapi.Where(c => !utilizacoesConfiguradas.Contains(c.Utilizacao))
                                    .Sum(c => c.BaseIcms)
                                : movimentosDapi.Sum(c => c.BaseIcms);

                            break;
                        // Same rule as BaseCalculo, applied to ValorIcms instead of BaseIcms.
                        case ValorFiscalEntradaDentroEstado.ImpostoCreditado:

                            // With the flag set, ValorIcms of movements with a configured
                            // Utilizacao is left out.
                            _valor.Value = ehCreditoPresumidoICMS
                                ? movimentosDapi.Where(c => !utilizacoesConfiguradas.Contains(c.Utilizacao))
                                    .Sum(c => c.ValorIcms)
                                : movimentosDapi.Sum(c => c.ValorIcms);

                            break;
                        // No movement data is read for this column.
                        case ValorFiscalEntradaDentroEstado.ImpostoSemAproveitamentoCredito:

                            // Always zero.
                            _valor.Value = 0m;

                            break;
                        // Isentas, NaoTributadas and Reduzida all sum the same field,
                        // ValorIcsmIsentas; they differ only in the CST-suffix filter.
                        case ValorFiscalEntradaDentroEstado.Isentas:

                            // Keeps movements whose CST ends with a CstIsentas suffix.
                            _valor.Value = movimentosDapi.Where(c => ConstantesDapi.CstIsentas.Any(cst =>
                                    c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                                .Sum(c => c.ValorIcsmIsentas);

                            break;
                        case ValorFiscalEntradaDentroEstado.NaoTributadas:

                            // Inverted filter: keeps movements whose CST ends with none of the
                            // CstIsencaoReducao suffixes, and sums their ValorIcsmIsentas.
                            _valor.Value = movimentosDapi.Where(c => !ConstantesDapi.CstIsencaoReducao.Any(cst =>
                                    c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                                .Sum(c => c.ValorIcsmIsentas);

                            break;
                        case ValorFiscalEntradaDentroEstado.Reduzida:

                            // Keeps movements whose CST ends with a CstReducao suffix, and sums
                            // their ValorIcsmIsentas.
                            _valor.Value = movimentosDapi
                                .Where(c => ConstantesDapi.CstReducao.Any(cst =>
                                    c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                                .Sum(c => c.ValorIcsmIsentas);

                            break;
                        case ValorFiscalEntradaDentroEstado.Diferidas:

                            // Reuses the deferred-CST sum computed before the switch, so this case
                            // has no filter of its own.
                            _valor.Value = valorContabilOutrasCstDiferidas;

                            break;
                        // Suspensas and Substituicao sum ValorIcmsOutras over CSTs ending in their
                        // respective suffix lists.
                        case ValorFiscalEntradaDentroEstado.Suspensas:

                            // CstSuspensas suffixes decide which movements count here.
                            _valor.Value = movimentosDapi.Where(c => ConstantesDapi.CstSuspensas.Any(cst =>
                                    c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                                .Sum(c => c.ValorIcmsOutras);

                            break;
                        case ValorFiscalEntradaDentroEstado.Substituicao:

                            // CstSubstituicao suffixes decide which movements count here.
                            _valor.Value = movimentosDapi.Where(c => ConstantesDapi.CstSubstituicao.Any(cst =>
                                    c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                                .Sum(c => c.ValorIcmsOutras);

                            break;
                        // Outras has two unrelated rules, chosen by the presumed-credit flag.
                        case ValorFiscalEntradaDentroEstado.Outras:
                            // With the flag: configured-utilization movements add their
                            // ValorContabil, and the rest add their ValorIcmsOutras. For example,
                            // A (configured, ValorContabil 100, ValorIcmsOutras 30) and B (not
                            // configured, ValorIcmsOutras 20) give 100 + 20 = 120. Without the
                            // flag: ValorIcmsOutras is summed for movements whose CST ends with
                            // none of the CstSuspensaoDiferimentoSubstituicaoTributaria suffixes.
                            _valor.Value = ehCreditoPresumidoICMS
                                ? movimentosDapi.Where(c => utilizacoesConfiguradas.Contains(c.Utilizacao))
                                    .Sum(c => c.ValorContabil) + movimentosDapi
                                                  .Where(c => !utilizacoesConfiguradas.Contains(c.Utilizacao))
                                                  .Sum(c => c.ValorIcmsOutras)
                                : movimentosDapi.Where(c =>
                                    !ConstantesDapi.CstSuspensaoDiferimentoSubstituicaoTributaria.Any(cst =>
                                        c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcmsOutras);
                            // After the switch, all six fields hold this pair's values.
                            break;
                    }

                    // Writes one detail line from the current field values; it must stay after all
                    // six assignments and the switch.
                    AppendLine(stringBuilder);
                }
            }

            // The AtivoPermanenteDentro entry is looked up only to reuse its list of eleven value
            // types. Its CFOP list plays no part in the totals, which filter with
            // SomenteEntradasInternas instead.
            var detalhePorCfopGeral =
                cfopsPorTipoOperacao.FirstOrDefault(c =>
                    c.TipoOperacao == TipoOreracaoEntradaDentroEstado.AtivoPermanenteDentro);

            // The table above includes AtivoPermanenteDentro, so this return is reached only if
            // that entry is removed from the table.
            if (detalhePorCfopGeral == null) return;

            // One totalizer line per value type, in the same column order as the detail lines.
            foreach (var cfop in detalhePorCfopGeral.Detalhamentos)
            {
                // movimentos does not change inside this loop, so either all eleven totals are
                // written or none. Unlike the detail pass, a total is written even when its amount
                // is zero.
                if (movimentos.IsEmpty())
                    continue;

                // Inscription and dates are set exactly as in the detail pass.
                _inscricaoEstadual.Value = entidade.IE.NoSimbols();
                _anoMesDia.Value = _dapiStore.DataFinal;
                _diaInical.Value = _dapiStore.DataInicio;
                // Every totalizer line carries TotalizadorDentro as its Linha, whatever the
                // column.
                _linha.Value = TipoOreracaoEntradaDentroEstado.TotalizadorDentro;
                // The column comes from the reused value-type list.
                _coluna.Value = cfop.TipoValor;

                // Same deferred-CST sum as in the detail pass, but taken over
                // SomenteEntradasInternas of all entry movements rather than over one CFOP group.
                var valorContabilOutrasCstDiferidas = movimentos.SomenteEntradasInternas().Where(c =>
                    ConstantesDapi.CstDifereridas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c =>
                    c.ValorIcmsOutras);

                // Each case mirrors its detail counterpart, with SomenteEntradasInternas in place
                // of the CFOP filter. Some cases apply the CST filter before it and some after,
                // which only changes the order of the filters. A rule changed in one switch and
                // not the other makes the totals follow a different rule than the detail lines.
                switch (cfop.TipoValor)
                {
                    case ValorFiscalEntradaDentroEstado.ValorContabil:

                        // Total ValorContabil of internal entries, unfiltered by CST.
                        _valor.Value = movimentos.SomenteEntradasInternas().Sum(c => c.ValorContabil);

                        break;
                    case ValorFiscalEntradaDentroEstado.BaseCalculo:

                        // Same presumed-credit exclusion as the detail BaseCalculo, over internal
                        // entries.
                        _valor.Value = ehCreditoPresumidoICMS
                            ? movimentos.SomenteEntradasInternas()
                                .Where(c => !utilizacoesConfiguradas.Contains(c.Utilizacao)).Sum(c => c.BaseIcms)
                            : movimentos.SomenteEntradasInternas().Sum(c => c.BaseIcms);

                        break;
                    case ValorFiscalEntradaDentroEstado.ImpostoCreditado:

                        // Same exclusion, summing ValorIcms.
                        _valor.Value = ehCreditoPresumidoICMS
                            ? movimentos.SomenteEntradasInternas()
                                .Where(c => !utilizacoesConfiguradas.Contains(c.Utilizacao)).Sum(c => c.ValorIcms)
                            : movimentos.SomenteEntradasInternas().Sum(c => c.ValorIcms);

                        break;
                    case ValorFiscalEntradaDentroEstado.ImpostoSemAproveitamentoCredito:

                        // Zero, as in the detail pass.
                        _valor.Value = 0m;

                        break;
                    case ValorFiscalEntradaDentroEstado.Isentas:

                        // CstIsentas suffixes, then the internal-entry filter; sums
                        // ValorIcsmIsentas.
                        _valor.Value = movimentos
                            .Where(c => ConstantesDapi.CstIsentas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                            .SomenteEntradasInternas().Sum(c => c.ValorIcsmIsentas);

                        break;
                    case ValorFiscalEntradaDentroEstado.NaoTributadas:

                        // Movements whose CST ends with none of the CstIsencaoReducao suffixes,
                        // then internal entries only; sums ValorIcsmIsentas.
                        _valor.Value = movimentos.Where(c =>
                            !ConstantesDapi.CstIsencaoReducao.Any(cst =>
                                c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteEntradasInternas().Sum(c =>
                            c.ValorIcsmIsentas);

                        break;
                    case ValorFiscalEntradaDentroEstado.Reduzida:

                        // CstReducao suffixes, then internal entries; sums ValorIcsmIsentas.
                        _valor.Value = movimentos.Where(c =>
                            ConstantesDapi.CstReducao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).
                            SomenteEntradasInternas().Sum(c => c.ValorIcsmIsentas);

                        break;
                    case ValorFiscalEntradaDentroEstado.Diferidas:

                        // Uses the deferred sum computed over internal entries above.
                        _valor.Value = valorContabilOutrasCstDiferidas;

                        break;
                    case ValorFiscalEntradaDentroEstado.Suspensas:

                        // CstSuspensas suffixes, then internal entries; sums ValorIcmsOutras.
                        _valor.Value = movimentos.Where(c =>
                            ConstantesDapi.CstSuspensas.Any(cst =>
                                c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteEntradasInternas().Sum(c =>
                            c.ValorIcmsOutras);

                        break;
                    case ValorFiscalEntradaDentroEstado.Substituicao:

                        // CstSubstituicao suffixes, then internal entries; sums ValorIcmsOutras.
                        _valor.Value = movimentos.Where(c =>
                            ConstantesDapi.CstSubstituicao.Any(cst =>
                                c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteEntradasInternas().Sum(c =>
                            c.ValorIcmsOutras);

                        break;
                    case ValorFiscalEntradaDentroEstado.Outras:
                        // Same two-rule split as the detail Outras, each side restricted to
                        // internal entries. With the flag, configured-utilization entries
                        // contribute ValorContabil and the others contribute ValorIcmsOutras.
                        // Without it, ValorIcmsOutras is summed over CSTs ending in none of the
                        // CstSuspensaoDiferimentoSubstituicaoTributaria suffixes.
                        _valor.Value = ehCreditoPresumidoICMS
                            ? movimentos.Where(c => utilizacoesConfiguradas.Contains(c.Utilizacao)).SomenteEntradasInternas()
                                .Sum(c => c.ValorContabil) + movimentos
                                              .Where(c => !utilizacoesConfiguradas.Contains(c.Utilizacao)).SomenteEntradasInternas()
                                              .Sum(c => c.ValorIcmsOutras)
                            : movimentos.Where(c =>
                                !ConstantesDapi.CstSuspensaoDiferimentoSubstituicaoTributaria.Any(cst =>
                                    c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteEntradasInternas().Sum(c => c.ValorIcmsOutras);

                        break;
                }

                // Writes one totalizer line; like the detail call, it must follow all six
                // assignments.
                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Overload required by IRegistroMovimentoGia. It throws NotSupportedException whatever
        /// list is passed, so this record produces lines only through Append(stringBuilder), which
        /// reads its movements from the store.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            throw new NotSupportedException();
        }
    }
}
