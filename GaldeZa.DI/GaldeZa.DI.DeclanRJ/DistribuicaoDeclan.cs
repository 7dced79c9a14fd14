/*
 * Represents one row of the DistribuicaoDeclan table, tied to a parent operations summary through
 * ResumoOperacoesID. Each typed property reads and writes its value through a private
 * TableAdapterField built from the matching FieldsName and FieldsDescription entries. The
 * constructor hooks one handler to both the add and update events, so after either save the record
 * is put back into the Select state.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.DeclanRJ
{
    public class DistribuicaoDeclan : TableAdapter
    {
        /// <summary>
        /// ID alone passes the extra DbType.Int32, 11, 0, true, true arguments; the other fields
        /// use shorter constructors that take either a DbType or a single integer.
        /// </summary>
        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_ResumoOperacoesID = new TableAdapterField(FieldsName.ResumoOperacoesID, FieldsDescription.ResumoOperacoesID, DbType.Int32);
        private readonly TableAdapterField m_Codigo = new TableAdapterField(FieldsName.Codigo, FieldsDescription.Codigo, 5);
        private readonly TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 350);
        private readonly TableAdapterField m_Municipio = new TableAdapterField(FieldsName.Municipio, FieldsDescription.Municipio, 200);
        private readonly TableAdapterField m_CodigoMunicipio = new TableAdapterField(FieldsName.CodigoMunicipio, FieldsDescription.CodigoMunicipio, 7);
        private readonly TableAdapterField m_Valor = new TableAdapterField(FieldsName.Valor, FieldsDescription.Valor, DbType.Decimal);

        public DistribuicaoDeclan() : base("DistribuicaoDeclan", false)
        {
            // Add and update share one handler because both end the same way, with the record
            // returned to Select.
            OnAfterAdd += DistribuicaoDeclan_OnAfterSave;
            OnAfterUpdate += DistribuicaoDeclan_OnAfterSave;
        }

        private void DistribuicaoDeclan_OnAfterSave(object sender, TableAdapterEventArgs e)
        {
            // Resets the record from Add or Update to Select once it is saved. EscrituracaoDeclan
            // decides whether to save its summary by checking that summary's StateRecord for Add
            // or Update, so a record left in Select is treated as having nothing to write.
            StateRecord = Obberel.DI.eState.Select;
        }

        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        public int ResumoOperacoesID
        {
            get { return m_ResumoOperacoesID.GetInt32(); }
            set { m_ResumoOperacoesID.Value = value; }
        }

        public string Codigo
        {
            get { return m_Codigo.GetString(); }
            set { m_Codigo.Value = value; }
        }

        public string Descricao
        {
            get { return m_Descricao.GetString(); }
            set { m_Descricao.Value = value; }
        }

        public string Municipio
        {
            get { return m_Municipio.GetString(); }
            set { m_Municipio.Value = value; }
        }

        public string CodigoMunicipio
        {
            get { return m_CodigoMunicipio.GetString(); }
            set { m_CodigoMunicipio.Value = value; }
        }

        public decimal Valor
        {
            get { return m_Valor.GetDecimal(); }
            set { m_Valor.Value = value; }
        }

        /// <summary>
        /// Column names, passed as the first argument to each field constructor; other code can use
        /// them as filter keys, as EscrituracaoDeclan does with ResumoOperacoesDeclan.FieldsName.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string ResumoOperacoesID = "ResumoOperacoesID";
            public static readonly string Codigo = "Codigo";
            public static readonly string Descricao = "Descricao";
            public static readonly string Municipio = "Municipio";
            public static readonly string CodigoMunicipio = "CodigoMunicipio";
            public static readonly string Valor = "Valor";
        }

        /// <summary>
        /// Labels passed as the second constructor argument; unlike FieldsName, some carry accents
        /// or spaces, such as "Codigo Municipio".
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string ResumoOperacoesID = "ResumoOperacoesID";
            public static readonly string Codigo = "Código";
            public static readonly string Descricao = "Descrição";
            public static readonly string Municipio = "Municipio";
            public static readonly string CodigoMunicipio = "Codigo Municipio";
            public static readonly string Valor = "Valor";
        }
    }
}
