/*
 * Maps a row of BlocoKCorrecaoDeApontamentoK270 and owns a list of BlocoKCorrecaoDeApontamentoK275
 * child rows, which are linked to it by CorrecaoK270Id. The constructor starts the list empty and
 * hooks three after-events. After an add or update, every child is stamped with this row's Id and
 * passed to SaveLines. After a remove, the children are loaded if the list is empty, then marked
 * Excluido and passed to SaveLines. LoadCorrecaoDeApontamentoK275 replaces the list with the rows
 * stored for the current Id.
 */
using Obberel.DI;
using Obberel.DI.B1;
using System;
using System.Collections.Generic;
using System.Text;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport
{
    public class BlocoKCorrecaoDeApontamentoK270 : TableAdapter
    {


        /// <summary>
        /// The list is created here so the event handlers do not start with null. Assigning null to
        /// CorrecaoDeApontamentoK275 later would make IncluirRegistroK275 throw
        /// NullReferenceException on the next add or update.
        /// </summary>
        public BlocoKCorrecaoDeApontamentoK270() : base(Definition.TableName, false)
        {
            CorrecaoDeApontamentoK275 = new List<BlocoKCorrecaoDeApontamentoK275>();
            OnAfterRemove += BlocoKCorrecaoDeApontamentoK270_OnAfterRemove;
            // Add and update share one handler, so every save of this row also passes the whole
            // child list to SaveLines.
            OnAfterUpdate += IncluirRegistroK275;
            OnAfterAdd += IncluirRegistroK275;

        }

        /// <summary>
        /// Loads children from the database only when the list is empty. If the list already holds
        /// items, only those are marked Excluido and saved, so stored children that are missing
        /// from the list are not reached by this handler.
        /// </summary>
        private void BlocoKCorrecaoDeApontamentoK270_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            if (CorrecaoDeApontamentoK275.IsEmpty())
            {
                LoadCorrecaoDeApontamentoK275();
            }
            // SetState marks every child Excluido before SaveLines, so SaveLines receives them in
            // that state and not as adds or updates.
            CorrecaoDeApontamentoK275.SetState(Obberel.DI.eState.Excluido);
            SaveLines(CorrecaoDeApontamentoK275);
        }

        /// <summary>
        /// Runs after the parent row is written. It sets CorrecaoK270Id on each child to this row's
        /// current Id and then saves them. With an empty list, no child is touched and SaveLines
        /// gets an empty list.
        /// </summary>
        private void IncluirRegistroK275(object sender, TableAdapterEventArgs e)
        {
            CorrecaoDeApontamentoK275.ForEach(c => {
                c.CorrecaoK270Id = Id;
            });
            SaveLines(CorrecaoDeApontamentoK275);
        }

        /// <summary>
        /// Replaces the list instead of merging, so a child that was added to the old list and not
        /// yet saved is dropped from this object. The filter uses Id as it stands at call time: for
        /// Id 12 it fetches every K275 row whose CorrecaoK270Id is 12.
        /// </summary>
        public void LoadCorrecaoDeApontamentoK275()
        {
            CorrecaoDeApontamentoK275 = DBGaldeZa.GetAll<BlocoKCorrecaoDeApontamentoK275>(new KeyValuePair<string, object>(BlocoKCorrecaoDeApontamentoK275.FieldsName.CorrecaoK270Id, Id));
        }

        #region TableDef
        public struct Definition
        {
            public static readonly string TableName = "BlocoKCorrecaoDeApontamentoK270";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoPeriodoId = "BlocoPeriodoId";
            public static readonly string DocBase = "DocBase";
            public static readonly string TransType = "TransType";
            public static readonly string DataInicialApuracao = "DataInicialApuracao";
            public static readonly string DataFinalApuracao = "DataFinalApuracao";
            public static readonly string CodOrdemProducao = "CodOrdemProducao";
            public static readonly string CodItem = "CodItem";
            public static readonly string NomeItem = "NomeItem";
            public static readonly string QtdCorrecaoPositiva = "QtdCorrecaoPositiva";
            public static readonly string QtdCorrecaoNegativa = "QtdCorrecaoNegativa";
            public static readonly string OrigemCorrecaoId = "OrigemCorrecaoId";


        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoPeriodoId = "BlocoPeriodoId";
            public static readonly string DocBase = "Documento Base";
            public static readonly string TransType = "TransType";
            public static readonly string DataInicialApuracao = "Data Inícial Da Apuração";
            public static readonly string DataFinalApuracao = "Data Final Apuração";
            public static readonly string CodOrdemProducao = "Cod. da Ordem de Produção";
            
            public static readonly string CodItem = "Cod. Do Item";
            public static readonly string NomeItem = "Dec. Do Item";
            public static readonly string QtdCorrecaoPositiva = "Quantidade De Correção Positiva";
            public static readonly string QtdCorrecaoNegativa = "Quantidade Correção Negativa";
            public static readonly string OrigemCorrecaoId = "Origem Da Correcao";

        }

        #endregion

        /// <summary>
        /// Key column with Int32, size 11, default 0, primary key and auto-increment; its value is
        /// what IncluirRegistroK275 copies into each child.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, dbType: System.Data.DbType.Int32, size: 11, defaultValue: 0, primaryKey: true, autoIncrement: true);
        private TableAdapterField m_BlocoPeriodoId = new TableAdapterField(FieldsName.BlocoPeriodoId, FieldsDescription.BlocoPeriodoId, System.Data.DbType.Int32);
        private TableAdapterField m_DocBase = new TableAdapterField(FieldsName.DocBase, FieldsDescription.DocBase, System.Data.DbType.Int32);
        private TableAdapterField m_TransType = new TableAdapterField(FieldsName.TransType, FieldsDescription.TransType, System.Data.DbType.Int32);
        private TableAdapterField m_DataInicialApuracao = new TableAdapterField(FieldsName.DataInicialApuracao, FieldsDescription.DataInicialApuracao, System.Data.DbType.DateTime);
        private TableAdapterField m_DataFinalApuracao = new TableAdapterField(FieldsName.DataFinalApuracao, FieldsDescription.DataFinalApuracao, System.Data.DbType.DateTime);
        private TableAdapterField m_CodOrdemProducao = new TableAdapterField(FieldsName.CodOrdemProducao, FieldsDescription.CodOrdemProducao, 60);
        private TableAdapterField m_CodItem = new TableAdapterField(FieldsName.CodItem, FieldsDescription.CodItem, 60);
        private TableAdapterField m_NomeItem = new TableAdapterField(FieldsName.NomeItem, FieldsDescription.NomeItem, 200);
        private TableAdapterField m_QtdCorrecaoPositiva = new TableAdapterField(FieldsName.QtdCorrecaoPositiva, FieldsDescription.QtdCorrecaoPositiva, System.Data.DbType.Decimal);
        private TableAdapterField m_QtdCorrecaoNegativa = new TableAdapterField(FieldsName.QtdCorrecaoNegativa, FieldsDescription.QtdCorrecaoNegativa, System.Data.DbType.Decimal);
        private TableAdapterField m_OrigemCorrecaoId = new TableAdapterField(FieldsName.OrigemCorrecaoId, FieldsDescription.OrigemCorrecaoId, System.Data.DbType.Int32);

        #region GetAll e GetById
        /// <summary>
        /// Returns a new dictionary of column name to caption for nine columns, Id included;
        /// BlocoPeriodoId, TransType and NomeItem are left out. A repeated key would make the
        /// initializer's Add throw ArgumentException.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            var retorno = new Dictionary<string, string>
            {
                {FieldsName.Id,FieldsDescription.Id },
                {FieldsName.DataInicialApuracao,FieldsDescription.DataInicialApuracao },
                {FieldsName.DocBase,FieldsDescription.DocBase},
                {FieldsName.DataFinalApuracao,FieldsDescription.DataFinalApuracao },
                {FieldsName.CodOrdemProducao,FieldsDescription.CodOrdemProducao },
                {FieldsName.CodItem,FieldsDescription.CodItem },
                {FieldsName.QtdCorrecaoPositiva,FieldsDescription.QtdCorrecaoPositiva },
                {FieldsName.QtdCorrecaoNegativa,FieldsDescription.QtdCorrecaoNegativa },
                {FieldsName.OrigemCorrecaoId,FieldsDescription.OrigemCorrecaoId }
            };
            return retorno;
        }
        #endregion

        #region PropriedadesTabela

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }
        public int BlocoPeriodoId
        {
            get { return m_BlocoPeriodoId.GetInt32(); }
            set { m_BlocoPeriodoId.Value = value; }
        }
        public int DocBase
        {
            get { return m_DocBase.GetInt32(); }
            set { m_DocBase.Value = value; }
        }
        public int TransType
        {
            get { return m_TransType.GetInt32(); }
            set { m_TransType.Value = value; }
        }
        public DateTime DataInicialApuracao
        {
            get { return m_DataInicialApuracao.GetDateTime(); }
            set { m_DataInicialApuracao.Value = value; }
        }
        public DateTime DataFinalApuracao
        {
            get { return m_DataFinalApuracao.GetDateTime(); }
            set { m_DataFinalApuracao.Value = value; }
        }
        public string CodOrdemProducao
        {
            get { return m_CodOrdemProducao.GetString(); }
            set { m_CodOrdemProducao.Value = value; }
        }
        public string CodItem
        {
            get { return m_CodItem.GetString(); }
            set { m_CodItem.Value = value; }
        }
        public string NomeItem
        {
            get { return m_NomeItem.GetString(); }
            set { m_NomeItem.Value = value; }
        }
        public decimal QtdCorrecaoPositiva
        {
            get { return m_QtdCorrecaoPositiva.GetDecimal(); }
            set { m_QtdCorrecaoPositiva.Value = value; }
        }
        public decimal QtdCorrecaoNegativa
        {
            get { return m_QtdCorrecaoNegativa.GetDecimal(); }
            set { m_QtdCorrecaoNegativa.Value = value; }
        }
        public int OrigemCorrecaoId
        {
            get { return m_OrigemCorrecaoId.GetInt32(); }
            set { m_OrigemCorrecaoId.Value = value; }
        }
        /// <summary>
        /// Casts OrigemCorrecaoId to OrigemCorrecaoDeApontamentoEnum and writes back through
        /// To&lt;int&gt;. The cast does not check the value, so an unknown number still yields an
        /// enum value without a name.
        /// </summary>
        public OrigemCorrecaoDeApontamentoEnum OrigemEnum
        {
            get => (OrigemCorrecaoDeApontamentoEnum)OrigemCorrecaoId;
            set => OrigemCorrecaoId = value.To<int>();
        }

        #endregion

        #region Propriedades Filhas

        #region CorrecaoDeApontamentoK275
        /// <summary>
        /// Child rows for this correction. The after-add and after-update handlers save whatever
        /// this list holds, so it should contain the wanted children before the parent is saved.
        /// </summary>
        public List<BlocoKCorrecaoDeApontamentoK275> CorrecaoDeApontamentoK275 { get; set; }
        #endregion

        #endregion
    }
}
