/*
 * Maps one PisCofinsF700 row and refuses to add or update it while a required value is missing or
 * negative. The constructor hooks OnBeforeAdd and OnBeforeUpdate to handlers that both call
 * ValidaCampos, which throws on the first failing check and so stops the add or update. The copy
 * constructor chains to the parameterless one before CopyBy, so copies get the same hooks. Two
 * enum properties read and write the same stored ints as IndicadorOrigemId and
 * IndicadorNaturezaId. ObterColunas returns a column-name-to-label map of the data-entry columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using GaldeZa.DI.Settings;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsF700 : TableAdapter
    {
        /// <summary>
        /// Id is the only field built with extra arguments beyond its type; every other field gives
        /// just name, label and either a DbType or a single number.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_DataMovimento = new TableAdapterField(FieldsName.DataMovimento, FieldsDescription.DataMovimento, DbType.DateTime);
        private TableAdapterField m_IndicadorOrigemId = new TableAdapterField(FieldsName.IndicadorOrigemId, FieldsDescription.IndicadorOrigemId, DbType.Int32);
        private TableAdapterField m_IndicadorNaturezaId = new TableAdapterField(FieldsName.IndicadorNaturezaId, FieldsDescription.IndicadorNaturezaId, DbType.Int32);
        private TableAdapterField m_ValorPisPasep = new TableAdapterField(FieldsName.ValorPisPasep, FieldsDescription.ValorPisPasep, DbType.Decimal);
        private TableAdapterField m_ValorCofins = new TableAdapterField(FieldsName.ValorCofins, FieldsDescription.ValorCofins, DbType.Decimal);
        private TableAdapterField m_ValorBaseCalculo = new TableAdapterField(FieldsName.ValorBaseCalculo, FieldsDescription.ValorBaseCalculo, DbType.Decimal);
        private TableAdapterField m_cnpj = new TableAdapterField(FieldsName.Cnpj, FieldsDescription.Cnpj, 18);
        private TableAdapterField m_InfComp = new TableAdapterField(FieldsName.InfComp, FieldsDescription.InfComp, 90);
        private TableAdapterField m_PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, DbType.Int32);

        /// <summary>
        /// Registering the handlers here means each instance, including one made by the copy
        /// constructor through this(), is validated before add and before update.
        /// </summary>
        public PisCofinsF700() : base(Definition.TableName,
            false)
        {

            OnBeforeAdd += OnOnBeforeAdd;
            OnBeforeUpdate += OnOnBeforeUpdate;
        }

        #region "Eventos"

        /// <summary>
        /// Update runs exactly the same checks as add.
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
        /// message, so only the first failure is ever reported; with DataMovimento at
        /// DateTime.MinValue and ValorCofins at -1, the message names Data Movimento. Ids pass at
        /// zero and fail below it: IndicadorOrigemId 0 passes and -1 throws. Amounts pass at 0m and
        /// fail at -0.01m. Cnpj, InfComp, EntidadeId and PisCofinsSettingId are not checked.
        /// </summary>
        private void ValidaCampos()
        {
            //*Data Movimento:
            if (DataMovimento == DateTime.MinValue)
                throw new Exception("O campo [Data Movimento] é obrigatório");

            //*Indicador Origem:
            if (IndicadorOrigemId < 0)
                throw new Exception($"O campo [{FieldsDescription.IndicadorOrigemId}] é obrigatório");

            //*Indicador Natureza:
            if (IndicadorNaturezaId < 0)
                throw new Exception($"O campo [{FieldsDescription.IndicadorNaturezaId}] é obrigatório");

            //*Valor PIS/PASEP:
            if (ValorPisPasep < decimal.Zero)
                throw new Exception($"O campo [{FieldsDescription.ValorPisPasep}] é obrigatório");

            //*Valor COFINS:
            if (ValorCofins < decimal.Zero)
                throw new Exception($"O campo [{FieldsDescription.ValorCofins}] é obrigatório");

            //*Valor Base de Calculo
            if (ValorBaseCalculo < decimal.Zero)
                throw new Exception("O campo [Valor da Base de Cálculo da Operação] é obrigatório");
        }

        /// <summary>
        /// Calling this() first registers the validation handlers; CopyBy then fills the fields
        /// from the given instance.
        /// </summary>
        public PisCofinsF700(PisCofinsF700 pisCofinsF700) : this()
        {
            CopyBy(pisCofinsF700);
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
        public DateTime DataMovimento
        {
            get => m_DataMovimento.GetDateTime();
            set => m_DataMovimento.Value = value;
        }
        public int IndicadorOrigemId
        {
            get => m_IndicadorOrigemId.GetInt32();
            set => m_IndicadorOrigemId.Value = value;
        }
        /// <summary>
        /// Enum view over IndicadorOrigemId, not IndicadorNaturezaId. The cast succeeds even for an
        /// int that matches no enum member, and the setter writes back through To&lt;int&gt;() into
        /// that same field.
        /// </summary>
        public NaturezaRetencaoF700Enum NaturezaRetencao700Enum
        {
            get => (NaturezaRetencaoF700Enum)IndicadorOrigemId;
            set => IndicadorOrigemId = value.To<int>();
        }
        public int IndicadorNaturezaId
        {
            get => m_IndicadorNaturezaId.GetInt32();
            set => m_IndicadorNaturezaId.Value = value;
        }

        /// <summary>
        /// Enum view of IndicadorNaturezaId that shares its stored value, so setting either
        /// property changes what both return.
        /// </summary>
        public IndicadorNaturezaF700Enum IndicadorNatureza700Enum
        {
            get => (IndicadorNaturezaF700Enum)IndicadorNaturezaId;
            set => IndicadorNaturezaId = value.To<int>();
        }

        public decimal ValorPisPasep
        {
            get => m_ValorPisPasep.GetDecimal();
            set => m_ValorPisPasep.Value = value;
        }
        public decimal ValorCofins
        {
            get => m_ValorCofins.GetDecimal();
            set => m_ValorCofins.Value = value;
        }
        public decimal ValorBaseCalculo
        {
            get => m_ValorBaseCalculo.GetDecimal();
            set => m_ValorBaseCalculo.Value = value;
        }
        public string Cnpj
        {
            get => m_cnpj.GetString();
            set => m_cnpj.Value = value;
        }
        public string InfComp
        {
            get => m_InfComp.GetString();
            set => m_InfComp.Value = value;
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
        /// listed in data-entry order; Id, EntidadeId and PisCofinsSettingId are left out. The keys
        /// must stay distinct, since a repeated key in this initializer throws ArgumentException.
        /// </summary>
        public static Dictionary<string, string> ObterColunas()
        {
            return new Dictionary<string, string>
            {
                { FieldsName.DataMovimento,   FieldsDescription.DataMovimento },
                { FieldsName.IndicadorOrigemId, FieldsDescription.IndicadorOrigemId },
                { FieldsName.IndicadorNaturezaId, FieldsDescription.IndicadorNaturezaId },
                { FieldsName.ValorPisPasep, FieldsDescription.ValorPisPasep },
                { FieldsName.ValorCofins, FieldsDescription.ValorCofins },
                { FieldsName.ValorBaseCalculo, FieldsDescription.ValorBaseCalculo },
                { FieldsName.Cnpj, FieldsDescription.Cnpj },
                { FieldsName.InfComp, FieldsDescription.InfComp }
            };
        }

        #endregion

        #region "Mapeamento dos campos"

        /// <summary>
        /// Table name given to the base by the parameterless constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PisCofinsF700";
        }

        /// <summary>
        /// Column names that build each field and key the ObterColunas map, so changing one changes
        /// both.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataMovimento = "DataMovimento";
            public static readonly string IndicadorOrigemId = "IndicadorOrigemId";
            public static readonly string IndicadorNaturezaId = "IndicadorNaturezaId";
            public static readonly string ValorPisPasep = "ValorPisPasep";
            public static readonly string ValorCofins = "ValorCofins";
            public static readonly string ValorBaseCalculo = "ValorBaseCalculo";
            public static readonly string Cnpj = "Cnpj";
            public static readonly string InfComp = "InfComp";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
        }

        /// <summary>
        /// Labels used by the fields, by ObterColunas and by most validation messages.
        /// DataMovimento and ValorBaseCalculo have their messages written out in ValidaCampos
        /// instead.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataMovimento = "Data Mov.";
            public static readonly string IndicadorOrigemId = "Indicador de Origem de Deduções Diversas";
            public static readonly string IndicadorNaturezaId = "Indicador da Natureza da Dedução";
            public static readonly string ValorPisPasep = "Valor a Deduzir - PIS/PASEP";
            public static readonly string ValorCofins = "Valor a Deduzir – Cofins";
            /// <summary>
            /// ValidaCampos writes its own longer text for this field rather than using this label,
            /// so changing it leaves that message unchanged.
            /// </summary>
            public static readonly string ValorBaseCalculo = "Valor da Base";
            public static readonly string Cnpj = "CNPJ";
            public static readonly string InfComp = "Informações Complementares";
            public static readonly string PisCofinsSettingId = "Id Configuração Contribuições";
        }

        #endregion
    }
}
