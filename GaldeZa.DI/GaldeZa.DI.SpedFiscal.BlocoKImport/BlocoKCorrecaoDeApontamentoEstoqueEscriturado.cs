/*
 * Maps a row of BlocoKCorrecaoDeApontamentoEstoqueEscriturado to typed properties over
 * TableAdapterField instances, and the TableAdapter base handles storage under the name in
 * Definition. The constructor wires one handler to both the before-add and before-update events,
 * so whatever it does applies to inserts and updates alike. IndTipoEstoqueEnum is not a field of
 * its own but a second view of the IndTipoEstoqueId column. ObterColunasParaExcel lists the
 * columns meant for spreadsheet export.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Text;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport
{
    public class BlocoKCorrecaoDeApontamentoEstoqueEscriturado : TableAdapter
    {
        /// <summary>
        /// Named arguments make the key's settings explicit: Int32, size 11, default 0, primary
        /// key, auto-increment.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, dbType: System.Data.DbType.Int32, size: 11, defaultValue: 0, primaryKey: true, autoIncrement: true);
        private TableAdapterField m_BlocoPeriodoId = new TableAdapterField(FieldsName.BlocoPeriodoId, FieldsDescription.BlocoPeriodoId, System.Data.DbType.Int32);
        private TableAdapterField m_DataEstoqueFinal = new TableAdapterField(FieldsName.DataEstoqueFinal, FieldsDescription.DataEstoqueFinal, System.Data.DbType.DateTime);
        /// <summary>
        /// Text fields take a length instead of a DbType: 60 for codes, 200 for names.
        /// </summary>
        private TableAdapterField m_CodItem = new TableAdapterField(FieldsName.CodItem, FieldsDescription.CodItem, 60);
        private TableAdapterField m_NomeItem = new TableAdapterField(FieldsName.NomeItem, FieldsDescription.NomeItem, 200);
        private TableAdapterField m_QtdCorrecaoPositiva = new TableAdapterField(FieldsName.QtdCorrecaoPositiva, FieldsDescription.QtdCorrecaoPositiva, System.Data.DbType.Decimal);
        private TableAdapterField m_QtdCorrecaoNegativa = new TableAdapterField(FieldsName.QtdCorrecaoNegativa, FieldsDescription.QtdCorrecaoNegativa, System.Data.DbType.Decimal);
        private TableAdapterField m_IndTipoEstoqueId = new TableAdapterField(FieldsName.IndTipoEstoqueId, FieldsDescription.IndTipoEstoqueId, System.Data.DbType.Int32);
        private TableAdapterField m_CodParticipante = new TableAdapterField(FieldsName.CodParticipante, FieldsDescription.CodParticipante, 60);
        private TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, FieldsDescription.CardName, 200);


        #region TableDef
        public struct Definition
        {
            public static readonly string TableName = "BlocoKCorrecaoDeApontamentoEstoqueEscriturado";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoPeriodoId = "BlocoPeriodoId";
            public static readonly string DataEstoqueFinal = "DataEstoqueFinal";
            public static readonly string CodItem = "CodItem";
            public static readonly string NomeItem = "NomeItem";
            public static readonly string QtdCorrecaoPositiva = "QtdCorrecaoPositiva";
            public static readonly string QtdCorrecaoNegativa = "QtdCorrecaoNegativa";
            public static readonly string IndTipoEstoqueId = "IndTipoEstoqueId";
            public static readonly string CodParticipante = "CodParticipante";
            public static readonly string CardName = "CardName";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoPeriodoId = "BlocoPeriodoId";
            public static readonly string DataEstoqueFinal = "Data Do Estoque Final";
            public static readonly string CodItem = "Cod. Do Item";
            public static readonly string NomeItem = "Desc. Do Item";
            public static readonly string QtdCorrecaoPositiva = "Quantidade Da Correção Positiva";
            public static readonly string QtdCorrecaoNegativa = "Quantidade Correção Negativa";
            public static readonly string IndTipoEstoqueId = "Ind. Tipo De Estoque";
            public static readonly string CodParticipante = "Cod. Do Participante";
            public static readonly string CardName = "Nome Do Participante";
        }

        #endregion

        public BlocoKCorrecaoDeApontamentoEstoqueEscriturado() : base(Definition.TableName, false)
        {
            // Both subscriptions point at the same method, so logic placed there runs before
            // inserts and before updates alike. A rule meant for only one of them needs its own
            // handler.
            OnBeforeAdd += BlocoKCorrecaoDeApontamentoEstoqueEscriturado_OnBeforeAdd;
            OnBeforeUpdate += BlocoKCorrecaoDeApontamentoEstoqueEscriturado_OnBeforeAdd;
        }

        private void BlocoKCorrecaoDeApontamentoEstoqueEscriturado_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {

        }

        #region GetAll e GetById
        /// <summary>
        /// Returns a fresh dictionary of column name to caption for six columns; Id,
        /// BlocoPeriodoId, NomeItem and CardName are left out. A repeated key would make the
        /// initializer's Add throw ArgumentException.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            var retorno = new Dictionary<string, string>
            {
                {FieldsName.DataEstoqueFinal,FieldsDescription.DataEstoqueFinal},
                {FieldsName.CodItem,FieldsDescription.CodItem},
                {FieldsName.QtdCorrecaoPositiva,FieldsDescription.QtdCorrecaoPositiva},
                {FieldsName.QtdCorrecaoNegativa,FieldsDescription.QtdCorrecaoNegativa},
                {FieldsName.IndTipoEstoqueId,FieldsDescription.IndTipoEstoqueId},
                {FieldsName.CodParticipante,FieldsDescription.CodParticipante},
            };
            return retorno;
        }
        #endregion

        #region Propriedades 

        /// <summary>
        /// Every property converts on read with the typed GetXxx call and stores the raw value on
        /// write; nothing here checks ranges or nulls.
        /// </summary>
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
        public DateTime DataEstoqueFinal
        {
            get { return m_DataEstoqueFinal.GetDateTime(); }
            set { m_DataEstoqueFinal.Value = value; }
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
        /// <summary>
        /// Positive and negative corrections are kept in two separate decimal columns rather than
        /// one signed value, so each one is set independently.
        /// </summary>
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
        public int IndTipoEstoqueId
        {
            get { return m_IndTipoEstoqueId.GetInt32(); }
            set { m_IndTipoEstoqueId.Value = value; }
        }
        /// <summary>
        /// Not a column of its own: it casts IndTipoEstoqueId to IndicadorEstoqueEnum and writes
        /// back to IndTipoEstoqueId through the To&lt;int&gt; extension. A C# enum cast does not
        /// check the value, so a stored number with no matching member still comes back as an enum
        /// value without a defined name.
        /// </summary>
        public IndicadorEstoqueEnum IndTipoEstoqueEnum
        {
            get => (IndicadorEstoqueEnum)IndTipoEstoqueId;
            set => IndTipoEstoqueId = value.To<int>();
        }
        public string CodParticipante
        {
            get { return m_CodParticipante.GetString(); }
            set { m_CodParticipante.Value = value; }
        }
        public string CardName
        {
            get { return m_CardName.GetString(); }
            set { m_CardName.Value = value; }
        }

        #endregion
    }
}
