/*
 * Maps an ApuracaoPeriodoSt header row tied to an assessment period and an entity, with an
 * obligation code and due date, and keeps its ApuracaoPeriodoStUf lines in StUfsList. Constructor
 * hooks keep header and lines in step. A select reloads the lines. An add or update first requires
 * a period, then writes the lines with the header's ID. A remove deletes the loaded lines after
 * the header.
 */
using System;
using System.Collections.Generic;
using Obberel.DI;
using TaxOne.Infra;

namespace GaldeZa.DI.Apuracao
{
    public class ApuracaoPeriodoSt : TableAdapter
    {
        public ApuracaoPeriodoSt()
            : base(Definition.TableName)
        {
            // Starts with an empty list, so the save and remove hooks can work on a new record
            // that was never selected.
            StUfsList = new List<ApuracaoPeriodoStUf>();

            OnAfterRemove += ApuracaoPeriodoSt_OnAfterRemove;
            OnAfterSelect += ApuracaoPeriodoSt_OnAfterSelect;
            OnAfterAdd += ApuracaoPeriodoSt_OnAfterSave;
            OnAfterUpdate += ApuracaoPeriodoSt_OnAfterSave;
            OnBeforeAdd += ApuracaoPeriodoSt_OnBeforeSave;
            OnBeforeUpdate += ApuracaoPeriodoSt_OnBeforeSave;
        }

        private void ApuracaoPeriodoSt_OnBeforeSave(object Sender, TableAdapterEventArgs e)
        {
            // Blocks both inserts and updates while no period is set, with 0 meaning unset.
            if (PeriodoApuracaoId.Equals(0))
                throw new Exception("Favor Selecionar o Período de Apuração.");
        }
        private void ApuracaoPeriodoSt_OnAfterSave(object Sender, TableAdapterEventArgs e)
        {
            // Runs after the header is written and stamps every line with the current ID, so
            // FillLines finds them again by ApuracaoPeriodoStId.
            StUfsList.ForEach(c => c.ApuracaoPeriodoStId = ID);
            SaveLines(StUfsList);
        }

        private void ApuracaoPeriodoSt_OnAfterSelect(object Sender, TableAdapterEventArgs e)
        {
            FillLines();
        }

        /// <summary>
        /// Replaces StUfsList with the stored lines whose parent key equals ID. Unsaved changes in
        /// the previous list are dropped.
        /// </summary>
        public void FillLines()
        {
            StUfsList = DBTaxOne.GetAll<ApuracaoPeriodoStUf>(
                 new KeyValuePair<string, object>(ApuracaoPeriodoStUf.FieldsName.ApuracaoPeriodoStId, ID)
              );
        }

        private void ApuracaoPeriodoSt_OnAfterRemove(object Sender, TableAdapterEventArgs e)
        {
            // Marks every line in StUfsList as removed and saves them, so deleting the header
            // deletes the loaded lines. Lines not in the list are not touched here.
            StUfsList.SetState(eState.Removed);
            SaveLines(StUfsList);
        }

        public struct Definition
        {
            public static readonly string TableName = "ApuracaoPeriodoSt";
        }

        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string ApuracaoPeriodoId = "ApuracaoPeriodoId";
            public static readonly string CodigoObrigacao = "CodigoObrigacao";
            public static readonly string DataVencimentoObrigacao = "DataVencimentoObrigacao";
        }

        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string PeriodoApuracaoId = "Período de Apuração";
            public static readonly string CodigoObrigacao = "Código da Obrigação";
            public static readonly string DataVencimentoObrigacao = "Data de Vencimento da Obrigação";
        }

        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, System.Data.DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        private readonly TableAdapterField m_PeriodoApuracaoId = new TableAdapterField(FieldsName.ApuracaoPeriodoId, FieldsDescription.PeriodoApuracaoId, System.Data.DbType.Int32);
        private readonly TableAdapterField m_CodigoObrigacao = new TableAdapterField(FieldsName.CodigoObrigacao, FieldsDescription.CodigoObrigacao, 3);
        private readonly TableAdapterField m_DataVencimentoObrigacao = new TableAdapterField(FieldsName.DataVencimentoObrigacao, FieldsDescription.DataVencimentoObrigacao, System.Data.DbType.DateTime);


        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        public int PeriodoApuracaoId
        {
            get { return m_PeriodoApuracaoId.GetInt32(); }
            set { m_PeriodoApuracaoId.Value = value; }
        }

        public string CodigoObrigacao
        {
            get { return m_CodigoObrigacao.GetString(); }
            set { m_CodigoObrigacao.Value = value; }
        }

        public DateTime DataVencimentoObrigacao
        {
            get { return m_DataVencimentoObrigacao.GetDateTime(); }
            set { m_DataVencimentoObrigacao.Value = value; }
        }

        public List<ApuracaoPeriodoStUf> StUfsList { get; set; }

        /// <summary>
        /// Builds a new fixed map from obligation code to description on each call.
        /// </summary>
        public Dictionary<Object, String> GetTiposCodigoObrigacaoIcmsSt()
        {
            var referencia = new Dictionary<Object, String>();
            referencia.Add("001", "ICMS da substituição tributária pelas entradas");
            referencia.Add("002", "ICMS da S.T pelas saídas para o Estado");
            referencia.Add("006", "ICMS da alíq. adic. dos itens incluídos no Fundo de Combate à Pobreza");
            referencia.Add("999", "ICMS da substituição tributária pelas saídas para outro Estado");
            return referencia;
        }

        /// <summary>
        /// Returns all headers of the given assessment period, matched on the ApuracaoPeriodoId
        /// column.
        /// </summary>
        public List<ApuracaoPeriodoSt> GetByApuracaoPeriodoStUfs(int pPeriodo)
        {
            var query = new TableQuery(this);
            query.Where.Add(new QueryParam(m_PeriodoApuracaoId, pPeriodo));
            return FillCollection<ApuracaoPeriodoSt>(GetData(query).Rows);
        }

    }
}
