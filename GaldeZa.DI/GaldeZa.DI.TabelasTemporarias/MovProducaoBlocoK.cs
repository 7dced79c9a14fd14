/*
 * Declares the columns of a table named MovProducaoBlocoK as private TableAdapterField fields, all
 * named through the nested FieldsName struct. Unlike CashFlow it has no row properties, so nothing
 * shown here reads or writes row values. The columns run from the Entidade and Usuario keys,
 * through NumeroOP and its three dates, item codes and names, and decimals passed 17 and 3, to a
 * block of participant and address text columns.
 */
using Obberel.DI;

namespace GaldeZa.DI.TabelasTemporarias
{
    /// <summary>
    /// Shares GaldeZaTabelaTemporaria as base with CashFlow, but Computador here gets 50 where
    /// CashFlow and Dimensao pass 100.
    /// </summary>
    public class MovProducaoBlocoK : GaldeZaTabelaTemporaria
    {
        /// <summary>
        /// Each value equals its member name except ItemCodeProduzido and ItemNameProduzido, which
        /// name the columns ItemCodeOrigem and ItemNameOrigem.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Entidade = "Entidade";
            public static readonly string InscrEstadual = "InscrEstadual";
            public static readonly string Cnpj = "Cnpj";
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string NumeroOP = "NumeroOP";
            public static readonly string DatIniOp = "DatIniOp";
            public static readonly string DatFinOp = "DatFinOp";
            public static readonly string DatSaidIns = "DatSaidIns";
            public static readonly string ItemCodeInsumo = "ItemCodeInsumo";
            public static readonly string ItemNameInsumo = "ItemNameInsumo";
            /// <summary>
            /// Code that finds this column by text must use ItemCodeOrigem, not the member name,
            /// and going through FieldsName avoids the mismatch.
            /// </summary>
            public static readonly string ItemCodeProduzido = "ItemCodeOrigem";
            public static readonly string ItemNameProduzido = "ItemNameOrigem";
            public static readonly string CodItemSub = "CodItemSub";
            public static readonly string SaldoItem = "SaldoItem";
            public static readonly string BaseRef = "BaseRef";
            public static readonly string TransType = "TransType";
            public static readonly string QtdProduzida = "QtdProduzida";
            public static readonly string QtdConsumida = "QtdConsumida";
            public static readonly string TipoItem = "TipoItem";
            public static readonly string IndEstoque = "IndEstoque";
            public static readonly string ItemCodeSaldo = "ItemCodeSaldo";
            public static readonly string BaseLine = "BaseLine";
            public static readonly string Participante = "Participante";
            public static readonly string BPName = "BPName";
            public static readonly string BPCNPJ = "BPCNPJ";
            public static readonly string BPCPF = "BPCPF";
            public static readonly string SUFRAMA = "SUFRAMA";
            public static readonly string BPIE = "BPIE";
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
            public static readonly string BPCode = "BPCode";
            public static readonly string TipoOp = "TipoOp";
        }

        /// <summary>
        /// The fields below come after this constructor in the text, but C# runs all instance field
        /// initializers, in text order, before the base constructor. They already exist when base
        /// receives the table name.
        /// </summary>
        public MovProducaoBlocoK() : base("MovProducaoBlocoK", false)
        {
        }

        /// <summary>
        /// Entidade and Usuario are typed Int32, as in CashFlow.
        /// </summary>
        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, null, System.Data.DbType.Int32);
        private TableAdapterField m_InscrEstadual = new TableAdapterField(FieldsName.InscrEstadual, null, 200);
        private TableAdapterField m_Cnpj = new TableAdapterField(FieldsName.Cnpj, null, 30);
        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, null, 50);
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, null, System.Data.DbType.Int32);
        /// <summary>
        /// The field is m_NumeroOp while its name is FieldsName.NumeroOP, so search for both
        /// spellings when renaming.
        /// </summary>
        private TableAdapterField m_NumeroOp = new TableAdapterField(FieldsName.NumeroOP, null, System.Data.DbType.Int32);
        /// <summary>
        /// These three DateTime columns pass no number, like Data in CashFlow.
        /// </summary>
        private TableAdapterField m_DatIniOp = new TableAdapterField(FieldsName.DatIniOp, null, System.Data.DbType.DateTime);
        private TableAdapterField m_DatFinOp = new TableAdapterField(FieldsName.DatFinOp, null, System.Data.DbType.DateTime);
        private TableAdapterField m_DatSaidIns = new TableAdapterField(FieldsName.DatSaidIns, null, System.Data.DbType.DateTime);
        private TableAdapterField m_ItemCodeInsumo = new TableAdapterField(FieldsName.ItemCodeInsumo, null, 60);
        private TableAdapterField m_ItemNameInsumo = new TableAdapterField(FieldsName.ItemNameInsumo, null, 240);
        private TableAdapterField m_ItemCodeProduzido = new TableAdapterField(FieldsName.ItemCodeProduzido, null, 60);
        private TableAdapterField m_ItemNameProduzido = new TableAdapterField(FieldsName.ItemNameProduzido, null, 240);
        private TableAdapterField m_CodItemSub = new TableAdapterField(FieldsName.CodItemSub, null, 60);
        /// <summary>
        /// The field m_SaldoSaldoItem holds the SaldoItem column. It and the two quantity columns
        /// pass 17 and 3 after Decimal, which InValue and OutValue in CashFlow do not.
        /// </summary>
        private TableAdapterField m_SaldoSaldoItem = new TableAdapterField(FieldsName.SaldoItem, null, System.Data.DbType.Decimal, 17, 3);
        private TableAdapterField m_BaseRef = new TableAdapterField(FieldsName.BaseRef, null, System.Data.DbType.Int32);
        private TableAdapterField m_TransType = new TableAdapterField(FieldsName.TransType, null, System.Data.DbType.Int32);
        private TableAdapterField m_QtdProduzida = new TableAdapterField(FieldsName.QtdProduzida, null, System.Data.DbType.Decimal, 17, 3);
        private TableAdapterField m_QtdConsumida = new TableAdapterField(FieldsName.QtdConsumida, null, System.Data.DbType.Decimal, 17, 3);
        /// <summary>
        /// TipoItem and IndEstoque are Int32 columns, so any code kept in them must be numeric.
        /// </summary>
        private TableAdapterField m_TipoItem = new TableAdapterField(FieldsName.TipoItem, null, System.Data.DbType.Int32);
        private TableAdapterField m_IndEstoque = new TableAdapterField(FieldsName.IndEstoque, null, System.Data.DbType.Int32);

        /// <summary>
        /// ItemCodeSaldo is a third item code given 60, next to ItemCodeInsumo and ItemCodeOrigem,
        /// with no name column of its own.
        /// </summary>
        private TableAdapterField m_ItemCodeSaldo = new TableAdapterField(FieldsName.ItemCodeSaldo, null, 60);
        private TableAdapterField m_BaseLine = new TableAdapterField(FieldsName.BaseLine, null, System.Data.DbType.Int32);
        /// <summary>
        /// From Participante on, the BP and address columns are all text, and only TipoOp is Int32.
        /// </summary>
        private TableAdapterField m_Participante = new TableAdapterField(FieldsName.Participante, null, 60);
        private TableAdapterField m_BPName = new TableAdapterField(FieldsName.BPName, null, 240);
        private TableAdapterField m_BPCNPJ = new TableAdapterField(FieldsName.BPCNPJ, null, 20);
        private TableAdapterField m_BPCPF = new TableAdapterField(FieldsName.BPCPF, null, 20);
        private TableAdapterField m_SUFRAMA = new TableAdapterField(FieldsName.SUFRAMA, null, 60);
        private TableAdapterField m_BPIE = new TableAdapterField(FieldsName.BPIE, null, 200);
        /// <summary>
        /// UF gets 2, the smallest number in this class, while PkAddres gets 400.
        /// </summary>
        private TableAdapterField m_UF = new TableAdapterField(FieldsName.UF, null, 2);
        private TableAdapterField m_PkAddres = new TableAdapterField(FieldsName.PkAddres, null, 400);
        private TableAdapterField m_Municipio = new TableAdapterField(FieldsName.Municipio, null, 60);
        private TableAdapterField m_Endereco = new TableAdapterField(FieldsName.Endereco, null, 60);
        private TableAdapterField m_Numero = new TableAdapterField(FieldsName.Numero, null, 50);
        private TableAdapterField m_Complemento = new TableAdapterField(FieldsName.Complemento, null, 200);
        private TableAdapterField m_Bairro = new TableAdapterField(FieldsName.Bairro, null, 60);
        private TableAdapterField m_Cep = new TableAdapterField(FieldsName.Cep, null, 50);
        private TableAdapterField m_Pais = new TableAdapterField(FieldsName.Pais, null, 50);
        /// <summary>
        /// CodIBGE is text given 50, not an integer, so a value is stored as given, leading zeros
        /// included.
        /// </summary>
        private TableAdapterField m_CodIBGE = new TableAdapterField(FieldsName.CodIBGE, null, 50);
        private TableAdapterField m_BPCode = new TableAdapterField(FieldsName.BPCode, null, 60);
        /// <summary>
        /// TipoOp is the only Int32 in the address block and the last column declared.
        /// </summary>
        private TableAdapterField m_TipoOp = new TableAdapterField(FieldsName.TipoOp, null, System.Data.DbType.Int32);
    }
}
