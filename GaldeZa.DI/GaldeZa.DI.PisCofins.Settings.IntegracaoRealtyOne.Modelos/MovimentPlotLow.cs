/*
 * Maps the MovimentPlotLow table the same way as the other adapters. Each column is a private
 * TableAdapterField keyed by a FieldsName string and sits behind a typed public property: the
 * getter calls GetDecimal, GetInt32 or GetDateTime, and the setter assigns Value. Every decimal
 * column is declared with 18 and 6 after DbType.Decimal. The base is built with
 * Definition.TableName and defaultCreation false, and Create is an empty override.
 */
#region

using System;
using System.Data;
using Obberel.DI;

#endregion

namespace GaldeZa.DI.PisCofins.Settings.IntegracaoRealtyOne.Modelos
{
    public class MovimentPlotLow : TableAdapter
    {
        /// <summary>
        /// Correction, Original, Corrected and TotalPaid all share this Decimal declaration with 18
        /// and 6, so the four amounts are declared alike.
        /// </summary>
        private readonly TableAdapterField m_Correction =
            new TableAdapterField(FieldsName.Correction, null, DbType.Decimal, 18, 6);

        /// <summary>
        /// Plot holds an int, the same type as the ID of the Plots adapter.
        /// </summary>
        private readonly TableAdapterField m_Plot =
            new TableAdapterField(FieldsName.Plot, null, DbType.Int32);

        /// <summary>
        /// TypeMoviment and Status are stored as raw Int32 codes. This class has no enum or range
        /// check for them, so any int is accepted.
        /// </summary>
        private readonly TableAdapterField m_TypeMoviment =
            new TableAdapterField(FieldsName.TypeMoviment, null, DbType.Int32);

        private readonly TableAdapterField m_Status =
            new TableAdapterField(FieldsName.Status, null, DbType.Int32);

        private readonly TableAdapterField m_DateLow =
            new TableAdapterField(FieldsName.DateLow, null, DbType.DateTime);

        /// <summary>
        /// These three use the target-typed new form but pass the same arguments as the longer
        /// declarations above.
        /// </summary>
        private readonly TableAdapterField m_Original  = new(FieldsName.Original, null, DbType.Decimal, 18, 6);
        private readonly TableAdapterField m_Corrected = new(FieldsName.Corrected, null, DbType.Decimal, 18, 6);
        private readonly TableAdapterField m_TotalPaid = new(FieldsName.TotalPaid, null, DbType.Decimal, 18, 6);

        public MovimentPlotLow() : base(Definition.TableName, defaultCreation: false)
        {
        }

        /// <summary>
        /// Like the other adapters' Create, this is left empty, matching defaultCreation false in
        /// the constructor.
        /// </summary>
        public override void Create()
        {
        }

        public struct Definition
        {
            public static readonly string TableName = "MovimentPlotLow";
        }

        public decimal Correction
        {
            get => m_Correction.GetDecimal();
            set => m_Correction.Value = value;
        }

        public int Plot
        {
            get => m_Plot.GetInt32();
            set => m_Plot.Value = value;
        }

        public int TypeMoviment
        {
            get => m_TypeMoviment.GetInt32();
            set => m_TypeMoviment.Value = value;
        }

        public int Status
        {
            get => m_Status.GetInt32();
            set => m_Status.Value = value;
        }

        public DateTime DateLow
        {
            get => m_DateLow.GetDateTime();
            set => m_DateLow.Value = value;
        }

        public decimal Original
        {
            get => m_Original.GetDecimal();
            set => m_Original.Value = value;
        }

        public decimal Corrected
        {
            get => m_Corrected.GetDecimal();
            set => m_Corrected.Value = value;
        }

        public decimal TotalPaid
        {
            get => m_TotalPaid.GetDecimal();
            set => m_TotalPaid.Value = value;
        }

        public partial struct FieldsName
        {
            /// <summary>
            /// Each key equals its property name.
            /// </summary>
            public static readonly string Correction = "Correction";
            public static readonly string Plot = "Plot";
            public static readonly string TypeMoviment = "TypeMoviment";
            public static readonly string Status = "Status";
            public static readonly string DateLow = "DateLow";
            public static readonly string Original = "Original";
            public static readonly string Corrected = "Corrected";
            public static readonly string TotalPaid = "TotalPaid";
        }
    }
}
