/*
 * Maps one row of the UsagePisCofins table, linking an entity and a usage to a credit calculation
 * base and a boolean NaoConsiderarArquivo flag. Each property reads and writes a TableAdapterField
 * declared at the top, whose column name and caption come from FieldsName and FieldsDescription.
 * Adding a record raises OnBeforeAdd, and its handler first deletes any stored record of the same
 * entity with the same usage, so the new record takes its place.
 */
using System.Data;
using Obberel.DI;
using GaldeZa.DI.Comum;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class UsagePisCofins : TableAdapter
    {
        #region Fields.

        /// <summary>
        /// Each field is created with its column name and caption from the structs below. Only m_Id
        /// passes further arguments after DbType.Int32.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_UsageId = new TableAdapterField(FieldsName.UsageId, FieldsDescription.UsageId, DbType.Int32);
        private TableAdapterField m_UsageName = new TableAdapterField(FieldsName.UsageName, FieldsDescription.UsageName, 200);
        private TableAdapterField m_BaseCalculoCreditoId = new TableAdapterField(FieldsName.BaseCalculoCreditoId, FieldsDescription.BaseCalculoCreditoId, DbType.Int32);
        private TableAdapterField m_NaoConsiderarArquivo = new TableAdapterField(FieldsName.NaoConsiderarArquivo, FieldsDescription.NaoConsiderarArquivo, DbType.Boolean);

        #endregion Fields.

        #region Struct.

        public struct Definition
        {
            public static readonly string TableName = "UsagePisCofins";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string UsageId = "UsageId";
            public static readonly string UsageName = "UsageName";
            public static readonly string BaseCalculoCreditoId = "BaseCalculoCreditoId";
            public static readonly string NaoConsiderarArquivo = "NaoConsiderarArquivo";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nome da Entidade";
            public static readonly string UsageId = "Utilização";
            public static readonly string UsageName = "Utilização (Descrição)";
            public static readonly string BaseCalculoCreditoId = "Código de Base de Calculo Crédito";
            public static readonly string NaoConsiderarArquivo = "Não Considerar No Arquivo";
        }

        #endregion Struct.

        #region Properies.

        public int Id { get => m_Id.GetInt32(); set => m_Id.Value = value; }
        public int EntidadeId { get => m_EntidadeId.GetInt32(); set => m_EntidadeId.Value = value; }
        public int UsageId { get => m_UsageId.GetInt32(); set => m_UsageId.Value = value; }
        public string UsageName { get => m_UsageName.GetString(); set => m_UsageName.Value = value; }
        public int BaseCalculoCreditoId { get => m_BaseCalculoCreditoId.GetInt32(); set => m_BaseCalculoCreditoId.Value = value; }
        /// <summary>
        /// Gives an enum view over BaseCalculoCreditoId, and both properties read the same field.
        /// The cast does not check the value, so an id such as 99 that no member defines comes back
        /// as an undefined enum value instead of failing.
        /// </summary>
        public BaseCalculoCreditoEnum BaseCalculoCreditoEnum { get => (BaseCalculoCreditoEnum)BaseCalculoCreditoId; set => BaseCalculoCreditoId = value.To<int>(); }
        public bool NaoConsiderarArquivo { get => m_NaoConsiderarArquivo.GetBoolean(); set => m_NaoConsiderarArquivo.Value = value; }

        #endregion Properies.

        #region Constructors.

        /// <summary>
        /// Subscribes the removal handler to OnBeforeAdd only; the handler is not attached to any
        /// other event here.
        /// </summary>
        public UsagePisCofins() : base(Definition.TableName, false)
        {
            OnBeforeAdd += UsagePisCofins_OnBeforeSave;
        }

        /// <summary>
        /// Calls this() first so the copy also gets the OnBeforeAdd subscription, then applies
        /// CopyBy with pUsagePisCofins.
        /// </summary>
        public UsagePisCofins(UsagePisCofins pUsagePisCofins) : this()
        {
            CopyBy(pUsagePisCofins);
        }

        #endregion Constructors.

        #region Methods.

        private void UsagePisCofins_OnBeforeSave(object sender, TableAdapterEventArgs e)
        {
            SeExistirRegistroRemover();
        }

        /// <summary>
        /// Loads the stored UsagePisCofins records queried by this record's EntidadeId and removes
        /// each one whose UsageId equals this one. Example: entity 5 has stored rows for usages 3
        /// and 7. Adding a usage-3 row for entity 5 removes the stored usage-3 row and keeps the
        /// usage-7 row.
        /// </summary>
        private void SeExistirRegistroRemover()
        {
            var usePisCofinses = DBTaxOne.GetAll<UsagePisCofins>(EntidadeId, FieldsName.EntidadeId);
            foreach (UsagePisCofins usePisCofinses1 in usePisCofinses)
            {
                // StateRecord here is this record's state, not the loop item's, so the test gives
                // the same answer on every pass. When this record is not Inserting, nothing is
                // removed, although the query still runs.
                if (usePisCofinses1.UsageId == UsageId && StateRecord == eState.Inserting)
                {
                    usePisCofinses1.Remove();
                }
            }
        }
        #endregion Methods.
    }
}
