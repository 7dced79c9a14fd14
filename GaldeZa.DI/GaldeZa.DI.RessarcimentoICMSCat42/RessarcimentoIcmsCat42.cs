/*
 * Maps a record of the RessarcimentoIcmsCat42 table and keeps three child lists
 * (RessarcimentoIcmsCat42Apuracao, RessarcimentoIcmsCat42RegistroSaldos and
 * RessarcimentoIcmsCat42ApuracaoHist rows) in step with it through TableAdapter events. Selecting
 * the record refills the lists from the database by its ID. Adding or updating it stamps every
 * child with that ID and saves the children through SaveLines. Removing it reloads the children
 * beforehand, then marks them deleted and saves them afterwards. The lists are state shared
 * between these handlers, so the remove path relies on the before-remove handler running ahead of
 * the after-remove one. Status and file-purpose ids are also exposed as enums that cast to and
 * from the stored integers.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using GaldeZa.Dominio;
using TaxOne.Infra;
using TaxOne.Tipos;

namespace GaldeZa.DI.RessarcimentoICMSCat42
{
    public class RessarcimentoIcmsCat42 : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string ID = nameof(ID);
            public static readonly string EntidadeId = nameof(EntidadeId);
            public static readonly string RessarcimentoStStatusId = nameof(RessarcimentoStStatusId);
            public static readonly string FinalidadeArquivoId = nameof(FinalidadeArquivoId);
            public static readonly string PeriodoId = nameof(PeriodoId);
            public static readonly string DataBuscaInicial = nameof(DataBuscaInicial);
            public static readonly string DataInicial = nameof(DataInicial);
            public static readonly string DataFinal = nameof(DataFinal);
            public static readonly string Usuario = nameof(Usuario);
            public static readonly string DataCriacao = nameof(DataCriacao);
            public static readonly string TotalRessarcimento = nameof(TotalRessarcimento);
            public static readonly string TotalComplemento = nameof(TotalComplemento);
            public static readonly string TotalICMSOperacao = nameof(TotalICMSOperacao);
            public static readonly string InventarioFiscalId = nameof(InventarioFiscalId);
            public static readonly string GerarParticipanteEntidade = nameof(GerarParticipanteEntidade);
        }

        /// <summary>
        /// Four captions here are nameof values, so those columns display their raw column name
        /// rather than a written caption.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string FinalidadeArquivoId = nameof(FinalidadeArquivoId);
            public static readonly string RessarcimentoStStatusId = "Status";
            public static readonly string PeriodoId = "Período";
            public static readonly string DataBuscaInicial = nameof(DataBuscaInicial);
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string Usuario = "Usuário";
            public static readonly string DataCriacao = "Data Criação";
            public static readonly string TotalRessarcimento = "Total Ressarcimento";
            public static readonly string TotalComplemento = "Total Complemento";
            public static readonly string TotalICMSOperacao = "Total ICMSOperacao";
            public static readonly string InventarioFiscalId = nameof(InventarioFiscalId);
            public static readonly string GerarParticipanteEntidade = nameof(GerarParticipanteEntidade);
        }

        /// <summary>
        /// ID is the only field given a length, a scale and two extra flags. The three totals share
        /// a Decimal declaration with 19 and 2, and Usuario is a string of length 50.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_FinalidadeArquivoId = new TableAdapterField(FieldsName.FinalidadeArquivoId, FieldsDescription.FinalidadeArquivoId, DbType.Int32);
        private TableAdapterField m_RessarcimentoStStatusId = new TableAdapterField(FieldsName.RessarcimentoStStatusId, FieldsDescription.RessarcimentoStStatusId, DbType.Int32);
        private TableAdapterField m_PeriodoId = new TableAdapterField(FieldsName.PeriodoId, FieldsDescription.PeriodoId, DbType.Int32);
        private TableAdapterField m_DataBuscaInicial = new TableAdapterField(FieldsName.DataBuscaInicial, FieldsDescription.DataBuscaInicial, DbType.DateTime);
        private TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, 50);
        private TableAdapterField m_DataCriacao = new TableAdapterField(FieldsName.DataCriacao, FieldsDescription.DataCriacao, DbType.DateTime);
        private TableAdapterField m_TotalRessarcimento = new TableAdapterField(FieldsName.TotalRessarcimento, FieldsDescription.TotalRessarcimento, DbType.Decimal, 19, 2);
        private TableAdapterField m_TotalComplemento = new TableAdapterField(FieldsName.TotalComplemento, FieldsDescription.TotalComplemento, DbType.Decimal, 19, 2);
        private TableAdapterField m_TotalICMSOperacao = new TableAdapterField(FieldsName.TotalICMSOperacao, FieldsDescription.TotalICMSOperacao, DbType.Decimal, 19, 2);
        private TableAdapterField m_InventarioFiscalId = new TableAdapterField(FieldsName.InventarioFiscalId, FieldsDescription.InventarioFiscalId, DbType.Int32);
        private TableAdapterField m_GerarParticipanteEntidade = new TableAdapterField(FieldsName.GerarParticipanteEntidade, FieldsDescription.GerarParticipanteEntidade, DbType.Boolean);

        /// <summary>
        /// The table name is passed as a literal rather than through a Definition struct, so
        /// renaming the table means changing this string.
        /// </summary>
        public RessarcimentoIcmsCat42() : base("RessarcimentoIcmsCat42", false)
        {
            // Seven handlers are wired to the base adapter's lifecycle events; the child-list
            // logic lives in the after-add, after-update, after-select and both remove handlers.
            OnBeforeAdd += RessarcimentoIcmsCat42_OnBeforeAdd;
            OnAfterAdd += RessarcimentoIcmsCat42_OnAfterAdd;
            OnAfterSelect += RessarcimentoIcmsCat42_OnAfterSelect;
            OnBeforeUpdate += RessarcimentoIcmsCat42_OnBeforeUpdate;
            OnAfterUpdate += RessarcimentoIcmsCat42_OnAfterUpdate;
            OnBeforeRemove += RessarcimentoIcmsCat42_OnBeforeRemove;
            OnAfterRemove += RessarcimentoIcmsCat42_OnAfterRemove;

            // The lists start empty rather than null, so the after-add and after-update handlers
            // can iterate them on a record that was never selected.
            RessarcimentoIcmsCat42DocumentoFiscalList = new List<RessarcimentoIcmsCat42Apuracao>();
            RessarcimentoIcmsCat42RegistroSaldosList = new List<RessarcimentoIcmsCat42RegistroSaldos>();
            RessarcimentoIcmsCat42ApuracaoHists = new List<RessarcimentoIcmsCat42ApuracaoHist>();
        }


        /// <summary>
        /// Runs after the record is removed. Each list was filled by the before-remove handler;
        /// every child is set to eState.Deleted and passed to SaveLines. The three lists are
        /// handled in the same order as everywhere else: Apuracao, RegistroSaldos, ApuracaoHist.
        /// </summary>
        private void RessarcimentoIcmsCat42_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            RessarcimentoIcmsCat42DocumentoFiscalList.SetState(eState.Deleted);
            SaveLines(RessarcimentoIcmsCat42DocumentoFiscalList);

            RessarcimentoIcmsCat42RegistroSaldosList.SetState(eState.Deleted);
            SaveLines(RessarcimentoIcmsCat42RegistroSaldosList);

            RessarcimentoIcmsCat42ApuracaoHists.SetState(eState.Deleted);
            SaveLines(RessarcimentoIcmsCat42ApuracaoHists);
        }

        /// <summary>
        /// Reloads the three child lists from the database, matching RessarcimentoIcmsCat42Id to
        /// this ID, and passes each one to SaveLines. This replaces whatever the lists held in
        /// memory, so the deletion in the after-remove handler acts on the stored children.
        /// </summary>
        private void RessarcimentoIcmsCat42_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
            RessarcimentoIcmsCat42DocumentoFiscalList = DBTaxOne.GetAll<RessarcimentoIcmsCat42Apuracao>(new KeyValuePair<string, object>(RessarcimentoIcmsCat42Apuracao.FieldsName.RessarcimentoIcmsCat42Id, ID));
            SaveLines(RessarcimentoIcmsCat42DocumentoFiscalList);

            RessarcimentoIcmsCat42RegistroSaldosList = DBTaxOne.GetAll<RessarcimentoIcmsCat42RegistroSaldos>(new KeyValuePair<string, object>(RessarcimentoIcmsCat42RegistroSaldos.FieldsName.RessarcimentoIcmsCat42Id, ID));
            SaveLines(RessarcimentoIcmsCat42RegistroSaldosList);

            RessarcimentoIcmsCat42ApuracaoHists = DBTaxOne.GetAll<RessarcimentoIcmsCat42ApuracaoHist>(new KeyValuePair<string, object>(RessarcimentoIcmsCat42ApuracaoHist.FieldsName.RessarcimentoIcmsCat42Id, ID));
            SaveLines(RessarcimentoIcmsCat42ApuracaoHists);
        }


        /// <summary>
        /// Same as the after-add handler: each child currently in memory, including any added after
        /// selection, gets this ID as its parent id before SaveLines stores it.
        /// </summary>
        private void RessarcimentoIcmsCat42_OnAfterUpdate(object sender, TableAdapterEventArgs e)
        {
            RessarcimentoIcmsCat42DocumentoFiscalList.ForEach(c => c.RessarcimentoIcmsCat42Id = ID);
            SaveLines(RessarcimentoIcmsCat42DocumentoFiscalList);

            RessarcimentoIcmsCat42RegistroSaldosList.ForEach(c => c.RessarcimentoIcmsCat42Id = ID);
            SaveLines(RessarcimentoIcmsCat42RegistroSaldosList);

            RessarcimentoIcmsCat42ApuracaoHists.ForEach(c => c.RessarcimentoIcmsCat42Id = ID);
            SaveLines(RessarcimentoIcmsCat42ApuracaoHists);
        }


        /// <summary>
        /// Replaces all three lists with the stored children whose RessarcimentoIcmsCat42Id equals
        /// this ID. If none exist, GetAll's result becomes the list, and anything added to the
        /// lists before selection is discarded.
        /// </summary>
        private void RessarcimentoIcmsCat42_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            RessarcimentoIcmsCat42DocumentoFiscalList = DBTaxOne.GetAll<RessarcimentoIcmsCat42Apuracao>(new KeyValuePair<string, object>(RessarcimentoIcmsCat42Apuracao.FieldsName.RessarcimentoIcmsCat42Id, ID));

            RessarcimentoIcmsCat42RegistroSaldosList = DBTaxOne.GetAll<RessarcimentoIcmsCat42RegistroSaldos>(new KeyValuePair<string, object>(RessarcimentoIcmsCat42RegistroSaldos.FieldsName.RessarcimentoIcmsCat42Id, ID));

            RessarcimentoIcmsCat42ApuracaoHists = DBTaxOne.GetAll<RessarcimentoIcmsCat42ApuracaoHist>(new KeyValuePair<string, object>(RessarcimentoIcmsCat42ApuracaoHist.FieldsName.RessarcimentoIcmsCat42Id, ID));
        }

        private void RessarcimentoIcmsCat42_OnBeforeUpdate(object sender, TableAdapterEventArgs e)
        {
        }

        /// <summary>
        /// Runs once the record has been added, so ID holds whatever value the record has at that
        /// point. Every child is stamped with that ID before SaveLines stores it. For example, with
        /// ID 15 each Apuracao, RegistroSaldos and ApuracaoHist row is saved with
        /// RessarcimentoIcmsCat42Id 15.
        /// </summary>
        private void RessarcimentoIcmsCat42_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            RessarcimentoIcmsCat42DocumentoFiscalList.ForEach(c => c.RessarcimentoIcmsCat42Id = ID);
            SaveLines(RessarcimentoIcmsCat42DocumentoFiscalList);

            RessarcimentoIcmsCat42RegistroSaldosList.ForEach(c => c.RessarcimentoIcmsCat42Id = ID);
            SaveLines(RessarcimentoIcmsCat42RegistroSaldosList);

            RessarcimentoIcmsCat42ApuracaoHists.ForEach(c => c.RessarcimentoIcmsCat42Id = ID);
            SaveLines(RessarcimentoIcmsCat42ApuracaoHists);
        }

        private void RessarcimentoIcmsCat42_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
        }

        private void ValidarRessarcimentoSt()
        {
            VerificaExisteRessarcimentoEntidadePeriodo();
        }

        /// <summary>
        /// Loads every RessarcimentoIcmsCat42 record and throws only if one has the same
        /// EntidadeId, DataInicial and DataFinal and the status Fechado. Records with the status
        /// Aberto or Cancelado for the same entity and period do not block. For example, entity 3
        /// with dates 01/01 to 31/01 fails only if a closed record with those exact dates exists;
        /// an overlapping but different range passes.
        /// </summary>
        private void VerificaExisteRessarcimentoEntidadePeriodo()
        {
            if (DBTaxOne.GetAll<RessarcimentoIcmsCat42>().Exists(c => c.EntidadeId == EntidadeId
                                                && c.DataInicial == DataInicial && c.DataFinal == DataFinal
                                                && c.RessarcimentoStStatusEnum == RessarcimentoICMSCat42StatusEnum.Fechado))
            {
                throw new Exception(string.Format("Já existe um Ressarcimento para esta entidade e período !"));
            }
        }

        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        public int RessarcimentoStStatusId
        {
            get { return m_RessarcimentoStStatusId.GetInt32(); }
            set { m_RessarcimentoStStatusId.Value = value; }
        }
        /// <summary>
        /// Casts the stored integer straight to the enum without a range check, so an id with no
        /// matching member gives an enum value that is not defined. The setter stores the member's
        /// integer through To&lt;int&gt;().
        /// </summary>
        public RessarcimentoICMSCat42StatusEnum RessarcimentoStStatusEnum
        {
            get { return (RessarcimentoICMSCat42StatusEnum)RessarcimentoStStatusId; }
            set { RessarcimentoStStatusId = value.To<int>(); }
        }
        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        public int FinalidadeArquivoId
        {
            get { return m_FinalidadeArquivoId.GetInt32(); }
            set { m_FinalidadeArquivoId.Value = value; }

        }
        /// <summary>
        /// Works like RessarcimentoStStatusEnum but over FinalidadeArquivoId and
        /// RessarcimentoICMSCat42FinalidadeEnum, with the same unchecked cast.
        /// </summary>
        public RessarcimentoICMSCat42FinalidadeEnum ressarcimentoStFinalidadeEnum
        {
            get { return (RessarcimentoICMSCat42FinalidadeEnum)FinalidadeArquivoId; }
            set { FinalidadeArquivoId = value.To<int>(); }
        }

        public int PeriodoId
        {
            get { return m_PeriodoId.GetInt32(); }
            set { m_PeriodoId.Value = value; }
        }

        /// <summary>
        /// DataBuscaInicial is stored separately from DataInicial; the existence check above
        /// compares only DataInicial and DataFinal.
        /// </summary>
        public DateTime DataBuscaInicial
        {
            get { return m_DataBuscaInicial.GetDateTime(); }
            set { m_DataBuscaInicial.Value = value; }
        }

        public DateTime DataInicial
        {
            get { return m_DataInicial.GetDateTime(); }
            set { m_DataInicial.Value = value; }
        }

        public DateTime DataFinal
        {
            get { return m_DataFinal.GetDateTime(); }
            set { m_DataFinal.Value = value; }
        }

        public string Usuario
        {
            get { return m_Usuario.GetString(); }
            set { m_Usuario.Value = value; }
        }

        public DateTime DataCriacao
        {
            get { return m_DataCriacao.GetDateTime(); }
            set { m_DataCriacao.Value = value; }
        }

        public decimal TotalRessarcimento
        {
            get { return m_TotalRessarcimento.GetDecimal(); }
            set { m_TotalRessarcimento.Value = value; }
        }

        public decimal TotalComplemento
        {
            get { return m_TotalComplemento.GetDecimal(); }
            set { m_TotalComplemento.Value = value; }
        }

        public decimal TotalICMSOperacao
        {
            get { return m_TotalICMSOperacao.GetDecimal(); }
            set { m_TotalICMSOperacao.Value = value; }
        }

        public int InventarioFiscalId
        {
            get { return m_InventarioFiscalId.GetInt32(); }
            set { m_InventarioFiscalId.Value = value; }
        }

        public bool GerarParticipanteEntidade
        {
            get { return m_GerarParticipanteEntidade.GetBoolean(); }
            set { m_GerarParticipanteEntidade.Value = value; }
        }

        /// <summary>
        /// Despite its name, this list holds RessarcimentoIcmsCat42Apuracao rows. All three setters
        /// are public, and setting one to null makes the ForEach calls in the after-add and
        /// after-update handlers throw.
        /// </summary>
        public List<RessarcimentoIcmsCat42Apuracao> RessarcimentoIcmsCat42DocumentoFiscalList { get; set; }
        public List<RessarcimentoIcmsCat42RegistroSaldos> RessarcimentoIcmsCat42RegistroSaldosList { get; set; }
        public List<RessarcimentoIcmsCat42ApuracaoHist> RessarcimentoIcmsCat42ApuracaoHists { get; set; }
    }
}
