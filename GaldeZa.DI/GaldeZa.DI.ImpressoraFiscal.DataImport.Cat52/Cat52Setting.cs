/*
 * Stores one Cat52 totalizer setting per database row: a totalizer code and its regular
 * expression, mapped to a CST ICMS suffix, a CFOP, a material type and a taxed flag. Each column
 * is a TableAdapterField object exposed through a typed property, and the base TableAdapter gets
 * the table name and the handlers to run. Before values load, an empty table is given eight
 * default rows. Before each add or update, CstIcms and Cfop are checked, and a failed check
 * throws. The copy constructor runs the default constructor first, so a copy has the same handlers
 * wired.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.Cat52
{
    public class Cat52Setting : TableAdapter
    {
        #region Table properties

        /// <summary>
        /// Every property below reads and writes one of these field objects, so the row's values
        /// live here rather than in plain backing fields; Id is the only one built with the longer
        /// argument list ending in two true flags.
        /// </summary>
        TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        TableAdapterField m_Codigo = new TableAdapterField(FieldsName.Codigo, FieldsDescription.Codigo, 10);
        TableAdapterField m_SubCodigo = new TableAdapterField(FieldsName.SubCodigo, FieldsDescription.SubCodigo, 10);
        TableAdapterField m_NomeTotalizador = new TableAdapterField(FieldsName.NomeTotalizador, FieldsDescription.NomeTotalizador, 100);
        TableAdapterField m_ConteudoTotalizador = new TableAdapterField(FieldsName.ConteudoTotalizador, FieldsDescription.ConteudoTotalizador, 200);
        TableAdapterField m_ExpressaoRegular = new TableAdapterField(FieldsName.ExpressaoRegular, FieldsDescription.ExpressaoRegular, 50);
        /// <summary>
        /// TipoMaterial holds an int code whose labels are kept in TipoMaterialDictionary at the
        /// end of the class.
        /// </summary>
        TableAdapterField m_TipoMaterial = new TableAdapterField(FieldsName.TipoMaterial, FieldsDescription.TipoMaterial, DbType.Int32);
        TableAdapterField m_CstIcms = new TableAdapterField(FieldsName.CstIcms, FieldsDescription.CstIcms, 2);
        TableAdapterField m_Cfop = new TableAdapterField(FieldsName.Cfop, FieldsDescription.Cfop, 4);
        TableAdapterField m_Tributado = new TableAdapterField(FieldsName.Tributado, FieldsDescription.Tributado, DbType.Boolean);

        #endregion

        #region Table definition

        /// <summary>
        /// Table name passed to the base constructor; the struct only groups this static value.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "Cat52Setting";
        }

        #endregion

        #region Field's anmes

        /// <summary>
        /// Column names handed to each TableAdapterField; renaming one changes the column the field
        /// is bound to.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string Codigo = "Codigo";
            public static readonly string SubCodigo = "SubCodigo";
            public static readonly string NomeTotalizador = "NomeTotalizador";
            public static readonly string ConteudoTotalizador = "ConteudoTotalizador";
            public static readonly string ExpressaoRegular = "ExpressaoRegular";
            public static readonly string TipoMaterial = "TipoMaterial";
            public static readonly string CstIcms = "CstIcms";
            public static readonly string Cfop = "Cfop";
            public static readonly string Tributado = "Tributado";
        }

        #endregion

        #region Field's descriptions

        /// <summary>
        /// Display labels; the save check formats the CstIcms and Cfop labels into its exception
        /// text, so changing a label changes those messages too.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string Codigo = "Código";
            public static readonly string SubCodigo = "Sub-Codigo";
            public static readonly string NomeTotalizador = "Nome do Totalizador";
            public static readonly string ConteudoTotalizador = "Conteúdo do Totalizador";
            public static readonly string ExpressaoRegular = "ExpressaoRegular";
            public static readonly string TipoMaterial = "Tipo de Material";
            public static readonly string CstIcms = "Cst Icms";
            public static readonly string Cfop = "Cfop";
            public static readonly string Tributado = "Tributado";
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The handlers are attached in the constructor, so every instance carries them, including
        /// the seed rows built below and copies made through the copy constructor.
        /// </summary>
        public Cat52Setting()
            : base(Definition.TableName, false)
        {
            InicialValue = true;

            OnBeforeLoadValues += Cat52Setting_OnBeforeLoadValues;

            // The same check runs for both inserts and updates, so both paths reject a row with an
            // empty CstIcms or Cfop.
            OnBeforeAdd += Cat52Setting_OnBeforeSave;
            OnBeforeUpdate += Cat52Setting_OnBeforeSave;
        }

        /// <summary>
        /// Validates by throwing. CstIcms must be non-empty and at most two characters, and Cfop
        /// must be non-empty. For example, "60" passes, while "060" (the form in Consts.CstIcmsSt)
        /// fails the length test, and null or "" fails the first test. Cfop gets no length test
        /// here.
        /// </summary>
        private void Cat52Setting_OnBeforeSave(object sender, TableAdapterEventArgs e)
        {
            if (string.IsNullOrEmpty(CstIcms))
            {
                throw new Exception(string.Format("O campo [{0}] é obrigatório. Favor verificar.", FieldsDescription.CstIcms));
            }
            else if (CstIcms.Length > 2)
            {
                throw new Exception(string.Format("Deve ser informado apenas o sufixo do Cst (tamanho 2) para o campo [{0}].", FieldsDescription.CstIcms));
            }

            if (string.IsNullOrEmpty(Cfop))
            {
                throw new Exception(string.Format("O campo [{0}] é obrigatório. Favor verificar.", FieldsDescription.Cfop));
            }
        }

        /// <summary>
        /// Seeds the table only when the database query returns no Cat52Setting rows; with one or
        /// more rows, InicialValues is left as it was. The query runs every time values are about
        /// to load.
        /// </summary>
        private void Cat52Setting_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Inicializa os dados com valores padrão.

            if (DBGaldeZa.GetAll<Cat52Setting>().Count == 0)
            {
                // Eight default rows, one per totalizer kind. Each has TipoMaterial -1, the "Não
                // Definido" key in TipoMaterialDictionary, and a two-character CstIcms that passes
                // the save check. The patterns fit codes such as 01T1800 (two digits, T, four
                // digits) or F1 (F then one digit at the end of the text). The Cfop values equal
                // Consts.CfopSemSt, CfopComSt or CfopItemServico.
                InicialValues = new List<TableAdapter>()
                {
                    new Cat52Setting() { Codigo="Tnnnn", SubCodigo="T", NomeTotalizador="Tributado ICMS", ConteudoTotalizador="Valores de operações tributadas pelo ICMS, onde “nnnn” representa a alíquota efetiva do imposto com duas casas decimais. Exemplo: T1800 (alíquota = 18,00%)", ExpressaoRegular = @"\d{2,2}T\d{4,4}", TipoMaterial = -1, CstIcms = "00", Cfop = "5102", Tributado = true },
                    new Cat52Setting() { Codigo="Snnnn", SubCodigo="S", NomeTotalizador="Tributado ISSQN", ConteudoTotalizador="Valores de operações tributadas pelo ISSQN, onde “nnnn” representa a alíquota efetiva do imposto com duas casas decimais. Exemplo: T0500 (alíquota = 5,00%)", ExpressaoRegular = @"\d{2,2}S\d{4,4}", TipoMaterial = -1, CstIcms = "41", Cfop = "5933", Tributado = false },
                    new Cat52Setting() { Codigo="Fn", SubCodigo="F", NomeTotalizador="Substituição Tributária – ICMS", ConteudoTotalizador="Valores de operações sujeitas ao ICMS, tributadas por Substituição Tributária, onde “n” representa o número do totalizador.", ExpressaoRegular = @"F\d$", TipoMaterial = -1, CstIcms = "60", Cfop = "5405", Tributado = false },
                    new Cat52Setting() { Codigo="In", SubCodigo="I", NomeTotalizador="Isento – ICMS", ConteudoTotalizador="Valores de operações Isentas do ICMS, onde “n” representa o número do totalizador.", ExpressaoRegular = @"I\d$", TipoMaterial = -1, CstIcms = "40", Cfop = "5102", Tributado = false },
                    new Cat52Setting() { Codigo="Nn", SubCodigo="N", NomeTotalizador="Não-incidência – ICMS", ConteudoTotalizador="Valores de operações com Não Incidência do ICMS, onde “n” representa o número do totalizador.", ExpressaoRegular = @"N\d$", TipoMaterial = -1, CstIcms = "41", Cfop = "5405", Tributado = false },
                    new Cat52Setting() { Codigo="FSn", SubCodigo="FS", NomeTotalizador="Substituição Tributária – ISSQN", ConteudoTotalizador="Valores de operações sujeitas ao ISSQN, tributadas por Substituição Tributária, onde “n” representa o número do totalizador.", ExpressaoRegular = @"FS\d$", TipoMaterial = -1, CstIcms = "60", Cfop = "5405", Tributado = false },
                    new Cat52Setting() { Codigo="Isn", SubCodigo="Is", NomeTotalizador="Isento – ISSQN", ConteudoTotalizador="Valores de operações Isentas do ISSQN, onde “n” representa o número do totalizador.", ExpressaoRegular = @"Is\d$", TipoMaterial = -1, CstIcms = "40", Cfop = "5102", Tributado = false },
                    new Cat52Setting() { Codigo="NSn", SubCodigo="NS", NomeTotalizador="Não-incidência – ISSQN", ConteudoTotalizador="Valores de operações com Não Incidência do ISSQN, onde “n” representa o número do totalizador.", ExpressaoRegular = @"NS\d$", TipoMaterial = -1, CstIcms = "40", Cfop = "5102", Tributado = false }
                };
            }
        }

        /// <summary>
        /// this() runs first, so the handlers and InicialValue are set before CopyBy fills the
        /// fields from the source instance.
        /// </summary>
        public Cat52Setting(Cat52Setting pCat52Setting)
            : this()
        {
            CopyBy(pCat52Setting);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Obtém ou define Nº
        /// </summary> 
        public int Id
        {
            set { m_Id.Value = value; }
            // Reads through the field object's typed getter; every property below follows the same
            // pattern with GetString, GetInt32 or GetBoolean.
            get { return m_Id.GetInt32(); }
        }

        /// <summary>
        /// Obtém ou define Codigo
        /// </summary> 
        public string Codigo
        {
            set { m_Codigo.Value = value; }
            get { return m_Codigo.GetString(); }
        }

        /// <summary>
        /// Obtém ou define SubCodigo
        /// </summary> 
        public string SubCodigo
        {
            set { m_SubCodigo.Value = value; }
            get { return m_SubCodigo.GetString(); }
        }

        /// <summary>
        /// Obtém ou define NomeTotalizador
        /// </summary> 
        public string NomeTotalizador
        {
            set { m_NomeTotalizador.Value = value; }
            get { return m_NomeTotalizador.GetString(); }
        }

        /// <summary>
        /// Obtém ou define ConteudoTotalizador
        /// </summary> 
        public string ConteudoTotalizador
        {
            set { m_ConteudoTotalizador.Value = value; }
            get { return m_ConteudoTotalizador.GetString(); }
        }

        /// <summary>
        /// Obtém ou define ExpressaoRegular
        /// </summary> 
        public string ExpressaoRegular
        {
            set { m_ExpressaoRegular.Value = value; }
            get { return m_ExpressaoRegular.GetString(); }
        }

        /// <summary>
        /// Obtém ou define TipoMaterial
        /// </summary> 
        public int TipoMaterial
        {
            set { m_TipoMaterial.Value = value; }
            get { return m_TipoMaterial.GetInt32(); }
        }

        /// <summary>
        /// Obtém ou define CstIcms
        /// </summary> 
        public string CstIcms
        {
            set { m_CstIcms.Value = value; }
            get { return m_CstIcms.GetString(); }
        }

        /// <summary>
        /// Obtém ou define Cfop
        /// </summary> 
        public string Cfop
        {
            set { m_Cfop.Value = value; }
            get { return m_Cfop.GetString(); }
        }

        /// <summary>
        /// Obtém ou define Tributado
        /// </summary> 
        public bool Tributado
        {
            set { m_Tributado.Value = value; }
            get { return m_Tributado.GetBoolean(); }
        }

        #endregion

        #region Public members

        /// <summary>
        /// Maps TipoMaterial codes to labels. The keys are boxed ints, so a lookup must pass an
        /// int, not a long or a string. There is no key 8 and nothing between 10 and 99, and -1 is
        /// the value used by the seed rows.
        /// </summary>
        public static Dictionary<object, string> TipoMaterialDictionary = new Dictionary<object, string>()
        {
            { -1, "Não Definido" },
            { 0, "Mercadoria para Revenda" },
            { 1, "Produtos Acabados" },
            { 2, "Mercadorias em processo" },
            { 3, "Matéria-prima" },
            { 4, "Embalagem" },
            { 5, "SubProduto" },
            { 6, "Produto Intermediário" },
            { 7, "Material de Uso e Consumo" },
            { 9, "Serviços" },
            { 10, "Outros insumos" },
            { 99, "Outras" }
        };

        #endregion
    }
}
