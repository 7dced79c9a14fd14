/*
 * Maps one row of the TaxCodeCodigoTributacaoDia table, which ties a tax code and its description,
 * within an entity, to a tax classification id and code. Its layout mirrors
 * ItemCodigoTributacaoDia column for column, with TaxCode and TaxCodeDescription in place of the
 * item columns, and the same numbers 20, 256 and 30 on the text fields. ItemCodigoTributacaoDia's
 * copy constructor accepts an instance of this class, so the shared column names matter there.
 */
using System;
using System.Text;
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.DIA
{
    public class TaxCodeCodigoTributacaoDia : TableAdapter
    {
        /// <summary>
        /// TableName is the only string handed to the base constructor, so it alone decides which
        /// table an instance targets.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "TaxCodeCodigoTributacaoDia";
        }
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string TaxCode = "TaxCode";
            public static readonly string TaxCodeDescription = "TaxCodeDescription";
            public static readonly string CodigoTributacaoId = "CodigoTributacaoId";
            public static readonly string CodigoTributacaoCodigo = "CodigoTributacaoCodigo";
        }
        /// <summary>
        /// Labels pair with FieldsName entry by entry, and each readonly field below takes one of
        /// each, so a new column needs entries in both structs.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Nome da Entidade";
            public static readonly string TaxCode = "Código de Imposto";
            public static readonly string TaxCodeDescription = "Descrição";
            public static readonly string CodigoTributacaoId = "Código da Classificação";
            public static readonly string CodigoTributacaoCodigo = "Código de Tributo";
        }

        /// <summary>
        /// Only Id gets the extra numeric and boolean arguments. The fields marked readonly cannot
        /// be replaced after construction, so every property works on the same field objects for
        /// the life of the instance.
        /// </summary>
        readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        readonly TableAdapterField m_TaxCode = new TableAdapterField(FieldsName.TaxCode, FieldsDescription.TaxCode, 20);
        readonly TableAdapterField m_TaxCodeDescription = new TableAdapterField(FieldsName.TaxCodeDescription, FieldsDescription.TaxCodeDescription, 256);
        readonly TableAdapterField m_CodigoTributacaoId = new TableAdapterField(FieldsName.CodigoTributacaoId, FieldsDescription.CodigoTributacaoId, DbType.Int32);
        readonly TableAdapterField m_CodigoTributacaoCodigo = new TableAdapterField(FieldsName.CodigoTributacaoCodigo, FieldsDescription.CodigoTributacaoCodigo, 30);

        /// <summary>
        /// The copy constructor chains here first, so the base gets the table name before CopyBy
        /// runs.
        /// </summary>
        public TaxCodeCodigoTributacaoDia() : base(Definition.TableName, false)
        {

        }

        /// <summary>
        /// Unlike the ItemCodigoTributacaoDia constructor, this one takes its own type, so the
        /// source and the target have identical columns.
        /// </summary>
        public TaxCodeCodigoTributacaoDia(TaxCodeCodigoTributacaoDia pCodigoTributacaoImposto) : this()
        {
            this.CopyBy(pCodigoTributacaoImposto);
        }

        /// <summary>
        /// Getters convert with GetInt32 or GetString, and setters assign Value unchanged.
        /// EntidadeId, CodigoTributacaoId and CodigoTributacaoCodigo share their names with the
        /// item-based adapter.
        /// </summary>
        public int Id { get => m_Id.GetInt32(); set => m_Id.Value = value; }
        public int EntidadeId { get => m_EntidadeId.GetInt32(); set => m_EntidadeId.Value = value; }
        public string TaxCode { get => m_TaxCode.GetString(); set => m_TaxCode.Value = value; }
        public string TaxCodeDescription { get => m_TaxCodeDescription.GetString(); set => m_TaxCodeDescription.Value = value; }
        public int CodigoTributacaoId { get => m_CodigoTributacaoId.GetInt32(); set => m_CodigoTributacaoId.Value = value; }
        public string CodigoTributacaoCodigo { get => m_CodigoTributacaoCodigo.GetString(); set => m_CodigoTributacaoCodigo.Value = value; }
    }
}
