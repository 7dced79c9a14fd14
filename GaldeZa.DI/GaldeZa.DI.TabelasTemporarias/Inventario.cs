/*
 * Holds one row of a temporary table named "Inventario" as typed properties over private
 * TableAdapterField instances. Each field is built from a constant in the nested FieldsName
 * struct. Text columns also pass an integer, while numeric columns pass a DbType, and some
 * decimals add two more integers. Each public property forwards to exactly one field: setting
 * assigns that field's Value, and getting reads it back through GetString, GetInt32 or GetDecimal.
 * No two properties share a field, so they can be set in any order and one does not affect
 * another.
 */
namespace GaldeZa.DI.TabelasTemporarias
{
    using Obberel.DI;
    using System.Data;
    
    /// <summary>
    /// Derives from TaxOneTabelaTemporaria, like Itens. The constructor passes the table name
    /// "Inventario" and false to the base. The class itself holds only field declarations,
    /// properties and name constants, with no loading, saving or calculation logic of its own.
    /// </summary>
    public class Inventario : TaxOneTabelaTemporaria
    {
        private const int iDecimalPrecion = 18;
        
        private const int iDecimalScale = 2;
        
        /// <summary>
        /// Text fields pass the column name, null, and an integer; here the integer is 100. Itens
        /// declares Computador with the same 100, so keep the two declarations alike if one
        /// changes.
        /// </summary>
        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, null, 100);
        
        /// <summary>
        /// Declared with DbType.Int32 rather than an integer. This is the pattern used by both int
        /// properties in this class, Usuario and Entidade, whose getters read through GetInt32.
        /// </summary>
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, null, System.Data.DbType.Int32);
        
        /// <summary>
        /// Second Int32 field alongside Usuario. It is read with GetInt32 and written by assigning
        /// the int to Value.
        /// </summary>
        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, null, System.Data.DbType.Int32);
        
        private TableAdapterField m_Deposito = new TableAdapterField(FieldsName.Deposito, null, 50);
        
        private TableAdapterField m_DescDeposito = new TableAdapterField(FieldsName.DescDeposito, null, 200);
        
        /// <summary>
        /// Declared with 2, far smaller than the 50 of the Propriedade field that follows.
        /// </summary>
        private TableAdapterField m_CodPropriedade = new TableAdapterField(FieldsName.CodPropriedade, null, 2);
        
        private TableAdapterField m_Propriedade = new TableAdapterField(FieldsName.Propriedade, null, 50);
        
        private TableAdapterField m_BPCode = new TableAdapterField(FieldsName.BPCode, null, 30);
        
        private TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, null, 200);
        
        private TableAdapterField m_CNPJ = new TableAdapterField(FieldsName.CNPJ, null, 20);
        
        private TableAdapterField m_CPF = new TableAdapterField(FieldsName.CPF, null, 20);
        
        /// <summary>
        /// Declared with 60, while the neighbouring CNPJ and CPF fields use 20 and IE uses 200.
        /// </summary>
        private TableAdapterField m_SUFRAMA = new TableAdapterField(FieldsName.SUFRAMA, null, 60);
        
        private TableAdapterField m_IE = new TableAdapterField(FieldsName.IE, null, 200);
        
        /// <summary>
        /// Declared with 2, the smallest integer used among this class's text fields, together with
        /// CodPropriedade.
        /// </summary>
        private TableAdapterField m_UF = new TableAdapterField(FieldsName.UF, null, 2);
        
        /// <summary>
        /// Declared with 400, the largest integer passed to any text field in this class.
        /// </summary>
        private TableAdapterField m_PkAddres = new TableAdapterField(FieldsName.PkAddres, null, 400);
        
        private TableAdapterField m_Municipio = new TableAdapterField(FieldsName.Municipio, null, 60);
        
        private TableAdapterField m_Endereco = new TableAdapterField(FieldsName.Endereco, null, 60);
        
        private TableAdapterField m_Numero = new TableAdapterField(FieldsName.Numero, null, 50);
        
        private TableAdapterField m_Complemento = new TableAdapterField(FieldsName.Complemento, null, 200);
        
        private TableAdapterField m_Bairro = new TableAdapterField(FieldsName.Bairro, null, 60);
        
        private TableAdapterField m_Cep = new TableAdapterField(FieldsName.Cep, null, 50);
        
        private TableAdapterField m_Pais = new TableAdapterField(FieldsName.Pais, null, 50);
        
        private TableAdapterField m_CodIBGE = new TableAdapterField(FieldsName.CodIBGE, null, 50);
        
        /// <summary>
        /// Declared with 60, the same integer Itens gives its own Item field, so the two classes
        /// agree on this column.
        /// </summary>
        private TableAdapterField m_Item = new TableAdapterField(FieldsName.Item, null, 60);
        
        private TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, null, 200);
        
        private TableAdapterField m_TipoItem = new TableAdapterField(FieldsName.TipoItem, null, 3);
        
        /// <summary>
        /// Declared with 50 here, while Itens declares its Ncm field with 20; the two classes do
        /// not share field definitions.
        /// </summary>
        private TableAdapterField m_Ncm = new TableAdapterField(FieldsName.Ncm, null, 50);
        
        /// <summary>
        /// Declared with 50 here, while Itens declares Unidade with 100.
        /// </summary>
        private TableAdapterField m_Unidade = new TableAdapterField(FieldsName.Unidade, null, 50);
        
        /// <summary>
        /// Passes DbType.Decimal followed by 18 and 4. VlTotal passes 18 and 2, and Custo passes no
        /// extra integers at all, so these three decimal columns are declared differently.
        /// </summary>
        private TableAdapterField m_Qtd = new TableAdapterField(FieldsName.Qtd, null, System.Data.DbType.Decimal, 18, 4);
        
        /// <summary>
        /// The only decimal field here built with just DbType.Decimal and no trailing integers.
        /// </summary>
        private TableAdapterField m_Custo = new TableAdapterField(FieldsName.Custo, null, System.Data.DbType.Decimal);
        
        /// <summary>
        /// Built with DbType.Decimal, 18 and 2. Nothing in this class computes VlTotal from Qtd and
        /// Custo, so callers must set it themselves.
        /// </summary>
        private TableAdapterField m_VlTotal = new TableAdapterField(FieldsName.VlTotal, null, System.Data.DbType.Decimal, 18, 2);
        
        private TableAdapterField m_ContaContabil = new TableAdapterField(FieldsName.ContaContabil, null, 30);
        
        private TableAdapterField m_GrupoItens = new TableAdapterField(FieldsName.GrupoItens, null, 200);
        
        /// <summary>
        /// Declared with 3, the same integer TipoItem uses.
        /// </summary>
        private TableAdapterField m_FonteProduto = new TableAdapterField(FieldsName.FonteProduto, null, 3);
        
        /// <summary>
        /// Cause the Inventario to be initialized. Implements the Constructor for the Table Adapter
        /// Component of the VS.Net Tool.
        /// </summary>
        public Inventario() : 
                base("Inventario", false)
        {
        }
        
        /// <summary>
        /// Like every property in this class, get and set touch only m_Computador. The class does
        /// no length check of its own against the 100 given at declaration.
        /// </summary>
        public string Computador
        {
            get
            {
                // Reads through GetString instead of returning Value directly, so callers see
                // whatever conversion that method applies.
                return this.m_Computador.GetString();
            }
            set
            {
                this.m_Computador.Value = value;
            }
        }
        
        /// <summary>
        /// Exposes the Int32 field as int; the setter stores the int on Value, and the getter reads
        /// it back through GetInt32.
        /// </summary>
        public int Usuario
        {
            get
            {
                return this.m_Usuario.GetInt32();
            }
            set
            {
                this.m_Usuario.Value = value;
            }
        }
        
        /// <summary>
        /// Same shape as Usuario: an int property over a DbType.Int32 field, read with GetInt32.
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
        
        public string Deposito
        {
            get
            {
                return this.m_Deposito.GetString();
            }
            set
            {
                this.m_Deposito.Value = value;
            }
        }
        
        public string DescDeposito
        {
            get
            {
                return this.m_DescDeposito.GetString();
            }
            set
            {
                this.m_DescDeposito.Value = value;
            }
        }
        
        public string CodPropriedade
        {
            get
            {
                return this.m_CodPropriedade.GetString();
            }
            set
            {
                this.m_CodPropriedade.Value = value;
            }
        }
        
        public string Propriedade
        {
            get
            {
                return this.m_Propriedade.GetString();
            }
            set
            {
                this.m_Propriedade.Value = value;
            }
        }
        
        public string BPCode
        {
            get
            {
                return this.m_BPCode.GetString();
            }
            set
            {
                this.m_BPCode.Value = value;
            }
        }
        
        public string CardName
        {
            get
            {
                return this.m_CardName.GetString();
            }
            set
            {
                this.m_CardName.Value = value;
            }
        }
        
        public string CNPJ
        {
            get
            {
                return this.m_CNPJ.GetString();
            }
            set
            {
                this.m_CNPJ.Value = value;
            }
        }
        
        public string CPF
        {
            get
            {
                return this.m_CPF.GetString();
            }
            set
            {
                this.m_CPF.Value = value;
            }
        }
        
        public string SUFRAMA
        {
            get
            {
                return this.m_SUFRAMA.GetString();
            }
            set
            {
                this.m_SUFRAMA.Value = value;
            }
        }
        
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
        /// Forwards to the field declared with 400; the property name keeps the spelling PkAddres
        /// used by the field and its constant.
        /// </summary>
        public string PkAddres
        {
            get
            {
                return this.m_PkAddres.GetString();
            }
            set
            {
                this.m_PkAddres.Value = value;
            }
        }
        
        public string Municipio
        {
            get
            {
                return this.m_Municipio.GetString();
            }
            set
            {
                this.m_Municipio.Value = value;
            }
        }
        
        public string Endereco
        {
            get
            {
                return this.m_Endereco.GetString();
            }
            set
            {
                this.m_Endereco.Value = value;
            }
        }
        
        public string Numero
        {
            get
            {
                return this.m_Numero.GetString();
            }
            set
            {
                this.m_Numero.Value = value;
            }
        }
        
        public string Complemento
        {
            get
            {
                return this.m_Complemento.GetString();
            }
            set
            {
                this.m_Complemento.Value = value;
            }
        }
        
        public string Bairro
        {
            get
            {
                return this.m_Bairro.GetString();
            }
            set
            {
                this.m_Bairro.Value = value;
            }
        }
        
        public string Cep
        {
            get
            {
                return this.m_Cep.GetString();
            }
            set
            {
                this.m_Cep.Value = value;
            }
        }
        
        public string Pais
        {
            get
            {
                return this.m_Pais.GetString();
            }
            set
            {
                this.m_Pais.Value = value;
            }
        }
        
        public string CodIBGE
        {
            get
            {
                return this.m_CodIBGE.GetString();
            }
            set
            {
                this.m_CodIBGE.Value = value;
            }
        }
        
        public string Item
        {
            get
            {
                return this.m_Item.GetString();
            }
            set
            {
                this.m_Item.Value = value;
            }
        }
        
        public string Descricao
        {
            get
            {
                return this.m_Descricao.GetString();
            }
            set
            {
                this.m_Descricao.Value = value;
            }
        }
        
        public string TipoItem
        {
            get
            {
                return this.m_TipoItem.GetString();
            }
            set
            {
                this.m_TipoItem.Value = value;
            }
        }
        
        public string Ncm
        {
            get
            {
                return this.m_Ncm.GetString();
            }
            set
            {
                this.m_Ncm.Value = value;
            }
        }
        
        public string Unidade
        {
            get
            {
                return this.m_Unidade.GetString();
            }
            set
            {
                this.m_Unidade.Value = value;
            }
        }
        
        /// <summary>
        /// Decimal property over the field declared with 18 and 4; GetDecimal supplies the value
        /// returned.
        /// </summary>
        public decimal Qtd
        {
            get
            {
                return this.m_Qtd.GetDecimal();
            }
            set
            {
                this.m_Qtd.Value = value;
            }
        }
        
        /// <summary>
        /// Reads the decimal field declared without extra integers; the getter uses GetDecimal like
        /// Qtd and VlTotal.
        /// </summary>
        public decimal Custo
        {
            get
            {
                return this.m_Custo.GetDecimal();
            }
            set
            {
                this.m_Custo.Value = value;
            }
        }
        
        /// <summary>
        /// Stored independently of Qtd and Custo; setting Qtd or Custo leaves this value unchanged.
        /// </summary>
        public decimal VlTotal
        {
            get
            {
                return this.m_VlTotal.GetDecimal();
            }
            set
            {
                this.m_VlTotal.Value = value;
            }
        }
        
        public string ContaContabil
        {
            get
            {
                return this.m_ContaContabil.GetString();
            }
            set
            {
                this.m_ContaContabil.Value = value;
            }
        }
        
        public string GrupoItens
        {
            get
            {
                return this.m_GrupoItens.GetString();
            }
            set
            {
                this.m_GrupoItens.Value = value;
            }
        }
        
        /// <summary>
        /// Last property of the class, over the field declared with 3.
        /// </summary>
        public string FonteProduto
        {
            get
            {
                return this.m_FonteProduto.GetString();
            }
            set
            {
                this.m_FonteProduto.Value = value;
            }
        }
        
        /// <summary>
        /// This struct defines the Field Names for the Fields as defined in the VS.Net DataSet.
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// Each constant's text equals its member name. The field declarations above read these
            /// constants, so editing one string changes the name that field carries without
            /// touching the property that uses it.
            /// </summary>
            public static readonly string Computador = "Computador";
            
            public static readonly string Usuario = "Usuario";
            
            public static readonly string Entidade = "Entidade";
            
            public static readonly string Deposito = "Deposito";
            
            public static readonly string DescDeposito = "DescDeposito";
            
            public static readonly string CodPropriedade = "CodPropriedade";
            
            public static readonly string Propriedade = "Propriedade";
            
            public static readonly string BPCode = "BPCode";
            
            public static readonly string CardName = "CardName";
            
            public static readonly string CNPJ = "CNPJ";
            
            public static readonly string CPF = "CPF";
            
            public static readonly string SUFRAMA = "SUFRAMA";
            
            public static readonly string IE = "IE";
            
            public static readonly string UF = "UF";
            
            /// <summary>
            /// The text keeps the spelling PkAddres exactly, matching the field and the property.
            /// </summary>
            public static readonly string PkAddres = "PkAddres";
            
            public static readonly string Municipio = "Municipio";
            
            public static readonly string Endereco = "Endereco";
            
            public static readonly string Numero = "Numero";
            
            public static readonly string Complemento = "Complemento";
            
            public static readonly string Bairro = "Bairro";
            
            public static readonly string Cep = "Cep";
            
            public static readonly string Pais = "Pais";
            
            public static readonly string CodIBGE = "CodIBGE";
            
            public static readonly string Item = "Item";
            
            public static readonly string Descricao = "Descricao";
            
            public static readonly string TipoItem = "TipoItem";
            
            public static readonly string Ncm = "Ncm";
            
            public static readonly string Unidade = "Unidade";
            
            /// <summary>
            /// Names the decimal field declared with 18 and 4.
            /// </summary>
            public static readonly string Qtd = "Qtd";
            
            public static readonly string Custo = "Custo";
            
            /// <summary>
            /// Names the decimal field declared with 18 and 2.
            /// </summary>
            public static readonly string VlTotal = "VlTotal";
            
            public static readonly string ContaContabil = "ContaContabil";
            
            public static readonly string GrupoItens = "GrupoItens";
            
            /// <summary>
            /// Last constant; it matches the last field and property declared in the class.
            /// </summary>
            public static readonly string FonteProduto = "FonteProduto";
        }
    }
}
