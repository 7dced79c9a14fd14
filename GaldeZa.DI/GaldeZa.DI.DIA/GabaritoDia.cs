/*
 * Maps one row of the GabaritoDia table: an integer key, the entity it belongs to and a start and
 * end date. Each column lives in a TableAdapterField, and a typed property converts it on read and
 * assigns it on write.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.DIA
{
    /// <summary>Gabarito (matriz nacional) da DIA da entidade: o período das entradas interestaduais cujos itens ele declara.</summary>
    public class GabaritoDia : TableAdapter
    {
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Holds the entity's integer key as a plain Int32 column, so the row is tied to one
        /// entity.
        /// </summary>
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        /// <summary>
        /// The start and end dates are two separate DateTime columns. This class does not check
        /// that the start comes before the end.
        /// </summary>
        private readonly TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private readonly TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);

        public struct Definition
        {
            public static readonly string TableName = "GabaritoDia";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Código";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
        }

        public GabaritoDia() : base(Definition.TableName, false)
        {
        }

        public int Id { get => m_Id.GetInt32(); set => m_Id.Value = value; }
        public int EntidadeId { get => m_EntidadeId.GetInt32(); set => m_EntidadeId.Value = value; }
        /// <summary>
        /// Both date getters convert the stored value with GetDateTime, so reading a date returns
        /// whatever the field holds, converted to DateTime.
        /// </summary>
        public DateTime DataInicial { get => m_DataInicial.GetDateTime(); set => m_DataInicial.Value = value; }
        public DateTime DataFinal { get => m_DataFinal.GetDateTime(); set => m_DataFinal.Value = value; }
    }
}
