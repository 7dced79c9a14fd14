/*
 * Maps the NFN3 table through two fields, ObjectCode and SeqCode. It can be pointed at a chosen
 * company database through DBName. Create is overridden with an empty body, so calling it on this
 * adapter creates nothing.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.Sbo.TabelasConfiguracao
{
    public class AssignedNotaFiscalSeries : TableAdapter
    {
        private TableAdapterField m_ObjectCode = new TableAdapterField(FieldsName.ObjectCode, FieldsDescription.ObjectCode, 20);
        /// <summary>
        /// SeqCode is given a size of 6, a default of 0 and the two extra flags, and ObjectCode
        /// only a length of 20.
        /// </summary>
        private TableAdapterField m_SeqCode = new TableAdapterField(FieldsName.SeqCode, FieldsDescription.SeqCode, DbType.Int32, 6, (object) 0, true, true);


        public struct Definition
        {
            public static readonly string TableName = "NFN3";
        }

        public struct FieldsName
        {
            public static readonly string ObjectCode = "ObjectCode";
            public static readonly string SeqCode = "SeqCode";
        }

        public struct FieldsDescription
        {
            public static readonly string ObjectCode = "Código de Objeto";
            public static readonly string SeqCode = "Código de Sequência";
        }

        public AssignedNotaFiscalSeries()
            : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Same as the default constructor, but also sets DBName so that reads go to the given
        /// company database.
        /// </summary>
        public AssignedNotaFiscalSeries(string companyDB)
            : base(Definition.TableName, false)
        {
            DBName = companyDB;
        }

        /// <summary>
        /// Starts from an empty adapter through this() and then copies the values with CopyBy.
        /// DBName is not set here.
        /// </summary>
        public AssignedNotaFiscalSeries(AssignedNotaFiscalSeries notaFiscaLSeries)
            : this()
        {
            CopyBy(notaFiscaLSeries);            
        }

        public string ObjectCode
        {
            get { return m_ObjectCode.GetString(); }
            set { m_ObjectCode.Value = value; }
        }

        public int SeqCode
        {
            get { return m_SeqCode.GetInt32(); }
            set { m_SeqCode.Value = value; }
        }

        /// <summary>
        /// The empty override makes Create a no-op for this table.
        /// </summary>
        public override void Create()
        {
        }
    }
}
