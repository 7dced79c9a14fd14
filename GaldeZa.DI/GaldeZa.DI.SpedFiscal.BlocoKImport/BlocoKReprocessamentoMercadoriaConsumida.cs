/*
 * Maps one row of the BlocoKReprocessamentoMercadoriaConsumida table: an item code and name with a
 * consumed and a returned decimal quantity, linked to a parent through
 * ReprocessamentoProdutoInsumoId. Each column is a TableAdapterField built from a FieldsName key,
 * and each property only reads through the field's typed getter or writes its Value.
 * ObterColunasParaExcel returns four key-to-label pairs for a spreadsheet layout.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport
{
    /// <summary>
    /// Has only a parameterless constructor; unlike BlocoKEstoqueEscriturado, there is no copy
    /// constructor that calls CopyBy.
    /// </summary>
    public class BlocoKReprocessamentoMercadoriaConsumida : TableAdapter
    {
        #region BLOCO K

        #region Private Properts
        /// <summary>
        /// Only Id uses the longer field constructor (DbType.Int32, 11, 0, true, true), with the
        /// same arguments as the Id field of BlocoKEstoqueEscriturado.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Link to a parent row, stored as a plain int; this class does not check that the
        /// referenced row exists.
        /// </summary>
        private TableAdapterField m_ReprocessamentoProdutoInsumoId = new TableAdapterField(FieldsName.ReprocessamentoProdutoInsumoId, FieldsDescription.ReprocessamentoProdutoInsumoId, DbType.Int32);
        private TableAdapterField m_CodItem = new TableAdapterField(FieldsName.CodItem, FieldsDescription.CodItem, 60);
        private TableAdapterField m_NomeItem = new TableAdapterField(FieldsName.NomeItem, FieldsDescription.NomeItem, 200);
        /// <summary>
        /// Both quantities are DbType.Decimal and independent: nothing here compares QtdConsumida
        /// with QtdRetornada or requires either one to be positive.
        /// </summary>
        private TableAdapterField m_QtdConsumida = new TableAdapterField(FieldsName.QtdConsumida, FieldsDescription.QtdConsumida, DbType.Decimal);
        private TableAdapterField m_QtdRetornada = new TableAdapterField(FieldsName.QtdRetornada, FieldsDescription.QtdRetornada, DbType.Decimal);


        #endregion

        #region Definition Table
        public struct Definition
        {
            public static readonly string TableName = "BlocoKReprocessamentoMercadoriaConsumida";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string ReprocessamentoProdutoInsumoId = "ReprocessamentoProdutoInsumoId";
            public static readonly string CodItem = "CodItem";
            public static readonly string NomeItem = "NomeItem";
            public static readonly string QtdConsumida = "QtdConsumida";
            public static readonly string QtdRetornada = "QtdRetornada";

        }

        /// <summary>
        /// Labels used by ObterColunasParaExcel; the label for Id is the same text as its key.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string ReprocessamentoProdutoInsumoId = "Id. Reprocessamento Produto Insumo";
            public static readonly string CodItem = "Cod. Do Item";
            public static readonly string NomeItem = "Dec. Do Item";
            public static readonly string QtdConsumida = "Quantidade Consumida";
            public static readonly string QtdRetornada = "Quantidade Retornada";

        }

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Chains to TableAdapter with the table name and false, like the stock adapter, and sets
        /// no field.
        /// </summary>
        public BlocoKReprocessamentoMercadoriaConsumida()
          : base(Definition.TableName, false)
        {

        }


        #endregion

        #region Public Properts

        public Int32 Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public Int32 ReprocessamentoProdutoInsumoId
        {
            get { return m_ReprocessamentoProdutoInsumoId.GetInt32(); }
            set { m_ReprocessamentoProdutoInsumoId.Value = value; }
        }

        public String CodItem
        {
            get { return m_CodItem.GetString(); }
            set { m_CodItem.Value = value; }
        }

        public String NomeItem
        {
            get { return m_NomeItem.GetString(); }
            set { m_NomeItem.Value = value; }
        }

        public Decimal QtdConsumida
        {
            get { return m_QtdConsumida.GetDecimal(); }
            set { m_QtdConsumida.Value = value; }
        }

        public Decimal QtdRetornada
        {
            get { return m_QtdRetornada.GetDecimal(); }
            set { m_QtdRetornada.Value = value; }
        }


        #endregion

        /// <summary>
        /// Builds a fresh dictionary on each call with four pairs, leaving out Id and NomeItem. The
        /// trailing comma after the last pair is allowed in C# collection initializers and adds no
        /// entry.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            return new Dictionary<string, string>()
            {
                { BlocoKReprocessamentoMercadoriaConsumida.FieldsName.ReprocessamentoProdutoInsumoId, BlocoKReprocessamentoMercadoriaConsumida.FieldsDescription.ReprocessamentoProdutoInsumoId   },
                { BlocoKReprocessamentoMercadoriaConsumida.FieldsName.CodItem, BlocoKReprocessamentoMercadoriaConsumida.FieldsDescription.CodItem                                                 },
                { BlocoKReprocessamentoMercadoriaConsumida.FieldsName.QtdConsumida, BlocoKReprocessamentoMercadoriaConsumida.FieldsDescription.QtdConsumida                                      },
                { BlocoKReprocessamentoMercadoriaConsumida.FieldsName.QtdRetornada, BlocoKReprocessamentoMercadoriaConsumida.FieldsDescription.QtdRetornada                                      },

            };
        }
    }



}
