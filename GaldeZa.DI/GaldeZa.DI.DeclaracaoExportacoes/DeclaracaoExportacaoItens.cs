/*
 * Maps one exported line of an export declaration and keeps its key rows in step with it,
 * mirroring the header's pattern one level down. After a select, the rows whose ItemId equals this
 * Id are loaded into ItensDeChaves. After an add or update, each key is given this Id and saved.
 * Before a remove, the keys are reloaded and removed. The header stamps DeclaracaoExportacaoId on
 * these items when it saves them, and FillBy copies document and line data into an item.
 */
#region ImportsGlobals

using Obberel.Core;
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.Documents;
using System;
using System.Collections.Generic;
using System.Data;
using TaxOne.Ecf.UI;
using TaxOne.Tipos;

#endregion

namespace GaldeZa.DI.DeclaracaoExportacoes
{
    public class DeclaracaoExportacaoItens : TableAdapter
    {
        #region Constructors

        /// <summary>
        /// ItensDeChaves starts empty so the save handlers can run on an item whose keys were never
        /// loaded.
        /// </summary>
        public DeclaracaoExportacaoItens() : base(Definition.TableName, false)
        {
            this.ItensDeChaves = new List<DeclaracaoExportacaoItensChave>();

            this.OnAfterSelect += DeclaracaoExportacao_OnAfterSelect;
            this.OnAfterAdd += DeclaracaoExportacao_OnAfterAdd;
            this.OnAfterUpdate += DeclaracaoExportacao_OnAfterUpdate;
            this.OnBeforeRemove += DeclaracaoExportacao_OnBeforeRemove;
        }

        /// <summary>
        /// Runs both when the header removes its items and when an item is removed on its own. The
        /// keys are read back from the table by ItemId, and each is removed before the item row
        /// goes.
        /// </summary>
        private void DeclaracaoExportacao_OnBeforeRemove(object Sender, TableAdapterEventArgs e)
        {
            this.PreencherChavesDeItens();

            ItensDeChaves.ForEach(c =>
            {
                c.Remove();
            });
        }

        /// <summary>
        /// Gives every key this item's Id so that PreencherChavesDeItens can find them again, then
        /// saves the list.
        /// </summary>
        private void DeclaracaoExportacao_OnAfterUpdate(object Sender, TableAdapterEventArgs e)
        {
            ItensDeChaves.ForEach(c =>
            {
                c.ItemId = this.Id;
            });

            SaveLines<DeclaracaoExportacaoItensChave>(ItensDeChaves);
        }

        /// <summary>
        /// After an insert the Id is the item's newly saved one. For example, for item Id 12 with
        /// two keys, both keys end with ItemId 12.
        /// </summary>
        private void DeclaracaoExportacao_OnAfterAdd(object Sender, TableAdapterEventArgs e)
        {
            ItensDeChaves.ForEach(c =>
            {
                c.ItemId = this.Id;
            });

            SaveLines<DeclaracaoExportacaoItensChave>(ItensDeChaves);
        }

        /// <summary>
        /// Each select of an item runs one further query to load its keys.
        /// </summary>
        private void DeclaracaoExportacao_OnAfterSelect(object Sender, TableAdapterEventArgs e)
        {
            this.PreencherChavesDeItens();
        }

        /// <summary>
        /// Builds a query on the key table filtered by ItemId equal to this Id and replaces
        /// ItensDeChaves with the result. The instance from DBTaxOne.CreateObject only supplies the
        /// columns for the filter.
        /// </summary>
        public void PreencherChavesDeItens()
        {
            DeclaracaoExportacaoItensChave itensDeChaves = DBTaxOne.CreateObject<DeclaracaoExportacaoItensChave>();

            TableQuery query = new TableQuery(itensDeChaves, false);
            query.Where.Add(new QueryParam(itensDeChaves.Collumns[DeclaracaoExportacaoItensChave.FieldsName.ItemId], this.Id));

            this.ItensDeChaves = FillCollection<DeclaracaoExportacaoItensChave>(query, null);
        }

        /// <summary>
        /// Chains to the parameterless constructor so the key list and handlers exist before CopyBy
        /// copies the source's fields.
        /// </summary>
        public DeclaracaoExportacaoItens(DeclaracaoExportacaoItens pDeclaracaoExportacaoItens) : this()
        {
            CopyBy(pDeclaracaoExportacaoItens);
        }
        #endregion

        #region Structure

        /// <summary>
        /// Table name passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "DeclaracaoExportacaoItens";
        }

        /// <summary>
        /// Column names used by the field objects and by the header's query on
        /// DeclaracaoExportacaoId.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string DeclaracaoExportacaoId = "DeclaracaoExportacaoId";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string DocDate = "DocDate";
            public static readonly string DocNum = "DocNum";
            public static readonly string SeqCode = "SeqCode";
            public static readonly string Serial = "Serial";
            public static readonly string SeriesStr = "SeriesStr";
            public static readonly string SubStr = "SubStr";
            public static readonly string Model = "Model";
            public static readonly string ObjType = "ObjType";
            public static readonly string LineNum = "LineNum";
            public static readonly string ItemCode = "ItemCode";
            public static readonly string ItemName = "ItemName";
            public static readonly string QtdExportacao = "QtdExportacao";
            public static readonly string CardCode = "CardCode";
            public static readonly string CardName = "CardName";
            public static readonly string LineTotal = "LineTotal";
            public static readonly string qExport = "qExport";
            public static readonly string nDraw = "nDraw";
            public static readonly string nRE = "nRE";
            public static readonly string chNFe = "chNFe";
            public static readonly string EntradaDfe = "EntradaDfe";
        }

        /// <summary>
        /// Captions paired with each column when its field object is built.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string DeclaracaoExportacaoId = "Nº Declaração";
            public static readonly string DocEntry = "Doc. Saida";
            public static readonly string DocDate = "Data Doc.";
            public static readonly string DocNum = "Nº Doc.";
            public static readonly string SeqCode = "Seq. Code";
            public static readonly string Serial = "Serial";
            public static readonly string SeriesStr = "SeriesStr";
            public static readonly string SubStr = "SubStr";
            public static readonly string Model = "Model";
            public static readonly string ObjType = "Tipo objeto";
            public static readonly string LineNum = "Nº Linha";
            public static readonly string ItemCode = "Cód. Item";
            public static readonly string ItemName = "Descrição item";
            public static readonly string QtdExportacao = "Qtd. Exportação";
            public static readonly string CardCode = "Cód. Parceiro";
            public static readonly string CardName = "Nome parceiro";
            public static readonly string LineTotal = "Total da linha";
            public static readonly string qExport = "Quantidade exportada";
            public static readonly string nDraw = "Número Drawback";
            public static readonly string nRE = "Número do registro de Exportação";
            public static readonly string chNFe = "Chave da NF-e recebida para exportação";
            public static readonly string EntradaDfe = "Entrada via DF-e";
        }

        #endregion
        #region Fields
        /// <summary>
        /// Id follows the same construction as the header's Id field: type, size 11, the value
        /// (object)0 and two flags.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, (object)0, true, true);
        /// <summary>
        /// Link to the header row. It is written by the header's add and update handlers, not by
        /// FillBy.
        /// </summary>
        private readonly TableAdapterField m_DeclaracaoExportacaoId = new TableAdapterField(FieldsName.DeclaracaoExportacaoId, FieldsDescription.DeclaracaoExportacaoId, DbType.Int32);
        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        private readonly TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, DbType.DateTime);
        private readonly TableAdapterField m_DocNum = new TableAdapterField(FieldsName.DocNum, FieldsDescription.DocNum, DbType.Int32);
        private readonly TableAdapterField m_SeqCode = new TableAdapterField(FieldsName.SeqCode, FieldsDescription.SeqCode, DbType.Int32);
        private readonly TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, DbType.Int32);
        private readonly TableAdapterField m_SeriesStr = new TableAdapterField(FieldsName.SeriesStr, FieldsDescription.SeriesStr, 10);
        private readonly TableAdapterField m_SubStr = new TableAdapterField(FieldsName.SubStr, FieldsDescription.SubStr, 10);
        private readonly TableAdapterField m_Model = new TableAdapterField(FieldsName.Model, FieldsDescription.Model, DbType.Int32);
        private readonly TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        private readonly TableAdapterField m_LineNum = new TableAdapterField(FieldsName.LineNum, FieldsDescription.LineNum, DbType.Int32);
        private readonly TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, FieldsDescription.ItemCode, 50);
        private readonly TableAdapterField m_ItemName = new TableAdapterField(FieldsName.ItemName, FieldsDescription.ItemName, 200);
        private readonly TableAdapterField m_LineTotal = new TableAdapterField(FieldsName.LineTotal, FieldsDescription.LineTotal, DbType.Decimal);
        private readonly TableAdapterField m_qExport = new TableAdapterField(FieldsName.qExport, FieldsDescription.qExport, DbType.Decimal);
        private readonly TableAdapterField m_nDraw = new TableAdapterField(FieldsName.nDraw, FieldsDescription.nDraw, 20);
        private readonly TableAdapterField m_nRE = new TableAdapterField(FieldsName.nRE, FieldsDescription.nRE, 12);
        /// <summary>
        /// Holds the keyNfe string passed to FillBy, stored as given.
        /// </summary>
        private readonly TableAdapterField m_chNFe = new TableAdapterField(FieldsName.chNFe, FieldsDescription.chNFe, 44);
        /// <summary>
        /// Read back through GetBool.
        /// </summary>
        private readonly TableAdapterField m_EntradaDfe = new TableAdapterField(FieldsName.EntradaDfe, FieldsDescription.EntradaDfe, DbType.Boolean);
        #endregion

        #region Properties
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int DeclaracaoExportacaoId
        {
            get { return m_DeclaracaoExportacaoId.GetInt32(); }
            set { m_DeclaracaoExportacaoId.Value = value; }
        }

        public int DocEntry
        {
            get { return m_DocEntry.GetInt32(); }
            set { m_DocEntry.Value = value; }
        }

        public DateTime DocDate
        {
            get { return m_DocDate.GetDateTime(); }
            set { m_DocDate.Value = value; }
        }

        public int DocNum
        {
            get { return m_DocNum.GetInt32(); }
            set { m_DocNum.Value = value; }
        }

        public int SeqCode
        {
            get { return m_SeqCode.GetInt32(); }
            set { m_SeqCode.Value = value; }
        }

        public int Serial
        {
            get { return m_Serial.GetInt32(); }
            set { m_Serial.Value = value; }
        }

        public string SeriesStr
        {
            get { return m_SeriesStr.GetString(); }
            set { m_SeriesStr.Value = value; }
        }

        public string SubStr
        {
            get { return m_SubStr.GetString(); }
            set { m_SubStr.Value = value; }
        }

        public int Model
        {
            get { return m_Model.GetInt32(); }
            set { m_Model.Value = value; }
        }

        public int ObjType
        {
            get { return m_ObjType.GetInt32(); }
            set { m_ObjType.Value = value; }
        }
        public decimal LineNum
        {
            get { return m_LineNum.GetDecimal(); }
            set { m_LineNum.Value = value; }
        }

        public string ItemCode
        {
            get { return m_ItemCode.GetString(); }
            set { m_ItemCode.Value = value; }
        }

        public string ItemName
        {
            get { return m_ItemName.GetString(); }
            set { m_ItemName.Value = value; }
        }

        public decimal LineTotal
        {
            get { return m_LineTotal.GetDecimal(); }
            set { m_LineTotal.Value = value; }
        }

        public decimal qExport
        {
            get { return m_qExport.GetDecimal(); }
            set { m_qExport.Value = value; }
        }

        public string nDraw
        {
            get { return m_nDraw.GetString(); }
            set { m_nDraw.Value = value; }
        }

        public string nRE
        {
            get { return m_nRE.GetString(); }
            set { m_nRE.Value = value; }
        }

        public string chNFe
        {
            get { return m_chNFe.GetString(); }
            set { m_chNFe.Value = value; }
        }

        public bool EntradaDfe
        {
            get { return m_EntradaDfe.GetBool(); }
            set { m_EntradaDfe.Value = value; }
        }

        /// <summary>
        /// Replaced as a whole by PreencherChavesDeItens and written out by the add and update
        /// handlers.
        /// </summary>
        public List<DeclaracaoExportacaoItensChave> ItensDeChaves { get; set; }

        #endregion

        #region Methos

        /// <summary>
        /// Copies identifying data from a document and one of its lines into this item. DocEntry,
        /// LineNum, ItemCode, the description and LineTotal come from the line; date, number,
        /// sequence, serial, series, type and model come from the document. Id,
        /// DeclaracaoExportacaoId, qExport, nDraw, nRE and EntradaDfe are left as they were;
        /// DeclaracaoExportacaoId is filled in when the header saves its items.
        /// </summary>
        public void FillBy(Line pLine, Document pDoc, string keyNfe)
        {
            // DocEntry is taken from the line, while every other document-level value below comes
            // from pDoc.
            this.DocEntry = pLine.DocEntry;
            this.DocDate = pDoc.DocDate;
            this.DocNum = pDoc.DocNum;
            this.SeqCode = pDoc.SeqCode;
            this.Serial = pDoc.Serial;
            this.SeriesStr = pDoc.SeriesStr;
            this.SubStr = pDoc.SubStr;
            // ObjType is boxed to object and converted through To<int> to the int this Int32
            // column stores; Model at the end goes the same way.
            this.ObjType = ((object)pDoc.ObjType).To<int>();
            this.LineNum = pLine.LineNum;
            this.ItemCode = pLine.ItemCode;
            // The item name comes from the line's Dscription.
            this.ItemName = pLine.Dscription;
            this.LineTotal = pLine.LineTotal;
            this.chNFe = keyNfe;
            this.Model = ((object)pDoc.Model).To<int>();
        }

        #endregion
    }
}
