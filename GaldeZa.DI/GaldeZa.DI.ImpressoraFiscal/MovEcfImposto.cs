/*
 * Maps one row of the MovEcfImposto table to typed properties, each reading and writing a private
 * TableAdapterField. GetByEcf loads every tax row whose MovECF column matches a given value. The
 * same field objects that hold the values also serve as column references when GetByEcf builds its
 * filter.
 */
namespace GaldeZa.DI.ImpressoraFiscal
{
    using System.Collections.Generic;
    using System.Data;
    using Obberel.DI;

    /// <summary>
    /// Classe que encapsula os impostos das Vendas de ECF
    /// </summary>
    public class MovEcfImposto : TableAdapter
    {
        #region Private Members

        /// <summary>
        /// ID and MovECF are both Int32 with size 11. Their trailing flags differ only in the last
        /// argument, which is true for ID and false for MovECF.
        /// </summary>
        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, null, DbType.Int32, 11, null, true, true);
        private readonly TableAdapterField m_MovECF = new TableAdapterField(FieldsName.MovECF, null, DbType.Int32, 11, null, true, false);
        /// <summary>
        /// The decimal fields pass only the column name and type, with no size or flags.
        /// </summary>
        private readonly TableAdapterField m_BaseCalculo = new TableAdapterField(FieldsName.BaseCalculo, null, DbType.Decimal);
        private readonly TableAdapterField m_Aliquota = new TableAdapterField(FieldsName.Aliquota, null, DbType.Decimal);
        private readonly TableAdapterField m_Imposto = new TableAdapterField(FieldsName.Imposto, null, DbType.Decimal);
        private readonly TableAdapterField m_ValorImpostoOriginal = new TableAdapterField(FieldsName.ValorImpostoOriginal, null, DbType.Decimal);
        private readonly TableAdapterField m_ValorDiferenca = new TableAdapterField(FieldsName.ValorDiferenca, null, DbType.Decimal);
        private readonly TableAdapterField m_NTotalizador = new TableAdapterField(FieldsName.NTotalizador, null, DbType.Int32);

        #endregion

        #region Public Members

        /// <summary>
        /// Passes the table name from Definition; each TableAdapterField above takes its column
        /// name from FieldsName.
        /// </summary>
        public MovEcfImposto() : base(Definition.TableName, false) { }

        /// <summary>
        /// Each getter reads through GetInt32 or GetDecimal on its field, and each setter stores
        /// into that field's Value.
        /// </summary>
        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        public int MovECF
        {
            get { return m_MovECF.GetInt32(); }
            set { m_MovECF.Value = value; }
        }

        public decimal BaseCalculo
        {
            get { return m_BaseCalculo.GetDecimal(); }
            set { m_BaseCalculo.Value = value; }
        }

        public decimal Aliquota
        {
            get { return m_Aliquota.GetDecimal(); }
            set { m_Aliquota.Value = value; }
        }

        public decimal Imposto
        {
            get { return m_Imposto.GetDecimal(); }
            set { m_Imposto.Value = value; }
        }

        public decimal ValorImpostoOriginal
        {
            get { return m_ValorImpostoOriginal.GetDecimal(); }
            set { m_ValorImpostoOriginal.Value = value; }
        }

        public decimal ValorDiferenca
        {
            get { return m_ValorDiferenca.GetDecimal(); }
            set { m_ValorDiferenca.Value = value; }
        }

        public decimal NTotalizador
        {
            get { return m_NTotalizador.GetDecimal(); }
            set { m_NTotalizador.Value = value; }
        }

        #endregion

        #region Públic Métodos

        /// <summary>
        /// Returns the MovEcfImposto rows whose MovECF equals pEcf, as objects produced by
        /// FillCollection from the rows GetData returns.
        /// </summary>
        public List<MovEcfImposto> GetByEcf(int pEcf)
        {
            // The query is built on this instance, so this instance's own m_MovECF field acts as
            // the column in the filter.
            var lTableQuery = new TableQuery(this, false);
            // Adds a single equality condition on MovECF and no ordering, so rows come back in
            // whatever order GetData returns them.
            lTableQuery.Where.Add(new QueryParam(m_MovECF, pEcf));
            return FillCollection<MovEcfImposto>(GetData(lTableQuery).Rows);
        }

        #endregion

        #region Public Structures

        public struct Definition
        {
            public readonly static string TableName = "MovEcfImposto";
        }

        /// <summary>
        /// These strings are the column names given to each TableAdapterField. Changing one changes
        /// the column that field binds to.
        /// </summary>
        public struct FieldsName
        {
            public readonly static string ID = "ID";
            public readonly static string MovECF = "MovECF";
            public readonly static string BaseCalculo = "BaseCalculo";
            public readonly static string Aliquota = "Aliquota";
            public readonly static string Imposto = "Imposto";
            public readonly static string ValorImpostoOriginal = "ValorImpostoOriginal";
            public readonly static string ValorDiferenca = "ValorDiferenca";
            public readonly static string NTotalizador = "NTotalizador";
        }

        #endregion
    }
}
