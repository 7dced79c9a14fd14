/*
 * Maps one row of the BlocoKOutrasMovimentacoes table onto typed properties, each backed by a
 * TableAdapterField that carries its column name, label and database type. A row holds a date, an
 * origin item and a destination item, a decimal quantity for each side, and a document number and
 * object type. Unlike BlocoKItensProduzidos, the constructor attaches no lifecycle handlers and
 * the class owns no child rows, so saving and removing rest entirely on the TableAdapter base.
 * ObterColunasParaExcel supplies the column-to-label pairs for spreadsheet output.
 */
using Obberel.DI;
using Obberel.DI.Exceptions;
using System;
using System.Collections.Generic;
using System.Text;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport
{
    public class BlocoKOutrasMovimentacoes
        : TableAdapter
    {

        /// <summary>
        /// Holds the table name handed to the TableAdapter base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "BlocoKOutrasMovimentacoes";
        }

        /// <summary>
        /// Column names, each used as the first TableAdapterField argument and as a dictionary key
        /// in ObterColunasParaExcel. They are all distinct, so building that dictionary cannot hit
        /// a duplicate key.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoKPeriodoId = "BlocoKPeriodoId";
            public static readonly string DataMovimentacao = "DataMovimentacao";
            public static readonly string CodigoItemOrigem = "CodigoItemOrigem";
            public static readonly string NomeItemOrigem = "NomeItemOrigem";
            public static readonly string QuantidadeMovimentada = "QuantidadeMovimentada";
            public static readonly string CodigoItemDestino = "CodigoItemDestino";
            public static readonly string NomeItemDestino = "NomeItemDestino";
            public static readonly string QtdMovimentadaItemDestino = "QtdMovimentadaItemDestino";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string ObjType = "ObjType";
        }

        /// <summary>
        /// Labels for the columns; NomeItemOrigem and NomeItemDestino share the same text, so the
        /// labels alone cannot tell those two columns apart.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string BlocoKPeriodoId = "BlocoKPeriodoId";
            public static readonly string DataMovimentacao = "Data da movimentação interna";
            public static readonly string CodigoItemOrigem = "Código do Item de Origem";
            public static readonly string NomeItemOrigem = "Descrição";
            public static readonly string QuantidadeMovimentada = "Quantidade movimentada";
            public static readonly string CodigoItemDestino = "Código do Item de Destino";
            public static readonly string NomeItemDestino = "Descrição";
            public static readonly string QtdMovimentadaItemDestino = "Qtd. Movimentada Item de Destino";
            public static readonly string DocEntry = "Nº do Documento";
            public static readonly string ObjType = "Tipo de Objeto";
        }

        /// <summary>
        /// Only sets the table name; no handlers are attached, so add, update and remove run
        /// without any extra work from this class.
        /// </summary>
        public BlocoKOutrasMovimentacoes()
            : base(Definition.TableName, false)
        {
        }


        #region Propriedades
        /// <summary>
        /// The only field built with the longer overload that takes extra size and flag arguments.
        /// The others pass just a name, a label and either a DbType or an integer.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        private TableAdapterField m_BlocoKPeriodoId = new TableAdapterField(FieldsName.BlocoKPeriodoId, FieldsDescription.BlocoKPeriodoId, System.Data.DbType.Int32);
        public int BlocoKPeriodoId
        {
            get { return m_BlocoKPeriodoId.GetInt32(); }
            set { m_BlocoKPeriodoId.Value = value; }
        }

        private TableAdapterField m_DataMovimentacao = new TableAdapterField(FieldsName.DataMovimentacao, FieldsDescription.DataMovimentacao, System.Data.DbType.DateTime);
        public DateTime DataMovimentacao
        {
            get { return m_DataMovimentacao.GetDateTime(); }
            set { m_DataMovimentacao.Value = value; }
        }

        /// <summary>
        /// The origin and destination item codes and names use the overload with an integer after
        /// the label rather than a DbType.
        /// </summary>
        private TableAdapterField m_CodigoItemOrigem = new TableAdapterField(FieldsName.CodigoItemOrigem, FieldsDescription.CodigoItemOrigem, 60);
        public string CodigoItemOrigem
        {
            get { return m_CodigoItemOrigem.GetString(); }
            set { m_CodigoItemOrigem.Value = value; }
        }

        private TableAdapterField m_NomeItemOrigem = new TableAdapterField(FieldsName.NomeItemOrigem, FieldsDescription.NomeItemOrigem, 240);
        public string NomeItemOrigem
        {
            get { return m_NomeItemOrigem.GetString(); }
            set { m_NomeItemOrigem.Value = value; }
        }

        private TableAdapterField m_CodigoItemDestino = new TableAdapterField(FieldsName.CodigoItemDestino, FieldsDescription.CodigoItemDestino, 60);
        public string CodigoItemDestino
        {
            get { return m_CodigoItemDestino.GetString(); }
            set { m_CodigoItemDestino.Value = value; }
        }

        private TableAdapterField m_NomeItemDestino = new TableAdapterField(FieldsName.NomeItemDestino, FieldsDescription.NomeItemDestino, 240);
        public string NomeItemDestino
        {
            get { return m_NomeItemDestino.GetString(); }
            set { m_NomeItemDestino.Value = value; }
        }


        /// <summary>
        /// Destination and origin quantities are kept in separate decimal columns, so a row can
        /// record a different amount for the origin item than for the destination item.
        /// </summary>
        private TableAdapterField m_QtdMovimentadaItemDestino = new TableAdapterField(FieldsName.QtdMovimentadaItemDestino, FieldsDescription.QtdMovimentadaItemDestino, System.Data.DbType.Decimal);
        public decimal QtdMovimentadaItemDestino
        {
            get { return m_QtdMovimentadaItemDestino.GetDecimal(); }
            set { m_QtdMovimentadaItemDestino.Value = value; }
        }

        private TableAdapterField m_QuantidadeMovimentada = new TableAdapterField(FieldsName.QuantidadeMovimentada, FieldsDescription.QuantidadeMovimentada, System.Data.DbType.Decimal);
        public decimal QuantidadeMovimentada
        {
            get { return m_QuantidadeMovimentada.GetDecimal(); }
            set { m_QuantidadeMovimentada.Value = value; }
        }

        /// <summary>
        /// DocEntry and ObjType are plain integers here; nothing in this class checks them or links
        /// them to another table.
        /// </summary>
        private TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, System.Data.DbType.Int32);
        public int DocEntry
        {
            get { return m_DocEntry.GetInt32(); }
            set { m_DocEntry.Value = value; }
        }

        private TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, System.Data.DbType.Int32);
        public int ObjType
        {
            get { return m_ObjType.GetInt32(); }
            set { m_ObjType.Value = value; }
        }
        #endregion

        /// <summary>
        /// Builds a new dictionary on each call, keyed by column name. Id, BlocoKPeriodoId and both
        /// item names are omitted, so the output shows only the date, the item codes, the two
        /// quantities and the document fields.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            return new Dictionary<string, string>
            {
                { FieldsName.DataMovimentacao, FieldsDescription.DataMovimentacao },
                { FieldsName.CodigoItemOrigem, FieldsDescription.CodigoItemOrigem },
                { FieldsName.CodigoItemDestino, FieldsDescription.CodigoItemDestino },
                { FieldsName.QuantidadeMovimentada, FieldsDescription.QuantidadeMovimentada },
                { FieldsName.QtdMovimentadaItemDestino, FieldsDescription.QtdMovimentadaItemDestino },
                { FieldsName.DocEntry, FieldsDescription.DocEntry },
                { FieldsName.ObjType, FieldsDescription.ObjType }
            };
        }

        /// <summary>
        /// Chains to the parameterless constructor so the table name is set before CopyBy reads
        /// from the given instance.
        /// </summary>
        public BlocoKOutrasMovimentacoes(BlocoKOutrasMovimentacoes pBlocoKOutrasMovimentacoes)
            : this()
        {
            CopyBy(pBlocoKOutrasMovimentacoes);
        }
    }
}
