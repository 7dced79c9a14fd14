/*
 * Holds one row of a temporary table named "Itens" as typed properties over private
 * TableAdapterField instances. Each field is built from a FieldsName constant. Text columns take
 * an integer, and numeric columns take DbType.Int32 or DbType.Decimal, with two more integers for
 * the decimals. Public properties forward one-to-one to these fields: the setter assigns Value,
 * and the getter reads back through GetString, GetInt32 or GetDecimal. The properties are listed
 * in a different order from the fields, which does not matter because each touches only its own
 * field.
 */
namespace GaldeZa.DI.TabelasTemporarias
{
    using Obberel.DI;
    using System.Data;
    
    /// <summary>
    /// Derives from TaxOneTabelaTemporaria, like Inventario. The constructor passes "Itens" and
    /// false to the base. The class holds only field declarations, properties and name constants,
    /// with no logic of its own.
    /// </summary>
    public class Itens : TaxOneTabelaTemporaria
    {
        /// <summary>
        /// Declared with 100 and DbType.Int32 for Usuario, the same as Inventario's first two
        /// fields, so both tables carry these columns alike.
        /// </summary>
        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, null, 100);
        
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, null, System.Data.DbType.Int32);
        
        /// <summary>
        /// Item and ItemCode are both declared with 60; Inventario's Item field also uses 60.
        /// </summary>
        private TableAdapterField m_Item = new TableAdapterField(FieldsName.Item, null, 60);
        
        private TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, null, 60);
        
        /// <summary>
        /// Declared with 32 after the column name and null.
        /// </summary>
        private TableAdapterField m_CodBarras = new TableAdapterField(FieldsName.CodBarras, null, 32);
        
        private TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, null, 200);
        
        /// <summary>
        /// Declared with 20 here, while Inventario's Ncm field uses 50.
        /// </summary>
        private TableAdapterField m_Ncm = new TableAdapterField(FieldsName.Ncm, null, 20);
        
        /// <summary>
        /// Declared with 100 here, double the 50 that Inventario uses for its Unidade field.
        /// </summary>
        private TableAdapterField m_Unidade = new TableAdapterField(FieldsName.Unidade, null, 100);
        
        private TableAdapterField m_TipoItem = new TableAdapterField(FieldsName.TipoItem, null, 3);
        
        /// <summary>
        /// Declared with 254, one of the larger integers in this class after MarcaComercialBebidas.
        /// </summary>
        private TableAdapterField m_NcmDescription = new TableAdapterField(FieldsName.NcmDescription, null, 254);
        
        private TableAdapterField m_Fonte = new TableAdapterField(FieldsName.Fonte, null, 2);
        
        private TableAdapterField m_ExIPI = new TableAdapterField(FieldsName.ExIPI, null, 3);
        
        private TableAdapterField m_NatRec = new TableAdapterField(FieldsName.NatRec, null, 3);
        
        private TableAdapterField m_CodGenero = new TableAdapterField(FieldsName.CodGenero, null, 4);
        
        private TableAdapterField m_CodListServ = new TableAdapterField(FieldsName.CodListServ, null, 30);
        
        /// <summary>
        /// Passes DbType.Decimal with 18 and 2, the same trailing integers Inventario gives
        /// VlTotal.
        /// </summary>
        private TableAdapterField m_AliqIcms = new TableAdapterField(FieldsName.AliqICMS, null, System.Data.DbType.Decimal, 18, 2);
        
        /// <summary>
        /// Int32 field, read through GetInt32 by the ItemClass property.
        /// </summary>
        private TableAdapterField m_ItemClass = new TableAdapterField(FieldsName.ItemClass, null, System.Data.DbType.Int32);
        
        private TableAdapterField m_TipoIsencao = new TableAdapterField(FieldsName.TipoIsencao, null, 2);
        
        private TableAdapterField m_CodigoServicoFornecimento = new TableAdapterField(FieldsName.CodigoServicoFornecimento, null, 10);
        
        /// <summary>
        /// Second Int32 field besides Usuario and ItemClass; its property is declared as int.
        /// </summary>
        private TableAdapterField m_CodigoClassificacaoItem = new TableAdapterField(FieldsName.CodigoClassificacaoItem, null, System.Data.DbType.Int32);
        
        private TableAdapterField m_CodigoAtividadeEconomica = new TableAdapterField(FieldsName.CodigoAtividadeEconomica, null, 8);
        
        private TableAdapterField m_CodigoTabelaBebidas = new TableAdapterField(FieldsName.CodigoTabelaBebidas, null, 4);
        
        private TableAdapterField m_CodigoGrupoBebidas = new TableAdapterField(FieldsName.CodigoGrupoBebidas, null, 4);
        
        /// <summary>
        /// Declared with 600, the largest integer passed to any text field in this class.
        /// </summary>
        private TableAdapterField m_MarcaComercialBebidas = new TableAdapterField(FieldsName.MarcaComercialBebidas, null, 600);
        
        private TableAdapterField m_TipoMedicamento = new TableAdapterField(FieldsName.TipoMedicamento, null, 4);
        
        private TableAdapterField m_IndCreditoEstimulo = new TableAdapterField(FieldsName.IndCreditoEstimulo, null, 4);
        
        /// <summary>
        /// Cest and CestItem are both declared with 9, and each has its own constant and property.
        /// </summary>
        private TableAdapterField m_Cest = new TableAdapterField(FieldsName.Cest, null, 9);
        
        private TableAdapterField m_CestItem = new TableAdapterField(FieldsName.CestItem, null, 9);
        
        private TableAdapterField m_ProdutoGnre = new TableAdapterField(FieldsName.ProdutoGnre, null, 10);
        
        /// <summary>
        /// The field, constant and property all keep the spelling
        /// CodigoDeAtividadeDaDecleracaoDeServico, so renaming one requires renaming all three.
        /// </summary>
        private TableAdapterField m_CodigoDeAtividadeDaDecleracaoDeServico = new TableAdapterField(FieldsName.CodigoDeAtividadeDaDecleracaoDeServico, null, 30);
        
        /// <summary>
        /// The spelling CodigoDeServicoDaDeclaracaoDeSercvico is shared by the field, its constant
        /// and its property.
        /// </summary>
        private TableAdapterField m_CodigoDeServicoDaDeclaracaoDeSercvico = new TableAdapterField(FieldsName.CodigoDeServicoDaDeclaracaoDeSercvico, null, 30);
        
        private TableAdapterField m_CodCombustivel = new TableAdapterField(FieldsName.CodCombustivel, null, 20);
        
        private TableAdapterField m_TipoUtilizacao = new TableAdapterField(FieldsName.TipoUtilizacao, null, 2);
        
        /// <summary>
        /// The only decimal field here built with 19 and 6, which differs from the 18 and 4 that
        /// Inventario passes for Qtd.
        /// </summary>
        private TableAdapterField m_QtdUnidade = new TableAdapterField(FieldsName.QtdUnidade, null, System.Data.DbType.Decimal, 19, 6);
        
        /// <summary>
        /// Declared with 3, like TipoItem and ExIPI.
        /// </summary>
        private TableAdapterField m_TreeType = new TableAdapterField(FieldsName.TreeType, null, 3);
        
        /// <summary>
        /// Cause the Itens to be initialized. Implements the Constructor for the Table Adapter
        /// Component of the VS.Net Tool.
        /// </summary>
        public Itens() : 
                base("Itens", false)
        {
        }
        
        /// <summary>
        /// Listed first among the properties although m_Item is declared third; property order has
        /// no effect because each property reads and writes only its own field.
        /// </summary>
        public string Item
        {
            get
            {
                // GetString supplies the returned text, so callers see that method's conversion of
                // Value rather than Value itself.
                return this.m_Item.GetString();
            }
            set
            {
                this.m_Item.Value = value;
            }
        }
        
        public string ItemCode
        {
            get
            {
                return this.m_ItemCode.GetString();
            }
            set
            {
                this.m_ItemCode.Value = value;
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
        
        /// <summary>
        /// Forwards to the field declared with 254.
        /// </summary>
        public string NcmDescription
        {
            get
            {
                return this.m_NcmDescription.GetString();
            }
            set
            {
                this.m_NcmDescription.Value = value;
            }
        }
        
        public string Fonte
        {
            get
            {
                return this.m_Fonte.GetString();
            }
            set
            {
                this.m_Fonte.Value = value;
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
        /// Declared after several item properties but tied to the first field; it behaves like
        /// Inventario's Computador property.
        /// </summary>
        public string Computador
        {
            get
            {
                return this.m_Computador.GetString();
            }
            set
            {
                this.m_Computador.Value = value;
            }
        }
        
        /// <summary>
        /// Int property over the DbType.Int32 field; the getter reads through GetInt32.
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
        /// Exposes ItemClass as int; the setter stores the given int on Value.
        /// </summary>
        public int ItemClass
        {
            get
            {
                return this.m_ItemClass.GetInt32();
            }
            set
            {
                this.m_ItemClass.Value = value;
            }
        }
        
        public string TipoIsencao
        {
            get
            {
                return this.m_TipoIsencao.GetString();
            }
            set
            {
                this.m_TipoIsencao.Value = value;
            }
        }
        
        public string ExIPI
        {
            get
            {
                return this.m_ExIPI.GetString();
            }
            set
            {
                this.m_ExIPI.Value = value;
            }
        }
        
        public string NatRec
        {
            get
            {
                return this.m_NatRec.GetString();
            }
            set
            {
                this.m_NatRec.Value = value;
            }
        }
        
        public string CodigoServicoFornecimento
        {
            get
            {
                return this.m_CodigoServicoFornecimento.GetString();
            }
            set
            {
                this.m_CodigoServicoFornecimento.Value = value;
            }
        }
        
        /// <summary>
        /// Int property like ItemClass, over its own Int32 field.
        /// </summary>
        public int CodigoClassificacaoItem
        {
            get
            {
                return this.m_CodigoClassificacaoItem.GetInt32();
            }
            set
            {
                this.m_CodigoClassificacaoItem.Value = value;
            }
        }
        
        public string CodigoAtividadeEconomica
        {
            get
            {
                return this.m_CodigoAtividadeEconomica.GetString();
            }
            set
            {
                this.m_CodigoAtividadeEconomica.Value = value;
            }
        }
        
        public string CodigoTabelaBebidas
        {
            get
            {
                return this.m_CodigoTabelaBebidas.GetString();
            }
            set
            {
                this.m_CodigoTabelaBebidas.Value = value;
            }
        }
        
        public string CodigoGrupoBebidas
        {
            get
            {
                return this.m_CodigoGrupoBebidas.GetString();
            }
            set
            {
                this.m_CodigoGrupoBebidas.Value = value;
            }
        }
        
        /// <summary>
        /// Forwards to the field declared with 600; no length check is done in this class.
        /// </summary>
        public string MarcaComercialBebidas
        {
            get
            {
                return this.m_MarcaComercialBebidas.GetString();
            }
            set
            {
                this.m_MarcaComercialBebidas.Value = value;
            }
        }
        
        public string TipoMedicamento
        {
            get
            {
                return this.m_TipoMedicamento.GetString();
            }
            set
            {
                this.m_TipoMedicamento.Value = value;
            }
        }
        
        public string IndCreditoEstimulo
        {
            get
            {
                return this.m_IndCreditoEstimulo.GetString();
            }
            set
            {
                this.m_IndCreditoEstimulo.Value = value;
            }
        }
        
        public string Cest
        {
            get
            {
                return this.m_Cest.GetString();
            }
            set
            {
                this.m_Cest.Value = value;
            }
        }
        
        public string CestItem
        {
            get
            {
                return this.m_CestItem.GetString();
            }
            set
            {
                this.m_CestItem.Value = value;
            }
        }
        
        public string ProdutoGnre
        {
            get
            {
                return this.m_ProdutoGnre.GetString();
            }
            set
            {
                this.m_ProdutoGnre.Value = value;
            }
        }
        
        /// <summary>
        /// The getter and setter use the field with the same spelling as the property.
        /// </summary>
        public string CodigoDeAtividadeDaDecleracaoDeServico
        {
            get
            {
                return this.m_CodigoDeAtividadeDaDecleracaoDeServico.GetString();
            }
            set
            {
                this.m_CodigoDeAtividadeDaDecleracaoDeServico.Value = value;
            }
        }
        
        public string CodigoDeServicoDaDeclaracaoDeSercvico
        {
            get
            {
                return this.m_CodigoDeServicoDaDeclaracaoDeSercvico.GetString();
            }
            set
            {
                this.m_CodigoDeServicoDaDeclaracaoDeSercvico.Value = value;
            }
        }
        
        public string CodCombustivel
        {
            get
            {
                return this.m_CodCombustivel.GetString();
            }
            set
            {
                this.m_CodCombustivel.Value = value;
            }
        }
        
        public string TipoUtilizacao
        {
            get
            {
                return this.m_TipoUtilizacao.GetString();
            }
            set
            {
                this.m_TipoUtilizacao.Value = value;
            }
        }
        
        /// <summary>
        /// The only decimal property in this class; it reads through GetDecimal the field declared
        /// with 19 and 6.
        /// </summary>
        public decimal QtdUnidade
        {
            get
            {
                return this.m_QtdUnidade.GetDecimal();
            }
            set
            {
                this.m_QtdUnidade.Value = value;
            }
        }
        
        /// <summary>
        /// Last property, over the field declared with 3.
        /// </summary>
        public string TreeType
        {
            get
            {
                return this.m_TreeType.GetString();
            }
            set
            {
                this.m_TreeType.Value = value;
            }
        }
        
        /// <summary>
        /// This struct defines the Field Names for the Fields as defined in the VS.Net DataSet.
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// Each constant's text equals its member name, and the field declarations above read
            /// them. Changing one string changes the name the matching field is built with, while
            /// the property keeps working.
            /// </summary>
            public static readonly string Computador = "Computador";
            
            public static readonly string Usuario = "Usuario";
            
            public static readonly string Item = "Item";
            
            public static readonly string ItemCode = "ItemCode";
            
            public static readonly string CodBarras = "CodBarras";
            
            public static readonly string Descricao = "Descricao";
            
            public static readonly string Ncm = "Ncm";
            
            public static readonly string Unidade = "Unidade";
            
            public static readonly string NcmDescription = "NcmDescription";
            
            public static readonly string TipoItem = "TipoItem";
            
            public static readonly string ExIPI = "ExIPI";
            
            public static readonly string Fonte = "Fonte";
            
            public static readonly string NatRec = "NatRec";
            
            public static readonly string CodGenero = "CodGenero";
            
            public static readonly string CodListServ = "CodListServ";
            
            /// <summary>
            /// The constant is spelled AliqICMS while the field is m_AliqIcms. The constant's text
            /// is what the field is built with, whatever the field's own casing.
            /// </summary>
            public static readonly string AliqICMS = "AliqICMS";
            
            public static readonly string ItemClass = "ItemClass";
            
            public static readonly string TipoIsencao = "TipoIsencao";
            
            public static readonly string CodigoServicoFornecimento = "CodigoServicoFornecimento";
            
            public static readonly string CodigoClassificacaoItem = "CodigoClassificacaoItem";
            
            public static readonly string CodigoAtividadeEconomica = "CodigoAtividadeEconomica";
            
            public static readonly string CodigoTabelaBebidas = "CodigoTabelaBebidas";
            
            public static readonly string CodigoGrupoBebidas = "CodigoGrupoBebidas";
            
            public static readonly string MarcaComercialBebidas = "MarcaComercialBebidas";
            
            public static readonly string TipoMedicamento = "TipoMedicamento";
            
            public static readonly string IndCreditoEstimulo = "IndCreditoEstimulo";
            
            public static readonly string Cest = "Cest";
            
            public static readonly string CestItem = "CestItem";
            
            public static readonly string ProdutoGnre = "ProdutoGnre";
            
            /// <summary>
            /// Keeps exactly the spelling of its field and property.
            /// </summary>
            public static readonly string CodigoDeAtividadeDaDecleracaoDeServico = "CodigoDeAtividadeDaDecleracaoDeServico";
            
            public static readonly string CodigoDeServicoDaDeclaracaoDeSercvico = "CodigoDeServicoDaDeclaracaoDeSercvico";
            
            public static readonly string CodCombustivel = "CodCombustivel";
            
            public static readonly string TipoUtilizacao = "TipoUtilizacao";
            
            /// <summary>
            /// Names the decimal field declared with 19 and 6.
            /// </summary>
            public static readonly string QtdUnidade = "QtdUnidade";
            
            /// <summary>
            /// Last constant, matching the last field and the last property of the class.
            /// </summary>
            public static readonly string TreeType = "TreeType";
        }
    }
}
