/*
 * Manages PIS/COFINS provisioning and accounting for an apuration period through the SAP Business
 * One DI API. It validates and saves configuration records, turns F100 and F120 records into
 * balanced four-line journal entries, turns M205/M605 entries into purchase invoices, and builds
 * scenario-driven journal entries from the M200/M600 totals. Each document these generation paths
 * add is written to a history table using the key the company reports right after Add, and the
 * cancel methods walk that history back. _usuario is filled by DefinirUsuario and read when
 * history rows are written, so each Gerar method resolves it before creating documents.
 */
using Obberel.DI.B1.Users;
using SAPbobsCOM;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.Impostos;
using GaldeZa.DI.Impostos.Contabilizacao.DI;
using GaldeZa.DI.Impostos.Contabilizacao.DI.ProvisaoPisCofins;
using GaldeZa.DI.Impostos.Contabilizacao.Dominio;
using GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao;
using GaldeZa.Dominio.ConfiguracoesGerais.Entidades;
using GaldeZa.Dominio.FonteDeDadosFiscais.LancamentosContabeis;
using GaldeZa.Ecf.UI;
using GaldeZa.Tipos;
using Entidade = GaldeZa.DI.Entidades.Entidade;

namespace GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao
{
    /// <summary>
    /// Holds no per-call state other than _usuario; the two service fields are created once per
    /// instance and reused by every generation method.
    /// </summary>
    public class ConfiguracaoProvisaoContabilizacaoPISCOFINSServico
    {
        /// <summary>
        /// Set by DefinirUsuario from the connection's user name and the entity's company database;
        /// both history writers read its InternalK, so a generation call must resolve it before
        /// adding documents. It keeps the last resolved user between calls on the same instance.
        /// </summary>
        private Obberel.DI.B1.Users.User _usuario;
        /// <summary>
        /// Source of the F100 records read by the F100 journal-entry path.
        /// </summary>
        private PisCofinsF100Service _pisCofinsF100Service = new PisCofinsF100Service();
        /// <summary>
        /// Source of the M100, M200, M500, M600, 1100 and 1500 records used by provisioning, the
        /// M205/M605 models and the scenario journal entries.
        /// </summary>
        private PisCofinsServico _pisCofinsServico = new PisCofinsServico();

        /// <summary>
        /// Loads every stored configuration with both child collections filled, for listing and for
        /// the entity uniqueness check in SalvarConfiguracao.
        /// </summary>
        public List<ConfiguracaoProvisaoContabilizacaoPISCOFINS> ObterTodasConfiguracoes()
        {
            var configuracoes = DBGaldeZa.GetAll<ConfiguracaoProvisaoContabilizacaoPISCOFINS>().ToList();

            foreach (var configuracao in configuracoes)
            {
                // Marked Modified, the same state the other loaders in this class give to records
                // read from the database, before the child collections are loaded.
                configuracao.StateRecord = Obberel.DI.eState.Modified;
                // Both child collections must be loaded here, because the duplicate checks in
                // SalvarConfiguracao walk ConfiguracoesProvisaoPISCOFINS and
                // ConfiguracoesContabilizacaoPISCOFINS directly.
                configuracao.CarregarConfiguracaoProvisaoPISCOFINS();
                configuracao.CarregarConfiguracoesContabilizacaoPISCOFINS();
            }

            return configuracoes;
        }

        /// <summary>
        /// Runs four checks in a fixed order and throws on the first that fails, so nothing is
        /// saved unless all pass. Only child lines whose StateRecord is not Deleted count in the
        /// line-level checks.
        /// </summary>
        public void SalvarConfiguracao(ConfiguracaoProvisaoContabilizacaoPISCOFINS configuracao)
        {
            // More than one active provision line for the same tax fails first, before any
            // accounting-line rule is checked.
            if (ExisteConfiguracaoProvisaoPISCOFINS(configuracao))
            {
                throw new Exception("Existe mais de uma configuração para o mesmo imposto na provisão.");
            }

            // A line without a revenue account is only allowed as the sole active accounting line;
            // see the helper for a worked case.
            if (ExisteMaisDeUmaConfiguracaoContabilizacaoF100SemContaReceita(configuracao))
            {
                throw new Exception("Existe mais de uma configuração para a contabilização do F100 sem a conta de receita.");
            }

            // Reloads every configuration with its children to compare entity IDs, so its cost
            // grows with the number of stored configurations.
            if (ExisteConfiguracaoEntidadePISCOFINS(configuracao))
            {
                throw new Exception("Existe mais de uma configuração para a mesma entidade");
            }

            // Checked last, after the line-without-revenue-account rule, so two lines both lacking
            // an account reach this check only when they are the only active lines.
            if (ContaReceitaDuplicada(configuracao))
            {
                throw new Exception("Existe mais de uma configuração para a contabilização do F100 com mesma conta de receita.");
            }

            DBGaldeZa.Save<ConfiguracaoProvisaoContabilizacaoPISCOFINS>(configuracao);
        }

        /// <summary>
        /// Compares the number of active accounting lines with the number of distinct revenue
        /// accounts among them. Example: active lines with accounts A, A and B give 3 lines but 2
        /// distinct values, so the method returns true.
        /// </summary>
        private bool ContaReceitaDuplicada(ConfiguracaoProvisaoContabilizacaoPISCOFINS configuracao)
        {
            var listaReceitas = new List<string>();

            configuracao.ConfiguracoesContabilizacaoPISCOFINS
                .Where(f100=> f100.StateRecord != Obberel.DI.eState.Deleted)
                .ToList()
                .ForEach(f100=> listaReceitas.Add(f100.ContaReceita));

            // Distinct treats two null accounts as one value, so two active lines without an
            // account also count as a duplicate here; null and an empty string are different
            // values.
            var receitasSemRepeticao = listaReceitas.Distinct().ToList().Count;

            // The active-line filter is repeated so the count uses exactly the same set of lines
            // as the list built above.
            return configuracao.ConfiguracoesContabilizacaoPISCOFINS.Where(x=> x.StateRecord != Obberel.DI.eState.Deleted).ToList().Count != receitasSemRepeticao;
        }

        /// <summary>
        /// True when another stored configuration (different Id) already uses the same entity;
        /// excluding the own Id lets an existing record be saved again.
        /// </summary>
        private bool ExisteConfiguracaoEntidadePISCOFINS(ConfiguracaoProvisaoContabilizacaoPISCOFINS configuracao)
        {
            var configuracoes = ObterTodasConfiguracoes();

            return configuracoes.Any(c => c.EntidadeId == configuracao.EntidadeId && c.Id != configuracao.Id);
        }

        /// <summary>
        /// Flags a tax that has more than one active provision line. Example: two non-deleted lines
        /// with Imposto equal to the Pis name and one Cofins line give true because of PIS; one
        /// line each gives false.
        /// </summary>
        private bool ExisteConfiguracaoProvisaoPISCOFINS(ConfiguracaoProvisaoContabilizacaoPISCOFINS configuracao)
        {
            
            // Imposto is compared with the enum name as text, so a line stored with a different
            // spelling or case counts for neither tax.
            var configuracaoExistePis = configuracao.ConfiguracoesProvisaoPISCOFINS         
            .Where(c => c.Imposto == TipoImpostoEnum.Pis.ToString() && c.StateRecord != Obberel.DI.eState.Deleted)
            .ToList().Count > 1;

            var configuracaoExisteCofins = configuracao.ConfiguracoesProvisaoPISCOFINS         
            .Where(c => c.Imposto == TipoImpostoEnum.Cofins.ToString() && c.StateRecord != Obberel.DI.eState.Deleted)
            .ToList().Count > 1;

            return configuracaoExistePis || configuracaoExisteCofins;
        }

        /// <summary>
        /// True only when some active line lacks a revenue account and there is more than one
        /// active line in total. Example: active lines [no account, A] give true; [no account]
        /// alone or [A, B] give false.
        /// </summary>
        private bool ExisteMaisDeUmaConfiguracaoContabilizacaoF100SemContaReceita(ConfiguracaoProvisaoContabilizacaoPISCOFINS configuracao)
        {
            return configuracao.ConfiguracoesContabilizacaoPISCOFINS
                .Where(c => String.IsNullOrEmpty(c.ContaReceita) && c.StateRecord != Obberel.DI.eState.Deleted)
                .Any() 
                ?configuracao.ConfiguracoesContabilizacaoPISCOFINS
                .Where(c => c.StateRecord != Obberel.DI.eState.Deleted)
                .ToList().Count > 1
                : false;
        }
        /// <summary>
        /// Checks that the apuration was generated, resolves the user for history rows, then builds
        /// one journal entry per configuration and record group; the order matters because history
        /// writing reads _usuario.
        /// </summary>
        public void GerarContabilizacaoF100(PisCofinsSetting pisCofinsSetting, Company company, TipoContabilizacaoEnum tipoContabilizacao)
        {
            ValidarGeracaoContabilizacao(pisCofinsSetting);
            DefinirUsuario(pisCofinsSetting);

            CriarLancamentoContabilManualRegistroF100(pisCofinsSetting, company, tipoContabilizacao);
        }

        /// <summary>
        /// For each accounting line of the requested type, picks the F100 records it covers, groups
        /// them by entity and date, and adds one journal entry plus one history row per group.
        /// </summary>
        private void CriarLancamentoContabilManualRegistroF100(PisCofinsSetting configuracaoAPuracao, Company company, TipoContabilizacaoEnum tipoContabilizacao)
        {
            // Lines for the apuration's entity and the given accounting type; an empty list means
            // no journal entry is created and no error is raised.
            var configuracaoContabilizacaoPIS = ObterConfiguracaoContabilizacaoPor(configuracaoAPuracao.EntidadeId, (int)tipoContabilizacao);
            var registrosF100 = _pisCofinsF100Service.ObterF100PorApuracao(configuracaoAPuracao);
            // Keeps only records with a PIS or COFINS value whose source document has no journal
            // entry yet, so records already booked are left out of every group.
            var registrosF100Filtrados = ObterRegistrosF100Validos(registrosF100);
            var handle = string.Empty;

            foreach(var configuracaoF100 in configuracaoContabilizacaoPIS)
            {
                // A line with a revenue account only takes records whose ContaContabil matches it;
                // a line without one takes every filtered record, including those a line with an
                // account also takes.
                var possuiContaReceita = !string.IsNullOrEmpty(configuracaoF100.ContaReceita);
                IEnumerable<IGrouping<dynamic, PisCofinsF100>> agrupamentoF100;

                if (possuiContaReceita)
                {
                    // Grouping key is entity, document date and account. Example: four records for
                    // entity 1 on two dates with account A produce two groups and so two journal
                    // entries.
                    agrupamentoF100 = registrosF100Filtrados.Where(x => x.ContaContabil == configuracaoF100.ContaReceita)
                        .GroupBy(c => new { c.EntidadeId, c.DocDate, c.ContaContabil });
                }
                else
                {
                    // Without an account the key is only entity and date, so records from
                    // different accounts on the same day share one entry.
                    agrupamentoF100 = registrosF100Filtrados.GroupBy(c => new { c.EntidadeId, c.DocDate });
                }

                foreach (var registroF100Agrupado in agrupamentoF100)
                {
                    // The entity is read per group because the grouping key carries the entity ID;
                    // its BusinessPlaceId decides whether lines get a branch.
                    var entidade = DBGaldeZa.GetByKey<Entidade>(registroF100Agrupado.Key.EntidadeId, "Entidade");
                    // A new JournalEntries object is taken for each group, so each group becomes
                    // its own document.
                    var lcm = company.GetBusinessObject(BoObjectTypes.oJournalEntries) as JournalEntries;
                    // Holds the group's account when the line has one, otherwise an empty string,
                    // and is passed to the header method as contaReceita.
                    handle = possuiContaReceita ? registroF100Agrupado.First().ContaContabil : string.Empty;

                    DefinirCabecalhoLCM(configuracaoAPuracao, lcm, handle, registroF100Agrupado.Key.DocDate, configuracaoF100);
                    DefinirLinhasLCM(registroF100Agrupado, configuracaoF100, lcm, entidade);

                    // Totals are taken from the group before Add so the history row stores the
                    // same sums written to the lines.
                    decimal valorPIS = registroF100Agrupado.Sum(c => c.ValorPis);
                    decimal valorCOFINS = registroF100Agrupado.Sum(c => c.ValorCofins);

                    // A non-zero return stops the whole run with the company's last error text;
                    // entries added in earlier iterations stay, as no transaction is opened here.
                    if (lcm.Add() != 0)
                    {
                        throw new Exception($"Erro ao tentar adicionar LCM da entidade [{entidade.ID}] - {company.GetLastErrorDescription()}");
                    }

                    // Must run right after a successful Add, because the history takes its TransId
                    // from the company's new object key.
                    AdicionarHistoricoLCM(configuracaoAPuracao, company, entidade.ID, valorPIS, valorCOFINS, tipoContabilizacao);
                }
            }
        }

        /// <summary>
        /// Only an apuration whose status equals Gerada may be accounted or provisioned; any other
        /// status stops the call before anything is created.
        /// </summary>
        private void ValidarGeracaoContabilizacao(PisCofinsSetting pisCofinsSetting)
        {
            if (pisCofinsSetting.StatusApuracaoPisCofins != (int)ApuracaoPisCofinsStatusEnum.Gerada)
                throw new Exception("Para realizar a contabilização é necessário gerar a apuração");
        }

        /// <summary>
        /// Looks up the apuration's entity to get its company database and resolves the connected
        /// user there; the result is stored in _usuario for the history writers.
        /// </summary>
        private void DefinirUsuario(PisCofinsSetting pisCofinsSetting)
        {
            var entidade = DBGaldeZa.GetByKey<Entidade>(pisCofinsSetting.EntidadeId, "Entidade");
            _usuario = Obberel.DI.B1.Helpers.B1Helper.GetUser(Obberel.DI.Connection.Instance.ConnectionParameter.UserName, entidade.CompanyDb);
        }

        /// <summary>
        /// Returns the first stored configuration for the entity with both child collections
        /// loaded, and throws when none exists, so provisioning never runs without configuration.
        /// </summary>
        private ConfiguracaoProvisaoContabilizacaoPISCOFINS ObterConfiguracaoContabilizacaoPor(int entidadeId)
        {
            // With several configurations for one entity, only the first returned by the query is
            // used.
            var configuracaoProvisao = DBGaldeZa.GetAll<ConfiguracaoProvisaoContabilizacaoPISCOFINS>(entidadeId, ConfiguracaoProvisaoContabilizacaoPISCOFINS.FieldsName.EntidadeId).FirstOrDefault();

            if (configuracaoProvisao == null)
            {
                throw new Exception($"Não foi encontrado configuração para a entidade com o ID {entidadeId}.");
            }

            configuracaoProvisao.CarregarConfiguracaoProvisaoPISCOFINS();
            configuracaoProvisao.CarregarConfiguracoesContabilizacaoPISCOFINS();

            return configuracaoProvisao;
        }
        /// <summary>
        /// Header due date is the end of the apuration period, while reference and tax dates come
        /// from the group's document date; the memo is the accounting line's note.
        /// </summary>
        private void DefinirCabecalhoLCM(PisCofinsSetting pisCofinsSetting, SAPbobsCOM.JournalEntries lcm, string contaReceita, DateTime dataF100, ConfiguracaoContabilizacaoPISCOFINS configuracaoContabilizacao)
        {
            lcm.DueDate = pisCofinsSetting.DataFinal;
            lcm.ReferenceDate = dataF100;
            lcm.TaxDate = dataF100;
            lcm.Memo = configuracaoContabilizacao.Observacao;
        }

        /// <summary>
        /// Writes four lines: PIS credit, PIS debit, COFINS credit, COFINS debit. Each pair uses
        /// the same group sum, so the entry balances. Example: PIS 10.00 and COFINS 46.00 give
        /// credits of 10.00 and 46.00 matched by equal debits.
        /// </summary>
        private void DefinirLinhasLCM(IGrouping<dynamic, PisCofinsF100> registroF100Agrupado, ConfiguracaoContabilizacaoPISCOFINS configuracaoContabilizacao,
            SAPbobsCOM.JournalEntries lcm, Entidade entidade)
        {
            // SAP DI starts Lines on an existing first line; values are written to the current
            // line and Lines.Add appends a new one and makes it current.
            lcm.Lines.AccountCode = configuracaoContabilizacao.ContaCreditoPIS;
            lcm.Lines.Debit = 0;
            lcm.Lines.Credit = ObterValorLinhaLCMPorTipo(registroF100Agrupado, TipoImpostoEnum.Pis);
            // Line dates copy the header dates set by DefinirCabecalhoLCM, which is why the header
            // must be filled first.
            lcm.Lines.DueDate = lcm.DueDate;
            lcm.Lines.TaxDate = lcm.TaxDate;
            lcm.Lines.ReferenceDate1 = lcm.TaxDate;
            lcm.Lines.LineMemo = configuracaoContabilizacao.Observacao;
            // A branch is only assigned when the entity has a non-zero BusinessPlaceId; zero
            // leaves the line's branch unset.
            if (entidade.BusinessPlaceId != 0)
            {
                lcm.Lines.BPLID = entidade.BusinessPlaceId;
            }
            // Lines.Add follows each of the first three lines; the fourth stays the current line
            // and is included when the journal entry itself is added.
            lcm.Lines.Add();

            lcm.Lines.AccountCode = configuracaoContabilizacao.ContaDebitoPIS;
            lcm.Lines.Debit = ObterValorLinhaLCMPorTipo(registroF100Agrupado, TipoImpostoEnum.Pis);
            lcm.Lines.Credit = 0;
            lcm.Lines.DueDate = lcm.DueDate;
            lcm.Lines.TaxDate = lcm.TaxDate;
            lcm.Lines.ReferenceDate1 = lcm.TaxDate;
            lcm.Lines.LineMemo = configuracaoContabilizacao.Observacao;
            if (entidade.BusinessPlaceId != 0)
            {
                lcm.Lines.BPLID = entidade.BusinessPlaceId;
            }
            lcm.Lines.Add();

            lcm.Lines.AccountCode = configuracaoContabilizacao.ContaCreditoCOFINS;
            lcm.Lines.Debit = 0;
            lcm.Lines.Credit = ObterValorLinhaLCMPorTipo(registroF100Agrupado, TipoImpostoEnum.Cofins);
            lcm.Lines.DueDate = lcm.DueDate;
            lcm.Lines.TaxDate = lcm.TaxDate;
            lcm.Lines.ReferenceDate1 = lcm.TaxDate;
            lcm.Lines.LineMemo = configuracaoContabilizacao.Observacao;
            if (entidade.BusinessPlaceId != 0)
            {
                lcm.Lines.BPLID = entidade.BusinessPlaceId;
            }
            lcm.Lines.Add();

            lcm.Lines.AccountCode = configuracaoContabilizacao.ContaDebitoCOFINS;
            lcm.Lines.Debit = ObterValorLinhaLCMPorTipo(registroF100Agrupado, TipoImpostoEnum.Cofins);
            lcm.Lines.Credit = 0;
            lcm.Lines.DueDate = lcm.DueDate;
            lcm.Lines.TaxDate = lcm.TaxDate;
            lcm.Lines.ReferenceDate1 = lcm.TaxDate;
            lcm.Lines.LineMemo = configuracaoContabilizacao.Observacao;
            if (entidade.BusinessPlaceId != 0)
            {
                lcm.Lines.BPLID = entidade.BusinessPlaceId;
            }
        }

        /// <summary>
        /// Sums the decimal PIS or COFINS values of the group and converts the total once to
        /// double, the type the DI line amounts take; any tax other than Pis takes the COFINS sum.
        /// </summary>
        private double ObterValorLinhaLCMPorTipo(IGrouping<dynamic, PisCofinsF100> registroF100Agrupado, TipoImpostoEnum tipoImposto)
        {
            return tipoImposto == TipoImpostoEnum.Pis
                ? registroF100Agrupado.Sum(c => c.ValorPis).To<double>()
                : registroF100Agrupado.Sum(c => c.ValorCofins).To<double>();
        }
        /// <summary>
        /// Writes one history row for the journal entry just added, with status Gerado, the new
        /// TransId, the server date, the current user and the PIS and COFINS amounts; callers pass
        /// zero for the tax they do not cover.
        /// </summary>
        private void AdicionarHistoricoLCM(PisCofinsSetting pisCofinsSetting, Company company, int entidadeId, decimal valorPIS, decimal valorCOFINS, TipoContabilizacaoEnum tipoContabilizacao)
        {
            var historico = DBGaldeZa.CreateObject<HistoricoContabilizacaoPISCOFINS>();

            historico.PisCofinsSettingId = pisCofinsSetting.Id;
            historico.StatusId = (int)HistoricoContabilizacaoPISCOFINSStatusEnum.Gerado;
            // GetNewObjectKey returns the key of the last object the company added, so this call
            // only holds the right TransId when made immediately after Add.
            historico.TransId = company.GetNewObjectKey().To<int>();
            historico.ObjType = (int)BoObjectTypes.oJournalEntries;
            historico.DataCriacao = Obberel.DI.DataBaseAdapter.GetServerDate();
            historico.UserId = _usuario.InternalK;
            historico.EntidadeId = entidadeId;
            historico.ValorPIS = valorPIS;
            historico.ValorCOFINS = valorCOFINS;
            historico.TipoContabilizacao = (int)tipoContabilizacao;

            historico.Add();
        }

        /// <summary>
        /// Same guard and user resolution as the F100 path, then creates purchase invoices that
        /// provision the taxes of the apuration.
        /// </summary>
        public void GerarProvisionamentoPISCOFINS(PisCofinsSetting pisCofinsSetting, Company company)
        {
            ValidarGeracaoContabilizacao(pisCofinsSetting);
            DefinirUsuario(pisCofinsSetting);

            CriarNotasFiscaisDeEntrada(pisCofinsSetting, company);
        }

        /// <summary>
        /// Reads the M200 and M600 records once and, for each provision line of the entity's
        /// configuration, creates invoices from the first M200 (PIS) or the first M600 (COFINS).
        /// </summary>
        private void CriarNotasFiscaisDeEntrada(PisCofinsSetting pisCofinsSetting, Company company)
        {
            var registrosM200 = _pisCofinsServico.ObterRegistrosM200(pisCofinsSetting);
            var registrosM600 = _pisCofinsServico.ObterRegistrosM600(pisCofinsSetting);

            // The configuration loader throws when the entity has none, so provisioning fails
            // before any invoice is created.
            foreach (var configuracao in ObterConfiguracaoContabilizacaoPor(pisCofinsSetting.EntidadeId).ConfiguracoesProvisaoPISCOFINS)
            {
                // Only a line whose Imposto equals the Pis name goes to PIS; every other value,
                // not just Cofins, falls through to the COFINS branch.
                if (configuracao.Imposto == TipoImpostoEnum.Pis.ToString())
                {
                    // FirstOrDefault may hand over null; the PIS method turns that into an error,
                    // so missing M200 data fails only when a PIS line exists.
                    CriarProvisionamentoPIS(pisCofinsSetting, company, configuracao, registrosM200.FirstOrDefault());
                    continue;
                }

                CriarProvisionamentoCOFINS(pisCofinsSetting, company, configuracao, registrosM600.FirstOrDefault());
            }
        }

        /// <summary>
        /// Creates one purchase invoice per M205 entry of the M200 record, each with a single
        /// service line for the entry's debit value, and records a history row after every
        /// successful Add.
        /// </summary>
        private void CriarProvisionamentoPIS(PisCofinsSetting pisCofinsSetting, Company company, ConfiguracaoProvisaoPISCOFINS configuracao, PisCofinsM200 registroM200)
        {
            // Without an M200 there is nothing to provision, so the run stops with an error
            // instead of creating no documents silently.
            if (registroM200 is null)
            {
                throw new Exception("Não existe registro M200 nessa apuração.");
            }

            var entidade = DBGaldeZa.GetByKey<Entidade>(pisCofinsSetting.EntidadeId, "Entidade");

            // An M200 with an empty M205 list creates no invoice and raises no error.
            foreach (var registroM205 in registroM200.M205List)
            {
                // A new Documents object per entry keeps each M205 entry in its own invoice.
                var notaEntrada = company.GetBusinessObject(BoObjectTypes.oPurchaseInvoices) as SAPbobsCOM.Documents;

                DefinirCabecalhoNotaEntrada(pisCofinsSetting, configuracao, notaEntrada, entidade, registroM205.CodigoReceita);
                DefinirLinhasNotaEntrada(pisCofinsSetting, configuracao, notaEntrada, registroM205.ValorDebito);

                // Failure stops the loop with the company's error text; invoices created for
                // earlier entries remain.
                if (notaEntrada.Add() != 0)
                {
                    throw new Exception($"Erro ao tentar adicionar nota de provisinamento da entidade [{pisCofinsSetting.EntidadeId}] - {company.GetLastErrorDescription()}");
                }

                // Must follow Add directly because the history reads GetNewObjectKey for the
                // DocEntry.
                AdicionarHistoricoNotaEntrada(pisCofinsSetting, configuracao, company, entidade, registroM205.ValorDebito);
            }
        }

        /// <summary>
        /// Same flow as the PIS method but over the M605 entries of the M600 record.
        /// </summary>
        private void CriarProvisionamentoCOFINS(PisCofinsSetting pisCofinsSetting, Company company, ConfiguracaoProvisaoPISCOFINS configuracao, PisCofinsM600 registrom600)
        {
            if (registrom600 is null)
            {
                throw new Exception("Não existe registro M600 nessa apuração.");
            }

            var entidade = DBGaldeZa.GetByKey<Entidade>(pisCofinsSetting.EntidadeId, "Entidade");

            foreach (var registroM605 in registrom600.M605List)
            {
                var notaEntrada = company.GetBusinessObject(BoObjectTypes.oPurchaseInvoices) as SAPbobsCOM.Documents;

                DefinirCabecalhoNotaEntrada(pisCofinsSetting, configuracao, notaEntrada, entidade, registroM605.CodigoReceita);
                DefinirLinhasNotaEntrada(pisCofinsSetting, configuracao, notaEntrada, registroM605.ValorDebito);

                if (notaEntrada.Add() != 0)
                {
                    throw new Exception($"Erro ao tentar adicionar nota de provisinamento da entidade [{pisCofinsSetting.EntidadeId}] - {company.GetLastErrorDescription()}");
                }

                AdicionarHistoricoNotaEntrada(pisCofinsSetting, configuracao, company, entidade, registroM605.ValorDebito);
            }
        }

        /// <summary>
        /// Dates all take the period end; partner, numbering series and model, comments, payment
        /// method and control account come from the provision line. The document is a service-type
        /// invoice.
        /// </summary>
        private void DefinirCabecalhoNotaEntrada(PisCofinsSetting pisCofinsSetting, ConfiguracaoProvisaoPISCOFINS configuracao, SAPbobsCOM.Documents notaEntrada, Entidade entidade, string codReceita)
        {
            notaEntrada.DocDate = pisCofinsSetting.DataFinal;
            notaEntrada.TaxDate = pisCofinsSetting.DataFinal;
            notaEntrada.DocDueDate = pisCofinsSetting.DataFinal;
            notaEntrada.CardCode = configuracao.CodParceiro;
            notaEntrada.CardName = configuracao.NomeParceiro;
            // Control account and payment method are only set when configured, leaving the
            // partner's defaults otherwise.
            if (!string.IsNullOrEmpty(configuracao.CodigoContaControle))
            {
                notaEntrada.ControlAccount = configuracao.CodigoContaControle;
            }
            notaEntrada.DocType = BoDocumentTypes.dDocument_Service;
            notaEntrada.SequenceCode = configuracao.CodSeq;
            // SequenceModel is a string property, so the numeric ModelId is converted to text.
            notaEntrada.SequenceModel = Convert.ToString(configuracao.ModelId);
            if (!string.IsNullOrEmpty(configuracao.CodPagamento))
            {
                notaEntrada.PaymentMethod = configuracao.CodPagamento;
            }
            notaEntrada.Comments = configuracao.Obervacoes;
            // Codes of six or more characters become the first four, a slash and the next two;
            // later characters are dropped. Example: "123456" and "12345678" both give "1234/56",
            // "1234" stays as is. A null code would throw at Length.
            codReceita = codReceita.Length >= 6 ? $"{codReceita.Substring(0, 4)}/{codReceita.Substring(4, 2)}" : codReceita;
            if (entidade.BusinessPlaceId != 0)
            {
                notaEntrada.BPL_IDAssignedToInvoice = entidade.BusinessPlaceId;
            }

            // Written without checking that the user field exists on the document, unlike the
            // journal-entry header, which checks it first.
            notaEntrada.UserFields.Fields.Item("U_TX_DctfReceita").Value = codReceita;
        }

        /// <summary>
        /// A single line with quantity 1, so price and line total carry the whole tax value, plus
        /// tax code, G/L account, CFOP and withholding liability from the provision line.
        /// </summary>
        private void DefinirLinhasNotaEntrada(PisCofinsSetting pisCofinsSetting, ConfiguracaoProvisaoPISCOFINS configuracao, SAPbobsCOM.Documents notaEntrada, decimal valorImposto)
        {
            notaEntrada.Lines.ItemDescription = configuracao.Imposto;
            notaEntrada.Lines.Quantity = 1;
            // Math.Round with two digits uses banker's rounding by default. Example: 1234.5678
            // gives 1234.57, while 0.125 gives 0.12.
            notaEntrada.Lines.Price = Math.Round(valorImposto.To<double>(), 2);
            notaEntrada.Lines.LineTotal = Math.Round(valorImposto.To<double>(), 2);
            notaEntrada.Lines.TaxCode = configuracao.CodigoImposto;
            notaEntrada.Lines.AccountCode = configuracao.CodigoConta;
            notaEntrada.Lines.CFOPCode = configuracao.CFOP;
            notaEntrada.Lines.WTLiable = BoYesNoEnum.tYES;
        }

        /// <summary>
        /// Records the invoice just added with status Gerado, the tax name, its DocEntry from the
        /// company's new object key, the server date, the current user and the invoice value.
        /// </summary>
        private void AdicionarHistoricoNotaEntrada(PisCofinsSetting pisCofinsSetting, ConfiguracaoProvisaoPISCOFINS configuracao, Company company, Entidade entidade, decimal valorNota)
        {
            var historico = DBGaldeZa.CreateObject<HistoricoProvisaoPISCOFINS>();
            historico.PisCofinsSettingId = pisCofinsSetting.Id;
            historico.Imposto = configuracao.Imposto;
            historico.StatusId = (int)HistoricoProvisaoPISCOFINSStatusEnum.Gerado;
            historico.DocEntry = company.GetNewObjectKey().To<int>();
            historico.ObjType = (int)BoObjectTypes.oPurchaseInvoices;
            historico.DataCriacao = Obberel.DI.DataBaseAdapter.GetServerDate();
            historico.UserId = _usuario.InternalK;
            historico.EntidadeId = entidade.ID;
            historico.Valor = valorNota;

            historico.Add();
        }
        /// <summary>
        /// Returns every history row of the apuration for the given accounting type, whatever its
        /// status; the cancel method uses it and skips already cancelled rows itself.
        /// </summary>
        public List<HistoricoContabilizacaoPISCOFINS> ObterHistoricoLCMPorApuracao(PisCofinsSetting piscofinsSetting, int tipoContabilizacao)
        {
            var tableAdapter = DBGaldeZa.CreateObject<HistoricoContabilizacaoPISCOFINS>();
            var tableQuery = new Obberel.DI.TableQuery(tableAdapter);

            tableQuery.Where.Add(new Obberel.DI.QueryParam(tableAdapter.Collumns[HistoricoContabilizacaoPISCOFINS.FieldsName.PisCofinsSettingId], Obberel.DI.eCondition.Equal, piscofinsSetting.Id));
            tableQuery.Where.Add(new Obberel.DI.QueryParam(tableAdapter.Collumns[HistoricoContabilizacaoPISCOFINS.FieldsName.TipoContabilizacao], Obberel.DI.eCondition.Equal, tipoContabilizacao));

            return tableAdapter.FillCollection<HistoricoContabilizacaoPISCOFINS>(tableQuery).ToList();
        }

        /// <summary>
        /// True when at least one row of the apuration and type still has status Gerado; cancelled
        /// rows are excluded.
        /// </summary>
        public bool ExisteAlgumLCMGeradoNoPeriodo(PisCofinsSetting piscofinsSetting, int tipoContabilizacao)
        {
            var tableAdapter = DBGaldeZa.CreateObject<HistoricoContabilizacaoPISCOFINS>();
            var tableQuery = new Obberel.DI.TableQuery(tableAdapter);

            tableQuery.Where.Add(new Obberel.DI.QueryParam(tableAdapter.Collumns[HistoricoContabilizacaoPISCOFINS.FieldsName.PisCofinsSettingId], Obberel.DI.eCondition.Equal, piscofinsSetting.Id));
            tableQuery.Where.Add(new Obberel.DI.QueryParam(tableAdapter.Collumns[HistoricoContabilizacaoPISCOFINS.FieldsName.StatusId], Obberel.DI.eCondition.Equal, (int)HistoricoContabilizacaoPISCOFINSStatusEnum.Gerado));
            tableQuery.Where.Add(new Obberel.DI.QueryParam(tableAdapter.Collumns[HistoricoContabilizacaoPISCOFINS.FieldsName.TipoContabilizacao], Obberel.DI.eCondition.Equal, tipoContabilizacao));

            return tableAdapter.FillCollection<HistoricoContabilizacaoPISCOFINS>(tableQuery).ToList().Any();
        }

        /// <summary>
        /// Cancels, one by one, each journal entry recorded for the apuration and type that is not
        /// yet cancelled, then marks its history row Cancelado.
        /// </summary>
        public void CancelarLCMsGerados(PisCofinsSetting piscofinsSetting, Company company, int tipoContabilizacao)
        {
            var registrosHistorico = ObterHistoricoLCMPorApuracao(piscofinsSetting, tipoContabilizacao);

            foreach (var historico in registrosHistorico)
            {
                // Skipping cancelled rows lets the method be run again after a failure without
                // touching entries already reversed.
                if(historico.StatusId != (int)HistoricoContabilizacaoPISCOFINSStatusEnum.Cancelado)
                {
                    var lcm = company.GetBusinessObject(BoObjectTypes.oJournalEntries) as JournalEntries;

                    // A history row whose TransId no longer loads stops the whole loop with an
                    // error.
                    if (!lcm.GetByKey(historico.TransId))
                    {
                        throw new Exception($"Nao foi encontrado LCM com o ID: {historico.TransId}");
                    }

                    // Cancel returns non-zero on failure; the error text is taken from the company
                    // and the loop stops there, leaving earlier rows already marked.
                    if (lcm.Cancel() != 0)
                    {
                        throw new Exception(string.Format("Erro ao tentar cancelar contas a receber da nota [{0}] - {1}", historico.TransId, company.GetLastErrorDescription()));
                    }

                    // StateRecord is set to Modified before Update so the row is written as a
                    // change of the existing record.
                    historico.StateRecord = Obberel.DI.eState.Modified;
                    historico.StatusId = (int)HistoricoContabilizacaoPISCOFINSStatusEnum.Cancelado;
                    historico.Update();
                }
            }
        }
        /// <summary>
        /// Builds display rows for the PIS and COFINS debits: one per M205 entry and one per M605
        /// entry, each repeating the totals of its parent M200 or M600 and the summed credit
        /// balance of the 1100 or 1500 records.
        /// </summary>
        public List<ModeloRegistroM205M605> ObterModelosRegistroM205M605(PisCofinsSetting pisCofinsSetting)
        {
            var modelos = new List<ModeloRegistroM205M605>();
            var registroM200 = _pisCofinsServico.ObterRegistrosM200(pisCofinsSetting).FirstOrDefault();
            var registroM600 = _pisCofinsServico.ObterRegistrosM600(pisCofinsSetting).FirstOrDefault();
            var registros1100 = _pisCofinsServico.ObterRegistros1100(pisCofinsSetting);
            var registros1500 = _pisCofinsServico.ObterRegistros1500(pisCofinsSetting);

            // When either M200 or M600 is missing, the list is returned empty, even if the other
            // exists.
            if (registroM200 is null || registroM600 is null)
            {
                return modelos;
            }

            // An empty M205 list gets a blank entry so the PIS totals still show as one row; this
            // adds the entry to the list of the record returned by the service.
            if (!registroM200.M205List.Any())
            {
                registroM200.M205List.Add(new PisCofinsM205());
            }

            foreach (var registroM205 in registroM200.M205List)
            {
                // The 1100 sum is taken over every record returned for the apuration, so each PIS
                // row carries the same balance.
                var modelo = new ModeloRegistroM205M605
                {
                    Imposto = TipoImpostoEnum.Pis.ToString(),
                    CodigoReceita = registroM205.CodigoReceita,
                    NumeroCampo = registroM205.NumeroCampo,
                    ValorTotalContribuicaoRecolherPagarPeriodo = registroM200.ValorTotalContribRecolherPagar,
                    ValorDaContribuicaoNaoCumulativoRecolherPagar = registroM200.ValorContribNaoCumulativaRecolherPagar,
                    ValorDaContribuicaoCumulativaRecolherPagar = registroM200.ValorContribCumulativaRecolherPagar,
                    SaldoCreditoUtilizarApuracaoFutura = registros1100.Sum(c => c.SaldoCreditoFim),
                    ValorCreditoDescontadoPeriodoProprio = registroM200.ValorCreditoDescontadoPeriodoProprio,
                    ValorCreditoDescontadoPeriodoAnterior = registroM200.ValorCreditoDescontadoPeriodoAnterior,
                    ValorTotalDaContribuicaoNaoCumulativa = registroM200.ValorContribNaoCumulativa,
                    ValorTotalDaContribuicaoNaoCumulativaDevida = registroM200.ValorContribNaoCumulativaDevida,
                    ValorRetidoDonteDeduzidoPeriodoNaoCumulativo = registroM200.ValorRetidoFontePeriodoNaoCumulativo,
                    ValorOutrasDeducoesPeriodoNaoCumulativo = registroM200.ValorOutrasDeducoesNaoCumulativo,
                    ValorTotalContribuicaoCumulativoPeriodo = registroM200.ValorTotalContribCumulativaPeriodo,
                    ValorRetidoDonteDeduzidoPeriodoCumulativo = registroM200.ValorRetidoFontePeriodoCumulativo,
                    ValorOutrasDeducoesPeriodoCumulativo = registroM200.ValorOutrasDeducoesCumulativo,
                    EntidadeId = registroM200.EntidadeId
                };
                modelos.Add(modelo);
            }

            // Same rule for COFINS: an empty M605 list gets one blank entry so a row is produced.
            if (!registroM600.M605List.Any())
            {
                registroM600.M605List.Add(new PisCofinsM605());
            }

            foreach (var registroM605 in registroM600.M605List)
            {
                var modelo = new ModeloRegistroM205M605
                {
                    Imposto = TipoImpostoEnum.Cofins.ToString(),
                    CodigoReceita = registroM605.CodigoReceita,
                    NumeroCampo = registroM605.NumeroCampo,
                    ValorTotalContribuicaoRecolherPagarPeriodo = registroM600.ValorTotalContribRecolherPagar,
                    ValorDaContribuicaoNaoCumulativoRecolherPagar = registroM600.ValorContribNaoCumulativaRecolherPagar,
                    ValorDaContribuicaoCumulativaRecolherPagar = registroM600.ValorContribCumulativaRecolherPagar,
                    SaldoCreditoUtilizarApuracaoFutura = registros1500.Sum(c => c.SaldoCreditoFim),
                    ValorCreditoDescontadoPeriodoProprio = registroM600.ValorCreditoDescontadoPeriodoProprio,
                    ValorCreditoDescontadoPeriodoAnterior = registroM600.ValorCreditoDescontadoPeriodoAnterior,
                    ValorTotalDaContribuicaoNaoCumulativa = registroM600.ValorContribNaoCumulativa,
                    ValorTotalDaContribuicaoNaoCumulativaDevida = registroM600.ValorContribNaoCumulativaDevida,
                    ValorRetidoDonteDeduzidoPeriodoNaoCumulativo = registroM600.ValorRetidoFontePeriodoNaoCumulativo,
                    ValorOutrasDeducoesPeriodoNaoCumulativo = registroM600.ValorOutrasDeducoesNaoCumulativo,
                    ValorTotalContribuicaoCumulativoPeriodo = registroM600.ValorTotalContribCumulativaPeriodo,
                    ValorRetidoDonteDeduzidoPeriodoCumulativo = registroM600.ValorRetidoFontePeriodoCumulativo,
                    ValorOutrasDeducoesPeriodoCumulativo = registroM600.ValorOutrasDeducoesCumulativo,
                    EntidadeId = registroM600.EntidadeId
                };
                modelos.Add(modelo);
            }

            return modelos;
        }

        /// <summary>
        /// Returns every invoice history row of the apuration regardless of status or tax.
        /// </summary>
        public List<HistoricoProvisaoPISCOFINS> ObterHistoricoNotasEntradaPorApuracao(PisCofinsSetting piscofinsSetting)
        {
            var tableAdapter = DBGaldeZa.CreateObject<HistoricoProvisaoPISCOFINS>();
            var tableQuery = new Obberel.DI.TableQuery(tableAdapter);

            tableQuery.Where.Add(new Obberel.DI.QueryParam(tableAdapter.Collumns[HistoricoProvisaoPISCOFINS.FieldsName.PisCofinsSettingId], Obberel.DI.eCondition.Equal, piscofinsSetting.Id));

            return tableAdapter.FillCollection<HistoricoProvisaoPISCOFINS>(tableQuery).ToList();
        }

        /// <summary>
        /// True when at least one invoice history row of the apuration still has status Gerado.
        /// </summary>
        public bool ExisteAlgumaNotaEntradaNoPeriodo(PisCofinsSetting piscofinsSetting)
        {
            var tableAdapter = DBGaldeZa.CreateObject<HistoricoProvisaoPISCOFINS>();
            var tableQuery = new Obberel.DI.TableQuery(tableAdapter);

            tableQuery.Where.Add(new Obberel.DI.QueryParam(tableAdapter.Collumns[HistoricoProvisaoPISCOFINS.FieldsName.PisCofinsSettingId], Obberel.DI.eCondition.Equal, piscofinsSetting.Id));
            tableQuery.Where.Add(new Obberel.DI.QueryParam(tableAdapter.Collumns[HistoricoProvisaoPISCOFINS.FieldsName.StatusId], Obberel.DI.eCondition.Equal, (int)HistoricoProvisaoPISCOFINSStatusEnum.Gerado));

            return tableAdapter.FillCollection<HistoricoProvisaoPISCOFINS>(tableQuery).ToList().Any();
        }

        /// <summary>
        /// Reverses each recorded purchase invoice not yet cancelled by adding its cancellation
        /// document, then marks the history row Cancelado.
        /// </summary>
        public void CancelarNotasEntradaGeradas(PisCofinsSetting piscofinsSetting, Company company)
        {
            var registrosHistorico = ObterHistoricoNotasEntradaPorApuracao(piscofinsSetting);

            foreach (var historico in registrosHistorico)
            {
                if (historico.StatusId != (int) HistoricoProvisaoPISCOFINSStatusEnum.Cancelado)
                {
                    var notaEntrada = company.GetBusinessObject(BoObjectTypes.oPurchaseInvoices) as SAPbobsCOM.Documents;

                    // A DocEntry that no longer loads stops the loop with an error.
                    if (!notaEntrada.GetByKey(historico.DocEntry))
                    {
                        throw new Exception($"Não foi encontrado nota de entrada com o ID: {historico.DocEntry}");
                    }

                    // The DI API builds the cancellation document from the loaded invoice; it is
                    // only persisted by the Add below.
                    var notaCancelamento = notaEntrada.CreateCancellationDocument();

                    if (notaCancelamento is null)
                    {
                        throw new Exception("Erro ao cancelar a nota: não foi possível criar a nota de cancelamento.");
                    }

                    // A failed Add stops the loop with the company's error text; rows processed
                    // earlier stay cancelled.
                    if (notaCancelamento.Add() != 0)
                    {
                        throw new Exception(string.Format("Erro ao tentar cancelar contas a receber da nota [{0}] - {1}", historico.DocEntry, company.GetLastErrorDescription()));
                    }

                    // Modified before Update so the existing history row is rewritten with the new
                    // status.
                    historico.StateRecord = Obberel.DI.eState.Modified;
                    historico.StatusId = (int)HistoricoProvisaoPISCOFINSStatusEnum.Cancelado;
                    historico.Update();
                }
            }
        }

        /// <summary>
        /// Reads the revenue-code user field of one purchase invoice straight from the entity's
        /// company database, returning an empty string when the field is null.
        /// </summary>
        public string ObterCodigoReceitaNotaEntrada(Entidade entidade,int docEntry)
        {
            try
            {
                // Any "]" in the database name is doubled so the name stays inside its bracket
                // quoting, and docEntry is an int, so only digits reach the query text.
                var query =
                    $@"select isnull([U_TX_DctfReceita],'') from [{entidade.CompanyDb?.Replace("]", "]]")}]..[OPCH] where [DocEntry] = {docEntry}".ConvertSql();

                return Obberel.DI.Connection.Instance.SqlExecuteScalar<string>(query);
            }    
            catch (Exception e)
            {
                
                throw e;
            }
        }
        /// <summary>
        /// Returns the F100 accounting lines stored for an entity and accounting type, each marked
        /// Modified as loaded from the database.
        /// </summary>
        public List<ConfiguracaoContabilizacaoPISCOFINS> ObterConfiguracaoContabilizacaoPor(int entidadeId, int tipoContabilizacao)
        {
            var tableAdapter = DBGaldeZa.CreateObject<ConfiguracaoContabilizacaoPISCOFINS>();
            var tableQuery = new Obberel.DI.TableQuery(tableAdapter);

            tableQuery.Where.Add(new Obberel.DI.QueryParam(tableAdapter.Collumns[ConfiguracaoContabilizacaoPISCOFINS.FieldsName.EntidadeId], Obberel.DI.eCondition.Equal, entidadeId));
            tableQuery.Where.Add(new Obberel.DI.QueryParam(tableAdapter.Collumns[ConfiguracaoContabilizacaoPISCOFINS.FieldsName.TipoContabilizacao], Obberel.DI.eCondition.Equal, tipoContabilizacao));

            var configuracoes = tableAdapter.FillCollection<ConfiguracaoContabilizacaoPISCOFINS>(tableQuery).ToList();

            configuracoes.ForEach(c =>
            {
                c.StateRecord = Obberel.DI.eState.Modified;
            });

            return configuracoes;
        }

        /// <summary>
        /// Returns every F120 accounting configuration of an entity, each marked Modified.
        /// </summary>
        public List<ConfiguracaoContabilizacaoPISCOFINSF120> ObterConfiguracaoContabilizacaoF120Por(int entidadeId)
        {
            var tableAdapter = DBGaldeZa.CreateObject<ConfiguracaoContabilizacaoPISCOFINSF120>();
            var tableQuery = new Obberel.DI.TableQuery(tableAdapter);

            tableQuery.Where.Add(new Obberel.DI.QueryParam(tableAdapter.Collumns[ConfiguracaoContabilizacaoPISCOFINSF120.FieldsName.EntidadeId], Obberel.DI.eCondition.Equal, entidadeId));

            var configuracoes = tableAdapter.FillCollection<ConfiguracaoContabilizacaoPISCOFINSF120>(tableQuery).ToList();

            configuracoes.ForEach(c =>
            {
                c.StateRecord = Obberel.DI.eState.Modified;
            });

            return configuracoes;
        }

        /// <summary>
        /// Validates first, so an invalid or duplicate line is never saved; after saving, the state
        /// is reset to Original so a later save does not treat it as pending.
        /// </summary>
        public void SalvarConfiguracaoContabilizacaoPISCOFINS(ConfiguracaoContabilizacaoPISCOFINS configuracaoContabilizacaoPISCOFINS, Obberel.DI.eState stateRecord)
        {
            ValidarCampos(configuracaoContabilizacaoPISCOFINS, stateRecord);

            DBGaldeZa.Save<ConfiguracaoContabilizacaoPISCOFINS>(configuracaoContabilizacaoPISCOFINS);
            
            configuracaoContabilizacaoPISCOFINS.StateRecord = Obberel.DI.eState.Original;
        }

        /// <summary>
        /// Runs the duplicate checks against stored lines first, then requires the four PIS and
        /// COFINS credit and debit accounts, throwing on the first empty one.
        /// </summary>
        private void ValidarCampos(ConfiguracaoContabilizacaoPISCOFINS configuracaoContabilizacaoPISCOFINS, Obberel.DI.eState stateRecord)
        {
            JaExisteConfiguracao(configuracaoContabilizacaoPISCOFINS);

            if (string.IsNullOrEmpty(configuracaoContabilizacaoPISCOFINS.ContaCreditoPIS))
            {
                throw new Exception("Informe a conta de crédito do PIS.");
            }

            if (string.IsNullOrEmpty(configuracaoContabilizacaoPISCOFINS.ContaDebitoPIS))
            {
                throw new Exception("Informe a conta de débito do PIS");
            }

            if (string.IsNullOrEmpty(configuracaoContabilizacaoPISCOFINS.ContaCreditoCOFINS))
            {
                throw new Exception("Informe a conta de crédito do COFINS.");
            }

            if (string.IsNullOrEmpty(configuracaoContabilizacaoPISCOFINS.ContaDebitoCOFINS))
            {
                throw new Exception("Informe a conta de débito do COFINS");
            }
        }

        /// <summary>
        /// Checks the candidate together with the entity's stored lines: the stored copy with the
        /// same Id is replaced by the candidate, so editing a line is not counted twice.
        /// </summary>
        private void JaExisteConfiguracao(ConfiguracaoContabilizacaoPISCOFINS configuracaoContabilizacaoPISCOFINSF100)
        {
            // false turns off the no-configuration error, so a first line for a new entity passes.
            var configuracoesExistentes = ObterConfiguracaoPorEntidadeF100(configuracaoContabilizacaoPISCOFINSF100.EntidadeId, false);

            configuracoesExistentes.RemoveAll(c => c.Id == configuracaoContabilizacaoPISCOFINSF100.Id);
            configuracoesExistentes.Add(configuracaoContabilizacaoPISCOFINSF100);

            // Groups by revenue account and rejects any non-null account used more than once. Two
            // empty strings form a non-null group, so they are reported with this message.
            if (configuracoesExistentes
                .GroupBy(c => c.ContaReceita)
                .Where(g=> g.Key != null && g.Count() > 1)
                .ToList()
                .Any())
            {
                throw new Exception("Existe mais de uma configuração para a contabilização do F100 com mesma conta de receita.");
            }

            // Then rejects more than one line without an account. Unlike SalvarConfiguracao, one
            // line without an account may coexist here with lines that have one.
            if (configuracoesExistentes
               .Where(c => String.IsNullOrEmpty(c.ContaReceita))
               .Count() > 1)
            {
                throw new Exception("Existe mais de uma configuração para a contabilização do F100 sem a conta de receita.");
            }
        }

        /// <summary>
        /// Loads every scenario of the entity with its lines, which the scenario journal entries
        /// iterate.
        /// </summary>
        public List<CenarioContabilizacaoPISCOFINS> ObterCenariosContabilizacaoPISCOFINSPor(int entidadeId)
        {
            var cenarios = DBGaldeZa.GetAll<CenarioContabilizacaoPISCOFINS>(entidadeId, CenarioContabilizacaoPISCOFINS.FieldsName.EntidadeId).ToList();

            cenarios.ForEach(c =>
            {
                c.CarregarLinhas();
            });

            return cenarios;
        }

        /// <summary>
        /// Reads all the apuration records once, resolves the user, then for each scenario of the
        /// entity builds one parameter set and tries one PIS and one COFINS journal entry. No
        /// apuration status check is made on this path.
        /// </summary>
        public void GerarContabilizacaoM205_M605(PisCofinsSetting configuracaoAPuracao, Company company, TipoContabilizacaoEnum tipoContabilizacao)
        {
            var registrosM100 = _pisCofinsServico.ObterRegistrosM100(configuracaoAPuracao);
            var registrosM200 = _pisCofinsServico.ObterRegistrosM200(configuracaoAPuracao);
            var registrosM500 = _pisCofinsServico.ObterRegistrosM500(configuracaoAPuracao);
            var registrosM600 = _pisCofinsServico.ObterRegistrosM600(configuracaoAPuracao);
            var registrosM1100 = _pisCofinsServico.ObterRegistros1100(configuracaoAPuracao);
            var registros1500 = _pisCofinsServico.ObterRegistros1500(configuracaoAPuracao);

            // Runs after the record reads but before any Add, which is enough for the history
            // writes in GerarLCMPIS and GerarLCMCOFINS.
            DefinirUsuario(configuracaoAPuracao);

            foreach (var cenario in ObterCenariosContabilizacaoPISCOFINSPor(configuracaoAPuracao.EntidadeId))
            {
                // The entity is reloaded for each scenario, and the M205 and M605 lists are
                // filtered per scenario by its regime.
                var parametrosCenarioContabilizacaoPISCOFINS = new ParametrosCenarioContabilizacaoPISCOFINS
                {
                    RegistrosM100 = registrosM100,
                    RegistrosM200 = registrosM200,
                    RegistrosM500 = registrosM500,
                    RegistrosM600 = registrosM600,
                    Registros1100 = registrosM1100,
                    Registros1500 = registros1500,
                    ConfiguracaoApuracao = configuracaoAPuracao,
                    Company = company,
                    TipoContabilizacao = tipoContabilizacao,
                    CenarioContabilizacaoPISCOFINS = cenario,
                    Entidade = DBGaldeZa.GetByKey<Entidade>(configuracaoAPuracao.EntidadeId, "Entidade"),
                    RegistrosM205 = ObterRegistrosM205(registrosM200, cenario),
                    RegistrosM605 = ObterRegistrosM605(registrosM600, cenario)
                };

                // PIS is handled before COFINS; if the PIS entry fails, the COFINS entry of that
                // scenario and all later scenarios are not attempted.
                GerarLCMPIS(parametrosCenarioContabilizacaoPISCOFINS);
                GerarLCMCOFINS(parametrosCenarioContabilizacaoPISCOFINS);
            }
        }

        /// <summary>
        /// Takes the M205 entries of the first M200 only: those with NumeroCampo 8 for a
        /// non-cumulative scenario, 12 for a cumulative one. No M200 gives an empty list.
        /// </summary>
        private List<PisCofinsM205> ObterRegistrosM205(List<PisCofinsM200> registrosM200, CenarioContabilizacaoPISCOFINS cenario)
        {
            if (!registrosM200.Any())
            {
                return new List<PisCofinsM205>();
            }

            if (!cenario.RegimeCumulativo) 
            {
                return registrosM200.First().M205List.Where(c => c.NumeroCampo == 8).ToList(); 
            }       

            return registrosM200.First().M205List.Where(c => c.NumeroCampo == 12).ToList();                  
        }

        /// <summary>
        /// Same selection for the M605 entries of the first M600.
        /// </summary>
        private List<PisCofinsM605> ObterRegistrosM605(List<PisCofinsM600> registrosM600, CenarioContabilizacaoPISCOFINS cenario)
        {
            if (!registrosM600.Any())
            {
                return new List<PisCofinsM605>();
            }

            if (!cenario.RegimeCumulativo) 
            {
                return registrosM600.First().M605List.Where(c => c.NumeroCampo == 8).ToList(); 
            }       

            return registrosM600.First().M605List.Where(c => c.NumeroCampo == 12).ToList();                  
        }

        /// <summary>
        /// Builds one PIS journal entry for the scenario: each scenario line that passes
        /// CenarioDeveSerGerado adds a debit and a credit of the same PIS value. If no line passes,
        /// nothing is added and no history is written.
        /// </summary>
        private void GerarLCMPIS(ParametrosCenarioContabilizacaoPISCOFINS parametrosCenarioContabilizacaoPISCOFINS)
        {
            var lcm = parametrosCenarioContabilizacaoPISCOFINS.Company.GetBusinessObject(BoObjectTypes.oJournalEntries) as SAPbobsCOM.JournalEntries;

            DefinirInformacoesCabecalhoLCMPIS(lcm, parametrosCenarioContabilizacaoPISCOFINS);

            var primeiraLinha = true;
            var valorCredito = 0m;
            var valorDebito = 0m;
            var valorTotalImpostoLinha = 0m;
            // Reassigned for each scenario line, so only the current line's decision counts.
            var lcmDevePossuirItens = true;

            foreach (var cenarioLinha in parametrosCenarioContabilizacaoPISCOFINS.CenarioContabilizacaoPISCOFINS.CenarioContabilizacaoPISCOFINSLinhas)
            {
                // The COFINS value is read too because CenarioDeveSerGerado rejects the line when
                // either tax is zero.
                var valorLinhaPIS = ObterValorLinhaApuracaoPIS(parametrosCenarioContabilizacaoPISCOFINS, cenarioLinha);
                var valorLinhaCOFINS = ObterValorLinhaApuracaoCOFINS(parametrosCenarioContabilizacaoPISCOFINS, cenarioLinha);

                lcmDevePossuirItens = CenarioDeveSerGerado(parametrosCenarioContabilizacaoPISCOFINS, valorLinhaPIS, valorLinhaCOFINS);

                if (!lcmDevePossuirItens) { continue; }

                DefinirInformacoesLinhaLCMPIS(lcm, parametrosCenarioContabilizacaoPISCOFINS, cenarioLinha, valorLinhaPIS, ref primeiraLinha, ref valorCredito, ref valorDebito);

                // Running totals are compared after each pair; any difference stops the entry
                // before Add.
                if (valorCredito - valorDebito != 0)
                {
                    throw new Exception($"A contabilização do cenário [{ObterNomeCenario(parametrosCenarioContabilizacaoPISCOFINS.CenarioContabilizacaoPISCOFINS.TipoCenario)}] da entidade [{parametrosCenarioContabilizacaoPISCOFINS.Entidade.ID}]-[{parametrosCenarioContabilizacaoPISCOFINS.Entidade.RazaoSocial}] está inválida: valor da contabilização (crédito - débito) [{valorCredito - valorDebito}].");
                }

                // Assigned, not summed, so after the loop it holds the value of the last included
                // line, which is what the history row stores as PIS.
                valorTotalImpostoLinha = valorLinhaPIS;
            }

            // primeiraLinha still true means no line was written, so no document is created.
            if (primeiraLinha){ return; }

            if (lcm.Add() != 0)
            {
                throw new Exception($"Erro ao tentar adicionar o LCM da entidade [{parametrosCenarioContabilizacaoPISCOFINS.Entidade.ID}] - do cenário [{ObterNomeCenario(parametrosCenarioContabilizacaoPISCOFINS.CenarioContabilizacaoPISCOFINS.TipoCenario)}] - {parametrosCenarioContabilizacaoPISCOFINS.Company.GetLastErrorDescription()}");
            }

            // Runs right after Add so the new TransId belongs to this entry; the COFINS amount is
            // recorded as zero.
            AdicionarHistoricoLCM(parametrosCenarioContabilizacaoPISCOFINS.ConfiguracaoApuracao, parametrosCenarioContabilizacaoPISCOFINS.Company, parametrosCenarioContabilizacaoPISCOFINS.Entidade.ID, valorTotalImpostoLinha, decimal.Zero, parametrosCenarioContabilizacaoPISCOFINS.TipoContabilizacao);
        }

        /// <summary>
        /// Sets memo and dates according to the scenario's TipoDataContabilizacao, then writes the
        /// revenue code when possible.
        /// </summary>
        private void DefinirInformacoesCabecalhoLCMPIS(SAPbobsCOM.JournalEntries lcm, ParametrosCenarioContabilizacaoPISCOFINS parametrosCenarioContabilizacaoPISCOFINS)
        {
            lcm.Memo = parametrosCenarioContabilizacaoPISCOFINS.CenarioContabilizacaoPISCOFINS.Observacao;
            // The due date is computed even when the selected case does not use it.
            var dataVencimento = GeraDataVencimento(parametrosCenarioContabilizacaoPISCOFINS);

            // 1 uses the period end for all three dates; 2 uses the computed due date for all
            // three; 3 uses the due date for DueDate and the period end for reference and tax
            // dates; any other value behaves like 1.
            switch (parametrosCenarioContabilizacaoPISCOFINS.CenarioContabilizacaoPISCOFINS.TipoDataContabilizacao)
            {
                case 1:
                    lcm.DueDate = parametrosCenarioContabilizacaoPISCOFINS.ConfiguracaoApuracao.DataFinal;
                    lcm.ReferenceDate = parametrosCenarioContabilizacaoPISCOFINS.ConfiguracaoApuracao.DataFinal;
                    lcm.TaxDate = parametrosCenarioContabilizacaoPISCOFINS.ConfiguracaoApuracao.DataFinal;
                    break;

                case 2:
                    lcm.DueDate = dataVencimento;
                    lcm.ReferenceDate = dataVencimento;
                    lcm.TaxDate = dataVencimento;
                    break;

                case 3:
                    lcm.DueDate = dataVencimento;
                    lcm.ReferenceDate = parametrosCenarioContabilizacaoPISCOFINS.ConfiguracaoApuracao.DataFinal;
                    lcm.TaxDate = parametrosCenarioContabilizacaoPISCOFINS.ConfiguracaoApuracao.DataFinal;
                    break;

                default:
                    lcm.DueDate = parametrosCenarioContabilizacaoPISCOFINS.ConfiguracaoApuracao.DataFinal;
                    lcm.ReferenceDate = parametrosCenarioContabilizacaoPISCOFINS.ConfiguracaoApuracao.DataFinal;
                    lcm.TaxDate = parametrosCenarioContabilizacaoPISCOFINS.ConfiguracaoApuracao.DataFinal;
                    break;
            }

            var userFieldsCreateProxy = new Entidades.UserFieldsCreateProxy(parametrosCenarioContabilizacaoPISCOFINS.Company);

            // The user field is only written when it exists on OJDT, so companies without it still
            // get their entries.
            var userFieldExiste = userFieldsCreateProxy.ExistUserField("OJDT", "TX_DctfReceita");

            if (parametrosCenarioContabilizacaoPISCOFINS.RegistrosM205.Any() && userFieldExiste)
            {
                // Uses the first selected M205 entry's code as stored, without the slash
                // formatting applied on purchase invoices.
                lcm.UserFields.Fields.Item("U_TX_DctfReceita").Value = parametrosCenarioContabilizacaoPISCOFINS.RegistrosM205.First().CodigoReceita;
            }
        }

        /// <summary>
        /// Maps the scenario line's CampoApuracao to the sum of one M200 field over all M200
        /// records; SaldoCreditoUtilizarApuracaoFutura sums the 1100 balances instead.
        /// </summary>
        private decimal ObterValorLinhaApuracaoPIS(ParametrosCenarioContabilizacaoPISCOFINS parametrosCenarioContabilizacaoPISCOFINS, CenarioContabilizacaoPISCOFINSLinha cenarioLinha)
        {
            switch (cenarioLinha.CampoApuracao)
            {
                case (int)TipoCampoApuracaoEnum.ValorDaContribuicaoCumulativaRecolherPagar:
                    return parametrosCenarioContabilizacaoPISCOFINS.RegistrosM200.Sum(c => c.ValorContribCumulativaRecolherPagar);

                case (int)TipoCampoApuracaoEnum.ValorDaContribuicaoNaoCumulativoRecolherPagar:
                    return parametrosCenarioContabilizacaoPISCOFINS.RegistrosM200.Sum(c => c.ValorContribNaoCumulativaRecolherPagar);

                case (int)TipoCampoApuracaoEnum.ValorTotalContribuicaoRecolherPagarPeriodo:
                    return parametrosCenarioContabilizacaoPISCOFINS.RegistrosM200.Sum(c => c.ValorTotalContribRecolherPagar);

                case (int)TipoCampoApuracaoEnum.SaldoCreditoUtilizarApuracaoFutura:
                    return parametrosCenarioContabilizacaoPISCOFINS.Registros1100.Sum(c => c.SaldoCreditoFim);

                case (int)TipoCampoApuracaoEnum.ValorCreditoDescontadoPeriodoProprio:
                    return parametrosCenarioContabilizacaoPISCOFINS.RegistrosM200.Sum(c => c.ValorCreditoDescontadoPeriodoProprio);

                case (int)TipoCampoApuracaoEnum.ValorCreditoDescontadoPeriodoAnterior:
                    return parametrosCenarioContabilizacaoPISCOFINS.RegistrosM200.Sum(c => c.ValorCreditoDescontadoPeriodoAnterior);

                case (int)TipoCampoApuracaoEnum.ValorTotalDaContribuicaoNaoCumulativa:
                    return parametrosCenarioContabilizacaoPISCOFINS.RegistrosM200.Sum(c => c.ValorContribNaoCumulativa);

                case (int)TipoCampoApuracaoEnum.ValorDaContribuicaoNaoCumulativaDevida:
                    return parametrosCenarioContabilizacaoPISCOFINS.RegistrosM200.Sum(c => c.ValorContribNaoCumulativaDevida);

                case (int)TipoCampoApuracaoEnum.ValorRetidoDonteDeduzidoPeriodoNaoCumulativo:
                    return parametrosCenarioContabilizacaoPISCOFINS.RegistrosM200.Sum(c => c.ValorRetidoFontePeriodoNaoCumulativo);

                case (int)TipoCampoApuracaoEnum.ValorOutrasDeducoesPeriodoNaoCumulativo:
                    return parametrosCenarioContabilizacaoPISCOFINS.RegistrosM200.Sum(c => c.ValorOutrasDeducoesNaoCumulativo);

                case (int)TipoCampoApuracaoEnum.ValorTotalContribuicaoCumulativoPeriodo:
                    return parametrosCenarioContabilizacaoPISCOFINS.RegistrosM200.Sum(c => c.ValorTotalContribCumulativaPeriodo);

                case (int)TipoCampoApuracaoEnum.ValorRetidoDonteDeduzidoPeriodoCumulativo:
                    return parametrosCenarioContabilizacaoPISCOFINS.RegistrosM200.Sum(c => c.ValorRetidoFontePeriodoCumulativo);

                case (int)TipoCampoApuracaoEnum.ValorOutrasDeducoesPeriodoCumulativo:
                    return parametrosCenarioContabilizacaoPISCOFINS.RegistrosM200.Sum(c => c.ValorOutrasDeducoesCumulativo);

                // An unknown field yields zero, which makes CenarioDeveSerGerado skip the line.
                default:
                    return decimal.Zero;
            }
        }

        /// <summary>
        /// Same mapping as the PIS version over the M600 records, with the credit balance taken
        /// from the 1500 records.
        /// </summary>
        private decimal ObterValorLinhaApuracaoCOFINS(ParametrosCenarioContabilizacaoPISCOFINS parametrosCenarioContabilizacaoPISCOFINS, CenarioContabilizacaoPISCOFINSLinha cenarioLinha)
        {
            switch (cenarioLinha.CampoApuracao)
            {
                case (int)TipoCampoApuracaoEnum.ValorDaContribuicaoCumulativaRecolherPagar:
                    return parametrosCenarioContabilizacaoPISCOFINS.RegistrosM600.Sum(c => c.ValorContribCumulativaRecolherPagar);

                case (int)TipoCampoApuracaoEnum.ValorDaContribuicaoNaoCumulativoRecolherPagar:
                    return parametrosCenarioContabilizacaoPISCOFINS.RegistrosM600.Sum(c => c.ValorContribNaoCumulativaRecolherPagar);

                case (int)TipoCampoApuracaoEnum.ValorTotalContribuicaoRecolherPagarPeriodo:
                    return parametrosCenarioContabilizacaoPISCOFINS.RegistrosM600.Sum(c => c.ValorTotalContribRecolherPagar);

                case (int)TipoCampoApuracaoEnum.SaldoCreditoUtilizarApuracaoFutura:
                    return parametrosCenarioContabilizacaoPISCOFINS.Registros1500.Sum(c => c.SaldoCreditoFim);

                case (int)TipoCampoApuracaoEnum.ValorCreditoDescontadoPeriodoProprio:
                    return parametrosCenarioContabilizacaoPISCOFINS.RegistrosM600.Sum(c => c.ValorCreditoDescontadoPeriodoProprio);

                case (int)TipoCampoApuracaoEnum.ValorCreditoDescontadoPeriodoAnterior:
                    return parametrosCenarioContabilizacaoPISCOFINS.RegistrosM600.Sum(c => c.ValorCreditoDescontadoPeriodoAnterior);

                case (int)TipoCampoApuracaoEnum.ValorTotalDaContribuicaoNaoCumulativa:
                    return parametrosCenarioContabilizacaoPISCOFINS.RegistrosM600.Sum(c => c.ValorContribNaoCumulativa);

                case (int)TipoCampoApuracaoEnum.ValorDaContribuicaoNaoCumulativaDevida:
                    return parametrosCenarioContabilizacaoPISCOFINS.RegistrosM600.Sum(c => c.ValorContribNaoCumulativaDevida);

                case (int)TipoCampoApuracaoEnum.ValorRetidoDonteDeduzidoPeriodoNaoCumulativo:
                    return parametrosCenarioContabilizacaoPISCOFINS.RegistrosM600.Sum(c => c.ValorRetidoFontePeriodoNaoCumulativo);

                case (int)TipoCampoApuracaoEnum.ValorOutrasDeducoesPeriodoNaoCumulativo:
                    return parametrosCenarioContabilizacaoPISCOFINS.RegistrosM600.Sum(c => c.ValorOutrasDeducoesNaoCumulativo);

                case (int)TipoCampoApuracaoEnum.ValorTotalContribuicaoCumulativoPeriodo:
                    return parametrosCenarioContabilizacaoPISCOFINS.RegistrosM600.Sum(c => c.ValorTotalContribCumulativaPeriodo);

                case (int)TipoCampoApuracaoEnum.ValorRetidoDonteDeduzidoPeriodoCumulativo:
                    return parametrosCenarioContabilizacaoPISCOFINS.RegistrosM600.Sum(c => c.ValorRetidoFontePeriodoCumulativo);

                case (int)TipoCampoApuracaoEnum.ValorOutrasDeducoesPeriodoCumulativo:
                    return parametrosCenarioContabilizacaoPISCOFINS.RegistrosM600.Sum(c => c.ValorOutrasDeducoesCumulativo);

                default:
                   return decimal.Zero;
            }
        }

        /// <summary>
        /// Decides whether a scenario line is booked. A zero PIS or COFINS value always skips it;
        /// otherwise the scenario type decides from totals that combine PIS and COFINS, so both
        /// entries get the same answer for a line.
        /// </summary>
        private bool CenarioDeveSerGerado(ParametrosCenarioContabilizacaoPISCOFINS parametrosCenarioContabilizacaoPISCOFINS, decimal valorLinhaPIS, decimal valorLinhaCOFINS)
        {
            // Despite its name, this adds the contribution totals: non-cumulative contribution
            // plus cumulative period total from both M200 and M600.
            var registrosCredito = parametrosCenarioContabilizacaoPISCOFINS.RegistrosM200.Sum(c => c.ValorContribNaoCumulativa) +
                                    parametrosCenarioContabilizacaoPISCOFINS.RegistrosM200.Sum(c => c.ValorTotalContribCumulativaPeriodo) +
                                    parametrosCenarioContabilizacaoPISCOFINS.RegistrosM600.Sum(c => c.ValorContribNaoCumulativa) +
                                    parametrosCenarioContabilizacaoPISCOFINS.RegistrosM600.Sum(c => c.ValorTotalContribCumulativaPeriodo);

            // Adds the credits discounted from the own and from earlier periods for both taxes.
            var registrosDebito = parametrosCenarioContabilizacaoPISCOFINS.RegistrosM200.Sum(c => c.ValorCreditoDescontadoPeriodoProprio) +
                                parametrosCenarioContabilizacaoPISCOFINS.RegistrosM200.Sum(c => c.ValorCreditoDescontadoPeriodoAnterior) +
                                parametrosCenarioContabilizacaoPISCOFINS.RegistrosM600.Sum(c => c.ValorCreditoDescontadoPeriodoProprio) +
                                parametrosCenarioContabilizacaoPISCOFINS.RegistrosM600.Sum(c => c.ValorCreditoDescontadoPeriodoAnterior);

            // Example: PIS 120.00 with COFINS 0.00 returns false here, so neither the PIS nor the
            // COFINS entry receives this line.
            var cenarioValorZerado = valorLinhaPIS == decimal.Zero || valorLinhaCOFINS == decimal.Zero;

            if (cenarioValorZerado)
            {
                return false;
            }

            switch (parametrosCenarioContabilizacaoPISCOFINS.CenarioContabilizacaoPISCOFINS.TipoCenario)
            {
                // Tax to pay: booked when contributions exceed discounted credits. Example:
                // contributions 560.00 against discounts 200.00 give true; 300.00 against 300.00
                // gives false unless the next rule applies.
                case (int)TipoCenarioEnum.ImpostoAPagar:

                    if (registrosCredito > registrosDebito)
                    {
                        return true;
                    }

                    // An entity set to prioritise earlier credit gets the line even when
                    // contributions do not exceed discounts.
                    if (parametrosCenarioContabilizacaoPISCOFINS.Entidade.PrioridadeUsoCreditoEnum == PrioridadeUsoCreditoEnum.PriorizarCreditoAnterior)
                    {
                        return true;
                    }

                    return false;

                // Carry-forward balance: booked only when nothing is left to pay for both taxes
                // and some credit was discounted or remains as M100/M500 balance.
                case (int)TipoCenarioEnum.SaldoCreditoTransportarPeriodoSeguinte:

                    var registrosDebitoCreditoPresumido = parametrosCenarioContabilizacaoPISCOFINS.RegistrosM200.Sum(c => c.ValorTotalContribRecolherPagar) +
                                                            parametrosCenarioContabilizacaoPISCOFINS.RegistrosM600.Sum(c => c.ValorTotalContribRecolherPagar);

                    var registrosDescontados = parametrosCenarioContabilizacaoPISCOFINS.RegistrosM200.Sum(c => c.ValorCreditoDescontadoPeriodoProprio) +
                                                            parametrosCenarioContabilizacaoPISCOFINS.RegistrosM600.Sum(c => c.ValorCreditoDescontadoPeriodoProprio) +
                                                            parametrosCenarioContabilizacaoPISCOFINS.RegistrosM200.Sum(c => c.ValorCreditoDescontadoPeriodoAnterior) +
                                                            parametrosCenarioContabilizacaoPISCOFINS.RegistrosM600.Sum(c => c.ValorCreditoDescontadoPeriodoAnterior) +
                                                            parametrosCenarioContabilizacaoPISCOFINS.RegistrosM100.Sum(c => c.SaldoCreditos) +
                                                            parametrosCenarioContabilizacaoPISCOFINS.RegistrosM500.Sum(c => c.SaldoCreditos);

                    // Example: total to pay 0.00 with M100 balance 50.00 returns true; total to
                    // pay 10.00 returns false whatever the credits.
                    if (registrosDebitoCreditoPresumido == decimal.Zero && registrosDescontados > decimal.Zero)
                    {
                        return true;
                    }

                    return false;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Adds a debit line and a credit line for one scenario line. The debit method ends with
        /// Lines.Add and the credit method does not, so a Lines.Add is needed before every pair but
        /// the first. Two pairs give debit, credit, debit, credit.
        /// </summary>
        private void DefinirInformacoesLinhaLCMPIS(SAPbobsCOM.JournalEntries lcm,
            ParametrosCenarioContabilizacaoPISCOFINS parametrosCenarioContabilizacaoPISCOFINS,
            CenarioContabilizacaoPISCOFINSLinha cenarioLinha, decimal valorLinhaPIS,
            ref bool primeiraLinha, ref decimal valorCredito, ref decimal valorDebito)
        {
            if (!primeiraLinha)
            {
                lcm.Lines.Add();
            }

            // Debit is written before credit; the debit's closing Lines.Add is what puts the
            // credit on its own line.
            DefinirLinhaLCMPISDebito(lcm, parametrosCenarioContabilizacaoPISCOFINS, cenarioLinha, valorLinhaPIS, ref valorDebito);
            DefinirLinhaLCMPISCredito(lcm, parametrosCenarioContabilizacaoPISCOFINS, cenarioLinha, valorLinhaPIS, ref valorCredito);

            primeiraLinha = false;
        }

        /// <summary>
        /// Fills the current line as the PIS debit with the scenario line's account, optional
        /// partner, notes, project, five dimensions and branch, adds the value to the running debit
        /// total, then appends a new line.
        /// </summary>
        private void DefinirLinhaLCMPISDebito(SAPbobsCOM.JournalEntries lcm, ParametrosCenarioContabilizacaoPISCOFINS parametrosCenarioContabilizacaoPISCOFINS,
            CenarioContabilizacaoPISCOFINSLinha cenarioLinha, decimal valorLinhaPIS, ref decimal valorDebito)
        {
            lcm.Lines.AccountCode = cenarioLinha.CodigoContaDebitoPIS;

            // ShortName is only set when a partner is configured; otherwise the line posts to the
            // G/L account alone.
            if (!string.IsNullOrEmpty(cenarioLinha.CodigoParceiroDebitoPIS))
            {
                lcm.Lines.ShortName = cenarioLinha.CodigoParceiroDebitoPIS;
            }

            lcm.Lines.Debit = valorLinhaPIS.To<double>();
            lcm.Lines.Credit = 0;
            valorDebito += valorLinhaPIS;

            lcm.Lines.DueDate = lcm.DueDate;
            lcm.Lines.TaxDate = lcm.TaxDate;
            lcm.Lines.ReferenceDate1 = lcm.TaxDate;

            if (!string.IsNullOrEmpty(cenarioLinha.Observacoes))
            {
                lcm.Lines.LineMemo = cenarioLinha.Observacoes;
            }

            if (!string.IsNullOrEmpty(cenarioLinha.CodigoProjeto))
            {
                lcm.Lines.ProjectCode = cenarioLinha.CodigoProjeto;
            }

            if (!string.IsNullOrEmpty(cenarioLinha.Dimensao1))
            {
                lcm.Lines.CostingCode = cenarioLinha.Dimensao1;
            }

            if (!string.IsNullOrEmpty(cenarioLinha.Dimensao2))
            {
                lcm.Lines.CostingCode2 = cenarioLinha.Dimensao2;
            }

            if (!string.IsNullOrEmpty(cenarioLinha.Dimensao3))
            {
                lcm.Lines.CostingCode3 = cenarioLinha.Dimensao3;
            }

            if (!string.IsNullOrEmpty(cenarioLinha.Dimensao4))
            {
                lcm.Lines.CostingCode4 = cenarioLinha.Dimensao4;
            }

            if (!string.IsNullOrEmpty(cenarioLinha.Dimensao5))
            {
                lcm.Lines.CostingCode5 = cenarioLinha.Dimensao5;
            }

            if (parametrosCenarioContabilizacaoPISCOFINS.Entidade.BusinessPlaceId != 0)
            {
                lcm.Lines.BPLID = parametrosCenarioContabilizacaoPISCOFINS.Entidade.BusinessPlaceId;
            }

            // Leaves a fresh line current for the credit that follows.
            lcm.Lines.Add();
        }

        /// <summary>
        /// Fills the current line as the PIS credit with the same optional data as the debit, and
        /// adds the value to the running credit total; no Lines.Add, so the next pair or the
        /// document Add closes it.
        /// </summary>
        private void DefinirLinhaLCMPISCredito(SAPbobsCOM.JournalEntries lcm, ParametrosCenarioContabilizacaoPISCOFINS parametrosCenarioContabilizacaoPISCOFINS,
            CenarioContabilizacaoPISCOFINSLinha cenarioLinha, decimal valorLinhaPIS, ref decimal valorCredito)
        {
            lcm.Lines.AccountCode = cenarioLinha.CodigoContaCreditoPIS;

            if (!string.IsNullOrEmpty(cenarioLinha.CodigoParceiroCreditoPIS))
            {
                lcm.Lines.ShortName = cenarioLinha.CodigoParceiroCreditoPIS;
            }

            lcm.Lines.Debit = 0;
            lcm.Lines.Credit = valorLinhaPIS.To<double>();
            valorCredito += valorLinhaPIS;

            lcm.Lines.DueDate = lcm.DueDate;
            lcm.Lines.TaxDate = lcm.TaxDate;
            lcm.Lines.ReferenceDate1 = lcm.TaxDate;

            if (!string.IsNullOrEmpty(cenarioLinha.Observacoes))
            {
                lcm.Lines.LineMemo = cenarioLinha.Observacoes;
            }

            if (!string.IsNullOrEmpty(cenarioLinha.CodigoProjeto))
            {
                lcm.Lines.ProjectCode = cenarioLinha.CodigoProjeto;
            }

            if (!string.IsNullOrEmpty(cenarioLinha.Dimensao1))
            {
                lcm.Lines.CostingCode = cenarioLinha.Dimensao1;
            }

            if (!string.IsNullOrEmpty(cenarioLinha.Dimensao2))
            {
                lcm.Lines.CostingCode2 = cenarioLinha.Dimensao2;
            }

            if (!string.IsNullOrEmpty(cenarioLinha.Dimensao3))
            {
                lcm.Lines.CostingCode3 = cenarioLinha.Dimensao3;
            }

            if (!string.IsNullOrEmpty(cenarioLinha.Dimensao4))
            {
                lcm.Lines.CostingCode4 = cenarioLinha.Dimensao4;
            }

            if (!string.IsNullOrEmpty(cenarioLinha.Dimensao5))
            {
                lcm.Lines.CostingCode5 = cenarioLinha.Dimensao5;
            }

            if (parametrosCenarioContabilizacaoPISCOFINS.Entidade.BusinessPlaceId != 0)
            {
                lcm.Lines.BPLID = parametrosCenarioContabilizacaoPISCOFINS.Entidade.BusinessPlaceId;
            }
        }

        /// <summary>
        /// COFINS counterpart of the PIS debit: same optional fields, COFINS debit account and
        /// partner, ending with Lines.Add.
        /// </summary>
        private void DefinirLinhaLCMCOFINSDebito(SAPbobsCOM.JournalEntries lcm, ParametrosCenarioContabilizacaoPISCOFINS parametrosCenarioContabilizacaoPISCOFINS,
            CenarioContabilizacaoPISCOFINSLinha cenarioLinha, decimal valorLinhaCOFINS, ref decimal valorDebito)
        {
            lcm.Lines.AccountCode = cenarioLinha.CodigoContaDebitoCOFINS;

            if (!string.IsNullOrEmpty(cenarioLinha.CodigoParceiroDebitoCOFINS))
            {
                lcm.Lines.ShortName = cenarioLinha.CodigoParceiroDebitoCOFINS;
            }

            lcm.Lines.Debit = valorLinhaCOFINS.To<double>();
            lcm.Lines.Credit = 0;
            valorDebito += valorLinhaCOFINS;

            lcm.Lines.DueDate = lcm.DueDate;
            lcm.Lines.TaxDate = lcm.TaxDate;
            lcm.Lines.ReferenceDate1 = lcm.TaxDate;

            if (!string.IsNullOrEmpty(cenarioLinha.Observacoes))
            {
                lcm.Lines.LineMemo = cenarioLinha.Observacoes;
            }

            if (!string.IsNullOrEmpty(cenarioLinha.CodigoProjeto))
            {
                lcm.Lines.ProjectCode = cenarioLinha.CodigoProjeto;
            }

            if (!string.IsNullOrEmpty(cenarioLinha.Dimensao1))
            {
                lcm.Lines.CostingCode = cenarioLinha.Dimensao1;
            }

            if (!string.IsNullOrEmpty(cenarioLinha.Dimensao2))
            {
                lcm.Lines.CostingCode2 = cenarioLinha.Dimensao2;
            }

            if (!string.IsNullOrEmpty(cenarioLinha.Dimensao3))
            {
                lcm.Lines.CostingCode3 = cenarioLinha.Dimensao3;
            }

            if (!string.IsNullOrEmpty(cenarioLinha.Dimensao4))
            {
                lcm.Lines.CostingCode4 = cenarioLinha.Dimensao4;
            }

            if (!string.IsNullOrEmpty(cenarioLinha.Dimensao5))
            {
                lcm.Lines.CostingCode5 = cenarioLinha.Dimensao5;
            }

            if (parametrosCenarioContabilizacaoPISCOFINS.Entidade.BusinessPlaceId != 0)
            {
                lcm.Lines.BPLID = parametrosCenarioContabilizacaoPISCOFINS.Entidade.BusinessPlaceId;
            }

            lcm.Lines.Add();
        }

        /// <summary>
        /// COFINS credit line; its value parameter receives the COFINS amount from
        /// DefinirInformacoesLinhaLCMCOFINS despite the parameter name.
        /// </summary>
        private void DefinirLinhaLCMCofinsCredito(SAPbobsCOM.JournalEntries lcm, ParametrosCenarioContabilizacaoPISCOFINS parametrosCenarioContabilizacaoPISCOFINS,
            CenarioContabilizacaoPISCOFINSLinha cenarioLinha, decimal valorLinhaPIS, ref decimal valorCredito)
        {
            lcm.Lines.AccountCode = cenarioLinha.CodigoContaCreditoCOFINS;

            if (!string.IsNullOrEmpty(cenarioLinha.CodigoParceiroCreditoCOFINS))
            {
                lcm.Lines.ShortName = cenarioLinha.CodigoParceiroCreditoCOFINS;
            }

            lcm.Lines.Debit = 0;
            lcm.Lines.Credit = valorLinhaPIS.To<double>();
            valorCredito += valorLinhaPIS;

            lcm.Lines.DueDate = lcm.DueDate;
            lcm.Lines.TaxDate = lcm.TaxDate;
            lcm.Lines.ReferenceDate1 = lcm.TaxDate;

            if (!string.IsNullOrEmpty(cenarioLinha.Observacoes))
            {
                lcm.Lines.LineMemo = cenarioLinha.Observacoes;
            }

            if (!string.IsNullOrEmpty(cenarioLinha.CodigoProjeto))
            {
                lcm.Lines.ProjectCode = cenarioLinha.CodigoProjeto;
            }

            if (!string.IsNullOrEmpty(cenarioLinha.Dimensao1))
            {
                lcm.Lines.CostingCode = cenarioLinha.Dimensao1;
            }

            if (!string.IsNullOrEmpty(cenarioLinha.Dimensao2))
            {
                lcm.Lines.CostingCode2 = cenarioLinha.Dimensao2;
            }

            if (!string.IsNullOrEmpty(cenarioLinha.Dimensao3))
            {
                lcm.Lines.CostingCode3 = cenarioLinha.Dimensao3;
            }

            if (!string.IsNullOrEmpty(cenarioLinha.Dimensao4))
            {
                lcm.Lines.CostingCode4 = cenarioLinha.Dimensao4;
            }

            if (!string.IsNullOrEmpty(cenarioLinha.Dimensao5))
            {
                lcm.Lines.CostingCode5 = cenarioLinha.Dimensao5;
            }

            if (parametrosCenarioContabilizacaoPISCOFINS.Entidade.BusinessPlaceId != 0)
            {
                lcm.Lines.BPLID = parametrosCenarioContabilizacaoPISCOFINS.Entidade.BusinessPlaceId;
            }
        }

        /// <summary>
        /// Label of the scenario type for error messages; unknown types give an empty label.
        /// </summary>
        private string ObterNomeCenario(int tipoCenario)
        {
            switch (tipoCenario)
            {
                case (int)TipoCenarioEnum.ImpostoAPagar:
                    return "Imposto a Pagar";

                case (int)TipoCenarioEnum.SaldoCreditoTransportarPeriodoSeguinte:
                    return "Saldo a Transportar";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// COFINS counterpart of GerarLCMPIS: same line selection, balance check and skip of empty
        /// documents, using the COFINS value of each line.
        /// </summary>
        private void GerarLCMCOFINS(ParametrosCenarioContabilizacaoPISCOFINS parametrosCenarioContabilizacaoPISCOFINS)
        {
            var lcm = parametrosCenarioContabilizacaoPISCOFINS.Company.GetBusinessObject(BoObjectTypes.oJournalEntries) as SAPbobsCOM.JournalEntries;

            DefinirInformacoesCabecalhoLCMCOFINS(lcm, parametrosCenarioContabilizacaoPISCOFINS);

            var primeiraLinha = true;
            var valorCredito = 0m;
            var valorDebito = 0m;
            var valorTotalImpostoLinha = 0m;
            var lcmDevePossuirItens = true;

            foreach (var cenarioLinha in parametrosCenarioContabilizacaoPISCOFINS.CenarioContabilizacaoPISCOFINS.CenarioContabilizacaoPISCOFINSLinhas)
            {
                var valorLinhaPIS = ObterValorLinhaApuracaoPIS(parametrosCenarioContabilizacaoPISCOFINS, cenarioLinha);
                var valorLinhaCOFINS = ObterValorLinhaApuracaoCOFINS(parametrosCenarioContabilizacaoPISCOFINS, cenarioLinha);

                lcmDevePossuirItens = CenarioDeveSerGerado(parametrosCenarioContabilizacaoPISCOFINS, valorLinhaPIS, valorLinhaCOFINS);

                if (!lcmDevePossuirItens){ continue; }

                // The COFINS value is passed for both the debit and the credit of the pair.
                DefinirInformacoesLinhaLCMCOFINS(lcm, parametrosCenarioContabilizacaoPISCOFINS, cenarioLinha, valorLinhaCOFINS, ref primeiraLinha, ref valorCredito, ref valorDebito);

                if (valorCredito - valorDebito != 0)
                {
                    throw new Exception($"A contabilização do cenário [{ObterNomeCenario(parametrosCenarioContabilizacaoPISCOFINS.CenarioContabilizacaoPISCOFINS.TipoCenario)}] da entidade [{parametrosCenarioContabilizacaoPISCOFINS.Entidade.ID}]-[{parametrosCenarioContabilizacaoPISCOFINS.Entidade.RazaoSocial}] está inválida: valor da contabilização (crédito - débito) [{valorCredito - valorDebito}].");
                }

                // Holds the last included line's COFINS value, which becomes the history's COFINS
                // amount.
                valorTotalImpostoLinha = valorLinhaCOFINS;
            }

            if (primeiraLinha){ return; }

            if (lcm.Add() != 0)
            {
                throw new Exception($"Erro ao tentar adicionar o LCM da entidade [{parametrosCenarioContabilizacaoPISCOFINS.Entidade.ID}] - do cenário [{ObterNomeCenario(parametrosCenarioContabilizacaoPISCOFINS.CenarioContabilizacaoPISCOFINS.TipoCenario)}] - {parametrosCenarioContabilizacaoPISCOFINS.Company.GetLastErrorDescription()}");
            }

            // The PIS amount is recorded as zero because this entry only holds COFINS lines.
            AdicionarHistoricoLCM(parametrosCenarioContabilizacaoPISCOFINS.ConfiguracaoApuracao, parametrosCenarioContabilizacaoPISCOFINS.Company, parametrosCenarioContabilizacaoPISCOFINS.Entidade.ID, decimal.Zero, valorTotalImpostoLinha, parametrosCenarioContabilizacaoPISCOFINS.TipoContabilizacao);
        }

        /// <summary>
        /// Same date rules as the PIS header; the revenue code comes from the first selected M605
        /// entry instead.
        /// </summary>
        private void DefinirInformacoesCabecalhoLCMCOFINS(SAPbobsCOM.JournalEntries lcm, ParametrosCenarioContabilizacaoPISCOFINS parametrosCenarioContabilizacaoPISCOFINS)
        {
            lcm.Memo = parametrosCenarioContabilizacaoPISCOFINS.CenarioContabilizacaoPISCOFINS.Observacao;
            var data = GeraDataVencimento(parametrosCenarioContabilizacaoPISCOFINS);

            switch (parametrosCenarioContabilizacaoPISCOFINS.CenarioContabilizacaoPISCOFINS.TipoDataContabilizacao)
            {
                case 1:
                    lcm.DueDate = parametrosCenarioContabilizacaoPISCOFINS.ConfiguracaoApuracao.DataFinal;
                    lcm.ReferenceDate = parametrosCenarioContabilizacaoPISCOFINS.ConfiguracaoApuracao.DataFinal;
                    lcm.TaxDate = parametrosCenarioContabilizacaoPISCOFINS.ConfiguracaoApuracao.DataFinal;
                    break;

                case 2:
                    lcm.DueDate = data;
                    lcm.ReferenceDate = data;
                    lcm.TaxDate = data;
                    break;

                case 3:
                    lcm.DueDate = data;
                    lcm.ReferenceDate = parametrosCenarioContabilizacaoPISCOFINS.ConfiguracaoApuracao.DataFinal;
                    lcm.TaxDate = parametrosCenarioContabilizacaoPISCOFINS.ConfiguracaoApuracao.DataFinal;
                    break;

                default:
                    lcm.DueDate = parametrosCenarioContabilizacaoPISCOFINS.ConfiguracaoApuracao.DataFinal;
                    lcm.ReferenceDate = parametrosCenarioContabilizacaoPISCOFINS.ConfiguracaoApuracao.DataFinal;
                    lcm.TaxDate = parametrosCenarioContabilizacaoPISCOFINS.ConfiguracaoApuracao.DataFinal;
                    break;
            }

            var userFieldsCreateProxy = new Entidades.UserFieldsCreateProxy(parametrosCenarioContabilizacaoPISCOFINS.Company);

            var userFieldExiste = userFieldsCreateProxy.ExistUserField("OJDT", "TX_DctfReceita");

            if (parametrosCenarioContabilizacaoPISCOFINS.RegistrosM605.Any() && userFieldExiste)
            {
                lcm.UserFields.Fields.Item("U_TX_DctfReceita").Value = parametrosCenarioContabilizacaoPISCOFINS.RegistrosM605.First().CodigoReceita;
            }
        }

        /// <summary>
        /// Same pairing rule as the PIS version: a Lines.Add before every pair except the first.
        /// </summary>
        private void DefinirInformacoesLinhaLCMCOFINS(SAPbobsCOM.JournalEntries lcm,
            ParametrosCenarioContabilizacaoPISCOFINS parametrosCenarioContabilizacaoPISCOFINS,
            CenarioContabilizacaoPISCOFINSLinha cenarioLinha, decimal valorLinhaPIS,
            ref bool primeiraLinha, ref decimal valorCredito, ref decimal valorDebito)
        {
            if (!primeiraLinha)
            {
                lcm.Lines.Add();
            }

            DefinirLinhaLCMCOFINSDebito(lcm, parametrosCenarioContabilizacaoPISCOFINS, cenarioLinha, valorLinhaPIS, ref valorDebito);
            DefinirLinhaLCMCofinsCredito(lcm, parametrosCenarioContabilizacaoPISCOFINS, cenarioLinha, valorLinhaPIS, ref valorCredito);

            primeiraLinha = false;
        }

        /// <summary>
        /// Rejects a scenario when another one of the same entity already has the same type and
        /// regime.
        /// </summary>
        public void ValidarCenario(CenarioContabilizacaoPISCOFINS cenarioContabilizacaoPISCOFINS)
        {
            if (JaExisteUmCenarioComOMesmoTipo(cenarioContabilizacaoPISCOFINS))
            {
                throw new Exception($"Já existe um cenário cadastrado para o tipo {(TipoCenarioEnum)cenarioContabilizacaoPISCOFINS.TipoCenario}");
            }
        }

        /// <summary>
        /// Queries other Ids with equal type, entity and RegimeCumulativo, so one cumulative and
        /// one non-cumulative scenario of the same type may coexist.
        /// </summary>
        private bool JaExisteUmCenarioComOMesmoTipo(CenarioContabilizacaoPISCOFINS cenarioContabilizacaoPISCOFINS)
        {
            var tableAdapter = DBGaldeZa.CreateObject<CenarioContabilizacaoPISCOFINS>();
            var tableQuery = new Obberel.DI.TableQuery(tableAdapter);

            tableQuery.Where.Add(new Obberel.DI.QueryParam(tableAdapter.Collumns[CenarioContabilizacaoPISCOFINS.FieldsName.Id], Obberel.DI.eCondition.Different, cenarioContabilizacaoPISCOFINS.Id));
            tableQuery.Where.Add(new Obberel.DI.QueryParam(tableAdapter.Collumns[CenarioContabilizacaoPISCOFINS.FieldsName.TipoCenario], Obberel.DI.eCondition.Equal, cenarioContabilizacaoPISCOFINS.TipoCenario));
            tableQuery.Where.Add(new Obberel.DI.QueryParam(tableAdapter.Collumns[CenarioContabilizacaoPISCOFINS.FieldsName.EntidadeId], Obberel.DI.eCondition.Equal, cenarioContabilizacaoPISCOFINS.EntidadeId));
            tableQuery.Where.Add(new Obberel.DI.QueryParam(tableAdapter.Collumns[CenarioContabilizacaoPISCOFINS.FieldsName.RegimeCumulativo], Obberel.DI.eCondition.Equal, cenarioContabilizacaoPISCOFINS.RegimeCumulativo));

            return tableAdapter.FillCollection<CenarioContabilizacaoPISCOFINS>(tableQuery).ToList().Any();
        }

        /// <summary>
        /// Same order as the F100 path: status guard, user resolution, then journal entries.
        /// </summary>
        public void GerarContabilizacaoF120(PisCofinsSetting configuracaoAPuracao, Company company)
        {
            ValidarGeracaoContabilizacao(configuracaoAPuracao);
            DefinirUsuario(configuracaoAPuracao);

            CriarLancamentoContabilManualF120(company, configuracaoAPuracao);
        }

        /// <summary>
        /// For each F120 configuration, groups the period's F120 records and adds one four-line
        /// journal entry and one history row per group, assigning the branch of the entity that
        /// owns the group.
        /// </summary>
        private void CriarLancamentoContabilManualF120(Company company, PisCofinsSetting configuracaoAPuracao)
        {
            // Throws when the entity has no F120 configuration, before any record is read.
            var configuracoesF120 = ObterConfiguracaoPorEntidadeF120(configuracaoAPuracao.EntidadeId);
            var registrosF120 = ObterF120PorApuracao(configuracaoAPuracao);
            // The entity list covers the apuration's entity and the entities it heads, so groups
            // from either can be matched to a branch.
            var servico = AppExtentions.Resolve<ITodasAsEntidades>(this);
            var entidadeMatriz = servico.ObterPorId(configuracaoAPuracao.EntidadeId);
            var entidadesFiliais = servico.ObterPorMatriz(configuracaoAPuracao.EntidadeId);
            entidadesFiliais.Add(entidadeMatriz);

            foreach (var configuracaoF120 in configuracoesF120)
            {
                IEnumerable<IGrouping<dynamic, PisCofinsF120>> agrupamentoF120;

                // Type 0 takes every record grouped by entity and movement date; any other value
                // takes only that credit type, grouped also by type.
                if (configuracaoF120.TipoCreditoF120Id == 0)
                {
                    agrupamentoF120 = registrosF120.GroupBy(c => new { c.EntidadeId, c.DataMovimento });
                }
                else
                {
                    agrupamentoF120 = registrosF120.Where(x => x.TipoCreditoF120Id == configuracaoF120.TipoCreditoF120Id)
                            .GroupBy(c => new { c.EntidadeId, c.DataMovimento, c.TipoCreditoF120Id });
                }

                foreach (var registroF120Agrupado in agrupamentoF120)
                {
                    // An entity not in the list is replaced by a new empty one, so its entry gets
                    // no branch and the error and history use that object's ID.
                    var filial = entidadesFiliais.FirstOrDefault(c => c.ID == registroF120Agrupado.Key.EntidadeId) ?? new GaldeZa.Dominio.ConfiguracoesGerais.Entidades.Entidade();
                    var lcm = company.GetBusinessObject(BoObjectTypes.oJournalEntries) as SAPbobsCOM.JournalEntries;

                    DefinirCabecalhoLCMF120(lcm, registroF120Agrupado.Key.DataMovimento, configuracaoAPuracao, configuracaoF120);

                    DefinirLinhasLCMF120(registroF120Agrupado, configuracaoF120, lcm, filial);

                    if (lcm.Add() != 0)
                    {
                        throw new Exception($"Erro ao tentar adicionar LCM da entidade [{filial.ID}] - {company.GetLastErrorDescription()}");
                    }

                    // Amounts are recomputed from the group with the same sums used for the lines;
                    // the type is always recorded as F120.
                    AdicionarHistoricoLCM(configuracaoAPuracao, company, filial.ID, ObterValorLinhaLCMF120PorTipo(registroF120Agrupado, TipoImpostoEnum.Pis).To<decimal>(), ObterValorLinhaLCMF120PorTipo(registroF120Agrupado, TipoImpostoEnum.Cofins).To<decimal>(), TipoContabilizacaoEnum.ContabilizacaoF120);
                }
            }
        }

        /// <summary>
        /// Returns the entity's F120 configurations; when excecoes is true an empty result is an
        /// error, when false an empty list is returned.
        /// </summary>
        private List<ConfiguracaoContabilizacaoPISCOFINSF120> ObterConfiguracaoPorEntidadeF120(int entidadeId,bool excecoes = true)
        {
            var configuracoesExistentes = DBGaldeZa.GetAll<ConfiguracaoContabilizacaoPISCOFINSF120>(entidadeId, ConfiguracaoContabilizacaoPISCOFINSF120.FieldsName.EntidadeId).ToList();

            if (excecoes && !configuracoesExistentes.Any())
            {
                throw new Exception($"Não existe configuração para a entidade {entidadeId}.");
            }

            return configuracoesExistentes;
        }

        /// <summary>
        /// Same lookup for the F100 accounting lines, used by the duplicate check with excecoes
        /// false.
        /// </summary>
        private List<ConfiguracaoContabilizacaoPISCOFINS> ObterConfiguracaoPorEntidadeF100(int entidadeId, bool excecoes = true)
        {
            var configuracoesExistentes = DBGaldeZa.GetAll<ConfiguracaoContabilizacaoPISCOFINS>(entidadeId, ConfiguracaoContabilizacaoPISCOFINS.FieldsName.EntidadeId).ToList();

            if (excecoes && !configuracoesExistentes.Any())
            {
                throw new Exception($"Não existe configuração para a entidade {entidadeId}.");
            }

            return configuracoesExistentes;
        }

        /// <summary>
        /// Reads the F120 records of the apuration, filtered by the movement dates of the period
        /// and by the apuration Id.
        /// </summary>
        private List<PisCofinsF120> ObterF120PorApuracao(PisCofinsSetting configuracaoAPuracao)
        {
            var registroF120 = DBGaldeZa.CreateObject<PisCofinsF120>();
            var query = new Obberel.DI.TableQuery(registroF120);

            query.Where.Add(new Obberel.DI.QueryParam(registroF120.Collumns[PisCofinsF120.FieldsName.DataMovimento], configuracaoAPuracao.DataInicial, configuracaoAPuracao.DataFinal));
            query.Where.Add(new Obberel.DI.QueryParam(registroF120.Collumns[PisCofinsF120.FieldsName.PisCofinsSettingId], configuracaoAPuracao.Id));

            return registroF120.FillCollection<PisCofinsF120>(query);
        }

        /// <summary>
        /// Due date is the period end; reference and tax dates are the group's movement date.
        /// </summary>
        private void DefinirCabecalhoLCMF120(SAPbobsCOM.JournalEntries lcm, DateTime dataF120, PisCofinsSetting configuracaoAPuracao, ConfiguracaoContabilizacaoPISCOFINSF120 configuracaoContabilizacao)
        {
            lcm.DueDate = configuracaoAPuracao.DataFinal;
            lcm.ReferenceDate = dataF120;
            lcm.TaxDate = dataF120;
            lcm.Memo = configuracaoContabilizacao.Observacao;
        }

        /// <summary>
        /// Same four-line pattern as the F100 entry: PIS credit and debit, then COFINS credit and
        /// debit of equal sums, with Lines.Add after the first three.
        /// </summary>
        private void DefinirLinhasLCMF120(IGrouping<dynamic, PisCofinsF120> registroF100Agrupado, ConfiguracaoContabilizacaoPISCOFINSF120 configuracaoContabilizacao,
            SAPbobsCOM.JournalEntries lcm, GaldeZa.Dominio.ConfiguracoesGerais.Entidades.Entidade entidade)
        {
            lcm.Lines.AccountCode = configuracaoContabilizacao.ContaCreditoPIS;
            lcm.Lines.Debit = 0;
            lcm.Lines.Credit = ObterValorLinhaLCMF120PorTipo(registroF100Agrupado, TipoImpostoEnum.Pis);
            lcm.Lines.DueDate = lcm.DueDate;
            lcm.Lines.TaxDate = lcm.TaxDate;
            lcm.Lines.ReferenceDate1 = lcm.TaxDate;
            lcm.Lines.LineMemo = configuracaoContabilizacao.Observacao;

            if (entidade.BusinessPlaceId != 0)
            {
                lcm.Lines.BPLID = entidade.BusinessPlaceId.To<int>();
            }

            lcm.Lines.Add();

            lcm.Lines.AccountCode = configuracaoContabilizacao.ContaDebitoPIS;
            lcm.Lines.Debit = ObterValorLinhaLCMF120PorTipo(registroF100Agrupado, TipoImpostoEnum.Pis);
            lcm.Lines.Credit = 0;
            lcm.Lines.DueDate = lcm.DueDate;
            lcm.Lines.TaxDate = lcm.TaxDate;
            lcm.Lines.ReferenceDate1 = lcm.TaxDate;
            lcm.Lines.LineMemo = configuracaoContabilizacao.Observacao;

            if (entidade.BusinessPlaceId != 0)
            {
                lcm.Lines.BPLID = entidade.BusinessPlaceId.To<int>();
            }

            lcm.Lines.Add();

            lcm.Lines.AccountCode = configuracaoContabilizacao.ContaCreditoCOFINS;
            lcm.Lines.Debit = 0;
            lcm.Lines.Credit = ObterValorLinhaLCMF120PorTipo(registroF100Agrupado, TipoImpostoEnum.Cofins);
            lcm.Lines.DueDate = lcm.DueDate;
            lcm.Lines.TaxDate = lcm.TaxDate;
            lcm.Lines.ReferenceDate1 = lcm.TaxDate;
            lcm.Lines.LineMemo = configuracaoContabilizacao.Observacao;

            if (entidade.BusinessPlaceId != 0)
            {
                lcm.Lines.BPLID = entidade.BusinessPlaceId.To<int>();
            }

            lcm.Lines.Add();

            lcm.Lines.AccountCode = configuracaoContabilizacao.ContaDebitoCOFINS;
            lcm.Lines.Debit = ObterValorLinhaLCMF120PorTipo(registroF100Agrupado, TipoImpostoEnum.Cofins);
            lcm.Lines.Credit = 0;
            lcm.Lines.DueDate = lcm.DueDate;
            lcm.Lines.TaxDate = lcm.TaxDate;
            lcm.Lines.ReferenceDate1 = lcm.TaxDate;
            lcm.Lines.LineMemo = configuracaoContabilizacao.Observacao;

            if (entidade.BusinessPlaceId != 0)
            {
                lcm.Lines.BPLID = entidade.BusinessPlaceId.To<int>();
            }
        }

        /// <summary>
        /// Sums the group's PIS or COFINS values and converts once to double; any tax other than
        /// Pis gives the COFINS sum.
        /// </summary>
        private double ObterValorLinhaLCMF120PorTipo(IGrouping<dynamic, PisCofinsF120> registroF100Agrupado, TipoImpostoEnum tipoImposto)
        {
            return tipoImposto == TipoImpostoEnum.Pis
                ? registroF100Agrupado.Sum(c => c.ValorPis).To<double>()
                : registroF100Agrupado.Sum(c => c.ValorCofins).To<double>();
        }

        /// <summary>
        /// Same filter as ObterF120PorApuracao, ordered by entity so records of one entity come
        /// together.
        /// </summary>
        public List<PisCofinsF120> ObterRegistrosF120PorPeriodo(PisCofinsSetting configuracaoAPuracao)
        {
            var registroF120 = DBGaldeZa.CreateObject<PisCofinsF120>();
            var query = new Obberel.DI.TableQuery(registroF120);

            query.Where.Add(new Obberel.DI.QueryParam(registroF120.Collumns[PisCofinsF120.FieldsName.DataMovimento], configuracaoAPuracao.DataInicial, configuracaoAPuracao.DataFinal));
            query.Where.Add(new Obberel.DI.QueryParam(registroF120.Collumns[PisCofinsF120.FieldsName.PisCofinsSettingId], configuracaoAPuracao.Id));
            query.OrderBy.Add(new Obberel.DI.OrderBy(new Obberel.DI.QueryParam(registroF120.Collumns[PisCofinsF120.FieldsName.EntidadeId])));

            return registroF120.FillCollection<PisCofinsF120>(query).ToList();
        }

        /// <summary>
        /// Validates, saves, then resets the state to Original so the object is no longer pending.
        /// </summary>
        public void SalvarConfiguracaoContabilizacaoF120(ConfiguracaoContabilizacaoPISCOFINSF120 configuracaoContabilizacaoPISCOFINSF120 , Obberel.DI.eState stateRecord)
        {
            ValidarF120(configuracaoContabilizacaoPISCOFINSF120, stateRecord);

            DBGaldeZa.Save<ConfiguracaoContabilizacaoPISCOFINSF120>(configuracaoContabilizacaoPISCOFINSF120);

            configuracaoContabilizacaoPISCOFINSF120.StateRecord = Obberel.DI.eState.Original;
        }

        /// <summary>
        /// The duplicate check only runs when the caller passes Inserted; the four accounts are
        /// required in every state.
        /// </summary>
        private void ValidarF120(ConfiguracaoContabilizacaoPISCOFINSF120 configuracaoContabilizacaoPISCOFINSF120, Obberel.DI.eState stateRecord)
        {
            if (stateRecord == Obberel.DI.eState.Inserted && JaExisteConfiguracao(configuracaoContabilizacaoPISCOFINSF120))
            {
               throw new Exception("Não pode haver mais de uma configuração F120 para a mesma Entidade e Tipo de Crédito F120.");
            }

            if (string.IsNullOrEmpty(configuracaoContabilizacaoPISCOFINSF120.ContaDebitoPIS))
            {
                throw new Exception("Informe a conta de débito do PIS");
            }

            if (string.IsNullOrEmpty(configuracaoContabilizacaoPISCOFINSF120.ContaCreditoPIS))
            {
                throw new Exception("Informe a conta de crédito do PIS.");
            }

            if (string.IsNullOrEmpty(configuracaoContabilizacaoPISCOFINSF120.ContaDebitoCOFINS))
            {
                throw new Exception("Informe a conta de débito do COFINS");
            }

            if (string.IsNullOrEmpty(configuracaoContabilizacaoPISCOFINSF120.ContaCreditoCOFINS))
            {
                throw new Exception("Informe a conta de crédito do COFINS.");
            }
        }

        /// <summary>
        /// A duplicate is another stored F120 configuration of the same entity with the same
        /// TipoCreditoF120Id.
        /// </summary>
        private bool JaExisteConfiguracao(ConfiguracaoContabilizacaoPISCOFINSF120 configuracaoContabilizacaoPISCOFINSF120)
        {
            var configuracoesExistentes = ObterConfiguracaoPorEntidadeF120(configuracaoContabilizacaoPISCOFINSF120.EntidadeId, false);

            return configuracoesExistentes.Any(c => c.TipoCreditoF120Id == configuracaoContabilizacaoPISCOFINSF120.TipoCreditoF120Id && c.Id != configuracaoContabilizacaoPISCOFINSF120.Id);
        }

        /// <summary>
        /// Builds the due date in the month after the period end, using the scenario's day when
        /// given, capped at the day of the period end moved one month.
        /// </summary>
        private DateTime GeraDataVencimento(ParametrosCenarioContabilizacaoPISCOFINS parametrosCenarioContabilizacaoPISCOFINS)
        {
            int dia;
            // AddMonths clamps to the last day of the target month. Example: period end 31 January
            // gives 28 February in a non-leap year.
            var proximoMes = parametrosCenarioContabilizacaoPISCOFINS.ConfiguracaoApuracao.DataFinal.AddMonths(1);

            if (string.IsNullOrEmpty(parametrosCenarioContabilizacaoPISCOFINS.CenarioContabilizacaoPISCOFINS.DiaVencimento))
            {
                dia = proximoMes.Day;
            }
            else
            {
                dia = parametrosCenarioContabilizacaoPISCOFINS.CenarioContabilizacaoPISCOFINS.DiaVencimento.To<int>();
            }

            // The cap compares with the day of that shifted date, not the length of the month.
            // Example: period end 15 March with day 25 gives 15 April; period end 31 January with
            // day 30 gives 28 February.
            if(dia > proximoMes.Day)
            {
                dia = proximoMes.Day;
            }

            // A configured day of zero or below makes the DateTime constructor throw
            // ArgumentOutOfRangeException.
            return new DateTime(proximoMes.Year, proximoMes.Month, dia);
        }

        /// <summary>
        /// Returns the F100 records with a PIS or COFINS value whose source document has no journal
        /// entry yet in its company database. Null or empty input, or no valued record, gives an
        /// empty list.
        /// </summary>
        public List<PisCofinsF100> ObterRegistrosF100Validos(List<PisCofinsF100> registros)
        {
            if (registros == null || registros.Count == 0)
            {
                return new List<PisCofinsF100>();
            }

            // Example: records with (PIS 0, COFINS 0) and (PIS 0, COFINS 3.00) keep only the
            // second.
            var registrosComValor = registros.Where(r => r.ValorPis > 0 || r.ValorCofins > 0).ToList();
            if (registrosComValor.Count == 0)
            {
                return new List<PisCofinsF100>();
            }

            var entidadeParaCompanyDb = ObterMapeamentoEntidadeCompanyDb(registrosComValor);
            // Groups records by company database for the batch lookup; the map only holds entities
            // of valued records, so other records take part only when their entity is mapped.
            var registrosPorCompanyDb = registros
                .Where(r => entidadeParaCompanyDb.ContainsKey(r.EntidadeId))
                .GroupBy(r => entidadeParaCompanyDb[r.EntidadeId])
                .ToDictionary(g => g.Key, g => g.ToList());

            // One batch query per company database instead of one per record.
            var lcmsExistentes = ObterTodosLcmsExistentes(registrosPorCompanyDb);

            return FiltrarRegistrosSemLcm(registrosComValor, entidadeParaCompanyDb, lcmsExistentes);
        }

        /// <summary>
        /// Maps each entity ID of the records to its company database through the entity service;
        /// ToDictionary would throw if the service returned the same ID twice.
        /// </summary>
        private Dictionary<int, string> ObterMapeamentoEntidadeCompanyDb(List<PisCofinsF100> registros)
        {
            var entidadeIds = registros.Select(x => x.EntidadeId).Distinct().ToArray();
            var todasEntidades = AppExtentions.Resolve<ITodasAsEntidades>(this);

            return todasEntidades.ObterTodosPorId(entidadeIds)
                .ToDictionary(e => e.ID, e => e.CompanyDb);
        }

        /// <summary>
        /// Collects (database, DocEntry, ObjType) keys of the journal entries already present for
        /// the records' documents, querying each database once.
        /// </summary>
        private HashSet<(string CompanyDb, string DocEntry, string ObjType)> ObterTodosLcmsExistentes(
            Dictionary<string, List<PisCofinsF100>> registrosPorCompanyDb)
        {
            var todasLinhasDoLCM = AppExtentions.Resolve<LancamentosContabeisDoRegistroF120Contribuicoes.ITodasAsLinhasDoLCMDoSAP>(this);
            var lcmsExistentes = new HashSet<(string, string, string)>();

            foreach (var grupo in registrosPorCompanyDb)
            {
                var companyDb = grupo.Key;
                var registros = grupo.Value;
                // DocEntry and ObjType are compared as strings, so both are converted here and
                // again in FiltrarRegistrosSemLcm.
                var docEntries = registros.Select(r => r.DocEntry.ToString()).Distinct().ToArray();
                var objTypes = registros.Select(r => r.ObjType.ToString()).Distinct().ToArray();

                var lcmsEncontrados = todasLinhasDoLCM.ObterLcmsExistentesEmLote(companyDb, docEntries, objTypes);
                foreach (var (docEntry, objType) in lcmsEncontrados)
                {
                    // Databases for which EhBancoCCC is false are stored under one fixed key;
                    // FiltrarRegistrosSemLcm applies the same rule, and the two must stay
                    // identical for matches to be found.
                    lcmsExistentes.Add((AuxiliarConexaoBanco.EhBancoCCC(companyDb) ? companyDb : "SBO_GaldeZa", docEntry, objType));
                }
            }

            return lcmsExistentes;
        }

        /// <summary>
        /// Keeps each valued record whose entity has a known database and whose (database,
        /// DocEntry, ObjType) key is not in the existing-entry set.
        /// </summary>
        private static List<PisCofinsF100> FiltrarRegistrosSemLcm(
            List<PisCofinsF100> registrosComValor,
            Dictionary<int, string> entidadeParaCompanyDb,
            HashSet<(string CompanyDb, string DocEntry, string ObjType)> lcmsExistentes)
        {
            return registrosComValor
                .Where(reg =>
                {
                    // A record whose entity is missing from the map is dropped rather than kept.
                    if (!entidadeParaCompanyDb.TryGetValue(reg.EntidadeId, out var companyDb))
                    {
                        return false;
                    }

                    // Same normalisation as ObterTodosLcmsExistentes, so both sides build keys the
                    // same way.
                    var companyDbNormalizado = AuxiliarConexaoBanco.EhBancoCCC(companyDb)
                        ? companyDb
                        : "SBO_GaldeZa";

                    return !lcmsExistentes.Contains((companyDbNormalizado, reg.DocEntry.ToString(), reg.ObjType.ToString()));
                })
                .ToList();
        }

    }
}
