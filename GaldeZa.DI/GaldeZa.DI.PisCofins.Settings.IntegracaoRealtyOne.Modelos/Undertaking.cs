/*
 * Maps the Undertaking table. Each column is a TableAdapterField named from FieldsName, and the
 * public properties read it with GetString or GetInt32 and write it by assigning Value. String
 * columns are declared with a number instead of a DbType: 100 for Name, 500 for Address, 4 for
 * State, 20 for ZipCode, 6 for Country and 30 for Project. ID, TaxCompanyId and County are Int32.
 * The base receives Definition.TableName with defaultCreation false, and Create is empty.
 */
namespace GaldeZa.DI.PisCofins.Settings.IntegracaoRealtyOne.Modelos
{
    #region

    using System.Data;
    using Obberel.DI;

    #endregion

    public class Undertaking : TableAdapter
    {
        /// <summary>
        /// ID is an Int32, the same type that Contract.Undertaking and UndertakingBlock.Undertaking
        /// use.
        /// </summary>
        private readonly TableAdapterField m_ID            = new(FieldsName.ID, null, DbType.Int32);
        private readonly TableAdapterField m_Name          = new(FieldsName.Name, null, 100);
        private readonly TableAdapterField m_TaxCompanyId  = new(FieldsName.TaxCompanyId, null, DbType.Int32);
        private readonly TableAdapterField m_Address       = new(FieldsName.Address, null,                   500);
        private readonly TableAdapterField m_State         = new(FieldsName.State, null,                     4);
        private readonly TableAdapterField m_ZipCode       = new(FieldsName.ZipCode, null,                   20);
        private readonly TableAdapterField m_Country       = new(FieldsName.Country, null,                   6);
        private readonly TableAdapterField m_Project       = new(FieldsName.Project, null,                   30);
        /// <summary>
        /// County is read and written as an int, while Country next to it is a string declared with
        /// 6.
        /// </summary>
        private readonly TableAdapterField m_County        = new(FieldsName.County, null, DbType.Int32);
        
        public Undertaking() : base(Definition.TableName, defaultCreation: false)
        {
        }

        public override void Create()
        {
        }

        public struct Definition
        {
            public static readonly string TableName = "Undertaking";
        }

        /// <summary>
        /// Getters return whatever GetString yields for the field. Setters pass value straight to
        /// the field, and this class does no trimming or length check.
        /// </summary>
        public string Name
        {
            get => m_Name.GetString();
            set => m_Name.Value = value;
        }

        public int TaxCompanyId
        {
            get => m_TaxCompanyId.GetInt32();
            set => m_TaxCompanyId.Value = value;
        }

        public string Address
        {
            get => m_Address.GetString();
            set => m_Address.Value = value;
        }

        public string State
        {
            get => m_State.GetString();
            set => m_State.Value = value;
        }

        public string ZipCode
        {
            get => m_ZipCode.GetString();
            set => m_ZipCode.Value = value;
        }

        public int ID
        {
            get => m_ID.GetInt32();
            set => m_ID.Value = value;
        }

        public string Country
        {
            get => m_Country.GetString();
            set => m_Country.Value = value;
        }

        public string Project
        {
            get => m_Project.GetString();
            set => m_Project.Value = value;
        }

        public int County
        {
            get => m_County.GetInt32();
            set => m_County.Value = value;
        }
        

        public partial struct FieldsName
        {
            /// <summary>
            /// Each key matches its property name and is the first argument of the matching field
            /// declaration.
            /// </summary>
            public static readonly string Name = "Name";
            public static readonly string TaxCompanyId = "TaxCompanyId";
            public static readonly string Address = "Address";
            public static readonly string State = "State";
            public static readonly string ZipCode = "ZipCode";
            public static readonly string ID = "ID";
            public static readonly string Country = "Country";
            public static readonly string Project = "Project";
            public static readonly string County = "County";
           

        }
    }
}
