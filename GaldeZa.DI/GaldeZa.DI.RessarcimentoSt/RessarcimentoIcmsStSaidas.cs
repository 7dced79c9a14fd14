/*
 * Holds one set of column values for the RessarcimentoIcmsStSaidas table on top of the Obberel.DI
 * TableAdapter base, which the constructor gives the table name and a false flag. Each column is a
 * TableAdapterField created with the instance from a name in FieldsName, a label from
 * FieldsDescription or null, and either a DbType or a text length. The public properties are thin
 * wrappers over those fields: getters read through GetInt32, GetDecimal, GetString or GetDateTime,
 * and setters assign the field's Value. All state lives in the per-instance field objects, and the
 * class defines no methods beyond these accessors.
 */
using Obberel.DI;

using System;
using System.Data;

namespace GaldeZa.DI.RessarcimentoSt
{
    /// <summary>
    /// Represents a DataTable assigned for query the table RessarcimentoIcmsStSaidas
    /// </summary>
    public class RessarcimentoIcmsStSaidas : TableAdapter
    {
        #region CONSTANTS

        /// <summary>
        /// Column identifiers used as the first argument of every TableAdapterField below. The
        /// members are static readonly strings rather than const, so they are set when the type
        /// initializes and cannot be used as switch case labels or attribute arguments. Every value
        /// here equals its member name; for example, FieldsName.DocEntry is "DocEntry".
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// Renaming any value in this struct renames the column that the matching m_ field
            /// declares, because each field takes its name from here. The property names do not
            /// change with it, so callers keep compiling while the column they address moves.
            /// </summary>
            public static readonly string ID = "ID";
            public static readonly string RessarcimentoStId = "RessarcimentoStId";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string PeriodoId = "PeriodoId";
            /// <summary>
            /// ObjType, DocEntry, Serial and SequencialItem are the first-group columns declared as
            /// Int32 below. Apart from DataMov, which is a DateTime, the other first-group columns
            /// before Quantidade are text.
            /// </summary>
            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string DataMov = "DataMov";
            public static readonly string Modelo = "Modelo";
            public static readonly string Serie = "Serie";
            /// <summary>
            /// Serial is declared Int32 below, while Serie just above it is text of length 10, so
            /// the two are not interchangeable despite the similar names. The label that
            /// FieldsDescription gives Serial is "Numero NF".
            /// </summary>
            public static readonly string Serial = "Serial";
            /// <summary>
            /// Declared below as text with the length argument 44. ChaveAcessoED uses the same
            /// length, so the two columns line up when compared.
            /// </summary>
            public static readonly string ChaveAcesso = "ChaveAcesso";
            public static readonly string BPCode = "BPCode";
            public static readonly string BPName = "BPName";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string CPF = "CPF";
            public static readonly string SUFRAMA = "SUFRAMA";
            public static readonly string IE = "IE";
            public static readonly string UF = "UF";
            public static readonly string Municipio = "Municipio";
            public static readonly string Endereco = "Endereco";
            public static readonly string Numero = "Numero";
            public static readonly string Complemento = "Complemento";
            public static readonly string Bairro = "Bairro";
            public static readonly string Cep = "Cep";
            public static readonly string Pais = "Pais";
            public static readonly string CodIBGE = "CodIBGE";
            /// <summary>
            /// SequencialItem and SequencialItemED are both declared Int32. Item and ItemED are
            /// text of length 40, so the item code and its sequence number are held in different
            /// types.
            /// </summary>
            public static readonly string SequencialItem = "SequencialItem";
            public static readonly string Item = "Item";
            public static readonly string Descricao = "Descricao";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string ValorUnitario = "ValorUnitario";
            public static readonly string ValorMercadorias = "ValorMercadorias";
            public static readonly string ValorContabil = "ValorContabil";
            public static readonly string CFOP = "CFOP";
            public static readonly string CstICMS = "CstICMS";
            public static readonly string BaseIcms = "BaseIcms";
            public static readonly string AliqIcms = "AliqIcms";
            public static readonly string ValorIcms = "ValorIcms";
            public static readonly string BaseIcmsSt = "BaseIcmsSt";
            public static readonly string AliqIcmsSt = "AliqIcmsSt";
            public static readonly string ValorIcmsSt = "ValorIcmsSt";
            public static readonly string BaseIcmsStRetido = "BaseIcmsStRetido";
            public static readonly string AliqIcmsStRetido = "AliqIcmsStRetido";
            public static readonly string ValorIcmsStRetido = "ValorIcmsStRetido";
            /// <summary>
            /// From ObjTypeED to BaseUnitariaLimiteED, most names repeat a first-group column with
            /// ED appended. ParticipanteED, UnidadeED, MVAStED and the four unit and limit columns
            /// have no twin without the suffix. CstICMS and the three Retido columns have no ED
            /// twin.
            /// </summary>
            public static readonly string ObjTypeED = "ObjTypeED";
            public static readonly string DocEntryED = "DocEntryED";
            public static readonly string DataMovED = "DataMovED";
            public static readonly string ModeloED = "ModeloED";
            public static readonly string SerieED = "SerieED";
            public static readonly string SerialED = "SerialED";
            public static readonly string ChaveAcessoED = "ChaveAcessoED";
            /// <summary>
            /// This name appears in both FieldsName and FieldsDescription, but the
            /// FieldsDescription entry sits among the first-group labels. Its field is text of
            /// length 30, the same length as BPCodeED.
            /// </summary>
            public static readonly string ParticipanteED = "ParticipanteED";
            public static readonly string BPCodeED = "BPCodeED";
            public static readonly string BPNameED = "BPNameED";
            public static readonly string CNPJED = "CNPJED";
            public static readonly string CPFED = "CPFED";
            public static readonly string SUFRAMAED = "SUFRAMAED";
            public static readonly string IEED = "IEED";
            public static readonly string UFED = "UFED";
            public static readonly string MunicipioED = "MunicipioED";
            public static readonly string EnderecoED = "EnderecoED";
            public static readonly string NumeroED = "NumeroED";
            public static readonly string ComplementoED = "ComplementoED";
            public static readonly string BairroED = "BairroED";
            public static readonly string CepED = "CepED";
            public static readonly string PaisED = "PaisED";
            public static readonly string CodIBGEED = "CodIBGEED";
            public static readonly string SequencialItemED = "SequencialItemED";
            public static readonly string ItemED = "ItemED";
            public static readonly string DescricaoED = "DescricaoED";
            /// <summary>
            /// Although the name carries the ED suffix, its TableAdapterField and property are
            /// declared among the first-group columns, between Descricao and Quantidade. Field
            /// initializers run in declaration order, so this field is created before m_Quantidade.
            /// </summary>
            public static readonly string UnidadeED = "UnidadeED";
            public static readonly string QuantidadeED = "QuantidadeED";
            public static readonly string ValorUnitarioED = "ValorUnitarioED";
            public static readonly string ValorMercadoriasED = "ValorMercadoriasED";
            public static readonly string ValorContabilED = "ValorContabilED";
            public static readonly string CFOPED = "CFOPED";
            public static readonly string BaseIcmsED = "BaseIcmsED";
            public static readonly string AliqIcmsED = "AliqIcmsED";
            public static readonly string ValorIcmsED = "ValorIcmsED";
            public static readonly string BaseIcmsStED = "BaseIcmsStED";
            public static readonly string AliqIcmsStED = "AliqIcmsStED";
            public static readonly string ValorIcmsStED = "ValorIcmsStED";
            /// <summary>
            /// Declared below as a decimal with 19 and 6, the pair used for the Aliq columns of the
            /// ED group. No column outside the ED group shares this name.
            /// </summary>
            public static readonly string MVAStED = "MVAStED";
            public static readonly string BaseIcmsUnitarioED = "BaseIcmsUnitarioED";
            public static readonly string ValorIcmsUnitarioED = "ValorIcmsUnitarioED";
            public static readonly string BaseIcmsStUnitarioED = "BaseIcmsStUnitarioED";
            public static readonly string BaseUnitariaLimiteED = "BaseUnitariaLimiteED";
            /// <summary>
            /// From QuantidadeAtribuida to the end of the struct, no name has a twin in either
            /// group. Every field built from these names is declared with DbType.Decimal.
            /// </summary>
            public static readonly string QuantidadeAtribuida = "QuantidadeAtribuida";
            public static readonly string ValorUnitarioRessarcimento = "ValorUnitarioRessarcimento";
            public static readonly string ValorRessarcir = "ValorRessarcir";
            /// <summary>
            /// The two names differ only by the trailing ICMS. FieldsDescription ties
            /// ValorRessarcir to the ICMS-ST amount and ValorRessarcirICMS to the ICMS amount, so
            /// check the labels before swapping them.
            /// </summary>
            public static readonly string ValorRessarcirICMS = "ValorRessarcirICMS";
            public static readonly string BaseICMSEfetivo = "BaseICMSEfetivo";
            public static readonly string AliqICMSEfetivo = "AliqICMSEfetivo";
            public static readonly string ValorICMSEfetivo = "ValorICMSEfetivo";
            public static readonly string ValorIcmsUnitarioMedio = "ValorIcmsUnitarioMedio";
            public static readonly string ValorBaseIcmsStUnitarioMedio = "ValorBaseIcmsStUnitarioMedio";
            public static readonly string ValorIcmsStUnitarioMedio = "ValorIcmsStUnitarioMedio";
            public static readonly string ValorFcpIcmsST = "ValorFcpIcmsST";
            /// <summary>
            /// The five Customizado names are used verbatim as column names, including the spelling
            /// Ressarciamento. Each one must stay identical to the column it addresses, and the
            /// property names repeat that spelling.
            /// </summary>
            public static readonly string ValorRessarciamentoIcmsCustomizado = "ValorRessarciamentoIcmsCustomizado";
            public static readonly string ValorRessarciamentoIcmsStCustomizado = "ValorRessarciamentoIcmsStCustomizado";
            public static readonly string ValorIcmsUnitarioEDCustomizado = "ValorIcmsUnitarioEDCustomizado";
            public static readonly string ValorUnitarioRessarcimentoCustomizado = "ValorUnitarioRessarcimentoCustomizado";
            public static readonly string QuantidadeAtribuidaCustomizado = "QuantidadeAtribuidaCustomizado";
        }


        /// <summary>
        /// Display labels passed as the second argument of the fields below. Unlike FieldsName,
        /// many values differ from the member name: DocEntry maps to "Documento", Serial to "Numero
        /// NF" and BPCode to "Cod.PN". The fields below pick labels by member name, not by
        /// position.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string RessarcimentoStId = "RessarcimentoStId";
            public static readonly string RessarcimentoStEntradasId = "RessarcimentoStEntradasId";
            public static readonly string EntidadeId = "EntidadeId";
            /// <summary>
            /// This label contains a non-ASCII letter, and so does the QuantidadeAtribuida label.
            /// Saving the file in an encoding that cannot hold it would change the text that
            /// reaches the field.
            /// </summary>
            public static readonly string PeriodoId = "Período";
            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "Documento";
            public static readonly string DataMov = "Data";
            public static readonly string Modelo = "Modelo";
            public static readonly string Serie = "Serie";
            /// <summary>
            /// Worked pair: m_Serial takes "Serial" from FieldsName as its column name and this
            /// "Numero NF" as its label. The column is still addressed as Serial, while the label
            /// reads differently.
            /// </summary>
            public static readonly string Serial = "Numero NF";
            public static readonly string ChaveAcesso = "Chave Acesso";
            /// <summary>
            /// This entry sits among the first-group labels even though the name has the ED suffix.
            /// Its value equals the member name, so m_ParticipanteED is labelled with its own
            /// column name.
            /// </summary>
            public static readonly string ParticipanteED = "ParticipanteED";
            public static readonly string BPCode = "Cod.PN";
            public static readonly string BPName = "Nome PN";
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
            public static readonly string SequencialItem = "SequencialItem";
            public static readonly string Item = "Item";
            public static readonly string Descricao = "Descricao";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string ValorUnitario = "Valor Unitario";
            public static readonly string ValorMercadorias = "Valor Mercadorias";
            public static readonly string ValorContabil = "Valor Contabil";
            public static readonly string CFOP = "CFOP";
            public static readonly string CstICMS = "Cst ICMS";
            public static readonly string BaseIcms = "Base Icms";
            public static readonly string AliqIcms = "Aliq Icms";
            public static readonly string ValorIcms = "Valor Icms";
            public static readonly string BaseIcmsSt = "Base Icms-St";
            public static readonly string AliqIcmsSt = "Aliq Icms-St";
            public static readonly string ValorIcmsSt = "Valor Icms-St";
            public static readonly string BaseIcmsStRetido = "Base Icms-St Retido";
            public static readonly string AliqIcmsStRetido = "Aliq. Icms-St Retido";
            public static readonly string ValorIcmsStRetido = "Valor Icms-St Retido";
            public static readonly string ObjTypeED = "ObjTypeED";
            /// <summary>
            /// Many ED labels repeat the first-group label with " (E)" appended. For example,
            /// DocEntry is "Documento" and DocEntryED is "Documento (E)", which keeps the two
            /// groups apart wherever both labels appear.
            /// </summary>
            public static readonly string DocEntryED = "Documento (E)";
            public static readonly string DataMovED = "Data (E)";
            public static readonly string ModeloED = "Modelo (E)";
            public static readonly string SerieED = "Serie (E)";
            public static readonly string SerialED = "Numero NF (E)";
            public static readonly string ChaveAcessoED = "ChaveAcesso (E)";
            public static readonly string BPCodeED = "Cod.PN (E)";
            public static readonly string BPNameED = "Nome PN (E)";
            public static readonly string CNPJED = "CNPJ (E)";
            public static readonly string CPFED = "CPF (E)";
            /// <summary>
            /// From SUFRAMAED to CodIBGEED, every label except IEED and UFED repeats the column
            /// name without a " (E)" suffix. The same holds for ObjTypeED above, so those columns
            /// read the same in both structs.
            /// </summary>
            public static readonly string SUFRAMAED = "SUFRAMAED";
            public static readonly string IEED = "IE (E)";
            public static readonly string UFED = "UF (E)";
            public static readonly string MunicipioED = "MunicipioED";
            public static readonly string EnderecoED = "EnderecoED";
            public static readonly string NumeroED = "NumeroED";
            public static readonly string ComplementoED = "ComplementoED";
            public static readonly string BairroED = "BairroED";
            public static readonly string CepED = "CepED";
            public static readonly string PaisED = "PaisED";
            public static readonly string CodIBGEED = "CodIBGEED";
            public static readonly string SequencialItemED = "SequencialItem (E)";
            public static readonly string ItemED = "Item (E)";
            public static readonly string DescricaoED = "Descricao (E)";
            public static readonly string UnidadeED = "Unidade (E)";
            public static readonly string QuantidadeED = "Quantidade (E)";
            public static readonly string ValorUnitarioED = "Valor Unitario (E)";
            public static readonly string ValorMercadoriasED = "Valor Mercadorias (E)";
            public static readonly string ValorContabilED = "Valor Contabil (E)";
            /// <summary>
            /// This label and the MVAStED label have no space before "(E)", while the others in the
            /// ED group do. Code that matches labels by exact text has to account for the
            /// difference.
            /// </summary>
            public static readonly string CFOPED = "CFOP(E)";
            public static readonly string BaseIcmsED = "Base Icms (E)";
            public static readonly string AliqIcmsED = "Aliq Icms (E)";
            public static readonly string ValorIcmsED = "Valor Icms (E)";
            public static readonly string BaseIcmsStED = "Base Icms-St (E)";
            public static readonly string AliqIcmsStED = "Aliq Icms-St (E)";
            public static readonly string ValorIcmsStED = "Valor Icms-St (E)";
            public static readonly string MVAStED = "MVASt(E)";
            public static readonly string BaseIcmsUnitarioED = "Base Icms Unitario (E)";
            public static readonly string ValorIcmsUnitarioED = "Valor Icms Unitario (E)";
            public static readonly string BaseIcmsStUnitarioED = "Base Icms-St Unitario (E)";
            public static readonly string BaseUnitariaLimiteED = "Base Unitaria Limite (E)";
            public static readonly string QuantidadeAtribuida = "Quantidade Atribuída";
            public static readonly string ValorUnitarioRessarcimento = "Valor Unitario Ressarcimento";
            /// <summary>
            /// Only the labels say which tax each amount belongs to. ValorRessarcir is labelled as
            /// the ICMS-ST refund and ValorRessarcirICMS as the ICMS refund, while the column names
            /// alone do not make that split.
            /// </summary>
            public static readonly string ValorRessarcir = "Valor Ressarcimento ICMS-ST";
            public static readonly string ValorRessarcirICMS = "Valor Ressarcimento ICMS";
            public static readonly string BaseICMSEfetivo = "BaseICMSEfetivo";
            public static readonly string AliqICMSEfetivo = "AliqICMSEfetivo";
            public static readonly string ValorICMSEfetivo = "ValorICMSEfetivo";
            public static readonly string ValorIcmsUnitarioMedio = "ValorIcmsUnitarioMedio";
            public static readonly string ValorBaseIcmsStUnitarioMedio = "ValorBaseIcmsStUnitarioMedio";
            public static readonly string ValorIcmsStUnitarioMedio = "ValorIcmsStUnitarioMedio";
            public static readonly string ValorFcpIcmsST = "ValorFcpIcmsST";
            /// <summary>
            /// The Customizado labels spell out each adjusted quantity in words. Unlike the column
            /// names, the last label uses the feminine ending Customizada.
            /// </summary>
            public static readonly string ValorRessarciamentoIcmsCustomizado = "Valor Ressarciamento ICMS Customizado";
            public static readonly string ValorRessarciamentoIcmsStCustomizado = "Valor Ressarciamento ICMS-ST Customizado";
            public static readonly string ValorIcmsUnitarioEDCustomizado = "Valor Icms Unitario (E) Customizado";
            public static readonly string ValorUnitarioRessarcimentoCustomizado = "Valor Unitario Ressarcimento Customizado";
            public static readonly string QuantidadeAtribuidaCustomizado = "Quantidade Atribuida Customizada";


        }

        #endregion CONSTANTS

        #region CONSTRUCTORS

        /// <summary>
        /// Initialize the class
        /// </summary>
        public RessarcimentoIcmsStSaidas() : base("RessarcimentoIcmsStSaidas", false)
        {
        }

        #endregion CONSTRUCTORS

        #region PRIVATE FIELDS

        /// <summary>
        /// Instance field initializers like these run in declaration order before the TableAdapter
        /// base constructor executes, so every field object exists by the time the base constructor
        /// runs. ID is the only field built with the overload that takes Int32, 11, 0 and two true
        /// flags.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Int32 columns other than ID use the three-argument overload with no size. Their
        /// properties read back through GetInt32.
        /// </summary>
        private TableAdapterField m_RessarcimentoStId = new TableAdapterField(FieldsName.RessarcimentoStId, FieldsDescription.RessarcimentoStId, DbType.Int32);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_PeriodoId = new TableAdapterField(FieldsName.PeriodoId, FieldsDescription.PeriodoId, DbType.Int32);
        private TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        private TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        /// <summary>
        /// DataMov and DataMovED are the only DateTime columns, and their properties read through
        /// GetDateTime.
        /// </summary>
        private TableAdapterField m_DataMov = new TableAdapterField(FieldsName.DataMov, FieldsDescription.DataMov, DbType.DateTime);
        /// <summary>
        /// Text columns use the overload whose third argument is an int, here 10. Every string
        /// column in the class is declared this way, with lengths from 2 to 200, and their
        /// properties read through GetString.
        /// </summary>
        private TableAdapterField m_Modelo = new TableAdapterField(FieldsName.Modelo, FieldsDescription.Modelo, 10);
        private TableAdapterField m_Serie = new TableAdapterField(FieldsName.Serie, FieldsDescription.Serie, 10);
        private TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, DbType.Int32);
        private TableAdapterField m_ChaveAcesso = new TableAdapterField(FieldsName.ChaveAcesso, FieldsDescription.ChaveAcesso, 44);
        private TableAdapterField m_BPCode = new TableAdapterField(FieldsName.BPCode, FieldsDescription.BPCode, 30);
        private TableAdapterField m_BPName = new TableAdapterField(FieldsName.BPName, FieldsDescription.BPName, 200);
        private TableAdapterField m_CNPJ = new TableAdapterField(FieldsName.CNPJ, FieldsDescription.CNPJ, 20);
        private TableAdapterField m_CPF = new TableAdapterField(FieldsName.CPF, FieldsDescription.CPF, 20);
        private TableAdapterField m_SUFRAMA = new TableAdapterField(FieldsName.SUFRAMA, FieldsDescription.SUFRAMA, 60);
        private TableAdapterField m_IE = new TableAdapterField(FieldsName.IE, FieldsDescription.IE, 200);
        /// <summary>
        /// UF and UFED both pass length 2, the shortest text length declared in the class.
        /// </summary>
        private TableAdapterField m_UF = new TableAdapterField(FieldsName.UF, FieldsDescription.UF, 2);
        private TableAdapterField m_Municipio = new TableAdapterField(FieldsName.Municipio, FieldsDescription.Municipio, 60);
        private TableAdapterField m_Endereco = new TableAdapterField(FieldsName.Endereco, FieldsDescription.Endereco, 60);
        private TableAdapterField m_Numero = new TableAdapterField(FieldsName.Numero, FieldsDescription.Numero, 50);
        private TableAdapterField m_Complemento = new TableAdapterField(FieldsName.Complemento, FieldsDescription.Complemento, 200);
        private TableAdapterField m_Bairro = new TableAdapterField(FieldsName.Bairro, FieldsDescription.Bairro, 60);
        private TableAdapterField m_Cep = new TableAdapterField(FieldsName.Cep, FieldsDescription.Cep, 50);
        private TableAdapterField m_Pais = new TableAdapterField(FieldsName.Pais, FieldsDescription.Pais, 50);
        private TableAdapterField m_CodIBGE = new TableAdapterField(FieldsName.CodIBGE, FieldsDescription.CodIBGE, 50);
        private TableAdapterField m_SequencialItem = new TableAdapterField(FieldsName.SequencialItem, FieldsDescription.SequencialItem, DbType.Int32);
        private TableAdapterField m_Item = new TableAdapterField(FieldsName.Item, FieldsDescription.Item, 40);
        private TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 200);
        /// <summary>
        /// Declared here among the first-group fields rather than with the other ED fields. It
        /// passes text length 200, the same as the Descricao and DescricaoED fields.
        /// </summary>
        private TableAdapterField m_UnidadeED = new TableAdapterField(FieldsName.UnidadeED, FieldsDescription.UnidadeED, 200);
        /// <summary>
        /// Decimal columns pass two numbers after DbType.Decimal. In the first group, Quantidade,
        /// ValorUnitario and the three Aliq columns use 19 and 6. The amount columns such as
        /// ValorMercadorias, ValorIcms and ValorIcmsSt use 19 and 2. Keep a new column's pair in
        /// line with its kind.
        /// </summary>
        private TableAdapterField m_Quantidade = new TableAdapterField(FieldsName.Quantidade, FieldsDescription.Quantidade, DbType.Decimal, 19, 6);
        private TableAdapterField m_ValorUnitario = new TableAdapterField(FieldsName.ValorUnitario, FieldsDescription.ValorUnitario, DbType.Decimal, 19, 6);
        /// <summary>
        /// ValorMercadorias and ValorContabil share 19 and 2, and their ED twins repeat the same
        /// pair.
        /// </summary>
        private TableAdapterField m_ValorMercadorias = new TableAdapterField(FieldsName.ValorMercadorias, FieldsDescription.ValorMercadorias, DbType.Decimal, 19, 2);
        private TableAdapterField m_ValorContabil = new TableAdapterField(FieldsName.ValorContabil, FieldsDescription.ValorContabil, DbType.Decimal, 19, 2);
        private TableAdapterField m_CFOP = new TableAdapterField(FieldsName.CFOP, FieldsDescription.CFOP, 10);
        /// <summary>
        /// null is passed in the label slot here, so this field does not receive the "Cst ICMS"
        /// text defined in FieldsDescription. Its length argument is 4.
        /// </summary>
        private TableAdapterField m_CstICMS = new TableAdapterField(FieldsName.CstICMS, null, 4);
        private TableAdapterField m_BaseIcms = new TableAdapterField(FieldsName.BaseIcms, FieldsDescription.BaseIcms, DbType.Decimal, 19, 2);
        private TableAdapterField m_AliqIcms = new TableAdapterField(FieldsName.AliqIcms, FieldsDescription.AliqIcms, DbType.Decimal, 19, 6);
        private TableAdapterField m_ValorIcms = new TableAdapterField(FieldsName.ValorIcms, FieldsDescription.ValorIcms, DbType.Decimal, 19, 2);
        private TableAdapterField m_BaseIcmsSt = new TableAdapterField(FieldsName.BaseIcmsSt, FieldsDescription.BaseIcmsSt, DbType.Decimal, 19, 2);
        private TableAdapterField m_AliqIcmsSt = new TableAdapterField(FieldsName.AliqIcmsSt, FieldsDescription.AliqIcmsSt, DbType.Decimal, 19, 6);
        private TableAdapterField m_ValorIcmsSt = new TableAdapterField(FieldsName.ValorIcmsSt, FieldsDescription.ValorIcmsSt, DbType.Decimal, 19, 2);
        /// <summary>
        /// The three Retido fields follow the first-group pattern: 19 and 2 for the base and value,
        /// 19 and 6 for the rate. They have no counterpart in the ED group.
        /// </summary>
        private TableAdapterField m_BaseIcmsStRetido = new TableAdapterField(FieldsName.BaseIcmsStRetido, FieldsDescription.BaseIcmsStRetido, DbType.Decimal, 19, 2);
        private TableAdapterField m_AliqIcmsStRetido = new TableAdapterField(FieldsName.AliqIcmsStRetido, FieldsDescription.AliqIcmsStRetido, DbType.Decimal, 19, 6);
        private TableAdapterField m_ValorIcmsStRetido = new TableAdapterField(FieldsName.ValorIcmsStRetido, FieldsDescription.ValorIcmsStRetido, DbType.Decimal, 19, 2);
        /// <summary>
        /// Start of the ED fields. Each one mirrors the type and size of its first-group twin, for
        /// example Int32 for ObjTypeED and DocEntryED, and length 44 for ChaveAcessoED.
        /// </summary>
        private TableAdapterField m_ObjTypeED = new TableAdapterField(FieldsName.ObjTypeED, FieldsDescription.ObjTypeED, DbType.Int32);
        private TableAdapterField m_DocEntryED = new TableAdapterField(FieldsName.DocEntryED, FieldsDescription.DocEntryED, DbType.Int32);
        private TableAdapterField m_DataMovED = new TableAdapterField(FieldsName.DataMovED, FieldsDescription.DataMovED, DbType.DateTime);
        private TableAdapterField m_ModeloED = new TableAdapterField(FieldsName.ModeloED, FieldsDescription.ModeloED, 10);
        private TableAdapterField m_SerieED = new TableAdapterField(FieldsName.SerieED, FieldsDescription.SerieED, 10);
        private TableAdapterField m_SerialED = new TableAdapterField(FieldsName.SerialED, FieldsDescription.SerialED, DbType.Int32);
        private TableAdapterField m_ChaveAcessoED = new TableAdapterField(FieldsName.ChaveAcessoED, FieldsDescription.ChaveAcessoED, 44);
        /// <summary>
        /// Text of length 30, placed between ChaveAcessoED and BPCodeED. It has no counterpart in
        /// the first group.
        /// </summary>
        private TableAdapterField m_ParticipanteED = new TableAdapterField(FieldsName.ParticipanteED, FieldsDescription.ParticipanteED, 30);
        private TableAdapterField m_BPCodeED = new TableAdapterField(FieldsName.BPCodeED, FieldsDescription.BPCodeED, 30);
        private TableAdapterField m_BPNameED = new TableAdapterField(FieldsName.BPNameED, FieldsDescription.BPNameED, 200);
        private TableAdapterField m_CNPJED = new TableAdapterField(FieldsName.CNPJED, FieldsDescription.CNPJED, 20);
        private TableAdapterField m_CPFED = new TableAdapterField(FieldsName.CPFED, FieldsDescription.CPFED, 20);
        private TableAdapterField m_SUFRAMAED = new TableAdapterField(FieldsName.SUFRAMAED, FieldsDescription.SUFRAMAED, 60);
        private TableAdapterField m_IEED = new TableAdapterField(FieldsName.IEED, FieldsDescription.IEED, 200);
        private TableAdapterField m_UFED = new TableAdapterField(FieldsName.UFED, FieldsDescription.UFED, 2);
        private TableAdapterField m_MunicipioED = new TableAdapterField(FieldsName.MunicipioED, FieldsDescription.MunicipioED, 60);
        private TableAdapterField m_EnderecoED = new TableAdapterField(FieldsName.EnderecoED, FieldsDescription.EnderecoED, 60);
        private TableAdapterField m_NumeroED = new TableAdapterField(FieldsName.NumeroED, FieldsDescription.NumeroED, 50);
        private TableAdapterField m_ComplementoED = new TableAdapterField(FieldsName.ComplementoED, FieldsDescription.ComplementoED, 200);
        private TableAdapterField m_BairroED = new TableAdapterField(FieldsName.BairroED, FieldsDescription.BairroED, 60);
        private TableAdapterField m_CepED = new TableAdapterField(FieldsName.CepED, FieldsDescription.CepED, 50);
        private TableAdapterField m_PaisED = new TableAdapterField(FieldsName.PaisED, FieldsDescription.PaisED, 50);
        private TableAdapterField m_CodIBGEED = new TableAdapterField(FieldsName.CodIBGEED, FieldsDescription.CodIBGEED, 50);
        private TableAdapterField m_SequencialItemED = new TableAdapterField(FieldsName.SequencialItemED, FieldsDescription.SequencialItemED, DbType.Int32);
        private TableAdapterField m_ItemED = new TableAdapterField(FieldsName.ItemED, FieldsDescription.ItemED, 40);
        private TableAdapterField m_DescricaoED = new TableAdapterField(FieldsName.DescricaoED, FieldsDescription.DescricaoED, 200);
        /// <summary>
        /// QuantidadeED and ValorUnitarioED use 19 and 6, the same pair as Quantidade and
        /// ValorUnitario in the first group.
        /// </summary>
        private TableAdapterField m_QuantidadeED = new TableAdapterField(FieldsName.QuantidadeED, FieldsDescription.QuantidadeED, DbType.Decimal, 19, 6);
        private TableAdapterField m_ValorUnitarioED = new TableAdapterField(FieldsName.ValorUnitarioED, FieldsDescription.ValorUnitarioED, DbType.Decimal, 19, 6);
        private TableAdapterField m_ValorMercadoriasED = new TableAdapterField(FieldsName.ValorMercadoriasED, FieldsDescription.ValorMercadoriasED, DbType.Decimal, 19, 2);
        private TableAdapterField m_ValorContabilED = new TableAdapterField(FieldsName.ValorContabilED, FieldsDescription.ValorContabilED, DbType.Decimal, 19, 2);
        private TableAdapterField m_CFOPED = new TableAdapterField(FieldsName.CFOPED, FieldsDescription.CFOPED, 10);
        private TableAdapterField m_BaseIcmsED = new TableAdapterField(FieldsName.BaseIcmsED, FieldsDescription.BaseIcmsED, DbType.Decimal, 19, 2);
        private TableAdapterField m_AliqIcmsED = new TableAdapterField(FieldsName.AliqIcmsED, FieldsDescription.AliqIcmsED, DbType.Decimal, 19, 6);
        private TableAdapterField m_ValorIcmsED = new TableAdapterField(FieldsName.ValorIcmsED, FieldsDescription.ValorIcmsED, DbType.Decimal, 19, 2);
        private TableAdapterField m_BaseIcmsStED = new TableAdapterField(FieldsName.BaseIcmsStED, FieldsDescription.BaseIcmsStED, DbType.Decimal, 19, 2);
        private TableAdapterField m_AliqIcmsStED = new TableAdapterField(FieldsName.AliqIcmsStED, FieldsDescription.AliqIcmsStED, DbType.Decimal, 19, 6);
        private TableAdapterField m_ValorIcmsStED = new TableAdapterField(FieldsName.ValorIcmsStED, FieldsDescription.ValorIcmsStED, DbType.Decimal, 19, 2);
        private TableAdapterField m_MVAStED = new TableAdapterField(FieldsName.MVAStED, FieldsDescription.MVAStED, DbType.Decimal, 19, 6);
        /// <summary>
        /// The four unit and limit fields of the ED group pass 19 and 3. QuantidadeAtribuida and
        /// ValorUnitarioRessarcimento below use the same pair, unlike the 19 and 6 used by
        /// QuantidadeED and ValorUnitarioED.
        /// </summary>
        private TableAdapterField m_BaseIcmsUnitarioED = new TableAdapterField(FieldsName.BaseIcmsUnitarioED, FieldsDescription.BaseIcmsUnitarioED, DbType.Decimal, 19, 3);
        private TableAdapterField m_ValorIcmsUnitarioED = new TableAdapterField(FieldsName.ValorIcmsUnitarioED, FieldsDescription.ValorIcmsUnitarioED, DbType.Decimal, 19, 3);
        private TableAdapterField m_BaseIcmsStUnitarioED = new TableAdapterField(FieldsName.BaseIcmsStUnitarioED, FieldsDescription.BaseIcmsStUnitarioED, DbType.Decimal, 19, 3);
        private TableAdapterField m_BaseUnitariaLimiteED = new TableAdapterField(FieldsName.BaseUnitariaLimiteED, FieldsDescription.BaseUnitariaLimiteED, DbType.Decimal, 19, 3);
        private TableAdapterField m_QuantidadeAtribuida = new TableAdapterField(FieldsName.QuantidadeAtribuida, FieldsDescription.QuantidadeAtribuida, DbType.Decimal, 19, 3);
        private TableAdapterField m_ValorUnitarioRessarcimento = new TableAdapterField(FieldsName.ValorUnitarioRessarcimento, FieldsDescription.ValorUnitarioRessarcimento, DbType.Decimal, 19, 3);
        /// <summary>
        /// Both refund amounts use 19 and 2, the same as the other monetary totals in the class.
        /// </summary>
        private TableAdapterField m_ValorRessarcir = new TableAdapterField(FieldsName.ValorRessarcir, FieldsDescription.ValorRessarcir, DbType.Decimal, 19, 2);
        private TableAdapterField m_ValorRessarcirICMS = new TableAdapterField(FieldsName.ValorRessarcirICMS, FieldsDescription.ValorRessarcirICMS, DbType.Decimal, 19, 2);
        /// <summary>
        /// Built with DbType.Decimal and no number pair. ValorRessarciamentoIcmsStCustomizado,
        /// ValorFcpIcmsST, ValorIcmsUnitarioEDCustomizado and ValorUnitarioRessarcimentoCustomizado
        /// share this form, while QuantidadeAtribuidaCustomizado passes 19 and 3.
        /// </summary>
        private TableAdapterField m_ValorRessarciamentoIcmsCustomizado = new TableAdapterField(FieldsName.ValorRessarciamentoIcmsCustomizado, FieldsDescription.ValorRessarciamentoIcmsCustomizado, DbType.Decimal);
        private TableAdapterField m_ValorRessarciamentoIcmsStCustomizado = new TableAdapterField(FieldsName.ValorRessarciamentoIcmsStCustomizado, FieldsDescription.ValorRessarciamentoIcmsStCustomizado, DbType.Decimal);
        /// <summary>
        /// This field and the five after it pass null in the label slot instead of a
        /// FieldsDescription entry. All three Efetivo fields pass 19 and 2.
        /// </summary>
        private TableAdapterField m_BaseICMSEfetivo = new TableAdapterField(FieldsName.BaseICMSEfetivo, null, DbType.Decimal, 19, 2);
        private TableAdapterField m_AliqICMSEfetivo = new TableAdapterField(FieldsName.AliqICMSEfetivo, null, DbType.Decimal, 19, 2);
        private TableAdapterField m_ValorICMSEfetivo = new TableAdapterField(FieldsName.ValorICMSEfetivo, null, DbType.Decimal, 19, 2);
        /// <summary>
        /// The three Medio fields pass 19 and 6, like the first-group unit values, and null for the
        /// label.
        /// </summary>
        private TableAdapterField m_ValorIcmsUnitarioMedio = new TableAdapterField(FieldsName.ValorIcmsUnitarioMedio, null, DbType.Decimal, 19, 6);
        private TableAdapterField m_ValorBaseIcmsStUnitarioMedio = new TableAdapterField(FieldsName.ValorBaseIcmsStUnitarioMedio, null, DbType.Decimal, 19, 6);
        private TableAdapterField m_ValorIcmsStUnitarioMedio = new TableAdapterField(FieldsName.ValorIcmsStUnitarioMedio, null, DbType.Decimal, 19, 6);
        private TableAdapterField m_ValorFcpIcmsST = new TableAdapterField(FieldsName.ValorFcpIcmsST, FieldsDescription.ValorFcpIcmsST, DbType.Decimal);
        private TableAdapterField m_ValorIcmsUnitarioEDCustomizado = new TableAdapterField(FieldsName.ValorIcmsUnitarioEDCustomizado, FieldsDescription.ValorIcmsUnitarioEDCustomizado, DbType.Decimal);
        private TableAdapterField m_ValorUnitarioRessarcimentoCustomizado = new TableAdapterField(FieldsName.ValorUnitarioRessarcimentoCustomizado, FieldsDescription.ValorUnitarioRessarcimentoCustomizado, DbType.Decimal);
        /// <summary>
        /// The only Customizado field with a number pair. It uses 19 and 3, matching
        /// m_QuantidadeAtribuida.
        /// </summary>
        private TableAdapterField m_QuantidadeAtribuidaCustomizado = new TableAdapterField(FieldsName.QuantidadeAtribuidaCustomizado, FieldsDescription.QuantidadeAtribuidaCustomizado, DbType.Decimal, 19, 3);
        #endregion PRIVATE FIELDS

        #region PROPERTIES

        /// <summary>
        /// Each property below reads its own field through the Get method for the type the field
        /// was declared with, and writes by assigning the field's Value. Trace: setting ID to 42
        /// stores 42 in m_ID.Value, and a later get passes that stored value through
        /// m_ID.GetInt32().
        /// </summary>
        public int ID
        {
            get { return this.m_ID.GetInt32(); }
            // The setter does no checking of its own: the int goes straight to Value, and the same
            // holds for every other setter in the class.
            set { this.m_ID.Value = value; }
        }

        public int RessarcimentoStId
        {
            get { return this.m_RessarcimentoStId.GetInt32(); }
            set { this.m_RessarcimentoStId.Value = value; }
        }

        public int EntidadeId
        {
            get { return this.m_EntidadeId.GetInt32(); }
            set { this.m_EntidadeId.Value = value; }
        }

        public int PeriodoId
        {
            get { return this.m_PeriodoId.GetInt32(); }
            set { this.m_PeriodoId.Value = value; }
        }

        public int ObjType
        {
            get { return this.m_ObjType.GetInt32(); }
            set { this.m_ObjType.Value = value; }
        }

        public int DocEntry
        {
            get { return this.m_DocEntry.GetInt32(); }
            set { this.m_DocEntry.Value = value; }
        }

        /// <summary>
        /// Reads through GetDateTime, matching the DbType.DateTime given to m_DataMov.
        /// </summary>
        public DateTime DataMov
        {
            get { return this.m_DataMov.GetDateTime(); }
            set { this.m_DataMov.Value = value; }
        }

        /// <summary>
        /// The length 10 declared for m_Modelo is not checked here. A longer string is assigned to
        /// Value unchanged, and any limit is applied after this class.
        /// </summary>
        public string Modelo
        {
            get { return this.m_Modelo.GetString(); }
            set { this.m_Modelo.Value = value; }
        }

        public string Serie
        {
            get { return this.m_Serie.GetString(); }
            set { this.m_Serie.Value = value; }
        }

        /// <summary>
        /// Typed int, unlike the string Serie property above, because m_Serial is declared Int32.
        /// </summary>
        public int Serial
        {
            get { return this.m_Serial.GetInt32(); }
            set { this.m_Serial.Value = value; }
        }

        public string ChaveAcesso
        {
            get { return this.m_ChaveAcesso.GetString(); }
            set { this.m_ChaveAcesso.Value = value; }
        }

        public string BPCode
        {
            get { return this.m_BPCode.GetString(); }
            set { this.m_BPCode.Value = value; }
        }

        public string BPName
        {
            get { return this.m_BPName.GetString(); }
            set { this.m_BPName.Value = value; }
        }

        public string CNPJ
        {
            get { return this.m_CNPJ.GetString(); }
            set { this.m_CNPJ.Value = value; }
        }

        public string CPF
        {
            get { return this.m_CPF.GetString(); }
            set { this.m_CPF.Value = value; }
        }

        public string SUFRAMA
        {
            get { return this.m_SUFRAMA.GetString(); }
            set { this.m_SUFRAMA.Value = value; }
        }

        public string IE
        {
            get { return this.m_IE.GetString(); }
            set { this.m_IE.Value = value; }
        }

        public string UF
        {
            get { return this.m_UF.GetString(); }
            set { this.m_UF.Value = value; }
        }

        public string Municipio
        {
            get { return this.m_Municipio.GetString(); }
            set { this.m_Municipio.Value = value; }
        }

        public string Endereco
        {
            get { return this.m_Endereco.GetString(); }
            set { this.m_Endereco.Value = value; }
        }

        public string Numero
        {
            get { return this.m_Numero.GetString(); }
            set { this.m_Numero.Value = value; }
        }

        public string Complemento
        {
            get { return this.m_Complemento.GetString(); }
            set { this.m_Complemento.Value = value; }
        }

        public string Bairro
        {
            get { return this.m_Bairro.GetString(); }
            set { this.m_Bairro.Value = value; }
        }

        public string Cep
        {
            get { return this.m_Cep.GetString(); }
            set { this.m_Cep.Value = value; }
        }

        public string Pais
        {
            get { return this.m_Pais.GetString(); }
            set { this.m_Pais.Value = value; }
        }

        public string CodIBGE
        {
            get { return this.m_CodIBGE.GetString(); }
            set { this.m_CodIBGE.Value = value; }
        }

        public int SequencialItem
        {
            get { return this.m_SequencialItem.GetInt32(); }
            set { this.m_SequencialItem.Value = value; }
        }

        public string Item
        {
            get { return this.m_Item.GetString(); }
            set { this.m_Item.Value = value; }
        }

        public string Descricao
        {
            get { return this.m_Descricao.GetString(); }
            set { this.m_Descricao.Value = value; }
        }

        /// <summary>
        /// Declared among the first-group properties to match where m_UnidadeED sits. It reads text
        /// through GetString.
        /// </summary>
        public string UnidadeED
        {
            get { return this.m_UnidadeED.GetString(); }
            set { this.m_UnidadeED.Value = value; }
        }

        /// <summary>
        /// The setter passes the whole decimal. The 19 and 6 given to m_Quantidade are not applied
        /// here, so a value such as 1.2345678 reaches Value with all its digits.
        /// </summary>
        public decimal Quantidade
        {
            get { return this.m_Quantidade.GetDecimal(); }
            set { this.m_Quantidade.Value = value; }
        }

        public decimal ValorUnitario
        {
            get { return this.m_ValorUnitario.GetDecimal(); }
            set { this.m_ValorUnitario.Value = value; }
        }

        public decimal ValorMercadorias
        {
            get { return this.m_ValorMercadorias.GetDecimal(); }
            set { this.m_ValorMercadorias.Value = value; }
        }

        public decimal ValorContabil
        {
            get { return this.m_ValorContabil.GetDecimal(); }
            set { this.m_ValorContabil.Value = value; }
        }

        public string CFOP
        {
            get { return this.m_CFOP.GetString(); }
            set { this.m_CFOP.Value = value; }
        }

        /// <summary>
        /// Reads and writes m_CstICMS, the text field of length 4 that was built with a null label.
        /// </summary>
        public string CstICMS
        {
            get { return this.m_CstICMS.GetString(); }
            set { this.m_CstICMS.Value = value; }
        }

        public decimal BaseIcms
        {
            get { return this.m_BaseIcms.GetDecimal(); }
            set { this.m_BaseIcms.Value = value; }
        }

        public decimal AliqIcms
        {
            get { return this.m_AliqIcms.GetDecimal(); }
            set { this.m_AliqIcms.Value = value; }
        }

        public decimal ValorIcms
        {
            get { return this.m_ValorIcms.GetDecimal(); }
            set { this.m_ValorIcms.Value = value; }
        }

        public decimal BaseIcmsSt
        {
            get { return this.m_BaseIcmsSt.GetDecimal(); }
            set { this.m_BaseIcmsSt.Value = value; }
        }

        public decimal AliqIcmsSt
        {
            get { return this.m_AliqIcmsSt.GetDecimal(); }
            set { this.m_AliqIcmsSt.Value = value; }
        }

        public decimal ValorIcmsSt
        {
            get { return this.m_ValorIcmsSt.GetDecimal(); }
            set { this.m_ValorIcmsSt.Value = value; }
        }

        public decimal BaseIcmsStRetido
        {
            get { return this.m_BaseIcmsStRetido.GetDecimal(); }
            set { this.m_BaseIcmsStRetido.Value = value; }
        }

        public decimal AliqIcmsStRetido
        {
            get { return this.m_AliqIcmsStRetido.GetDecimal(); }
            set { this.m_AliqIcmsStRetido.Value = value; }
        }

        public decimal ValorIcmsStRetido
        {
            get { return this.m_ValorIcmsStRetido.GetDecimal(); }
            set { this.m_ValorIcmsStRetido.Value = value; }
        }

        /// <summary>
        /// Start of the ED properties. Each returns the same C# type as its first-group twin, so
        /// values from the two groups can be compared directly.
        /// </summary>
        public int ObjTypeED
        {
            get { return this.m_ObjTypeED.GetInt32(); }
            set { this.m_ObjTypeED.Value = value; }
        }

        public int DocEntryED
        {
            get { return this.m_DocEntryED.GetInt32(); }
            set { this.m_DocEntryED.Value = value; }
        }

        public DateTime DataMovED
        {
            get { return this.m_DataMovED.GetDateTime(); }
            set { this.m_DataMovED.Value = value; }
        }

        public string ModeloED
        {
            get { return this.m_ModeloED.GetString(); }
            set { this.m_ModeloED.Value = value; }
        }

        public string SerieED
        {
            get { return this.m_SerieED.GetString(); }
            set { this.m_SerieED.Value = value; }
        }

        public int SerialED
        {
            get { return this.m_SerialED.GetInt32(); }
            set { this.m_SerialED.Value = value; }
        }

        public string ChaveAcessoED
        {
            get { return this.m_ChaveAcessoED.GetString(); }
            set { this.m_ChaveAcessoED.Value = value; }
        }

        /// <summary>
        /// Text property over the length-30 field. No first-group property shares this name.
        /// </summary>
        public string ParticipanteED
        {
            get { return this.m_ParticipanteED.GetString(); }
            set { this.m_ParticipanteED.Value = value; }
        }

        public string BPCodeED
        {
            get { return this.m_BPCodeED.GetString(); }
            set { this.m_BPCodeED.Value = value; }
        }

        public string BPNameED
        {
            get { return this.m_BPNameED.GetString(); }
            set { this.m_BPNameED.Value = value; }
        }

        public string CNPJED
        {
            get { return this.m_CNPJED.GetString(); }
            set { this.m_CNPJED.Value = value; }
        }

        public string CPFED
        {
            get { return this.m_CPFED.GetString(); }
            set { this.m_CPFED.Value = value; }
        }

        public string SUFRAMAED
        {
            get { return this.m_SUFRAMAED.GetString(); }
            set { this.m_SUFRAMAED.Value = value; }
        }

        public string IEED
        {
            get { return this.m_IEED.GetString(); }
            set { this.m_IEED.Value = value; }
        }

        public string UFED
        {
            get { return this.m_UFED.GetString(); }
            set { this.m_UFED.Value = value; }
        }

        public string MunicipioED
        {
            get { return this.m_MunicipioED.GetString(); }
            set { this.m_MunicipioED.Value = value; }
        }

        public string EnderecoED
        {
            get { return this.m_EnderecoED.GetString(); }
            set { this.m_EnderecoED.Value = value; }
        }

        public string NumeroED
        {
            get { return this.m_NumeroED.GetString(); }
            set { this.m_NumeroED.Value = value; }
        }

        public string ComplementoED
        {
            get { return this.m_ComplementoED.GetString(); }
            set { this.m_ComplementoED.Value = value; }
        }

        public string BairroED
        {
            get { return this.m_BairroED.GetString(); }
            set { this.m_BairroED.Value = value; }
        }

        public string CepED
        {
            get { return this.m_CepED.GetString(); }
            set { this.m_CepED.Value = value; }
        }

        public string PaisED
        {
            get { return this.m_PaisED.GetString(); }
            set { this.m_PaisED.Value = value; }
        }

        public string CodIBGEED
        {
            get { return this.m_CodIBGEED.GetString(); }
            set { this.m_CodIBGEED.Value = value; }
        }

        public int SequencialItemED
        {
            get { return this.m_SequencialItemED.GetInt32(); }
            set { this.m_SequencialItemED.Value = value; }
        }

        public string ItemED
        {
            get { return this.m_ItemED.GetString(); }
            set { this.m_ItemED.Value = value; }
        }

        public string DescricaoED
        {
            get { return this.m_DescricaoED.GetString(); }
            set { this.m_DescricaoED.Value = value; }
        }

        public decimal QuantidadeED
        {
            get { return this.m_QuantidadeED.GetDecimal(); }
            set { this.m_QuantidadeED.Value = value; }
        }

        public decimal ValorUnitarioED
        {
            get { return this.m_ValorUnitarioED.GetDecimal(); }
            set { this.m_ValorUnitarioED.Value = value; }
        }

        public decimal ValorMercadoriasED
        {
            get { return this.m_ValorMercadoriasED.GetDecimal(); }
            set { this.m_ValorMercadoriasED.Value = value; }
        }

        public decimal ValorContabilED
        {
            get { return this.m_ValorContabilED.GetDecimal(); }
            set { this.m_ValorContabilED.Value = value; }
        }

        public string CFOPED
        {
            get { return this.m_CFOPED.GetString(); }
            set { this.m_CFOPED.Value = value; }
        }

        public decimal BaseIcmsED
        {
            get { return this.m_BaseIcmsED.GetDecimal(); }
            set { this.m_BaseIcmsED.Value = value; }
        }

        public decimal AliqIcmsED
        {
            get { return this.m_AliqIcmsED.GetDecimal(); }
            set { this.m_AliqIcmsED.Value = value; }
        }

        public decimal ValorIcmsED
        {
            get { return this.m_ValorIcmsED.GetDecimal(); }
            set { this.m_ValorIcmsED.Value = value; }
        }

        public decimal BaseIcmsStED
        {
            get { return this.m_BaseIcmsStED.GetDecimal(); }
            set { this.m_BaseIcmsStED.Value = value; }
        }

        public decimal AliqIcmsStED
        {
            get { return this.m_AliqIcmsStED.GetDecimal(); }
            set { this.m_AliqIcmsStED.Value = value; }
        }

        public decimal ValorIcmsStED
        {
            get { return this.m_ValorIcmsStED.GetDecimal(); }
            set { this.m_ValorIcmsStED.Value = value; }
        }

        public decimal MVAStED
        {
            get { return this.m_MVAStED.GetDecimal(); }
            set { this.m_MVAStED.Value = value; }
        }

        /// <summary>
        /// Declared before BaseIcmsUnitarioED, the reverse of the field order. Property order has
        /// no effect here because each property touches only its own field.
        /// </summary>
        public decimal BaseIcmsStUnitarioED
        {
            get { return this.m_BaseIcmsStUnitarioED.GetDecimal(); }
            set { this.m_BaseIcmsStUnitarioED.Value = value; }
        }

        public decimal BaseIcmsUnitarioED
        {
            get { return this.m_BaseIcmsUnitarioED.GetDecimal(); }
            set { this.m_BaseIcmsUnitarioED.Value = value; }
        }

        public decimal ValorIcmsUnitarioED
        {
            get { return this.m_ValorIcmsUnitarioED.GetDecimal(); }
            set { this.m_ValorIcmsUnitarioED.Value = value; }
        }
        public decimal BaseUnitariaLimiteED
        {
            get { return this.m_BaseUnitariaLimiteED.GetDecimal(); }
            set { this.m_BaseUnitariaLimiteED.Value = value; }
        }

        /// <summary>
        /// QuantidadeAtribuidaCustomizado further down reads a separate field with the same 19 and
        /// 3 pair. Setting one leaves the other untouched.
        /// </summary>
        public decimal QuantidadeAtribuida
        {
            get { return this.m_QuantidadeAtribuida.GetDecimal(); }
            set { this.m_QuantidadeAtribuida.Value = value; }
        }

        public decimal ValorUnitarioRessarcimento
        {
            get { return this.m_ValorUnitarioRessarcimento.GetDecimal(); }
            set { this.m_ValorUnitarioRessarcimento.Value = value; }
        }

        /// <summary>
        /// The label ties this property to the ICMS-ST refund amount. ValorRessarcirICMS below
        /// holds the ICMS refund in a separate field.
        /// </summary>
        public decimal ValorRessarcir
        {
            get { return this.m_ValorRessarcir.GetDecimal(); }
            set { this.m_ValorRessarcir.Value = value; }
        }

        /// <summary>
        /// Backed by m_ValorRessarcirICMS, which uses 19 and 2 and the label "Valor Ressarcimento
        /// ICMS".
        /// </summary>
        public decimal ValorRessarcirICMS
        {
            get { return this.m_ValorRessarcirICMS.GetDecimal(); }
            set { this.m_ValorRessarcirICMS.Value = value; }
        }

        /// <summary>
        /// The three Efetivo properties read fields that were given null labels. Their values
        /// round-trip through GetDecimal like any other decimal column.
        /// </summary>
        public decimal BaseICMSEfetivo
        {
            get { return this.m_BaseICMSEfetivo.GetDecimal(); }
            set { this.m_BaseICMSEfetivo.Value = value; }
        }

        public decimal AliqICMSEfetivo
        {
            get { return this.m_AliqICMSEfetivo.GetDecimal(); }
            set { this.m_AliqICMSEfetivo.Value = value; }
        }

        public decimal ValorICMSEfetivo
        {
            get { return this.m_ValorICMSEfetivo.GetDecimal(); }
            set { this.m_ValorICMSEfetivo.Value = value; }
        }

        /// <summary>
        /// The Medio properties wrap fields declared with 19 and 6 and null labels.
        /// </summary>
        public decimal ValorIcmsUnitarioMedio
        {
            get { return this.m_ValorIcmsUnitarioMedio.GetDecimal(); }
            set { this.m_ValorIcmsUnitarioMedio.Value = value; }
        }

        public decimal ValorBaseIcmsStUnitarioMedio
        {
            get { return this.m_ValorBaseIcmsStUnitarioMedio.GetDecimal(); }
            set { this.m_ValorBaseIcmsStUnitarioMedio.Value = value; }
        }

        public decimal ValorIcmsStUnitarioMedio
        {
            get { return this.m_ValorIcmsStUnitarioMedio.GetDecimal(); }
            set { this.m_ValorIcmsStUnitarioMedio.Value = value; }
        }

        /// <summary>
        /// Backed by a decimal field declared without a number pair. The closing brace of the
        /// setter sits on the same line with no space, which has no effect.
        /// </summary>
        public decimal ValorFcpIcmsST
        {
            get { return this.m_ValorFcpIcmsST.GetDecimal(); }
            set { this.m_ValorFcpIcmsST.Value = value;}
        }

        /// <summary>
        /// The ICMS and ICMS-ST Customizado properties are independent of ValorRessarcirICMS and
        /// ValorRessarcir. Writing one pair does not update the other.
        /// </summary>
        public decimal ValorRessarciamentoIcmsCustomizado
        {
            get { return this.m_ValorRessarciamentoIcmsCustomizado.GetDecimal(); }
            set { this.m_ValorRessarciamentoIcmsCustomizado.Value = value; }
        }

        public decimal ValorRessarciamentoIcmsStCustomizado
        {
            get { return this.m_ValorRessarciamentoIcmsStCustomizado.GetDecimal(); }
            set { this.m_ValorRessarciamentoIcmsStCustomizado.Value = value; }
        }
        /// <summary>
        /// Kept separate from ValorIcmsUnitarioED above. That field uses 19 and 3, while this one
        /// is a decimal field with no number pair.
        /// </summary>
        public decimal ValorIcmsUnitarioEDCustomizado
        {
            get { return this.m_ValorIcmsUnitarioEDCustomizado.GetDecimal(); }
            set { this.m_ValorIcmsUnitarioEDCustomizado.Value = value; }
        }

        public decimal ValorUnitarioRessarcimentoCustomizado
        {
            get { return this.m_ValorUnitarioRessarcimentoCustomizado.GetDecimal(); }
            set { this.m_ValorUnitarioRessarcimentoCustomizado.Value = value; }
        }

        /// <summary>
        /// Last property in the class. It reads and writes only m_QuantidadeAtribuidaCustomizado,
        /// so QuantidadeAtribuida keeps its own value.
        /// </summary>
        public decimal QuantidadeAtribuidaCustomizado
        {
            get { return this.m_QuantidadeAtribuidaCustomizado.GetDecimal(); }
            set { this.m_QuantidadeAtribuidaCustomizado.Value = value; }
        }
        #endregion PROPERTIES
    }
}
