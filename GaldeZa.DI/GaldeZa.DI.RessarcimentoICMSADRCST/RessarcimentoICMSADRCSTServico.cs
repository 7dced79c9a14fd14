/*
 * Builds the ressarcimento calculation for one entity and period from fiscal movement lines. It
 * loads outbound lines for the period and inbound lines from an earlier search date, turns
 * eligible sales into saída rows and matches return documents. It then allocates each item's net
 * outbound quantity first against balances carried from the previous period and then against the
 * period's own purchases. CarregarRessarcimento runs these steps in a fixed order because each
 * step reads lists filled by an earlier one, and all of them read the entity held in _entidade.
 * Afterwards it drops items from every list when they have no entrada or, with ROTSt set, only
 * consumer-final sales, and flags saídas not covered by entries. Public methods also save, cancel
 * or remove a ressarcimento and check for closed ones.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI;
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST;
using GaldeZa.DI.Helpers;
using System.Linq;
using System.Data;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using Obberel.DI;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Repositories;
using System.Reflection;
using Obberel.DI.B1.Documents;
using GaldeZa.Tipos;

namespace GaldeZa.DI.RessarcimentoICMSADRCST
{
    /// <summary>
    /// The entity is kept in the instance field _entidade and overwritten on every
    /// CarregarRessarcimento call, so two loads on one instance would share it. Every filter,
    /// mapping and SQL builder below reads the entity ID or CompanyDb from that field and needs
    /// CarregarRessarcimento to have set it first. ObterMovimentosAnterioresComSaldo,
    /// VerificarRessarcimentoPosterior and the save, cancel and remove methods work from their
    /// parameters instead.
    /// </summary>
    public class RessarcimentoICMSADRCSTServico
    {
        //Propriedades 
        private Entidade _entidade;

        //Métodos Públicos
        public RessarcimentoIcmsADRCST CarregarRessarcimento(RessarcimentoIcmsADRCST ressarcimentoADRCST)
        {

            // A PeriodoId of zero is rejected before any database access. Only the ID is checked
            // here; the dates used by the loading steps come from DataInicial, DataFinal and
            // DataBuscaInicial.
            if (ressarcimentoADRCST.PeriodoId == 0)
            {
                throw new Exception("Favor selecionar um período de apuração.");
            }

            // Throws when a closed ressarcimento already exists with the same entity and exactly
            // the same bounds. Cancelled or open records, and closed ones with overlapping but
            // different dates, do not block the load.
            VerificaExisteRessarcimentoEntidadePeriodo(ressarcimentoADRCST.EntidadeId, ressarcimentoADRCST.DataInicial, ressarcimentoADRCST.DataFinal);
            // Must run before any Obter or Filtrar call, since they read _entidade.ID for the CFOP
            // settings and _entidade.CompanyDb for the SQL lookups.
            _entidade = DBGaldeZa.GetByKey<Entidade>(ressarcimentoADRCST.EntidadeId, "Entidade");
            // ObterRessarcimentosEntradas refills this list with AddRange, so clearing it first
            // keeps a second load of the same object from duplicating rows.
            ressarcimentoADRCST.MovimentosADRCSTEntradas.Clear();
            // One combined list of saída and entrada lines is shared by all later steps. Each
            // filter picks its own subset by IndicadorOperacao, ObjType and CFOP.
            var movimentos = ObterMovimentos(ressarcimentoADRCST);
            // Saídas are assigned to the object before the next call because FiltrarDevolucoes and
            // FiltrarDevolucoesEntrada read RessarcimentoSaidas to limit returns to items that
            // were sold.
            ressarcimentoADRCST.RessarcimentoSaidas = ObterRessarcimentosSaidas(ressarcimentoADRCST, movimentos);
            // Outbound returns must exist before entradas are allocated, since
            // ObterRessarcimentosEntradas subtracts their quantities from each item's outbound
            // total.
            ressarcimentoADRCST.RessarcimentoDevolucoesSaidas = ObterRessarcimentoDevolucaoSaida(movimentos, ressarcimentoADRCST);
            // Allocation consumes SaldoQuantidade of the entry rows. Its result is stored before
            // ObterRessarcimentoDevolucaoEntrada runs, because that method keeps only returns
            // whose referenced key matches one of these entradas.
            ressarcimentoADRCST.RessarcimentoEntradas = ObterRessarcimentosEntradas(ressarcimentoADRCST, ressarcimentoADRCST.RessarcimentoSaidas, movimentos);
            ressarcimentoADRCST.RessarcimentoDevolucoesEntradas = ObterRessarcimentoDevolucaoEntrada(movimentos, ressarcimentoADRCST);
            // Pruning runs only after all four lists are built, because both pruning steps decide
            // per item by comparing entradas with saídas and then remove that item from every
            // list.
            RetirarMovimentosApenasComSaida(ressarcimentoADRCST);
            RetirarMovimentosApenasComSaidasConsumidorFinal(ressarcimentoADRCST);
            // Runs last so that its per-item totals see only the items that survived pruning.
            DefinirItensNaoConsideados(ressarcimentoADRCST);
            return ressarcimentoADRCST;
        }

        /// <summary>
        /// Loads every RessarcimentoIcmsADRCST through DBGaldeZa.GetAll and tests them in memory.
        /// The dates are compared with ==, so time parts must match as well.
        /// </summary>
        private void VerificaExisteRessarcimentoEntidadePeriodo(int pEntidadeId, DateTime pDtInicial, DateTime pDtFinal)
        {
            if (DBGaldeZa.GetAll<RessarcimentoIcmsADRCST>().Exists(c => c.EntidadeId == pEntidadeId &&
                                                                      c.DataInicial == pDtInicial &&
                                                                      c.DataFinal == pDtFinal &&
                                                                      c.RessarcimentoStStatusEnum == RessarcimentoICMSADRCSTStatusEnum.Fechado))
            {
                throw new Exception(string.Format("Já existe um Ressarcimento para esta entidade e período !"));
            }
        }

        /// <summary>
        /// Outbound lines are read for DataInicial through DataFinal, while inbound lines start at
        /// DataBuscaInicial, so the entrada part can reach back before the period.
        /// FiltrarDevolucoes narrows inbound returns back to the period dates, while
        /// FiltrarMovimentosEntradas keeps the whole search window.
        /// </summary>
        private static List<Movimento> ObterMovimentos(RessarcimentoIcmsADRCST ressarcimentoADRCST)
        {
            var movimentoRepositorio = new MovimentoRepositorio();
            var movimentosSaidas = movimentoRepositorio.GetAll(ressarcimentoADRCST.EntidadeId,
                IndicadorOperacaoEnum.Saida, ressarcimentoADRCST.DataInicial,
                ressarcimentoADRCST.DataFinal);

            var movimentosEntradas = movimentoRepositorio.GetAll(ressarcimentoADRCST.EntidadeId,
                IndicadorOperacaoEnum.Entrada, ressarcimentoADRCST.DataBuscaInicial,
                ressarcimentoADRCST.DataFinal);

            // The saída list is extended in place and returned, so the result holds the saídas
            // first and then the entradas.
            movimentosSaidas.AddRange(movimentosEntradas);
            return movimentosSaidas;
        }

        /// <summary>
        /// Creates one saída row per filtered outbound line, with SaldoQuantidade starting equal to
        /// Qtd. Base, rate and ST value switch to the *Emissao fields together under the any-field
        /// test. ValorSuportado instead picks each part with its own field test. So a line with
        /// only pSTEmissao filled gets ValorIcmsSt from ICMSSTRetEmissao (zero) but still adds
        /// movimento.ValorIcmsSt into ValorSuportado.
        /// </summary>
        private List<RessarcimentoADRCSTSaida> ObterRessarcimentosSaidas(RessarcimentoIcmsADRCST ressarcimentoADRCST, List<Movimento> movimentos)
        {
            var movimentosFiltrados = FiltrarMovimentosSaidas(movimentos);
            var ressarcimentosSaidas = new List<RessarcimentoADRCSTSaida>();

            foreach (var movimento in movimentosFiltrados)
            {
                // Computed once per line and reused for BaseIcmsSt, AliqIcmsSt and ValorIcmsSt.
                var considerarCamposUsuario = VerificarSeDeveConsiderarCamposUsuarioICMSEmissao(movimento);

                // ValorSuportado adds the ST value, FCP and the own ICMS value. With
                // ICMSSTRetEmissao 0, ValorIcmsSt 12.50, ValorFcpIcms 1.00, ICMSSubSTEmissao 0 and
                // ValorIcmsDestacado 18.00, the sum is 31.50. ValorIcms comes from ObterValorICMS,
                // whose fallback chain can choose a different ICMS amount than the one used in
                // this sum.
                var ressarcimento = new RessarcimentoADRCSTSaida
                {
                    RessarcimentoADRCSTId = ressarcimentoADRCST.ID,
                    EntidadeId = _entidade.ID,
                    ObjType = movimento.ObjType,
                    DocEntry = movimento.DocEntry,
                    DataMov = movimento.DocDate,
                    Modelo = movimento.Model,
                    Serie = movimento.SeriesStr,
                    Serial = movimento.Serial,
                    ChaveAcesso = movimento.ChaveNfe,
                    CardCode = movimento.CardCode,
                    CardName = movimento.CardName,
                    CNPJ = movimento.Cnpj,
                    CPF = movimento.Cpf,
                    IE = movimento.InscrEstadual,
                    UF = movimento.Estado,
                    Municipio = movimento.Municipio,
                    CodIBGE = movimento.CodIBGE,
                    LineNum = movimento.LineNum,
                    Item = movimento.Item,
                    Descricao = movimento.Descricao,
                    Unidade = movimento.UnitMsr,
                    Quantidade = movimento.Qtd,
                    ItensPorUnidade = movimento.NumPerMsr,
                    SaldoQuantidade = movimento.Qtd,
                    ValorUnitario = movimento.ValorUnitario,
                    ValorMercadorias = movimento.ValorMercadoria,
                    ValorContabil = movimento.ValorContabil,
                    CFOP = movimento.Cfop,
                    CSTIcms = movimento.CstIcms,
                    MVASt = movimento.MVASt,
                    BaseIcms = movimento.BaseIcms,
                    AliqIcms = movimento.AliqIcms,
                    ValorIcms = ObterValorICMS(movimento),
                    BaseIcmsSt = considerarCamposUsuario ? movimento.BaseICMSSTEmissao : movimento.BaseIcmsSt,
                    AliqIcmsSt = considerarCamposUsuario ? movimento.pSTEmissao : movimento.AliqIcmsSt,
                    ValorIcmsSt = considerarCamposUsuario ? movimento.ICMSSTRetEmissao : movimento.ValorIcmsSt,
                    BaseFcpIcms = movimento.BaseFcpIcms,
                    AliqFcpIcms = movimento.AliqFcpIcms,
                    ValorFcpIcms = movimento.ValorFcpIcms,
                    SimplesNacional = movimento.SimplesNacional,
                    IndicadorConsumidor = movimento.IndicadorConsumidor,
                    ValorSuportado = SomaValorSuportado(
                        VerificarSeDeveConsiderarCamposUsuarioICMSEmissao(movimento, "ICMSSTRetEmissao") ? movimento.ICMSSTRetEmissao : movimento.ValorIcmsSt,
                        movimento.ValorFcpIcms,
                        (VerificarSeDeveConsiderarCamposUsuarioICMSEmissao(movimento, "ICMSSubSTEmissao") ? movimento.ICMSSubSTEmissao : movimento.ValorIcmsDestacado),
                        0)
                };

                ressarcimentosSaidas.Add(ressarcimento);
            }

            return ressarcimentosSaidas;
        }

        /// <summary>
        /// Tests one named property of T by reflection and is true only when its value converts to
        /// a decimal above zero. A null value converts to 0 and gives false. T is the compile-time
        /// type argument, not the runtime type of mov. A name that T does not expose leaves
        /// propriedade null, so GetValue throws NullReferenceException.
        /// </summary>
        private bool VerificarSeDeveConsiderarCamposUsuarioICMSEmissao<T>(T mov, string nomeDoCampo)
        {
            var propriedade = typeof(T).GetProperties().FirstOrDefault(c => c.Name == nomeDoCampo);
            return Convert.ToDecimal(propriedade.GetValue(mov)) > 0;
        }

        /// <summary>
        /// Takes the first value above zero in the order ICMSSubSTEmissao, ValorICMSEfetivoEmissao,
        /// ValorICMSEfetivo. If none is positive it returns ValorIcmsDestacado as it is, even when
        /// that is zero. Example: values 0, 0, 5.40 and 7.00 give 5.40.
        /// </summary>
        private decimal ObterValorICMS(Movimento movimento)
        {
            return movimento.ICMSSubSTEmissao > 0
                ? movimento.ICMSSubSTEmissao
                : movimento.ValorICMSEfetivoEmissao > 0
                    ? movimento.ValorICMSEfetivoEmissao
                    : movimento.ValorICMSEfetivo > 0
                        ? movimento.ValorICMSEfetivo
                        : movimento.ValorIcmsDestacado;
        }

        /// <summary>
        /// True when any of the four *Emissao properties of T holds a value above zero after
        /// conversion to double. If T exposes none of these names, the Where yields nothing and the
        /// result is false. The property list is read from the static type T again on every call.
        /// </summary>
        private bool VerificarSeDeveConsiderarCamposUsuarioICMSEmissao<T>(T mov)
        {
            return
                typeof(T)
                    .GetProperties()
                    .Where(
                        prop =>
                            prop.Name == "ICMSSubSTEmissao" || prop.Name == "BaseICMSSTEmissao"
                            || prop.Name == "ICMSSTRetEmissao" || prop.Name == "pSTEmissao")
                    .Any(prop => Convert.ToDouble(prop.GetValue(mov)) > 0);
        }

        /// <summary>
        /// Reads the item's U_B1SYS_SPEDICMSRate from OITM in the entity's company database, with
        /// ISNULL turning a null column into 0.
        /// </summary>
        private decimal ObterAliquotaICMSPeloItem(string itemCode)
        {
            // Single quotes in the item code are doubled so that the code stays inside the SQL
            // literal. A null code leaves the literal empty.
            var sql = @"select isnull([U_B1SYS_SPEDICMSRate],0) from """ + _entidade.CompanyDb +
                      @"""..[OITM] where [ItemCode] = '" + itemCode?.Replace("'", "''") + "'";

            // Like every query in this class, the text goes through ConvertExtension.ConvertSql
            // before execution.
            sql = ConvertExtension.ConvertSql(sql);
            return Connection.Instance.SqlExecuteScalar<decimal>(sql);
        }

        /// <summary>
        /// Selects outbound lines eligible as saídas in three passes. The first fixes model,
        /// situation, object type and indicator. The second applies the entity's configured CFOP
        /// list, where an empty list means no CFOP restriction. The third removes lines that meet
        /// the internal-CFOP exclusion rule.
        /// </summary>
        private List<Movimento> FiltrarMovimentosSaidas(List<Movimento> movimentos)
        {
            string[] cfopsSaidas =
                DBGaldeZa.GetAll<RessarcimentoICMSADRCSTCFOPSaidas>()
                    .Where(c => c.EntityId == _entidade.ID)
                    .Select(x => x.Cfop)
                    .ToArray();

            // This is the only filter that checks Situacao and _objetosSaidas. It tests the model
            // list with Contains directly, where the other filters go through SomenteModelos.
            var movimentosFiltrados = movimentos
                .Where(c => _modelosFiscaisRessarcimento.Contains(c.Model) &&
                            _situacaoDocumentoRegular.Contains(c.Situacao) &&
                            _objetosSaidas.Contains(c.ObjType) &&
                            c.IndicadorOperacao == IndicadorOperacaoEnum.Saida)
                .ToList();

            if (cfopsSaidas.Any())
            {
                movimentosFiltrados = movimentosFiltrados
                    .Where(c => cfopsSaidas.Contains(c.Cfop))
                    .ToList();
            }

            // A line is excluded when its CFOP starts with IcmsADRCSTConts.CFOPInterno, its Cnpj
            // differs from string.Empty, and SimplesNacional is NaoOptanteSimplesNacional or
            // SimplesNacionalNaoInformado. A null Cnpj also passes the string.Empty test, and a
            // null Cfop makes StartsWith throw.
            var movimentosNaoConsiderados = movimentosFiltrados.Where(
                c => c.Cfop.StartsWith(IcmsADRCSTConts.CFOPInterno)
                     && c.Cnpj != string.Empty
                     && (c.SimplesNacional == IcmsADRCSTConts.NaoOptanteSimplesNacional
                     || c.SimplesNacional == IcmsADRCSTConts.SimplesNacionalNaoInformado)).ToList();

            // Retira todos os movimentos que atendem os critérios da condição acima
            movimentosFiltrados.RemoveAll(c => movimentosNaoConsiderados.Contains(c));

            return movimentosFiltrados;
        }

        /// <summary>
        /// Allocates, per item sold, the net outbound quantity against entry balances: prior-period
        /// rows first, then rows from this load. Each helper lowers soma through ref and writes the
        /// new SaldoQuantidade back into the entry rows. The lists appended to
        /// MovimentosADRCSTEntradas afterwards therefore carry the remaining balances. Quantities
        /// here are document quantities without the ItensPorUnidade factor.
        /// </summary>
        private List<RessarcimentoADRCSTEntrada> ObterRessarcimentosEntradas(RessarcimentoIcmsADRCST ressarcimentoADRCST,
            List<RessarcimentoADRCSTSaida> ressarcimentosSaidas, List<Movimento> movimentos)
        {
            // The period's entry rows start with SaldoQuantidade equal to InvQty and are shared by
            // every item group in the loop below.
            var movimentosDoPeriodo = ObterMovimentosRessarcimentoEntradasDoPeriodo(movimentos, ressarcimentoADRCST);
            // Prior rows come from the ressarcimento whose period ends the day before DataInicial,
            // limited to rows that still have balance.
            var movimentosAnteriores = ObterMovimentosRessarcimentoEntradasAnteriores(ressarcimentoADRCST);
            var ressarcimentosEntradas = new List<RessarcimentoADRCSTEntrada>();

            // Grouping by Item keeps allocations independent: each pass filters the entry lists by
            // the same item code, so rows of other items are never touched.
            foreach (var ressarcimentoSaidaAgrupado in ressarcimentosSaidas.GroupBy(c => c.Item))
            {
                // Return quantities for the item come from RessarcimentoDevolucoesSaidas, which
                // CarregarRessarcimento filled before this call.
                var devolucoes =
                    ressarcimentoADRCST.RessarcimentoDevolucoesSaidas
                        .Where(c => c.Item == ressarcimentoSaidaAgrupado.Key)
                        .Sum(x => x.Quantidade);
                // Example: saídas of 10 and 5 with an outbound return of 3 give soma 12. A zero or
                // negative soma creates no entrada rows, because both helpers stop before their
                // first row.
                var soma = ressarcimentoSaidaAgrupado.Sum(c => c.Quantidade) - devolucoes;

                // Runs before DefinirNovosRessarcimentosEntradas so that older balances are used
                // up first. With soma 12 and a prior balance of 8, it attributes 8 and leaves soma
                // at 4.
                UtilizarRessarcimentoEntradasAnteriores(ressarcimentoSaidaAgrupado.Key, ref soma, ressarcimentosEntradas, ressarcimentoADRCST, movimentosAnteriores);
                // Receives whatever the prior rows did not cover. With soma 4 and a current row
                // balance of 10, it attributes 4 and leaves a balance of 6.
                DefinirNovosRessarcimentosEntradas(ressarcimentoSaidaAgrupado.Key, ref soma, ressarcimentosEntradas, ressarcimentoADRCST, movimentosDoPeriodo);
            }

            // Both lists are added whole, including rows that no item consumed, so every entry row
            // keeps its current balance in MovimentosADRCSTEntradas.
            ressarcimentoADRCST.MovimentosADRCSTEntradas.AddRange(movimentosDoPeriodo);
            ressarcimentoADRCST.MovimentosADRCSTEntradas.AddRange(movimentosAnteriores);

            return ressarcimentosEntradas;
        }

        /// <summary>
        /// Maps each filtered entry line to a MovimentoADRCSTEntrada. SaldoQuantidade is taken from
        /// InvQty rather than Qtd, and it is the quantity the allocation helpers later consume.
        /// </summary>
        private List<MovimentoADRCSTEntrada> ObterMovimentosRessarcimentoEntradasDoPeriodo(List<Movimento> movimentos, RessarcimentoIcmsADRCST ressarcimentoIcmsADRCST)
        {
            var movimentosFiltrados = FiltrarMovimentosEntradas(movimentos);

            var movimentoADRCSTEntrada = new List<MovimentoADRCSTEntrada>();

            foreach (var movimento in movimentosFiltrados)
            {
                // When ValorIcmsOutras is positive, the row also gets the Outras group set after
                // the initializer; otherwise all three Outras fields are zero.
                var outroValorDestacado = movimento.ValorIcmsOutras > 0;
                // The any-field test decides ValorIcms and BaseIcmsSt. The rate, the ST value and
                // ValorSuportado each use a single named *Emissao field instead.
                var considerarCamposUsuario = VerificarSeDeveConsiderarCamposUsuarioICMSEmissao(movimento);

                // BaseIcmsSt takes BaseICMSSTEmissao when any *Emissao field is set. Otherwise it
                // takes BaseIcmsStAntecipado if positive, then BaseIcmsStDestacado when BaseIcmsSt
                // is zero, and finally BaseIcmsSt. The rate switches to pSTEmissao only on a
                // positive BaseICMSSTEmissao. ValorSuportado goes through ObterValorSuportado, so
                // ValorIcmsDestacado is used when the chosen own ICMS value is not above zero.
                var ressarcimento = new MovimentoADRCSTEntrada
                {
                    DocEntry = movimento.DocEntry,
                    DataMov = movimento.DocDate,
                    Modelo = movimento.Model,
                    Serial = movimento.Serial,
                    Serie = movimento.SeriesStr,
                    ChaveAcesso = movimento.ChaveNfe,
                    CardCode = movimento.CardCode,
                    CardName = movimento.CardName,
                    CNPJ = movimento.Cnpj,
                    UF = movimento.Estado,
                    CPF = movimento.Cpf,
                    IE = movimento.InscrEstadual,
                    Municipio = movimento.Municipio,
                    CodIBGE = movimento.CodIBGE,
                    LineNum = movimento.LineNum,
                    Item = movimento.Item,
                    Descricao = movimento.Descricao,
                    ObjType = movimento.ObjType,
                    Unidade = movimento.UnitMsr,
                    Quantidade = movimento.Qtd,
                    ItensPorUnidade = movimento.NumPerMsr,
                    ValorUnitario = movimento.ValorUnitario,
                    ValorMercadorias = movimento.ValorMercadoria,
                    ValorContabil = movimento.ValorContabil,
                    CFOP = movimento.Cfop,
                    CSTIcms = movimento.CstIcms,
                    MVASt = movimento.MVASt,
                    BaseIcms = movimento.BaseIcms,
                    AliqIcms = movimento.AliqIcms,
                    ValorIcms = considerarCamposUsuario ? movimento.ICMSSubSTEmissao : movimento.ValorIcms,
                    BaseIcmsSt = considerarCamposUsuario ? movimento.BaseICMSSTEmissao
                        : (movimento.BaseIcmsStAntecipado > 0 ? movimento.BaseIcmsStAntecipado : movimento.BaseIcmsSt == 0 ? movimento.BaseIcmsStDestacado : movimento.BaseIcmsSt),
                    AliqIcmsSt = VerificarSeDeveConsiderarCamposUsuarioICMSEmissao(movimento, "BaseICMSSTEmissao") ? movimento.pSTEmissao
                        : (movimento.AliqIcmsStAntecipado > 0 ? movimento.AliqIcmsStAntecipado : movimento.AliqIcmsStDestacado),
                    ValorIcmsSt = VerificarSeDeveConsiderarCamposUsuarioICMSEmissao(movimento, "ICMSSTRetEmissao") ? movimento.ICMSSTRetEmissao
                                : (movimento.ValorICMSStAntecipado > 0 ? movimento.ValorICMSStAntecipado : movimento.ValorICMSSTDestacado),
                    BaseFcpIcms = movimento.BaseFcpIcms,
                    AliqFcpIcms = movimento.AliqFcpIcms,
                    ValorFcpIcms = movimento.ValorFcpIcms,
                    SimplesNacional = movimento.SimplesNacional,
                    IndicadorConsumidor = movimento.IndicadorConsumidor,
                    SaldoQuantidade = movimento.InvQty,
                    EntidadeId = _entidade.ID,
                    RessarcimentoADRCSTId = ressarcimentoIcmsADRCST.ID,
                    ValorSuportado = ObterValorSuportado(
                        VerificarSeDeveConsiderarCamposUsuarioICMSEmissao(movimento, "ICMSSTRetEmissao") ? movimento.ICMSSTRetEmissao
                            : (movimento.ValorICMSStAntecipado > 0 ? movimento.ValorICMSStAntecipado : movimento.ValorICMSSTDestacado),
                        movimento.ValorFcpIcms,
                        (VerificarSeDeveConsiderarCamposUsuarioICMSEmissao(movimento, "ICMSSubSTEmissao") ? movimento.ICMSSubSTEmissao : movimento.ValorIcms),
                        movimento.ValorIcmsDestacado)
                };

                //MERCADORIAS COM ICMS SUPORTADO - OUTRAS

                ressarcimento.BaseIcmsOutras = outroValorDestacado ? movimento.ValorIcmsOutras : 0;
                // BaseIcmsOutras receives ValorIcmsOutras, while the rate and value of the Outras
                // group come from AliqIcmsDestacado and ValorIcmsDestacado of the same line.
                ressarcimento.AliqIcmsOutras = outroValorDestacado ? movimento.AliqIcmsDestacado : 0;
                ressarcimento.ValorIcmsOutras = outroValorDestacado ? movimento.ValorIcmsDestacado : 0;

                movimentoADRCSTEntrada.Add(ressarcimento);
            }

            return movimentoADRCSTEntrada;
        }

        /// <summary>
        /// Adds ST, FCP and one ICMS amount, taking valorIcms when it is above zero and valorOutros
        /// otherwise. Example: 20 + 2 with valorIcms 0 and valorOutros 9 gives 31; with valorIcms 5
        /// it gives 27 and valorOutros is ignored.
        /// </summary>
        private decimal ObterValorSuportado(decimal icmsST, decimal fcpIcms, decimal valorIcms, decimal valorOutros)
        {
            var valorIcmsSuportado = valorIcms > 0 ? valorIcms : valorOutros;
            var valorSuportado = icmsST + fcpIcms + valorIcmsSuportado;

            return valorSuportado;
        }

        /// <summary>
        /// Plain sum of the four values. The saída and devolução de entrada paths pass 0 for the
        /// last one, while DefinirNovosRessarcimentosEntradas passes ValorIcmsOutras.
        /// </summary>
        private decimal SomaValorSuportado(decimal valorIcmsSt, decimal valorFcpIcms, decimal valorIcms, decimal valorIcmsOutras = 0)
        {
            return valorIcmsSt + valorFcpIcms + valorIcms + valorIcmsOutras;
        }

        /// <summary>
        /// Selects purchase lines that carry ST. A line must pass the model list through
        /// SomenteModelos, then the condition below, then the entity's entry CFOP list when one is
        /// configured.
        /// </summary>
        private List<Movimento> FiltrarMovimentosEntradas(List<Movimento> movimentos)
        {
            string[] cfopsEntrada =
                DBGaldeZa.GetAll<RessarcimentoICMSADRCSTCFOPEntradas>()
                    .Where(c => c.EntityId == _entidade.ID)
                    .Select(c => c.Cfop)
                    .ToArray();

            Func<Movimento, bool> condicaoMovimentoEntradaSujeitoRessarcimento = (m) =>
            {
                // A line qualifies when it is an Entrada, at least one of BaseIcmsSt or
                // BaseICMSSTEmissao is zero, and at least one ST indicator is positive. Example:
                // BaseIcmsSt 100, BaseICMSSTEmissao 0 and ValorICMSSTRetido 15 passes. BaseIcmsSt
                // 100 with BaseICMSSTEmissao 80 fails because neither base is zero.
                if (m.IndicadorOperacao == IndicadorOperacaoEnum.Entrada &&
                    (m.BaseIcmsSt == 0 || m.BaseICMSSTEmissao == 0) &&
                    (m.BaseIcmsStAntecipado > 0 || m.BaseICMSSTEmissao > 0 || m.BaseIcmsStDestacado > 0 ||
                     m.ValorICMSSTDestacado > 0 ||
                     m.ValorICMSSTRetido > 0 || m.ICMSSTRetEmissao > 0))
                {
                    // Among qualifying lines only the PurchaseInvoiceNfe object type is accepted,
                    // so returns and other entry documents never become entradas here.
                    return m.ObjType == (int)GaldeZaObjectEnum.PurchaseInvoiceNfe;
                }
                return false;
            };

            // No date filter is applied, so qualifying purchases anywhere from DataBuscaInicial to
            // DataFinal take part in the allocation.
            var movimentosFiltrados = movimentos
                .SomenteModelos(_modelosFiscaisRessarcimento)
                .Where((m) => condicaoMovimentoEntradaSujeitoRessarcimento(m))
                .ToList();

            if (cfopsEntrada.Any())
                movimentosFiltrados = movimentosFiltrados
                    .Where(c => cfopsEntrada.Contains(c.Cfop))
                    .ToList();

            return movimentosFiltrados;
        }

        /// <summary>
        /// Copies prior-period entry rows into new MovimentoADRCSTEntrada objects tied to the
        /// current ressarcimento ID and entity. SaldoQuantidade and ValorSuportado are kept as
        /// stored. Allocation later changes the balance on these copies, not on the loaded rows.
        /// </summary>
        private List<MovimentoADRCSTEntrada> ObterMovimentosRessarcimentoEntradasAnteriores(RessarcimentoIcmsADRCST ressarcimentoIcmsADRCST)
        {
            // _entidade.ID is passed instead of the ressarcimento's own EntidadeId; both refer to
            // the entity loaded at the start of CarregarRessarcimento.
            var movimentosAnteriores = ObterMovimentosAnterioresComSaldo(_entidade.ID, ressarcimentoIcmsADRCST.DataInicial, ressarcimentoIcmsADRCST.DataFinal);

            var movimentosEntradas = new List<MovimentoADRCSTEntrada>();

            foreach (var movimentoAnterior in movimentosAnteriores)
            {
                var considerarCamposUsuario = VerificarSeDeveConsiderarCamposUsuarioICMSEmissao(movimentoAnterior);

                // BaseIcmsSt is copied unchanged, while ValorIcms, AliqIcmsSt and ValorIcmsSt
                // switch to the *Emissao fields when any of them is positive on the stored row.
                var movimento = new MovimentoADRCSTEntrada
                {
                    DocEntry = movimentoAnterior.DocEntry,
                    DataMov = movimentoAnterior.DataMov,
                    Modelo = movimentoAnterior.Modelo,
                    Serial = movimentoAnterior.Serial,
                    Serie = movimentoAnterior.Serie,
                    ChaveAcesso = movimentoAnterior.ChaveAcesso,
                    CardCode = movimentoAnterior.CardCode,
                    CardName = movimentoAnterior.CardName,
                    CNPJ = movimentoAnterior.CNPJ,
                    CPF = movimentoAnterior.CPF,
                    IE = movimentoAnterior.IE,
                    Municipio = movimentoAnterior.Municipio,
                    UF = movimentoAnterior.UF,
                    CodIBGE = movimentoAnterior.CodIBGE,
                    LineNum = movimentoAnterior.LineNum,
                    Item = movimentoAnterior.Item,
                    Descricao = movimentoAnterior.Descricao,
                    ObjType = movimentoAnterior.ObjType,
                    Unidade = movimentoAnterior.Unidade,
                    Quantidade = movimentoAnterior.Quantidade,
                    ItensPorUnidade = movimentoAnterior.ItensPorUnidade,
                    ValorUnitario = movimentoAnterior.ValorUnitario,
                    ValorMercadorias = movimentoAnterior.ValorMercadorias,
                    ValorContabil = movimentoAnterior.ValorContabil,
                    CFOP = movimentoAnterior.CFOP,
                    CSTIcms = movimentoAnterior.CSTIcms,
                    MVASt = movimentoAnterior.MVASt,
                    BaseIcms = movimentoAnterior.BaseIcms,
                    AliqIcms = movimentoAnterior.AliqIcms,
                    ValorIcms = considerarCamposUsuario ? movimentoAnterior.ICMSSubSTEmissao : movimentoAnterior.ValorIcms,
                    BaseIcmsSt = movimentoAnterior.BaseIcmsSt,
                    AliqIcmsSt = considerarCamposUsuario ? movimentoAnterior.pSTEmissao : movimentoAnterior.AliqIcmsSt,
                    ValorIcmsSt = considerarCamposUsuario ? movimentoAnterior.ICMSSTRetEmissao : movimentoAnterior.ValorIcmsSt,
                    BaseFcpIcms = movimentoAnterior.BaseFcpIcms,
                    AliqFcpIcms = movimentoAnterior.AliqFcpIcms,
                    ValorFcpIcms = movimentoAnterior.ValorFcpIcms,
                    SimplesNacional = movimentoAnterior.SimplesNacional,
                    IndicadorConsumidor = movimentoAnterior.IndicadorConsumidor,
                    SaldoQuantidade = movimentoAnterior.SaldoQuantidade,
                    EntidadeId = _entidade.ID,
                    RessarcimentoADRCSTId = ressarcimentoIcmsADRCST.ID,
                    ValorSuportado = movimentoAnterior.ValorSuportado,
                    //MERCADORIAS COM ICMS SUPORTADO - OUTRAS
                    BaseIcmsOutras = movimentoAnterior.BaseIcmsOutras,
                    AliqIcmsOutras = movimentoAnterior.AliqIcmsOutras,
                    ValorIcmsOutras = movimentoAnterior.ValorIcmsOutras
                };

                movimentosEntradas.Add(movimento);
            }

            return movimentosEntradas;
        }

        /// <summary>
        /// Builds a DBGaldeZa TableQuery that joins entry movements to their ressarcimento and
        /// returns the joined movement rows that still have balance. The ressarcimento must belong
        /// to entidadeId, have status ID 1, and have DataInicial and DataFinal exactly equal to the
        /// computed previous month.
        /// </summary>
        public List<MovimentoADRCSTEntrada> ObterMovimentosAnterioresComSaldo(int entidadeId, DateTime dataInicial, DateTime dataFinal)
        {
            var ressarcimento = DBGaldeZa.CreateObject<RessarcimentoIcmsADRCST>();

            var movimento = DBGaldeZa.CreateObject<MovimentoADRCSTEntrada>();

            // For a period starting on the first day of a month, data1 and data2 are the first and
            // last days of the previous month. The filters below use equality, so a prior
            // ressarcimento with any other bounds is not found.
            var data1 = dataInicial.AddMonths(-1);
            var data2 = dataInicial.AddDays(-1);

            // Alias T0 names the movement table and T1 the ressarcimento table. The join pairs the
            // movement's RessarcimentoADRCSTId column with the ressarcimento ID column.
            var tableQuery = new TableQuery(movimento, true, "T0");

            var tableQuery1 = new TableQuery(ressarcimento, false, "T1");

            var queryParam = new QueryParam(movimento.Collumns[MovimentoADRCSTEntrada.FieldsName.RessarcimentoADRCSTId]);
            queryParam.Value1Column = new QueryParam(ressarcimento.Collumns[RessarcimentoIcmsADRCST.FieldsName.ID]);

            tableQuery.Joins.Add(new Join(tableQuery1, new WhereCollection(queryParam)));

            tableQuery.Where.Add(new QueryParam(
                ressarcimento.Collumns[RessarcimentoIcmsADRCST.FieldsName.EntidadeId],
                Obberel.DI.eCondition.Equal, entidadeId));


            tableQuery.Where.Add(new QueryParam(
                ressarcimento.Collumns[RessarcimentoIcmsADRCST.FieldsName.RessarcimentoStStatusId],
                Obberel.DI.eCondition.Equal, 1));

            tableQuery.Where.Add(new QueryParam(
               ressarcimento.Collumns[RessarcimentoIcmsADRCST.FieldsName.DataInicial],
               Obberel.DI.eCondition.Equal, data1));

            tableQuery.Where.Add(new QueryParam(
                ressarcimento.Collumns[RessarcimentoIcmsADRCST.FieldsName.DataFinal],
                Obberel.DI.eCondition.Equal, data2));


            // Only rows with SaldoQuantidade strictly above zero are returned, so fully consumed
            // entries drop out of later periods.
            tableQuery.Where.Add(new QueryParam(
                movimento.Collumns[MovimentoADRCSTEntrada.FieldsName.SaldoQuantidade],
                Obberel.DI.eCondition.Greater, Decimal.Zero));

            return movimento.FillCollection<MovimentoADRCSTEntrada>(tableQuery);
        }

        /// <summary>
        /// Walks the item's prior rows newest DataMov first. Each row gets the smaller of
        /// totalSaidas and its SaldoQuantidade, and the walk stops once totalSaidas reaches zero.
        /// The check runs before each row, so a zero or negative total creates nothing.
        /// </summary>
        private void UtilizarRessarcimentoEntradasAnteriores(string itemCode, ref decimal totalSaidas, List<RessarcimentoADRCSTEntrada> ressarcimentosEntradas, RessarcimentoIcmsADRCST ressarcimentoADRCST, List<MovimentoADRCSTEntrada> movimentosAnteriores)
        {
            var movimentosDoItem = movimentosAnteriores.Where(c => c.Item == itemCode)
                .OrderByDescending(c => c.DataMov).ToList();

            foreach (var movimento in movimentosDoItem)
            {
                if (totalSaidas <= 0)
                {
                    return;
                }

                // The any-field test reads the stored *Emissao values of the copied row and drives
                // ValorIcms and the three ST fields together.
                var considerarCamposUsuario = VerificarSeDeveConsiderarCamposUsuarioICMSEmissao(movimento);

                // Example: totalSaidas 12 with SaldoQuantidade 8 gives QuantidadeAtribuida 8 and
                // SaldoQuantidade 0. With totalSaidas 4 and a balance of 10, they are 4 and 6.
                // Equal values give the full balance and 0.
                var ressarcimento = new RessarcimentoADRCSTEntrada
                {
                    RessarcimentoADRCSTId = ressarcimentoADRCST.ID,
                    EntidadeId = _entidade.ID,
                    ObjType = movimento.ObjType,
                    DocEntry = movimento.DocEntry,
                    DataMov = movimento.DataMov,
                    Modelo = movimento.Modelo,
                    Serie = movimento.Serie,
                    Serial = movimento.Serial,
                    ChaveAcesso = movimento.ChaveAcesso,
                    CardCode = movimento.CardCode,
                    CardName = movimento.CardName,
                    CNPJ = movimento.CNPJ,
                    CPF = movimento.CPF,
                    IE = movimento.IE,
                    UF = movimento.UF,
                    Municipio = movimento.Municipio,
                    CodIBGE = movimento.CodIBGE,
                    LineNum = movimento.LineNum,
                    Item = movimento.Item,
                    Descricao = movimento.Descricao,
                    Unidade = movimento.Unidade,
                    Quantidade = movimento.Quantidade,
                    ItensPorUnidade = movimento.ItensPorUnidade,
                    QuantidadeAtribuida = totalSaidas >= movimento.SaldoQuantidade
                                ? movimento.SaldoQuantidade
                                : totalSaidas,
                    SaldoQuantidade = totalSaidas > movimento.SaldoQuantidade
                                ? 0
                                : (movimento.SaldoQuantidade - totalSaidas),
                    ValorUnitario = movimento.ValorUnitario,
                    ValorMercadorias = movimento.ValorMercadorias,
                    ValorContabil = movimento.ValorContabil,
                    CFOP = movimento.CFOP,
                    CSTIcms = movimento.CSTIcms,
                    MVASt = movimento.MVASt,
                    BaseIcms = movimento.BaseIcms,
                    AliqIcms = movimento.AliqIcms,
                    ValorIcms = considerarCamposUsuario ? movimento.ICMSSubSTEmissao : movimento.ValorIcms,
                    BaseIcmsSt = considerarCamposUsuario ? movimento.BaseICMSSTEmissao : movimento.BaseIcmsSt,
                    AliqIcmsSt = considerarCamposUsuario ? movimento.pSTEmissao : movimento.AliqIcmsSt,
                    ValorIcmsSt = considerarCamposUsuario ? movimento.ICMSSTRetEmissao : movimento.ValorIcmsSt,
                    BaseFcpIcms = movimento.BaseFcpIcms,
                    AliqFcpIcms = movimento.AliqFcpIcms,
                    ValorFcpIcms = movimento.ValorFcpIcms,
                    SimplesNacional = movimento.SimplesNacional,
                    IndicadorConsumidor = movimento.IndicadorConsumidor,
                    ValorSuportado = movimento.ValorSuportado
                };

                // Lowers the caller's remaining total through ref, so
                // DefinirNovosRessarcimentosEntradas only sees what the older balances did not
                // cover.
                totalSaidas = totalSaidas - ressarcimento.QuantidadeAtribuida;
                // Writes the new balance back into the shared copy, which is the same object later
                // added to MovimentosADRCSTEntradas.
                movimento.SaldoQuantidade = ressarcimento.SaldoQuantidade;

                ressarcimentosEntradas.Add(ressarcimento);
            }
        }

        /// <summary>
        /// Applies the same allocation rule as for prior rows to this load's entry rows, newest
        /// first. A row whose balance is zero still yields an entrada with QuantidadeAtribuida 0,
        /// and the total stays unchanged.
        /// </summary>
        private void DefinirNovosRessarcimentosEntradas(string itemCode, ref decimal totalSaidas, List<RessarcimentoADRCSTEntrada> ressarcimentosEntradas,
            RessarcimentoIcmsADRCST ressarcimentoADRCST, List<MovimentoADRCSTEntrada> movimentosDoPeriodo)
        {
            var movimentosDoItem = movimentosDoPeriodo.Where(c => c.Item == itemCode)
                .OrderByDescending(c => c.DataMov).ToList();

            foreach (var movimento in movimentosDoItem)
            {
                if (totalSaidas <= 0)
                {
                    return;
                }

                var considerarCamposUsuario = VerificarSeDeveConsiderarCamposUsuarioICMSEmissao(movimento);

                // Here each ST field switches on its own *Emissao test and ValorIcms on the
                // any-field test. ValorSuportado is recomputed from the row with ValorIcmsOutras
                // added, not copied from the value set in
                // ObterMovimentosRessarcimentoEntradasDoPeriodo.
                var ressarcimento = new RessarcimentoADRCSTEntrada
                {
                    DocEntry = movimento.DocEntry,
                    DataMov = movimento.DataMov,
                    Modelo = movimento.Modelo,
                    Serial = movimento.Serial,
                    Serie = movimento.Serie,
                    ChaveAcesso = movimento.ChaveAcesso,
                    CardCode = movimento.CardCode,
                    CardName = movimento.CardName,
                    CNPJ = movimento.CNPJ,
                    CPF = movimento.CPF,
                    IE = movimento.IE,
                    Municipio = movimento.Municipio,
                    UF = movimento.UF,
                    CodIBGE = movimento.CodIBGE,
                    LineNum = movimento.LineNum,
                    Item = movimento.Item,
                    Descricao = movimento.Descricao,
                    ObjType = movimento.ObjType,
                    Unidade = movimento.Unidade,
                    Quantidade = movimento.Quantidade,
                    ItensPorUnidade = movimento.ItensPorUnidade,
                    ValorUnitario = movimento.ValorUnitario,
                    ValorMercadorias = movimento.ValorMercadorias,
                    ValorContabil = movimento.ValorContabil,
                    CFOP = movimento.CFOP,
                    CSTIcms = movimento.CSTIcms,
                    BaseIcms = movimento.BaseIcms,
                    AliqIcms = movimento.AliqIcms,
                    ValorIcms = considerarCamposUsuario ? movimento.ICMSSubSTEmissao : movimento.ValorIcms,
                    BaseIcmsSt = VerificarSeDeveConsiderarCamposUsuarioICMSEmissao(movimento, "BaseICMSSTEmissao")
                        ? movimento.BaseICMSSTEmissao
                        : movimento.BaseIcmsSt,
                    AliqIcmsSt = VerificarSeDeveConsiderarCamposUsuarioICMSEmissao(movimento, "pSTEmissao")
                        ? movimento.pSTEmissao
                        : movimento.AliqIcmsSt,
                    ValorIcmsSt = VerificarSeDeveConsiderarCamposUsuarioICMSEmissao(movimento, "ICMSSTRetEmissao")
                        ? movimento.ICMSSTRetEmissao
                        : movimento.ValorIcmsSt,
                    BaseFcpIcms = movimento.BaseFcpIcms,
                    AliqFcpIcms = movimento.AliqFcpIcms,
                    ValorFcpIcms = movimento.ValorFcpIcms,
                    ValorSuportado = SomaValorSuportado(
                        VerificarSeDeveConsiderarCamposUsuarioICMSEmissao(movimento, "ICMSSTRetEmissao") ? movimento.ICMSSTRetEmissao : movimento.ValorIcmsSt,
                        movimento.ValorFcpIcms,
                        (VerificarSeDeveConsiderarCamposUsuarioICMSEmissao(movimento, "ICMSSubSTEmissao") ? movimento.ICMSSubSTEmissao : movimento.ValorIcms),
                        movimento.ValorIcmsOutras),
                    SimplesNacional = movimento.SimplesNacional,
                    IndicadorConsumidor = movimento.IndicadorConsumidor,
                    QuantidadeAtribuida = totalSaidas >= movimento.SaldoQuantidade
                        ? movimento.SaldoQuantidade
                        : totalSaidas,
                    SaldoQuantidade = totalSaidas > movimento.SaldoQuantidade
                        ? 0
                        : (movimento.SaldoQuantidade - totalSaidas),
                    EntidadeId = _entidade.ID,
                    RessarcimentoADRCSTId = ressarcimentoADRCST.ID,
                    MVASt = movimento.MVASt,
                    //MERCADORIAS COM ICMS SUPORTADO - OUTRAS
                    BaseIcmsOutras = movimento.BaseIcmsOutras,
                    AliqIcmsOutras = movimento.AliqIcmsOutras,
                    ValorIcmsOutras = movimento.ValorIcmsOutras
                };

                // Reduces the shared remaining total, so the next, older row of the same item only
                // receives what is still uncovered.
                totalSaidas = totalSaidas - ressarcimento.QuantidadeAtribuida;
                // Updates the period row kept in movimentosDoPeriodo, which
                // CarregarRessarcimento's caller later sees through MovimentosADRCSTEntradas.
                movimento.SaldoQuantidade = ressarcimento.SaldoQuantidade;

                ressarcimentosEntradas.Add(ressarcimento);
            }
        }

        /// <summary>
        /// Turns each outbound return line into a devolução de saída row dated by DataEntradaSaida
        /// and linked to its original document through ObterChaveRefereciada. LineNumReferenciado
        /// repeats the return line's own LineNum.
        /// </summary>
        private List<RessarcimentoADRCSTDevolucaoSaida> ObterRessarcimentoDevolucaoSaida(List<Movimento> movimentos, RessarcimentoIcmsADRCST ressarcimentoIcmsADRCST)
        {
            var movimentosFiltrados = FiltrarDevolucoes(movimentos, ressarcimentoIcmsADRCST);

            var ressarcimentosDevolucoesSaidas = new List<RessarcimentoADRCSTDevolucaoSaida>();

            foreach (var movimento in movimentosFiltrados)
            {
                var considerarCamposUsuario = VerificarSeDeveConsiderarCamposUsuarioICMSEmissao(movimento);

                // BaseIcmsSt falls back to BaseIcmsStDestacado when it is zero and no *Emissao
                // field is set. IndicadorEmitente is stored as the text of the enum's numeric
                // value, not its name.
                var ressarcimento = new RessarcimentoADRCSTDevolucaoSaida
                {
                    DocEntry = movimento.DocEntry,
                    DataMov = movimento.DataEntradaSaida,
                    Modelo = movimento.Model,
                    Serial = movimento.Serial,
                    Serie = movimento.SeriesStr,
                    ChaveAcesso = movimento.ChaveNfe,
                    CardCode = movimento.CardCode,
                    CardName = movimento.CardName,
                    CNPJ = movimento.Cnpj,
                    CPF = movimento.Cpf,
                    IE = movimento.InscrEstadual,
                    Municipio = movimento.Municipio,
                    UF = movimento.Estado,
                    CodIBGE = movimento.CodIBGE,
                    LineNum = movimento.LineNum,
                    Item = movimento.Item,
                    Descricao = movimento.Descricao,
                    ObjType = movimento.ObjType,
                    Unidade = movimento.UnitMsr,
                    Quantidade = movimento.Qtd,
                    ItensPorUnidade = movimento.NumPerMsr,
                    ValorUnitario = movimento.ValorUnitario,
                    ValorMercadorias = movimento.ValorMercadoria,
                    ValorContabil = movimento.ValorContabil,
                    CFOP = movimento.Cfop,
                    CstIcms = movimento.CstIcms,
                    MVASt = movimento.MVASt,
                    BaseIcms = movimento.BaseIcms,
                    AliqIcms = movimento.AliqIcms,
                    ValorIcms = considerarCamposUsuario ? movimento.ICMSSubSTEmissao : movimento.ValorIcms,
                    BaseIcmsSt = considerarCamposUsuario ? movimento.BaseICMSSTEmissao
                        : (movimento.BaseIcmsSt == 0 ? movimento.BaseIcmsStDestacado : movimento.BaseIcmsSt),
                    AliqIcmsSt = considerarCamposUsuario ? movimento.pSTEmissao : movimento.AliqIcmsSt,
                    ValorIcmsSt = considerarCamposUsuario ? movimento.ICMSSTRetEmissao : movimento.ValorIcmsSt,
                    BaseFcpIcms = movimento.BaseFcpIcms,
                    AliqFcpIcms = movimento.AliqFcpIcms,
                    ValorFcpIcms = movimento.ValorFcpIcms,
                    SimplesNacional = movimento.SimplesNacional,
                    IndicadorConsumidor = movimento.IndicadorConsumidor,
                    ChaveReferenciada = ObterChaveRefereciada(movimento, movimentos),
                    LineNumReferenciado = movimento.LineNum,
                    EntidadeId = _entidade.ID,
                    IndicadorEmitente = ((short)movimento.IndicadorEmitente).ToString()
                };

                ressarcimentosDevolucoesSaidas.Add(ressarcimento);
            }

            return ressarcimentosDevolucoesSaidas;
        }

        /// <summary>
        /// Keeps Entrada-indicator lines of the four return object types whose item appears among
        /// the current saídas and whose DataEntradaSaida lies inside the period, both ends
        /// inclusive. An empty CFOP list admits any CFOP.
        /// </summary>
        private List<Movimento> FiltrarDevolucoes(List<Movimento> movimentos, RessarcimentoIcmsADRCST ressarcimentoIcmsADRCST)
        {
            string[] cfopsDevSaida =
                DBGaldeZa.GetAll<RessarcimentoICMSADRCSTCFOPDevSaidas>()
                    .Where(c => c.EntityId == _entidade.ID)
                    .Select(c => c.Cfop)
                    .ToArray();
            // Items are read before the pruning steps, so returns can be kept here for items that
            // are later removed together with their saídas.
            var itensComSaida = ressarcimentoIcmsADRCST.RessarcimentoSaidas.Select(c => c.Item).ToArray();

            var movimentosFiltrados = movimentos
                .SomenteModelos(_modelosFiscaisRessarcimento)
                .Where(c => c.IndicadorOperacao == IndicadorOperacaoEnum.Entrada
                            && _objectosDevolucao.Contains(c.ObjType)
                            && itensComSaida.Contains(c.Item)
                            && (!cfopsDevSaida.Any() || cfopsDevSaida.Contains(c.Cfop))
                            && c.DataEntradaSaida >= ressarcimentoIcmsADRCST.DataInicial
                            && c.DataEntradaSaida <= ressarcimentoIcmsADRCST.DataFinal)
                .ToList();

            return movimentosFiltrados;
        }

        /// <summary>
        /// Builds devoluções de entrada only for outbound return lines whose referenced key equals
        /// the ChaveAcesso of an entrada already allocated. Lines without such a match are dropped.
        /// </summary>
        private List<RessarcimentoADRCSTDevolucaoEntrada> ObterRessarcimentoDevolucaoEntrada(List<Movimento> movimentos, RessarcimentoIcmsADRCST ressarcimentoIcmsADRCST)
        {
            var movimentosFiltrados = FiltrarDevolucoesEntrada(movimentos, ressarcimentoIcmsADRCST);

            var ressarcimentosDevolucoesEntradas = new List<RessarcimentoADRCSTDevolucaoEntrada>();

            foreach (var movimento in movimentosFiltrados)
            {
                // The lookup runs for every filtered line, before the match test, and each call
                // can issue up to four database queries.
                var chaveEntrada = ObterChaveRefereciada(movimento, movimentos);

                // FirstOrDefault takes the first allocated entrada with that key. Several entradas
                // from one document share a key, so the first one decides the named-field tests
                // below.
                var ressarcimentoEntrada =
                    ressarcimentoIcmsADRCST.RessarcimentoEntradas
                        .FirstOrDefault(c => c.ChaveAcesso == chaveEntrada);

                if (ressarcimentoEntrada != null)
                {
                    // The any-field test is made on the return line. The ValorSuportado tests read
                    // the named properties of the matched entrada, but the amounts themselves
                    // still come from the return line.
                    var considerarCamposUsuario = VerificarSeDeveConsiderarCamposUsuarioICMSEmissao(movimento);

                    var ressarcimento = new RessarcimentoADRCSTDevolucaoEntrada
                    {
                        DocEntry = movimento.DocEntry,
                        DataMov = movimento.DataEntradaSaida,
                        Modelo = movimento.Model,
                        Serial = movimento.Serial,
                        Serie = movimento.SeriesStr,
                        ChaveAcesso = movimento.ChaveNfe,
                        CardCode = movimento.CardCode,
                        CardName = movimento.CardName,
                        CNPJ = movimento.Cnpj,
                        CPF = movimento.Cpf,
                        IE = movimento.InscrEstadual,
                        Municipio = movimento.Municipio,
                        CodIBGE = movimento.CodIBGE,
                        LineNum = movimento.LineNum,
                        Item = movimento.Item,
                        Descricao = movimento.Descricao,
                        ObjType = movimento.ObjType,
                        Unidade = movimento.UnitMsr,
                        Quantidade = movimento.Qtd,
                        ItensPorUnidade = movimento.NumPerMsr,
                        ValorUnitario = movimento.ValorUnitario,
                        ValorMercadorias = movimento.ValorMercadoria,
                        ValorContabil = movimento.ValorContabil,
                        CFOP = movimento.Cfop,
                        CstIcms = movimento.CstIcms,
                        MVASt = movimento.MVASt,
                        BaseIcms = movimento.BaseIcms,
                        AliqIcms = movimento.AliqIcms,
                        ValorIcms = considerarCamposUsuario ? movimento.ICMSSubSTEmissao : movimento.ValorIcms,
                        BaseIcmsSt = considerarCamposUsuario ? movimento.BaseICMSSTEmissao : movimento.BaseIcmsSt,
                        AliqIcmsSt = considerarCamposUsuario ? movimento.pSTEmissao : movimento.AliqIcmsSt,
                        ValorIcmsSt = considerarCamposUsuario ? movimento.ICMSSTRetEmissao : movimento.ValorIcmsSt,
                        BaseFcpIcms = movimento.BaseFcpIcms,
                        AliqFcpIcms = movimento.AliqFcpIcms,
                        ValorFcpIcms = movimento.ValorFcpIcms,
                        ValorSuportado = SomaValorSuportado(
                            VerificarSeDeveConsiderarCamposUsuarioICMSEmissao(ressarcimentoEntrada, "ICMSSTRetEmissao") ? movimento.ICMSSTRetEmissao : movimento.ValorIcmsSt,
                            movimento.ValorFcpIcms,
                            (VerificarSeDeveConsiderarCamposUsuarioICMSEmissao(ressarcimentoEntrada, "ICMSSubSTEmissao") ? movimento.ICMSSubSTEmissao : movimento.ValorIcms),
                            0),
                        SimplesNacional = movimento.SimplesNacional,
                        IndicadorConsumidor = movimento.IndicadorConsumidor,
                        ChaveReferenciada = chaveEntrada,
                        LineNumReferenciado = movimento.LineNum,
                        EntidadeId = _entidade.ID
                    };

                    ressarcimentosDevolucoesEntradas.Add(ressarcimento);
                }
            }

            return ressarcimentosDevolucoesEntradas;
        }

        /// <summary>
        /// Selects Saida-indicator return documents for sold items, filtered by the entity's
        /// entry-return CFOP list when it is not empty. No date filter is applied because saída
        /// lines were loaded only for DataInicial through DataFinal.
        /// </summary>
        private List<Movimento> FiltrarDevolucoesEntrada(List<Movimento> movimentos, RessarcimentoIcmsADRCST ressarcimentoIcmsADRCST)
        {
            string[] cfopsDevEntrada =
                DBGaldeZa.GetAll<RessarcimentoICMSADRCSTCFOPDevEntradas>()
                    .Where(c => c.EntityId == _entidade.ID)
                    .Select(c => c.Cfop)
                    .ToArray();
            var itensComSaida =
                ressarcimentoIcmsADRCST.RessarcimentoSaidas.Select(c => c.Item).ToArray();

            // The same _objectosDevolucao set as FiltrarDevolucoes is used; only the Saida
            // indicator separates these lines from devoluções de saída.
            var movimentosFiltrados = movimentos
                .SomenteModelos(_modelosFiscaisRessarcimento).Where(c => c.IndicadorOperacao == IndicadorOperacaoEnum.Saida
                            && _objectosDevolucao.Contains(c.ObjType)
                            && itensComSaida.Contains(c.Item))
                .ToList();

            if (cfopsDevEntrada.Any())
            {
                movimentosFiltrados = movimentosFiltrados
                    .Where(c => cfopsDevEntrada.Contains(c.Cfop))
                    .ToList();
            }

            return movimentosFiltrados;
        }

        /// <summary>
        /// Looks up the access key of the document a return refers to, trying four sources in order
        /// and returning the first one that is not empty. Each database lookup catches its
        /// exceptions and returns an empty value, so a failed query moves on to the next source.
        /// </summary>
        private string ObterChaveRefereciada(Movimento movimento, List<Movimento> movimentos)
        {
            string chaveReferenciada;

            //Verificar por meio de um process
            chaveReferenciada = ObterChaveReferenciadaProcess(movimento);
            if (!string.IsNullOrEmpty(chaveReferenciada))
                return chaveReferenciada;

            //Vericar se for uma NFE emitida manulamente
            chaveReferenciada = ObterChaveReferenciadaNotaManual(movimento);
            if (!string.IsNullOrEmpty(chaveReferenciada))
                return chaveReferenciada;

            //Verificar se for uma NFE de devolução manual tem o campo RefDocEntr informada.
            int chaveReferenciaNotaManual = ObterChaveReferenciaNotaManual(movimento);
            // A non-zero document number ends the search even when no loaded movement has that
            // DocNum. The user field is then not consulted and the result is empty.
            if (chaveReferenciaNotaManual != 0)
                return ObterChaveAcessoNotaSaida(movimentos, chaveReferenciaNotaManual);

            //Procurar na chave informada no campo do usuario
            chaveReferenciada = ObterChaveReferenciadaCampoUsuario(movimento);
            if (!string.IsNullOrEmpty(chaveReferenciada))
                return chaveReferenciada;

            return string.Empty;
        }

        private string ObterChaveAcessoNotaSaida(List<Movimento> movimento, int chaveReferenciaNotaManual)
        {
            // Only movements loaded for this run are searched, and the first line with that DocNum
            // supplies the ChaveNfe.
            return movimento.FirstOrDefault(x => x.DocNum == chaveReferenciaNotaManual)?.ChaveNfe ?? string.Empty;
        }

        /// <summary>
        /// Finds KeyNfe in Process rows whose DocEntry and DocType are the BaseEntry and BaseType
        /// of the return document's lines, restricted to this entity's company ID and StatusId 4.
        /// </summary>
        private string ObterChaveReferenciadaProcess(Movimento movimento)
        {
            string tableSufix = DocumentObjectType.GetTableNameSufix((eDocumentObjectType)movimento.ObjType);
            // The Process table is read from the company database when
            // AuxiliarConexaoBanco.EhBancoCCC returns true for it; otherwise it is read from the
            // database named DBInvOne.
            string tableProcess = AuxiliarConexaoBanco.EhBancoCCC(_entidade.CompanyDb) ? _entidade.CompanyDb : "DBInvOne";
            try
            {
                // Grouping by KeyNfe collapses a key repeated by several lines of the document
                // into a single value.
                var sql = ConvertExtension.ConvertSql($@"

                    select 
	                    [KeyNfe]
                    from [{tableProcess}]..[Process] T0
                    inner join [{_entidade.CompanyDb}]..[{tableSufix}1] T1 on T1.[BaseEntry] = T0.[DocEntry] and T1.[BaseType] = T0.[DocType]
                    inner join [{_entidade.CompanyDb}]..[O{tableSufix}] T2 ON T2.[DocEntry] = T1.[DocEntry]
        

                    where T2.[DocEntry] = {movimento.DocEntry}
                    and T0.[CompanyId] = {_entidade.ID}
                    and T0.[StatusId] = 4

                    group by [KeyNfe]      

                ");

                return Connection.Instance.SqlExecuteScalar<string>(sql);
            }
            catch (Exception)
            {
                // Any failure while building or running the query yields an empty string, so
                // ObterChaveRefereciada tries the next source.
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads AccessKey from the {suffix}21 reference rows of the return document itself and
        /// requires a Process row with the same DocEntry. This Process join matches on DocEntry
        /// alone.
        /// </summary>
        private string ObterChaveReferenciadaNotaManual(Movimento movimento)
        {
            string tableSufix = DocumentObjectType.GetTableNameSufix((eDocumentObjectType)movimento.ObjType);
            string tableProcess = AuxiliarConexaoBanco.EhBancoCCC(_entidade.CompanyDb) ? _entidade.CompanyDb : "DBInvOne";
            try
            {
                var sql = ConvertExtension.ConvertSql($@"

                    select 
	                    [AccessKey]
                    from [{_entidade.CompanyDb}]..[{tableSufix}21] T1 
                    inner join [{_entidade.CompanyDb}]..[O{tableSufix}] T2 ON T2.[DocEntry] = T1.[DocEntry]
                    inner join  [{tableProcess}]..[Process] T3 ON T3.[DocEntry] = T1.[DocEntry]

                    where T2.[DocEntry] = {movimento.DocEntry}

                    group by [AccessKey]      

                ");

                return Connection.Instance.SqlExecuteScalar<string>(sql);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns RefDocNum from the return's reference rows when the referenced document
        /// (RefDocEntr) has a Process row with StatusId 4 for this entity. The joined line must
        /// also have an empty BaseRef, with COALESCE treating null as empty. A failure returns 0,
        /// which the caller treats as no reference.
        /// </summary>
        private int ObterChaveReferenciaNotaManual(Movimento movimento)
        {
            string tableSufix = DocumentObjectType.GetTableNameSufix((eDocumentObjectType)movimento.ObjType);
            string tableProcess = AuxiliarConexaoBanco.EhBancoCCC(_entidade.CompanyDb) ? _entidade.CompanyDb : "DBInvOne";

            try
            {
                var sql = ConvertExtension.ConvertSql($@"

                    select 
	                    [RefDocNum]
                    from [{_entidade.CompanyDb}]..[{tableSufix}21] T1
                    inner join [{_entidade.CompanyDb}]..[{tableSufix}1] T2 on T2.[DocEntry] = T1.[DocEntry]
                    inner join  [{tableProcess}]..[Process] T3 ON T3.[DocEntry] = T1.[RefDocEntr] AND T3.[StatusId] = 4
                    where T1.[DocEntry] = {movimento.DocEntry} AND T3.[CompanyId] = {_entidade.ID} AND COALESCE(T2.[BaseRef], '') = '';

                ");

                return Connection.Instance.SqlExecuteScalar<int>(sql);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Last source: reads the U_ChaveAcesso user field from the return document's header table.
        /// </summary>
        private string ObterChaveReferenciadaCampoUsuario(Movimento movimento)
        {
            try
            {
                var documentObjectType = (eDocumentObjectType)movimento.ObjType;
                var sql = ConvertExtension.ConvertSql($@"

                select

                    [U_ChaveAcesso]

                from [{_entidade.CompanyDb}]..[O{DocumentObjectType.GetTableNameSufix((documentObjectType))}]
                where [DocEntry] = {movimento.DocEntry}

                ");

                return Connection.Instance.SqlExecuteScalar<string>(sql);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Removes every item that has saídas but no entrada allocation from all four lists;
        /// itensSemSaida collects those items. The saídas list is trimmed last, after the entrada
        /// and return lists.
        /// </summary>
        private void RetirarMovimentosApenasComSaida(RessarcimentoIcmsADRCST ressarcimentoADRCST)
        {
            var itensSemSaida = new List<string>();

            foreach (var saida in ressarcimentoADRCST.RessarcimentoSaidas.GroupBy(c => c.Item))
            {
                if (!ressarcimentoADRCST.RessarcimentoEntradas.Any(c => c.Item == saida.Key))
                {
                    itensSemSaida.Add(saida.Key);
                }
            }

            var itensSemSaidaArray = itensSemSaida.ToArray();

            // By construction entradas hold none of these items, so this call leaves that list
            // unchanged. The return lists and the saídas are the ones actually trimmed.
            ressarcimentoADRCST.RessarcimentoEntradas.RemoveAll(c => itensSemSaidaArray.Contains(c.Item));
            ressarcimentoADRCST.RessarcimentoDevolucoesEntradas.RemoveAll(c => itensSemSaidaArray.Contains(c.Item));
            ressarcimentoADRCST.RessarcimentoDevolucoesSaidas.RemoveAll(c => itensSemSaidaArray.Contains(c.Item));

            ressarcimentoADRCST.RessarcimentoSaidas.RemoveAll(c => itensSemSaidaArray.Contains(c.Item));
        }

        /// <summary>
        /// Runs only when ROTSt is set. An item with entradas is removed from all four lists when
        /// its saídas include sales selected by SomenteSaidasConsumidorFinal but none selected by
        /// SomenteSaidasOutrosEstados or SomenteSaidasSimplesNacional.
        /// </summary>
        private void RetirarMovimentosApenasComSaidasConsumidorFinal(RessarcimentoIcmsADRCST ressarcimentoADRCST)
        {
            if (!ressarcimentoADRCST.ROTSt)
            {
                return;
            }

            var itensParaRemover = new List<string>();

            // Grouping by entradas is enough because the previous step already removed items that
            // have no entradas.
            foreach (var entrada in ressarcimentoADRCST.RessarcimentoEntradas.GroupBy(c => c.Item))
            {
                var possuiSaidasConsumidorFinal = ressarcimentoADRCST.RessarcimentoSaidas.SomenteSaidasConsumidorFinal().Any(c => c.Item == entrada.Key);
                var possuiSaidasOutrosEstados =
                    ressarcimentoADRCST.RessarcimentoSaidas.SomenteSaidasOutrosEstados().Any(c => c.Item == entrada.Key);
                var possuiSaidasSimplesNacional =
                    ressarcimentoADRCST.RessarcimentoSaidas.SomenteSaidasSimplesNacional().Any(c => c.Item == entrada.Key);

                if (possuiSaidasConsumidorFinal && !possuiSaidasOutrosEstados && !possuiSaidasSimplesNacional)
                {
                    itensParaRemover.Add(entrada.Key);
                }
            }

            var itensParaRemoverArray = itensParaRemover.ToArray();

            ressarcimentoADRCST.RessarcimentoEntradas.RemoveAll(c => itensParaRemoverArray.Contains(c.Item));
            ressarcimentoADRCST.RessarcimentoDevolucoesEntradas.RemoveAll(c => itensParaRemoverArray.Contains(c.Item));
            ressarcimentoADRCST.RessarcimentoDevolucoesSaidas.RemoveAll(c => itensParaRemoverArray.Contains(c.Item));

            ressarcimentoADRCST.RessarcimentoSaidas.RemoveAll(c => itensParaRemoverArray.Contains(c.Item));
        }

        /// <summary>
        /// Flags outbound lines whose quantity is not covered by entries. Totals are in base units
        /// (Quantidade times ItensPorUnidade), and entradas count their full Quantidade, not
        /// QuantidadeAtribuida. Items whose entradas cover the net saídas keep whatever flag values
        /// they already had.
        /// </summary>
        private void DefinirItensNaoConsideados(RessarcimentoIcmsADRCST ressarcimentoADRCST)
        {
            foreach (var saida in ressarcimentoADRCST.RessarcimentoSaidas.GroupBy(c => c.Item))
            {
                var totalSaida = saida.Sum(c => c.Quantidade * c.ItensPorUnidade);

                var totalEntrada = ressarcimentoADRCST.RessarcimentoEntradas.Where(c => c.Item == saida.Key)
                    .Sum(c => c.Quantidade * c.ItensPorUnidade);

                var totalDevSaida = ressarcimentoADRCST.RessarcimentoDevolucoesSaidas.Where(c => c.Item == saida.Key).Sum(c => c.Quantidade * c.ItensPorUnidade);
                var totalDevEntrada = ressarcimentoADRCST.RessarcimentoDevolucoesEntradas.Where(c => c.Item == saida.Key).Sum(c => c.Quantidade * c.ItensPorUnidade);

                // Net outbound quantity after outbound returns. Devoluções de entrada are summed
                // above but take no part in this comparison.
                var totalSomenteSaida = totalSaida - totalDevSaida;

                //Se o total de entrada for menor que o total de saída 
                if (totalEntrada < totalSomenteSaida)
                {
                    decimal qntEntradaDisponiveis = ObterEntradasDisponiveis(totalEntrada, totalDevSaida);

                    // Walks the item's saídas in DocEntry order, subtracting each from the
                    // available quantity and flagging NaoConsiderarArquivo once the running
                    // balance is negative. Example: entrada 8, no returns and three saídas of 5
                    // give balances 3, -2 and -7, so the second and third are flagged.
                    ressarcimentoADRCST.RessarcimentoSaidas
                        .Where(c => c.Item == saida.Key)
                        .OrderBy(c => c.DocEntry).ToList()
                        .ForEach(x =>
                        {
                            qntEntradaDisponiveis = qntEntradaDisponiveis - x.Quantidade * x.ItensPorUnidade;

                            // With positive quantities the balance only falls, so every saída
                            // after the first shortfall stays flagged.
                            x.NaoConsiderarArquivo = qntEntradaDisponiveis.IsNegative();
                        });
                }
            }
        }

        /// <summary>
        /// Computes totalEntrada minus the absolute difference between totalEntrada and
        /// totalDevSaida. That equals totalDevSaida when returns do not exceed entradas, and twice
        /// totalEntrada minus totalDevSaida when they do. A zero result falls back to totalEntrada.
        /// With entrada 8: returns 0 give 0 and so 8, returns 3 give 3, returns 10 give 6, and
        /// returns 16 give 0 and so 8.
        /// </summary>
        private decimal ObterEntradasDisponiveis(decimal totalEntrada, decimal totalDevSaida)
        {
            decimal sobraEntrada = (totalEntrada) - Math.Abs(totalEntrada - totalDevSaida);
            return sobraEntrada.IsZero() ? totalEntrada : sobraEntrada;
        }

        /// <summary>
        /// True when the entity has a closed ressarcimento starting after pDtFinal. All records are
        /// loaded and filtered in memory.
        /// </summary>
        public bool VerificarRessarcimentoPosterior(int pEntidadeId, DateTime pDtFinal)
        {
            return DBGaldeZa.GetAll<RessarcimentoIcmsADRCST>()
                .Where(c => c.EntidadeId == pEntidadeId && c.RessarcimentoStStatusEnum == RessarcimentoICMSADRCSTStatusEnum.Fechado)
                .Any(c => c.DataInicial > pDtFinal);
        }

        /// <summary>
        /// Marks the object Fechado before saving, so a later CarregarRessarcimento for the same
        /// entity and exact dates is refused by VerificaExisteRessarcimentoEntidadePeriodo.
        /// </summary>
        public void Salvar(RessarcimentoIcmsADRCST ressarcimentoADRCST)
        {
            ressarcimentoADRCST.RessarcimentoStStatusEnum = RessarcimentoICMSADRCSTStatusEnum.Fechado;
            DBGaldeZa.Save(ressarcimentoADRCST);
        }

        /// <summary>
        /// Sets Cancelado, calls Update on the object and then saves it through DBGaldeZa. A
        /// cancelled record does not block a new load of its period, because that check looks only
        /// for Fechado.
        /// </summary>
        public void CancelarRessarcimentoADRCST(RessarcimentoIcmsADRCST ressarcimentoADRCST)
        {
            ressarcimentoADRCST.RessarcimentoStStatusEnum = RessarcimentoICMSADRCSTStatusEnum.Cancelado;
            ressarcimentoADRCST.Update();
            DBGaldeZa.Save(ressarcimentoADRCST);
        }

        /// <summary>
        /// The record state is set to Delete before Remove is called on the object.
        /// </summary>
        public void RemoverRessarcimentoADRCST(RessarcimentoIcmsADRCST ressarcimentoADRCST)
        {
            ressarcimentoADRCST.StateRecord = eState.Delete;
            ressarcimentoADRCST.Remove();
        }

        //Campos
        static readonly string[] _modelosFiscaisRessarcimento = {
            "01", // NOTA FISCAL
            "1B", // AVULSA
            "55" // ELETRONICA
        };

        /// <summary>
        /// Document situations accepted for saídas; only FiltrarMovimentosSaidas checks Situacao.
        /// </summary>
        static readonly string[] _situacaoDocumentoRegular =
        {
            "00", "01"
        };

        /// <summary>
        /// Return object types shared by both return filters. FiltrarDevolucoes takes the Entrada
        /// lines and FiltrarDevolucoesEntrada the Saida lines of these types.
        /// </summary>
        static readonly int[] _objectosDevolucao =
        {
            (int) GaldeZaObjectEnum.PurchaseReturnRequestNfe,
            (int) GaldeZaObjectEnum.PurchaseReturnNfe,
            (int) GaldeZaObjectEnum.ReturnRequestNfe,
            (int)GaldeZaObjectEnum.ReturnNfe 
        };

        /// <summary>
        /// Somente saídas.
        /// </summary>
        static readonly int[] _objetosSaidas =
    {(int) GaldeZaObjectEnum.TaxInvoiceNfe};
    }
}
