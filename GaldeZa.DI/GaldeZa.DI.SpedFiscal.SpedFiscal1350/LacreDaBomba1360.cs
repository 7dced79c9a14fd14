/*
 * Maps one LacreDaBomba1360 row onto the TableAdapter base, following the same pattern as
 * BicoDaBomba1370: names and labels in nested structs, one TableAdapterField per column and typed
 * properties over those fields. Instances live in the LacreDaBomba1360S list of Bomba1350. That
 * pump sets their Registro1350Id and calls Salvar after it is saved, and removes them before it is
 * removed itself.
 */
using Obberel.DI;

using System;

namespace GaldeZa.DI.SpedFiscal.SpedFiscal1350
{
    public class LacreDaBomba1360 : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "LacreDaBomba1360";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            /// <summary>
            /// Bomba1350 filters on this column name to load a pump's LacreDaBomba1360 rows.
            /// </summary>
            public static readonly string Registro1350Id = "Registro1350Id";
            public static readonly string NumeroDoLacre = "NumeroDoLacre";
            public static readonly string DataDaAplicacao = "DataDaAplicacao";
            public static readonly string Registro1300Id = "Registro1300Id";
        }
        
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string Registro1350Id = "Registro1350Id";
            public static readonly string NumeroDoLacre = "Número Do Lacre";
            public static readonly string DataDaAplicacao = "Data Da Aplicação";
            public static readonly string Registro1300Id = "Id do Registro 1300";
        }

        readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);

        readonly TableAdapterField m_Registro1350Id = new TableAdapterField(FieldsName.Registro1350Id, FieldsDescription.Registro1350Id, System.Data.DbType.Int32);

        readonly TableAdapterField m_NumeroDoLacre = new TableAdapterField(FieldsName.NumeroDoLacre, FieldsDescription.NumeroDoLacre, 20);

        /// <summary>
        /// Declared as a DbType.DateTime column and read back through GetDateTime.
        /// </summary>
        readonly TableAdapterField m_DataDaAplicacao = new TableAdapterField(FieldsName.DataDaAplicacao, FieldsDescription.DataDaAplicacao, System.Data.DbType.DateTime);

        readonly TableAdapterField m_Registro1300Id = new TableAdapterField(FieldsName.Registro1300Id, FieldsDescription.Registro1300Id, System.Data.DbType.Int32);

        public LacreDaBomba1360() : base(Definition.TableName)
        {
        }

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int Registro1350Id
        {
            get { return m_Registro1350Id.GetInt32(); }
            set { m_Registro1350Id.Value = value; }
        }

        public string NumeroDoLacre
        {
            get { return m_NumeroDoLacre.GetString(); }
            set { m_NumeroDoLacre.Value = value; }
        }

        /// <summary>
        /// DateTime is a value type, so this property cannot return null.
        /// </summary>
        public DateTime DataDaAplicacao
        {
            get { return m_DataDaAplicacao.GetDateTime(); }
            set { m_DataDaAplicacao.Value = value; }
        }

        /// <summary>
        /// An Id of 0 or below inserts and a positive Id updates. StateRecord ends at NoState only
        /// if Save returns without throwing.
        /// </summary>
        public void Salvar()
        {
            if (Id > 0) StateRecord = eState.Retrieved;

            else StateRecord = eState.Inserted;

            DBTaxOne.Save(this);

            StateRecord = eState.NoState;
        }
    }
}
