/*
 * Maps one row of the PisCofins1700RetencaoUsada table onto typed properties through the
 * TableAdapter base from Obberel.DI. Each column appears three times: a column name in FieldsName,
 * a display label in FieldsDescription, and a private TableAdapterField built from both. The
 * matching public property reads that field through a typed getter and writes through Value. A row
 * links an entity, a 1700 record and a settings period, and holds a date plus three decimal
 * retention amounts.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    using System;
    using System.Data;
    using Obberel.DI;

    public class PisCofins1700RetencaoUsada : TableAdapter
    {
        /// <summary>
        /// Holds the table name that the constructor passes to the base; it carries no instance
        /// data.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PisCofins1700RetencaoUsada";
        }

        /// <summary>
        /// Each column name is spelled exactly like the property that exposes it, so callers can
        /// refer to columns through these members instead of string literals.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string PisCofins1700Id = "PisCofins1700Id";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
            public static readonly string PeriodoUsoRetencao = "PeriodoUsoRetencao";
            public static readonly string RetencaoUtilizada = "RetencaoUtilizada";
            public static readonly string RetencaoPeriodoSeguinte = "RetencaoPeriodoSeguinte";
            public static readonly string RetencaoAnterior = "RetencaoAnterior";
        }

        /// <summary>
        /// Display labels for the same columns; a label is tied to its column only where both are
        /// passed together to a TableAdapterField below.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string PisCofins1700Id = "Nª Registro 1700";
            public static readonly string PisCofinsSettingId = "Nº Periodo";
            public static readonly string PeriodoUsoRetencao = "Período Uso Retenção";
            public static readonly string RetencaoUtilizada = "Retenção Utilizada";
            public static readonly string RetencaoPeriodoSeguinte = "Retenção Período Seguinte";
            public static readonly string RetencaoAnterior = "Retenção Anterior";
        }

        /// <summary>
        /// Id is the only field built with the longer overload and its extra arguments 11, 0, true,
        /// true; every other field uses the three-argument form with just a DbType.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField _PisCofins1700Id = new TableAdapterField(FieldsName.PisCofins1700Id, FieldsDescription.PisCofins1700Id, DbType.Int32);
        private TableAdapterField _PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, DbType.Int32);
        private TableAdapterField _PeriodoUsoRetencao = new TableAdapterField(FieldsName.PeriodoUsoRetencao, FieldsDescription.PeriodoUsoRetencao, DbType.DateTime);
        /// <summary>
        /// The used, next-period and previous retention amounts are separate decimal columns, and
        /// nothing in this class computes one from the others, so any balance among them has to be
        /// kept by the caller.
        /// </summary>
        private TableAdapterField _RetencaoUtilizada = new TableAdapterField(FieldsName.RetencaoUtilizada, FieldsDescription.RetencaoUtilizada, DbType.Decimal);
        private TableAdapterField _RetencaoPeriodoSeguinte = new TableAdapterField(FieldsName.RetencaoPeriodoSeguinte, FieldsDescription.RetencaoPeriodoSeguinte, DbType.Decimal);
        private TableAdapterField _RetencaoAnterior = new TableAdapterField(FieldsName.RetencaoAnterior, FieldsDescription.RetencaoAnterior, DbType.Decimal);

        /// <summary>
        /// In C#, instance field initializers run before the base constructor, so every
        /// TableAdapterField above already exists when the table name and false reach the base.
        /// </summary>
        public PisCofins1700RetencaoUsada() : base(PisCofins1700RetencaoUsada.Definition.TableName, false)
        {
        }
        /// <summary>
        /// Chains to the parameterless constructor first, so the table name is set before CopyBy
        /// receives the source row.
        /// </summary>
        public PisCofins1700RetencaoUsada(PisCofins1700RetencaoUsada pisCofins1700RetencaoUsada) : this()
        {
            base.CopyBy(pisCofins1700RetencaoUsada);
        }

        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }
        public int EntidadeId
        {
            get { return _EntidadeId.GetInt32(); }
            set { _EntidadeId.Value = value; }
        }
        public int PisCofins1700Id
        {
            get { return _PisCofins1700Id.GetInt32(); }
            set { _PisCofins1700Id.Value = value; }
        }
        public int PisCofinsSettingId
        {
            get { return _PisCofinsSettingId.GetInt32(); }
            set { _PisCofinsSettingId.Value = value; }
        }
        public DateTime PeriodoUsoRetencao
        {
            get { return _PeriodoUsoRetencao.GetDateTime(); }
            set { _PeriodoUsoRetencao.Value = value; }
        }
        public decimal RetencaoUtilizada
        {
            get { return _RetencaoUtilizada.GetDecimal(); }
            set { _RetencaoUtilizada.Value = value; }
        }
        public decimal RetencaoPeriodoSeguinte
        {
            get { return _RetencaoPeriodoSeguinte.GetDecimal(); }
            set { _RetencaoPeriodoSeguinte.Value = value; }
        }
        public decimal RetencaoAnterior
        {
            get { return _RetencaoAnterior.GetDecimal(); }
            set { _RetencaoAnterior.Value = value; }
        }

    }
}
