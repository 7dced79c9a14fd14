/*
 * Maps the EntidadeInscricaoEstadualVirtual table onto a TableAdapter with three fields: Entidade,
 * UF and IE. Each TableAdapterField is built from its matching FieldsName and FieldsDescription
 * entries. The public properties read and write only through those field objects, so every change
 * goes through the base class's field machinery. Both constructors run the parameterless one,
 * which registers the table with ServicoLogDeRelacao.
 */
using System;
using System.Data;

namespace GaldeZa.DI.Entidades
{
    #region Table define 

    public partial class EntidadeInscricaoEstadualVirtual : Obberel.DI.TableAdapter
    {
        /// <summary>
        /// Column names used to build the fields below; in this table they match the descriptions
        /// word for word.
        /// </summary>
        public struct FieldsName
        {
            public static readonly String Entidade = "Entidade";
            public static readonly String UF = "UF";
            public static readonly String IE = "IE";
        }

        public struct FieldsDescription
        {
            public static readonly String Entidade = "Entidade";
            public static readonly String UF = "UF";
            public static readonly String IE = "IE";
        }
    }

    #endregion

    public partial class EntidadeInscricaoEstadualVirtual : Obberel.DI.TableAdapter
    {
        #region Campos

        private Obberel.DI.TableAdapterField m_Entidade = new Obberel.DI.TableAdapterField(FieldsName.Entidade, FieldsDescription.Entidade, DbType.Int32, 11, 0, true, false);
        private Obberel.DI.TableAdapterField m_UF = new Obberel.DI.TableAdapterField(FieldsName.UF, FieldsDescription.UF, DbType.String, 3, null, true, false);
        private Obberel.DI.TableAdapterField m_IE = new Obberel.DI.TableAdapterField(FieldsName.IE, FieldsDescription.IE, 14);
        #endregion

        #region Construtores
        public EntidadeInscricaoEstadualVirtual() : base("EntidadeInscricaoEstadualVirtual", false)
        {
            LogTables.ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao(this);
        }

        /// <summary>
        /// Chains to this() first, so the log registration has already happened when CopyBy fills
        /// in the values from the source instance.
        /// </summary>
        public EntidadeInscricaoEstadualVirtual(EntidadeInscricaoEstadualVirtual pEntidadeInscricaoEstadualVirtual)
            : this()
        {
            this.CopyBy(pEntidadeInscricaoEstadualVirtual);
        }
        #endregion

        #region Metodos de acesso
        public Int32 Entidade
        {
            get { return m_Entidade.GetInt32(); }
            set { m_Entidade.Value = value; }
        }
        public String UF
        {
            get { return m_UF.GetString(); }
            set { m_UF.Value = value; }
        }
        public String IE
        {
            get { return m_IE.GetString(); }
            set { m_IE.Value = value; }
        }
        #endregion
    }
}
