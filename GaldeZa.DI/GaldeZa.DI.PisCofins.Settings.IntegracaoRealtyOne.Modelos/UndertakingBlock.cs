/*
 * Maps the UndertakingBlock table, which holds per-block PIS and COFINS settings: CST codes and
 * aliquots, operation type indicators, a search criterion, a nature indicator and the
 * undertaking's int. As in the other adapters, each column is a TableAdapterField keyed by a
 * FieldsName string. It is wrapped by a property that reads through GetString, GetInt32 or
 * GetDecimal and writes by assigning Value. The base is built from Definition.TableName with
 * defaultCreation false, and Create is empty.
 */
namespace GaldeZa.DI.PisCofins.Settings.IntegracaoRealtyOne.Modelos
{
    #region

    using System.Data;
    using Obberel.DI;

    #endregion

    public class UndertakingBlock : TableAdapter
    {
        /// <summary>
        /// String columns here take a number in place of a DbType: 4 for OperationTypeIndicator, 8
        /// for the buildings-unit-sold indicator, 4 for each CST code and 20 for ID.
        /// </summary>
        private readonly TableAdapterField m_OperationTypeIndicator                          = new(FieldsName.OperationTypeIndicator, null, 4);
        private readonly TableAdapterField m_OperationTypeIndicatorBuildingsUnitSold         = new(FieldsName.OperationTypeIndicatorBuildingsUnitSold, null, 8);
        private readonly TableAdapterField m_SearchCriteriaValueReceived                     = new(FieldsName.SearchCriteriaValueReceived, null, DbType.Int32);
        private readonly TableAdapterField m_CSTPIS                                          = new(FieldsName.CSTPIS, null, 4);
        /// <summary>
        /// The two aliquot columns use DbType.Decimal without the 18 and 6 that MovimentPlotLow
        /// passes for its amounts.
        /// </summary>
        private readonly TableAdapterField m_AliquotPIS                                      = new(FieldsName.AliquotPIS, null, DbType.Decimal);
        private readonly TableAdapterField m_CSTCOFINS                                       = new(FieldsName.CSTCOFINS, null, 4);
        private readonly TableAdapterField m_AliquotCOFINS                                   = new(FieldsName.AliquotCOFINS, null, DbType.Decimal);
        /// <summary>
        /// Undertaking holds an int, the same type as Undertaking.ID.
        /// </summary>
        private readonly TableAdapterField m_Undertaking                                    = new(FieldsName.Undertaking, null, DbType.Int32);
        /// <summary>
        /// ID is a string here, unlike the Int32 IDs of Contract, Plots and Undertaking. It is
        /// declared with 20, like Contract.UndertakingBlock.
        /// </summary>
        private readonly TableAdapterField m_ID                                              = new(FieldsName.ID, null, 20);
        private readonly TableAdapterField m_IndicatorNatureUndertaking                      = new(FieldsName.IndicatorNatureUndertaking, null, 1);

        public UndertakingBlock() : base(Definition.TableName, defaultCreation: false)
        {
        }

        public override void Create()
        {
        }

        public struct Definition
        {
            public static readonly string TableName = "UndertakingBlock";
        }

        public string OperationTypeIndicator
        {
            get => m_OperationTypeIndicator.GetString();
            set => m_OperationTypeIndicator.Value = value;
        }

        public string OperationTypeIndicatorBuildingsUnitSold
        {
            get => m_OperationTypeIndicatorBuildingsUnitSold.GetString();
            set => m_OperationTypeIndicatorBuildingsUnitSold.Value = value;
        }

        public int SearchCriteriaValueReceived
        {
            get => m_SearchCriteriaValueReceived.GetInt32();
            set => m_SearchCriteriaValueReceived.Value = value;
        }

        public string CSTPIS
        {
            get => m_CSTPIS.GetString();
            set => m_CSTPIS.Value = value;
        }

        public decimal AliquotPIS
        {
            get => m_AliquotPIS.GetDecimal();
            set => m_AliquotPIS.Value = value;
        }

        public string CSTCOFINS
        {
            get => m_CSTCOFINS.GetString();
            set => m_CSTCOFINS.Value = value;
        }

        public decimal AliquotCOFINS
        {
            get => m_AliquotCOFINS.GetDecimal();
            set => m_AliquotCOFINS.Value = value;
        }

        public int Undertaking
        {
            get => m_Undertaking.GetInt32();
            set => m_Undertaking.Value = value;
        }

        /// <summary>
        /// Because ID is exposed as a string, block IDs are compared as text rather than as
        /// numbers.
        /// </summary>
        public string ID
        {
            get => m_ID.GetString();
            set => m_ID.Value = value;
        }
        public int IndicatorNatureUndertaking
        {
            get => m_IndicatorNatureUndertaking.GetInt32();
            set => m_IndicatorNatureUndertaking.Value = value;
        }

        public partial struct FieldsName
        {
            /// <summary>
            /// Each key equals its property name. The instance field initializers above read these
            /// static strings, which the language sets before any instance is built.
            /// </summary>
            public static readonly string OperationTypeIndicator = "OperationTypeIndicator";
            public static readonly string OperationTypeIndicatorBuildingsUnitSold = "OperationTypeIndicatorBuildingsUnitSold";
            public static readonly string SearchCriteriaValueReceived = "SearchCriteriaValueReceived";
            public static readonly string CSTPIS = "CSTPIS";
            public static readonly string AliquotPIS = "AliquotPIS";
            public static readonly string CSTCOFINS = "CSTCOFINS";
            public static readonly string AliquotCOFINS = "AliquotCOFINS";
            public static readonly string Undertaking = "Undertaking";
            public static readonly string ID = "ID";
            public static readonly string IndicatorNatureUndertaking = "IndicatorNatureUndertaking";

        }
    }
}
