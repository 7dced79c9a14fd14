/*
 * Maps one row of the AlteracaoItem table: an item whose code and description changed, with the
 * previous code and description and the date range of the change, linked by id to a parent
 * AlteracaoItemPeriodo. Each property reads and writes its own TableAdapterField. The FieldsName
 * strings act as column names and FieldsDescription supplies the matching display labels. Before
 * every add or update, a handler rejects the record if either date equals DateTime.MinValue, and
 * ObterColunas offers the name-to-label pairs for listing items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GaldeZa.DI.Entidades;
using Obberel.DI;

namespace GaldeZa.DI.SpedFiscal
{
    public class AlteracaoItem : TableAdapter
    {
        /// <summary>
        /// Column names used by the field definitions below and by callers that filter on them,
        /// such as the AlteracaoItemPeriodoId lookup that loads and deletes a period's items.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string AlteracaoItemPeriodoId = "AlteracaoItemPeriodoId";
            public static readonly string ItemCode = "ItemCode";
            public static readonly string DescricaoAtual = "DescricaoAtual";
            public static readonly string DescricaoAnterior = "DescricaoAnterior";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string CodigoAnterior = "CodigoAnterior";
        }
        /// <summary>
        /// Display labels that pair one-to-one with FieldsName; they are passed to each
        /// TableAdapterField and returned by ObterColunas.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string AlteracaoItemPeriodoId = "AlteracaoItemPeriodo";
            public static readonly string ItemCode = "Código do Item";
            public static readonly string DescricaoAtual = "Descrição Atual";
            public static readonly string DescricaoAnterior = "Descrição Anterior";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string CodigoAnterior = "Código Anterior";
        }

        public struct Definition
        {
            public static readonly string TableName = "AlteracaoItem";
        }

        /// <summary>
        /// Returns a new dictionary on each call, keyed by column name with the label as value,
        /// covering six columns. Id and AlteracaoItemPeriodoId are left out, so a view built from
        /// it shows only the item data.
        /// </summary>
        public static Dictionary<string, string> ObterColunas()
        {
            var colunas = new Dictionary<string, string>
                {
                    {FieldsName.ItemCode, FieldsDescription.ItemCode},
                    {FieldsName.DescricaoAtual, FieldsDescription.DescricaoAtual},
                    {FieldsName.DescricaoAnterior, FieldsDescription.DescricaoAnterior},
                    {FieldsName.DataInicial, FieldsDescription.DataInicial},
                    {FieldsName.DataFinal, FieldsDescription.DataFinal},
                    {FieldsName.CodigoAnterior, FieldsDescription.CodigoAnterior}
                };

            return colunas;
        }

        /// <summary>
        /// Key field, and the only field here built with the extra numeric and boolean arguments;
        /// the Id of AlteracaoItemPeriodo is declared the same way.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_AlteracaoItemPeriodoId = new TableAdapterField(FieldsName.AlteracaoItemPeriodoId, FieldsDescription.AlteracaoItemPeriodoId, DbType.Int32);
        private readonly TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, FieldsDescription.ItemCode, 60);
        private readonly TableAdapterField m_DescricaoAtual = new TableAdapterField(FieldsName.DescricaoAtual, FieldsDescription.DescricaoAtual, 200);
        private readonly TableAdapterField m_DescricaoAnterior = new TableAdapterField(FieldsName.DescricaoAnterior, FieldsDescription.DescricaoAnterior, 200);
        private readonly TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private readonly TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        private readonly TableAdapterField m_CodigoAnterior = new TableAdapterField(FieldsName.CodigoAnterior, FieldsDescription.CodigoAnterior, 60);

        /// <summary>
        /// Before-add and before-update both point at the same handler, so inserts and updates run
        /// the same date check.
        /// </summary>
        public AlteracaoItem() : base(Definition.TableName)
        {
            OnBeforeAdd += AlteracaoItem_OnBeforeSave;
            OnBeforeUpdate += AlteracaoItem_OnBeforeSave;

        }

        /// <summary>
        /// Throws a plain Exception naming the item code when DataInicial or DataFinal equals
        /// DateTime.MinValue. The start date is checked first, so an item with both dates at
        /// MinValue reports only the start date. For example, item "X1" with a valid start and
        /// DataFinal at MinValue raises the message about the final date.
        /// </summary>
        private void AlteracaoItem_OnBeforeSave(object Sender, TableAdapterEventArgs e)
        {
            if (DataInicial == DateTime.MinValue)
                throw new Exception(string.Format("Favor informar uma data inicial válida para o item - {0}.",ItemCode));

            if (DataFinal == DateTime.MinValue)
                throw new Exception(string.Format("Favor informar uma data final válida para o item - {0}.", ItemCode));
        }

        /// <summary>
        /// Builds a new adapter, whose event handlers are attached by the parameterless
        /// constructor, and then copies the given item's values into it through CopyBy.
        /// </summary>
        public AlteracaoItem(AlteracaoItem pAlteracaoItem): this()
           {
                   CopyBy(pAlteracaoItem);
           }
   
        #region Propriedades
   
        public int Id
        {
            get
            {
                return m_Id.GetInt32();
            }
            set
            {
                m_Id.Value = value;
            }
        }

        /// <summary>
        /// Holds the Id of the owning AlteracaoItemPeriodo; the period writes it into every child
        /// after the period itself is added or updated.
        /// </summary>
        public int AlteracaoItemPeriodoId
        {
            get
            {
                return m_AlteracaoItemPeriodoId.GetInt32();
            }
            set
            {
                m_AlteracaoItemPeriodoId.Value = value;
            }
        }
        public string ItemCode
        {
            get
            {
                return m_ItemCode.GetString();
            }
            set
            {
                m_ItemCode.Value = value;
            }
        }

        public string DescricaoAtual
        {
            get
            {
                return m_DescricaoAtual.GetString();
            }
            set
            {
                m_DescricaoAtual.Value = value;
            }
        }

        public string DescricaoAnterior
        {
            get
            {
                return m_DescricaoAnterior.GetString();
            }
            set
            {
                m_DescricaoAnterior.Value = value;
            }
        }

        public DateTime DataInicial
        {
            get
            {
                return m_DataInicial.GetDateTime();
            }
            set
            {
                m_DataInicial.Value = value;
            }
        }

        public DateTime DataFinal
        {
            get
            {
                return m_DataFinal.GetDateTime();
            }
            set
            {
                m_DataFinal.Value = value;
            }
        }

        public string CodigoAnterior
        {
            get
            {
                return m_CodigoAnterior.GetString();
            }
            set
            {
                m_CodigoAnterior.Value = value;
            }
        }

        #endregion
    }
}
