/*
 * Maps one row of the DeclaracaoDebitoCreditoSetting table through TableAdapter fields and keeps
 * five child lists in memory beside it. Handlers wired in the constructor run after base
 * operations. After a select they reload the lists. After an add or update they stamp the parent
 * Id on the monthly and quarterly movement rows and save them. After a remove they mark every list
 * deleted and save it. The suspension lists are derived from the movement list, and the
 * suspended-debit list from the suspension list, so load order matters. Validar checks only the
 * entity and the two dates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Obberel.DI;
using GaldeZa.DI.DCTF.Settings.enums;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DCTF.Settings
{
    public class DeclaracaoDebitoCreditoSetting : TableAdapter
    {
        /// <summary>
        /// Passes the table name from Definition to the base adapter. The three lists created here
        /// start empty, so the add and remove handlers can iterate them before any load.
        /// ListasSuspensoes and ListasDebitosSuspensos are not created here and stay null until
        /// loaded or assigned by a caller.
        /// </summary>
        public DeclaracaoDebitoCreditoSetting() : base(Definition.TableName, false)
        {
            MovDctfRegistros = new List<MovDctfRegistro>();
            MovDctfRegistrosTrim = new List<MovDctfRegistroTrim>();
            ListaEventosEspeciais = new List<EventosEspeciais>();
            OnAfterRemove += DeclaracaoDebitoCreditoSetting_OnAfterRemove;
            OnAfterSelect += DeclaracaoDebitoCreditoSetting_OnAfterSelect;
            OnAfterAdd += DeclaracaoDebitoCreditoSetting_OnAfterAdd;
            // Update reuses the add handler, so every update re-stamps and re-saves both movement
            // lists. It does not touch events, suspensions or suspended debits.
            OnAfterUpdate += DeclaracaoDebitoCreditoSetting_OnAfterAdd;
        }

        /// <summary>
        /// Runs after the base insert or update, when Id holds the parent key. Each monthly and
        /// quarterly row gets DctfId = Id before its SaveLines call, so child rows added in memory
        /// point at this parent once saved. Only these two lists are written here.
        /// </summary>
        private void DeclaracaoDebitoCreditoSetting_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            this.MovDctfRegistros.ForEach(c =>
            {
                c.DctfId = Id;
            });

            this.SaveLines(MovDctfRegistros);

            this.MovDctfRegistrosTrim.ForEach(c =>
            {
                c.DctfId = Id;
            });

            this.SaveLines(MovDctfRegistrosTrim);
        }

        /// <summary>
        /// The order is required. LoadListasSuspensoes queries once per row of MovDctfRegistros,
        /// and LoadListasDebitosSuspensos queries once per row of ListasSuspensoes. Swapping the
        /// calls would build the derived lists from stale or null data.
        /// </summary>
        private void DeclaracaoDebitoCreditoSetting_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            this.LoadMovimento();
            this.LoadMovimentoTrim();
            this.LoadEventosEspeciais();
            this.LoadListasSuspensoes();
            this.LoadListasDebitosSuspensos();
        }

        /// <summary>
        /// For each list, an empty in-memory list is first loaded from storage by Id, so rows that
        /// were never selected are still found and deleted. Then every item is marked Deletado and
        /// SaveLines writes it. If storage also has no rows, the load returns nothing and the save
        /// has nothing to delete.
        /// </summary>
        private void DeclaracaoDebitoCreditoSetting_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            if (MovDctfRegistros.IsEmpty()) LoadMovimento();

            MovDctfRegistros.SetState(eState.Deletado);
            SaveLines(MovDctfRegistros);

            if (MovDctfRegistrosTrim.IsEmpty()) LoadMovimentoTrim();

            MovDctfRegistrosTrim.SetState(eState.Deletado);
            SaveLines(MovDctfRegistrosTrim);

            if (ListaEventosEspeciais.IsEmpty()) LoadEventosEspeciais();

            ListaEventosEspeciais.SetState(eState.Deletado);
            SaveLines(ListaEventosEspeciais);

            // By this point MovDctfRegistros holds the movement rows, loaded at the first step if
            // needed. Marking them Deletado does not clear them, so their Ids can still drive the
            // suspension lookup.
            if (ListasSuspensoes.IsEmpty()) LoadListasSuspensoes();

            ListasSuspensoes.SetState(eState.Deletado);
            SaveLines(ListasSuspensoes);

            // Works the same way one level down, using the suspensions gathered just above.
            if (ListasDebitosSuspensos.IsEmpty()) LoadListasDebitosSuspensos();

            ListasDebitosSuspensos.SetState(eState.Deletado);
            SaveLines(ListasDebitosSuspensos);
        }


        /// <summary>
        /// Replaces the whole list with every MovDctfRegistro whose DctfId equals Id. Any unsaved
        /// rows or edits held in the previous list are dropped.
        /// </summary>
        public void LoadMovimento()
        {
            MovDctfRegistros = DBGaldeZa.GetAll<MovDctfRegistro>(new[] { new KeyValuePair<string, object>(MovDctfRegistro.FieldsName.DctfId, Id) });
        }

        public void LoadMovimentoTrim()
        {
            // Same as LoadMovimento but for the quarterly rows, matched on their own DctfId
            // column.
            MovDctfRegistrosTrim = DBGaldeZa.GetAll<MovDctfRegistroTrim>(new[] { new KeyValuePair<string, object>(MovDctfRegistroTrim.FieldsName.DctfId, Id) });
        }

        public void LoadEventosEspeciais()
        {
            // Matches event rows on the IdDebitoSetting column, not on DctfId.
            ListaEventosEspeciais = DBGaldeZa.GetAll<EventosEspeciais>(new[] { new KeyValuePair<string, object>(EventosEspeciais.FieldsName.IdDebitoSetting, Id) });
        }

        /// <summary>
        /// Issues one query per movement row and flattens the results. For example, three debits
        /// with 2, 0 and 1 suspensions give three queries and a list of 3 rows. An empty
        /// MovDctfRegistros gives an empty list with no queries.
        /// </summary>
        public void LoadListasSuspensoes()
        {
            ListasSuspensoes = MovDctfRegistros.SelectMany(debito => DBGaldeZa.GetAll<ListaSuspensoes>(
                new[] { new KeyValuePair<string, object>(ListaSuspensoes.FieldsName.DebitoId, debito.Id) })).ToList();
        }

        /// <summary>
        /// Issues one query per suspension, keyed on IdSuspensao, and flattens the results. The
        /// list must already be filled, as the select handler ensures.
        /// </summary>
        public void LoadListasDebitosSuspensos()
        {
            ListasDebitosSuspensos = ListasSuspensoes.SelectMany(suspensao => DBGaldeZa.GetAll<ListaDebitosSuspensos>(
                new[] { new KeyValuePair<string, object>(ListaDebitosSuspensos.FieldsName.IdSuspensao, suspensao.Id) })).ToList();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the handlers are wired and the lists
        /// created, and then copies field values from setting through the base CopyBy.
        /// </summary>
        public DeclaracaoDebitoCreditoSetting(DeclaracaoDebitoCreditoSetting setting) : this() => base.CopyBy(setting);

        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);

        /// <summary>
        /// Backed by an Int32 column. It is read by the add handler and by every loader as the
        /// foreign key for child rows.
        /// </summary>
        public int Id { get => m_Id.GetInt32(); set => m_Id.Value = value; }

        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);

        public int EntidadeId { get => m_EntidadeId.GetInt32(); set => m_EntidadeId.Value = value; }

        private TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);

        public DateTime DataInicial { get => m_DataInicial.GetDateTime(); set => m_DataInicial.Value = value; }

        private TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);

        public DateTime DataFinal { get => m_DataFinal.GetDateTime(); set => m_DataFinal.Value = value; }

        /// <summary>
        /// Free-text column limited to 2000 characters.
        /// </summary>
        private TableAdapterField m_DadosEscrituracao = new TableAdapterField(FieldsName.DadosEscrituracao, FieldsDescription.DadosEscrituracao, 2000);

        public string DadosEscrituracao { get => m_DadosEscrituracao.GetString(); set => m_DadosEscrituracao.Value = value; }

        /// <summary>
        /// Text column limited to 20 characters.
        /// </summary>
        private TableAdapterField m_NumeroRecibo = new TableAdapterField(FieldsName.NumeroRecibo, FieldsDescription.NumeroRecibo, 20);

        public string NumeroRecibo { get => m_NumeroRecibo.GetString(); set => m_NumeroRecibo.Value = value; }

        private TableAdapterField m_SituacaoId = new TableAdapterField(FieldsName.SituacaoId, FieldsDescription.SituacaoId, DbType.Int16);

        /// <summary>
        /// Stored as Int16 but exposed as int. The getter widens the stored value, and the setter
        /// assigns the int straight to the field.
        /// </summary>
        public int SituacaoId { get => m_SituacaoId.GetInt16(); set => m_SituacaoId.Value = value; }

        /// <summary>
        /// Casts the stored number to the enum. A number with no matching member yields an unnamed
        /// enum value, not an error. The setter converts back through To&lt;int&gt;. The same
        /// pairing of an Int16 id and an enum view repeats for each field down to
        /// EventosEspeciaisEnum.
        /// </summary>
        public SituacaoDctfEnum SituacaoDctfEnum { get => (SituacaoDctfEnum)SituacaoId; set => SituacaoId = value.To<int>(); }

        private TableAdapterField m_QualificacaoPessoaJuridicaId = new TableAdapterField(FieldsName.QualificacaoPessoaJuridicaId, FieldsDescription.QualificacaoPessoaJuridicaId, DbType.Int16);

        public int QualificacaoPessoaJuridicaId { get => m_QualificacaoPessoaJuridicaId.GetInt16(); set => m_QualificacaoPessoaJuridicaId.Value = value; }

        public QualificacaoPessoaJuridicaDctfEnum QualificacaoPessoaJuridicaDctfEnum { get => (QualificacaoPessoaJuridicaDctfEnum)QualificacaoPessoaJuridicaId; set => QualificacaoPessoaJuridicaId = value.To<int>(); }

        private TableAdapterField m_QualificacaoPessoaJuridicaMitId = new TableAdapterField(FieldsName.QualificacaoPessoaJuridicaMitId, FieldsDescription.QualificacaoPessoaJuridicaMitId, DbType.Int16);

        public int QualificacaoPessoaJuridicaMitId { get => m_QualificacaoPessoaJuridicaMitId.GetInt16(); set => m_QualificacaoPessoaJuridicaMitId.Value = value; }

        public QualificacaoPessoaJuridicaMITEnum QualificacaoPessoaJuridicaMITEnum { get => (QualificacaoPessoaJuridicaMITEnum)QualificacaoPessoaJuridicaMitId; set => QualificacaoPessoaJuridicaMitId = value.To<int>(); }

        private TableAdapterField m_FormaTributacaoLucroId = new TableAdapterField(FieldsName.FormaTributacaoLucroId, FieldsDescription.FormaTributacaoLucroId, DbType.Int16);

        public int FormaTributacaoLucroId { get => m_FormaTributacaoLucroId.GetInt16(); set => m_FormaTributacaoLucroId.Value = value; }

        public FormaTributacaoLucroDctfEnum FormaTributacaoLucroDctfEnum { get => (FormaTributacaoLucroDctfEnum)FormaTributacaoLucroId; set => FormaTributacaoLucroId = value.To<int>(); }

        private TableAdapterField m_FormaTributacaoMitId = new TableAdapterField(FieldsName.FormaTributacaoMitId, FieldsDescription.FormaTributacaoMitId, DbType.Int16);

        public int FormaTributacaoMitId { get => m_FormaTributacaoMitId.GetInt16(); set => m_FormaTributacaoMitId.Value = value; }

        public FormaTributacaoMITEnum FormaTributacaoMITEnum { get => (FormaTributacaoMITEnum)FormaTributacaoMitId; set => FormaTributacaoMitId = value.To<int>(); }

        private TableAdapterField m_SituacaoPessoaJuridicaId = new TableAdapterField(FieldsName.SituacaoPessoaJuridicaId, FieldsDescription.SituacaoPessoaJuridicaId, DbType.Int16);

        public int SituacaoPessoaJuridicaId { get => m_SituacaoPessoaJuridicaId.GetInt16(); set => m_SituacaoPessoaJuridicaId.Value = value; }

        public SituacaoPessoaJuridicaDctfEnum SituacaoPessoaJuridicaDctfEnum { get => (SituacaoPessoaJuridicaDctfEnum)SituacaoPessoaJuridicaId; set => SituacaoPessoaJuridicaId = value.To<int>(); }

        private TableAdapterField m_AnoCalendario2014Id = new TableAdapterField(FieldsName.AnoCalendario2014Id, FieldsDescription.AnoCalendario2014Id, DbType.Int16);

        public int AnoCalendario2014Id { get => m_AnoCalendario2014Id.GetInt16(); set => m_AnoCalendario2014Id.Value = value; }

        public AnoCalendario2014DctfEnum AnoCalendario2014DctfEnum { get => (AnoCalendario2014DctfEnum)AnoCalendario2014Id; set => AnoCalendario2014Id = value.To<int>(); }

        private TableAdapterField m_CriterioReconhecimentoId = new TableAdapterField(FieldsName.CriterioReconhecimentoId, FieldsDescription.CriterioReconhecimentoId, DbType.Int16);

        public int CriterioReconhecimentoId { get => m_CriterioReconhecimentoId.GetInt16(); set => m_CriterioReconhecimentoId.Value = value; }

        public CriterioReconhecimentoDctfEnum CriterioReconhecimentoDctfEnum { get => (CriterioReconhecimentoDctfEnum)CriterioReconhecimentoId; set => CriterioReconhecimentoId = value.To<int>(); }

        private TableAdapterField m_RegimeApuracaoId = new TableAdapterField(FieldsName.RegimeApuracaoId, FieldsDescription.RegimeApuracaoId, DbType.Int16);

        public int RegimeApuracaoId { get => m_RegimeApuracaoId.GetInt16(); set => m_RegimeApuracaoId.Value = value; }

        public RegimeApuracaoDctfEnum RegimeApuracaoDctfEnum { get => (RegimeApuracaoDctfEnum)RegimeApuracaoId; set => RegimeApuracaoId = value.To<int>(); }

        private TableAdapterField m_OptanteSimplesNacional = new TableAdapterField(FieldsName.OptanteSimplesNacional, FieldsDescription.OptanteSimplesNacional, DbType.Boolean);

        /// <summary>
        /// Boolean columns read through GetBoolean. This and the next four flags have no enum view.
        /// </summary>
        public bool OptanteSimplesNacional { get => m_OptanteSimplesNacional.GetBoolean(); set => m_OptanteSimplesNacional.Value = value; }

        private TableAdapterField m_SuspencaoMes = new TableAdapterField(FieldsName.SuspencaoMes, FieldsDescription.SuspencaoMes, DbType.Boolean);

        public bool SuspencaoMes { get => m_SuspencaoMes.GetBoolean(); set => m_SuspencaoMes.Value = value; }

        private TableAdapterField m_DebitoScp = new TableAdapterField(FieldsName.DebitoScp, FieldsDescription.DebitoScp, DbType.Boolean);

        public bool DebitoScp { get => m_DebitoScp.GetBoolean(); set => m_DebitoScp.Value = value; }

        private TableAdapterField m_OptantePeloCprb = new TableAdapterField(FieldsName.OptantePeloCprb, FieldsDescription.OptantePeloCprb, DbType.Boolean);

        public bool OptantePeloCprb { get => m_OptantePeloCprb.GetBoolean(); set => m_OptantePeloCprb.Value = value; }

        private TableAdapterField m_Retificadora = new TableAdapterField(FieldsName.Retificadora, FieldsDescription.Retificadora, DbType.Boolean);

        public bool Retificadora { get => m_Retificadora.GetBoolean(); set => m_Retificadora.Value = value; }

        private TableAdapterField m_PeriodoSemMovimentacaoId = new TableAdapterField(FieldsName.PeriodoSemMovimentacaoId, FieldsDescription.PeriodoSemMovimentacaoId, DbType.Int16);

        public int PeriodoSemMovimentacaoId { get => m_PeriodoSemMovimentacaoId.GetInt16(); set => m_PeriodoSemMovimentacaoId.Value = value; }

        public PeriodoSemMovimentacaoEnum PeriodoSemMovimentacaoEnum { get => (PeriodoSemMovimentacaoEnum)PeriodoSemMovimentacaoId; set => PeriodoSemMovimentacaoId = value.To<int>(); }

        private TableAdapterField m_EventosEspeciaisId = new TableAdapterField(FieldsName.EventosEspeciaisId, FieldsDescription.EventosEspeciaisId, DbType.Int16);

        /// <summary>
        /// This single code column lives on the parent row. ListaEventosEspeciais holds separate
        /// child rows in their own table.
        /// </summary>
        public int EventosEspeciaisId { get => m_EventosEspeciaisId.GetInt16(); set => m_EventosEspeciaisId.Value = value; }

        public EventosEspeciaisEnum EventosEspeciaisEnum { get => (EventosEspeciaisEnum)EventosEspeciaisId; set => EventosEspeciaisId = value.To<int>(); }

        /// <summary>
        /// In-memory child rows, not columns of this table. They are replaced wholesale by
        /// LoadMovimento and written by the add, update and remove handlers.
        /// </summary>
        public List<MovDctfRegistro> MovDctfRegistros { get; set; }

        public List<MovDctfRegistroTrim> MovDctfRegistrosTrim { get; set; }

        public List<EventosEspeciais> ListaEventosEspeciais { get; set; }

        /// <summary>
        /// Derived from MovDctfRegistros by LoadListasSuspensoes. It is written only by the remove
        /// handler.
        /// </summary>
        public List<ListaSuspensoes> ListasSuspensoes { get; set; }

        /// <summary>
        /// Derived from ListasSuspensoes by LoadListasDebitosSuspensos. It is written only by the
        /// remove handler.
        /// </summary>
        public List<ListaDebitosSuspensos> ListasDebitosSuspensos { get; set; }

        /// <summary>
        /// Returns false when either date still equals DateTime.MinValue, the default DateTime. For
        /// example, DataInicial set and DataFinal left at MinValue gives false.
        /// </summary>
        public bool ValidateDate()
        {
            if (DataInicial == DateTime.MinValue || DataFinal == DateTime.MinValue)
                return false;

            return true;
        }

        public void Validar()
        {
            // EntidadeId is compared with the decimal literal 0m through implicit conversion, and
            // zero is treated as no entity. The entity is checked before the dates, so if both are
            // missing only the entity message is thrown.
            if (EntidadeId == 0m)
                throw new Exception("Informe a Entidade em dados iniciais!");

            if (!ValidateDate())
                throw new Exception("É necessário informar a data em dados iniciais!");

        }

        public struct Definition
        {
            /// <summary>
            /// Passed to the base constructor as the table this adapter reads and writes.
            /// </summary>
            public static readonly string TableName = "DeclaracaoDebitoCreditoSetting";
        }

        /// <summary>
        /// Column names given to each TableAdapterField above. Child loaders use their own types'
        /// FieldsName instead.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = @"Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string DadosEscrituracao = "DadosEscrituracao";
            public static readonly string NumeroRecibo = "NumeroRecibo";
            public static readonly string SituacaoId = "SituacaoId";
            public static readonly string QualificacaoPessoaJuridicaId = "QualificacaoPessoaJuridicaId";
            public static readonly string QualificacaoPessoaJuridicaMitId = "QualificacaoPessoaJuridicaMitId";
            public static readonly string FormaTributacaoLucroId = "FormaTributacaoLucroId";
            public static readonly string FormaTributacaoMitId = "FormaTributacaoMitId";
            public static readonly string SituacaoPessoaJuridicaId = "SituacaoPessoaJuridicaId";
            public static readonly string AnoCalendario2014Id = "AnoCalendario2014Id";
            public static readonly string CriterioReconhecimentoId = "CriterioReconhecimentoId";
            public static readonly string RegimeApuracaoId = "RegimeApuracaoId";
            public static readonly string OptanteSimplesNacional = "OptanteSimplesNacional";
            public static readonly string SuspencaoMes = "SuspencaoMes";
            public static readonly string DebitoScp = "DebitoScp";
            public static readonly string OptantePeloCprb = "OptantePeloCprb";
            public static readonly string Retificadora = "Retificadora";
            public static readonly string PeriodoSemMovimentacaoId = "PeriodoSemMovimentacaoId";
            public static readonly string EventosEspeciaisId = "EventosEspeciaisId";
        }

        /// <summary>
        /// Display labels given to each TableAdapterField alongside the column name.
        /// </summary>
        public struct FieldsDescription
        {
            //Dados do Sistema
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";

            public static readonly string DadosEscrituracao = "Dados da Escrituração";
            public static readonly string NumeroRecibo = "Número do Recibo de entrega da DCTF a ser retificada";
            public static readonly string SituacaoId = "Situação";
            public static readonly string QualificacaoPessoaJuridicaId = "Qualificação da Pessoa Jurídica";
            /// <summary>
            /// Same label as QualificacaoPessoaJuridicaId, so the two fields cannot be told apart
            /// by label alone.
            /// </summary>
            public static readonly string QualificacaoPessoaJuridicaMitId = "Qualificação da Pessoa Jurídica";
            public static readonly string FormaTributacaoLucroId = "Forma de Tributação do Lucro";
            /// <summary>
            /// Same label as FormaTributacaoLucroId, so the two fields cannot be told apart by
            /// label alone.
            /// </summary>
            public static readonly string FormaTributacaoMitId = "Forma de Tributação do Lucro";
            public static readonly string SituacaoPessoaJuridicaId = "Situação da PJ no mês da declaração";
            public static readonly string AnoCalendario2014Id = "Opções referentes à Lei 12.973/2014 para o ano-calendário de 2014";
            public static readonly string CriterioReconhecimentoId = "Critério de Reconhecimento das Variações Monetárias";
            public static readonly string RegimeApuracaoId = "Regime de Apuração";
            public static readonly string OptanteSimplesNacional = "Empresa optante pelo Simples Nacional";
            public static readonly string SuspencaoMes = "PJ levantou Balanço/Balancete de Suspenção no Mês";
            public static readonly string DebitoScp = "PJ com débitos de SCP a serem declarados";
            public static readonly string OptantePeloCprb = "PJ optante pela CPRB";
            public static readonly string Retificadora = "Retificadora";
            public static readonly string PeriodoSemMovimentacaoId = "Período sem movimentação";
            public static readonly string EventosEspeciaisId = "Eventos especiais";
        }
    }
}
