/*
 * Maps one row of the PisCofinsM611 table onto typed properties through the TableAdapter base.
 * Each column is a TableAdapterField built from a column key in FieldsName and a display label in
 * FieldsDescription. Each public property reads its field with a typed getter and writes by
 * assigning Value, so the properties keep no state of their own. Two enum-typed properties sit
 * over integer columns and share storage with them, so setting either view changes the same field.
 * The copy constructor first runs the default one, which passes the table name to the base, and
 * then hands the source row to CopyBy.
 */
using System;
using Obberel.DI;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>
    /// Amounts are Decimal columns, codes and ids are Int32 columns, DocDate is the only DateTime
    /// and GeradoAutomatico the only Boolean.
    /// </summary>
    public class PisCofinsM611 : TableAdapter
    {
        public struct Definition
        {
            /// <summary>
            /// Passed to the base constructor, so every instance of this class binds to this one
            /// table name.
            /// </summary>
            public static readonly string TableName = "PisCofinsM611";
        }

        public PisCofinsM611()
            : base(Definition.TableName)
        { }

        /// <summary>
        /// Chains to this() before calling CopyBy, so the base already has its table name and every
        /// field initializer has run by the time the source is copied from.
        /// </summary>
        public PisCofinsM611(PisCofinsM611 pisCofinsM611)
            : this() => CopyBy(pisCofinsM611);

        /// <summary>
        /// Column keys. Each string is the first argument of a TableAdapterField below, so renaming
        /// one changes the column that field binds to.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string PisCofinsM610Id = "PisCofinsM610Id";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
            public static readonly string CodigoContribSocial = "CodigoContribSocial";
            public static readonly string DocDate = "DocDate";
            public static readonly string TipoSociedadeCooperativa = "TipoSociedadeCooperativa";
            public static readonly string BaseCalculoContribAntesExclusoesCooperativas = "BaseCalculoContribAntesExclusoesCooperativas";
            public static readonly string ValorExclusaoEspecificasGeral = "ValorExclusaoEspecificasGeral";
            public static readonly string ValorExclusoesBaseEspecificaTipoSociedade = "ValorExclusoesBaseEspecificaTipoSociedade";
            public static readonly string BaseCalculoAposExclusoesEspecificas = "BaseCalculoAposExclusoesEspecificas";
            public static readonly string GeradoAutomatico = "GeradoAutomatico";
        }

        /// <summary>
        /// Display labels passed as the second argument of each field. Several of them repeat the
        /// key text unchanged.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nº Entidade";
            public static readonly string PisCofinsM610Id = "PisCofinsM610Id";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
            public static readonly string CodigoContribSocial = "CodigoContribSocial";
            public static readonly string DocDate = "Data de Operação";
            public static readonly string TipoSociedadeCooperativa = "Tipo de Sociedade Cooperativa";
            public static readonly string BaseCalculoContribAntesExclusoesCooperativas = "Base de Cálculo da Contribuição antes das Exclusões da Cooperativas";
            public static readonly string ValorExclusaoEspecificasGeral = "Valor de Exclusão Específica das Cooperativas em Geral";
            public static readonly string ValorExclusoesBaseEspecificaTipoSociedade = "Valor das Exclusões da Base de Cálculo Especifica do Tipo da Sociedade Cooperativa";
            public static readonly string BaseCalculoAposExclusoesEspecificas = "Base de Cálculo, após as Exclusões Especificas";
            public static readonly string GeradoAutomatico = "Gerado Automatico";
        }

        /// <summary>
        /// Id is the only field built with the longer constructor, which takes four extra
        /// arguments. Every other field passes only key, label and DbType.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        private TableAdapterField m_PisCofinsM610Id = new TableAdapterField(FieldsName.PisCofinsM610Id, FieldsDescription.PisCofinsM610Id, System.Data.DbType.Int32);
        private TableAdapterField m_PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, System.Data.DbType.Int32);
        /// <summary>
        /// The key here is read from FieldsDescription.CodigoContribSocial, which holds the same
        /// text as FieldsName.CodigoContribSocial. Editing that label would therefore also change
        /// the column this field binds to.
        /// </summary>
        private TableAdapterField m_CodigoContribSocial = new TableAdapterField(FieldsDescription.CodigoContribSocial, FieldsDescription.CodigoContribSocial, System.Data.DbType.Int32);
        private TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, System.Data.DbType.DateTime);
        private TableAdapterField m_TipoSociedadeCooperativa = new TableAdapterField(FieldsName.TipoSociedadeCooperativa, FieldsDescription.TipoSociedadeCooperativa, System.Data.DbType.Int32);
        private TableAdapterField m_BaseCalculoContribAntesExclusoesCooperativas = new TableAdapterField(FieldsName.BaseCalculoContribAntesExclusoesCooperativas, FieldsDescription.BaseCalculoContribAntesExclusoesCooperativas, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorExclusaoEspecificasGeral = new TableAdapterField(FieldsName.ValorExclusaoEspecificasGeral, FieldsDescription.ValorExclusaoEspecificasGeral, System.Data.DbType.Decimal);
        private TableAdapterField m_ValorExclusoesBaseEspecificaTipoSociedade = new TableAdapterField(FieldsName.ValorExclusoesBaseEspecificaTipoSociedade, FieldsDescription.ValorExclusoesBaseEspecificaTipoSociedade, System.Data.DbType.Decimal);
        private TableAdapterField m_BaseCalculoAposExclusoesEspecificas = new TableAdapterField(FieldsName.BaseCalculoAposExclusoesEspecificas, FieldsDescription.BaseCalculoAposExclusoesEspecificas, System.Data.DbType.Decimal);
        private TableAdapterField m_GeradoAutomatico = new TableAdapterField(FieldsName.GeradoAutomatico, FieldsDescription.GeradoAutomatico, System.Data.DbType.Boolean);

        #region Campos Propriedades
        /// <summary>
        /// Getters go straight to the backing TableAdapterField and setters assign its Value, so
        /// whatever is set here is exactly what the base class holds for the column.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }
        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }
        public int PisCofinsM610Id
        {
            get { return m_PisCofinsM610Id.GetInt32(); }
            set { m_PisCofinsM610Id.Value = value; }
        }
        public int PisCofinsSettingId
        {
            get { return m_PisCofinsSettingId.GetInt32(); }
            set { m_PisCofinsSettingId.Value = value; }
        }
        public int CodigoContribSocial
        {
            get { return m_CodigoContribSocial.GetInt32(); }
            set { m_CodigoContribSocial.Value = value; }
        }
        /// <summary>
        /// Enum view of CodigoContribSocial. The getter casts the stored integer, and an integer
        /// with no matching member still casts without error. The setter converts back with
        /// To&lt;int&gt; and writes through the integer property, so both views always agree.
        /// </summary>
        public ContribuicaoSocialApuradaEnum ContribuicaoSocialApuradaEnum
        {
            get { return (ContribuicaoSocialApuradaEnum)CodigoContribSocial; }
            set { CodigoContribSocial = value.To<int>(); }
        }

        public DateTime DocDate
        {
            get { return m_DocDate.GetDateTime(); }
            set { m_DocDate.Value = value; }
        }
        public int TipoSociedadeCooperativa
        {
            get { return m_TipoSociedadeCooperativa.GetInt32(); }
            set { m_TipoSociedadeCooperativa.Value = value; }
        }
        /// <summary>
        /// Typed view of TipoSociedadeCooperativa as TipoSociedadeCooperativaEnum. Reads cast the
        /// stored integer and writes go back through TipoSociedadeCooperativa, so the two
        /// properties share one field.
        /// </summary>
        public TipoSociedadeCooperativaEnum IndicadorTipoAjusteEnum
        {
            get { return (TipoSociedadeCooperativaEnum)TipoSociedadeCooperativa; }
            set { this.TipoSociedadeCooperativa = value.To<int>();; }
        }

        /// <summary>
        /// The four decimal amounts are stored independently. Nothing in this class derives
        /// BaseCalculoAposExclusoesEspecificas from the other three, so callers must set each value
        /// themselves.
        /// </summary>
        public decimal BaseCalculoContribAntesExclusoesCooperativas
        {
            get { return m_BaseCalculoContribAntesExclusoesCooperativas.GetDecimal(); }
            set { m_BaseCalculoContribAntesExclusoesCooperativas.Value = value; }
        }
        public decimal ValorExclusaoEspecificasGeral
        {
            get { return m_ValorExclusaoEspecificasGeral.GetDecimal(); }
            set { m_ValorExclusaoEspecificasGeral.Value = value; }
        }
        public decimal ValorExclusoesBaseEspecificaTipoSociedade
        {
            get { return m_ValorExclusoesBaseEspecificaTipoSociedade.GetDecimal(); }
            set { m_ValorExclusoesBaseEspecificaTipoSociedade.Value = value; }
        }
        public decimal BaseCalculoAposExclusoesEspecificas
        {
            get { return m_BaseCalculoAposExclusoesEspecificas.GetDecimal(); }
            set { m_BaseCalculoAposExclusoesEspecificas.Value = value; }
        }
        /// <summary>
        /// Read with GetBoolean, whereas PisCofinsM615 reads its flag of the same name with
        /// GetBool.
        /// </summary>
        public bool GeradoAutomatico
        {
            get { return m_GeradoAutomatico.GetBoolean(); }
            set { m_GeradoAutomatico.Value = value; }
        }
        #endregion
    }
}
