/*
 * Maps two SAP Business One tables onto TableAdapter subclasses: the cost-center dimensions (ODIM)
 * and the distribution rules (OOCR). Each class declares one TableAdapterField per column with its
 * column name, a caption and either a DbType or a number for text columns, and flags the key with
 * Key = true. Each constructor passes its table name to the base.
 */
using System.Data;

namespace Obberel.DI.B1.CenterCosts
{
    /// <summary>Dimensão de centros de custo do SAP Business One (tabela ODIM): as cinco da empresa, ativas ou não.</summary>
    public class Dimension : TableAdapter
    {
        /// <summary>
        /// Column names kept as constants, so queries and the fields below use the same strings.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string DimCode = "DimCode";
            public static readonly string DimActive = "DimActive";
        }

        /// <summary>
        /// Short integer key: DimCode is read back through GetInt16, matching the DbType.Int16
        /// declared here.
        /// </summary>
        private readonly TableAdapterField m_DimCode = new TableAdapterField(FieldsName.DimCode, "Dimensão", DbType.Int16) { Key = true };
        private readonly TableAdapterField m_DimActive = new TableAdapterField(FieldsName.DimActive, "Ativa", 1);

        public Dimension() : base("ODIM", false) { }

        public short DimCode => m_DimCode.GetInt16();
        /// <summary>
        /// The column is a one-character text value, turned into eYesNo by YesNoClass instead of
        /// being returned raw.
        /// </summary>
        public eYesNo DimActive => YesNoClass.ToYesNo(m_DimActive.GetString());
    }

    /// <summary>Centro de custo (regra de distribuição) de uma dimensão do SAP Business One (tabela OOCR).</summary>
    public class CenterCostsCode : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string OcrCode = "OcrCode";
            public static readonly string OcrName = "OcrName";
            public static readonly string DimCode = "DimCode";
            public static readonly string Active = "Active";
        }

        private readonly TableAdapterField m_OcrCode = new TableAdapterField(FieldsName.OcrCode, "Centro de custo", 8) { Key = true };
        private readonly TableAdapterField m_OcrName = new TableAdapterField(FieldsName.OcrName, "Nome", 30);
        private readonly TableAdapterField m_DimCode = new TableAdapterField(FieldsName.DimCode, "Dimensão", DbType.Int16);
        private readonly TableAdapterField m_Active = new TableAdapterField(FieldsName.Active, "Ativo", 1);

        public CenterCostsCode() : base("OOCR", false) { }

        /// <summary>
        /// Chains to the parameterless constructor first, so the table name is already fixed when
        /// DBName points the adapter at the given company database.
        /// </summary>
        public CenterCostsCode(string companyDb) : this()
        {
            DBName = companyDb;
        }
    }
}
