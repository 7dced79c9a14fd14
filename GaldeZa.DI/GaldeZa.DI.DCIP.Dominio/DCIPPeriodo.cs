/*
 * Maps one row of the DCIPPeriodo table to typed properties. Each TableAdapterField pairs a column
 * name from FieldsName with its caption from FieldsDescription and a DbType, and each property
 * reads or writes the value of its field. The base constructor receives the table name from
 * Definition.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.DCIP.Dominio
{
    /// <summary>O período da DCIP (SC) da entidade: o mês de referência para a utilização do crédito (registro 40).</summary>
    public class DCIPPeriodo : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "DCIPPeriodo";
        }

        /// <summary>
        /// These strings must match the table's column names exactly, because each field below is
        /// built from them.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataInicial = "Data Inicial";
        }

        /// <summary>
        /// Id is the only field built with the extra size and flag arguments. The other two fields
        /// give only a name, a caption and a type.
        /// </summary>
        private readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField _DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);

        public DCIPPeriodo() : base(Definition.TableName, false) { }

        public int Id { get { return _Id.GetInt32(); } set { _Id.Value = value; } }
        public int EntidadeId { get { return _EntidadeId.GetInt32(); } set { _EntidadeId.Value = value; } }
        /// <summary>
        /// Only a start date is stored. No end date or month field exists on this row.
        /// </summary>
        public DateTime DataInicial { get { return _DataInicial.GetDateTime(); } set { _DataInicial.Value = value; } }
    }
}
