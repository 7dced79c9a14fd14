/*
 * Builds a ressarcimento record for one entity and period. Entry movements that carry ICMS-ST
 * become entry lines, each with a per-unit amount. Exit movements are then matched against those
 * entries' remaining quantity, newest entry first, and both sides are totalled. The entry step
 * must run before the exit step, because exits lower SaldoQuantidade on the entry objects held in
 * RessarcimentoIcmsStEntradasList. The inventory methods then read both lists to add missing
 * items, fill zero quantities, spread per-item averages back onto exit lines or drop items, and
 * two exports write either list through FileHelpers with a hand-built semicolon header.
 */
#region Using

using Ionic.Zip;
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Linq;


using GaldeZa.DI.Sped;
using TaxOne.Tipos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.TabelasTemporarias;
using GaldeZa.DI.Entidades;
using FileHelpers;
using GaldeZa.DI.SpedFiscal;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.Apuracao;

#endregion

namespace GaldeZa.DI.RessarcimentoSt
{
    /// <summary>
    /// Keeps no per-instance state besides the inventory repository; every method works on the
    /// RessarcimentoIcmsSt passed in, mutating its lists and child objects in place, and reaches
    /// persistence through static DBTaxOne calls.
    /// </summary>
    public class RessarcimentoService
    {
        /// <summary>
        /// Used only by AtualizarInventarioSeNecessario, which loads the entity's inventory rows up
        /// to the period's final date to supply the descriptive fields copied into new inventory
        /// lines.
        /// </summary>
        private readonly InventarioRepository _inventarioRepository = new InventarioRepository();

        /// <summary>
        /// Model codes an entry movement must have to be considered. The exit array accepts these
        /// plus one more code. Readonly fixes only the array reference, so an element changed by
        /// any caller changes the filter for every instance.
        /// </summary>
        public static readonly string[] ModelosFiscaisRessarcimentoEntrada = { "01", "1B", "55" };
        /// <summary>
        /// Exits whose model is absent here never become exit lines, even when the item still has
        /// entry balance.
        /// </summary>
        public static readonly string[] ModelosFiscaisRessarcimentoSaida = { "01", "1B", "55", "65" };
        /// <summary>
        /// Compared with Entidade.UF to switch both the base-limit rule and the inventory update.
        /// RemoveInventarioItensSemCalculo compares against the same literal directly, so both
        /// places have to change together.
        /// </summary>
        private static string UF_MINAS_GERAIS = "MG";

        #region Metodos Ressarcimento

        /// <summary>
        /// Runs validation, movement loading, the entry build, exit matching and the totals, in
        /// that order. It returns the same instance it received, with its two lists, status and
        /// four totals filled in.
        /// </summary>
        public RessarcimentoIcmsSt CalcularRessarcimentoSt(RessarcimentoIcmsSt ressarcimentoSt)
        {
            // A zero PeriodoId means no apuração period was chosen; the check comes first, so the
            // duplicate lookup and the movement loads are skipped without one.
            if (ressarcimentoSt.PeriodoId == 0)
            {
                throw new Exception("Favor selecionar um período de apuração.");
            }

            // Throws when a Fechado record already exists for the same entity with exactly the
            // same start and end dates; a cancelled record, or one whose dates differ, does not
            // block.
            VerificaExisteRessarcimentoEntidadePeriodo(ressarcimentoSt.EntidadeId, ressarcimentoSt.DataInicial,
                ressarcimentoSt.DataFinal);
            // One list holds both entries (from DataBuscaInicial) and exits (from DataInicial);
            // both loaders below remove rows from this same list in place.
            var movimentos = GetMoviments(ressarcimentoSt);

            // Must precede the exit load, because the exit step reads this list and lowers each
            // entry's SaldoQuantidade, ValorRessarcir and ValorRessarcirICMS as exits consume it.
            ressarcimentoSt.RessarcimentoIcmsStEntradasList = CarregarNotasEntradasSujeitasRessarcimento(ressarcimentoSt, movimentos);
            ressarcimentoSt.RessarcimentoIcmsStSaidasList = CarregarNotasSaidasSujeitasRessarcimento(ressarcimentoSt, movimentos);

            // The Fechado status is what RemoveInventarioItensSemCalculo requires before acting.
            // Once a record with it is stored, VerificaExisteRessarcimentoEntidadePeriodo rejects
            // a new run for the same entity and dates.
            ressarcimentoSt.RessarcimentoStStatusEnum = RessarcimentoStStatusEnum.Fechado;

            // Summed after the exit step, so SaldoRessarcimento reflects what remains on entries
            // after exits consumed them. Example: an entry of 10 units at 15.00 per unit with 6
            // units sold leaves saldo 4 and ValorRessarcir 60.00, while TotalRessarcimento gets
            // the exit's 90.00.
            ressarcimentoSt.SaldoRessarcimento = ressarcimentoSt.RessarcimentoIcmsStEntradasList.Sum(c => c.ValorRessarcir);
            ressarcimentoSt.TotalRessarcimento = ressarcimentoSt.RessarcimentoIcmsStSaidasList.Sum(c => c.ValorRessarcir);
            // The ICMS pair follows the same split: entries keep saldo times ValorIcmsUnitario,
            // and exits carry assigned quantity times the matched entry's unit ICMS.
            ressarcimentoSt.SaldoRessarcimentoICMS =
                ressarcimentoSt.RessarcimentoIcmsStEntradasList.Sum(c => c.ValorRessarcirICMS);
            ressarcimentoSt.TotalRessarcimentoICMS =
                ressarcimentoSt.RessarcimentoIcmsStSaidasList.Sum(c => c.ValorRessarcirICMS);
            return ressarcimentoSt;
        }

        /// <summary>
        /// Replaces per-line exit values with per-item averages weighted by assigned quantity, and
        /// writes the same averages into that item's fiscal inventory lines. It expects the exit
        /// list filled by CalcularRessarcimentoSt and an InventarioFiscalId pointing at the
        /// inventory to update.
        /// </summary>
        public void CalcularValoresInventario(RessarcimentoIcmsSt ressarcimentoSt)
        {
            // Loaded once. The loop below edits these objects directly, and since groups are keyed
            // by item, each inventory line is matched by at most one group.
            var itensDoInventario =
                DBTaxOne.GetAll<InventarioFiscalItem>(new KeyValuePair<string, object>(
                    InventarioFiscalItem.FieldsName.InventarioFiscalId, ressarcimentoSt.InventarioFiscalId));
            // The key is an anonymous type wrapping Item, so lines group by item code alone,
            // whichever entry each was matched to.
            foreach (var itens in ressarcimentoSt.RessarcimentoIcmsStSaidasList.GroupBy(c => new { c.Item }))
            {
                // The divisor is the item's total assigned quantity. Lines built by
                // CarregarNotasSaidasSujeitasRessarcimento always carry a positive
                // QuantidadeAtribuida, so for them it is above zero. Example: lines of 4 units
                // with ICMS 48.00 and 6 units with ICMS 60.00 give 108.00 / 10 = 10.8 per unit.
                var valorIcmsUnitarioMedio = itens.Sum(c => c.ValorRessarcirICMS) / itens.Sum(c => c.QuantidadeAtribuida);
                // Same weighting for the ST amount: ST values of 60.00 and 96.00 on those lines
                // average 156.00 / 10 = 15.6 per unit.
                var valorIcmsStUnitarioMedio = itens.Sum(c => c.ValorRessarcir) / itens.Sum(c => c.QuantidadeAtribuida);
                // The base is per unit on each line, so it is multiplied back by quantity before
                // averaging: bases of 150 for 4 units and 160 for 6 units give (600 + 960) / 10 =
                // 156.
                var baseICMSStUnitarioMedio = itens.Sum(c => c.BaseIcmsStUnitarioED * c.QuantidadeAtribuida) / itens.Sum(c => c.QuantidadeAtribuida);
                // Only inventory lines with CodPropriedade "1" are touched; lines created by the
                // Adicionar methods get that value when no inventory source row exists.
                foreach (var invItem in itensDoInventario.Where(c => c.Item == itens.Key.Item && c.CodPropriedade == "1"))
                {
                    // Skips the inventory write when the item had neither ICMS nor ST to spread,
                    // leaving that line as it was; the exit lines below are still rewritten.
                    if (valorIcmsUnitarioMedio == decimal.Zero && valorIcmsStUnitarioMedio == decimal.Zero) continue;
                    // An empty quantity is filled with the item's total assigned exit quantity, so
                    // the line has a count to go with the unit values.
                    if (invItem.Qtd == decimal.Zero)
                    {
                        invItem.Qtd = itens.Sum(c => c.QuantidadeAtribuida);
                    }
                    // These are unit averages, not totals, so the inventory line's ICMS, ST base
                    // and ST fields hold per-unit figures.
                    invItem.ValorIcms = valorIcmsUnitarioMedio;
                    invItem.BaseIcmsSt = baseICMSStUnitarioMedio;
                    invItem.ValorIcmsSt = valorIcmsStUnitarioMedio;
                    invItem.Update();
                }
                // Walks the whole exit list filtered by item, so every line of the item gets the
                // same averages. The sums above were taken before any line changed.
                foreach (var saida in ressarcimentoSt.RessarcimentoIcmsStSaidasList.Where(c => c.Item == itens.Key.Item))
                {
                    saida.ValorIcmsUnitarioMedio = valorIcmsUnitarioMedio;
                    saida.ValorRessarcirICMS = saida.QuantidadeAtribuida * valorIcmsUnitarioMedio;
                    saida.ValorBaseIcmsStUnitarioMedio = baseICMSStUnitarioMedio;
                    saida.ValorIcmsStUnitarioMedio = valorIcmsStUnitarioMedio;
                    // The ST amount follows the same rule: 4 × 15.6 = 62.4 and 6 × 15.6 = 93.6.
                    saida.ValorRessarcir = saida.QuantidadeAtribuida * valorIcmsStUnitarioMedio;
                }
            }
        }

        /// <summary>
        /// Deletes inventory lines that carry no calculated value, but only when the user asked for
        /// it and the ressarcimento is Fechado. Outside MG the test is the line's own ST value; in
        /// MG it is whether the item appears on an entry inside the period or on any exit line.
        /// </summary>
        public void RemoveInventarioItensSemCalculo(RessarcimentoIcmsSt ressarcimentoSt)
        {

            // Returns without touching anything when either condition fails, so calling it on an
            // open or cancelled record does nothing.
            if (!ressarcimentoSt.RemoverItensInventario || ressarcimentoSt.RessarcimentoStStatusEnum != RessarcimentoStStatusEnum.Fechado) return;
            var entidade = DBTaxOne.GetByKey<Entidade>(ressarcimentoSt.EntidadeId, "Entidade");

            var itensDoInventario =
                DBTaxOne.GetAll<InventarioFiscalItem>(new KeyValuePair<string, object>(
                    InventarioFiscalItem.FieldsName.InventarioFiscalId, ressarcimentoSt.InventarioFiscalId));
            // The non-MG branch relies on ValorIcmsSt already present on the inventory lines,
            // which CalcularValoresInventario writes.
            if (entidade.UF != "MG")
            {

                // If no line has any ST value, the whole inventory is kept, so a run with nothing
                // calculated never empties it.
                if (!itensDoInventario.Where(c => c.ValorIcmsSt > decimal.Zero).Any()) return;
                // Each zero-ST line is fetched again by Id and removed through that fresh object,
                // not through the instance from the loaded list.
                foreach (var itens in itensDoInventario.Where(c => c.ValorIcmsSt == decimal.Zero))
                {
                    var item = DBTaxOne.GetByKey<InventarioFiscalItem>(itens.Id);
                    item.Remove();
                }
            }
            else
            {
                // The MG branch builds the set of item codes that keep their inventory line.
                // Duplicates between entries and exits do no harm, because the set is only queried
                // with Contains.
                var codigosItens = new List<string>();

                // Entries dated before DataInicial, whether loaded through DataBuscaInicial or
                // carried as saldos, do not keep an item by themselves; such an item survives only
                // if an exit line references it.
                var codItensEntradas = ressarcimentoSt.RessarcimentoIcmsStEntradasList.Where(c =>
                    c.DataMov >= ressarcimentoSt.DataInicial && c.DataMov <= ressarcimentoSt.DataFinal).GroupBy(c => c.Item).Select(c => c.Key).ToList();
                // All exit lines count, with no date test, since exit movements are already
                // limited to the period by GetMoviments.
                var codItensSaidas = ressarcimentoSt.RessarcimentoIcmsStSaidasList.GroupBy(c => c.Item).Select(c => c.Key).ToList();

                codigosItens.AddRange(codItensEntradas);
                codigosItens.AddRange(codItensSaidas);

                // ToList takes a snapshot of the lines to delete before any Remove call runs.
                foreach (var itensRemovidos in
                    itensDoInventario.Where(c => !codigosItens.Contains(c.Item)).ToList())
                {
                    itensRemovidos.StateRecord = eState.Removed;
                    itensRemovidos.Remove();
                }
            }
        }
        /// <summary>
        /// Cancels the ressarcimento unless its apuração period is Fechado, then updates and saves
        /// the record.
        /// </summary>
        public void CancelarRessarcimentoSt(RessarcimentoIcmsSt ressarcimentoSt)
        {

            // Loads apuração periods whose ID equals PeriodoId. If none is found, the status stays
            // as it was, yet the record is still updated and saved below.
            foreach (var periodoEmpresa in DBTaxOne.GetAll<ApuracaoPeriodo>(new KeyValuePair<string, object>(ApuracaoPeriodo.FieldsName.ID, ressarcimentoSt.PeriodoId)))
            {
                // Throws before the status changes, so a closed period leaves the record untouched
                // and unsaved.
                if (periodoEmpresa.StatusEnum == StatusPeriodoEnum.Fechado)
                {
                    throw new Exception("O Período de Apuração do ICMS está Fechado não é possível efetuar o cancelamento");
                }
                ressarcimentoSt.RessarcimentoStStatusEnum = RessarcimentoStStatusEnum.Cancelado;
            }

            ressarcimentoSt.Update();
            DBTaxOne.Save(ressarcimentoSt);
        }

        #region Itens Saida
        /// <summary>
        /// Builds exit lines by matching each qualifying exit against entry lines of the same item,
        /// newest entry first. An exit is split over several entries when one lacks enough balance.
        /// The method consumes SaldoQuantidade on the entry objects themselves and recomputes their
        /// remaining values.
        /// </summary>
        private List<RessarcimentoIcmsStSaidas> CarregarNotasSaidasSujeitasRessarcimento(RessarcimentoIcmsSt ressarcimentoSt, List<Movimento> movimentos)
        {
            // Gets a new instance on every match, so each element added to the list is a distinct
            // object.
            RessarcimentoIcmsStSaidas itemDevolucao;

            var entidade = DBTaxOne.GetByKey<Entidade>(ressarcimentoSt.EntidadeId);
            var movimentoEntradaRessarcimento = ressarcimentoSt.RessarcimentoIcmsStEntradasList;
            var lstMovimentosSaidasRessarcimento = new List<RessarcimentoIcmsStSaidas>();
            // CFOPs configured for this entity's exits; when none exist, no exit is dropped by
            // CFOP.
            var cfopsSaidas = DBTaxOne.GetAll<RessarcimentoStCFOPSaidas>().Where(c => c.EntityId == ressarcimentoSt.EntidadeId).ToList();

            // An alias, not a copy: removals below change the list CalcularRessarcimentoSt passed
            // in, which the entry step has already filtered.
            var movimentosSujeitosRessarcimemnto = movimentos;

            if (cfopsSaidas.Any())
            {
                // Drops this entity's exits whose CFOP is not configured. Entries are left alone
                // because the predicate tests the exit indicator.
                movimentosSujeitosRessarcimemnto.RemoveAll(m =>
                    m.Entidade == ressarcimentoSt.EntidadeId && m.IndicadorOperacao == IndicadorOperacaoEnum.Saida &&
                    cfopsSaidas.All(c => c.Cfop != m.Cfop));
            }

            //Cfops Orgao Publico
            foreach (var cf in DBTaxOne.GetAll<RessarcimentoStCFOPSaidas>()
                .Where(c => c.EntityId == ressarcimentoSt.EntidadeId && c.OrgaoPublico).ToList())
            {
                // For each CFOP flagged OrgaoPublico, an exit with that CFOP stays only if the
                // movement itself is flagged OrgaoPublico. Example: with the flag set on a
                // configured CFOP, a public-body sale using it is kept and an ordinary sale using
                // it is dropped.
                movimentosSujeitosRessarcimemnto.RemoveAll(x => x.Entidade == ressarcimentoSt.EntidadeId && x.IndicadorOperacao == IndicadorOperacaoEnum.Saida && x.OrgaoPublico == false && x.Cfop == cf.Cfop);
            }

            // Exits are kept only for items that have at least one entry line, carried saldos
            // included; an item with no ST entry produces no exit lines.
            Func<Movimento, Boolean> ItensSujeitosRessarcimento = (movimento) =>
              movimentoEntradaRessarcimento.Any(i => i.Item == movimento.Item);
            // Filters by exit model list, situation "00" and exit indicator before matching. The
            // result is materialised once, so the grouping and the inner filter read a fixed list.
            var movDevolucao = movimentosSujeitosRessarcimemnto.SomenteModelos(ModelosFiscaisRessarcimentoSaida).SomenteSituacoes("00").SomenteSaidas().Where(c => ItensSujeitosRessarcimento(c)).ToList();
            // The outer grouping yields each item once and the inner loop re-filters the full list
            // by that item, so each exit is visited exactly once.
            foreach (var movitem in movDevolucao.GroupBy(c => new { c.Item }))
            {
                foreach (var movSaidas in movDevolucao.Where(c => c.Item == movitem.Key.Item))
                {
                    // The quantity this exit still needs matched; it falls as entries absorb it.
                    var quantidadeDevolucao = movSaidas.Qtd;
                    // Candidates are entries of the same item dated on or before the exit's
                    // DocLanc, taken newest first. OrderByDescending is stable, so entries on the
                    // same date keep list order: lines built in this run come before carried
                    // saldos.
                    foreach (var movEntradas in movimentoEntradaRessarcimento.Where(c => c.Item == movSaidas.Item && c.DataMov <= movSaidas.DocLanc).OrderByDescending(c => c.DataMov))
                    {
                        // Once the exit is fully matched, or when an entry is exhausted, the entry
                        // is skipped; the loop keeps scanning rather than breaking.
                        if (quantidadeDevolucao <= decimal.Zero ||
                            movEntradas.SaldoQuantidade <= decimal.Zero) continue;
                        // The assigned quantity is the smaller of the entry balance and what the
                        // exit still needs. Example: an exit of 10 against a newer entry holding 4
                        // and an older one holding 8 assigns 4, then 6, leaving the older entry
                        // with 2.
                        var qtdresultante = movEntradas.SaldoQuantidade;
                        if (qtdresultante > quantidadeDevolucao)
                            qtdresultante = quantidadeDevolucao;
                        //lançando o item como saida correspondente a entrada.
                        itemDevolucao = new RessarcimentoIcmsStSaidas();
                        // These fields describe the exit document; the ED-suffixed block further
                        // down describes the matched entry.
                        itemDevolucao.EntidadeId = movSaidas.Entidade;
                        itemDevolucao.PeriodoId = ressarcimentoSt.PeriodoId;

                        //saidas
                        itemDevolucao.ObjType = movSaidas.ObjType;
                        itemDevolucao.DocEntry = movSaidas.DocEntry;
                        itemDevolucao.DataMov = movSaidas.DataEntradaSaida;
                        itemDevolucao.Modelo = movSaidas.Model;
                        itemDevolucao.Serie = movSaidas.SeriesStr;
                        itemDevolucao.Serial = movSaidas.Serial;
                        itemDevolucao.ChaveAcesso = movSaidas.ChaveNfe;
                        itemDevolucao.BPCode = movSaidas.CardCode;
                        // BPName is taken from the participant record here, while entry lines take
                        // the movement's CardName.
                        itemDevolucao.BPName = movSaidas.Participante.Nome;
                        itemDevolucao.CNPJ = movSaidas.Cnpj;
                        itemDevolucao.CPF = movSaidas.Cpf;
                        itemDevolucao.SUFRAMA = movSaidas.Participante.Suframa;
                        itemDevolucao.IE = movSaidas.Participante.Ie;
                        itemDevolucao.UF = movSaidas.Estado;
                        itemDevolucao.Municipio = movSaidas.Participante.CodigoMunicipio;
                        itemDevolucao.Endereco = movSaidas.Participante.Endereco;
                        itemDevolucao.Numero = movSaidas.Participante.Numero;
                        itemDevolucao.Complemento = movSaidas.Participante.Complemento;
                        itemDevolucao.Bairro = movSaidas.Participante.Bairro;
                        itemDevolucao.Cep = movSaidas.Participante.Cep;
                        itemDevolucao.Pais = movSaidas.Participante.CodigoPais;
                        itemDevolucao.CodIBGE = movSaidas.Participante.CodigoMunicipio;

                        itemDevolucao.SequencialItem = movSaidas.LineNum;
                        itemDevolucao.Item = movSaidas.Item;
                        itemDevolucao.Descricao = movSaidas.Descricao;
                        itemDevolucao.Quantidade = movSaidas.Qtd;
                        itemDevolucao.ValorUnitario = movSaidas.ValorUnitario;
                        itemDevolucao.ValorMercadorias = movSaidas.ValorMercadoria;
                        itemDevolucao.ValorContabil = movSaidas.ValorContabil;
                        itemDevolucao.CFOP = movSaidas.Cfop;
                        itemDevolucao.CstICMS = movSaidas.CstIcms;
                        itemDevolucao.BaseIcms = movSaidas.BaseIcms;
                        itemDevolucao.AliqIcms = movSaidas.AliqIcmsSt;
                        itemDevolucao.ValorIcms = movSaidas.ValorIcms;
                        itemDevolucao.BaseIcmsSt = movSaidas.BaseIcmsSt;
                        itemDevolucao.AliqIcmsSt = movSaidas.AliqIcmsSt;
                        itemDevolucao.ValorIcmsSt = movSaidas.ValorIcmsSt;
                        itemDevolucao.BaseIcmsStRetido = movSaidas.BaseICMSStRetido;
                        itemDevolucao.AliqIcmsStRetido = movSaidas.AliqICMSStRetido;
                        itemDevolucao.ValorIcmsStRetido = movSaidas.ValorICMSSTRetido;
                        itemDevolucao.BaseICMSEfetivo = movSaidas.BaseICMSEfetivo;
                        itemDevolucao.AliqICMSEfetivo = movSaidas.AliqICMSEfetivo;
                        itemDevolucao.ValorICMSEfetivo = movSaidas.ValorICMSEfetivo;

                        //Devolucao
                        itemDevolucao.ObjTypeED = movEntradas.ObjType;
                        itemDevolucao.DocEntryED = movEntradas.DocEntry;
                        // DataMovED is the entry date on which the candidate filter and the
                        // newest-first ordering were based.
                        itemDevolucao.DataMovED = movEntradas.DataMov;
                        itemDevolucao.ModeloED = movEntradas.Modelo;
                        itemDevolucao.SerieED = movEntradas.Serie;
                        itemDevolucao.SerialED = movEntradas.Serial;
                        itemDevolucao.ChaveAcessoED = movEntradas.ChaveAcesso;
                        itemDevolucao.ParticipanteED = movEntradas.Participante;
                        itemDevolucao.BPCodeED = movEntradas.BPCode;
                        itemDevolucao.BPNameED = movEntradas.BPName;
                        itemDevolucao.CNPJED = movEntradas.CNPJ;
                        itemDevolucao.CPFED = movEntradas.CPF;
                        itemDevolucao.SUFRAMAED = movEntradas.SUFRAMA;
                        itemDevolucao.IEED = movEntradas.IE;
                        itemDevolucao.UFED = movEntradas.UF;
                        itemDevolucao.MunicipioED = movEntradas.Municipio;
                        itemDevolucao.EnderecoED = movEntradas.Endereco;
                        itemDevolucao.NumeroED = movEntradas.Numero;
                        itemDevolucao.ComplementoED = movEntradas.Complemento;
                        itemDevolucao.BairroED = movEntradas.Bairro;
                        itemDevolucao.CepED = movEntradas.Cep;
                        itemDevolucao.PaisED = movEntradas.Pais;
                        itemDevolucao.CodIBGEED = movEntradas.CodIBGE;
                        itemDevolucao.SequencialItemED = movEntradas.SequencialItem;
                        itemDevolucao.ItemED = movEntradas.Item;
                        itemDevolucao.DescricaoED = movEntradas.Descricao;
                        itemDevolucao.UnidadeED = movEntradas.Unidade;
                        itemDevolucao.QuantidadeED = movEntradas.Quantidade;
                        itemDevolucao.ValorUnitarioED = movEntradas.ValorUnitario;
                        itemDevolucao.CFOPED = movEntradas.CFOP;
                        itemDevolucao.BaseIcmsED = movEntradas.BaseIcms;
                        itemDevolucao.AliqIcmsED = movEntradas.AliqIcms;
                        itemDevolucao.ValorIcmsED = movEntradas.ValorIcms;
                        itemDevolucao.BaseIcmsStED = movEntradas.BaseIcmsSt;
                        itemDevolucao.AliqIcmsStED = movEntradas.AliqIcmsSt;
                        itemDevolucao.ValorIcmsStED = movEntradas.ValorIcmsSt;
                        itemDevolucao.MVAStED = movEntradas.MVASt;
                        itemDevolucao.BaseIcmsStUnitarioED = movEntradas.BaseIcmsStUnitario;
                        itemDevolucao.BaseIcmsUnitarioED = movEntradas.BaseIcmsUnitario;
                        // ValorIcmsUnitarioED carries the entry's per-unit ICMS, computed on the
                        // limited base from ObterBaseUnitariaLimite; ValorRessarcirICMS below
                        // multiplies it by the assigned share.
                        itemDevolucao.ValorIcmsUnitarioED = movEntradas.ValorIcmsUnitario;
                        itemDevolucao.BaseUnitariaLimiteED = movEntradas.BaseUnitariaLimite;

                        //operacao
                        itemDevolucao.QuantidadeAtribuida = qtdresultante;
                        // The per-unit amount comes from the entry, so each split line is valued
                        // at the rate of the entry it consumed, not from the exit's own tax
                        // fields.
                        itemDevolucao.ValorUnitarioRessarcimento = movEntradas.ValorUnitarioRessarcimento;
                        // Rounded to two places per split line; at 15.00 per unit, lines of 4 and
                        // 6 units give 60.00 and 90.00.
                        itemDevolucao.ValorRessarcir = Math.Round(
                            qtdresultante *
                            itemDevolucao.ValorUnitarioRessarcimento, 2);
                        itemDevolucao.ValorRessarcirICMS = Math.Round(qtdresultante *
                            itemDevolucao.ValorIcmsUnitarioED, 2);
                        // FCP comes from the exit movement, unlike the ressarcimento amounts
                        // above, which come from the entry.
                        itemDevolucao.ValorFcpIcmsST = movSaidas.ValorFcpIcmsSt;

                        //Calculo ICMS ST customizado
                        itemDevolucao.QuantidadeAtribuidaCustomizado = qtdresultante;
                        // The customised variant uses the entry's unlimited ICMS base instead of
                        // BaseUnitariaLimite. Example: a base of 100 per unit at 12% gives 12.00,
                        // and an ST base of 150 at 18% gives 27.00 − 12.00 = 15.00 per unit.
                        itemDevolucao.ValorIcmsUnitarioEDCustomizado = movEntradas.BaseIcmsUnitario * (movEntradas.AliqIcms / 100);
                        itemDevolucao.ValorUnitarioRessarcimentoCustomizado = movEntradas.BaseIcmsStUnitario *
                            (movEntradas.AliqIcmsSt / 100) - itemDevolucao.ValorIcmsUnitarioEDCustomizado;
                        // Both customised totals are rounded to two places, like the standard
                        // pair, on the same assigned quantity.
                        itemDevolucao.ValorRessarciamentoIcmsStCustomizado = Math.Round(
                            itemDevolucao.QuantidadeAtribuidaCustomizado *
                            itemDevolucao.ValorUnitarioRessarcimentoCustomizado, 2);
                        itemDevolucao.ValorRessarciamentoIcmsCustomizado = Math.Round(
                            itemDevolucao.QuantidadeAtribuidaCustomizado *
                            itemDevolucao.ValorIcmsUnitarioEDCustomizado, 2);
                        lstMovimentosSaidasRessarcimento.Add(itemDevolucao);

                        //processamento devolução.
                        movEntradas.SaldoQuantidade -= qtdresultante;
                        quantidadeDevolucao -= qtdresultante;
                        if (movEntradas.SaldoQuantidade < decimal.Zero)
                        {
                            movEntradas.SaldoQuantidade = decimal.Zero;
                        }

                        // The entry's remaining values are recomputed from its new balance with
                        // two-place rounding, replacing the unrounded figures set when the entry
                        // was built. Example: 2 units left at 15.00 gives 30.00.
                        movEntradas.ValorRessarcir = Math.Round(
                            movEntradas.SaldoQuantidade *
                            movEntradas.ValorUnitarioRessarcimento, 2);
                        movEntradas.ValorRessarcirICMS = Math.Round(
                            movEntradas.SaldoQuantidade *
                            movEntradas.ValorIcmsUnitario, 2);
                        // Update runs on every consumption, so an entry matched by several exits
                        // is updated several times.
                        movEntradas.Update();
                    }
                }
            }
            // Lines come out in item-group order, then exit order, then newest entry first.
            return lstMovimentosSaidasRessarcimento;
        }
        #endregion


        #region Itens Entrada

        /// <summary>
        /// Loads every RessarcimentoIcmsSt and checks in memory for a Fechado one with identical
        /// entity, start and end dates; periods that overlap but are not equal pass.
        /// </summary>
        private void VerificaExisteRessarcimentoEntidadePeriodo(int pEntidadeId, DateTime pDtInicial, DateTime pDtFinal)
        {
            var Existe = DBTaxOne.GetAll<RessarcimentoIcmsSt>().Exists(c =>
             (c.EntidadeId == pEntidadeId) &&
             (c.DataInicial == pDtInicial) &&
             (c.DataFinal == pDtFinal) &&
             (c.RessarcimentoStStatusEnum == RessarcimentoStStatusEnum.Fechado));

            if (Existe)
            {
                throw new Exception(string.Format("Já existe um Ressarcimento para esta entidade e período !"));
            }
        }

        /// <summary>
        /// True when any of the four emission fields is positive. These fields take priority in
        /// DefinirValoresDoIcmsST, and on their own they admit a movement to the entry list.
        /// </summary>
        private bool ComIcmsStNoCampoDeUsuario(Movimento movimento)
        {
            return movimento.ICMSSubSTEmissao > decimal.Zero || movimento.BaseICMSSTEmissao > decimal.Zero || movimento.pSTEmissao > decimal.Zero || movimento.ICMSSTRetEmissao > decimal.Zero;
        }

        /// <summary>
        /// True when any destacado, antecipado or retido ST field is positive. Retido is counted
        /// here but is not summed in DefinirValoresDoIcmsST; beyond this test it only steers
        /// BuscaCodigoRestituicao.
        /// </summary>
        private bool ComIcmsST(Movimento movimento)
        {
            return movimento.BaseIcmsStAntecipado > decimal.Zero || movimento.BaseIcmsStDestacado > decimal.Zero || movimento.ValorICMSSTDestacado > decimal.Zero || movimento.ValorICMSSTRetido > decimal.Zero || movimento.ValorICMSStAntecipado > decimal.Zero;
        }

        /// <summary>
        /// Chooses one source for the ICMS and ST values: the emission fields as a whole set when
        /// any of them is positive, otherwise destacado plus antecipado. Example: a destacado ST
        /// base of 100 with an antecipado base of 50 gives BaseIcmsSt 150; rates and values are
        /// added the same way.
        /// </summary>
        private void DefinirValoresDoIcmsST(RessarcimentoIcmsStEntradas ressarcimento, Movimento movimento)
        {

            if (ComIcmsStNoCampoDeUsuario(movimento))
            {
                // In this branch ValorIcms also comes from the emission fields, replacing the
                // destacado ICMS used in the other branch.
                ressarcimento.ValorIcms = movimento.ICMSSubSTEmissao;
                ressarcimento.BaseIcmsSt = movimento.BaseICMSSTEmissao;
                ressarcimento.AliqIcmsSt = movimento.pSTEmissao;
                ressarcimento.ValorIcmsSt = movimento.ICMSSTRetEmissao;
            }
            else
            {
                ressarcimento.ValorIcms = movimento.ValorIcmsDestacado;
                ressarcimento.BaseIcmsSt = movimento.BaseIcmsStDestacado + movimento.BaseIcmsStAntecipado;
                ressarcimento.AliqIcmsSt = movimento.AliqIcmsStDestacado + movimento.AliqIcmsStAntecipado;
                ressarcimento.ValorIcmsSt = movimento.ValorICMSSTDestacado + movimento.ValorICMSStAntecipado;
            }
        }

        /// <summary>
        /// Mutates the movement itself. With a zero base the rate becomes zero, so the entry's ICMS
        /// per unit comes out as zero whatever limit base is chosen.
        /// </summary>
        private void ZerarAliquotaIcmsCasoBaseZero(Movimento movimento)
        {
            if (movimento.BaseIcmsDestacado == decimal.Zero)
            {
                movimento.AliqIcmsDestacado = decimal.Zero;
            }
        }

        /// <summary>
        /// Builds entry lines from qualifying movements, working out per-unit bases, the limited
        /// base and the per-unit ressarcimento amount. It then appends copies of saldo lines
        /// returned by GetBySaldos for the period. New lines start with SaldoQuantidade equal to
        /// their full quantity.
        /// </summary>
        private List<RessarcimentoIcmsStEntradas> CarregarNotasEntradasSujeitasRessarcimento(RessarcimentoIcmsSt ressarcimentoSt, List<Movimento> movimentos)
        {
            var lstMovimentosEntradasRessarcimento = new List<RessarcimentoIcmsStEntradas>();

            // CFOPs configured for this entity's entries; with none configured, every entry CFOP
            // passes.
            var cfopsEntrada = DBTaxOne.GetAll<RessarcimentoStCFOPEntradas>().Where(c => c.EntityId == ressarcimentoSt.EntidadeId).ToList();
            var entidade = DBTaxOne.GetByKey<Entidade>(ressarcimentoSt.EntidadeId, "Entidade");

            // An alias of the shared list: the RemoveAll below also removes these rows for the
            // exit step that runs afterwards.
            var movimentosSujeitosRessarcimemnto = movimentos;

            if (cfopsEntrada.Any())
            {
                movimentosSujeitosRessarcimemnto.RemoveAll(m =>
                    m.Entidade == ressarcimentoSt.EntidadeId && m.IndicadorOperacao == IndicadorOperacaoEnum.Entrada &&
                    cfopsEntrada.All(c => c.Cfop != m.Cfop));
            }
            // Keeps entries of the entry models and situation "00" whose ST comes either from the
            // emission fields, or from destacado, antecipado or retido fields while the movement's
            // BaseIcmsSt is zero. A movement with a non-zero BaseIcmsSt qualifies only through the
            // emission fields.
            var movEntradas = movimentosSujeitosRessarcimemnto.SomenteModelos(ModelosFiscaisRessarcimentoEntrada).SomenteSituacoes("00").SomenteEntradas().Where(c => ((c.BaseIcmsSt == decimal.Zero && ComIcmsST(c)) || ComIcmsStNoCampoDeUsuario(c)));
            foreach (var movEntradasSt in movEntradas)
            {
                var rEntradaSt = new RessarcimentoIcmsStEntradas();

                // Runs before AliqIcms is copied below, so the copy sees the zeroed rate.
                ZerarAliquotaIcmsCasoBaseZero(movEntradasSt);
                rEntradaSt.EntidadeId = movEntradasSt.Entidade;
                rEntradaSt.PeriodoId = ressarcimentoSt.PeriodoId;
                rEntradaSt.ObjType = movEntradasSt.ObjType;
                rEntradaSt.DocEntry = movEntradasSt.DocEntry;
                rEntradaSt.DataMov = movEntradasSt.DataEntradaSaida;
                rEntradaSt.Modelo = movEntradasSt.Model;
                rEntradaSt.Serie = movEntradasSt.SeriesStr;
                rEntradaSt.Serial = movEntradasSt.Serial;
                rEntradaSt.ChaveAcesso = movEntradasSt.ChaveNfe;
                // Stores the participant code with NoSimbols applied; the exit step later copies
                // this value into ParticipanteED.
                rEntradaSt.Participante = movEntradasSt.Participante.Codigo.NoSimbols();
                rEntradaSt.BPCode = movEntradasSt.CardCode;
                rEntradaSt.BPName = movEntradasSt.CardName;
                rEntradaSt.CNPJ = movEntradasSt.Cnpj;
                rEntradaSt.CPF = movEntradasSt.Cpf;
                rEntradaSt.SUFRAMA = movEntradasSt.Participante.Suframa;
                rEntradaSt.IE = movEntradasSt.InscrEstadual;
                rEntradaSt.UF = movEntradasSt.Estado;
                rEntradaSt.PkAddres = "";
                rEntradaSt.Municipio = movEntradasSt.CodigoIbgeMunicipio;
                rEntradaSt.Endereco = movEntradasSt.Participante.Endereco;
                rEntradaSt.Numero = movEntradasSt.Participante.Numero;
                rEntradaSt.Complemento = movEntradasSt.Participante.Complemento;
                rEntradaSt.Bairro = movEntradasSt.Participante.Bairro;
                rEntradaSt.Cep = movEntradasSt.Participante.Cep;
                rEntradaSt.Pais = movEntradasSt.Participante.CodigoPais;
                rEntradaSt.CodIBGE = movEntradasSt.CodigoIbgeMunicipio;
                rEntradaSt.SequencialItem = movEntradasSt.LineNum;
                rEntradaSt.Item = movEntradasSt.Item;
                rEntradaSt.Descricao = movEntradasSt.Descricao;
                rEntradaSt.Unidade = movEntradasSt.UnitMsr;
                // Quantidade and SaldoQuantidade both start at InvQty; the exit step lowers only
                // the saldo.
                rEntradaSt.Quantidade = movEntradasSt.InvQty;
                rEntradaSt.SaldoQuantidade = movEntradasSt.InvQty;
                rEntradaSt.ValorUnitario = movEntradasSt.ValorUnitario;
                rEntradaSt.ValorMercadorias = movEntradasSt.ValorMercadoria;
                rEntradaSt.ValorContabil = movEntradasSt.ValorContabil;
                rEntradaSt.CFOP = movEntradasSt.Cfop;
                rEntradaSt.BaseIcms = movEntradasSt.BaseIcmsDestacado;
                rEntradaSt.AliqIcms = movEntradasSt.AliqIcmsDestacado;
                rEntradaSt.MVASt = movEntradasSt.MVASt;

                // Must run before the unit values below, which divide and apply rates to the
                // BaseIcmsSt and AliqIcmsSt set here.
                DefinirValoresDoIcmsST(rEntradaSt, movEntradasSt);

                // Quantidade must be non-zero, because decimal division by zero throws and aborts
                // the whole calculation. Example: a base of 1000 and an ST base of 1500 over 10
                // units give 100 and 150 per unit.
                rEntradaSt.BaseIcmsUnitario = rEntradaSt.BaseIcms / rEntradaSt.Quantidade;
                rEntradaSt.BaseIcmsStUnitario = rEntradaSt.BaseIcmsSt / rEntradaSt.Quantidade;
                // Picks between the two unit bases according to the entity's UF and the MG flag.
                // With 100 and 150, and the flag not applying, it returns 100.
                rEntradaSt.BaseUnitariaLimite = ObterBaseUnitariaLimite(rEntradaSt, entidade, ressarcimentoSt);
                // Rates are percentages, hence the division by 100: 100 at 12% gives 12.00 ICMS
                // per unit.
                rEntradaSt.ValorIcmsUnitario = rEntradaSt.BaseUnitariaLimite * (rEntradaSt.AliqIcms / 100);

                // The per-unit amount is the ST on the unit ST base less the ICMS on the limited
                // base: 150 at 18% is 27.00, minus 12.00 gives 15.00. It goes negative when the
                // ICMS part is larger.
                rEntradaSt.ValorUnitarioRessarcimento = (rEntradaSt.BaseIcmsStUnitario * (rEntradaSt.AliqIcmsSt / 100)) - rEntradaSt.ValorIcmsUnitario;
                // Not rounded here; the exit step rewrites it with two-place rounding only for
                // entries it consumes. 10 units at 15.00 give 150.00.
                rEntradaSt.ValorRessarcir = rEntradaSt.SaldoQuantidade * rEntradaSt.ValorUnitarioRessarcimento;

                // 10 units at 12.00 give 120.00.
                rEntradaSt.ValorRessarcirICMS = rEntradaSt.SaldoQuantidade * rEntradaSt.ValorIcmsUnitario;
                rEntradaSt.ValorIPIDestacado = movEntradasSt.ValorIpiDestacado;
                rEntradaSt.ValorFcpIcmsST = movEntradasSt.ValorFcpIcms;

                // Retido wins over antecipado when both are positive; see BuscaCodigoRestituicao.
                string codRestituicao = BuscaCodigoRestituicao(movEntradasSt);
                rEntradaSt.CodigoRestituicao = codRestituicao;

                lstMovimentosEntradasRessarcimento.Add(rEntradaSt);
            }

            // Saldo lines for the entity and dates come from the repository and are copied field
            // by field into new objects tagged with the current PeriodoId. Their stored saldo and
            // values are kept as they are, not recomputed.
            var saldos = DBTaxOne.CreateObject<RessarcimentoIcmsStEntradas>().GetBySaldos(ressarcimentoSt.EntidadeId, ressarcimentoSt.DataInicial, ressarcimentoSt.DataFinal);

            foreach (var saldo in saldos)
            {
                var ressarcimento = new RessarcimentoIcmsStEntradas();

                ressarcimento.EntidadeId = saldo.EntidadeId;
                ressarcimento.PeriodoId = ressarcimentoSt.PeriodoId;
                ressarcimento.ObjType = saldo.ObjType;
                ressarcimento.DocEntry = saldo.DocEntry;
                ressarcimento.DataMov = saldo.DataMov;
                ressarcimento.Modelo = saldo.Modelo;
                ressarcimento.Serie = saldo.Serie;
                ressarcimento.Serial = saldo.Serial;
                ressarcimento.ChaveAcesso = saldo.ChaveAcesso;
                ressarcimento.Participante = saldo.Participante;
                ressarcimento.BPCode = saldo.BPCode;
                ressarcimento.BPName = saldo.BPName;
                ressarcimento.CNPJ = saldo.CNPJ;
                ressarcimento.CPF = saldo.CPF;
                ressarcimento.SUFRAMA = saldo.SUFRAMA;
                ressarcimento.IE = saldo.IE;
                ressarcimento.UF = saldo.UF;
                ressarcimento.PkAddres = "";
                ressarcimento.Municipio = saldo.Municipio;
                ressarcimento.Endereco = saldo.Endereco;
                ressarcimento.Numero = saldo.Numero;
                ressarcimento.Complemento = saldo.Complemento;
                ressarcimento.Bairro = saldo.Bairro;
                ressarcimento.Cep = saldo.Cep;
                ressarcimento.Pais = saldo.Pais;
                ressarcimento.CodIBGE = saldo.CodIBGE;
                ressarcimento.SequencialItem = saldo.SequencialItem;
                ressarcimento.Item = saldo.Item;
                ressarcimento.Descricao = saldo.Descricao;
                ressarcimento.Unidade = saldo.Unidade;
                ressarcimento.Quantidade = saldo.Quantidade;
                // Starts from the stored remaining balance, so the exit step can consume only what
                // that saldo line still had.
                ressarcimento.SaldoQuantidade = saldo.SaldoQuantidade;
                ressarcimento.ValorUnitario = saldo.ValorUnitario;
                ressarcimento.ValorMercadorias = saldo.ValorMercadorias;
                ressarcimento.ValorContabil = saldo.ValorContabil;
                ressarcimento.CFOP = saldo.CFOP;
                ressarcimento.BaseIcms = saldo.BaseIcms;
                ressarcimento.AliqIcms = saldo.AliqIcms;
                ressarcimento.ValorIcms = saldo.ValorIcms;
                ressarcimento.BaseIcmsUnitario = saldo.BaseIcmsUnitario;
                ressarcimento.BaseIcmsSt = saldo.BaseIcmsSt;
                ressarcimento.AliqIcmsSt = saldo.AliqIcmsSt;
                ressarcimento.ValorIcmsSt = saldo.ValorIcmsSt;
                ressarcimento.BaseIcmsStUnitario = saldo.BaseIcmsStUnitario;
                ressarcimento.BaseUnitariaLimite = saldo.BaseUnitariaLimite;
                ressarcimento.ValorIcmsUnitario = saldo.ValorIcmsUnitario;
                ressarcimento.ValorUnitarioRessarcimento = saldo.ValorUnitarioRessarcimento;
                ressarcimento.ValorRessarcir = saldo.ValorRessarcir;
                ressarcimento.ValorRessarcirICMS = saldo.ValorRessarcirICMS;
                ressarcimento.CodigoRestituicao = saldo.CodigoRestituicao;
                ressarcimento.MVASt = saldo.MVASt;
                ressarcimento.ValorIPIDestacado = saldo.ValorIPIDestacado;
                // Appended after the lines built above, which sets the tie order among same-date
                // entries in the exit step.
                lstMovimentosEntradasRessarcimento.Add(ressarcimento);

            }

            return lstMovimentosEntradasRessarcimento;
        }

        /// <summary>
        /// Returns the larger of the two unit bases when the entity is in MG and
        /// ConsiderarBaseICMSSTUnitarioMenorQueICMSMG is set, and the smaller one otherwise.
        /// Example: an ICMS unit base of 120 and an ST unit base of 100 give 120 with the flag in
        /// MG and 100 in every other case. Equal bases return that value either way.
        /// </summary>
        private decimal ObterBaseUnitariaLimite(RessarcimentoIcmsStEntradas movEntradasIcmsSt, Entidade entidade, RessarcimentoIcmsSt ressarcimentoSt)
        {
            if (entidade.UF.Equals(UF_MINAS_GERAIS) && ressarcimentoSt.ConsiderarBaseICMSSTUnitarioMenorQueICMSMG)
            {
                if (movEntradasIcmsSt.BaseIcmsUnitario > movEntradasIcmsSt.BaseIcmsStUnitario)
                {
                    return movEntradasIcmsSt.BaseIcmsUnitario;
                }
                else { return movEntradasIcmsSt.BaseIcmsStUnitario; }
            }
            else
            {
                if (movEntradasIcmsSt.BaseIcmsStUnitario < movEntradasIcmsSt.BaseIcmsUnitario)
                {
                    return movEntradasIcmsSt.BaseIcmsStUnitario;
                }
                else { return movEntradasIcmsSt.BaseIcmsUnitario; }
            }

        }

        /// <summary>
        /// Classifies the entry by which ST field is positive, checking retido first, then
        /// antecipado, and falling back to the third code when neither is. The enum member is
        /// passed through To&lt;int&gt;() and stored as text.
        /// </summary>
        private string BuscaCodigoRestituicao(Movimento movEntradasSt)
        {
            string codigoRestituicao = string.Empty;

            if (movEntradasSt.ValorICMSSTRetido > decimal.Zero)
            {
                codigoRestituicao = (RessarcimentoStCodigoRestituicaoEnum.RemetenteDireto).To<int>().ToString();
            }
            else if (movEntradasSt.ValorICMSStAntecipado > decimal.Zero)
            {
                codigoRestituicao = (RessarcimentoStCodigoRestituicaoEnum.ProprioDeclarante).To<int>().ToString();
            }
            else
            {
                codigoRestituicao = (RessarcimentoStCodigoRestituicaoEnum.RemetenteIndireto).To<int>().ToString();
            }
            return codigoRestituicao;
        }

        #endregion

        #endregion

        /// <summary>
        /// Loads entries from DataBuscaInicial and exits from DataInicial, both up to DataFinal, so
        /// exits in the period can be matched against purchases made before it. The exit list is
        /// appended onto the entry list, and both loaders filter that combined list in place.
        /// </summary>
        private static List<Movimento> GetMoviments(RessarcimentoIcmsSt ressarcimentoSt)
        {
            var movFactory = new MovimentoRepositorio();

            var movimentosEntrada =
                movFactory.GetAll(ressarcimentoSt.EntidadeId, IndicadorOperacaoEnum.Entrada, ressarcimentoSt.DataBuscaInicial, ressarcimentoSt.DataFinal);
            var movimentosSaida =
                movFactory.GetAll(ressarcimentoSt.EntidadeId, IndicadorOperacaoEnum.Saida, ressarcimentoSt.DataInicial, ressarcimentoSt.DataFinal);

            movimentosEntrada.AddRange(movimentosSaida);

            return movimentosEntrada;
        }

        /// <summary>
        /// Thin wrapper over DBTaxOne.Save. CalcularRessarcimentoSt does not call it, so a computed
        /// result is stored only when the caller does.
        /// </summary>
        public void Save(RessarcimentoIcmsSt ressarcimentoSt)
        {
            DBTaxOne.Save(ressarcimentoSt);
        }

        /// <summary>
        /// Writes the entry export with FileHelpers. HeaderText supplies the header line the engine
        /// writes, so the column titles come from ObterCabecalhoEntradas.
        /// </summary>
        public void ExoprtToCsvEntradas(List<RessarcimentoIcmsStEntradasFileHelpers> listEntradas, string formFileName)
        {
            var file = new FileHelperEngine(typeof(RessarcimentoIcmsStEntradasFileHelpers));
            file.HeaderText = ObterCabecalhoEntradas();
            file.WriteFile(formFileName, listEntradas);
        }

        /// <summary>
        /// Builds the header back to front: each statement prepends a description and a semicolon.
        /// So DocEntry, set last, becomes the first column, and ValorFcpIcmsST, set first, becomes
        /// the last, followed by a trailing semicolon. A new column goes in reverse position here
        /// and must line up with the field order of RessarcimentoIcmsStEntradasFileHelpers to sit
        /// over its data.
        /// </summary>
        private static string ObterCabecalhoEntradas()
        {
            String cabec = RessarcimentoIcmsStEntradas.FieldsDescription.ValorFcpIcmsST + ";";
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.CodigoRestituicao + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.ValorIPIDestacado + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.ValorRessarcirICMS + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.ValorRessarcir + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.ValorUnitarioRessarcimento + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.BaseUnitariaLimite + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.BaseIcmsStUnitario + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.ValorIcmsSt + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.AliqIcmsSt + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.BaseIcmsSt + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.ValorIcmsUnitario + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.BaseIcmsUnitario + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.MVASt + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.ValorIcms + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.AliqIcms + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.BaseIcms + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.CFOP + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.ValorContabil + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.ValorMercadorias + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.ValorUnitario + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.SaldoQuantidade + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.Quantidade + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.Unidade + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.Descricao + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.Item + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.SequencialItem + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.CodIBGE + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.Pais + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.Cep + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.Bairro + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.Complemento + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.Numero + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.Endereco + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.Municipio + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.PkAddres + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.UF + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.IE + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.SUFRAMA + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.CPF + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.CNPJ + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.BPName + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.BPCode + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.Participante + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.ChaveAcesso + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.Serial + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.Serie + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.Modelo + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.DataMov + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.ObjType + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.PeriodoId + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.EntidadeId + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.RessarcimentoStId + ";" + cabec;
            cabec = RessarcimentoIcmsStEntradas.FieldsDescription.DocEntry + ";" + cabec;
            return cabec;
        }

        /// <summary>
        /// Same pattern for exit records; despite its name, listEntradas holds
        /// RessarcimentoIcmsStSaidasFileHelpers rows.
        /// </summary>
        public void ExoprtToCsvSaidas(List<RessarcimentoIcmsStSaidasFileHelpers> listEntradas, string formFileName)
        {
            var file = new FileHelperEngine(typeof(RessarcimentoIcmsStSaidasFileHelpers));
            file.HeaderText = ObterCabecalhoSaidas();
            file.WriteFile(formFileName, listEntradas);
        }


        /// <summary>
        /// Also built back to front. DocEntry ends up first, followed by the exit-document columns,
        /// then the ED block for the matched entry, then the calculated values. The customised
        /// columns close the line, with QuantidadeAtribuidaCustomizado last before the trailing
        /// semicolon.
        /// </summary>
        private string ObterCabecalhoSaidas()
        {
            String cabec = RessarcimentoIcmsStSaidas.FieldsDescription.QuantidadeAtribuidaCustomizado + ";";
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ValorUnitarioRessarcimentoCustomizado + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ValorIcmsUnitarioEDCustomizado + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ValorRessarciamentoIcmsStCustomizado + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ValorRessarciamentoIcmsCustomizado + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ValorFcpIcmsST + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ValorIcmsStUnitarioMedio + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ValorBaseIcmsStUnitarioMedio + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ValorIcmsUnitarioMedio + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ValorICMSEfetivo + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.AliqICMSEfetivo + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.BaseICMSEfetivo + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ValorRessarcirICMS + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ValorRessarcir + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ValorUnitarioRessarcimento + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.QuantidadeAtribuida + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.BaseUnitariaLimiteED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.BaseIcmsStUnitarioED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ValorIcmsUnitarioED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.BaseIcmsUnitarioED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.MVAStED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ValorIcmsStED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.AliqIcmsStED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.BaseIcmsStED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ValorIcmsED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.AliqIcmsED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.BaseIcmsED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.CFOPED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ValorContabilED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ValorMercadoriasED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ValorUnitarioED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.QuantidadeED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.UnidadeED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.DescricaoED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ItemED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.SequencialItemED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.CodIBGEED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.PaisED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.CepED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.BairroED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ComplementoED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.NumeroED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.EnderecoED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.MunicipioED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.UFED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.IEED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.SUFRAMAED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.CPFED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.CNPJED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.BPNameED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.BPCodeED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ParticipanteED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ChaveAcessoED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.SerialED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.SerieED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ModeloED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.DataMovED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.DocEntryED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ObjTypeED + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ValorIcmsSt + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.AliqIcmsSt + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.BaseIcmsSt + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ValorIcms + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.AliqIcms + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.BaseIcms + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.CFOP + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ValorContabil + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ValorMercadorias + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ValorUnitario + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.Quantidade + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.Descricao + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.Item + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.SequencialItem + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.CodIBGE + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.Pais + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.Cep + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.Bairro + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.Complemento + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.Numero + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.Endereco + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.Municipio + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.UF + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.IE + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.SUFRAMA + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.CPF + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.CNPJ + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.BPName + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.BPCode + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ChaveAcesso + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.Serial + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.Serie + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.Modelo + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.DataMov + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.ObjType + ";" + cabec;
            cabec = RessarcimentoIcmsStSaidas.FieldsDescription.DocEntry + ";" + cabec;
            return cabec;
        }


        /// <summary>
        /// Runs only for MG entities. It completes the fiscal inventory with items that appear on
        /// entry or exit lines but have no inventory line, then fills lines whose quantity is zero.
        /// It expects the lists filled by CalcularRessarcimentoSt and a valid InventarioFiscalId.
        /// </summary>
        public void AtualizarInventarioSeNecessario(RessarcimentoIcmsSt ressarcimentoSt)
        {
            var entidade = DBTaxOne.GetByKey<Entidade>(ressarcimentoSt.EntidadeId, "Entidade");
            if (entidade.UF != UF_MINAS_GERAIS)
                return;

            var inventarioFiscalItens = DBTaxOne.GetAll<InventarioFiscalItem>(new KeyValuePair<string, object>(InventarioFiscalItem.FieldsName.InventarioFiscalId, ressarcimentoSt.InventarioFiscalId));
            // Source rows for descriptive fields, looked up by item. An item missing here still
            // gets a line, built from a blank Inventario with only CodPropriedade set.
            var dadosInventario = _inventarioRepository.GetAll(ressarcimentoSt.EntidadeId, ressarcimentoSt.DataFinal);

            // Order matters: each adder appends its new lines to inventarioFiscalItens. So the
            // exit adder skips items the entry adder just created, and the quantity update sees
            // every line, new ones included.
            AdicioanrItensEntradaInventario(inventarioFiscalItens, ressarcimentoSt, entidade, dadosInventario);
            AdicionarItensSaidaInventario(inventarioFiscalItens, ressarcimentoSt, entidade, dadosInventario);
            AtualizarSaldoDoInventario(inventarioFiscalItens, ressarcimentoSt, dadosInventario);
        }

        /// <summary>
        /// Adds one inventory line per item that has entry lines dated within the period but no
        /// inventory line yet. Its quantity is the sum of those entries' full quantities.
        /// </summary>
        private void AdicioanrItensEntradaInventario(List<InventarioFiscalItem> inventariofiscal, RessarcimentoIcmsSt ressarcimentoSt,
       Entidade entidade, List<Inventario> inventario)
        {
            var codItensInventario = inventariofiscal.GroupBy(c => c.Item).Select(c => c.Key).ToList();
            // Entries dated before DataInicial, such as carried saldos or purchases picked up
            // through DataBuscaInicial, are excluded, so they never create lines.
            var itensQueNaoEstaoNoInventario = ressarcimentoSt.RessarcimentoIcmsStEntradasList.Where(c => !codItensInventario.Contains(c.Item) && c.DataMov >= ressarcimentoSt.DataInicial && c.DataMov <= ressarcimentoSt.DataFinal).GroupBy(c => c.Item);

            if (!itensQueNaoEstaoNoInventario.Any()) return;
            foreach (var itemQueNaoEstaNoInventario in itensQueNaoEstaoNoInventario)
            {
                var inv = inventario.FirstOrDefault(c => c.Item == itemQueNaoEstaNoInventario.Key);
                if (inv == null)
                {
                    // The fallback keeps CodPropriedade "1", so the new line passes
                    // CalcularValoresInventario's filter; every other copied field stays at its
                    // default.
                    inv = new Inventario { CodPropriedade = "1" };
                }
                InventarioFiscalItem inventarioFiscalItem = DBTaxOne.CreateObject<InventarioFiscalItem>();
                // All new lines take the inventory id of the first existing line; an empty list
                // yields 0.
                inventarioFiscalItem.InventarioFiscalId = inventariofiscal.FirstOrDefault()?.InventarioFiscalId ?? 0;
                inventarioFiscalItem.Computador = inv.Computador;
                inventarioFiscalItem.Usuario = inv.Usuario;
                inventarioFiscalItem.Deposito = inv.Deposito;
                inventarioFiscalItem.DescDeposito = inv.DescDeposito;
                inventarioFiscalItem.CodPropriedade = inv.CodPropriedade;
                inventarioFiscalItem.Propriedade = inv.Propriedade;
                inventarioFiscalItem.BPCode = inv.BPCode;
                inventarioFiscalItem.CardName = inv.CardName;
                inventarioFiscalItem.CNPJ = inv.CNPJ;
                inventarioFiscalItem.CPF = inv.CPF;
                inventarioFiscalItem.SUFRAMA = inv.SUFRAMA;
                inventarioFiscalItem.IE = inv.IE;
                inventarioFiscalItem.UF = inv.UF;
                inventarioFiscalItem.PkAddres = inv.PkAddres;
                inventarioFiscalItem.Municipio = inv.Municipio;
                inventarioFiscalItem.Endereco = inv.Endereco;
                inventarioFiscalItem.Numero = inv.Numero;
                inventarioFiscalItem.Complemento = inv.Complemento;
                inventarioFiscalItem.Bairro = inv.Bairro;
                inventarioFiscalItem.Cep = inv.Cep;
                inventarioFiscalItem.Pais = inv.Pais;
                inventarioFiscalItem.CodIBGE = inv.CodIBGE;
                // Every element of the group has the same Item, so Max returns the group key.
                inventarioFiscalItem.Item = itemQueNaoEstaNoInventario.Max(c => c.Item);
                inventarioFiscalItem.Descricao = inv.Descricao;
                inventarioFiscalItem.Ncm = inv.Ncm;
                inventarioFiscalItem.Unidade = inv.Unidade;
                // Uses full entry quantities, not SaldoQuantidade, so units already consumed by
                // exits still count. Example: entries of 10 and 5 units give 15.
                inventarioFiscalItem.Qtd = itemQueNaoEstaNoInventario.Sum(c => c.Quantidade);
                inventarioFiscalItem.Custo = inv.Custo;
                inventarioFiscalItem.VlTotal = inv.VlTotal;
                inventarioFiscalItem.ContaContabil = inv.ContaContabil;
                inventarioFiscalItem.GrupoItens = inv.GrupoItens;
                // The participant code is derived from the source row's CNPJ, CPF, UF, BP code and
                // IE under the entity's OrigemParticipante setting.
                inventarioFiscalItem.Participante = TaxAuxiliar.ObterCodigoParticipanteAPartirConfiguracaoEntidade(inv.CNPJ.NoSimbols(),
                    inv.CPF.NoSimbols(),
                    inv.UF, entidade.OrigemParticipante, inv.BPCode, inv.IE, false);
                inventarioFiscalItem.TipoItem = inv.TipoItem;
                inventarioFiscalItem.FonteProduto = inv.FonteProduto;
                // Add is called on the new line, and appending it to the caller's list keeps later
                // steps from adding the item again.
                inventarioFiscalItem.Add();
                inventariofiscal.Add(inventarioFiscalItem);
            }
        }

        /// <summary>
        /// Adds one inventory line per exit item still missing after the entry adder, using the sum
        /// of QuantidadeAtribuida as the quantity.
        /// </summary>
        private void AdicionarItensSaidaInventario(List<InventarioFiscalItem> inventariofiscal, RessarcimentoIcmsSt ressarcimentoSt,
          Entidade entidade, List<Inventario> inventario)
        {
            var codItensInventario = inventariofiscal.GroupBy(c => c.Item).Select(c => c.Key).ToList();
            // codItensInventario is rebuilt from the list, which by now includes the lines the
            // entry adder appended.
            var itensQueNaoEstaoNoInventario = ressarcimentoSt.RessarcimentoIcmsStSaidasList.Where(c => !codItensInventario.Contains(c.Item)).GroupBy(c => c.Item);
            // Quantidade repete a venda inteira em cada linha ligada a uma entrada; QuantidadeAtribuida é a parte de cada linha.

            if (!itensQueNaoEstaoNoInventario.Any()) return;
            foreach (var itemQueNaoEstaNoInventario in itensQueNaoEstaoNoInventario)
            {
                var inv = inventario.FirstOrDefault(c => c.Item == itemQueNaoEstaNoInventario.Key);
                if (inv == null)
                {
                    inv = new Inventario { CodPropriedade = "1" };
                }
                InventarioFiscalItem inventarioFiscalItem = DBTaxOne.CreateObject<InventarioFiscalItem>();
                inventarioFiscalItem.InventarioFiscalId = inventariofiscal.FirstOrDefault()?.InventarioFiscalId ?? 0;
                inventarioFiscalItem.Computador = inv.Computador;
                inventarioFiscalItem.Usuario = inv.Usuario;
                inventarioFiscalItem.Deposito = inv.Deposito;
                inventarioFiscalItem.DescDeposito = inv.DescDeposito;
                inventarioFiscalItem.CodPropriedade = inv.CodPropriedade;
                inventarioFiscalItem.Propriedade = inv.Propriedade;
                inventarioFiscalItem.BPCode = inv.BPCode;
                inventarioFiscalItem.CardName = inv.CardName;
                inventarioFiscalItem.CNPJ = inv.CNPJ;
                inventarioFiscalItem.CPF = inv.CPF;
                inventarioFiscalItem.SUFRAMA = inv.SUFRAMA;
                inventarioFiscalItem.IE = inv.IE;
                inventarioFiscalItem.UF = inv.UF;
                inventarioFiscalItem.PkAddres = inv.PkAddres;
                inventarioFiscalItem.Municipio = inv.Municipio;
                inventarioFiscalItem.Endereco = inv.Endereco;
                inventarioFiscalItem.Numero = inv.Numero;
                inventarioFiscalItem.Complemento = inv.Complemento;
                inventarioFiscalItem.Bairro = inv.Bairro;
                inventarioFiscalItem.Cep = inv.Cep;
                inventarioFiscalItem.Pais = inv.Pais;
                inventarioFiscalItem.CodIBGE = inv.CodIBGE;
                inventarioFiscalItem.Item = itemQueNaoEstaNoInventario.Max(c => c.Item);
                inventarioFiscalItem.Descricao = inv.Descricao;
                inventarioFiscalItem.Ncm = inv.Ncm;
                inventarioFiscalItem.Unidade = inv.Unidade;
                // A sum of assigned shares: an exit of 10 split 4 and 6 over two entries counts
                // 10, not the 20 that summing Quantidade would give.
                inventarioFiscalItem.Qtd = itemQueNaoEstaNoInventario.Sum(c => c.QuantidadeAtribuida);
                inventarioFiscalItem.Custo = inv.Custo;
                inventarioFiscalItem.VlTotal = inv.VlTotal;
                inventarioFiscalItem.ContaContabil = inv.ContaContabil;
                inventarioFiscalItem.GrupoItens = inv.GrupoItens;
                inventarioFiscalItem.Participante = TaxAuxiliar.ObterCodigoParticipanteAPartirConfiguracaoEntidade(inv.CNPJ.NoSimbols(),
                    inv.CPF.NoSimbols(),
                    inv.UF, entidade.OrigemParticipante, inv.BPCode, inv.IE, false);
                inventarioFiscalItem.TipoItem = inv.TipoItem;
                inventarioFiscalItem.FonteProduto = inv.FonteProduto;
                inventarioFiscalItem.Add();
                inventariofiscal.Add(inventarioFiscalItem);
            }
        }

        /// <summary>
        /// Gives every inventory line with zero quantity the total full quantity of entry lines for
        /// its item dated within the period. An item with no such entries is set to zero again and
        /// still updated.
        /// </summary>
        private void AtualizarSaldoDoInventario(List<InventarioFiscalItem> inventariofiscal, RessarcimentoIcmsSt ressarcimentoSt, List<Inventario> inventario)
        {
            // Taken as a snapshot before the loop, so lines filled here are not revisited.
            var itensSemEstoque = inventariofiscal.Where(c => c.Qtd == decimal.Zero).ToList();
            var itensMovimento = ressarcimentoSt.RessarcimentoIcmsStEntradasList.Where(c =>
                    c.DataMov >= ressarcimentoSt.DataInicial && c.DataMov <= ressarcimentoSt.DataFinal)
                .ToList();

            foreach (var itemInventario in itensSemEstoque)
            {
                // Example: entries of 10 and 5 units inside the period give 15, however much exits
                // consumed.
                itemInventario.Qtd = itensMovimento.Where(c => c.Item == itemInventario.Item).Sum(c => c.Quantidade);
                itemInventario.StateRecord = Obberel.DI.eState.Modified;
                itemInventario.Update();
            }
        }
    }
}
