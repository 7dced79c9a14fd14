/*
 * Maps one row of the ApuracaoPeriodoInfAdicional table to typed properties for the TableAdapter
 * base. Each property reads and writes a private TableAdapterField, built once from the matching
 * FieldsName column name and FieldsDescription label. Origem is exposed twice: OrigemId holds the
 * stored integer, and Origem casts it to and from OrigemStatusEnum. ObterPeloIdDoPeriodo loads the
 * rows of one period through DBTaxOne.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using TaxOne.Tipos;
using Obberel.DI;
using GaldeZa.DI.Comum;

namespace GaldeZa.DI.Apuracao.InormacoesAdicionais
{
    /// <summary>
    /// Represents a record of <see cref="ApuracaoPeriodoInfAdicional"/>.
    /// </summary>
    public class ApuracaoPeriodoInfAdicional : TableAdapter
    {
        #region Table Definition

        /// <summary>
        /// Holds the table name passed to the base constructor, so the class is bound to the table
        /// by this one string.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Gets the adapted table name.
            /// </summary>
            public static readonly string TableName = "ApuracaoPeriodoInfAdicional";
        }

        /// <summary>
        /// Column names as stored in the table; ObterPeloIdDoPeriodo uses PeriodoId from here as
        /// its filter key, so changing a value here changes the column the queries target.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string PeriodoId = "PeriodoId";
            public static readonly string CodInfAdicional = "CodInfAdicional";
            public static readonly string DescInfAdicional = "DescInfAdicional";
            public static readonly string Valor = "Valor";
            public static readonly string Complemento = "Complemento";
            public static readonly string Origem = "Origem";
            public static readonly string IndApuracaoICMSId = "IndApuracaoICMSId";
            public static readonly string IndApuracaoICMSDesc = "IndApuracaoICMSDesc";
        }

        /// <summary>
        /// Display labels, paired member by member with FieldsName when each TableAdapterField
        /// below is built.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string PeriodoId = "Id Do Período";
            public static readonly string CodInfAdicional = "Cod. Inf. Adicional";
            public static readonly string DescInfAdicional = "Desc. Inf. Adicional";
            public static readonly string Valor = "Valor";
            public static readonly string Complemento = "Complemento";
            public static readonly string Origem = "Origem";
            public static readonly string IndApuracaoICMSId = "Indicador Apuração ICMS";
            public static readonly string IndApuracaoICMSDesc = "Desc. Indicador Apuração ICMS";
        }

        #endregion Table Definition

        /// <summary>
        /// Id is the only field built with two trailing true flags after its type, 11 and 0; the
        /// other Int32 columns pass just the type.
        /// </summary>
        private readonly TableAdapterField m_Id =
            new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_PeriodoId =
            new TableAdapterField(FieldsName.PeriodoId, FieldsDescription.PeriodoId, DbType.Int32);
        /// <summary>
        /// Text columns pass a number in place of a DbType, as DescInfAdicional, Complemento and
        /// IndApuracaoICMSDesc also do.
        /// </summary>
        private readonly TableAdapterField m_CodInfAdicional =
            new TableAdapterField(FieldsName.CodInfAdicional, FieldsDescription.CodInfAdicional, 200);
        private readonly TableAdapterField m_DescInfAdicional =
            new TableAdapterField(FieldsName.DescInfAdicional, FieldsDescription.DescInfAdicional, 500);
        /// <summary>
        /// Valor is the only Decimal column, built with 19 and 2 after its type.
        /// </summary>
        private readonly TableAdapterField m_Valor =
            new TableAdapterField(FieldsName.Valor, FieldsDescription.Valor, DbType.Decimal, 19, 2);
        private readonly TableAdapterField m_Complemento =
            new TableAdapterField(FieldsName.Complemento, FieldsDescription.Complemento, 500);
        private readonly TableAdapterField m_Origem =
            new TableAdapterField(FieldsName.Origem, FieldsDescription.Origem, DbType.Int32);
        private readonly TableAdapterField m_IndApuracaoICMSId =
            new TableAdapterField(FieldsName.IndApuracaoICMSId, FieldsDescription.IndApuracaoICMSId, DbType.Int32);
        private readonly TableAdapterField m_IndApuracaoICMSDesc =
            new TableAdapterField(FieldsName.IndApuracaoICMSDesc, FieldsDescription.IndApuracaoICMSDesc, 100);

        #region Class Constructor

        /// <summary>
        /// Passes the table name from Definition and false to TableAdapter; no field value is set
        /// here.
        /// </summary>
        public ApuracaoPeriodoInfAdicional() : base(Definition.TableName, false)
        {
        }

        #endregion Class Constructor

        #region Public Properties

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int PeriodoId
        {
            get { return m_PeriodoId.GetInt32(); }
            set { m_PeriodoId.Value = value; }
        }

        /// <summary>
        /// Gets or Sets field CodInfAdicional
        /// </summary>
        public string CodInfAdicional
        {
            get { return m_CodInfAdicional.GetString(); }
            set { m_CodInfAdicional.Value = value; }
        }

        public string DescInfAdicional
        {
            get { return m_DescInfAdicional.GetString(); }
            set { m_DescInfAdicional.Value = value; }
        }

        /// <summary>
        /// Gets or Sets field Valor
        /// </summary>
        public decimal Valor
        {
            get { return m_Valor.GetDecimal(); }
            set { m_Valor.Value = value; }
        }

        /// <summary>
        /// Gets or Sets field Complemento
        /// </summary>
        public string Complemento
        {
            get { return m_Complemento.GetString(); }
            set { m_Complemento.Value = value; }
        }

        /// <summary>
        /// Raw integer behind Origem; both properties share m_Origem, so setting either one changes
        /// what the other returns.
        /// </summary>
        public int OrigemId
        {
            get { return m_Origem.GetInt32(); }
            set { m_Origem.Value = value; }
        }

        public OrigemStatusEnum Origem
        {
            // The cast does no range check, so a stored integer with no matching OrigemStatusEnum
            // member comes back as an unnamed enum value.
            get { return (OrigemStatusEnum)OrigemId; }
            // The enum is boxed and converted with the To<int> extension before being stored
            // through OrigemId.
            set { OrigemId = ((object)value).To<int>(); }
        }

        public int IndApuracaoICMSId
        {
            get { return m_IndApuracaoICMSId.GetInt32(); }
            set { m_IndApuracaoICMSId.Value = value; }
        }

        public string IndApuracaoICMSDesc
        {
            get { return m_IndApuracaoICMSDesc.GetString(); }
            set { m_IndApuracaoICMSDesc.Value = value; }
        }

        #endregion Public Properties

        /// <summary>
        /// Obtém info adicionais configuradas para período selecionado
        /// </summary>
        /// <param name="periodo">Id do periodo da apuração</param>
        public List<ApuracaoPeriodoInfAdicional> ObterPeloIdDoPeriodo(int periodo)
        {
            // Filters on PeriodoId alone and returns new instances; the values held by this
            // instance are not used, so any instance can make the call. For periodo 5, every row
            // whose PeriodoId column equals 5 is returned.
            return DBTaxOne.GetAll<ApuracaoPeriodoInfAdicional>(
                new KeyValuePair<string, object>(ApuracaoPeriodoInfAdicional.FieldsName.PeriodoId, periodo)
            );
        }
    }
}
