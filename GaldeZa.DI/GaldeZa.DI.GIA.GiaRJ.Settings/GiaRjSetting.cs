/*
 * Maps one row of the GiaRjSetting table through the Obberel TableAdapter: an entity id plus a
 * start and end date. Each value is held in a TableAdapterField and exposed through a typed
 * property that reads with a getter and writes Value. Column names and labels are read-only
 * statics in the nested structs, passed to the field constructors.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.GIA.GiaRJ.Settings
{
    public class GiaRjSetting : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "GiaRjSetting";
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
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
        }

        /// <summary>
        /// Id alone gets the extra arguments (11, 0, true, true). The field references are
        /// readonly, though their Value still changes through the setters.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private readonly TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);

        /// <summary>
        /// Binds the adapter to the GiaRjSetting table name from Definition.
        /// </summary>
        public GiaRjSetting() : base(Definition.TableName)
        {
        }

        public GiaRjSetting(GiaRjSetting setting)
        {
            CopyBy(setting);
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

        /// <summary>
        /// Read with GetDateTime, so the value comes back as a non-nullable DateTime.
        /// </summary>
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
