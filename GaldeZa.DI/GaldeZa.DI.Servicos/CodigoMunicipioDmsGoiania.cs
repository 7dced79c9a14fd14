/*
 * Represents a row of the CodigoMunicipioDmsGoiania table holding a DMS code, a state, a
 * municipality name and an IBGE code, each stored in a TableAdapterField. The constructor
 * subscribes to the base's OnBeforeAdd and OnBeforeUpdate events. Both handlers just call
 * ValidateFields, so every add or update through this adapter first checks the code and the two
 * names. A failed check throws from inside the event handler.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.Servicos
{
    public class CodigoMunicipioDmsGoiania : TableAdapter
    {
        /// <summary>
        /// Codigo is the only field here built with the extra trailing arguments, and it is the
        /// value ValidateFields requires to be non-zero.
        /// </summary>
        private readonly TableAdapterField m_Codigo = new TableAdapterField(FieldsName.Codigo, FieldsDescription.Codigo, DbType.Int32, 11, 0, true, false);
        private readonly TableAdapterField m_Estado = new TableAdapterField(FieldsName.Estado, FieldsDescription.Estado, 100);
        private readonly TableAdapterField m_Municipio = new TableAdapterField(FieldsName.Municipio, FieldsDescription.Municipio, 100);
        private readonly TableAdapterField m_IbgeCode = new TableAdapterField(FieldsName.IbgeCode, FieldsDescription.IbgeCode, DbType.Int32);

        public struct Definition
        {
            public static readonly string TableName = "CodigoMunicipioDmsGoiania";
        }

        public struct FieldsName
        {
            public static readonly string Codigo = "Codigo";
            public static readonly string Estado = "Estado";
            public static readonly string Municipio = "Municipio";
            public static readonly string IbgeCode = "IbgeCode";
        }

        public struct FieldsDescription
        {
            public static readonly string Codigo = "Código DMS";
            public static readonly string Estado = "Estado";
            public static readonly string Municipio = "Município";
            public static readonly string IbgeCode = "Código IBGE";
        }

        /// <summary>
        /// Definition.TableName goes to the base TableAdapter as its table name, and the handlers
        /// are attached before the instance is used.
        /// </summary>
        public CodigoMunicipioDmsGoiania() : base(Definition.TableName)
        {
            OnBeforeUpdate += CodigoMunicipioDmsGoiania_OnBeforeUpdate;
            OnBeforeAdd += CodigoMunicipioDmsGoiania_OnBeforeAdd;
        }

        private void CodigoMunicipioDmsGoiania_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            ValidateFields();
        }

        private void CodigoMunicipioDmsGoiania_OnBeforeUpdate(object sender, TableAdapterEventArgs e)
        {
            ValidateFields();
        }

        /// <summary>
        /// Checks run in the order Codigo, Estado, Municipio and stop at the first failure, so only
        /// one message comes out at a time. For example, Codigo = 0 together with an empty Estado
        /// reports only the Codigo error. IbgeCode is not checked, so 0 is accepted there. A name
        /// made only of spaces passes, because IsNullOrEmpty treats it as filled.
        /// </summary>
        public void ValidateFields()
        {
            if (Codigo == 0)
            {
                throw new Exception("[Codigo DMS] não pode ser 0");
            }

            if (string.IsNullOrEmpty(Estado))
            {
                throw new Exception("[Estado] não pode ser vazio");
            }

            if (string.IsNullOrEmpty(Municipio))
            {
                throw new Exception("[Município] não pode ser vazio");
            }
        }
        public int Codigo
        {
            get { return m_Codigo.GetInt32(); }
            set { m_Codigo.Value = value; }
        }
        public string Estado
        {
            get { return m_Estado.GetString(); }
            set { m_Estado.Value = value; }
        }
        public string Municipio
        {
            get { return m_Municipio.GetString(); }
            set { m_Municipio.Value = value; }
        }
        public int IbgeCode
        {
            get { return m_IbgeCode.GetInt32(); }
            set { m_IbgeCode.Value = value; }
        }
    }
}
