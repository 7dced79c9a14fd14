namespace GaldeZa.DI.TabelasTemporarias
{
    using Obberel.DI;
    using System.Data;
    
    /// <summary>
    /// Declares the ModeloFinanceiro row fields. Computador and Usuario keep the same size and type
    /// as in Inventario and Itens.
    /// </summary>
    public class ModeloFinanceiro : TaxOneTabelaTemporaria
    {
        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, null, 100);
        
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, null, System.Data.DbType.Int32);
        
        private TableAdapterField m_AbsId = new TableAdapterField(FieldsName.AbsId, null, System.Data.DbType.Int32);
        
        private TableAdapterField m_Name = new TableAdapterField(FieldsName.Name, null, 100);
        
        /// <summary>
        /// DocType is text of size 1, so only single-character codes fit.
        /// </summary>
        private TableAdapterField m_DocType = new TableAdapterField(FieldsName.DocType, null, 1);
        
        /// <summary>
        /// Cause the ModeloFinanceiro to be initialized. Implements the Constructor for the Table Adapter
        /// Component of the VS.Net Tool.
        /// </summary>
        public ModeloFinanceiro() : 
                base("ModeloFinanceiro", false)
        {
        }
        
        /// <summary>
        /// This struct defines the Field Names for the Fields as defined in the VS.Net DataSet.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            
            public static readonly string Usuario = "Usuario";
            
            public static readonly string AbsId = "AbsId";
            
            public static readonly string Name = "Name";
            
            public static readonly string DocType = "DocType";
        }
    }
}
