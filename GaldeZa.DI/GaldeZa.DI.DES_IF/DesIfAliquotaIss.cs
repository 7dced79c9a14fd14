/*
 * Maps rows of the DesIfAliquotaIss table to a typed object for the TableAdapter base class. Three
 * nested structs hold the table name, the column names and the display captions, and one
 * TableAdapterField is built per column from them. Every public property reads its field through
 * the matching typed getter and writes by assigning the field's Value, so the field objects are
 * the only storage the class keeps.
 */
using System;
using System.Data;
using GaldeZa.Dominio.DB;
using Obberel.DI;

namespace GaldeZa.DI.DES_IF
{
    public class DesIfAliquotaIss: TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "DesIfAliquotaIss";
        }

        /// <summary>
        /// Column names as stored in the table; each field declaration below passes one of these as
        /// its first constructor argument.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string CodigoDesIfID = "CodigoDesIfID";
            public static readonly string EntidadeID = "EntidadeID";
            public static readonly string Aliquota = "Aliquota";
            public static readonly string CodigoTarifaBancaria = "CodigoTarifaBancaria";
            public static readonly string Valor = "Valor";
            public static readonly string Dat_Vige = "Dat_Vige";
        }

        /// <summary>
        /// Display captions paired with the columns; most fields pass the matching entry here as
        /// their second constructor argument.
        /// </summary>
        public struct Description
        {
            public static readonly string ID = "ID";
            public static readonly string CodigoDesIfID = "Código DesIf";
            public static readonly string EntidadeID = "Entidade";
            public static readonly string Aliquota = "Aliquota";
            public static readonly string CodigoTarifaBancaria = "Código Tarifa Bancária";
            public static readonly string Valor = "Valor";
            public static readonly string Dat_Vige = "Data inicial da vigência";
        }

        /// <summary>
        /// One field object per column; ID is the only one built with the longer argument list, and
        /// the two string columns pass a number in place of a DbType.
        /// </summary>
        private readonly TableAdapterField
              m_ID = new TableAdapterField(FieldsName.ID, Description.ID, DbType.Int32, 11, 0, true, true)
            , m_CodigoDesIfID = new TableAdapterField(FieldsName.CodigoDesIfID, FieldsName.CodigoDesIfID, 20)
            , m_EntidadeID = new TableAdapterField(FieldsName.EntidadeID, Description.EntidadeID, DbType.Int32)
            , m_Aliquota = new TableAdapterField(FieldsName.Aliquota, Description.Aliquota, DbType.Decimal)
            , m_CodigoTarifaBancaria = new TableAdapterField(FieldsName.CodigoTarifaBancaria, Description.CodigoTarifaBancaria, 4)
            , m_Valor = new TableAdapterField(FieldsName.Valor, Description.Valor, DbType.Decimal)
            , m_Dat_Vige = new TableAdapterField(FieldsName.Dat_Vige, Description.Dat_Vige, DbType.DateTime);

        /// <summary>
        /// Passes the table name to the base with false as its second argument; the field objects
        /// already exist at this point because field initialisers run before the base constructor.
        /// </summary>
        public DesIfAliquotaIss() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor so the table name reaches the base before CopyBy
        /// copies the values from pClass.
        /// </summary>
        public DesIfAliquotaIss(DesIfAliquotaIss pClass) : this()
        {
            CopyBy(pClass);
        }

        public int ID { get { return m_ID.GetInt32(); } set { m_ID.Value = value; } }
        public string CodigoDesIfID { get { return m_CodigoDesIfID.GetString(); } set { m_CodigoDesIfID.Value = value; } }
        public int EntidadeID { get { return m_EntidadeID.GetInt32(); } set { m_EntidadeID.Value = value; } }
        public decimal Aliquota { get { return m_Aliquota.GetDecimal(); } set { m_Aliquota.Value = value; } }
        public string CodigoTarifaBancaria { get { return m_CodigoTarifaBancaria.GetString(); } set { m_CodigoTarifaBancaria.Value = value; } }
        public decimal Valor { get { return m_Valor.GetDecimal(); } set { m_Valor.Value = value; } }
        public DateTime Dat_Vige { get { return m_Dat_Vige.GetDateTime(); } set { m_Dat_Vige.Value = value; } }
    }
}
