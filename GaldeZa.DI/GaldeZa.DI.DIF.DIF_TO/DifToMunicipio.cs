/*
 * Maps a DifToMunicipio table row holding a single string column with the municipality's IBGE
 * code, which is read and written through the IbgeCode property.
 */
using Obberel.DI;

namespace GaldeZa.DI.DIF.DIF_TO
{
    /// <summary>Municípios da tabela da DIF-TO, pelo código IBGE (DifToHelper.GetMuncipioCode).</summary>
    public class DifToMunicipio : TableAdapter
    {
        private readonly TableAdapterField m_IbgeCode = new TableAdapterField(FieldsName.IbgeCode, FieldsDescription.IbgeCode, 10);

        public struct Definition
        {
            public static readonly string TableName = "DifToMunicipio";
        }

        public struct FieldsName
        {
            public static readonly string IbgeCode = "IbgeCode";
        }

        public struct FieldsDescription
        {
            public static readonly string IbgeCode = "Código IBGE";
        }

        /// <summary>
        /// Unlike the DIA adapters, this one calls the base constructor with the table name only.
        /// </summary>
        public DifToMunicipio() : base(Definition.TableName) { }

        public string IbgeCode
        {
            get { return m_IbgeCode.GetString(); }
            set { m_IbgeCode.Value = value; }
        }
    }
}
