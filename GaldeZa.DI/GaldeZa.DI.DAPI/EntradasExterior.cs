/*
 * Builds a register of ICMS entry amounts for foreign operations from the movements held by an
 * IDapiStore. Append loads the entry movements once and walks a fixed table of six operation
 * groups, each with eleven value columns. For each column it keeps the movements matching the
 * group's CFOP list and writes one line, summing a different movement amount per column and
 * narrowing some columns further by CST suffix. After the groups it writes a set of total lines
 * under code 42 over all movements that pass SomenteEntradasExterior. Each line is produced by
 * overwriting six shared field objects and then calling AppendLine, so all six must be set before
 * every call.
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
using GaldeZa.Tipos;

namespace GaldeZa.DI.DAPI
{
    /// <summary>
    /// Passes "10" to the RegistroDapi base constructor and registers its six fields on
    /// construction. Every input Append needs (movements, entity, period dates) is read from the
    /// injected store. Only the single-argument Append produces output.
    /// </summary>
    public class EntradasExterior : RegistroDapi, IRegistroMovimentoGia
    {
        #region DeclaracaoDeCampos

        /// <summary>
        /// Line codes. Values 36 to 41 each head one operation group in the table built by Append.
        /// Value 42 never appears in that table and is written only on the total lines that follow
        /// the groups.
        /// </summary>
        public enum TipoOreracaoEntradaExterior
        {
            ComprasExterior = 36,
            DevolucaoExterior = 37,
            ComunicacaoExterior = 38,
            AtivoExterior = 39,
            UsoConsumoExterior = 40,
            OutrasExterior = 41,
            TotalizadorExterior = 42,
        };

        /// <summary>
        /// Column codes. The tables in Append list them in this declaration order, so within a
        /// group lines come out in order 1 through 11.
        /// </summary>
        public enum ValorFiscalExterior
        {
            ValorContabil = 1,
            BaseCalculo = 2,
            ImpostoCreditado = 3,
            ImpostoSemAproveitamentoCredito = 4,
            Isentas = 5,
            NaoTributadas = 6,
            Reduzida = 7,
            Diferidas = 8,
            Suspensas = 9,
            Substituicao = 10,
            Outras = 11,
        };

        /// <summary>
        /// Supplies the entry movements, the entity and the period dates. Append reads it on every
        /// call, so a second call reflects the store's current contents.
        /// </summary>
        private readonly IDapiStore _dapiStore;
        /// <summary>
        /// Holds the entity's IE after NoSimbols. The same instance is rewritten before every line
        /// instead of being built per line.
        /// </summary>
        private readonly AlphaDapiZerosAEsquerda _inscricaoEstadual = new AlphaDapiZerosAEsquerda("InscricaoEstadual", 13);

        /// <summary>
        /// Receives the store's DataFinal, while _diaInical below receives DataInicio, so each line
        /// carries both ends of the period.
        /// </summary>
        private readonly NumericoDataGiaSp _anoMesDia = new NumericoDataGiaSp("AnoMesDiaReferencia", true, 8);
        private readonly NumericoDia _diaInical = new NumericoDia("DiaInicialReferencia", true);

        /// <summary>
        /// In Append, _linha takes a TipoOreracaoEntradaExterior value and _coluna a
        /// ValorFiscalExterior value. Together they name the cell that the line's amount belongs
        /// to.
        /// </summary>
        private readonly NumericoCodigoIdentificacaoDmaBa _linha = new NumericoCodigoIdentificacaoDmaBa("Linha", 3, true);
        private readonly NumericoCodigoIdentificacaoDmaBa _coluna = new NumericoCodigoIdentificacaoDmaBa("Coluna", 2, true);
        /// <summary>
        /// Carries the summed amount for the current line. Every enum value listed in the tables
        /// has its own case in the switches, so the default branch is never taken for them.
        /// </summary>
        private readonly NumericoGiaSp _valor = new NumericoGiaSp("Valor", 15, true, true, 2);

        #endregion

        /// <summary>
        /// The store must be non-null. Append dereferences it at once to load movements.
        /// </summary>
        public EntradasExterior(IDapiStore dapiStore) : base("10")
        {
            _dapiStore = dapiStore;
            AddFields();
        }

        /// <summary>
        /// Registers the fields with the base record in this order: IE, reference date, start day,
        /// line, column, value.
        /// </summary>
        private void AddFields()
        {
            this.AddField(_inscricaoEstadual);
            this.AddField(_anoMesDia);
            this.AddField(_diaInical);
            this.AddField(_linha);
            this.AddField(_coluna);
            this.AddField(_valor);
        }

        /// <summary>
        /// Works in two passes over one snapshot of movements: per-group lines first, then the
        /// total lines. ToList materialises the store's sequence once, so every filter and sum
        /// below enumerates the same list.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            var movimentos = _dapiStore.ObterMovimentosEntrada().ToList();
            // Six groups, each with eleven entries. Each entry pairs a column code with the
            // group's CFOP list wrapped by ConstantesDapi.Exterior. Within a group every entry
            // uses the same list, and only TipoValor differs. The compiler infers one anonymous
            // type per shape, so every entry must keep the same property names and types for the
            // array literals to compile.
            var vol = new[]
            {
                new { TipoOreracao = TipoOreracaoEntradaExterior.ComprasExterior, Detalhamentos = new []{
                    new { TipoValor = ValorFiscalExterior.ValorContabil, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasCompras) },
                    new { TipoValor = ValorFiscalExterior.BaseCalculo, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasCompras) },
                    new { TipoValor = ValorFiscalExterior.ImpostoCreditado, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasCompras) },
                    new { TipoValor = ValorFiscalExterior.ImpostoSemAproveitamentoCredito, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasCompras) },
                    new { TipoValor = ValorFiscalExterior.Isentas, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasCompras) },
                    new { TipoValor = ValorFiscalExterior.NaoTributadas, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasCompras) },
                    new { TipoValor = ValorFiscalExterior.Reduzida, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasCompras) },
                    new { TipoValor = ValorFiscalExterior.Diferidas, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasCompras) },
                    new { TipoValor = ValorFiscalExterior.Suspensas, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasCompras) },
                    new { TipoValor = ValorFiscalExterior.Substituicao, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasCompras) },
                    new { TipoValor = ValorFiscalExterior.Outras, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasCompras) },
                }},
                new { TipoOreracao = TipoOreracaoEntradaExterior.DevolucaoExterior, Detalhamentos = new []{
                    new { TipoValor = ValorFiscalExterior.ValorContabil, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasDevolucoes) },
                    new { TipoValor = ValorFiscalExterior.BaseCalculo, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasDevolucoes) },
                    new { TipoValor = ValorFiscalExterior.ImpostoCreditado, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasDevolucoes) },
                    new { TipoValor = ValorFiscalExterior.ImpostoSemAproveitamentoCredito, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasDevolucoes) },
                    new { TipoValor = ValorFiscalExterior.Isentas, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasDevolucoes) },
                    new { TipoValor = ValorFiscalExterior.NaoTributadas, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasDevolucoes) },
                    new { TipoValor = ValorFiscalExterior.Reduzida, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasDevolucoes) },
                    new { TipoValor = ValorFiscalExterior.Diferidas, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasDevolucoes) },
                    new { TipoValor = ValorFiscalExterior.Suspensas, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasDevolucoes) },
                    new { TipoValor = ValorFiscalExterior.Substituicao, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasDevolucoes) },
                    new { TipoValor = ValorFiscalExterior.Outras, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasDevolucoes) },
                }},
                new { TipoOreracao = TipoOreracaoEntradaExterior.ComunicacaoExterior, Detalhamentos = new []{
                    new { TipoValor = ValorFiscalExterior.ValorContabil, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasComunicacoes) },
                    new { TipoValor = ValorFiscalExterior.BaseCalculo, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasComunicacoes) },
                    new { TipoValor = ValorFiscalExterior.ImpostoCreditado, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasComunicacoes) },
                    new { TipoValor = ValorFiscalExterior.ImpostoSemAproveitamentoCredito, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasComunicacoes) },
                    new { TipoValor = ValorFiscalExterior.Isentas, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasComunicacoes) },
                    new { TipoValor = ValorFiscalExterior.NaoTributadas, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasComunicacoes) },
                    new { TipoValor = ValorFiscalExterior.Reduzida, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasComunicacoes) },
                    new { TipoValor = ValorFiscalExterior.Diferidas, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasComunicacoes) },
                    new { TipoValor = ValorFiscalExterior.Suspensas, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasComunicacoes) },
                    new { TipoValor = ValorFiscalExterior.Substituicao, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasComunicacoes) },
                    new { TipoValor = ValorFiscalExterior.Outras, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasComunicacoes) },
                }},
                new { TipoOreracao = TipoOreracaoEntradaExterior.AtivoExterior, Detalhamentos = new []{
                    new { TipoValor = ValorFiscalExterior.ValorContabil, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasAtivoImob) },
                    new { TipoValor = ValorFiscalExterior.BaseCalculo, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasAtivoImob) },
                    new { TipoValor = ValorFiscalExterior.ImpostoCreditado, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasAtivoImob) },
                    new { TipoValor = ValorFiscalExterior.ImpostoSemAproveitamentoCredito, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasAtivoImob) },
                    new { TipoValor = ValorFiscalExterior.Isentas, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasAtivoImob) },
                    new { TipoValor = ValorFiscalExterior.NaoTributadas, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasAtivoImob) },
                    new { TipoValor = ValorFiscalExterior.Reduzida, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasAtivoImob) },
                    new { TipoValor = ValorFiscalExterior.Diferidas, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasAtivoImob) },
                    new { TipoValor = ValorFiscalExterior.Suspensas, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasAtivoImob) },
                    new { TipoValor = ValorFiscalExterior.Substituicao, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasAtivoImob) },
                    new { TipoValor = ValorFiscalExterior.Outras, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasAtivoImob) },
                }},
                new { TipoOreracao = TipoOreracaoEntradaExterior.UsoConsumoExterior, Detalhamentos = new []{
                    new { TipoValor = ValorFiscalExterior.ValorContabil, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasMatUsoConsumo) },
                    new { TipoValor = ValorFiscalExterior.BaseCalculo, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasMatUsoConsumo) },
                    new { TipoValor = ValorFiscalExterior.ImpostoCreditado, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasMatUsoConsumo) },
                    new { TipoValor = ValorFiscalExterior.ImpostoSemAproveitamentoCredito, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasMatUsoConsumo) },
                    new { TipoValor = ValorFiscalExterior.Isentas, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasMatUsoConsumo) },
                    new { TipoValor = ValorFiscalExterior.NaoTributadas, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasMatUsoConsumo) },
                    new { TipoValor = ValorFiscalExterior.Reduzida, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasMatUsoConsumo) },
                    new { TipoValor = ValorFiscalExterior.Diferidas, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasMatUsoConsumo) },
                    new { TipoValor = ValorFiscalExterior.Suspensas, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasMatUsoConsumo) },
                    new { TipoValor = ValorFiscalExterior.Substituicao, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasMatUsoConsumo) },
                    new { TipoValor = ValorFiscalExterior.Outras, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasMatUsoConsumo) },
                }},
                new { TipoOreracao = TipoOreracaoEntradaExterior.OutrasExterior, Detalhamentos = new []{
                    new { TipoValor = ValorFiscalExterior.ValorContabil, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasOutras) },
                    new { TipoValor = ValorFiscalExterior.BaseCalculo, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasOutras) },
                    new { TipoValor = ValorFiscalExterior.ImpostoCreditado, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasOutras) },
                    new { TipoValor = ValorFiscalExterior.ImpostoSemAproveitamentoCredito, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasOutras) },
                    new { TipoValor = ValorFiscalExterior.Isentas, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasOutras) },
                    new { TipoValor = ValorFiscalExterior.NaoTributadas, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasOutras) },
                    new { TipoValor = ValorFiscalExterior.Reduzida, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasOutras) },
                    new { TipoValor = ValorFiscalExterior.Diferidas, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasOutras) },
                    new { TipoValor = ValorFiscalExterior.Suspensas, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasOutras) },
                    new { TipoValor = ValorFiscalExterior.Substituicao, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasOutras) },
                    new { TipoValor = ValorFiscalExterior.Outras, Cfops = ConstantesDapi.Exterior( ConstantesDapi.CfopsEntradasOutras) },
                }},
            };

            // Read once. Its IE goes onto every line of both passes.
            var entidade = _dapiStore.Entidade;

            // All eleven entries of a group filter by the same CFOP list. So a group writes either
            // all eleven lines or none.
            foreach (var tipoOperacao in vol)
            {
                foreach (var detalhamento in tipoOperacao.Detalhamentos)
                {
                    // Keeps the movements whose CFOP is in the entry's list. ToList lets the empty
                    // check and the sums below reuse one list.
                    var movimentosFiltrados = movimentos.SomenteComCfops(detalhamento.Cfops).ToList();

                    // An empty cell writes no line at all, not a zero line. For example, if no
                    // movement has a CFOP in the devolution list, no line with code 37 appears.
                    if (movimentosFiltrados.IsEmpty()) continue;

                    _inscricaoEstadual.Value = entidade.IE.NoSimbols();
                    _anoMesDia.Value = _dapiStore.DataFinal;
                    _diaInical.Value = _dapiStore.DataInicio;
                    _linha.Value = tipoOperacao.TipoOreracao;
                    _coluna.Value = detalhamento.TipoValor;
                    // Sums ValorIcmsOutras over the movements whose CST ends with any code in
                    // CstDifereridas. It is computed for every column, but only the Diferidas case
                    // reads it. Matching is by suffix only. If a list held "40", the CSTs "040"
                    // and "140" would both match.
                    var valorDiferidas = movimentosFiltrados.Where(c => ConstantesDapi.CstDifereridas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcmsOutras);
                    // ValorContabil, BaseCalculo and ImpostoCreditado sum a movement amount with
                    // no CST filter. ImpostoSemAproveitamentoCredito is fixed at zero. Isentas,
                    // NaoTributadas and Reduzida sum ValorIcsmIsentas. Diferidas, Suspensas,
                    // Substituicao and Outras sum ValorIcmsOutras.
                    switch (detalhamento.TipoValor)
                    {
                        case EntradasExterior.ValorFiscalExterior.ValorContabil:
                            _valor.Value = movimentosFiltrados.Sum(c => c.ValorContabil);
                            break;
                        case EntradasExterior.ValorFiscalExterior.BaseCalculo:
                            _valor.Value = movimentosFiltrados.Sum(c => c.BaseIcms);
                            break;
                        case EntradasExterior.ValorFiscalExterior.ImpostoCreditado:
                            _valor.Value = movimentosFiltrados.Sum(c => c.ValorIcms);
                            break;
                        case EntradasExterior.ValorFiscalExterior.ImpostoSemAproveitamentoCredito:
                            // The value is zero whatever the movements are. The line is still
                            // written, because the skip above depends only on the CFOP filter.
                            _valor.Value = 0m;
                            break;
                        case EntradasExterior.ValorFiscalExterior.Isentas:
                            // Only movements whose CST ends with a code in CstIsentas count here.
                            _valor.Value = movimentosFiltrados.Where(c => ConstantesDapi.CstIsentas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcsmIsentas);
                            break;
                        case EntradasExterior.ValorFiscalExterior.NaoTributadas:
                            // The test is inverted. It keeps movements whose CST ends with none of
                            // the codes in CstIsencaoReducao. It sums the same ValorIcsmIsentas
                            // amount as the Isentas and Reduzida columns, so one movement can add
                            // to more than one of these columns.
                            _valor.Value = movimentosFiltrados.Where(c => !ConstantesDapi.CstIsencaoReducao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcsmIsentas);
                            break;
                        case EntradasExterior.ValorFiscalExterior.Reduzida:
                            // Only movements whose CST ends with a code in CstReducao count here.
                            _valor.Value = movimentosFiltrados.Where(c => ConstantesDapi.CstReducao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcsmIsentas);
                            break;
                        case EntradasExterior.ValorFiscalExterior.Diferidas:
                            // Reuses the Diferidas sum computed before the switch.
                            _valor.Value = valorDiferidas;
                            break;
                        case EntradasExterior.ValorFiscalExterior.Suspensas:
                            // Suspensas and Substituicao each select by their own CST list. Like
                            // Diferidas, they sum ValorIcmsOutras.
                            _valor.Value = movimentosFiltrados.Where(c => ConstantesDapi.CstSuspensas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcmsOutras);
                            break;
                        case EntradasExterior.ValorFiscalExterior.Substituicao:
                            _valor.Value = movimentosFiltrados.Where(c => ConstantesDapi.CstSubstituicao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcmsOutras);
                            break;
                        case EntradasExterior.ValorFiscalExterior.Outras:
                            // The test is inverted. It keeps movements whose CST ends with none of
                            // the codes in CstSuspensaoDiferimentoSubstituicaoTributaria, so
                            // Outras can overlap any column whose list is not part of that
                            // combined list.
                            _valor.Value = movimentosFiltrados.Where(c => !ConstantesDapi.CstSuspensaoDiferimentoSubstituicaoTributaria.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).Sum(c => c.ValorIcmsOutras);
                            break;
                        default:
                            break;
                    }
                    
                    // Writes the line from the field values just set, with null as the second
                    // argument. All six fields are reassigned before this call, so no value
                    // carries over from the previous line.
                    AppendLine(stringBuilder, null);
                }
            }

            // The total pass uses the first group's entries only for their eleven column codes.
            // Their CFOP lists are not read in this pass.
            var totais = vol.FirstOrDefault();
            if(totais != null)
            {
                foreach (var detalhamento in totais.Detalhamentos)
                {
                    // Checks the whole movement list, not a filtered one. If the store returned
                    // any entry movement, all eleven total lines are written. That holds even when
                    // none of them passes SomenteEntradasExterior, and then the filtered sums come
                    // out as zero.
                    if (movimentos.IsEmpty()) continue;

                    _inscricaoEstadual.Value = entidade.IE.NoSimbols();
                    _anoMesDia.Value = _dapiStore.DataFinal;
                    _diaInical.Value = _dapiStore.DataInicio;
                    // Every total line uses code 42, which no group in the table uses.
                    _linha.Value = TipoOreracaoEntradaExterior.TotalizadorExterior;
                    _coluna.Value = detalhamento.TipoValor;
                    // The total pass filters by CST first and then by SomenteEntradasExterior, not
                    // by the per-group CFOP lists. The column rules otherwise mirror the group
                    // pass.
                    var valorDiferidas = movimentos.Where(c => ConstantesDapi.CstDifereridas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteEntradasExterior().Sum(c => c.ValorIcmsOutras);
                    switch (detalhamento.TipoValor)
                    {
                        case EntradasExterior.ValorFiscalExterior.ValorContabil:
                            // Sums over every movement passing SomenteEntradasExterior, whichever
                            // group's CFOP list it would match.
                            _valor.Value = movimentos.SomenteEntradasExterior().Sum(c => c.ValorContabil);
                            break;
                        case EntradasExterior.ValorFiscalExterior.BaseCalculo:
                            _valor.Value = movimentos.SomenteEntradasExterior().Sum(c => c.BaseIcms);
                            break;
                        case EntradasExterior.ValorFiscalExterior.ImpostoCreditado:
                            _valor.Value = movimentos.SomenteEntradasExterior().Sum(c => c.ValorIcms);
                            break;
                        case EntradasExterior.ValorFiscalExterior.ImpostoSemAproveitamentoCredito:
                            // Zero, as in the group pass.
                            _valor.Value = 0m;
                            break;
                        case EntradasExterior.ValorFiscalExterior.Isentas:
                            _valor.Value = movimentos.Where(c => ConstantesDapi.CstIsentas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteEntradasExterior().Sum(c => c.ValorIcsmIsentas);
                            break;
                        case EntradasExterior.ValorFiscalExterior.NaoTributadas:
                            // Same inverted CST test as the group pass, applied before the
                            // SomenteEntradasExterior filter.
                            _valor.Value = movimentos.Where(c => !ConstantesDapi.CstIsencaoReducao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteEntradasExterior().Sum(c => c.ValorIcsmIsentas);
                            break;
                        case EntradasExterior.ValorFiscalExterior.Reduzida:
                            _valor.Value = movimentos.Where(c => ConstantesDapi.CstReducao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteEntradasExterior().Sum(c => c.ValorIcsmIsentas);
                            break;
                        case EntradasExterior.ValorFiscalExterior.Diferidas:
                            _valor.Value = valorDiferidas;
                            break;
                        case EntradasExterior.ValorFiscalExterior.Suspensas:
                            _valor.Value = movimentos.Where(c => ConstantesDapi.CstSuspensas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteEntradasExterior().Sum(c => c.ValorIcmsOutras);
                            break;
                        case EntradasExterior.ValorFiscalExterior.Substituicao:
                            _valor.Value = movimentos.Where(c => ConstantesDapi.CstSubstituicao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteEntradasExterior().Sum(c => c.ValorIcmsOutras);
                            break;
                        case EntradasExterior.ValorFiscalExterior.Outras:
                            // Same inverted test as the group Outras column, applied to all
                            // movements before the SomenteEntradasExterior filter.
                            _valor.Value = movimentos.Where(c => !ConstantesDapi.CstSuspensaoDiferimentoSubstituicaoTributaria.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst))).SomenteEntradasExterior().Sum(c => c.ValorIcmsOutras);
                            break;
                        default:
                            break;
                    }
                    // Writes one total line per column code from the fields just set.
                    AppendLine(stringBuilder, null);
                }
            }
        }

        /// <summary>
        /// The overload that takes an explicit movement list is not supported and always throws.
        /// This register reads its movements from the store, so callers must use the
        /// single-argument Append.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            throw new NotSupportedException();
        }
    }
}
