using Obberel.DI;
using System;
using System.Data;
using System.Text;
using GaldeZa.DI;
using GaldeZa.DI.LogTables;

namespace GaldeZa.DI.Entidades
{
    /// <summary>
    /// Objeto utilizado para implementar a negociação dos dados
    /// </summary>
    public class EntidadeSubstitutoTributario : TableAdapter
    {
        public struct FieldsName
        {
            /// <summary>
            /// Nome físico no campo Entidade
            /// </summary>
            public static readonly string Entidade = "Entidade";

            /// <summary>
            /// Nome físico no campo ConsiderarOpInterno
            /// </summary>
            public static readonly string ConsiderarOpInterno = "ConsiderarOpInterno";

            /// <summary>
            /// Nome físico no campo UF
            /// </summary>
            public static readonly string UF = "UF";

            /// <summary>
            /// Nome físico no campo IE
            /// </summary>
            public static readonly string IE = "IE";
        }

        #region Tabela de Memõria
        /// <summary>
        /// Entidade and UF are the only fields here declared with the trailing flag pair (true,
        /// false); IE and ConsiderarOpInterno use the shorter overloads.
        /// </summary>
        TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, System.Data.DbType.Int32, 11, 0, true, false);
        TableAdapterField m_UF = new TableAdapterField(FieldsName.UF, FieldsDescription.UF, System.Data.DbType.String, 3, null, true, false);
        TableAdapterField m_IE = new TableAdapterField(FieldsName.IE, FieldsDescription.IE, 14);
        TableAdapterField m_ConsiderarOpInterno = new TableAdapterField(FieldsName.ConsiderarOpInterno, FieldsDescription.ConsiderarOpInterno, System.Data.DbType.Boolean);
        #endregion

        /// <summary>
        /// Display labels, kept apart from FieldsName; for ConsiderarOpInterno the label differs
        /// from the physical name, so the two must not be swapped.
        /// </summary>
        public struct FieldsDescription
        {
            /// <summary>
            /// Descrição do campo Entidade
            /// </summary>
            public static readonly string Entidade = "Entidade";

            /// <summary>
            /// Descrição do campo ConsiderarOpInterno
            /// </summary>
            public static readonly string ConsiderarOpInterno = "Considerar Operações Internas";

            /// <summary>
            /// Descrição do campo UF
            /// </summary>
            public static readonly string UF = "UF";

            /// <summary>
            /// Descrição do campo IE
            /// </summary>
            public static readonly string IE = "IE";
        }

        public EntidadeSubstitutoTributario() : base("EntidadeSubstitutoTributario", false)
        {
            // Every instance calls this, including copies, because the copy constructor chains to
            // this one.
            ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao(this);
        }

        public EntidadeSubstitutoTributario(EntidadeSubstitutoTributario pEntidadeSubstitutoTributario) : this()
        {
            // this() runs first, so the log-table call has already happened before the values are
            // copied from pEntidadeSubstitutoTributario.
            CopyBy<EntidadeSubstitutoTributario>(pEntidadeSubstitutoTributario);
        }

        /// <summary>
        /// Campo da Tabela [Entidade]
        /// </summary>
        public int Entidade
        {
            get
            {
                return this.m_Entidade.GetInt32();
            }
            set
            {
                this.m_Entidade.Value = value;
            }

        }

        /// <summary>
        /// Campo da Tabela [ConsiderarOpInterno]
        /// </summary>
        public bool ConsiderarOpInterno
        {
            get
            {
                return this.m_ConsiderarOpInterno.GetBool();
            }
            set
            {
                this.m_ConsiderarOpInterno.Value = value;
            }

        }

        /// <summary>
        /// Campo da Tabela [UF]
        /// </summary>
        public string UF
        {
            get
            {
                return this.m_UF.GetString();
            }
            set
            {
                this.m_UF.Value = value;
            }

        }

        /// <summary>
        /// Campo da Tabela [IE]
        /// </summary>
        public string IE
        {
            get
            {
                return this.m_IE.GetString();
            }
            set
            {
                this.m_IE.Value = value;
            }

        }
    }
}
