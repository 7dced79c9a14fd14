/*
 * Maps an escrituração record with a date range onto the TableAdapter base and keeps its two child
 * lists, taken and provided service notes, in step with the database. The constructor hooks the
 * base's add, update and before-remove events. After an add or update, every child row stored
 * under this ID is deleted and the in-memory notes that are not Empty are reinserted with this ID.
 * Before a removal, the children are loaded from the database and deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Obberel.DI;

namespace GaldeZa.DI.DES_BH
{
    public class EscrituracaoDesBh : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string Descricao = "Descricao";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string Entidade = "Entidade";
            public static readonly string VersaoSistema = "VersaoSistema";
            public static readonly string TipoReconhecimentoCredito = "TipoReconhecimentoCredito";
            public static readonly string GerarNotasServicosPrestados = "GerarNotasServicosPrestados";
            public static readonly string InformarModelo28SomenteParaParceiroMEI = "InformarModelo28SomenteParaParceiroMEI";
        }

        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string Descricao = "Descrição";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string Entidade = "Entidade";
            public static readonly string VersaoSistema = "Versão do Sistema";
            public static readonly string TipoReconhecimentoCredito = "TipoReconhecimentoCredito";
            public static readonly string GerarNotasServicosPrestados = "Gerar Notas Servicos Prestados";
            public static readonly string InformarModelo28SomenteParaParceiroMEI = "Informar Modelo 28 Somente para Parceiro MEI";
        }

        /// <summary>
        /// These are child notes held in memory and written only by the after-save handler.
        /// LoadNotasDeServico replaces these list instances rather than filling them, so list
        /// references taken earlier go stale.
        /// </summary>
        public List<NotaDeServicoTomadoDesBh> NotasDeServicoTomado;
        public List<NotaDeServicoPrestadoDesBh> NotasDeServicoPrestado;

        /// <summary>
        /// Only ID uses the long overload, with DbType.Int32, 11, 0 and two true flags. The text
        /// columns pass just a number (60, 9 or 1), and the dates, Entidade and the two flags pass
        /// just a DbType.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, System.Data.DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 60);
        private TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, System.Data.DbType.DateTime);
        private TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, System.Data.DbType.DateTime);
        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, System.Data.DbType.Int32);
        private TableAdapterField m_VersaoSistema = new TableAdapterField(FieldsName.VersaoSistema, FieldsDescription.VersaoSistema, 9);
        private TableAdapterField m_TipoReconhecimentoCredito = new TableAdapterField(FieldsName.TipoReconhecimentoCredito, FieldsDescription.TipoReconhecimentoCredito, 1);
        private TableAdapterField m_GerarNotasServicosPrestados = new TableAdapterField(FieldsName.GerarNotasServicosPrestados, FieldsDescription.GerarNotasServicosPrestados, System.Data.DbType.Boolean);
        private TableAdapterField m_InformarModelo28SomenteParaParceiroMEI = new TableAdapterField(FieldsName.InformarModelo28SomenteParaParceiroMEI, FieldsDescription.InformarModelo28SomenteParaParceiroMEI, System.Data.DbType.Boolean);

        public EscrituracaoDesBh() : base("EscrituracaoDesBh", false)
        {
            NotasDeServicoTomado = new List<NotaDeServicoTomadoDesBh>();
            NotasDeServicoPrestado = new List<NotaDeServicoPrestadoDesBh>();
            // Add and update share one handler, so both paths delete and reinsert the children the
            // same way.
            this.OnAfterAdd += EscrituracaoDesBh_OnAfterSave;
            this.OnAfterUpdate += EscrituracaoDesBh_OnAfterSave;
            this.OnBeforeRemove += EscrituracaoDesBh_OnBeforeRemove;
        }

        /// <summary>
        /// Rewrites the children by deleting and then inserting. RemoverRegistrosDoBanco must run
        /// first because it reloads rows by EscrituracaoID; after the inserts it would fetch and
        /// delete the rows just written. Notes in state Empty are skipped, and every other note,
        /// whatever its state, is forced to Insert. For example, if 2 provided rows are stored and
        /// the provided list is empty, both rows are deleted and none are inserted.
        /// </summary>
        private void EscrituracaoDesBh_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            RemoverRegistrosDoBanco();
            var TomadosList = NotasDeServicoTomado.Where(c => c.StateRecord != eState.Empty).ToList();
            var PrestadosList = NotasDeServicoPrestado.Where(c => c.StateRecord != eState.Empty).ToList();
            TomadosList.ForEach(c => { c.StateRecord = eState.Insert; c.EscrituracaoID = this.ID; });
            PrestadosList.ForEach(c => { c.StateRecord = eState.Insert; c.EscrituracaoID = this.ID; });
            DBTaxOne.SaveLines(TomadosList);
            DBTaxOne.SaveLines(PrestadosList);
        }

        /// <summary>
        /// Deletes the freshly loaded database rows, not the in-memory lists, so stored notes
        /// already dropped from the lists are removed too. Provided notes go before taken ones.
        /// </summary>
        private void RemoverRegistrosDoBanco()
        {
            var TomadosDoBanco = ObterServicosTomado();
            var PrestadosDoBanco = ObterServicosPrestado();

            if (PrestadosDoBanco.Any())
            {
                PrestadosDoBanco.ForEach(c => c.Remove());
            }
            if (TomadosDoBanco.Any())
            {
                TomadosDoBanco.ForEach(c => c.Remove());
            }
        }

        /// <summary>
        /// LoadNotasDeServico overwrites both lists first, so unsaved in-memory notes are discarded
        /// and only stored rows are removed.
        /// </summary>
        private void EscrituracaoDesBh_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
            this.LoadNotasDeServico();
            NotasDeServicoTomado.ForEach(c => c.Remove());
            NotasDeServicoPrestado.ForEach(c => c.Remove());
        }

        public int ID { get => m_ID.GetInt32(); set => m_ID.Value = value; }
        public string Descricao { get => m_Descricao.GetString(); set => m_Descricao.Value = value; }
        public DateTime DataInicial { get => m_DataInicial.GetDateTime(); set => m_DataInicial.Value = value; }
        public DateTime DataFinal { get => m_DataFinal.GetDateTime(); set => m_DataFinal.Value = value; }
        public int Entidade { get => m_Entidade.GetInt32(); set => m_Entidade.Value = value; }
        public string VersaoSistema { get => m_VersaoSistema.GetString(); set => m_VersaoSistema.Value = value; }
        public string TipoReconhecimentoCredito { get => m_TipoReconhecimentoCredito.GetString(); set => m_TipoReconhecimentoCredito.Value = value; }
        public bool GerarNotasServicosPrestados { get => m_GerarNotasServicosPrestados.GetBool(); set => m_GerarNotasServicosPrestados.Value = value; }
        public bool InformarModelo28SomenteParaParceiroMEI { get => m_InformarModelo28SomenteParaParceiroMEI.GetBool(); set => m_InformarModelo28SomenteParaParceiroMEI.Value = value; }

        /// <summary>
        /// Unlike LoadNotasDeServico, this hands the record to the instance returned by
        /// ObterInstacia to fill the notes.
        /// </summary>
        public void ReloadNotasDeServico()
        {
            DesBhRepository.ObterInstacia().CarregaNotasDeServico(this);
        }

        public void LoadNotasDeServico()
        {
            NotasDeServicoTomado = ObterServicosTomado();
            NotasDeServicoPrestado = ObterServicosPrestado();
        }

        /// <summary>
        /// Fetches every provided note whose EscrituracaoID equals this.ID, the same filter
        /// ObterServicosTomado applies to taken notes.
        /// </summary>
        private List<NotaDeServicoPrestadoDesBh> ObterServicosPrestado()
        {
            return DBTaxOne.GetAll<NotaDeServicoPrestadoDesBh>(new KeyValuePair<string, object>(NotaDeServicoPrestadoDesBh.FieldsName.EscrituracaoID, this.ID));
        }

        private List<NotaDeServicoTomadoDesBh> ObterServicosTomado()
        {
            return DBTaxOne.GetAll<NotaDeServicoTomadoDesBh>(new KeyValuePair<string, object>(NotaDeServicoTomadoDesBh.FieldsName.EscrituracaoID, this.ID));
        }

        /// <summary>
        /// Marks this record and each note currently in the lists as None without touching the
        /// database.
        /// </summary>
        public void SetDataBaseMode()
        {
            this.StateRecord = eState.None;
            this.NotasDeServicoTomado.ForEach(c => c.StateRecord = eState.None);
            this.NotasDeServicoPrestado.ForEach(c => c.StateRecord = eState.None);
        }

        /// <summary>
        /// SetModifyState decides the state, and only Update leads to a write; a record in any
        /// other state is not saved by this method.
        /// </summary>
        public void SaveChanges()
        {
            this.SetModifyState();
            if(this.StateRecord == eState.Update)
            {
                this.Update();
            }
        }
    }
}
