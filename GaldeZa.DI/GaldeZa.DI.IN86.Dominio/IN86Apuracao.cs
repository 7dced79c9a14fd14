/*
 * Holds one IN86 apuração row (ID, EntidadeId and a DataInicial to DataFinal period) as a
 * TableAdapter, and owns eighteen child lists of record lines, one per arquivo type from 4.2.1 to
 * 4.11.5. The Preencher methods replace each list with the rows DBTaxOne.GetAll returns for this
 * apuração's ID, and the 4.3 loaders then ask each loaded master row to fill its own lines.
 * Handlers wired in the constructor stamp the parent ID into every line, save each list through
 * SaveLines and mark the lines Unchanged after an add or update. After a remove they reload saved
 * lines through IN86Servico and call Remove on each one.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using GaldeZa.DI.IN86.Dominio;
using GaldeZa.DI.IN86.Dominio.Registros_4_10_ArquivosComplementaresPisCofins;
using GaldeZa.DI.IN86.Dominio.Registros_4_11_ArquivoComplPrevSocial;
using GaldeZa.DI.IN86.Dominio.Registros_4_2_ArquivosFornecedoresEClientes;
using GaldeZa.DI.IN86.Dominio.Registros_4_3_DocumentosFiscais;
using GaldeZa.DI.IN86.Dominio.Registros_4_9_ArquivosAuxiliares;
using GaldeZa.DI.IN86.Infra;
using GaldeZa.Dominio;

namespace GaldeZa.DI.IN86.Dominio
{
    /// <summary>
    /// Header of an apuração plus the in-memory lines of every arquivo built for it; the lists are
    /// not filled on construction, so callers load them with PreencherLinhas or a single Preencher
    /// method before reading or removing.
    /// </summary>
    public class IN86Apuracao : TableAdapter
    {
        /// <summary>
        /// Auto-increment primary key: on an add its value comes from the insert, which is why
        /// child lines get it in the after-save handler and not when they are put in a list.
        /// </summary>
        private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, autoIncrement: true, primaryKey: true);
        /// <summary>
        /// Owning entidade of this apuração; read and written through the EntidadeId property.
        /// </summary>
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        /// <summary>
        /// Start and end of the period; the getters go through GetDateTime on these fields, so the
        /// stored value, not a separate backing variable, is what the properties return.
        /// </summary>
        private TableAdapterField _DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private TableAdapterField _DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);

        /// <summary>
        /// Every child list starts as an empty list, not null, so the ForEach loops in the save and
        /// remove handlers need no null check even when nothing was loaded; a setter given null
        /// would break that.
        /// </summary>
        public List<Arquivo_4_2_1_FornecedoresEClientes> Arquivos_4_2_1_FornecedoresEClientes { get; set; } = new List<Arquivo_4_2_1_FornecedoresEClientes>();

        /// <summary>
        /// 4.3 master lists; their loaders also call PreencherLinhas on each row, so these rows
        /// carry nested lines of their own.
        /// </summary>
        public List<Arquivo_4_3_1_MestreMercadoriasServicosPJ> Arquivos_4_3_1_MestreMercadoriasServicosPJs { get; set; } = new List<Arquivo_4_3_1_MestreMercadoriasServicosPJ>();
        public List<Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros> Arquivos_4_3_3_MestreMercadoriasServicosEntradasTerceiros { get; set; } = new List<Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros>();

        public List<Arquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ> Arquivos_4_3_5_MestreNotasFiscaisServicoEmitidasPJs { get; set; } = new List<Arquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ>();

        public List<Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros> Arquivos_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros { get; set; } = new List<Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros>();

        /// <summary>
        /// 4.9 auxiliary tables, loaded flat with no nested PreencherLinhas call.
        /// </summary>
        public List<Arquivo_4_9_1_CadastroDePessoasJuridicasEFisicas> Arquivos_4_9_1_CadastroDePessoasJuridicasEFisicas { get; set; } = new List<Arquivo_4_9_1_CadastroDePessoasJuridicasEFisicas>();
        public List<Arquivo_4_9_4_TabelaNaturezaOperacao> Arquivos_4_9_4_TabelaNaturezaOperacao { get; set; } = new List<Arquivo_4_9_4_TabelaNaturezaOperacao>();
        public List<Arquivo_4_9_5_TabelaMercadoriasServicos> Arquivos_4_9_5_TabelaMercadoriasServicos { get; set; } = new List<Arquivo_4_9_5_TabelaMercadoriasServicos>();

        /// <summary>
        /// 4.10 complementary lines; each has its own loader, and 4.10.2 has two loaders running
        /// the same query.
        /// </summary>
        public List<Arquivo_4_10_1_RegistroComplementarSaidaMercadoriasServicos> Arquivos_4_10_1_ComplementaresRegistrosSaidasMercadoriasServicos { get; set; } = new List<Arquivo_4_10_1_RegistroComplementarSaidaMercadoriasServicos>();
        public List<Arquivo_4_10_2_RegistroComplementarSaidaMercServNaoSujeitoIcms> Arquivos_4_10_2_ComplementaresRegistrosSaidasMercServNaoSujeitosIcms { get; set; } = new List<Arquivo_4_10_2_RegistroComplementarSaidaMercServNaoSujeitoIcms>();
        public List<Arquivo_4_10_4_RegistroComplementarEntradaMercServEmitidasPropriaPJ> Arquivos_4_10_4_RegistroComplementarEntradaMercServEmitidasPropriaPJ { get; set; } = new List<Arquivo_4_10_4_RegistroComplementarEntradaMercServEmitidasPropriaPJ>();
        public List<Arquivo_4_10_5_ComplementarEntradaMercServEmitidasTerceiros> Arquivos_4_10_5_ComplementaresEntradaMercServEmitidasTerceiros { get; set; } = new List<Arquivo_4_10_5_ComplementarEntradaMercServEmitidasTerceiros>();
        public List<Arquivo_4_10_6_ComplementarEntradaServNaoSujeitoIcms> Arquivos_4_10_6_ComplementaresEntradaServNaoSujeitoIcms { get; set; } = new List<Arquivo_4_10_6_ComplementarEntradaServNaoSujeitoIcms>();

        /// <summary>
        /// 4.11 complementary lines, loaded flat like the 4.10 lists.
        /// </summary>
        public List<Arquivo_4_11_1_ComplementarRegistroSaidaMercadoriasServicos> Arquivos_4_11_1_ComplementaresRegistrosSaidasMercadoriasServicos { get; set; } = new List<Arquivo_4_11_1_ComplementarRegistroSaidaMercadoriasServicos>();
        public List<Arquivo_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosIcms> Arquivos_4_11_2_ComplementaresRegistrosSaidasServicosNaoSujeitosIcms { get; set; } = new List<Arquivo_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosIcms>();
        public List<Arquivo_4_11_3_ComplementarRegistroEntradaMercServEmitidasPropriaPJ> Arquivos_4_11_3_ComplementaresRegistrosEntradasMercServEmitidasPropriaPJ { get; set; } = new List<Arquivo_4_11_3_ComplementarRegistroEntradaMercServEmitidasPropriaPJ>();
        public List<Arquivo_4_11_4_ComplementarRegistroEntradaMercServEmitidasTerceiros> Arquivos_4_11_4_ComplementaresRegistrosEntradasMercServEmitidasTerceiros { get; set; } = new List<Arquivo_4_11_4_ComplementarRegistroEntradaMercServEmitidasTerceiros>();
        public List<Arquivo_4_11_5_ComplementarRegistroEntradaServicosNaoSujeitosIcms> Arquivos_4_11_5_ComplementaresRegistrosEntradasServNaoSujeitosIcms { get; set; } = new List<Arquivo_4_11_5_ComplementarRegistroEntradaServicosNaoSujeitosIcms>();

        /// <summary>
        /// Add and update share one handler because both must push the current ID into the lines
        /// and save them; removal needs a separate path that deletes lines instead.
        /// </summary>
        public IN86Apuracao() : base(Definition.TableName, false)
        {
            OnAfterAdd += IN86Apuracao_OnAfterSave;
            OnAfterUpdate += IN86Apuracao_OnAfterSave;
            // Wired here so every instance, including one made by the copy constructor, deletes
            // its lines when the header is removed.
            OnAfterRemove += IN86Apuracao_OnAfterRemove;
        }

        /// <summary>
        /// Replaces the 4.10.2 list with the rows whose IN86ApuracaoId matches this ID; any unsaved
        /// line held in the old list is dropped, not merged.
        /// </summary>
        public void PreencherLinhasArquivoComplementarSaidaMercServNaoSujeitoICMS()
        {
            Arquivos_4_10_2_ComplementaresRegistrosSaidasMercServNaoSujeitosIcms = DBTaxOne.GetAll<
                Arquivo_4_10_2_RegistroComplementarSaidaMercServNaoSujeitoIcms>(
                ID, Arquivo_4_10_2_RegistroComplementarSaidaMercServNaoSujeitoIcms.FieldsName.IN86ApuracaoId);
        }

        /// <summary>
        /// Copia apuração para novo objeto
        /// </summary>
        /// <param name="apuracao"></param>
        public IN86Apuracao(IN86Apuracao apuracao)
            : this()
        {
            // Chaining to this() first wires the save and remove handlers, so the copy reacts to
            // add, update and remove like a fresh instance before CopyBy fills its values.
            CopyBy(apuracao);
        }

        /// <summary>
        /// Runs after the header is added or updated, so on an add ID already holds the key
        /// assigned by the insert. The order matters: lines get the parent ID, then every list is
        /// saved, then every line is marked Unchanged. If a SaveLines call throws, no line in any
        /// list is marked Unchanged.
        /// </summary>
        private void IN86Apuracao_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            // Stamps the parent key into every line before saving; without it, lines created
            // before the header's first insert would be saved with the key they had when created.
            Arquivos_4_2_1_FornecedoresEClientes.ForEach(c => { c.IN86ApuracaoId = ID; });
            Arquivos_4_3_5_MestreNotasFiscaisServicoEmitidasPJs.ForEach(c => { c.IN86ApuracaoId = ID; });

            Arquivos_4_9_1_CadastroDePessoasJuridicasEFisicas.ForEach(c => { c.IN86ApuracaoId = ID; });
            Arquivos_4_9_4_TabelaNaturezaOperacao.ForEach(c => { c.IN86ApuracaoId = ID; });
            Arquivos_4_9_5_TabelaMercadoriasServicos.ForEach(c => { c.IN86ApuracaoId = ID; });

            Arquivos_4_3_1_MestreMercadoriasServicosPJs.ForEach(c => { c.IN86ApuracaoId = ID; });
            Arquivos_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.ForEach(c => { c.IN86ApuracaoId = ID; });
            Arquivos_4_3_3_MestreMercadoriasServicosEntradasTerceiros.ForEach(c => { c.IN86ApuracaoId = ID; });

            Arquivos_4_10_1_ComplementaresRegistrosSaidasMercadoriasServicos.ForEach(x => { x.IN86ApuracaoId = ID; });
            Arquivos_4_10_2_ComplementaresRegistrosSaidasMercServNaoSujeitosIcms.ForEach(x => { x.IN86ApuracaoId = ID; });
            Arquivos_4_10_4_RegistroComplementarEntradaMercServEmitidasPropriaPJ.ForEach(x => { x.IN86ApuracaoId = ID; });
            Arquivos_4_10_5_ComplementaresEntradaMercServEmitidasTerceiros.ForEach(x => { x.IN86ApuracaoId = ID; });
            Arquivos_4_10_6_ComplementaresEntradaServNaoSujeitoIcms.ForEach(x => { x.IN86ApuracaoId = ID; });

            Arquivos_4_11_1_ComplementaresRegistrosSaidasMercadoriasServicos.ForEach(c => { c.IN86ApuracaoId = ID; });
            Arquivos_4_11_2_ComplementaresRegistrosSaidasServicosNaoSujeitosIcms.ForEach(x => { x.IN86ApuracaoId = ID; });
            Arquivos_4_11_3_ComplementaresRegistrosEntradasMercServEmitidasPropriaPJ.ForEach(x => { x.IN86ApuracaoId = ID; });
            Arquivos_4_11_4_ComplementaresRegistrosEntradasMercServEmitidasTerceiros.ForEach(x => { x.IN86ApuracaoId = ID; });
            Arquivos_4_11_5_ComplementaresRegistrosEntradasServNaoSujeitosIcms.ForEach(c => { c.IN86ApuracaoId = ID; });

            // Saves each list in turn; 4.2.1, 4.3.5 and the 4.9 tables go before the other 4.3
            // masters, an order that differs from the stamping loops above.
            SaveLines(Arquivos_4_2_1_FornecedoresEClientes);
            SaveLines(Arquivos_4_3_5_MestreNotasFiscaisServicoEmitidasPJs);
            SaveLines(Arquivos_4_9_1_CadastroDePessoasJuridicasEFisicas);
            SaveLines(Arquivos_4_9_4_TabelaNaturezaOperacao);
            SaveLines(Arquivos_4_9_5_TabelaMercadoriasServicos);
            SaveLines(Arquivos_4_3_1_MestreMercadoriasServicosPJs);
            SaveLines(Arquivos_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros);
            SaveLines(Arquivos_4_3_3_MestreMercadoriasServicosEntradasTerceiros);

            // 4.10 and 4.11 complementary lists are saved last, after all master and auxiliary
            // lists.
            SaveLines(Arquivos_4_10_1_ComplementaresRegistrosSaidasMercadoriasServicos);
            SaveLines(Arquivos_4_10_2_ComplementaresRegistrosSaidasMercServNaoSujeitosIcms);
            SaveLines(Arquivos_4_10_4_RegistroComplementarEntradaMercServEmitidasPropriaPJ);
            SaveLines(Arquivos_4_10_5_ComplementaresEntradaMercServEmitidasTerceiros);
            SaveLines(Arquivos_4_10_6_ComplementaresEntradaServNaoSujeitoIcms);

            SaveLines(Arquivos_4_11_1_ComplementaresRegistrosSaidasMercadoriasServicos);
            SaveLines(Arquivos_4_11_2_ComplementaresRegistrosSaidasServicosNaoSujeitosIcms);
            SaveLines(Arquivos_4_11_3_ComplementaresRegistrosEntradasMercServEmitidasPropriaPJ);
            SaveLines(Arquivos_4_11_4_ComplementaresRegistrosEntradasMercServEmitidasTerceiros);
            SaveLines(Arquivos_4_11_5_ComplementaresRegistrosEntradasServNaoSujeitosIcms);

            // Marks every line Unchanged only after all lists were saved; a second save of the
            // same instance then meets lines already flagged as persisted.
            Arquivos_4_2_1_FornecedoresEClientes.ForEach(c => { c.StateRecord = eState.Unchanged; });
            Arquivos_4_3_5_MestreNotasFiscaisServicoEmitidasPJs.ForEach(c => { c.StateRecord = eState.Unchanged; });
            Arquivos_4_9_1_CadastroDePessoasJuridicasEFisicas.ForEach(c => { c.StateRecord = eState.Unchanged; });
            Arquivos_4_9_4_TabelaNaturezaOperacao.ForEach(c => { c.StateRecord = eState.Unchanged; });
            Arquivos_4_9_5_TabelaMercadoriasServicos.ForEach(c => { c.StateRecord = eState.Unchanged; });
            Arquivos_4_3_1_MestreMercadoriasServicosPJs.ForEach(c => { c.StateRecord = eState.Unchanged; });
            Arquivos_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.ForEach(c => { c.StateRecord = eState.Unchanged; });
            Arquivos_4_3_3_MestreMercadoriasServicosEntradasTerceiros.ForEach(c => { c.StateRecord = eState.Unchanged; });
            Arquivos_4_10_1_ComplementaresRegistrosSaidasMercadoriasServicos.ForEach(c => { c.StateRecord = eState.Unchanged; });
            Arquivos_4_10_2_ComplementaresRegistrosSaidasMercServNaoSujeitosIcms.ForEach(x => { x.StateRecord = eState.Unchanged; });
            Arquivos_4_10_4_RegistroComplementarEntradaMercServEmitidasPropriaPJ.ForEach(c => { c.StateRecord = eState.Unchanged; });
            Arquivos_4_10_5_ComplementaresEntradaMercServEmitidasTerceiros.ForEach(c => { c.StateRecord = eState.Unchanged; });
            Arquivos_4_10_6_ComplementaresEntradaServNaoSujeitoIcms.ForEach(c => { c.StateRecord = eState.Unchanged; });
            Arquivos_4_11_1_ComplementaresRegistrosSaidasMercadoriasServicos.ForEach(c => { c.StateRecord = eState.Unchanged; });
            Arquivos_4_11_2_ComplementaresRegistrosSaidasServicosNaoSujeitosIcms.ForEach(x => { x.StateRecord = eState.Unchanged; });
            Arquivos_4_11_3_ComplementaresRegistrosEntradasMercServEmitidasPropriaPJ.ForEach(x => { x.StateRecord = eState.Unchanged; });
            Arquivos_4_11_4_ComplementaresRegistrosEntradasMercServEmitidasTerceiros.ForEach(x => { x.StateRecord = eState.Unchanged; });
            Arquivos_4_11_5_ComplementaresRegistrosEntradasServNaoSujeitosIcms.ForEach(c => { c.StateRecord = eState.Unchanged; });
        }

        /// <summary>
        /// Replaces the 4.10.1 list with this apuração's rows from DBTaxOne; no nested lines are
        /// loaded for them.
        /// </summary>
        public void PreencherLinhasArquivo_4_10_1_ComplementarRegistroSaidaMercServ()
        {
            Arquivos_4_10_1_ComplementaresRegistrosSaidasMercadoriasServicos = DBTaxOne.GetAll<
                Arquivo_4_10_1_RegistroComplementarSaidaMercadoriasServicos>(
                ID, Arquivo_4_10_1_RegistroComplementarSaidaMercadoriasServicos.FieldsName.IN86ApuracaoId);
        }

        /// <summary>
        /// Runs after the header row is removed. The lists are refreshed first, then Remove is
        /// called on every line of every list, so a removal that throws midway leaves the later
        /// lists' lines in place.
        /// </summary>
        private void IN86Apuracao_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            // Refreshes the lists from storage before deleting, so the loops below reach lines
            // saved earlier even when this instance never loaded them; without it only lines
            // already in memory would be removed.
            new IN86Servico(this).CarregarRegistrosSalvos();

            // Each line removes itself; the loops go list by list in 4.2, 4.3, 4.9, 4.10, 4.11
            // order.
            Arquivos_4_2_1_FornecedoresEClientes.ForEach(c => { c.Remove(); });

            Arquivos_4_3_1_MestreMercadoriasServicosPJs.ForEach(c => { c.Remove(); });
            Arquivos_4_3_3_MestreMercadoriasServicosEntradasTerceiros.ForEach(c => { c.Remove(); });
            Arquivos_4_3_5_MestreNotasFiscaisServicoEmitidasPJs.ForEach(c => { c.Remove(); });
            Arquivos_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.ForEach(c => { c.Remove(); });

            Arquivos_4_9_1_CadastroDePessoasJuridicasEFisicas.ForEach(c => { c.Remove(); });
            Arquivos_4_9_4_TabelaNaturezaOperacao.ForEach(c => { c.Remove(); });
            Arquivos_4_9_5_TabelaMercadoriasServicos.ForEach(c => { c.Remove(); });

            Arquivos_4_10_1_ComplementaresRegistrosSaidasMercadoriasServicos.ForEach(c => { c.Remove(); });
            Arquivos_4_10_2_ComplementaresRegistrosSaidasMercServNaoSujeitosIcms.ForEach(c => { c.Remove(); });
            Arquivos_4_10_4_RegistroComplementarEntradaMercServEmitidasPropriaPJ.ForEach(c => { c.Remove(); });
            Arquivos_4_10_5_ComplementaresEntradaMercServEmitidasTerceiros.ForEach(c => { c.Remove(); });
            Arquivos_4_10_6_ComplementaresEntradaServNaoSujeitoIcms.ForEach(c => { c.Remove(); });

            Arquivos_4_11_1_ComplementaresRegistrosSaidasMercadoriasServicos.ForEach(c => { c.Remove(); });
            Arquivos_4_11_2_ComplementaresRegistrosSaidasServicosNaoSujeitosIcms.ForEach(c => { c.Remove(); });
            Arquivos_4_11_3_ComplementaresRegistrosEntradasMercServEmitidasPropriaPJ.ForEach(c => { c.Remove(); });
            Arquivos_4_11_4_ComplementaresRegistrosEntradasMercServEmitidasTerceiros.ForEach(c => { c.Remove(); });
            Arquivos_4_11_5_ComplementaresRegistrosEntradasServNaoSujeitosIcms.ForEach(c => { c.Remove(); });
        }

        /// <summary>
        /// Replaces the 4.2.1 list with the rows whose IN86ApuracaoId column equals this ID.
        /// Example: for ID 7, only lines saved with IN86ApuracaoId 7 come back; unsaved lines in
        /// the old list are lost.
        /// </summary>
        public void PreencherLinhasArquivo_4_2_1_FornecedoresEClientes()
        {
            Arquivos_4_2_1_FornecedoresEClientes = DBTaxOne.GetAll<Arquivo_4_2_1_FornecedoresEClientes>(
                ID, Arquivo_4_2_1_FornecedoresEClientes.FieldsName.IN86ApuracaoId);
        }

        /// <summary>
        /// Two-level load: first the 4.3.5 master rows for this ID, then each master's own lines.
        /// </summary>
        public void PreencherLinhasArquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ()
        {
            Arquivos_4_3_5_MestreNotasFiscaisServicoEmitidasPJs = DBTaxOne.GetAll<Arquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ>(
                ID, Arquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ.FieldsName.IN86ApuracaoId);

            // Needed because GetAll returns only the master rows; without this call each master's
            // nested lines stay unloaded.
            Arquivos_4_3_5_MestreNotasFiscaisServicoEmitidasPJs.ForEach(a => { a.PreencherLinhas(); });
        }

        /// <summary>
        /// Loads the 4.3.1 masters for this ID, then lets each one fill its own lines.
        /// </summary>
        public void PreencherLinhasArquivo_4_3_1_MestreMercadoriasServicosPJ()
        {
            Arquivos_4_3_1_MestreMercadoriasServicosPJs = DBTaxOne.GetAll<Arquivo_4_3_1_MestreMercadoriasServicosPJ>(
                ID, Arquivo_4_3_1_MestreMercadoriasServicosPJ.FieldsName.IN86ApuracaoId);

            Arquivos_4_3_1_MestreMercadoriasServicosPJs.ForEach(c => { c.PreencherLinhas(); });
        }

        /// <summary>
        /// Replaces the 4.10.5 list with this apuração's rows; flat load.
        /// </summary>
        public void PreencherLinhasArquivo_4_10_5_ComplementarRegistroEntradaMercServEmitidasTerceiros()
        {
            Arquivos_4_10_5_ComplementaresEntradaMercServEmitidasTerceiros = DBTaxOne.GetAll<
                Arquivo_4_10_5_ComplementarEntradaMercServEmitidasTerceiros>(
                ID, Arquivo_4_10_5_ComplementarEntradaMercServEmitidasTerceiros.FieldsName.IN86ApuracaoId);
        }

        /// <summary>
        /// Replaces the 4.10.6 list with this apuração's rows; flat load.
        /// </summary>
        public void PreencherLinhasArquivo_4_10_6_ComplementarRegistroEntradaNaoSujeitoIcms()
        {
            Arquivos_4_10_6_ComplementaresEntradaServNaoSujeitoIcms = DBTaxOne.GetAll<
                Arquivo_4_10_6_ComplementarEntradaServNaoSujeitoIcms>(
                ID, Arquivo_4_10_6_ComplementarEntradaServNaoSujeitoIcms.FieldsName.IN86ApuracaoId);
        }

        /// <summary>
        /// Replaces the 4.10.4 list with this apuração's rows; flat load.
        /// </summary>
        public void PreencherLinhasArquivo_4_10_4_ComplementarEntradaMercServEmitidasPropriaPJ()
        {
            Arquivos_4_10_4_RegistroComplementarEntradaMercServEmitidasPropriaPJ = DBTaxOne.GetAll<
                Arquivo_4_10_4_RegistroComplementarEntradaMercServEmitidasPropriaPJ>(
                ID, Arquivo_4_10_4_RegistroComplementarEntradaMercServEmitidasPropriaPJ.FieldsName.IN86ApuracaoId);
        }

        /// <summary>
        /// Loads the 4.3.3 masters for this ID and then their nested lines, the same two-level
        /// pattern as 4.3.1.
        /// </summary>
        public void PreencherLinhasArquivo_4_3_3_MestresMercadoriasServicosEntradasTerceiros()
        {
            Arquivos_4_3_3_MestreMercadoriasServicosEntradasTerceiros = DBTaxOne.GetAll<
                Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros>(
                ID, Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros.FieldsName.IN86ApuracaoId);

            // Each master fills its own lines; a master with none still stays in the list.
            Arquivos_4_3_3_MestreMercadoriasServicosEntradasTerceiros.ForEach(c => { c.PreencherLinhas(); });
        }

        /// <summary>
        /// Same query and result as PreencherLinhasArquivoComplementarSaidaMercServNaoSujeitoICMS,
        /// but internal; PreencherLinhas calls this one.
        /// </summary>
        internal void PreencherLinhasArquivo_4_10_2_ComplementarRegistroSaidaMercServNaoSujeitoICMS()
        {
            Arquivos_4_10_2_ComplementaresRegistrosSaidasMercServNaoSujeitosIcms = DBTaxOne.GetAll<
                Arquivo_4_10_2_RegistroComplementarSaidaMercServNaoSujeitoIcms>(
                ID, Arquivo_4_10_2_RegistroComplementarSaidaMercServNaoSujeitoIcms.FieldsName.IN86ApuracaoId);
        }

        /// <summary>
        /// Loads the 4.3.8 masters for this ID, then each one's nested lines.
        /// </summary>
        public void PreencherLinhasArquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros()
        {
            Arquivos_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros = DBTaxOne.GetAll<Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros>(
                ID, Arquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.FieldsName.IN86ApuracaoId);

            Arquivos_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.ForEach(c => c.PreencherLinhas());
        }

        /// <summary>
        /// Replaces the 4.9.1 register list with this apuração's rows; flat load.
        /// </summary>
        public void PreencherLinhasArquivo_4_9_1_CadastroDePessoasJuridicasEFisicas()
        {
            Arquivos_4_9_1_CadastroDePessoasJuridicasEFisicas = DBTaxOne.GetAll<Arquivo_4_9_1_CadastroDePessoasJuridicasEFisicas>(
                ID, Arquivo_4_9_1_CadastroDePessoasJuridicasEFisicas.FieldsName.IN86ApuracaoId);
        }

        /// <summary>
        /// Replaces the 4.9.4 table list with this apuração's rows; flat load.
        /// </summary>
        public void PreencherLinhasArquivo_4_9_4_TabelaNaturezaOperacao()
        {
            Arquivos_4_9_4_TabelaNaturezaOperacao = DBTaxOne.GetAll<Arquivo_4_9_4_TabelaNaturezaOperacao>(
                ID, Arquivo_4_9_4_TabelaNaturezaOperacao.FieldsName.IN86ApuracaoId);
        }

        /// <summary>
        /// Replaces the 4.11.1 list with this apuração's rows; flat load.
        /// </summary>
        public void PreencherLinhasArquivos_4_11_1_ComplementaresRegistrosSaidasMercadoriasServicos()
        {
            Arquivos_4_11_1_ComplementaresRegistrosSaidasMercadoriasServicos = DBTaxOne.GetAll<
                Arquivo_4_11_1_ComplementarRegistroSaidaMercadoriasServicos>(
                ID, Arquivo_4_11_1_ComplementarRegistroSaidaMercadoriasServicos.FieldsName.IN86ApuracaoId);
        }

        /// <summary>
        /// Replaces the 4.9.5 table list with this apuração's rows; flat load.
        /// </summary>
        public void PreencherLinhasArquivo_4_9_5_TabelaMercadoriasServicos()
        {
            Arquivos_4_9_5_TabelaMercadoriasServicos = DBTaxOne.GetAll<Arquivo_4_9_5_TabelaMercadoriasServicos>(
                ID, Arquivo_4_9_5_TabelaMercadoriasServicos.FieldsName.IN86ApuracaoId);
        }

        /// <summary>
        /// Replaces the 4.11.2 list with this apuração's rows; flat load.
        /// </summary>
        public void PreencherLinhasArquivo_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosIcms()
        {
            Arquivos_4_11_2_ComplementaresRegistrosSaidasServicosNaoSujeitosIcms = DBTaxOne.GetAll<
                Arquivo_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosIcms>(
                ID, Arquivo_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosIcms.FieldsName.IN86ApuracaoId);
        }

        /// <summary>
        /// Replaces the 4.11.3 list with rows from DBTaxOne keyed by this ID; flat load.
        /// </summary>
        public void PreencherLinhasArquivo_4_11_3_ComplementarRegistroEntradaMercServEmitidasPropriaPJ()
        {
            Arquivos_4_11_3_ComplementaresRegistrosEntradasMercServEmitidasPropriaPJ = DBTaxOne.GetAll<
                Arquivo_4_11_3_ComplementarRegistroEntradaMercServEmitidasPropriaPJ>(
                ID, Arquivo_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosIcms.FieldsName.IN86ApuracaoId);
        }

        /// <summary>
        /// Replaces the 4.11.4 list with this apuração's rows; flat load.
        /// </summary>
        public void PreencherLinhasArquivo_4_11_4_ComplementarRegistroEntradaMercServEmitidasTerceiros()
        {
            Arquivos_4_11_4_ComplementaresRegistrosEntradasMercServEmitidasTerceiros = DBTaxOne.GetAll<
                Arquivo_4_11_4_ComplementarRegistroEntradaMercServEmitidasTerceiros>(
                ID, Arquivo_4_11_4_ComplementarRegistroEntradaMercServEmitidasTerceiros.FieldsName.IN86ApuracaoId);
        }

        /// <summary>
        /// Replaces the 4.11.5 list with this apuração's rows; flat load.
        /// </summary>
        public void PreencherLinhasArquivo_4_11_5_ComplementarRegistroEntradaServNaoSujeitoIcms()
        {
            Arquivos_4_11_5_ComplementaresRegistrosEntradasServNaoSujeitosIcms = DBTaxOne.GetAll<
                Arquivo_4_11_5_ComplementarRegistroEntradaServicosNaoSujeitosIcms>(
                ID, Arquivo_4_11_5_ComplementarRegistroEntradaServicosNaoSujeitosIcms.FieldsName.IN86ApuracaoId);
        }

        /// <summary>
        /// Preenche as linhas de todos os arquivos da apuração
        /// </summary>
        public void PreencherLinhas()
        {
            // Reloads all eighteen lists one after another, each replacing what was in memory;
            // calling it with unsaved lines in the lists discards them, so save first when those
            // lines must be kept.
            PreencherLinhasArquivo_4_2_1_FornecedoresEClientes();
            PreencherLinhasArquivo_4_3_1_MestreMercadoriasServicosPJ();
            PreencherLinhasArquivo_4_3_3_MestresMercadoriasServicosEntradasTerceiros();
            PreencherLinhasArquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ();
            PreencherLinhasArquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros();
            PreencherLinhasArquivo_4_9_1_CadastroDePessoasJuridicasEFisicas();
            PreencherLinhasArquivo_4_9_4_TabelaNaturezaOperacao();
            PreencherLinhasArquivo_4_9_5_TabelaMercadoriasServicos();
            PreencherLinhasArquivo_4_10_1_ComplementarRegistroSaidaMercServ();
            PreencherLinhasArquivo_4_10_2_ComplementarRegistroSaidaMercServNaoSujeitoICMS();
            PreencherLinhasArquivo_4_10_4_ComplementarEntradaMercServEmitidasPropriaPJ();
            PreencherLinhasArquivo_4_10_5_ComplementarRegistroEntradaMercServEmitidasTerceiros();
            PreencherLinhasArquivo_4_10_6_ComplementarRegistroEntradaNaoSujeitoIcms();
            PreencherLinhasArquivos_4_11_1_ComplementaresRegistrosSaidasMercadoriasServicos();
            PreencherLinhasArquivo_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosIcms();
            PreencherLinhasArquivo_4_11_3_ComplementarRegistroEntradaMercServEmitidasPropriaPJ();
            PreencherLinhasArquivo_4_11_4_ComplementarRegistroEntradaMercServEmitidasTerceiros();
            PreencherLinhasArquivo_4_11_5_ComplementarRegistroEntradaServNaoSujeitoIcms();
        }

        /// <summary>
        /// Parent key copied into every child line's IN86ApuracaoId on save and used as the filter
        /// value by every loader.
        /// </summary>
        public int ID
        {
            get => _ID.GetInt32();
            set => _ID.Value = value;
        }

        /// <summary>
        /// Reads and writes the entidade column through its field object.
        /// </summary>
        public int EntidadeId
        {
            get => _EntidadeId.GetInt32();
            set => _EntidadeId.Value = value;
        }

        /// <summary>
        /// Period start, stored in the _DataInicial field.
        /// </summary>
        public DateTime DataInicial
        {
            get => _DataInicial.GetDateTime();
            set => _DataInicial.Value = value;
        }

        public DateTime DataFinal
        {
            get => _DataFinal.GetDateTime();
            set => _DataFinal.Value = value;
        }

        /// <summary>
        /// Table name passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "IN86Apuracao";
        }

        /// <summary>
        /// Column names used to build the field objects above; they must match the table's columns.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
        }

        /// <summary>
        /// Labels passed with each field, used as the fields' descriptions.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "Código";
            public static readonly string EntidadeId = "Código Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
        }
    }
}
