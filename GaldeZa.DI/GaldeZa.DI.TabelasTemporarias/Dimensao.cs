/*
 * Declares the six columns of a table named Dimensao, with names from FieldsName and no row
 * properties.
 */
using Obberel.DI;

namespace GaldeZa.DI.TabelasTemporarias
{
    /// <summary>
    /// Derives straight from TableAdapter, not from GaldeZaTabelaTemporaria like CashFlow and
    /// MovProducaoBlocoK.
    /// </summary>
    public class Dimensao : TableAdapter
    {
        #region Variaveis
        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, null, 100);
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, null, System.Data.DbType.Int32);
        private TableAdapterField m_OcrCode = new TableAdapterField(FieldsName.OcrCode, null, 20);
        private TableAdapterField m_OcrName = new TableAdapterField(FieldsName.OcrName, null, 60);
        private TableAdapterField m_OcrTotal = new TableAdapterField(FieldsName.OcrTotal, null, System.Data.DbType.Decimal);
        /// <summary>
        /// Direct is given 1, the smallest number passed in these files.
        /// </summary>
        private TableAdapterField m_Direct = new TableAdapterField(FieldsName.Direct, null, 1);

        #endregion
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string OcrCode = "OcrCode";
            public static readonly string OcrName = "OcrName";
            public static readonly string OcrTotal = "OcrTotal";
            public static readonly string Direct = "Direct";
        }

        /// <summary>
        /// Like the other classes here, this passes false as the second base argument.
        /// </summary>
        public Dimensao()
            : base("Dimensao", false)
        {
        }
    }
}
