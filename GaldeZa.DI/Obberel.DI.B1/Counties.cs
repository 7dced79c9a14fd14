/*
 * Read-only models of four SAP Business One lookup tables. They cover counties (OCNT, keyed by the
 * integer AbsId), countries (OCRY), states (OCST) and projects (OPRJ); the last three are keyed by
 * a text code. Each class follows the same pattern: FieldsName holds the column names, one
 * TableAdapterField per column carries the name, a caption and a type or width, the key field is
 * flagged, and the companyDb constructor chains to the parameterless one before setting DBName.
 * Properties read the current field values; County.AbsID is the only one that can also write.
 */
namespace Obberel.DI.B1.Counties
{
    /// <summary>Município do SAP Business One (tabela OCNT), pelo AbsId.</summary>
    public class County : TableAdapter
    {
        /// <summary>
        /// Column-name constants; the field declarations below take their names from here rather
        /// than from literals.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string AbsId = "AbsId";
            public static readonly string Code = "Code";
            public static readonly string Name = "Name";
            public static readonly string State = "State";
            public static readonly string Country = "Country";
            public static readonly string IbgeCode = "IbgeCode";
        }

        /// <summary>
        /// Integer key declared as DbType.Int32, unlike the other three tables here, whose keys are
        /// short text codes.
        /// </summary>
        private readonly TableAdapterField m_AbsId = new TableAdapterField(FieldsName.AbsId, "Id", System.Data.DbType.Int32) { Key = true };
        private readonly TableAdapterField m_Code = new TableAdapterField(FieldsName.Code, "Código", 20);
        private readonly TableAdapterField m_Name = new TableAdapterField(FieldsName.Name, "Nome", 100);
        private readonly TableAdapterField m_State = new TableAdapterField(FieldsName.State, "Estado", 3);
        private readonly TableAdapterField m_Country = new TableAdapterField(FieldsName.Country, "País", 3);
        private readonly TableAdapterField m_IbgeCode = new TableAdapterField(FieldsName.IbgeCode, "Código IBGE", 20);

        public County() : base("OCNT", false) { }

        /// <summary>
        /// Runs the parameterless constructor first, so the base already knows the table OCNT when
        /// DBName is set to the company database.
        /// </summary>
        public County(string companyDb) : this()
        {
            DBName = companyDb;
        }

        public int AbsId => m_AbsId.GetInt32();
        /// <summary>
        /// Second spelling of the key. Reading goes through AbsId, and writing stores the value in
        /// the key field. It is the only way this class lets a caller set any field.
        /// </summary>
        public int AbsID { get => AbsId; set => m_AbsId.Value = value; }
        public string Code => m_Code.GetString();
        public string Name => m_Name.GetString();
        public string State => m_State.GetString();
        public string Country => m_Country.GetString();
        public string IbgeCode => m_IbgeCode.GetString();
    }
}

namespace Obberel.DI.B1.Countries
{
    /// <summary>País do SAP Business One (tabela OCRY), pelo código.</summary>
    public class Country : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string Code = "Code";
            public static readonly string Name = "Name";
            public static readonly string CntCodNum = "CntCodNum";
        }

        /// <summary>
        /// Text key declared with width 3; State.Country below is declared with the same width.
        /// </summary>
        private readonly TableAdapterField m_Code = new TableAdapterField(FieldsName.Code, "Código", 3) { Key = true };
        private readonly TableAdapterField m_Name = new TableAdapterField(FieldsName.Name, "Nome", 100);
        private readonly TableAdapterField m_CntCodNum = new TableAdapterField(FieldsName.CntCodNum, "Código numérico", 10);

        public Country() : base("OCRY", false) { }

        public Country(string companyDb) : this()
        {
            DBName = companyDb;
        }

        public string Code => m_Code.GetString();
        public string Name => m_Name.GetString();
        /// <summary>
        /// Read as a string through GetString, not as a number, even though the caption calls it a
        /// numeric code.
        /// </summary>
        public string CntCodNum => m_CntCodNum.GetString();
    }
}

namespace Obberel.DI.B1.States
{
    /// <summary>Estado do SAP Business One (tabela OCST), pelo código.</summary>
    public class State : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string Code = "Code";
            public static readonly string Country = "Country";
            public static readonly string Name = "Name";
        }

        private readonly TableAdapterField m_Code = new TableAdapterField(FieldsName.Code, "Código", 3) { Key = true };
        /// <summary>
        /// The state's country, declared as 3-character text like Country.Code, the key of OCRY.
        /// </summary>
        private readonly TableAdapterField m_Country = new TableAdapterField(FieldsName.Country, "País", 3);
        private readonly TableAdapterField m_Name = new TableAdapterField(FieldsName.Name, "Nome", 100);

        public State() : base("OCST", false) { }

        public State(string companyDb) : this()
        {
            DBName = companyDb;
        }

        public string Code => m_Code.GetString();
        public string Country => m_Country.GetString();
        public string Name => m_Name.GetString();
    }
}

namespace Obberel.DI.B1.Projects
{
    /// <summary>Projeto do SAP Business One (tabela OPRJ), pelo código.</summary>
    public class ProjectCode : TableAdapter
    {
        public struct FieldsName
        {
            public static readonly string PrjCode = "PrjCode";
            public static readonly string PrjName = "PrjName";
        }

        private readonly TableAdapterField m_PrjCode = new TableAdapterField(FieldsName.PrjCode, "Código", 20) { Key = true };
        private readonly TableAdapterField m_PrjName = new TableAdapterField(FieldsName.PrjName, "Nome", 100);

        /// <summary>
        /// Same base arguments as the other lookups here; only the table name differs.
        /// </summary>
        public ProjectCode() : base("OPRJ", false) { }

        public ProjectCode(string companyDb) : this()
        {
            DBName = companyDb;
        }

        public string PrjCode => m_PrjCode.GetString();
        public string PrjName => m_PrjName.GetString();
    }
}
