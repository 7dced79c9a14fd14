/*
 * Maps a table whose rows pair a CEST code with an NCM code and a description. Each property reads
 * from and writes to its TableAdapterField.
 */
using Obberel.DI;

namespace GaldeZa.DI.Cest
{
    /// <summary>Tabela dos códigos CEST com o NCM a que cada um se aplica (pesquisa formatada dos itens e do NCM).</summary>
    public class CodigoCest : TableAdapter
    {
        public struct Definition
        {
            /// <summary>
            /// Table and column names come from nameof, so they equal the class and property names.
            /// Renaming either one also renames the stored table or column.
            /// </summary>
            public static readonly string TableName = nameof(CodigoCest);
        }

        public struct FieldsName
        {
            public static readonly string Cest = nameof(CodigoCest.Cest);
            public static readonly string Ncm = nameof(CodigoCest.Ncm);
            public static readonly string Descricao = nameof(CodigoCest.Descricao);
        }

        /// <summary>
        /// Both Cest and Ncm are marked as key, so the key is the pair, and one CEST can appear
        /// with several NCMs.
        /// </summary>
        private readonly TableAdapterField m_Cest = new TableAdapterField(FieldsName.Cest, "Código CEST", 9) { Key = true };
        private readonly TableAdapterField m_Ncm = new TableAdapterField(FieldsName.Ncm, "NCM", 10) { Key = true };
        private readonly TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, "Descrição", 1000);

        public CodigoCest() : base(Definition.TableName)
        {
        }

        public string Cest
        {
            get { return m_Cest.GetString(); }
            set { m_Cest.Value = value; }
        }

        public string Ncm
        {
            get { return m_Ncm.GetString(); }
            set { m_Ncm.Value = value; }
        }

        public string Descricao
        {
            get { return m_Descricao.GetString(); }
            set { m_Descricao.Value = value; }
        }
    }
}
