/*
 * Maps one row of the CfopPisCofins table, linking a CFOP code and its text to an entity, a credit
 * base-calculation code and a flag, with each value held in a TableAdapterField. The properties
 * are typed views over those fields: setters store into Value, and getters read it back with
 * GetInt32, GetString or GetBoolean. BaseCalculoCreditoEnum is a second view over the same stored
 * integer as BaseCalculoCreditoId, so the two always agree.
 */
using System;
using Obberel.DI;
using GaldeZa.Dominio.PisCofins;
using GaldeZa.Dominio.Repositories;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class CfopPisCofins : TableAdapter
    {
        /// <summary>
        /// Only Id carries the extra arguments (11, 0, true, true). The other fields give a column
        /// key, a label and either a DbType or, for the text fields CfopId and CfopName, a number.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        private TableAdapterField m_CfopId = new TableAdapterField(FieldsName.CfopId, FieldsDescription.CfopId, 10);
        /// <summary>
        /// Its label comes from FieldsDescription.Cfop, because FieldsDescription has no CfopName
        /// member.
        /// </summary>
        private TableAdapterField m_CfopName = new TableAdapterField(FieldsName.CfopName, FieldsDescription.Cfop, 400);
        private TableAdapterField m_BaseCalculoCreditoId = new TableAdapterField(FieldsName.BaseCalculoCreditoId, FieldsDescription.BaseCalculoCreditoId, System.Data.DbType.Int32);
        private TableAdapterField m_NotBook = new TableAdapterField(FieldsName.NotBook, FieldsDescription.NotBook, System.Data.DbType.Boolean);

        /// <summary>
        /// Unlike the domain tables in this namespace, this constructor attaches no event handlers.
        /// </summary>
        public CfopPisCofins() : base(Definition.TableName, false)
        {

        }

        /// <summary>
        /// Runs this() first so every field object exists, then CopyBy fills them from the given
        /// record.
        /// </summary>
        public CfopPisCofins(CfopPisCofins pCfopPisCofins) : this()
        {
            CopyBy(pCfopPisCofins);
        }

        public int Id
        {
            set
            {
                m_Id.Value = value;
            }
            get
            {
                return m_Id.GetInt32();
            }
        }

        public int EntidadeId
        {
            set
            {
                m_EntidadeId.Value = value;
            }
            get
            {
                return m_EntidadeId.GetInt32();
            }
        }

        public string CfopId
        {
            set
            {
                m_CfopId.Value = value;
            }
            get
            {
                return m_CfopId.GetString();
            }
        }

        public string CfopName
        {
            set
            {
                m_CfopName.Value = value;
            }
            get
            {
                return m_CfopName.GetString();
            }
        }

        public int BaseCalculoCreditoId
        {
            set
            {
                m_BaseCalculoCreditoId.Value = value;
            }
            get
            {
                return m_BaseCalculoCreditoId.GetInt32();
            }
        }

        /// <summary>
        /// The setter converts with To&lt;int&gt;() and writes BaseCalculoCreditoId. The getter is
        /// a plain C# cast, which does not check membership, so a stored 0 with no matching member
        /// still comes back as (BaseCalculoCreditoEnum)0.
        /// </summary>
        public BaseCalculoCreditoEnum BaseCalculoCreditoEnum
        {
            set
            {
                BaseCalculoCreditoId = value.To<int>();
            }
            get
            {
                return (BaseCalculoCreditoEnum)BaseCalculoCreditoId;
            }
        }

        public bool NotBook
        {
            set
            {
                m_NotBook.Value = value;
            }
            get
            {
                return m_NotBook.GetBoolean();
            }
        }

        public struct Definition
        {
            public static readonly string TableName = "CfopPisCofins";
        }

        /// <summary>
        /// Column keys, passed as the first argument of each field constructor above.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string CfopId = "CfopId";
            public static readonly string CfopName = "CfopName";
            public static readonly string BaseCalculoCreditoId = "BaseCalculoCreditoId";
            public static readonly string NotBook = "NotBook";
        }

        /// <summary>
        /// Portuguese labels, passed as the second argument of each field constructor. There is no
        /// CfopName entry; Cfop serves that field.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nome da Entidade";
            public static readonly string CfopId = "CFOP";
            public static readonly string Cfop = "CFOP (Descrição)";
            public static readonly string BaseCalculoCreditoId = "Código de Base de Calculo Crédito";
            public static readonly string NotBook = "Não Considerar no arquivo";
        }
    }
}
