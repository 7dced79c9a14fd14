/*
 * Maps one PisCofinsF800 row and refuses to add or update it while a required value is missing or
 * negative. The constructor hooks OnBeforeAdd and OnBeforeUpdate to handlers that both call
 * ValidaCampos, which throws on the first failing check and so stops the save. The copy
 * constructor chains to the parameterless one before CopyBy, so copies keep those hooks.
 * NaturezaEventoSucessaoEnum gives an enum view of the same stored int as
 * IndicadorNaturezaEventoId. ObterColunas returns a column-name-to-label map of the data-entry
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using GaldeZa.DI.Settings;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsF800 : TableAdapter
    {
        /// <summary>
        /// Id is the only field built with extra arguments beyond its type.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_IndicadorNaturezaEventoId = new TableAdapterField(FieldsName.IndicadorNaturezaEventoId, FieldsDescription.IndicadorNaturezaEventoId, DbType.Int32);
        private TableAdapterField m_DataEvento = new TableAdapterField(FieldsName.DataEvento, FieldsDescription.DataEvento, DbType.DateTime);
        private TableAdapterField m_Cnpj = new TableAdapterField(FieldsName.Cnpj, FieldsDescription.Cnpj, 18);
        /// <summary>
        /// m_DataPeriodo backs the DataPeriodoApuracao property; its column name is
        /// FieldsName.DataPeriodoApuracao, not a name drawn from the field's own.
        /// </summary>
        private TableAdapterField m_DataPeriodo = new TableAdapterField(FieldsName.DataPeriodoApuracao, FieldsDescription.DataPeriodoApuracao, DbType.DateTime);
        private TableAdapterField m_CodigoCredito = new TableAdapterField(FieldsName.CodigoCredito, FieldsDescription.CodigoCredito, DbType.Int32);
        private TableAdapterField m_ValorCreditoPisPasep = new TableAdapterField(FieldsName.ValorCreditoPisPasep, FieldsDescription.ValorCreditoPisPasep, DbType.Decimal);
        private TableAdapterField m_ValorCreditoCofins = new TableAdapterField(FieldsName.ValorCreditoCofins, FieldsDescription.ValorCreditoCofins, DbType.Decimal);
        /// <summary>
        /// PercentualCredito is stored and listed by ObterColunas, but ValidaCampos does not check
        /// it.
        /// </summary>
        private TableAdapterField m_PercentualCredito = new TableAdapterField(FieldsName.PercentualCredito, FieldsDescription.PercentualCredito, DbType.Decimal);
        private TableAdapterField m_PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, DbType.Int32);

        /// <summary>
        /// Registering the handlers here means each instance, copies included, is validated before
        /// add and before update.
        /// </summary>
        public PisCofinsF800() : base(Definition.TableName,
            false)
        {

            OnBeforeAdd += OnOnBeforeAdd;
            OnBeforeUpdate += OnOnBeforeUpdate;
        }

        #region "Eventos"

        /// <summary>
        /// Update runs the same checks as add.
        /// </summary>
        private void OnOnBeforeUpdate(object sender, TableAdapterEventArgs e)
        {
            ValidaCampos();
        }

        /// <summary>
        /// Add shares ValidaCampos with update, so any change to the checks applies to both.
        /// </summary>
        private void OnOnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            ValidaCampos();
        }

        #endregion

        /// <summary>
        /// The checks run in a fixed order and each throws a plain Exception with a Portuguese
        /// message, so only the first failure is reported. IndicadorNaturezaEventoId and
        /// CodigoCredito pass at 0 and fail at -1, and the two credit amounts pass at 0m and fail
        /// below it. DataEvento and DataPeriodoApuracao fail only when equal to DateTime.MinValue.
        /// Cnpj fails only when exactly equal to string.Empty, so " " passes. EntidadeId,
        /// PercentualCredito and PisCofinsSettingId are not checked.
        /// </summary>
        private void ValidaCampos()
        {

            //*Natureza do evento:
            if (IndicadorNaturezaEventoId < 0)
                throw new Exception($"O campo [{FieldsDescription.IndicadorNaturezaEventoId}] é obrigatório");

            //*Data do Evento:
            if (DataEvento == DateTime.MinValue)
                throw new Exception($"O campo [{FieldsDescription.DataEvento}] é obrigatório");

            //*Cnpj:
            if (Cnpj == string.Empty)
                throw new Exception("O campo [CNPJ] é obrigatório");

            //*Data do apuração:
            if (DataPeriodoApuracao == DateTime.MinValue)
                throw new Exception("O campo [Período de Apuração do Crédito] é obrigatório");

            //*Código do crédito:
            if (CodigoCredito < 0)
                throw new Exception($"O campo [{FieldsDescription.CodigoCredito}] é obrigatório");

            //*Valor do crédito Cofins:
            if (ValorCreditoCofins < decimal.Zero)
                throw new Exception($"O campo [{FieldsDescription.ValorCreditoCofins}] é obrigatório");


            //*Valor do crédito Pis:
            if (ValorCreditoPisPasep < decimal.Zero)
                throw new Exception($"Valor do Crédito Transferido de PIS/Pasep");
        }

        /// <summary>
        /// Calling this() first registers the validation handlers; CopyBy then fills the fields
        /// from the given instance.
        /// </summary>
        public PisCofinsF800(PisCofinsF800 pisCofinsF800) : this()
        {
            CopyBy(pisCofinsF800);
        }

        #region "Campos"

        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }
        public int EntidadeId
        {
            get => m_EntidadeId.GetInt32();
            set => m_EntidadeId.Value = value;
        }
        /// <summary>
        /// Raw int that both this property and NaturezaEventoSucessaoEnum read and write.
        /// </summary>
        public int IndicadorNaturezaEventoId
        {
            get => m_IndicadorNaturezaEventoId.GetInt32();
            set => m_IndicadorNaturezaEventoId.Value = value;
        }

        /// <summary>
        /// Casting succeeds even for an int that matches no enum member; the setter stores the
        /// value through To&lt;int&gt;() into IndicadorNaturezaEventoId, so both views stay the
        /// same.
        /// </summary>
        public IndicadorNaturezaEventoSucessaoF800Enum NaturezaEventoSucessaoEnum
        {
            get => (IndicadorNaturezaEventoSucessaoF800Enum)IndicadorNaturezaEventoId;
            set => IndicadorNaturezaEventoId = value.To<int>();
        }

        public DateTime DataEvento
        {
            get => m_DataEvento.GetDateTime();
            set => m_DataEvento.Value = value;
        }
        public string Cnpj
        {
            get => m_Cnpj.GetString();
            set => m_Cnpj.Value = value;
        }
        /// <summary>
        /// Read as a full DateTime; the validation only rejects DateTime.MinValue and does not
        /// check which day in the month is stored.
        /// </summary>
        public DateTime DataPeriodoApuracao
        {
            get => m_DataPeriodo.GetDateTime();
            set => m_DataPeriodo.Value = value;
        }
        public int CodigoCredito
        {
            get => m_CodigoCredito.GetInt32();
            set => m_CodigoCredito.Value = value;
        }
        public decimal ValorCreditoPisPasep
        {
            get => m_ValorCreditoPisPasep.GetDecimal();
            set => m_ValorCreditoPisPasep.Value = value;
        }
        public decimal ValorCreditoCofins
        {
            get => m_ValorCreditoCofins.GetDecimal();
            set => m_ValorCreditoCofins.Value = value;
        }
        public decimal PercentualCredito
        {
            get => m_PercentualCredito.GetDecimal();
            set => m_PercentualCredito.Value = value;
        }

        public int PisCofinsSettingId
        {
            get => m_PisCofinsSettingId.GetInt32();
            set => m_PisCofinsSettingId.Value = value;
        }


        #endregion

        #region "Métodos e Funções"
        /// <summary>
        /// Builds a new dictionary on each call, keyed by column name with the label as value and
        /// listed in data-entry order. Id, EntidadeId and PisCofinsSettingId are left out, while
        /// PercentualCredito is included. The keys must stay distinct, since a repeated key in this
        /// initializer throws ArgumentException.
        /// </summary>
        public static Dictionary<string, string> ObterColunas()
        {
            return new Dictionary<string, string>
            {
                { FieldsName.IndicadorNaturezaEventoId,   FieldsDescription.IndicadorNaturezaEventoId },
                { FieldsName.DataEvento,   FieldsDescription.DataEvento },
                { FieldsName.Cnpj,   FieldsDescription.Cnpj },
                { FieldsName.DataPeriodoApuracao,   FieldsDescription.DataPeriodoApuracao },
                { FieldsName.CodigoCredito, FieldsDescription.CodigoCredito },
                { FieldsName.ValorCreditoPisPasep, FieldsDescription.ValorCreditoPisPasep },
                { FieldsName.ValorCreditoCofins, FieldsDescription.ValorCreditoCofins },
                { FieldsName.PercentualCredito, FieldsDescription.PercentualCredito },
            };
        }
        #endregion

        #region "Mapeamento dos campos"
        /// <summary>
        /// Table name given to the base by the parameterless constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PisCofinsF800";
        }

        /// <summary>
        /// Column names that build each field and key the ObterColunas map, so changing one changes
        /// both.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string IndicadorNaturezaEventoId = "IndicadorNaturezaEventoId";
            public static readonly string DataEvento = "DataEvento";
            public static readonly string Cnpj = "Cnpj";
            public static readonly string DataPeriodoApuracao = "DataPeriodoApuracao";
            public static readonly string CodigoCredito = "CodigoCredito";
            public static readonly string ValorCreditoPisPasep = "ValorCreditoPisPasep";
            public static readonly string ValorCreditoCofins = "ValorCreditoCofins";
            public static readonly string PercentualCredito = "PercentualCredito";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
        }

        /// <summary>
        /// Labels used by the fields, by ObterColunas and by most validation messages. The Cnpj and
        /// DataPeriodoApuracao checks write their message text out directly instead.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string IndicadorNaturezaEventoId = "Indicador da Natureza do Evento de Sucessão";
            public static readonly string DataEvento = "Data do Evento";
            public static readonly string Cnpj = "Cnpj";
            public static readonly string DataPeriodoApuracao = "Período de Apuração do Crédito – Mês/Ano";
            public static readonly string CodigoCredito = "Código do crédito transferido";
            public static readonly string ValorCreditoPisPasep = "Valor do Crédito Transferido de PIS/Pasep";
            public static readonly string ValorCreditoCofins = "Valor do Crédito Transferido de Cofins";
            public static readonly string PercentualCredito = "Percentual do crédito original transferido";
            public static readonly string PisCofinsSettingId = "Id Configuração Contribuições";
        }
        #endregion
    }
}
