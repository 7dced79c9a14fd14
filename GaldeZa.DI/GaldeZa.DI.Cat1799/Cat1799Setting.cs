/*
 * Maps one row of the Cat1799Setting table through the TableAdapter base: four TableAdapterField
 * members hold an Id, an entity id and a start and end date, and each public property reads or
 * writes its field's value. The nested structs supply the column names and display captions used
 * to build those fields.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.Cat1799
{
    public class Cat1799Setting : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "Cat1799Setting";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
        }

        /// <summary>
        /// Only the Id field is built with size and extra flag arguments; the other fields use just
        /// name, caption and type.
        /// </summary>
        TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);

        public Cat1799Setting() : base(Definition.TableName, false) { }

        /// <summary>
        /// Starts from an empty adapter, then fills it from the given setting through CopyBy.
        /// </summary>
        public Cat1799Setting(Cat1799Setting pCat1799Setting) : this()
        {
            this.CopyBy(pCat1799Setting);
        }

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        public DateTime DataInicial
        {
            get { return m_DataInicial.GetDateTime(); }
            set { m_DataInicial.Value = value; }
        }

        public DateTime DataFinal
        {
            get { return m_DataFinal.GetDateTime(); }
            set { m_DataFinal.Value = value; }
        }
    }
}
