/*
 * Maps the UndertakingUnit table with two columns: a Name declared with 60 and read as a string,
 * and an Int32 Undertaking. Each is held in a TableAdapterField behind a typed property. The base
 * gets Definition.TableName with defaultCreation false, and Create is empty.
 */
namespace GaldeZa.DI.PisCofins.Settings.IntegracaoRealtyOne.Modelos
{
    #region

    using System.Data;

    using Obberel.DI;

    #endregion

    public class UndertakingUnit : TableAdapter
    {
        private readonly TableAdapterField m_Name           = new(FieldsName.Name, null, 60);
        private readonly TableAdapterField m_Undertaking   = new(FieldsName.Undertaking, null, DbType.Int32);

        public UndertakingUnit() : base(Definition.TableName, defaultCreation: false)
        {
        }

        public override void Create()
        {
        }

        public struct Definition
        {
            public static readonly string TableName = "UndertakingUnit";
        }

        public string Name
        {
            get => m_Name.GetString();
            set => m_Name.Value = value;
        }

        /// <summary>
        /// This is an int, the same type as Undertaking.ID.
        /// </summary>
        public int Undertaking
        {
            get => m_Undertaking.GetInt32();
            set => m_Undertaking.Value = value;
        }
        
        public partial struct FieldsName
        {
            public static readonly string Name = "Name";
            public static readonly string Undertaking = "Undertaking";
        }
    }
}
