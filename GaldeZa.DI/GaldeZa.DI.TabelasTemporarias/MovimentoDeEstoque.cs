/*
 * Maps rows of the MovimentoDeEstoque table as a TableAdapter subclass, with one TableAdapterField
 * per column and one property per field. Each column takes its name from FieldsName and a null
 * description; text columns are declared with a size and numeric columns with a DbType. The three
 * decimal columns also get a precision and scale. Properties convert on read through GetString,
 * GetInt32 or GetDecimal and store on write by setting Value, so the field objects hold all
 * instance state. Property names and FieldsName strings match one for one, so the same name
 * addresses a column through either.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.TabelasTemporarias
{
    public class MovimentoDeEstoque : TableAdapter
    {
        /// <summary>
        /// Shared precision for all three decimal columns, so changing it widens or narrows
        /// QtdEntrada, QtdSaida and VlTotal together.
        /// </summary>
        private const int iDecimalPrecion = 18;
        private const int iDecimalScale = 2;

        /// <summary>
        /// Passes the table name as a literal, unlike RelationCfopCstSetting, which reads it from a
        /// Definition struct. If the table is renamed, this string must change.
        /// </summary>
        public MovimentoDeEstoque()
            : base("MovimentoDeEstoque")
        {
        }

        #region Atributos
        /// <summary>
        /// Every field here passes null as its description, so no column carries a readable label.
        /// For text columns the third argument is the size passed in, e.g. 100 for Computador and 2
        /// for UF; Int32 and decimal columns pass a DbType there instead.
        /// </summary>
        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, null, 100);
        /// <summary>
        /// Usuario, Entidade, DocBase, TransType and OrigemCorrecao are the only Int32 columns, and
        /// they use the DbType-only overload with no size.
        /// </summary>
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, null, DbType.Int32);
        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, null, DbType.Int32);
        /// <summary>
        /// DocBase and TransType are plain Int32 columns; no link to another table is declared for
        /// them here.
        /// </summary>
        private TableAdapterField m_DocBase = new TableAdapterField(FieldsName.DocBase, null, DbType.Int32);
        private TableAdapterField m_TransType = new TableAdapterField(FieldsName.TransType, null, DbType.Int32);
        private TableAdapterField m_Deposito = new TableAdapterField(FieldsName.Deposito, null, 50);
        private TableAdapterField m_DescDeposito = new TableAdapterField(FieldsName.DescDeposito, null, 200);
        private TableAdapterField m_CodPropriedade = new TableAdapterField(FieldsName.CodPropriedade, null, 2);
        private TableAdapterField m_Propriedade = new TableAdapterField(FieldsName.Propriedade, null, 50);
        private TableAdapterField m_BPCode = new TableAdapterField(FieldsName.BPCode, null, 30);
        private TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, null, 200);
        private TableAdapterField m_CNPJ = new TableAdapterField(FieldsName.CNPJ, null, 20);
        private TableAdapterField m_CPF = new TableAdapterField(FieldsName.CPF, null, 20);
        private TableAdapterField m_SUFRAMA = new TableAdapterField(FieldsName.SUFRAMA, null, 60);
        private TableAdapterField m_IE = new TableAdapterField(FieldsName.IE, null, 200);
        private TableAdapterField m_UF = new TableAdapterField(FieldsName.UF, null, 2);
        /// <summary>
        /// PkAddres has the largest size in the table, 400, double the 200 used for DescDeposito,
        /// CardName, IE, Complemento, Descricao and OrdemDeProducao.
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
        /// Item gets size 40, much shorter than the 200 given to its Descricao.
        /// </summary>
        private TableAdapterField m_Item = new TableAdapterField(FieldsName.Item, null, 40);
        private TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, null, 200);
        private TableAdapterField m_TipoItem = new TableAdapterField(FieldsName.TipoItem, null, 3);
        private TableAdapterField m_Ncm = new TableAdapterField(FieldsName.Ncm, null, 50);
        private TableAdapterField m_Unidade = new TableAdapterField(FieldsName.Unidade, null, 50);
        /// <summary>
        /// Quantities use precision 18 with scale 4. Read as decimal(18,4), that leaves 14 digits
        /// before the point, so 12345678901234.5678 is the widest value, and a quantity such as
        /// 1.23456 has one fractional digit more than the scale holds.
        /// </summary>
        private TableAdapterField m_QtdEntrada = new TableAdapterField(FieldsName.QtdEntrada, null, DbType.Decimal, iDecimalPrecion, 4);
        private TableAdapterField m_QtdSaida = new TableAdapterField(FieldsName.QtdSaida, null, DbType.Decimal, iDecimalPrecion, 4);
        /// <summary>
        /// VlTotal passes the literal 2 as its scale, so a value keeps two decimal places, e.g.
        /// 1234.56, with up to 16 digits before the point.
        /// </summary>
        private TableAdapterField m_VlTotal = new TableAdapterField(FieldsName.VlTotal, null, DbType.Decimal, iDecimalPrecion, 2);
        private TableAdapterField m_ContaContabil = new TableAdapterField(FieldsName.ContaContabil, null, 30);
        private TableAdapterField m_GrupoItens = new TableAdapterField(FieldsName.GrupoItens, null, 50);
        private TableAdapterField m_OrdemDeProducao = new TableAdapterField(FieldsName.OrdemDeProducao, null, 200);
        private TableAdapterField m_OrigemCorrecao = new TableAdapterField(FieldsName.OrigemCorrecao, null, DbType.Int32);
        #endregion

        #region Acesso a Propriedades
        /// <summary>
        /// Each getter converts the stored Value through the field's typed accessor on every read,
        /// and each setter assigns the raw value, so a property holds no copy of its own.
        /// </summary>
        public string Computador { get => m_Computador.GetString(); set => m_Computador.Value = value; }
        public int Usuario { get => m_Usuario.GetInt32(); set => m_Usuario.Value = value; }
        public int Entidade { get => m_Entidade.GetInt32(); set => m_Entidade.Value = value; }
        public int DocBase { get => m_DocBase.GetInt32(); set => m_DocBase.Value = value; }
        public int TransType { get => m_TransType.GetInt32(); set => m_TransType.Value = value; }
        public string Deposito { get => m_Deposito.GetString(); set => m_Deposito.Value = value; }
        public string DescDeposito { get => m_DescDeposito.GetString(); set => m_DescDeposito.Value = value; }
        public string CodPropriedade { get => m_CodPropriedade.GetString(); set => m_CodPropriedade.Value = value; }
        public string Propriedade { get => m_Propriedade.GetString(); set => m_Propriedade.Value = value; }
        public string BPCode { get => m_BPCode.GetString(); set => m_BPCode.Value = value; }
        public string CardName { get => m_CardName.GetString(); set => m_CardName.Value = value; }
        public string CNPJ { get => m_CNPJ.GetString(); set => m_CNPJ.Value = value; }
        public string CPF { get => m_CPF.GetString(); set => m_CPF.Value = value; }
        public string SUFRAMA { get => m_SUFRAMA.GetString(); set => m_SUFRAMA.Value = value; }
        public string IE { get => m_IE.GetString(); set => m_IE.Value = value; }
        public string UF { get => m_UF.GetString(); set => m_UF.Value = value; }
        public string PkAddres { get => m_PkAddres.GetString(); set => m_PkAddres.Value = value; }
        public string Municipio { get => m_Municipio.GetString(); set => m_Municipio.Value = value; }
        public string Endereco { get => m_Endereco.GetString(); set => m_Endereco.Value = value; }
        public string Numero { get => m_Numero.GetString(); set => m_Numero.Value = value; }
        public string Complemento { get => m_Complemento.GetString(); set => m_Complemento.Value = value; }
        public string Bairro { get => m_Bairro.GetString(); set => m_Bairro.Value = value; }
        public string Cep { get => m_Cep.GetString(); set => m_Cep.Value = value; }
        public string Pais { get => m_Pais.GetString(); set => m_Pais.Value = value; }
        public string CodIBGE { get => m_CodIBGE.GetString(); set => m_CodIBGE.Value = value; }
        public string Item { get => m_Item.GetString(); set => m_Item.Value = value; }
        public string Descricao { get => m_Descricao.GetString(); set => m_Descricao.Value = value; }
        public string TipoItem { get => m_TipoItem.GetString(); set => m_TipoItem.Value = value; }
        public string Ncm { get => m_Ncm.GetString(); set => m_Ncm.Value = value; }
        public string Unidade { get => m_Unidade.GetString(); set => m_Unidade.Value = value; }
        /// <summary>
        /// The decimal properties read through GetDecimal; the precision and scale given to each
        /// matching field set the bounds for what the column declares.
        /// </summary>
        public decimal QtdEntrada { get => m_QtdEntrada.GetDecimal(); set => m_QtdEntrada.Value = value; }
        public decimal QtdSaida { get => m_QtdSaida.GetDecimal(); set => m_QtdSaida.Value = value; }
        public decimal VlTotal { get => m_VlTotal.GetDecimal(); set => m_VlTotal.Value = value; }
        public string ContaContabil { get => m_ContaContabil.GetString(); set => m_ContaContabil.Value = value; }
        public string GrupoItens { get => m_GrupoItens.GetString(); set => m_GrupoItens.Value = value; }
        public string OrdemDeProducao { get => m_OrdemDeProducao.GetString(); set => m_OrdemDeProducao.Value = value; }
        public int OrigemCorrecao { get => m_OrigemCorrecao.GetInt32(); set => m_OrigemCorrecao.Value = value; }
        #endregion

        #region Nome dos campos
        /// <summary>
        /// Column names as static strings, each equal to its property name. Keep both in step when
        /// adding or renaming a column, since the fields above take their names from here.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string DocBase = "DocBase";
            public static readonly string TransType = "TransType";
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
            public static readonly string QtdEntrada = "QtdEntrada";
            public static readonly string QtdSaida = "QtdSaida";
            public static readonly string VlTotal = "VlTotal";
            public static readonly string ContaContabil = "ContaContabil";
            public static readonly string GrupoItens = "GrupoItens";
            public static readonly string OrdemDeProducao = "OrdemDeProducao";
            /// <summary>
            /// OrigemCorrecao closes the list; MovimentoDeEstoqueCorrecaoDeApontamento repeats this
            /// same list of names.
            /// </summary>
            public static readonly string OrigemCorrecao = "OrigemCorrecao";
        }
        #endregion
    }
}
