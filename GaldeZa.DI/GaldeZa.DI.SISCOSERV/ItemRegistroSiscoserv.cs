/*
 * Maps one row of the ItemRegistroSiscoserv table to typed properties. Each private
 * TableAdapterField takes its column name and label from the FieldsName and FieldsDescription
 * structs. Each public property reads its field through a typed getter and writes by assigning the
 * field's Value. The base TableAdapter gets the table name from Definition in the parameterless
 * constructor, and the copy constructor calls that constructor before copying.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.SISCOSERV
{
    public class ItemRegistroSiscoserv : TableAdapter
    {

        #region Atributos

        /// <summary>
        /// Only the Id field passes extra arguments after its DbType, and the string field ItemCode
        /// passes a number where the other fields pass a DbType.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_IdRegistro = new(FieldsName.IdRegistro, FieldsDescription.IdRegistro, DbType.Int32);
        private TableAdapterField m_ItemCode = new(FieldsName.ItemCode, FieldsDescription.ItemCode, 50);
        private TableAdapterField m_Valor = new(FieldsName.Valor, FieldsDescription.Valor, DbType.Decimal);

        #endregion

        #region Estruturas

        public struct Definition
        {
            public static readonly String TableName = "ItemRegistroSiscoserv";
        }
        public struct FieldsName
        {
            public static readonly String Id = "Id";
            public static readonly String IdRegistro = "IdRegistro";
            public static readonly String ItemCode = "ItemCode";
            public static readonly String Valor = "Valor";
        }
        public struct FieldsDescription
        {
            public static readonly String Id = "Nº";
            public static readonly String IdRegistro = "Id do Registro";
            public static readonly String ItemCode = "Codigo do Item";
            public static readonly String Valor = "Valor";
        }
        #endregion

        #region Construtor

        public ItemRegistroSiscoserv() : base(Definition.TableName) { }

        /// <summary>
        /// Chains to the parameterless constructor first, so the base has its table name before
        /// CopyBy takes the values of pItemRegistroSiscoserv.
        /// </summary>
        public ItemRegistroSiscoserv(ItemRegistroSiscoserv pItemRegistroSiscoserv) : this()
        {
            CopyBy(pItemRegistroSiscoserv);
        }

        #endregion

        #region Propriedades

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int IdRegistro
        {
            get { return m_IdRegistro.GetInt32(); }
            set { m_IdRegistro.Value = value; }
        }

        public string ItemCode
        {
            get { return m_ItemCode.GetString(); }
            set { m_ItemCode.Value = value; }
        }

        public decimal Valor
        {
            get { return m_Valor.GetDecimal(); }
            set { m_Valor.Value = value; }
        }

        #endregion

    }
}
