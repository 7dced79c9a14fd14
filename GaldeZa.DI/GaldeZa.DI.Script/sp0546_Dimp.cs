/*
 * Wraps Sp_Dimp with a single Int32 field, DimpId, labelled Código, and sets the base OnlyCreate
 * flag in its constructor. No defaults are filled and no execution helper is added.
 */
namespace GaldeZa.DI.Script
{
    using System;
    using System.Data;
    using Obberel.DI;

    public class sp0546_Dimp : TaxOneStoredProcedure
    {
        public struct FieldsName
        {
            public static readonly string DimpId = "DimpId";
        }
        public struct FieldsDescription
        {
            public static readonly string DimpId = "Código";
        }

        TableAdapterField m_DimpId = new TableAdapterField(sp0546_Dimp.FieldsName.DimpId, sp0546_Dimp.FieldsDescription.DimpId, System.Data.DbType.Int32);

        public sp0546_Dimp()
            : base("Sp_Dimp", new string[] { "sp0546_Dimp" })
        {
            this.OnlyCreate = true;
        }

        /// <summary>
        /// DimpId is the only value a caller supplies.
        /// </summary>
        public int DimpId
        {
            get { return this.m_DimpId.GetInt32(); }
            set { this.m_DimpId.Value = value; }
        }
    }
}
