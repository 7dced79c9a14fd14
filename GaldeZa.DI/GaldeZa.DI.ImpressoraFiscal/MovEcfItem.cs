/*
 * Models one row of the MovEcfItem table as a TableAdapter subclass. The class has four parts:
 * column-name constants, display labels, one private TableAdapterField per column, and a typed
 * property for each field. Each TableAdapterField pairs a FieldsName string with its
 * FieldsDescription label, plus either a DbType or a numeric argument. Each property reads its
 * value through the matching GetInt32, GetDecimal, GetString, GetDateTime or GetBoolean call and
 * writes it by assigning the field's Value. Adding or changing a column means editing FieldsName,
 * FieldsDescription, the field initializer and the property together, since no part is derived
 * from another.
 */
using System;
using System.Data;

using Obberel.DI;
using Obberel.Framework.Comum;

namespace GaldeZa.DI.ImpressoraFiscal
{
    /// <summary>
    /// Adds only column metadata and pass-through accessors to TableAdapter. The default
    /// constructor passes the base the table name and false. Any behaviour beyond holding and
    /// returning field values, such as CopyBy in the copy constructor, comes from the base class.
    /// </summary>
    public class MovEcfItem : TableAdapter
    {
        /// <summary>
        /// Holds only a static member, so an instance of this struct carries no data and the struct
        /// serves purely as a named group for the table name. Because the member is static readonly
        /// rather than const, other assemblies read the string at run time instead of compiling in
        /// their own copy.
        /// </summary>
        public struct Definition
        {
            /// <summary>
            /// Passed to the base constructor by MovEcfItem(), and the copy constructor reaches it
            /// through this(). Changing the string therefore changes the table name for every
            /// instance built through either constructor.
            /// </summary>
            public static readonly string TableName = "MovEcfItem";
        }

        /// <summary>
        /// Column-name strings, each passed as the first argument of one TableAdapterField
        /// initializer below. Name, field and property share an identifier: FieldsName.Quantidade
        /// is "Quantidade", used by m_Quantidade and exposed as Quantidade. Renaming a constant's
        /// identifier leaves the stored string untouched. Editing the string changes the column
        /// name the field is created with, even though the property keeps its name.
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// Id is the only name whose field uses the longer constructor form, with DbType.Int32,
            /// 11, 0, true, true after the name and label. Every other field gets three arguments.
            /// </summary>
            public static readonly string Id = "Id";
            public static readonly string MovEcfId = "MovEcfId";
            public static readonly string CupomFiscal = "CupomFiscal";
            public static readonly string ItemCode = "ItemCode";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string DataEmissao = "DataEmissao";
            public static readonly string PrecoItem = "PrecoItem";
            public static readonly string Unidade = "Unidade";
            public static readonly string CstIcms = "CstIcms";
            public static readonly string Cfop = "Cfop";
            public static readonly string CodigoImposto = "CodigoImposto";
            public static readonly string AliqIcms = "AliqIcms";
            public static readonly string AliqPis = "AliqPis";
            public static readonly string ValorPis = "ValorPis";
            public static readonly string AliqCofins = "AliqCofins";
            public static readonly string ValorCofins = "ValorCofins";
            public static readonly string BaseIcms = "BaseIcms";
            public static readonly string ValorIcms = "ValorIcms";
            /// <summary>
            /// ValorIcmsOriginal and ValorIcmsDiferenca are separate columns next to ValorIcms.
            /// Nothing in this class derives the difference from the other two, so whoever sets
            /// them must keep the three values consistent.
            /// </summary>
            public static readonly string ValorIcmsOriginal = "ValorIcmsOriginal";
            public static readonly string ValorIcmsDiferenca = "ValorIcmsDiferenca";
            public static readonly string Modelo = "Modelo";
            public static readonly string Situacao = "Situacao";
            public static readonly string CpfCnpj = "CpfCnpj";
            public static readonly string Nome = "Nome";
            public static readonly string ValorDesconto = "ValorDesconto";
            public static readonly string ValorIcmsSt = "ValorIcmsSt";
            public static readonly string ValorAcrescimos = "ValorAcrescimos";
            /// <summary>
            /// Isento and Substituicao are the only boolean columns. Their fields use
            /// DbType.Boolean and their properties read through GetBoolean.
            /// </summary>
            public static readonly string Isento = "Isento";
            public static readonly string Substituicao = "Substituicao";
            public static readonly string ObjTypeId = "ObjTypeId";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string CstCofins = "CstCofins";
            public static readonly string CstPis = "CstPis";
            /// <summary>
            /// CodigoTotalizador and ChaveAcesso are plain strings here. No format is checked on
            /// the way in or out beyond what TableAdapterField itself does.
            /// </summary>
            public static readonly string CodigoTotalizador = "CodigoTotalizador";
            public static readonly string ChaveAcesso = "ChaveAcesso";
            public static readonly string Incoterms = "Incoterms";
            public static readonly string Serie = "Serie";
            public static readonly string ContaContabil = "ContaContabil";
            public static readonly string BasePis = "BasePis";
            public static readonly string BaseCofins = "BaseCofins";
            public static readonly string ValorBcEfet = "ValorBcEfet";
            public static readonly string RedBcEfet = "RedBcEfet";
            public static readonly string AliquotaIcmsEfet = "AliquotaIcmsEfet";
            public static readonly string ValorIcmsEfet = "ValorIcmsEfet";
            public static readonly string AliquotaIcmsFcp = "AliquotaIcmsFcp";
            public static readonly string ValorIcmsFcp = "ValorIcmsFcp";
            /// <summary>
            /// ItemCodeArquivo is a column distinct from ItemCode, with its own field and property.
            /// Setting one leaves the other as it was.
            /// </summary>
            public static readonly string ItemCodeArquivo = "ItemCodeArquivo";
            public static readonly string BaseIcmsPresumido = "BaseIcmsPresumido";
            public static readonly string AliqIcmsPresumido = "AliqIcmsPresumido";
            public static readonly string ValorIcmsPresumido = "ValorIcmsPresumido";
            public static readonly string ValorAbatimento = "ValorAbatimento";
            /// <summary>
            /// CST is a separate column from CstIcms, CstPis and CstCofins, and a separate field
            /// from CSTReg. Assigning any one of them changes only its own field.
            /// </summary>
            public static readonly string CST = "CST";
            public static readonly string CclasstribReg = "CclasstribReg";
            public static readonly string BaseCBS = "BaseCBS";
            public static readonly string AliqCBS = "AliqCBS";
            public static readonly string ValorCBS = "ValorCBS";
            public static readonly string BaseIbsUF = "BaseIbsUF";
            public static readonly string AliqIbsUF = "AliqIbsUF";
            public static readonly string ValorIbsUF = "ValorIbsUF";
            public static readonly string BaseIbsMun = "BaseIbsMun";
            public static readonly string AliqIbsMun = "AliqIbsMun";
            public static readonly string ValorIbsMun = "ValorIbsMun";
            public static readonly string BaseIS = "BaseIS";
            public static readonly string AliqIS = "AliqIS";
            public static readonly string ValorIS = "ValorIS";
            /// <summary>
            /// Cclasstrib is listed after the IS group here but earlier in FieldsDescription and
            /// among the fields. Members are always referenced by identifier, so the order within
            /// these structs has no effect in this class.
            /// </summary>
            public static readonly string Cclasstrib = "Cclasstrib";
            public static readonly string pRedAliqIBSUF = "pRedAliqIBSUF";
            public static readonly string pAliqEfetIBSUF = "pAliqEfetIBSUF";
            public static readonly string pRedAliqIBSMun = "pRedAliqIBSMun";
            public static readonly string pAliqEfetIBSMun = "pAliqEfetIBSMun";
            public static readonly string pRedAliqCBS = "pRedAliqCBS";
            public static readonly string pAliqEfetCBS = "pAliqEfetCBS";
            /// <summary>
            /// The Reg block pairs a CSTReg code and a CclasstribReg code with pAliqEfetReg and
            /// vTribReg values for three groups: IBSUF, IBSMun and CBS. Each is an independent
            /// decimal column.
            /// </summary>
            public static readonly string CSTReg = "CSTReg";
            public static readonly string pAliqEfetRegIBSUF = "pAliqEfetRegIBSUF";
            public static readonly string vTribRegIBSUF = "vTribRegIBSUF";
            public static readonly string pAliqEfetRegIBSMun = "pAliqEfetRegIBSMun";
            public static readonly string vTribRegIBSMun = "vTribRegIBSMun";
            public static readonly string pAliqEfetRegCBS = "pAliqEfetRegCBS";
            public static readonly string vTribRegCBS = "vTribRegCBS";
            /// <summary>
            /// The pDif and vDif names come in pairs for IBSUF, IBSMun and CBS. Nothing in this
            /// class computes a vDif value from its pDif partner or from any base value.
            /// </summary>
            public static readonly string pDifIBSUF = "pDifIBSUF";
            public static readonly string vDifIBSUF = "vDifIBSUF";
            public static readonly string pDifIBSMun = "pDifIBSMun";
            public static readonly string vDifIBSMun = "vDifIBSMun";
            public static readonly string pDifCBS = "pDifCBS";
            public static readonly string vDifCBS = "vDifCBS";
        
        }

        /// <summary>
        /// Display labels matched to the names above. The matching happens only where a field
        /// initializer passes both FieldsName.X and FieldsDescription.X, not through any automatic
        /// lookup by identifier. Several labels repeat the name verbatim, such as MovEcfId and
        /// ValorDesconto. Others are Portuguese text with accented characters, such as Data de
        /// Emissão and Conta Contábil, so the file's encoding must preserve those characters.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string MovEcfId = "MovEcfId";
            /// <summary>
            /// The label text can differ from the column name. CupomFiscal shows as Documento
            /// Fiscal and PrecoItem as Valor dos Produtos, so searching labels by column name will
            /// not find them.
            /// </summary>
            public static readonly string CupomFiscal = "Documento Fiscal";
            public static readonly string ItemCode = "Item";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string DataEmissao = "Data de Emissão";
            public static readonly string PrecoItem = "Valor dos Produtos";
            public static readonly string Unidade = "Unidade";
            public static readonly string CstIcms = "Cst Icms";
            public static readonly string Cfop = "Cfop";
            public static readonly string CodigoImposto = "Código de Imposto";
            public static readonly string AliqIcms = "Aliquota do Icms";
            public static readonly string AliqPis = "Aliquota do Pis";
            public static readonly string ValorPis = "Valor do Pis";
            public static readonly string AliqCofins = "Aliquota do Cofins";
            public static readonly string ValorCofins = "Valor do Cofins";
            public static readonly string BaseIcms = "Base de Icms";
            public static readonly string ValorIcms = "Valor do Icms";
            public static readonly string ValorIcmsOriginal = "Valor Icms Original";
            public static readonly string ValorIcmsDiferenca = "Valor Icms Diferenca";
            public static readonly string Modelo = "Modelo";
            public static readonly string Situacao = "Situacao";
            public static readonly string CpfCnpj = "Cpf/Cnpj";
            public static readonly string Nome = "Nome";
            public static readonly string ValorDesconto = "ValorDesconto";
            public static readonly string ValorIsento = "ValorIsento";
            public static readonly string ValorIcmsSt = "ValorIcmsSt";
            public static readonly string ValorAcrescimos = "ValorAcrescimos";
            public static readonly string Isento = "Isento";
            public static readonly string Substituicao = "Substituicao";
            /// <summary>
            /// ObjTypeId and DocEntry keep integer columns but carry the labels Tipo de Documento
            /// and Nº Documento. Both fields are DbType.Int32.
            /// </summary>
            public static readonly string ObjTypeId = "Tipo de Documento";
            public static readonly string DocEntry = "Nº Documento";
            public static readonly string CstCofins = "Cst Cofins";
            public static readonly string CstPis = "Cst Pis";
            public static readonly string CodigoTotalizador = "Código Totalizador";
            public static readonly string ChaveAcesso = "Chave de Acesso";
            public static readonly string Incoterms = "Incoterms";
            public static readonly string Serie = "Serie";
            public static readonly string ContaContabil = "Conta Contábil";
            public static readonly string BasePis = "Base de Pis";
            public static readonly string BaseCofins = "Base de Cofins";
            /// <summary>
            /// The Efet labels spell the columns out in Portuguese words, while the pRed,
            /// pAliqEfet, pDif and vDif labels further down keep the abbreviations and only insert
            /// spaces.
            /// </summary>
            public static readonly string ValorBcEfet = "Base de Calculo ICMS Efetivo";
            public static readonly string RedBcEfet = "Redução ICMS Efetivo";
            public static readonly string AliquotaIcmsEfet = "Alíquota ICMS Efetivo";
            public static readonly string ValorIcmsEfet = "Valor Icms Efetivo";
            public static readonly string AliquotaIcmsFcp = "Alíquota ICMS FCP";
            public static readonly string ValorIcmsFcp = "Valor ICMS FCP";
            public static readonly string ItemCodeArquivo = "Item do Arquivo";
            public static readonly string BaseIcmsPresumido = "Base ICMS Presumido";
            public static readonly string AliqIcmsPresumido = "Alíq. ICMS Presumido";
            public static readonly string ValorIcmsPresumido = "Valor ICMS Presumido";
            public static readonly string ValorAbatimento = "Valor Abatimento";
            public static readonly string CST = "CST";
            /// <summary>
            /// Cclasstrib and CclasstribReg differ only by the Reg suffix, in both name and label,
            /// and each is given 20 in its field initializer.
            /// </summary>
            public static readonly string Cclasstrib = "Cód Classif Trib";
            public static readonly string BaseCBS = "Base CBS";
            public static readonly string AliqCBS = "Aliq CBS";
            public static readonly string ValorCBS = "Valor CBS";
            public static readonly string BaseIbsUF = "Base IBS UF";
            public static readonly string AliqIbsUF = "Aliq IBS UF";
            public static readonly string ValorIbsUF = "Valor IBS UF";
            public static readonly string BaseIbsMun = "Base IBS Município";
            public static readonly string AliqIbsMun = "Aliq IBS Município";
            public static readonly string ValorIbsMun = "Valor IBS Município";
            public static readonly string BaseIS = "Base IS";
            public static readonly string AliqIS = "Aliq IS";
            public static readonly string ValorIS = "Valor IS";
            public static readonly string pRedAliqIBSUF = "pRed Aliq IBS UF";
            public static readonly string pAliqEfetIBSUF = "pAliq Efet IBS UF";
            public static readonly string pRedAliqIBSMun = "pRed Aliq IBS Mun";
            public static readonly string pAliqEfetIBSMun = "pAliq Efet IBS Mun";
            public static readonly string pRedAliqCBS = "pRed Aliq CBS";
            public static readonly string pAliqEfetCBS = "pAliq Efet CBS";
            public static readonly string CSTReg = "CST Reg";
            public static readonly string CclasstribReg = "Cód Classif Trib Reg";
            public static readonly string pAliqEfetRegIBSUF = "pAliq Efet Reg IBS UF";
            public static readonly string vTribRegIBSUF = "vTrib Reg IBS UF";
            public static readonly string pAliqEfetRegIBSMun = "pAliq Efet Reg IBS Mun";
            public static readonly string vTribRegIBSMun = "vTrib Reg IBS Mun";
            public static readonly string pAliqEfetRegCBS = "pAliq Efet Reg CBS";
            public static readonly string vTribRegCBS = "vTrib Reg CBS";
            public static readonly string pDifIBSUF = "pDif IBS UF";
            public static readonly string vDifIBSUF = "vDif IBS UF";
            public static readonly string pDifIBSMun = "pDif IBS Mun";
            public static readonly string vDifIBSMun = "vDif IBS Mun";
            public static readonly string pDifCBS = "pDif CBS";
            public static readonly string vDifCBS = "vDif CBS";
        
        }

        /// <summary>
        /// Only this field uses the five-argument constructor. TableAdapterField interprets 11, 0,
        /// true and true, so editing them alters what the base receives for Id without any change
        /// to the Id property or its int type.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Integer, decimal, date and boolean columns use the three-argument form ending in a
        /// DbType. The property below reads with the Get method for the same kind of value, as
        /// DbType.Int32 pairs with GetInt32 here. Changing a DbType means changing the property's
        /// getter and type as well.
        /// </summary>
        private readonly TableAdapterField m_MovEcfId = new TableAdapterField(FieldsName.MovEcfId, FieldsDescription.MovEcfId, DbType.Int32);
        private readonly TableAdapterField m_CupomFiscal = new TableAdapterField(FieldsName.CupomFiscal, FieldsDescription.CupomFiscal, DbType.Int32);
        /// <summary>
        /// String columns use the overload whose third argument is a number instead of a DbType.
        /// ItemCode passes 40, the same number given to m_ItemCodeArquivo.
        /// </summary>
        private readonly TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, FieldsDescription.ItemCode, 40);
        private readonly TableAdapterField m_Quantidade = new TableAdapterField(FieldsName.Quantidade, FieldsDescription.Quantidade, DbType.Decimal);
        /// <summary>
        /// DataEmissao is the only date column. The field is declared with DbType.Date, and the
        /// property exposes it as DateTime through GetDateTime.
        /// </summary>
        private readonly TableAdapterField m_DataEmissao = new TableAdapterField(FieldsName.DataEmissao, FieldsDescription.DataEmissao, DbType.Date);
        private readonly TableAdapterField m_PrecoItem = new TableAdapterField(FieldsName.PrecoItem, FieldsDescription.PrecoItem, DbType.Decimal);
        private readonly TableAdapterField m_Unidade = new TableAdapterField(FieldsName.Unidade, FieldsDescription.Unidade, 6);
        /// <summary>
        /// From here the declaration order stops following FieldsName. AliqIcms precedes BaseIcms,
        /// CstIcms follows the ICMS values, and BasePis is declared far below. Fields are always
        /// reached by identifier, so this order has no effect in this class.
        /// </summary>
        private readonly TableAdapterField m_AliqIcms = new TableAdapterField(FieldsName.AliqIcms, FieldsDescription.AliqIcms, DbType.Decimal);
        private readonly TableAdapterField m_BaseIcms = new TableAdapterField(FieldsName.BaseIcms, FieldsDescription.BaseIcms, DbType.Decimal);
        private readonly TableAdapterField m_ValorIcms = new TableAdapterField(FieldsName.ValorIcms, FieldsDescription.ValorIcms, DbType.Decimal);
        private readonly TableAdapterField m_ValorIcmsOriginal = new TableAdapterField(FieldsName.ValorIcmsOriginal, FieldsDescription.ValorIcmsOriginal, DbType.Decimal);
        private readonly TableAdapterField m_ValorIcmsDiferenca = new TableAdapterField(FieldsName.ValorIcmsDiferenca, FieldsDescription.ValorIcmsDiferenca, DbType.Decimal);
        /// <summary>
        /// Numeric arguments passed to the string fields include 6 for Unidade and CstIcms, 30 for
        /// CodigoImposto and 4 for Cfop, CstPis and CstCofins.
        /// </summary>
        private readonly TableAdapterField m_CstIcms = new TableAdapterField(FieldsName.CstIcms, FieldsDescription.CstIcms, 6);
        private readonly TableAdapterField m_CodigoImposto = new TableAdapterField(FieldsName.CodigoImposto, FieldsDescription.CodigoImposto, 30);
        private readonly TableAdapterField m_Cfop = new TableAdapterField(FieldsName.Cfop, FieldsDescription.Cfop, 4);
        private readonly TableAdapterField m_AliqPis = new TableAdapterField(FieldsName.AliqPis, FieldsDescription.AliqPis, DbType.Decimal);
        private readonly TableAdapterField m_ValorPis = new TableAdapterField(FieldsName.ValorPis, FieldsDescription.ValorPis, DbType.Decimal);
        private readonly TableAdapterField m_CstPis = new TableAdapterField(FieldsName.CstPis, FieldsDescription.CstPis, 4);
        private readonly TableAdapterField m_AliqCofins = new TableAdapterField(FieldsName.AliqCofins, FieldsDescription.AliqCofins, DbType.Decimal);
        private readonly TableAdapterField m_ValorCofins = new TableAdapterField(FieldsName.ValorCofins, FieldsDescription.ValorCofins, DbType.Decimal);
        private readonly TableAdapterField m_CstCofins = new TableAdapterField(FieldsName.CstCofins, FieldsDescription.CstCofins, 4);
        /// <summary>
        /// Modelo gets 3, Situacao 2, CpfCnpj 14 and Nome 60. The properties hand strings to Value
        /// without trimming, padding or checking them against these numbers.
        /// </summary>
        private readonly TableAdapterField m_Modelo = new TableAdapterField(FieldsName.Modelo, FieldsDescription.Modelo, 3);
        private readonly TableAdapterField m_Situacao = new TableAdapterField(FieldsName.Situacao, FieldsDescription.Situacao, 2);
        private readonly TableAdapterField m_CpfCnpj = new TableAdapterField(FieldsName.CpfCnpj, FieldsDescription.CpfCnpj, 14);
        private readonly TableAdapterField m_Nome = new TableAdapterField(FieldsName.Nome, FieldsDescription.Nome, 60);
        private readonly TableAdapterField m_ValorDesconto = new TableAdapterField(FieldsName.ValorDesconto, FieldsDescription.ValorDesconto, DbType.Decimal);
        private readonly TableAdapterField m_ValorIcmsSt = new TableAdapterField(FieldsName.ValorIcmsSt, FieldsDescription.ValorIcmsSt, DbType.Decimal);
        private readonly TableAdapterField m_ValorAcrescimos = new TableAdapterField(FieldsName.ValorAcrescimos, FieldsDescription.ValorAcrescimos, DbType.Decimal);
        /// <summary>
        /// Boolean columns declared with DbType.Boolean and read through GetBoolean by Isento and
        /// Substituicao.
        /// </summary>
        private readonly TableAdapterField m_Isento = new TableAdapterField(FieldsName.Isento, FieldsDescription.Isento, DbType.Boolean);
        private readonly TableAdapterField m_Substituicao = new TableAdapterField(FieldsName.Substituicao, FieldsDescription.Substituicao, DbType.Boolean);
        private readonly TableAdapterField m_ObjTypeId = new TableAdapterField(FieldsName.ObjTypeId, FieldsDescription.ObjTypeId, DbType.Int32);
        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        private readonly TableAdapterField m_CodigoTotalizador = new TableAdapterField(FieldsName.CodigoTotalizador, FieldsDescription.CodigoTotalizador, 50);
        /// <summary>
        /// ChaveAcesso receives 400, the largest number given to any string field here. Incoterms
        /// gets 12, Serie 10, and CodigoTotalizador and ContaContabil 50 each.
        /// </summary>
        private readonly TableAdapterField m_ChaveAcesso = new TableAdapterField(FieldsName.ChaveAcesso, FieldsDescription.ChaveAcesso, 400);
        private readonly TableAdapterField m_Incoterms = new TableAdapterField(FieldsName.Incoterms, FieldsDescription.Incoterms, 12);
        private readonly TableAdapterField m_Serie = new TableAdapterField(FieldsName.Serie, FieldsDescription.Serie, 10);
        private readonly TableAdapterField m_ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 50);
        private readonly TableAdapterField m_BasePis = new TableAdapterField(FieldsName.BasePis, FieldsDescription.BasePis, DbType.Decimal);
        private readonly TableAdapterField m_BaseCofins = new TableAdapterField(FieldsName.BaseCofins, FieldsDescription.BaseCofins, DbType.Decimal);
        /// <summary>
        /// The four Efet decimals and the two Fcp decimals are independent columns. ValorIcmsEfet
        /// is not derived from ValorBcEfet, RedBcEfet or AliquotaIcmsEfet here.
        /// </summary>
        private readonly TableAdapterField m_ValorBcEfet = new TableAdapterField(FieldsName.ValorBcEfet, FieldsDescription.ValorBcEfet, DbType.Decimal);
        private readonly TableAdapterField m_RedBcEfet = new TableAdapterField(FieldsName.RedBcEfet, FieldsDescription.RedBcEfet, DbType.Decimal);
        private readonly TableAdapterField m_AliquotaIcmsEfet = new TableAdapterField(FieldsName.AliquotaIcmsEfet, FieldsDescription.AliquotaIcmsEfet, DbType.Decimal);
        private readonly TableAdapterField m_ValorIcmsEfet = new TableAdapterField(FieldsName.ValorIcmsEfet, FieldsDescription.ValorIcmsEfet, DbType.Decimal);
        private readonly TableAdapterField m_AliquotaIcmsFcp = new TableAdapterField(FieldsName.AliquotaIcmsFcp, FieldsDescription.AliquotaIcmsFcp, DbType.Decimal);
        private readonly TableAdapterField m_ValorIcmsFcp = new TableAdapterField(FieldsName.ValorIcmsFcp, FieldsDescription.ValorIcmsFcp, DbType.Decimal);
        private readonly TableAdapterField m_ItemCodeArquivo = new TableAdapterField(FieldsName.ItemCodeArquivo, FieldsDescription.ItemCodeArquivo, 40);
        /// <summary>
        /// BaseIcmsPresumido, AliqIcmsPresumido and ValorIcmsPresumido are stored separately.
        /// Setting the base and rate leaves the value at whatever was last assigned to it.
        /// </summary>
        private readonly TableAdapterField m_BaseIcmsPresumido = new TableAdapterField(FieldsName.BaseIcmsPresumido, FieldsDescription.BaseIcmsPresumido, DbType.Decimal);
        private readonly TableAdapterField m_AliqIcmsPresumido = new TableAdapterField(FieldsName.AliqIcmsPresumido, FieldsDescription.AliqIcmsPresumido, DbType.Decimal);
        private readonly TableAdapterField m_ValorIcmsPresumido = new TableAdapterField(FieldsName.ValorIcmsPresumido, FieldsDescription.ValorIcmsPresumido, DbType.Decimal);
        private readonly TableAdapterField m_ValorAbatimento = new TableAdapterField(FieldsName.ValorAbatimento, FieldsDescription.ValorAbatimento, DbType.Decimal);
        /// <summary>
        /// CST and Cclasstrib both pass 20, as do CSTReg and CclasstribReg below.
        /// </summary>
        private readonly TableAdapterField m_CST = new TableAdapterField(FieldsName.CST, FieldsDescription.CST, 20);
        private readonly TableAdapterField m_Cclasstrib = new TableAdapterField(FieldsName.Cclasstrib, FieldsDescription.Cclasstrib, 20);
        /// <summary>
        /// The CBS, IBSUF and IBSMun fields are declared in the order Base, Aliq, pRedAliq,
        /// pAliqEfet, pDif, vDif, Valor. Each is its own DbType.Decimal column with no relation
        /// enforced between them.
        /// </summary>
        private readonly TableAdapterField m_BaseCBS = new TableAdapterField(FieldsName.BaseCBS, FieldsDescription.BaseCBS, DbType.Decimal);
        private readonly TableAdapterField m_AliqCBS = new TableAdapterField(FieldsName.AliqCBS, FieldsDescription.AliqCBS, DbType.Decimal);
        private readonly TableAdapterField m_pRedAliqCBS = new TableAdapterField(FieldsName.pRedAliqCBS, FieldsDescription.pRedAliqCBS, DbType.Decimal);
        private readonly TableAdapterField m_pAliqEfetCBS = new TableAdapterField(FieldsName.pAliqEfetCBS, FieldsDescription.pAliqEfetCBS, DbType.Decimal);
        private readonly TableAdapterField m_pDifCBS = new TableAdapterField(FieldsName.pDifCBS, FieldsDescription.pDifCBS, DbType.Decimal);
        private readonly TableAdapterField m_vDifCBS = new TableAdapterField(FieldsName.vDifCBS, FieldsDescription.vDifCBS, DbType.Decimal);
        private readonly TableAdapterField m_ValorCBS = new TableAdapterField(FieldsName.ValorCBS, FieldsDescription.ValorCBS, DbType.Decimal);
        private readonly TableAdapterField m_BaseIbsUF = new TableAdapterField(FieldsName.BaseIbsUF, FieldsDescription.BaseIbsUF, DbType.Decimal);
        private readonly TableAdapterField m_AliqIbsUF = new TableAdapterField(FieldsName.AliqIbsUF, FieldsDescription.AliqIbsUF, DbType.Decimal);
        private readonly TableAdapterField m_pRedAliqIBSUF = new TableAdapterField(FieldsName.pRedAliqIBSUF, FieldsDescription.pRedAliqIBSUF, DbType.Decimal);
        private readonly TableAdapterField m_pAliqEfetIBSUF = new TableAdapterField(FieldsName.pAliqEfetIBSUF, FieldsDescription.pAliqEfetIBSUF, DbType.Decimal);
        private readonly TableAdapterField m_pDifIBSUF = new TableAdapterField(FieldsName.pDifIBSUF, FieldsDescription.pDifIBSUF, DbType.Decimal);
        private readonly TableAdapterField m_vDifIBSUF = new TableAdapterField(FieldsName.vDifIBSUF, FieldsDescription.vDifIBSUF, DbType.Decimal);
        private readonly TableAdapterField m_ValorIbsUF = new TableAdapterField(FieldsName.ValorIbsUF, FieldsDescription.ValorIbsUF, DbType.Decimal);
        private readonly TableAdapterField m_BaseIbsMun = new TableAdapterField(FieldsName.BaseIbsMun, FieldsDescription.BaseIbsMun, DbType.Decimal);
        private readonly TableAdapterField m_AliqIbsMun = new TableAdapterField(FieldsName.AliqIbsMun, FieldsDescription.AliqIbsMun, DbType.Decimal);
        private readonly TableAdapterField m_pRedAliqIBSMun = new TableAdapterField(FieldsName.pRedAliqIBSMun, FieldsDescription.pRedAliqIBSMun, DbType.Decimal);
        private readonly TableAdapterField m_pAliqEfetIBSMun = new TableAdapterField(FieldsName.pAliqEfetIBSMun, FieldsDescription.pAliqEfetIBSMun, DbType.Decimal);
        private readonly TableAdapterField m_pDifIBSMun = new TableAdapterField(FieldsName.pDifIBSMun, FieldsDescription.pDifIBSMun, DbType.Decimal);
        private readonly TableAdapterField m_vDifIBSMun = new TableAdapterField(FieldsName.vDifIBSMun, FieldsDescription.vDifIBSMun, DbType.Decimal);
        private readonly TableAdapterField m_ValorIbsMun = new TableAdapterField(FieldsName.ValorIbsMun, FieldsDescription.ValorIbsMun, DbType.Decimal);
        /// <summary>
        /// The IS group has only Base, Aliq and Valor. It has no pRedAliq, pAliqEfet, pDif or vDif
        /// field, unlike the three groups above.
        /// </summary>
        private readonly TableAdapterField m_BaseIS = new TableAdapterField(FieldsName.BaseIS, FieldsDescription.BaseIS, DbType.Decimal);
        private readonly TableAdapterField m_AliqIS = new TableAdapterField(FieldsName.AliqIS, FieldsDescription.AliqIS, DbType.Decimal);
        private readonly TableAdapterField m_ValorIS = new TableAdapterField(FieldsName.ValorIS, FieldsDescription.ValorIS, DbType.Decimal);
        private readonly TableAdapterField m_CSTReg = new TableAdapterField(FieldsName.CSTReg, FieldsDescription.CSTReg, 20);
        private readonly TableAdapterField m_CclasstribReg = new TableAdapterField(FieldsName.CclasstribReg, FieldsDescription.CclasstribReg, 20);
        /// <summary>
        /// The Reg decimals pair a pAliqEfetReg value with a vTribReg value for IBSUF, IBSMun and
        /// CBS. Like the rest, they are stored as given.
        /// </summary>
        private readonly TableAdapterField m_pAliqEfetRegIBSUF = new TableAdapterField(FieldsName.pAliqEfetRegIBSUF, FieldsDescription.pAliqEfetRegIBSUF, DbType.Decimal);
        private readonly TableAdapterField m_vTribRegIBSUF = new TableAdapterField(FieldsName.vTribRegIBSUF, FieldsDescription.vTribRegIBSUF, DbType.Decimal);
        private readonly TableAdapterField m_pAliqEfetRegIBSMun = new TableAdapterField(FieldsName.pAliqEfetRegIBSMun, FieldsDescription.pAliqEfetRegIBSMun, DbType.Decimal);
        private readonly TableAdapterField m_vTribRegIBSMun = new TableAdapterField(FieldsName.vTribRegIBSMun, FieldsDescription.vTribRegIBSMun, DbType.Decimal);
        private readonly TableAdapterField m_pAliqEfetRegCBS = new TableAdapterField(FieldsName.pAliqEfetRegCBS, FieldsDescription.pAliqEfetRegCBS, DbType.Decimal);
        private readonly TableAdapterField m_vTribRegCBS = new TableAdapterField(FieldsName.vTribRegCBS, FieldsDescription.vTribRegCBS, DbType.Decimal);
        
        /// <summary>
        /// Passes Definition.TableName and false to TableAdapter. In C#, instance field
        /// initializers run before the base constructor call, so every TableAdapterField above
        /// already exists when the base constructor executes.
        /// </summary>
        public MovEcfItem()
        : base(Definition.TableName, false)
        {

        }

        /// <summary>
        /// Chains to this() first, so the base gets the table name and every field is initialized
        /// before CopyBy runs with pMovEcfItem. No null check is made here, so a null argument
        /// behaves however CopyBy handles it.
        /// </summary>
        public MovEcfItem(MovEcfItem pMovEcfItem)
        : this()
        {
            CopyBy(pMovEcfItem);
        }

        /// <summary>
        /// Reads with GetInt32 and writes by boxing the int into m_Id.Value. After Id = 7, a read
        /// returns m_Id.GetInt32() applied to the stored 7.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        /// <summary>
        /// Integer column with no link to any other row type in this class. Setting it only stores
        /// the number in m_MovEcfId.
        /// </summary>
        public int MovEcfId
        {
            get { return m_MovEcfId.GetInt32(); }
            set { m_MovEcfId.Value = value; }
        }

        public int CupomFiscal
        {
            get { return m_CupomFiscal.GetInt32(); }
            set { m_CupomFiscal.Value = value; }
        }

        /// <summary>
        /// String properties return GetString of the field. The setter stores the reference as
        /// given, so an assigned null reaches Value unchanged.
        /// </summary>
        public string ItemCode
        {
            get { return m_ItemCode.GetString(); }
            set { m_ItemCode.Value = value; }
        }

        /// <summary>
        /// Decimal properties box the assigned decimal into Value. After Quantidade = 2.5m, the
        /// getter returns m_Quantidade.GetDecimal() over that stored 2.5.
        /// </summary>
        public decimal Quantidade
        {
            get { return m_Quantidade.GetDecimal(); }
            set { m_Quantidade.Value = value; }
        }

        /// <summary>
        /// The getter returns GetDateTime from a field declared as DbType.Date. The setter stores
        /// the DateTime it is given into Value.
        /// </summary>
        public DateTime DataEmissao
        {
            get { return m_DataEmissao.GetDateTime(); }
            set { m_DataEmissao.Value = value; }
        }

        /// <summary>
        /// Shown to users under the label Valor dos Produtos. Neither Quantidade nor ValorDesconto
        /// is applied to it by this property.
        /// </summary>
        public decimal PrecoItem
        {
            get { return m_PrecoItem.GetDecimal(); }
            set { m_PrecoItem.Value = value; }
        }

        public string Unidade
        {
            get { return m_Unidade.GetString(); }
            set { m_Unidade.Value = value; }
        }

        /// <summary>
        /// CstIcms, CodigoImposto and Cfop are separate strings. Changing one does not update
        /// another, and CST remains a further separate column.
        /// </summary>
        public string CstIcms
        {
            get { return m_CstIcms.GetString(); }
            set { m_CstIcms.Value = value; }
        }

        public string CodigoImposto
        {
            get { return m_CodigoImposto.GetString(); }
            set { m_CodigoImposto.Value = value; }
        }

        public string Cfop
        {
            get { return m_Cfop.GetString(); }
            set { m_Cfop.Value = value; }
        }

        /// <summary>
        /// AliqIcms is stored on its own. Setting it does not recompute BaseIcms or ValorIcms.
        /// </summary>
        public decimal AliqIcms
        {
            get { return m_AliqIcms.GetDecimal(); }
            set { m_AliqIcms.Value = value; }
        }

        /// <summary>
        /// BasePis and BaseCofins sit here among the properties, although their fields are declared
        /// much later. Property order and field order are independent.
        /// </summary>
        public decimal BasePis
        {
            get { return m_BasePis.GetDecimal(); }
            set { m_BasePis.Value = value; }
        }

        public decimal BaseCofins
        {
            get { return m_BaseCofins.GetDecimal(); }
            set { m_BaseCofins.Value = value; }
        }

        /// <summary>
        /// AliqPis and ValorPis are stored independently. With BasePis = 100 and AliqPis = 1.65,
        /// ValorPis still holds whatever was last assigned to it.
        /// </summary>
        public decimal AliqPis
        {
            get { return m_AliqPis.GetDecimal(); }
            set { m_AliqPis.Value = value; }
        }

        public decimal ValorPis
        {
            get { return m_ValorPis.GetDecimal(); }
            set { m_ValorPis.Value = value; }
        }

        /// <summary>
        /// The COFINS trio mirrors the PIS trio above: base, rate and value are three separate
        /// decimal columns with no calculation between them.
        /// </summary>
        public decimal AliqCofins
        {
            get { return m_AliqCofins.GetDecimal(); }
            set { m_AliqCofins.Value = value; }
        }

        public decimal ValorCofins
        {
            get { return m_ValorCofins.GetDecimal(); }
            set { m_ValorCofins.Value = value; }
        }

        /// <summary>
        /// BaseIcms and ValorIcms are read and written directly. ValorIcmsOriginal and
        /// ValorIcmsDiferenca below must be set separately when these change.
        /// </summary>
        public decimal BaseIcms
        {
            get { return m_BaseIcms.GetDecimal(); }
            set { m_BaseIcms.Value = value; }
        }

        public decimal ValorIcms
        {
            get { return m_ValorIcms.GetDecimal(); }
            set { m_ValorIcms.Value = value; }
        }

        public decimal ValorIcmsOriginal
        {
            get { return m_ValorIcmsOriginal.GetDecimal(); }
            set { m_ValorIcmsOriginal.Value = value; }
        }

        /// <summary>
        /// Holds whatever difference the caller assigns. The property does not subtract
        /// ValorIcmsOriginal from ValorIcms.
        /// </summary>
        public decimal ValorIcmsDiferenca
        {
            get { return m_ValorIcmsDiferenca.GetDecimal(); }
            set { m_ValorIcmsDiferenca.Value = value; }
        }

        /// <summary>
        /// Modelo and Situacao are short strings passed 3 and 2 in their initializers. The setters
        /// pass them through without padding.
        /// </summary>
        public string Modelo
        {
            get { return m_Modelo.GetString(); }
            set { m_Modelo.Value = value; }
        }

        public string Situacao
        {
            get { return m_Situacao.GetString(); }
            set { m_Situacao.Value = value; }
        }

        /// <summary>
        /// CpfCnpj is stored as text, with its initializer passing 14. No punctuation is removed
        /// and no digit check is done here.
        /// </summary>
        public string CpfCnpj
        {
            get { return m_CpfCnpj.GetString(); }
            set { m_CpfCnpj.Value = value; }
        }

        public string Nome
        {
            get { return m_Nome.GetString(); }
            set { m_Nome.Value = value; }
        }

        /// <summary>
        /// ValorDesconto, ValorIcmsSt and ValorAcrescimos are independent decimals. None of them
        /// adjusts PrecoItem.
        /// </summary>
        public decimal ValorDesconto
        {
            get { return m_ValorDesconto.GetDecimal(); }
            set { m_ValorDesconto.Value = value; }
        }

        public decimal ValorIcmsSt
        {
            get { return m_ValorIcmsSt.GetDecimal(); }
            set { m_ValorIcmsSt.Value = value; }
        }

        public decimal ValorAcrescimos
        {
            get { return m_ValorAcrescimos.GetDecimal(); }
            set { m_ValorAcrescimos.Value = value; }
        }

        /// <summary>
        /// Boolean pair read through GetBoolean. Isento and Substituicao can both be true at once,
        /// since nothing here makes them exclusive.
        /// </summary>
        public bool Isento
        {
            get { return m_Isento.GetBoolean(); }
            set { m_Isento.Value = value; }
        }

        public bool Substituicao
        {
            get { return m_Substituicao.GetBoolean(); }
            set { m_Substituicao.Value = value; }
        }

        /// <summary>
        /// ObjTypeId and DocEntry are plain integers. This class neither validates nor resolves
        /// them against any other table.
        /// </summary>
        public int ObjTypeId
        {
            get { return m_ObjTypeId.GetInt32(); }
            set { m_ObjTypeId.Value = value; }
        }

        public int DocEntry
        {
            get { return m_DocEntry.GetInt32(); }
            set { m_DocEntry.Value = value; }
        }

        /// <summary>
        /// CstCofins and CstPis return GetString of fields given 4 in their initializers.
        /// </summary>
        public string CstCofins
        {
            get { return m_CstCofins.GetString(); }
            set { m_CstCofins.Value = value; }
        }

        public string CstPis
        {
            get { return m_CstPis.GetString(); }
            set { m_CstPis.Value = value; }
        }

        /// <summary>
        /// CodigoTotalizador, ChaveAcesso, Incoterms, Serie and ContaContabil are simple string
        /// pass-throughs backed by fields given 50, 400, 12, 10 and 50.
        /// </summary>
        public string CodigoTotalizador
        {
            get { return m_CodigoTotalizador.GetString(); }
            set { m_CodigoTotalizador.Value = value; }
        }

        public string ChaveAcesso
        {
            get { return m_ChaveAcesso.GetString(); }
            set { m_ChaveAcesso.Value = value; }
        }

        public string Incoterms
        {
            get { return m_Incoterms.GetString(); }
            set { m_Incoterms.Value = value; }
        }

        public string Serie
        {
            get { return m_Serie.GetString(); }
            set { m_Serie.Value = value; }
        }

        public string ContaContabil
        {
            get { return m_ContaContabil.GetString(); }
            set { m_ContaContabil.Value = value; }
        }

        /// <summary>
        /// The Efet and Fcp properties read and write their own decimal fields. ValorIcmsEfet is
        /// not computed from ValorBcEfet, RedBcEfet or AliquotaIcmsEfet.
        /// </summary>
        public decimal ValorBcEfet
        {
            get { return m_ValorBcEfet.GetDecimal(); }
            set { m_ValorBcEfet.Value = value; }
        }

        public decimal RedBcEfet
        {
            get { return m_RedBcEfet.GetDecimal(); }
            set { m_RedBcEfet.Value = value; }
        }

        public decimal AliquotaIcmsEfet
        {
            get { return m_AliquotaIcmsEfet.GetDecimal(); }
            set { m_AliquotaIcmsEfet.Value = value; }
        }

        public decimal ValorIcmsEfet
        {
            get { return m_ValorIcmsEfet.GetDecimal(); }
            set { m_ValorIcmsEfet.Value = value; }
        }

        public decimal AliquotaIcmsFcp
        {
            get { return m_AliquotaIcmsFcp.GetDecimal(); }
            set { m_AliquotaIcmsFcp.Value = value; }
        }

        public decimal ValorIcmsFcp
        {
            get { return m_ValorIcmsFcp.GetDecimal(); }
            set { m_ValorIcmsFcp.Value = value; }
        }

        /// <summary>
        /// Separate from ItemCode, although both fields are given 40.
        /// </summary>
        public string ItemCodeArquivo
        {
            get { return m_ItemCodeArquivo.GetString(); }
            set { m_ItemCodeArquivo.Value = value; }
        }

        /// <summary>
        /// The Presumido trio is stored as given. For example, setting BaseIcmsPresumido = 200 and
        /// AliqIcmsPresumido = 12 does not change ValorIcmsPresumido.
        /// </summary>
        public decimal BaseIcmsPresumido
        {
            get { return m_BaseIcmsPresumido.GetDecimal(); }
            set { m_BaseIcmsPresumido.Value = value; }
        }

        public decimal AliqIcmsPresumido
        {
            get { return m_AliqIcmsPresumido.GetDecimal(); }
            set { m_AliqIcmsPresumido.Value = value; }
        }

        public decimal ValorIcmsPresumido
        {
            get { return m_ValorIcmsPresumido.GetDecimal(); }
            set { m_ValorIcmsPresumido.Value = value; }
        }

        /// <summary>
        /// ValorAbatimento is an independent decimal that no other property reads.
        /// </summary>
        public decimal ValorAbatimento
        {
            get { return m_ValorAbatimento.GetDecimal(); }
            set { m_ValorAbatimento.Value = value; }
        }

        /// <summary>
        /// BaseCBS, AliqCBS and ValorCBS are independent. After BaseCBS = 100 and AliqCBS = 0.9,
        /// ValorCBS keeps its previous value until it is assigned directly.
        /// </summary>
        public decimal BaseCBS
        {
            get { return m_BaseCBS.GetDecimal(); }
            set { m_BaseCBS.Value = value; }
        }

        public decimal AliqCBS
        {
            get { return m_AliqCBS.GetDecimal(); }
            set { m_AliqCBS.Value = value; }
        }

        public decimal ValorCBS
        {
            get { return m_ValorCBS.GetDecimal(); }
            set { m_ValorCBS.Value = value; }
        }

        /// <summary>
        /// The IBS UF and IBS municipal groups follow the same Base, Aliq, Valor pattern as CBS,
        /// with no calculation between the three values.
        /// </summary>
        public decimal BaseIbsUF
        {
            get { return m_BaseIbsUF.GetDecimal(); }
            set { m_BaseIbsUF.Value = value; }
        }

        public decimal AliqIbsUF
        {
            get { return m_AliqIbsUF.GetDecimal(); }
            set { m_AliqIbsUF.Value = value; }
        }

        public decimal ValorIbsUF
        {
            get { return m_ValorIbsUF.GetDecimal(); }
            set { m_ValorIbsUF.Value = value; }
        }

        public decimal BaseIbsMun
        {
            get { return m_BaseIbsMun.GetDecimal(); }
            set { m_BaseIbsMun.Value = value; }
        }

        public decimal AliqIbsMun
        {
            get { return m_AliqIbsMun.GetDecimal(); }
            set { m_AliqIbsMun.Value = value; }
        }

        public decimal ValorIbsMun
        {
            get { return m_ValorIbsMun.GetDecimal(); }
            set { m_ValorIbsMun.Value = value; }
        }

        /// <summary>
        /// IS exposes only Base, Aliq and Valor properties, matching its three fields.
        /// </summary>
        public decimal BaseIS
        {
            get { return m_BaseIS.GetDecimal(); }
            set { m_BaseIS.Value = value; }
        }

        public decimal AliqIS
        {
            get { return m_AliqIS.GetDecimal(); }
            set { m_AliqIS.Value = value; }
        }

        public decimal ValorIS
        {
            get { return m_ValorIS.GetDecimal(); }
            set { m_ValorIS.Value = value; }
        }

        /// <summary>
        /// Returns GetString of a field given 20. The Reg counterpart, CclasstribReg, is a separate
        /// property further down.
        /// </summary>
        public string Cclasstrib
        {
            get { return m_Cclasstrib.GetString(); }
            set { m_Cclasstrib.Value = value; }
        }

        /// <summary>
        /// The pRedAliq and pAliqEfet properties for IBSUF, IBSMun and CBS are stored values only.
        /// Assigning pRedAliq does not update pAliqEfet or the group's Aliq.
        /// </summary>
        public decimal pRedAliqIBSUF
        {
            get { return m_pRedAliqIBSUF.GetDecimal(); }
            set { m_pRedAliqIBSUF.Value = value; }
        }

        public decimal pAliqEfetIBSUF
        {
            get { return m_pAliqEfetIBSUF.GetDecimal(); }
            set { m_pAliqEfetIBSUF.Value = value; }
        }

        public decimal pRedAliqIBSMun
        {
            get { return m_pRedAliqIBSMun.GetDecimal(); }
            set { m_pRedAliqIBSMun.Value = value; }
        }

        public decimal pAliqEfetIBSMun
        {
            get { return m_pAliqEfetIBSMun.GetDecimal(); }
            set { m_pAliqEfetIBSMun.Value = value; }
        }

        public decimal pRedAliqCBS
        {
            get { return m_pRedAliqCBS.GetDecimal(); }
            set { m_pRedAliqCBS.Value = value; }
        }

        public decimal pAliqEfetCBS
        {
            get { return m_pAliqEfetCBS.GetDecimal(); }
            set { m_pAliqEfetCBS.Value = value; }
        }

        /// <summary>
        /// CSTReg and CclasstribReg are strings kept apart from CST and Cclasstrib. Assigning a Reg
        /// code leaves the plain code as it was.
        /// </summary>
        public string CSTReg
        {
            get { return m_CSTReg.GetString(); }
            set { m_CSTReg.Value = value; }
        }

        public string CclasstribReg
        {
            get { return m_CclasstribReg.GetString(); }
            set { m_CclasstribReg.Value = value; }
        }

        /// <summary>
        /// The Reg decimals are independent pairs. A vTribReg value is not computed from its
        /// pAliqEfetReg partner or from any base.
        /// </summary>
        public decimal pAliqEfetRegIBSUF
        {
            get { return m_pAliqEfetRegIBSUF.GetDecimal(); }
            set { m_pAliqEfetRegIBSUF.Value = value; }
        }

        public decimal vTribRegIBSUF
        {
            get { return m_vTribRegIBSUF.GetDecimal(); }
            set { m_vTribRegIBSUF.Value = value; }
        }

        public decimal pAliqEfetRegIBSMun
        {
            get { return m_pAliqEfetRegIBSMun.GetDecimal(); }
            set { m_pAliqEfetRegIBSMun.Value = value; }
        }

        public decimal vTribRegIBSMun
        {
            get { return m_vTribRegIBSMun.GetDecimal(); }
            set { m_vTribRegIBSMun.Value = value; }
        }

        public decimal pAliqEfetRegCBS
        {
            get { return m_pAliqEfetRegCBS.GetDecimal(); }
            set { m_pAliqEfetRegCBS.Value = value; }
        }

        public decimal vTribRegCBS
        {
            get { return m_vTribRegCBS.GetDecimal(); }
            set { m_vTribRegCBS.Value = value; }
        }

        /// <summary>
        /// The pDif and vDif properties for IBSUF, IBSMun and CBS each wrap their own field.
        /// Setting pDifCBS = 10 leaves vDifCBS and ValorCBS unchanged.
        /// </summary>
        public decimal pDifIBSUF
        {
            get { return m_pDifIBSUF.GetDecimal(); }
            set { m_pDifIBSUF.Value = value; }
        }

        public decimal vDifIBSUF
        {
            get { return m_vDifIBSUF.GetDecimal(); }
            set { m_vDifIBSUF.Value = value; }
        }

        public decimal pDifIBSMun
        {
            get { return m_pDifIBSMun.GetDecimal(); }
            set { m_pDifIBSMun.Value = value; }
        }

        public decimal vDifIBSMun
        {
            get { return m_vDifIBSMun.GetDecimal(); }
            set { m_vDifIBSMun.Value = value; }
        }

        public decimal pDifCBS
        {
            get { return m_pDifCBS.GetDecimal(); }
            set { m_pDifCBS.Value = value; }
        }

        public decimal vDifCBS
        {
            get { return m_vDifCBS.GetDecimal(); }
            set { m_vDifCBS.Value = value; }
        }

        /// <summary>
        /// CST is the last property, although its field sits beside Cclasstrib. It returns
        /// GetString of a field given 20, and placement has no effect here.
        /// </summary>
        public string CST
        {
            get { return m_CST.GetString(); }
            set { m_CST.Value = value; }
        }
    }
}
