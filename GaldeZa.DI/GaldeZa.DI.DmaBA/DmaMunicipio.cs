/*
 * Maps one row of the DmaMunicipio table, which pairs a DMA municipality code with an IBGE code.
 * Each property reads its field through GetInt32 and writes by assigning the field's Value, and
 * the constructor binds the adapter to the name in Definition.
 */
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.DmaBA
{
    /// <summary>Código do município na tabela da DMA-BA, pelo código IBGE (DmaHelper.GetMuncipioCode).</summary>
    public class DmaMunicipio : TableAdapter
    {
        /// <summary>
        /// Unlike the IBGE column, which passes only name, description and type, the DMA code
        /// column also sets size 11, scale 0 and two flags.
        /// </summary>
        private readonly TableAdapterField m_CodigoDma = new TableAdapterField(FieldsName.CodigoDma, FieldsDescription.CodigoDma, DbType.Int32, 11, 0, true, false);
        private readonly TableAdapterField m_IbgeCode = new TableAdapterField(FieldsName.IbgeCode, FieldsDescription.IbgeCode, DbType.Int32);

        public struct Definition
        {
            public static readonly string TableName = "DmaMunicipio";
        }

        public struct FieldsName
        {
            public static readonly string CodigoDma = "CodigoDma";
            public static readonly string IbgeCode = "IbgeCode";
        }

        public struct FieldsDescription
        {
            public static readonly string CodigoDma = "Código DMA";
            public static readonly string IbgeCode = "Código IBGE";
        }

        public DmaMunicipio() : base(Definition.TableName) { }

        public int CodigoDma
        {
            get { return m_CodigoDma.GetInt32(); }
            set { m_CodigoDma.Value = value; }
        }

        public int IbgeCode
        {
            get { return m_IbgeCode.GetInt32(); }
            set { m_IbgeCode.Value = value; }
        }
    }
}
