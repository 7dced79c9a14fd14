/*
 * Maps one row of the ProcessoReferenciadoFiltros table onto typed properties. Each private
 * TableAdapterField holds a column's name, label and type, and the public properties read and
 * write that field's value, so loading and saving go through the TableAdapter base with the table
 * name given in the constructor. The nested structs keep column names and labels in one place, so
 * field declarations and any queries share the same strings.
 */
using Obberel.DI;
using System;
using GaldeZa.Dominio;
using GaldeZa.Dominio.ProcessoReferenciadoFiltros;

namespace GaldeZa.DI.ProcessosReferenciado
{
    public class ProcessoReferenciadoFiltros : TableAdapter
    {
        #region Colunas

        /// <summary>
        /// Id is the only column built with the extra numeric and boolean arguments. Its column
        /// name and label come from FieldsName and FieldsDescription below.
        /// </summary>
        private TableAdapterField m_id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_entidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        private TableAdapterField m_relacaoId = new TableAdapterField(FieldsName.RelacaoId, FieldsDescription.RelacaoId, System.Data.DbType.Int32);
        /// <summary>
        /// RelacaoCodigo uses the overload that takes a number instead of a DbType, as the
        /// string-valued columns in these adapters do.
        /// </summary>
        private TableAdapterField m_relacaoCode = new TableAdapterField(FieldsName.RelacaoCodigo, FieldsDescription.RelacaoCodigo, 10);
        private TableAdapterField m_tipoFiltroId = new TableAdapterField(FieldsName.TipoFiltroId, FieldsDescription.TipoFiltroId, System.Data.DbType.Int32);

        #endregion

        #region Métodos

        public ProcessoReferenciadoFiltros()
            : base(Definition.TableName, false)
        {
        }

        #endregion

        #region Campos

        public int Id { get { return m_id.GetInt32(); } set { m_id.Value = value; } }
        public int EntidadeId { get { return m_entidadeId.GetInt32(); } set { m_entidadeId.Value = value; } }
        public int RelacaoId { get { return m_relacaoId.GetInt32(); } set { m_relacaoId.Value = value; } }
        public string RelacaoCodigo { get { return m_relacaoCode.ToString(); } set { m_relacaoCode.Value = value; } }
        public int TipoFiltroId { get { return m_tipoFiltroId.GetInt32(); } set { m_tipoFiltroId.Value = value; } }
        /// <summary>
        /// Casts straight to and from TipoFiltroId, so it stores no value of its own. An integer
        /// with no matching enum member, say 99, still round-trips as (TipoFiltroEnum)99 rather
        /// than failing.
        /// </summary>
        public TipoFiltroEnum TipoFiltroEnum { get { return (TipoFiltroEnum)TipoFiltroId; } set { TipoFiltroId = (Int32)value; } }

        #endregion

        #region Definições

        public struct Definition
        {
            public static readonly string TableName = "ProcessoReferenciadoFiltros";
        }

        public struct FieldsName 
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string RelacaoId = "RelacaoId";
            public static readonly string RelacaoCodigo = "RelacaoCodigo";
            public static readonly string TipoFiltroId = "TipoFiltroId";
        }

        /// <summary>
        /// These are the readable labels passed as each field's second constructor argument.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "ID da Entidade";
            public static readonly string RelacaoId = "Id do Filtro selecionado";
            public static readonly string RelacaoCodigo = "Código do Filtro selecionado";
            public static readonly string TipoFiltroId = "Tipo do Filtro";
        }

        #endregion
    }

}
