/*
 * Rebuilds a DECRED assessment from accounting entries and persists it with its R02 to R07 detail
 * rows through linq2db, alongside save, load and delete operations for the assessment header.
 * CarregarRegistros is the main path: it validates the header, loads the entity, makes sure the
 * header has an Id, deletes and clears the old detail rows, then writes R02/R03 once. It then
 * pulls entries in batches, builds R04 to R07 per batch, inserts them and clears the in-memory
 * lists, and finally reloads every detail list from the database. The _entidade field is shared
 * state set by DefinirEntidade and read by the entry query and the R03 builder, so it must be set
 * first.
 */
using LinqToDB;
using LinqToDB.Data;
using LinqToDB.Mapping;
using Ninject;
using Ninject.Parameters;
using Ninject.Syntax;
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.DECRED.Dominio;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.FonteDeDadosFiscais.DECRED;
using GaldeZa.Dominio.Sbo.Empresas;
using GaldeZa.Infra.BancoDeDados;
using GaldeZa.Tipos.Log;
using GaldeZa.Ecf.UI;

namespace GaldeZa.DI.DECRED.Infra
{
    /// <summary>
    /// Repository for the assessment header that also coordinates the per-record detail services;
    /// the header Id is the link written into every detail row.
    /// </summary>
    public class DecredApuracaoServico : RepositorioDoDbGaldeZa<DecredApuracao>, IDecredApuracaoServico
    {
        /// <summary>
        /// Holds the accounting accounts whose credits are subtracted from R06/R07 amounts and
        /// which decide which transactions count toward those records.
        /// </summary>
        private readonly DecredContasContaveisASeremReduzidasRepasseServico _decredContasContaveisASeremReduzidasRepasseServico;
        private readonly DecredRegistroR02Servico _decredRegistroR02Servico;
        private readonly DecredRegistroR03Servico _decredRegistroR03Servico;
        private readonly DecredRegistroR04Servico _decredRegistroR04Servico;
        private readonly DecredRegistroR05Servico _decredRegistroR05Servico;
        private readonly DecredRegistroR06Servico _decredRegistroR06Servico;
        private readonly DecredRegistroR07Servico _decredRegistroR07Servico;
        /// <summary>
        /// Source of the accounting entries, queried in batches keyed by the last TransId seen.
        /// </summary>
        private readonly ITodosOsLancamentosContabeisDecred _todosOsLancamentosContaveisDecred;
        /// <summary>
        /// Set by DefinirEntidade during CarregarRegistros; null until then, so
        /// ObterLancamentosDECRED and the R03 builder cannot run before it.
        /// </summary>
        private Entidade _entidade;
        private const string _nomeDaTabela = "DecredApuracao";
        private readonly ILog _log = LogFactory.GetLog<DecredApuracaoServico>();

        /// <summary>
        /// Each detail service is resolved from the current kernel when the service is constructed,
        /// not passed in.
        /// </summary>
        public DecredApuracaoServico(IControleDeTransacao controleDeTransacao, IEmpresaDoSapConectada empresaDoSapConectada)
          : base(controleDeTransacao, empresaDoSapConectada)
        {
            this._decredContasContaveisASeremReduzidasRepasseServico = ((IResolutionRoot) this.CurrentKernel()).Get<DecredContasContaveisASeremReduzidasRepasseServico>(Array.Empty<IParameter>());
            this._decredRegistroR02Servico = ((IResolutionRoot) this.CurrentKernel()).Get<DecredRegistroR02Servico>(Array.Empty<IParameter>());
            this._decredRegistroR03Servico = ((IResolutionRoot) this.CurrentKernel()).Get<DecredRegistroR03Servico>(Array.Empty<IParameter>());
            this._decredRegistroR04Servico = ((IResolutionRoot) this.CurrentKernel()).Get<DecredRegistroR04Servico>(Array.Empty<IParameter>());
            this._decredRegistroR05Servico = ((IResolutionRoot) this.CurrentKernel()).Get<DecredRegistroR05Servico>(Array.Empty<IParameter>());
            this._decredRegistroR06Servico = ((IResolutionRoot) this.CurrentKernel()).Get<DecredRegistroR06Servico>(Array.Empty<IParameter>());
            this._decredRegistroR07Servico = ((IResolutionRoot) this.CurrentKernel()).Get<DecredRegistroR07Servico>(Array.Empty<IParameter>());
            this._todosOsLancamentosContaveisDecred = this.Resolve<ITodosOsLancamentosContabeisDecred>();
        }

        /// <summary>
        /// Maps the header to its table with Id as identity primary key; each Ignore keeps a
        /// base-class property out of the column mapping, so a new non-column property must be
        /// added here too.
        /// </summary>
        protected override void DefinirExtrutura(FluentMappingBuilder fluentMappingBuilder)
        {
            fluentMappingBuilder.Entity<DecredApuracao>().HasTableName(_nomeDaTabela).HasPrimaryKey((Expression<Func<DecredApuracao, object>>) (c => c.Id)).HasIdentity((Expression<Func<DecredApuracao, object>>) (c => c.Id)).Ignore((Expression<Func<DecredApuracao, object>>) (c => c.PropertyChangingNotify)).Ignore((Expression<Func<DecredApuracao, object>>) (c => c.PropertyChangedNotify)).Ignore((Expression<Func<DecredApuracao, object>>) (c => c.InicialFieldName)).Ignore((Expression<Func<DecredApuracao, object>>) (c => c.TableAdapterLog)).Ignore((Expression<Func<DecredApuracao, object>>) (c => c.WithoutNotLock)).Ignore((Expression<Func<DecredApuracao, object>>) (c => c.InicialValues)).Ignore((Expression<Func<DecredApuracao, object>>) (c => c.LogCollection)).Ignore((Expression<Func<DecredApuracao, object>>) (c => c.InicialValue)).Ignore((Expression<Func<DecredApuracao, object>>) (c => c.SchemaTable)).Ignore((Expression<Func<DecredApuracao, object>>) (c => c.StateRecord)).Ignore((Expression<Func<DecredApuracao, object>>) (c => c.LockNotify)).Ignore((Expression<Func<DecredApuracao, object>>) (c => c.KeyFields)).Ignore((Expression<Func<DecredApuracao, object>>) (c => c.TableName)).Ignore((Expression<Func<DecredApuracao, object>>) (c => c.Collumns)).Ignore((Expression<Func<DecredApuracao, object>>) (c => c.AutoLog)).Ignore((Expression<Func<DecredApuracao, object>>) (c => c.DataRow)).Ignore((Expression<Func<DecredApuracao, object>>) (c => c.DBName)).Ignore((Expression<Func<DecredApuracao, object>>) (c => c.DefaultCreation));
        }

        /// <summary>
        /// Validation runs before any write; a record whose state is neither Incluido nor Alterado
        /// passes validation and is then left unsaved.
        /// </summary>
        public void SalvarApuracao(DecredApuracao apuracao)
        {
            this.ValidarApuracao(apuracao);
            // Incluido inserts the header and upserts its detail lists; Alterado updates the
            // header and upserts them.
            if (apuracao.StateRecord.Equals((object) eState.Incluido))
                this.Incluir(apuracao);
            else if (apuracao.StateRecord.Equals((object) eState.Alterado))
                this.Atualizar(apuracao);
        }

        /// <summary>
        /// Only emptiness is checked, in this order, and the first missing field throws; the format
        /// named in the first message is not verified.
        /// </summary>
        private void ValidarApuracao(DecredApuracao apuracao)
        {
            if (string.IsNullOrEmpty(apuracao.SemestreAnoCalendario))
                throw new Exception("Informe o semestre ano calendário (MAAAA).");
            if (string.IsNullOrEmpty(apuracao.CNPJDeclarante))
                throw new Exception("Informe o CNPJ.");
            if (string.IsNullOrEmpty(apuracao.NomeDeclarante))
                throw new Exception("Informe o nome do declarante.");
        }

        /// <summary>
        /// Marking every loaded row as Alterado makes a later SalvarApuracao update it instead of
        /// inserting a duplicate.
        /// </summary>
        public List<DecredApuracao> ObterDecredApuracaoPorEntidade(int entidadeId)
        {
            List<DecredApuracao> decredApuracoes = this.ObterPor((Expression<Func<DecredApuracao, bool>>) (c => c.EntidadeId.Equals(entidadeId)));
            decredApuracoes.ForEach((Action<DecredApuracao>) (c => c.StateRecord = eState.Alterado));
            return decredApuracoes;
        }

        /// <summary>
        /// Rows come back marked Alterado so SalvarContasContaveisASeremReduzidasRepasse updates
        /// them unless the caller changes their state.
        /// </summary>
        public List<DecredContasContaveisASeremReduzidasRepasse> ObterDecredContasContaveisASeremReduzidasRepassePor(
          int entidadeId)
        {
            List<DecredContasContaveisASeremReduzidasRepasse> list = this._decredContasContaveisASeremReduzidasRepasseServico.ObterPorEntidade(entidadeId);
            list.ForEach((Action<DecredContasContaveisASeremReduzidasRepasse>) (c => c.StateRecord = eState.Alterado));
            return list;
        }

        /// <summary>
        /// Regenerates all detail records of the assessment, replacing whatever was stored for its
        /// Id; each step is timed and logged through MedirEtapa.
        /// </summary>
        public void CarregarRegistros(DecredApuracao apuracao)
        {
            Stopwatch totalStopwatch = Stopwatch.StartNew();
            this._log.InfoFormat("[DECRED PERF] Inicio da carga. EntidadeId={0}, ApuracaoId={1}, Periodo={2:yyyy-MM-dd} ate {3:yyyy-MM-dd}", (object) apuracao.EntidadeId, (object) apuracao.Id, (object) apuracao.DataInicial, (object) apuracao.DataFinal);
            this.MedirEtapa("ValidarApuracao", (Action)(() => this.ValidarApuracao(apuracao)));
            // Must precede the batch loop and R03, both of which read _entidade.
            this.MedirEtapa("DefinirEntidade", (Action)(() => this.DefinirEntidade(apuracao)));
            // A new header is inserted here so that the delete below and the links written into
            // R02 to R07 have a real Id.
            this.MedirEtapa("GarantirApuracaoComId", (Action)(() => this.GarantirApuracaoComId(apuracao)));
            // Deletes the stored detail rows before new ones are inserted, so a rerun does not
            // duplicate them.
            this.MedirEtapa("RemoverRegistrosRelacionados", (Action)(() => this.RemoverRegistrosRelacionados(apuracao)));
            // Clears the in-memory lists too; without this, rows already on the object would be
            // inserted again alongside the fresh ones.
            this.MedirEtapa("LimparRegistrosDaApuracao", (Action)(() => DecredApuracaoServico.LimparRegistrosDaApuracao(apuracao)));
            // R02 and R03 do not depend on the entries, so they are built and inserted once,
            // before batching.
            this.MedirEtapa("PreencherRegistroR02", (Action)(() => this.PreencherRegistroR02DadosRepresentanteLegal(apuracao)));
            this.MedirEtapa("PreencherRegistroR03", (Action)(() => this.PreencherRegistroR03DadosResponsavelPreenchimento(apuracao)));
            this.MedirEtapa("IncluirRegistrosR02ER03", (Action)(() => this.IncluirRegistrosR02ER03(apuracao)));
            // Built once and reused by every batch; an empty set makes ObterLcmsDesconsiderados
            // discard every transaction, so R06 and R07 stay empty.
            HashSet<string> contasParaDeducaoLCM = this.MedirEtapa("ObterContasParaDeducao", () => this.ObterContasParaDeducao(apuracao.EntidadeId));
            bool continuarCarregandoDados = true;
            // Starts at 0 and is replaced by the highest TransId of each batch; it is the only
            // argument that changes between entry queries.
            int ultimoTransId = 0;
            int loteAtual = 0;
            long totalPersistenciaMs = 0L;

            // The loop ends only when a query returns no entries, so the entry source must
            // eventually return an empty list.
            while (continuarCarregandoDados)
            {
                loteAtual++;
                Stopwatch loteStopwatch = Stopwatch.StartNew();
                List<LancamentosDecred> lancamentosDECRED = this.MedirEtapa("ObterLancamentosDECRED", () => this.ObterLancamentosDECRED(apuracao, ultimoTransId), loteAtual);
                if (lancamentosDECRED.Count == 0)
                {
                    this._log.InfoFormat("[DECRED PERF] Lote {0} sem registros. Encerrando processamento.", (object) loteAtual);
                    continuarCarregandoDados = false;
                    break;
                }

                // Taken with Max rather than from the last element, so the order the source
                // returns entries in does not matter.
                ultimoTransId = lancamentosDECRED.Max(c => c.TransId);
                this._log.InfoFormat("[DECRED PERF] Lote {0}: QuantidadeLancamentos={1}, UltimoTransId={2}", (object) loteAtual, (object) lancamentosDECRED.Count, (object) ultimoTransId);

                // Records are grouped within one batch only; lines with the same key that fall in
                // two batches produce two rows.
                this.MedirEtapa("PreencherRegistroR04", (Action)(() => this.PreencherRegistro04PagamentosEfetuadosPorPessoasFisicas(apuracao, lancamentosDECRED)), loteAtual);
                this.MedirEtapa("PreencherRegistroR05", (Action)(() => this.PreencherRegistroR05PagamentosEfetuadosPorPessoasJuridicas(apuracao, lancamentosDECRED)), loteAtual);
                // Computed after R04/R05 because only R06 and R07 use it.
                HashSet<int> idsLcmsParaDesconsiderar = this.MedirEtapa("ObterLcmsDesconsiderados", () => this.ObterLcmsDesconsiderados(lancamentosDECRED, contasParaDeducaoLCM), loteAtual);
                this._log.InfoFormat("[DECRED PERF] Lote {0}: LCMsDesconsiderados={1}", (object) loteAtual, (object) idsLcmsParaDesconsiderar.Count);
                this.MedirEtapa("PreencherRegistroR06", (Action)(() => this.PreencherRegistroR06RepassesEfetuadosCredenciadosPessoasFisicas(apuracao, lancamentosDECRED, contasParaDeducaoLCM, idsLcmsParaDesconsiderar)), loteAtual);
                this.MedirEtapa("PreencherRegistroR07", (Action)(() => this.PreencherRegistroR07RepassesEfetuadosCredenciadosPessoasJuridicas(apuracao, lancamentosDECRED, contasParaDeducaoLCM, idsLcmsParaDesconsiderar)), loteAtual);
                // The Action overload of MedirEtapa returns the elapsed milliseconds, which is how
                // persistence time is added up across batches.
                long tempoPersistenciaLote = this.MedirEtapa("PersistirRegistrosR04AR07", (Action)(() => this.IncluirRegistrosR04AR07(apuracao)), loteAtual);
                totalPersistenciaMs += tempoPersistenciaLote;
                // Clearing after each insert keeps the next batch from inserting this batch's rows
                // again; it also empties R02/R03, which were already persisted.
                this.MedirEtapa("LimparRegistrosDaApuracao", (Action)(() => DecredApuracaoServico.LimparRegistrosDaApuracao(apuracao)), loteAtual);

                loteStopwatch.Stop();
                this._log.InfoFormat("[DECRED PERF] Lote {0} finalizado em {1} ms.", (object) loteAtual, (object) loteStopwatch.ElapsedMilliseconds);
            }

            // Replaces every in-memory list with what the database now holds, so the caller sees
            // R02 to R07 across all batches.
            this.MedirEtapa("PreencherRegistrosRelacionados", (Action)(() => this.PreencherRegistrosRelacionados(apuracao)));
            totalStopwatch.Stop();
            this._log.InfoFormat("[DECRED PERF] Fim da carga. TempoTotal={0} ms, TempoPersistenciaR04AR07={1} ms, LotesProcessados={2}, ApuracaoId={3}", (object) totalStopwatch.ElapsedMilliseconds, (object) totalPersistenciaMs, (object) loteAtual, (object) apuracao.Id);
            this._log.Info("[DECRED PERF] Observacao: este servico nao escreve arquivo TXT; o tempo acima de persistencia refere-se a gravacao de registros no banco.");
        }

        /// <summary>
        /// If acao throws, the exception propagates before any timing is logged or returned.
        /// </summary>
        private long MedirEtapa(string etapa, Action acao, int loteAtual = 0)
        {
            Stopwatch etapaStopwatch = Stopwatch.StartNew();
            acao();
            etapaStopwatch.Stop();
            this.RegistrarTempoEtapa(etapa, etapaStopwatch.ElapsedMilliseconds, loteAtual);
            return etapaStopwatch.ElapsedMilliseconds;
        }

        /// <summary>
        /// Same timing as the Action overload, but returns the step's result instead of the elapsed
        /// time.
        /// </summary>
        private T MedirEtapa<T>(string etapa, Func<T> acao, int loteAtual = 0)
        {
            Stopwatch etapaStopwatch = Stopwatch.StartNew();
            T resultado = acao();
            etapaStopwatch.Stop();
            this.RegistrarTempoEtapa(etapa, etapaStopwatch.ElapsedMilliseconds, loteAtual);
            return resultado;
        }

        /// <summary>
        /// loteAtual 0 means the step runs outside the batch loop; batch numbers start at 1, so any
        /// positive value adds the batch prefix.
        /// </summary>
        private void RegistrarTempoEtapa(string etapa, long tempoMs, int loteAtual)
        {
            if (loteAtual > 0)
            {
                this._log.InfoFormat("[DECRED PERF] Lote {0} - Etapa {1} em {2} ms.", (object) loteAtual, (object) etapa, (object) tempoMs);
                return;
            }
            this._log.InfoFormat("[DECRED PERF] Etapa {0} em {1} ms.", (object) etapa, (object) tempoMs);
        }

        /// <summary>
        /// Null and empty lists are left alone; otherwise the list is emptied in place, so other
        /// references to it see it empty.
        /// </summary>
        public static void LimparListaSeHouverValores<T>(List<T> lista)
        {
            if (lista == null || lista.Count <= 0)
                return;
            lista.Clear();
        }

        /// <summary>
        /// Inserts only the header, without detail rows, and only when Id is 0; a stored header is
        /// left unchanged.
        /// </summary>
        private void GarantirApuracaoComId(DecredApuracao apuracao)
        {
            if (!apuracao.Id.Equals(0))
                return;
            apuracao.Id = this.IncluirComIdentity<int>(apuracao);
            // Switching to Alterado makes a later SalvarApuracao update this header rather than
            // insert it again.
            apuracao.StateRecord = eState.Alterado;
        }

        /// <summary>
        /// Touches only memory; stored rows are removed by RemoverRegistrosRelacionados.
        /// </summary>
        private static void LimparRegistrosDaApuracao(DecredApuracao apuracao)
        {
            DecredApuracaoServico.LimparListaSeHouverValores<DecredRegistroR02>(apuracao.RegistrosR02);
            DecredApuracaoServico.LimparListaSeHouverValores<DecredRegistroR03>(apuracao.RegistrosR03);
            DecredApuracaoServico.LimparListaSeHouverValores<DecredRegistroR04>(apuracao.RegistrosR04);
            DecredApuracaoServico.LimparListaSeHouverValores<DecredRegistroR05>(apuracao.RegistrosR05);
            DecredApuracaoServico.LimparListaSeHouverValores<DecredRegistroR06>(apuracao.RegistrosR06);
            DecredApuracaoServico.LimparListaSeHouverValores<DecredRegistroR07>(apuracao.RegistrosR07);
        }

        /// <summary>
        /// The set drops duplicate and null or empty account codes; for example rows with 3.1, 3.1
        /// and an empty code give a set holding only 3.1.
        /// </summary>
        private HashSet<string> ObterContasParaDeducao(int entidadeId)
        {
            return new HashSet<string>(this.ObterDecredContasContaveisASeremReduzidasRepassePor(entidadeId).Select(c => c.ContaContabil).Where(c => !string.IsNullOrEmpty(c)));
        }

        /// <summary>
        /// The Id must be stamped onto each row before the batch insert, and an empty list skips
        /// its service call.
        /// </summary>
        private void IncluirRegistrosR02ER03(DecredApuracao apuracao)
        {
            this.PreencherVinculoRegistros(apuracao);
            if (apuracao.RegistrosR02.Any<DecredRegistroR02>())
                this._decredRegistroR02Servico.IncluirEmLote(apuracao.RegistrosR02.ToArray());
            if (!apuracao.RegistrosR03.Any<DecredRegistroR03>())
                return;
            this._decredRegistroR03Servico.IncluirEmLote(apuracao.RegistrosR03.ToArray());
        }

        /// <summary>
        /// Same pattern as R02/R03 for the four entry-based lists; only the current batch's rows
        /// are in the lists when it runs.
        /// </summary>
        private void IncluirRegistrosR04AR07(DecredApuracao apuracao)
        {
            this.PreencherVinculoRegistros(apuracao);
            if (apuracao.RegistrosR04.Any<DecredRegistroR04>())
                this._decredRegistroR04Servico.IncluirEmLote(apuracao.RegistrosR04.ToArray());
            if (apuracao.RegistrosR05.Any<DecredRegistroR05>())
                this._decredRegistroR05Servico.IncluirEmLote(apuracao.RegistrosR05.ToArray());
            if (apuracao.RegistrosR06.Any<DecredRegistroR06>())
                this._decredRegistroR06Servico.IncluirEmLote(apuracao.RegistrosR06.ToArray());
            if (!apuracao.RegistrosR07.Any<DecredRegistroR07>())
                return;
            this._decredRegistroR07Servico.IncluirEmLote(apuracao.RegistrosR07.ToArray());
        }

        /// <summary>
        /// Unlike SalvarApuracao, no validation runs here; a null argument does nothing.
        /// </summary>
        public void Incluir(DecredApuracao apuracao)
        {
            if (apuracao == null)
                return;
            // The identity returned by the insert becomes the Id that PreencherVinculoRegistros
            // writes into each detail row below.
            apuracao.Id = this.IncluirComIdentity<int>(apuracao);
            apuracao.StateRecord = eState.Alterado;
            this.AtualizarOuIncluirRegistrosRelacionados(apuracao);
        }

        /// <summary>
        /// Updates the header and then upserts each detail list; a null argument does nothing.
        /// </summary>
        public void Atualizar(DecredApuracao apuracao)
        {
            if (apuracao == null)
                return;
            base.Atualizar(new DecredApuracao[] { apuracao });
            this.AtualizarOuIncluirRegistrosRelacionados(apuracao);
        }

        /// <summary>
        /// Header-only update: detail lists on the object are not written.
        /// </summary>
        public void AtualizarApuracao(DecredApuracao apuracao)
        {
            if (apuracao == null)
                return;
            base.Atualizar(new DecredApuracao[] { apuracao });
        }

        /// <summary>
        /// Detail rows are deleted first, then the header, so no detail row is left pointing at a
        /// removed header Id.
        /// </summary>
        public void Remover(DecredApuracao apuracao)
        {
            if (apuracao == null)
                return;
            this.RemoverRegistrosRelacionados(apuracao);
            base.Remover(new DecredApuracao[] { apuracao });
        }

        /// <summary>
        /// Loads the entity row and its lines; GetByKey returning null would make FillLines throw
        /// before any later step runs.
        /// </summary>
        private void DefinirEntidade(DecredApuracao apuracao)
        {
            this._entidade = DBGaldeZa.GetByKey<Entidade>((object)apuracao.EntidadeId, "Entidade");
            this._entidade.FillLines();
        }

        /// <summary>
        /// Dates come from the assessment, while branch and entity come from _entidade, so
        /// DefinirEntidade must have run.
        /// </summary>
        private List<LancamentosDecred> ObterLancamentosDECRED(DecredApuracao apuracao, int ultimoTransId)
        {
            ParametrosDECRED parametrosDecred = new ParametrosDECRED()
            {
                DataInicial = apuracao.DataInicial,
                DataFinal = apuracao.DataFinal,
                BPLId = this._entidade.BusinessPlaceId,
                EntidadeId = this._entidade.ID
            };
            return this._todosOsLancamentosContaveisDecred.ObterTodosLancamentosContaveisPor(parametrosDecred, ultimoTransId);
        }

        /// <summary>
        /// Uses the first responsible flagged as legal representative across all responsibles; with
        /// none, no R02 row is produced and the step is silent.
        /// </summary>
        private void PreencherRegistroR02DadosRepresentanteLegal(DecredApuracao apuracao)
        {
            Responsavel responsavel = DBGaldeZa.GetAll<Responsavel>().FirstOrDefault<Responsavel>((Func<Responsavel, bool>) (c => c.ResponsalvelLegalRFB));
            if (responsavel == null)
                return;
            DecredRegistroR02 registro = DBGaldeZa.CreateObject<DecredRegistroR02>();
            registro.NomeRepresentante = responsavel.Nome;
            registro.CPFRepresentante = responsavel.CPF;
            registro.DDDTelefone = responsavel.FoneDDD;
            registro.Telefone = responsavel.Fone;
            apuracao.RegistrosR02.Add(registro);
        }

        /// <summary>
        /// Looks only at responsibles linked to the loaded entity and takes the first with Cargo
        /// 900; with no match no R03 row is produced.
        /// </summary>
        private void PreencherRegistroR03DadosResponsavelPreenchimento(DecredApuracao apuracao)
        {
            IEnumerable<int> idContadoresENtidades = this._entidade.Responsaveis.Select(c => c.Responsavel);
            Responsavel responsavel = DBGaldeZa.GetAll<Responsavel>().FirstOrDefault(c => c.Cargo == 900 && idContadoresENtidades.Contains(c.ID));
            if (responsavel == null)
                return;
            DecredRegistroR03 registro = DBGaldeZa.CreateObject<DecredRegistroR03>();
            registro.NomeResponsavel = responsavel.Nome;
            registro.CPFResponsavel = responsavel.CPF;
            registro.DDDTelefone = responsavel.FoneDDD;
            registro.Telefone = responsavel.Fone;
            apuracao.RegistrosR03.Add(registro);
        }

        /// <summary>
        /// Supplier lines of individuals, minus the excluded notes, are summed by CPF, payment date
        /// and invoice into R04 rows.
        /// </summary>
        private void PreencherRegistro04PagamentosEfetuadosPorPessoasFisicas(
          DecredApuracao apuracao,
          List<LancamentosDecred> lancamentosDECRED)
        {
            // The key uses the whole MesPagamento value while only its Month is written, so dates
            // in the same month but different years give separate rows with the same month code.
            foreach (var group in ((IEnumerable<LancamentosDecred>) lancamentosDECRED).SomenteLinhasFornecedores().SomentePessoaLinhasFisicas().SemNotasEstornosECanceladas().GroupBy(c => new { c.CPF, c.MesPagamento, c.IdentificacaoFatura }).ToList())
            {
                DecredRegistroR04 item = DBGaldeZa.CreateObject<DecredRegistroR04>();
                item.CPFTitutlar = group.Key.CPF;
                item.MesPagamento = group.Key.MesPagamento.Month.ObterMesDECRED();
                item.IdentificacaoFatura = group.Key.IdentificacaoFatura;
                // For example two lines of the same CPF, date and invoice with credits 300 and 200
                // yield one R04 row with ValorPago 500.
                item.ValorPago = group.Sum<LancamentosDecred>((Func<LancamentosDecred, Decimal>) (c => c.Credit));
                apuracao.RegistrosR04.Add(item);
            }
        }

        /// <summary>
        /// Same as R04 for company suppliers, keyed by CNPJ instead of CPF.
        /// </summary>
        private void PreencherRegistroR05PagamentosEfetuadosPorPessoasJuridicas(
          DecredApuracao apuracao,
          List<LancamentosDecred> lancamentosDECRED)
        {
            foreach (var group in ((IEnumerable<LancamentosDecred>) lancamentosDECRED).SomenteLinhasFornecedores().SomentePessoaLinhasJuridica().SemNotasEstornosECanceladas().GroupBy(c => new { c.CNPJ, c.MesPagamento, c.IdentificacaoFatura }).ToList())
            {
                DecredRegistroR05 item = DBGaldeZa.CreateObject<DecredRegistroR05>();
                item.CNPJTitular = group.Key.CNPJ;
                item.MesPagamento = group.Key.MesPagamento.Month.ObterMesDECRED();
                item.IdentificacaoFatura = group.Key.IdentificacaoFatura;
                item.ValorPago = group.Sum<LancamentosDecred>((Func<LancamentosDecred, Decimal>) (c => c.Credit));
                apuracao.RegistrosR05.Add(item);
            }
        }

        /// <summary>
        /// Returns the TransIds to leave out of R06/R07: a transaction is kept only if at least one
        /// of its lines has no CardType and an account in the deduction set.
        /// </summary>
        private HashSet<int> ObterLcmsDesconsiderados(
          IEnumerable<LancamentosDecred> lancamentosDECRED,
          HashSet<string> contasSeremDeduzidas)
        {
            HashSet<int> set = new HashSet<int>();
            foreach (IGrouping<int, LancamentosDecred> source in lancamentosDECRED.GroupBy<LancamentosDecred, int>((Func<LancamentosDecred, int>) (x => x.TransId)))
            {
                // For example TransId 10 with a line on deduction account 3.1 and null CardType is
                // kept, while TransId 11 with only supplier and bank lines is added to the set and
                // ignored.
                if (!source.Any<LancamentosDecred>((Func<LancamentosDecred, bool>) (x => x.CardType == null && contasSeremDeduzidas.Contains(x.Account))))
                    set.Add(source.Key);
            }
            return set;
        }

        /// <summary>
        /// Builds one R06 row per CPF and payment month from the kept transactions that contain a
        /// supplier line with that CPF.
        /// </summary>
        private void PreencherRegistroR06RepassesEfetuadosCredenciadosPessoasFisicas(
          DecredApuracao decredApuracao,
          List<LancamentosDecred> lancamentosDECRE,
          HashSet<string> contasSeremDeduzidas,
          HashSet<int> idsLcmsParaDesconsiderar)
        {
            // Maps each non-empty CPF on supplier lines to the set of TransIds it appears in; a
            // transaction with lines for two CPFs appears under both.
            foreach (KeyValuePair<string, HashSet<int>> cpf in ((IEnumerable<LancamentosDecred>) lancamentosDECRE).SomenteLinhasFornecedores().Where<LancamentosDecred>((Func<LancamentosDecred, bool>) (c => !string.IsNullOrEmpty(c.CPF))).GroupBy<LancamentosDecred, string>((Func<LancamentosDecred, string>) (c => c.CPF)).ToDictionary<IGrouping<string, LancamentosDecred>, string, HashSet<int>>((Func<IGrouping<string, LancamentosDecred>, string>) (c => c.Key), (Func<IGrouping<string, LancamentosDecred>, HashSet<int>>) (c => new HashSet<int>(c.Select<LancamentosDecred, int>((Func<LancamentosDecred, int>) (l => l.TransId))))))
            {
                // Takes all lines of those transactions, not only supplier lines, so the
                // deduction-account lines are included; grouping is by month number alone, so
                // different years merge.
                foreach (IGrouping<int, LancamentosDecred> group in lancamentosDECRE.Where<LancamentosDecred>((Func<LancamentosDecred, bool>) (c => cpf.Value.Contains(c.TransId) && !idsLcmsParaDesconsiderar.Contains(c.TransId))).GroupBy<LancamentosDecred, int>((Func<LancamentosDecred, int>) (c => c.MesPagamento.Month)).ToList<IGrouping<int, LancamentosDecred>>())
                {
                    DecredRegistroR06 decredRegistroR06 = DBGaldeZa.CreateObject<DecredRegistroR06>();
                    decredRegistroR06.CPF = cpf.Key;
                    decredRegistroR06.MesRepasse = group.Key.ObterMesDECRED();
                    // Gross amount is the credit of individual lines carrying this CPF within the
                    // month's transactions.
                    Decimal val1 = DECREDExtensoes.SomenteComCPF(((IEnumerable<LancamentosDecred>) group).SomentePessoaLinhasFisicas(), cpf.Key).Sum<LancamentosDecred>((Func<LancamentosDecred, Decimal>) (c => c.Credit));
                    // Deduction is the credit on deduction accounts in the same lines, whatever
                    // their CPF.
                    Decimal num = ((IEnumerable<LancamentosDecred>) group).Where<LancamentosDecred>((Func<LancamentosDecred, bool>) (c => contasSeremDeduzidas.Contains(c.Account))).Sum<LancamentosDecred>((Func<LancamentosDecred, Decimal>) (c => c.Credit));
                    // For example a supplier line for this CPF crediting 1000 and a
                    // deduction-account line crediting 150 in the same transaction give
                    // ValorRepasse 850; the result can be negative if deductions exceed the gross.
                    decredRegistroR06.ValorRepasse = val1 - num;
                    decredApuracao.RegistrosR06.Add(decredRegistroR06);
                }
            }
        }

        /// <summary>
        /// Same construction as R06, keyed by CNPJ and producing R07 rows.
        /// </summary>
        private void PreencherRegistroR07RepassesEfetuadosCredenciadosPessoasJuridicas(
          DecredApuracao decredApuracao,
          List<LancamentosDecred> lancamentosDECRE,
          HashSet<string> contasSeremDeduzidas,
          HashSet<int> idsLcmsParaDesconsiderar)
        {
            foreach (KeyValuePair<string, HashSet<int>> cnpj in ((IEnumerable<LancamentosDecred>) lancamentosDECRE).SomenteLinhasFornecedores().Where<LancamentosDecred>((Func<LancamentosDecred, bool>) (c => !string.IsNullOrEmpty(c.CNPJ))).GroupBy<LancamentosDecred, string>((Func<LancamentosDecred, string>) (c => c.CNPJ)).ToDictionary<IGrouping<string, LancamentosDecred>, string, HashSet<int>>((Func<IGrouping<string, LancamentosDecred>, string>) (c => c.Key), (Func<IGrouping<string, LancamentosDecred>, HashSet<int>>) (c => new HashSet<int>(c.Select<LancamentosDecred, int>((Func<LancamentosDecred, int>) (l => l.TransId))))))
            {
                foreach (IGrouping<int, LancamentosDecred> group in lancamentosDECRE.Where<LancamentosDecred>((Func<LancamentosDecred, bool>) (c => cnpj.Value.Contains(c.TransId) && !idsLcmsParaDesconsiderar.Contains(c.TransId))).GroupBy<LancamentosDecred, int>((Func<LancamentosDecred, int>) (c => c.MesPagamento.Month)).ToList<IGrouping<int, LancamentosDecred>>())
                {
                    DecredRegistroR07 decredRegistroR07 = DBGaldeZa.CreateObject<DecredRegistroR07>();
                    decredRegistroR07.CNPJ = cnpj.Key;
                    decredRegistroR07.MesRepasse = group.Key.ObterMesDECRED();
                    // Gross amount here takes supplier lines carrying this CNPJ, where R06 filters
                    // individual lines by CPF; the deduction subtraction below matches R06.
                    Decimal val1 = DECREDExtensoes.SomenteComCNPJ(((IEnumerable<LancamentosDecred>) group).SomenteLinhasFornecedores(), cnpj.Key).Sum<LancamentosDecred>((Func<LancamentosDecred, Decimal>) (c => c.Credit));
                    Decimal num = ((IEnumerable<LancamentosDecred>) group).Where<LancamentosDecred>((Func<LancamentosDecred, bool>) (c => contasSeremDeduzidas.Contains(c.Account))).Sum<LancamentosDecred>((Func<LancamentosDecred, Decimal>) (c => c.Credit));
                    decredRegistroR07.ValorRepasse = val1 - num;
                    decredApuracao.RegistrosR07.Add(decredRegistroR07);
                }
            }
        }

        /// <summary>
        /// Skips null and unsaved headers, since Id 0 has no stored detail rows.
        /// </summary>
        private void RemoverRegistrosRelacionados(DecredApuracao apuracao)
        {
            if (apuracao == (DecredApuracao) null || apuracao.Id.Equals(0))
                return;
            // All six deletes go through one Executar call; Id is an int, so the formatted value
            // is always a number.
            this.Executar((Action<DataConnection>) (db =>
            {
                db.Execute(string.Format("DELETE FROM \"DecredRegistroR02\" WHERE \"DecredApuracaoId\" = {0}", (object) apuracao.Id));
                db.Execute(string.Format("DELETE FROM \"DecredRegistroR03\" WHERE \"DecredApuracaoId\" = {0}", (object) apuracao.Id));
                db.Execute(string.Format("DELETE FROM \"DecredRegistroR04\" WHERE \"DecredApuracaoId\" = {0}", (object) apuracao.Id));
                db.Execute(string.Format("DELETE FROM \"DecredRegistroR05\" WHERE \"DecredApuracaoId\" = {0}", (object) apuracao.Id));
                db.Execute(string.Format("DELETE FROM \"DecredRegistroR06\" WHERE \"DecredApuracaoId\" = {0}", (object) apuracao.Id));
                db.Execute(string.Format("DELETE FROM \"DecredRegistroR07\" WHERE \"DecredApuracaoId\" = {0}", (object) apuracao.Id));
            }));
        }

        /// <summary>
        /// Stamps the header Id and sends every list to its service's AtualizarOuIncluir, including
        /// empty lists.
        /// </summary>
        private void AtualizarOuIncluirRegistrosRelacionados(DecredApuracao apuracao)
        {
            this.PreencherVinculoRegistros(apuracao);
            this._decredRegistroR02Servico.AtualizarOuIncluir(apuracao.RegistrosR02.ToArray());
            this._decredRegistroR03Servico.AtualizarOuIncluir(apuracao.RegistrosR03.ToArray());
            this._decredRegistroR04Servico.AtualizarOuIncluir(apuracao.RegistrosR04.ToArray());
            this._decredRegistroR05Servico.AtualizarOuIncluir(apuracao.RegistrosR05.ToArray());
            this._decredRegistroR06Servico.AtualizarOuIncluir(apuracao.RegistrosR06.ToArray());
            this._decredRegistroR07Servico.AtualizarOuIncluir(apuracao.RegistrosR07.ToArray());
        }

        /// <summary>
        /// With Id 0 the in-memory lists are kept as they are, since nothing is stored for that
        /// header.
        /// </summary>
        public void PreencherRegistrosRelacionados(DecredApuracao decredApuracao)
        {
            if (decredApuracao.Id.Equals(0))
                return;
            decredApuracao.RegistrosR02 = this._decredRegistroR02Servico.ObterPorDecredApuracaoId(decredApuracao.Id);
            decredApuracao.RegistrosR03 = this._decredRegistroR03Servico.ObterPorDecredApuracaoId(decredApuracao.Id);
            decredApuracao.RegistrosR04 = this._decredRegistroR04Servico.ObterPorDecredApuracaoId(decredApuracao.Id);
            decredApuracao.RegistrosR05 = this._decredRegistroR05Servico.ObterPorDecredApuracaoId(decredApuracao.Id);
            decredApuracao.RegistrosR06 = this._decredRegistroR06Servico.ObterPorDecredApuracaoId(decredApuracao.Id);
            decredApuracao.RegistrosR07 = this._decredRegistroR07Servico.ObterPorDecredApuracaoId(decredApuracao.Id);
        }

        /// <summary>
        /// Writes the current header Id into every detail row; callers must run it after the Id is
        /// known and before inserting the rows.
        /// </summary>
        private void PreencherVinculoRegistros(DecredApuracao apuracao)
        {
            apuracao.RegistrosR02.ForEach((Action<DecredRegistroR02>) (registro => registro.DecredApuracaoId = apuracao.Id));
            apuracao.RegistrosR03.ForEach((Action<DecredRegistroR03>) (registro => registro.DecredApuracaoId = apuracao.Id));
            apuracao.RegistrosR04.ForEach((Action<DecredRegistroR04>) (registro => registro.DecredApuracaoId = apuracao.Id));
            apuracao.RegistrosR05.ForEach((Action<DecredRegistroR05>) (registro => registro.DecredApuracaoId = apuracao.Id));
            apuracao.RegistrosR06.ForEach((Action<DecredRegistroR06>) (registro => registro.DecredApuracaoId = apuracao.Id));
            apuracao.RegistrosR07.ForEach((Action<DecredRegistroR07>) (registro => registro.DecredApuracaoId = apuracao.Id));
        }

        /// <summary>
        /// Sorts the rows by StateRecord into inserts, updates and removals; rows in any other
        /// state are ignored.
        /// </summary>
        public void SalvarContasContaveisASeremReduzidasRepasse(
          List<DecredContasContaveisASeremReduzidasRepasse> decredContasContaveisASeremReduzidasRepasses)
        {
            // An empty list returns early; a null list makes Any throw ArgumentNullException.
            if (!decredContasContaveisASeremReduzidasRepasses.Any<DecredContasContaveisASeremReduzidasRepasse>())
                return;
            this._decredContasContaveisASeremReduzidasRepasseServico.IncluirEmLote(((IEnumerable<DecredContasContaveisASeremReduzidasRepasse>) decredContasContaveisASeremReduzidasRepasses).Where<DecredContasContaveisASeremReduzidasRepasse>((Func<DecredContasContaveisASeremReduzidasRepasse, bool>) (c => c.StateRecord.Equals((object) eState.Incluido))).ToArray<DecredContasContaveisASeremReduzidasRepasse>());
            this._decredContasContaveisASeremReduzidasRepasseServico.Atualizar(((IEnumerable<DecredContasContaveisASeremReduzidasRepasse>) decredContasContaveisASeremReduzidasRepasses).Where<DecredContasContaveisASeremReduzidasRepasse>((Func<DecredContasContaveisASeremReduzidasRepasse, bool>) (c => c.StateRecord.Equals((object) eState.Alterado))).ToArray<DecredContasContaveisASeremReduzidasRepasse>());
            this._decredContasContaveisASeremReduzidasRepasseServico.Remover(((IEnumerable<DecredContasContaveisASeremReduzidasRepasse>) decredContasContaveisASeremReduzidasRepasses).Where<DecredContasContaveisASeremReduzidasRepasse>((Func<DecredContasContaveisASeremReduzidasRepasse, bool>) (c => c.StateRecord.Equals((object) eState.Excluido))).ToArray<DecredContasContaveisASeremReduzidasRepasse>());
        }
    }
}
