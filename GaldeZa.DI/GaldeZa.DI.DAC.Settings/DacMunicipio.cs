/*
 * Maps the table that links a municipality's IBGE code to its DAC code. Both are stored as 32-bit
 * integers and read back through GetInt32.
 */
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.DAC.Settings
{
    /// <summary>Código do município na tabela da DAC (Alagoas), pelo código IBGE (DacHelper.GetMuncipioCode).</summary>
    public class DacMunicipio : TableAdapter
    {
        /// <summary>
        /// These initializers use the names and descriptions from the nested structs declared
        /// below. Those static readonly strings are set before their first access, so the columns
        /// receive them.
        /// </summary>
        private readonly TableAdapterField m_CodigoDac = new TableAdapterField(FieldsName.CodigoDac, FieldsDescription.CodigoDac, DbType.Int32, 11, 0, true, false);
        private readonly TableAdapterField m_IbgeCode = new TableAdapterField(FieldsName.IbgeCode, FieldsDescription.IbgeCode, DbType.Int32);

        public struct Definition
        {
            public static readonly string TableName = "DacMunicipio";
        }

        public struct FieldsName
        {
            public static readonly string CodigoDac = "CodigoDac";
            public static readonly string IbgeCode = "IbgeCode";
        }

        public struct FieldsDescription
        {
            public static readonly string CodigoDac = "Código DAC";
            public static readonly string IbgeCode = "Código IBGE";
        }

        public DacMunicipio() : base(Definition.TableName) { }

        public int CodigoDac
        {
            get { return m_CodigoDac.GetInt32(); }
            set { m_CodigoDac.Value = value; }
        }

        public int IbgeCode
        {
            get { return m_IbgeCode.GetInt32(); }
            set { m_IbgeCode.Value = value; }
        }
    }
}
