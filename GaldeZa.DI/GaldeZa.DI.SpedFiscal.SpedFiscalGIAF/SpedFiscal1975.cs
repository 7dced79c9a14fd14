/*
 * Maps one row of the SpedFiscal1975 table onto typed properties. Each private TableAdapterField
 * carries a column name from FieldsName, a label from FieldsDescription and a DbType. Each public
 * property reads its field through a typed getter and writes it through Value. The parameterless
 * constructor hands Definition.TableName to the TableAdapter base and zeroes three of the decimal
 * amounts, while the copy constructor fills the fields from another instance through CopyBy.
 */
#region using

using Obberel.DI;
using System;
using System.Data;
using System.Xml.Serialization;

#endregion using

namespace GaldeZa.DI.SpedFiscal.SpedFiscalGIAF
{
    public class SpedFiscal1975 : TableAdapter
    {

        #region Campos
        /// <summary>
        /// ID is the only field built with the extra arguments 11, 0, true, true; every other field
        /// here passes just name, description and DbType.
        /// </summary>
        private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField _DataLancamento = new TableAdapterField(FieldsName.DataLancamento, FieldsDescription.DataLancamento, DbType.Date);
        /// <summary>
        /// Holds an integer key named after a register 1970 row; this class only stores the number
        /// and does not load or check the linked row.
        /// </summary>
        private TableAdapterField _Registro1970Id = new TableAdapterField(FieldsName.Registro1970Id, FieldsDescription.Registro1970Id, DbType.Int32);
        /// <summary>
        /// Unlike the three decimals after it, this rate is not set to 0 by the parameterless
        /// constructor, so a new instance keeps whatever value the field starts with.
        /// </summary>
        private TableAdapterField _AliquotaIncidenteSobreImportacoesBase = new TableAdapterField(FieldsName.AliquotaIncidenteSobreImportacoesBase, FieldsDescription.AliquotaIncidenteSobreImportacoesBase, DbType.Decimal);
        private TableAdapterField _SaidasIncentivadasPI = new TableAdapterField(FieldsName.SaidasIncentivadasPI, FieldsDescription.SaidasIncentivadasPI, DbType.Decimal);
        private TableAdapterField _ImportacoesBaseCreditoPresumido = new TableAdapterField(FieldsName.ImportacoesBaseCreditoPresumido, FieldsDescription.ImportacoesBaseCreditoPresumido, DbType.Decimal);
        private TableAdapterField _CreditoPresumidoSaidasInternas = new TableAdapterField(FieldsName.CreditoPresumidoSaidasInternas, FieldsDescription.CreditoPresumidoSaidasInternas, DbType.Decimal);
        #endregion
        /// <summary>
        /// Field initializers have already run when this body executes, so the setters below write
        /// into existing TableAdapterField objects. Only the last three decimals get 0; ID,
        /// EntidadeId, DataLancamento, Registro1970Id and the rate are left untouched.
        /// </summary>
        public SpedFiscal1975() : base(SpedFiscal1975.Definition.TableName, false)
        {
            this.SaidasIncentivadasPI = 0M;
            this.ImportacoesBaseCreditoPresumido = 0M;
            this.CreditoPresumidoSaidasInternas = 0M;
        }

        /// <summary>
        /// Has no constructor initializer, so the parameterless TableAdapter base constructor runs
        /// instead of base(TableName, false) and the zero defaults are skipped; the values then
        /// come from CopyBy reading the given instance.
        /// </summary>
        public SpedFiscal1975(SpedFiscal1975 spedFiscal1975)
        {
            this.CopyBy<SpedFiscal1975>(spedFiscal1975);
        }

        /// <summary>
        /// A struct with only a static member, used as a holder for the table name passed to the
        /// base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "SpedFiscal1975";
        }

        /// <summary>
        /// Strings handed to each TableAdapterField as its first argument; renaming one changes the
        /// name that field carries.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataLancamento = "DataLancamento";
            public static readonly string Registro1970Id = "Registro1970Id";
            public static readonly string AliquotaIncidenteSobreImportacoesBase = "AliquotaIncidenteSobreImportacoesBase";
            public static readonly string SaidasIncentivadasPI = "SaidasIncentivadasPI";
            public static readonly string ImportacoesBaseCreditoPresumido = "ImportacoesBaseCreditoPresumido";
            public static readonly string CreditoPresumidoSaidasInternas = "CreditoPresumidoSaidasInternas";
        }

        /// <summary>
        /// Labels passed as each field's second argument; the last two equal their FieldsName
        /// strings.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataLancamento = "Data Lancamento";
            public static readonly string Registro1970Id = "Id Registro 1970";
            public static readonly string AliquotaIncidenteSobreImportacoesBase = "Alíquota Incidente Importações-base";
            public static readonly string SaidasIncentivadasPI = "Saídas Incentivadas PI";
            public static readonly string ImportacoesBaseCreditoPresumido = "ImportacoesBaseCreditoPresumido";
            public static readonly string CreditoPresumidoSaidasInternas = "CreditoPresumidoSaidasInternas";
        }

        #region Propriedades
        /// <summary>
        /// Like every property here, the getter converts through the field's typed accessor and the
        /// setter stores the value unchanged in Value.
        /// </summary>
        public int ID
        {
            get { return this._ID.GetInt32(); }
            set { this._ID.Value = value; }
        }

        public int EntidadeId
        {
            get { return this._EntidadeId.GetInt32(); }
            set { this._EntidadeId.Value = value; }
        }

        public DateTime DataLancamento
        {
            get { return this._DataLancamento.GetDateTime(); }
            set { this._DataLancamento.Value = value; }
        }

        public int Registro1970Id
        {
            get { return this._Registro1970Id.GetInt32(); }
            set { this._Registro1970Id.Value = value; }
        }

        public decimal AliquotaIncidenteSobreImportacoesBase
        {
            get { return this._AliquotaIncidenteSobreImportacoesBase.GetDecimal(); }
            set { this._AliquotaIncidenteSobreImportacoesBase.Value = value; }
        }

        public decimal SaidasIncentivadasPI
        {
            get { return this._SaidasIncentivadasPI.GetDecimal(); }
            set { this._SaidasIncentivadasPI.Value = value; }
        }

        public decimal ImportacoesBaseCreditoPresumido
        {
            get { return this._ImportacoesBaseCreditoPresumido.GetDecimal(); }
            set { this._ImportacoesBaseCreditoPresumido.Value = value; }
        }

        public decimal CreditoPresumidoSaidasInternas
        {
            get { return this._CreditoPresumidoSaidasInternas.GetDecimal(); }
            set { this._CreditoPresumidoSaidasInternas.Value = value; }
        }
        #endregion
    }
}
