/*
 * Maps the Plots table with two Int32 columns, ID and Contract, each held in a TableAdapterField
 * and exposed through a typed property. The base gets Definition.TableName with defaultCreation
 * false, and Create does nothing.
 */
namespace GaldeZa.DI.PisCofins.Settings.IntegracaoRealtyOne.Modelos
{
    #region

    using System;
    using System.Data;

    using Obberel.DI;

    #endregion

    public class Plots : TableAdapter
    {
        private readonly TableAdapterField m_ID = new(FieldsName.ID, null, DbType.Int32);

        private readonly TableAdapterField m_Contract = new(FieldsName.Contract, null, DbType.Int32);

        public Plots() : base(Definition.TableName, defaultCreation: false)
        {
        }

        public override void Create()
        {
        }

        public struct Definition
        {
            public static readonly string TableName = "Plots";
        }

        public int ID
        {
            get => m_ID.GetInt32();
            set => m_ID.Value = value;
        }

        /// <summary>
        /// This is an int, the same type as Contract.ID.
        /// </summary>
        public int Contract
        {
            get => m_Contract.GetInt32();
            set => m_Contract.Value = value;
        }

        /// <summary>
        /// Unlike the other adapters, this FieldsName is not partial.
        /// </summary>
        public struct FieldsName
        {

            public static readonly string ID = "ID";
            public static readonly string Contract = "Contract";
        }
    }
}
