/*
 * Maps a DiefPaMunicipio table row that pairs a municipality's code in the DIEF-PA table with its
 * IBGE code. Both are plain string columns kept in TableAdapterFields, with properties that read
 * them with GetString and assign them directly.
 */
using Obberel.DI;

namespace GaldeZa.DI.DiefPA
{
    /// <summary>Código do município na tabela da DIEF-PA, pelo código IBGE (DiefPaHelper.GetMuncipioCode).</summary>
    public class DiefPaMunicipio : TableAdapter
    {
        /// <summary>
        /// The DIEF code and the IBGE code are built the same way, so either one can hold any text
        /// the adapter accepts.
        /// </summary>
        private readonly TableAdapterField m_CodigoDief = new TableAdapterField(FieldsName.CodigoDief, FieldsDescription.CodigoDief, 10);
        private readonly TableAdapterField m_IbgeCode = new TableAdapterField(FieldsName.IbgeCode, FieldsDescription.IbgeCode, 10);

        public struct Definition
        {
            public static readonly string TableName = "DiefPaMunicipio";
        }

        public struct FieldsName
        {
            public static readonly string CodigoDief = "CodigoDief";
            public static readonly string IbgeCode = "IbgeCode";
        }

        public struct FieldsDescription
        {
            public static readonly string CodigoDief = "Código DIEF";
            public static readonly string IbgeCode = "Código IBGE";
        }

        public DiefPaMunicipio() : base(Definition.TableName) { }

        /// <summary>
        /// The getter converts the field's value to a string, and the setter stores the assigned
        /// value unchanged.
        /// </summary>
        public string CodigoDief
        {
            get { return m_CodigoDief.GetString(); }
            set { m_CodigoDief.Value = value; }
        }

        public string IbgeCode
        {
            get { return m_IbgeCode.GetString(); }
            set { m_IbgeCode.Value = value; }
        }
    }
}
