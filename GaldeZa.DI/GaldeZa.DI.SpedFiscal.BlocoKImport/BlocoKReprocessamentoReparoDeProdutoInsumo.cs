/*
 * Maps a reprocessing or repair row and keeps the consumed goods that belong to it in
 * ReprocessamentoMercadoriaConsumida. The constructor subscribes to the base class's after-add,
 * after-update and after-remove events, so saving or deleting this record cascades to that list.
 * On add or update, each child held in memory gets ReprocessamentoProdutoInsumoId set to this Id
 * and is saved through DBTaxOne. On remove, an empty list is first filled from the database by
 * that same key, and then every child is marked for removal and saved. ObterColunasParaExcel
 * chooses the spreadsheet columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Obberel.DI;
using TaxOne.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport
{
    public class BlocoKReprocessamentoReparoDeProdutoInsumo : TableAdapter
    {
        /// <summary>
        /// Id is the only column created with primaryKey and autoIncrement set. Its value is the
        /// key the children carry in ReprocessamentoProdutoInsumoId.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(name: FieldsName.Id, description: FieldsDescription.Id, dbType: System.Data.DbType.Int32, size: 11, defaultValue: 0, primaryKey: true, autoIncrement: true);
        private TableAdapterField m_BlocoPeriodoId = new TableAdapterField(name: FieldsName.BlocoPeriodoId, description: FieldsDescription.BlocoPeriodoId, dbType: System.Data.DbType.Int32);
        private TableAdapterField m_CodIndOrdem = new TableAdapterField(name: FieldsName.CodIndOrdem, description: FieldsDescription.CodIndOrdem, size: 60);
        private TableAdapterField m_CodItem = new TableAdapterField(name: FieldsName.CodItem, description: FieldsDescription.CodItem, size: 60);
        private TableAdapterField m_NomeItem = new TableAdapterField(name: FieldsName.NomeItem, description: FieldsDescription.NomeItem, size: 200);
        /// <summary>
        /// The output and return events each pair a DateTime column with a decimal quantity. No
        /// rule here relates DataRetorno to DataSaida or QtdRetorno to QtdSaida.
        /// </summary>
        private TableAdapterField m_DataSaida = new TableAdapterField(name: FieldsName.DataSaida, description: FieldsDescription.DataSaida, dbType: System.Data.DbType.DateTime);
        private TableAdapterField m_QtdSaida = new TableAdapterField(name: FieldsName.QtdSaida, description: FieldsDescription.QtdSaida, dbType: System.Data.DbType.Decimal);
        private TableAdapterField m_DataRetorno = new TableAdapterField(name: FieldsName.DataRetorno, description: FieldsDescription.DataRetorno, dbType: System.Data.DbType.DateTime);
        private TableAdapterField m_QtdRetorno = new TableAdapterField(name: FieldsName.QtdRetorno, description: FieldsDescription.QtdRetorno, dbType: System.Data.DbType.Decimal);

        public struct Definition
        {
            public static readonly string TableName = "BlocoKReprocessamentoReparoDeProdutoInsumo";
        }

        public struct FieldsName
        {   
            public static readonly string Id = "Id";
            public static readonly string BlocoPeriodoId = "BlocoPeriodoId";
            public static readonly string CodIndOrdem = "CodIndOrdem";
            public static readonly string CodItem = "CodItem";
            public static readonly string NomeItem = "NomeItem";
            public static readonly string DataSaida = "DataSaida";
            public static readonly string QtdSaida = "QtdSaida";
            public static readonly string DataRetorno = "DataRetorno";
            public static readonly string QtdRetorno = "QtdRetorno";

        }
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoPeriodoId = "BlocoPeriodoId";
            public static readonly string CodIndOrdem = "Cod.Ind. Ordem";
            public static readonly string CodItem = "Cod. Do Item";
            public static readonly string NomeItem = "Desc. Do Item";
            public static readonly string DataSaida = "Data De Saída";
            public static readonly string QtdSaida = "Quantidade De Saída";
            public static readonly string DataRetorno = "Data De Retorno";
            public static readonly string QtdRetorno = "Quantidade De Retorno";

        }
        /// <summary>
        /// The list is created empty before the handlers are attached, so a fresh instance can be
        /// saved with no children. The update event shares the add handler, so children are
        /// re-stamped and saved on every update as well.
        /// </summary>
        public BlocoKReprocessamentoReparoDeProdutoInsumo() : base(Definition.TableName)
        {
            ReprocessamentoMercadoriaConsumida = new List<BlocoKReprocessamentoMercadoriaConsumida>();
            OnAfterRemove += BlocoKReprocessamentoReparoDeProdutoInsumo_OnAfterRemove;
            OnAfterAdd += BlocoKReprocessamentoReparoDeProdutoInsumo_OnAfterAdd;
            OnAfterUpdate += BlocoKReprocessamentoReparoDeProdutoInsumo_OnAfterAdd;
        }

        /// <summary>
        /// Runs after this record is removed and then deletes its consumed-goods rows.
        /// </summary>
        private void BlocoKReprocessamentoReparoDeProdutoInsumo_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            // Loading happens only for an empty list. A list that already holds part of the
            // children is used as it is, without re-reading the database.
            if(ReprocessamentoMercadoriaConsumida.IsEmpty())
            {
                LoadReprocessamentoMercadoriaConsumida();
            }

            // Marking the whole list with eState.Remove is what makes the following SaveLines
            // delete these rows.
            ReprocessamentoMercadoriaConsumida.SetState(eState.Remove);
            SaveLines(ReprocessamentoMercadoriaConsumida);
        }

        /// <summary>
        /// Example: with Id 7 and three children in memory, each gets
        /// ReprocessamentoProdutoInsumoId = 7 and all three are saved. Children that were never
        /// loaded are untouched.
        /// </summary>
        private void BlocoKReprocessamentoReparoDeProdutoInsumo_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            ReprocessamentoMercadoriaConsumida.ForEach((c) => c.ReprocessamentoProdutoInsumoId = this.Id);
            // Saving after stamping means every child row is written with the parent's key already
            // set.
            DBTaxOne.SaveLines<BlocoKReprocessamentoMercadoriaConsumida>(ReprocessamentoMercadoriaConsumida);
        }

        /// <summary>
        /// Replaces the list with every row whose ReprocessamentoProdutoInsumoId equals this Id.
        /// This discards any unsaved children already in memory, and with Id not yet set it filters
        /// on whatever Id currently reads.
        /// </summary>
        public void LoadReprocessamentoMercadoriaConsumida()
        {
            ReprocessamentoMercadoriaConsumida = DBTaxOne.GetAll<BlocoKReprocessamentoMercadoriaConsumida>(
                 new KeyValuePair<string, object>(BlocoKReprocessamentoMercadoriaConsumida.FieldsName.ReprocessamentoProdutoInsumoId, this.Id)
             ).ToList();
           
        }

        /// <summary>
        /// Returns a new map of seven columns, leaving out BlocoPeriodoId and NomeItem. A duplicate
        /// key would make Add throw ArgumentException.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            return new Dictionary<string, string>()
            {
                    {FieldsName.Id,FieldsDescription.Id},
                    {FieldsName.CodIndOrdem,FieldsDescription.CodIndOrdem},
                    {FieldsName.CodItem,FieldsDescription.CodItem},
                    {FieldsName.DataSaida,FieldsDescription.DataSaida},
                    {FieldsName.QtdSaida,FieldsDescription.QtdSaida},
                    {FieldsName.DataRetorno,FieldsDescription.DataRetorno},
                    {FieldsName.QtdRetorno,FieldsDescription.QtdRetorno},
            };
        }
        /// <summary>
        /// Each property is a thin wrapper. The getter converts through the field's typed accessor,
        /// and the setter stores the value in Value.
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
        public string CodIndOrdem
        {
            get { return m_CodIndOrdem.GetString(); }
            set { m_CodIndOrdem.Value = value; }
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
        public DateTime DataSaida
        {
            get { return m_DataSaida.GetDateTime(); }
            set { m_DataSaida.Value = value; }
        }
        public decimal QtdSaida
        {
            get { return m_QtdSaida.GetDecimal(); }
            set { m_QtdSaida.Value = value; }
        }
        public DateTime DataRetorno
        {
            get { return m_DataRetorno.GetDateTime(); }
            set { m_DataRetorno.Value = value; }
        }
        public decimal QtdRetorno
        {
            get { return m_QtdRetorno.GetDecimal(); }
            set { m_QtdRetorno.Value = value; }
        }

        /// <summary>
        /// The setter is public, so the list can be replaced wholesale. Setting it to null makes
        /// both the add and remove handlers throw NullReferenceException.
        /// </summary>
        public List<BlocoKReprocessamentoMercadoriaConsumida> ReprocessamentoMercadoriaConsumida { get; set; }
    }
}
