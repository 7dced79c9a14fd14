/*
 * Maps rows of the RessarcimentoIcmsCat42Apuracao table onto a TableAdapter subclass. Each column
 * is described three times: its name in FieldsName, its label in FieldsDescription, and a
 * TableAdapterField that holds the row's value with its type and size arguments. Every field has a
 * typed property that reads through the field's Get method and writes through Value. The two query
 * methods join these rows to their RessarcimentoIcmsCat42 header and keep only rows whose header
 * belongs to the given entity and is in the Fechado status. They return the matches as a new list
 * from FillCollection and build their queries on objects from DBTaxOne.CreateObject, not on this
 * instance's values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using TaxOne.Tipos;

namespace GaldeZa.DI.RessarcimentoICMSCat42
{
    /// <summary>
    /// A row object: the base constructor gets the table name, and the TableAdapterField members
    /// below hold one row's column values, which the properties read and write.
    /// </summary>
    public class RessarcimentoIcmsCat42Apuracao : TableAdapter
    {
        /// <summary>
        /// Column names used as keys. They build each TableAdapterField, and the queries use them
        /// to find columns in Collumns when adding filters and sort order, so renaming a member's
        /// value changes which column the code addresses. They are static readonly rather than
        /// const, so other assemblies read the values at run time instead of copying them in when
        /// they compile.
        /// </summary>
        public struct FieldsName
        {

            public static readonly string ID = "ID";
            public static readonly string RessarcimentoIcmsCat42Id = "RessarcimentoIcmsCat42Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string PeriodoId = "PeriodoId";
            public static readonly string NumeroOrdemId = "NumeroOrdemId";
            public static readonly string IndOper = "IndOper";
            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string TipoDocumento = "TipoDocumento";
            public static readonly string DataMov = "DataMov";
            public static readonly string Modelo = "Modelo";
            public static readonly string Serie = "Serie";
            public static readonly string Serial = "Serial";
            public static readonly string ChaveAcesso = "ChaveAcesso";
            public static readonly string NumeroSerieEquipamento = "NumeroSerieEquipamento";
            public static readonly string Participante = "Participante";
            public static readonly string BPCode = "BPCode";
            public static readonly string BPName = "BPName";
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
            public static readonly string BaseObjType = "BaseObjType";
            public static readonly string BaseDocEntry = "BaseDocEntry";
            public static readonly string BaseLineNum = "BaseLineNum";
            public static readonly string SequencialItem = "SequencialItem";
            public static readonly string Item = "Item";
            public static readonly string Unidade = "Unidade";
            public static readonly string Descricao = "Descricao";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string ValorUnitario = "ValorUnitario";
            public static readonly string ValorMercadorias = "ValorMercadorias";
            public static readonly string ValorContabil = "ValorContabil";
            public static readonly string CFOP = "CFOP";
            public static readonly string BaseIcms = "BaseIcms";
            public static readonly string AliqIcms = "AliqIcms";
            public static readonly string ValorIcms = "ValorIcms";
            public static readonly string BaseIcmsSt = "BaseIcmsSt";
            public static readonly string AliqIcmsSt = "AliqIcmsSt";
            public static readonly string ValorIcmsSt = "ValorIcmsSt";
            public static readonly string MVASt = "MVASt";
            public static readonly string BaseIcmsStAntecipado = "BaseIcmsStAntecipado";
            public static readonly string AliqIcmsStAntecipado = "AliqIcmsStAntecipado";
            public static readonly string ValorIcmsStAntecipado = "ValorIcmsStAntecipado";
            public static readonly string ValorIcmsTotal = "ValorIcmsTotal";
            public static readonly string QuantidadeEntrada = "QuantidadeEntrada";
            public static readonly string QuantidadeSaida = "QuantidadeSaida";
            public static readonly string QuantidadeSaldo = "QuantidadeSaldo";
            public static readonly string ValorUnitarioSaldo = "ValorUnitarioSaldo";
            public static readonly string ValorUnitarioSuportadoEntrada = "ValorUnitarioSuportadoEntrada";
            public static readonly string ValorSuportadoEntrada = "ValorSuportadoEntrada";
            public static readonly string ValorUnitarioSuportadoSaida = "ValorUnitarioSuportadoSaida";
            public static readonly string ValorSuportadoSaida = "ValorSuportadoSaida";
            public static readonly string ValorSuportadoSaldo = "ValorSuportadoSaldo";
            public static readonly string AliqIcmsConfronto = "AliqIcmsConfronto";
            public static readonly string ValorUnitarioConfronto = "ValorUnitarioConfronto";
            public static readonly string ValorConfronto = "ValorConfronto";
            public static readonly string CodLegal = "CodLegal";
            public static readonly string ValorRessarcimento = "ValorRessarcimento";
            public static readonly string ValorComplemento = "ValorComplemento";
            public static readonly string ValorIcmsCreditoOperacaoPropria = "ValorIcmsCreditoOperacaoPropria";
    
        }

        /// <summary>
        /// Display labels, one per FieldsName member under the same member name. Each
        /// TableAdapterField takes the two side by side, so a member added to one struct needs its
        /// match in the other. Several labels differ from the column name: DocEntry shows as
        /// "Numero Interno", BaseLineNum as "Numero Seq." and SequencialItem as "Numero Seq. Ref.".
        /// </summary>
        public struct FieldsDescription
        {

            public static readonly string ID = "ID";
            public static readonly string RessarcimentoIcmsCat42Id = "RessarcimentoIcmsCat42Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string PeriodoId = "PeriodoId";
            public static readonly string NumeroOrdemId = "NumeroOrdem";
            public static readonly string IndOper = "Ind.Operacao";
            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "Numero Interno";
            public static readonly string TipoDocumento = "Tipo Documento";
            public static readonly string DataMov = "Data";
            public static readonly string Modelo = "Modelo";
            public static readonly string Serie = "Serie";
            public static readonly string Serial = "Serial";
            public static readonly string ChaveAcesso = "Chave Acesso";
            public static readonly string NumeroSerieEquipamento = "Numero SerieEquipamento";
            public static readonly string Participante = "Cod.Participante";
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
            public static readonly string BaseObjType = "BaseObjType";
            public static readonly string BaseDocEntry = "Ref.Numero Interno";
            public static readonly string BaseLineNum = "Numero Seq.";
            public static readonly string SequencialItem = "Numero Seq. Ref.";
            public static readonly string Item = "Cod.Item";
            public static readonly string Unidade = "Unidade";
            public static readonly string Descricao = "Descricao";
            public static readonly string Quantidade = "Quantidade";
            public static readonly string ValorUnitario = "Valor Unitário";
            public static readonly string ValorMercadorias = "Valor Mercadorias";
            public static readonly string ValorContabil = "Valor Contábil";
            public static readonly string CFOP = "CFOP";
            public static readonly string BaseIcms = "Base ICMS";
            public static readonly string AliqIcms = "Aliq. ICMS";
            public static readonly string ValorIcms = "Vl.ICMS";
            public static readonly string BaseIcmsSt = "Base ICMS-St";
            public static readonly string AliqIcmsSt = "Aliq. ICMS-St";
            public static readonly string ValorIcmsSt = "Vl.ICMS-St";
            public static readonly string MVASt = "MVASt";
            public static readonly string BaseIcmsStAntecipado = "Base ICMS-St Antecipado";
            public static readonly string AliqIcmsStAntecipado = "Aliq. ICMS-StAntecipado";
            public static readonly string ValorIcmsStAntecipado = "Valor ICMS-St Antecipado";
            public static readonly string ValorIcmsTotal = "Vl.ICMS Total";
            public static readonly string QuantidadeEntrada = "Quantidade Entrada";
            public static readonly string QuantidadeSaida = "Quantidade Saida";
            public static readonly string QuantidadeSaldo = "Quantidade Saldo";
            public static readonly string ValorUnitarioSaldo = "Vl.Unitário Saldo";
            public static readonly string ValorUnitarioSuportadoEntrada = "Vl.Unitário Suportado Entrada";
            public static readonly string ValorSuportadoEntrada = "Vl.Suportado Entrada";
            public static readonly string ValorUnitarioSuportadoSaida = "Vl.Unitário Suportado Saida";
            public static readonly string ValorSuportadoSaida = "Vl.Suportado Saída";
            public static readonly string ValorSuportadoSaldo = "Vl.Suportado Saldo";
            public static readonly string AliqIcmsConfronto = "Aliq.ICMS Confronto";
            public static readonly string ValorUnitarioConfronto = "Vl.Unitário Confronto";
            public static readonly string ValorConfronto = "Valor Confronto";
            public static readonly string CodLegal = "Cod.Legal";
            public static readonly string ValorRessarcimento = "Valor Ressarcimento";
            public static readonly string ValorComplemento = "Valor Complemento";
            public static readonly string ValorIcmsCreditoOperacaoPropria= "Vl.ICMS CreditoOperacaoPropria";

        }

        /// <summary>
        /// ID is the only field built with the seven-argument overload. It passes 11, 0 and two
        /// true flags after DbType.Int32, while every other integer column passes only
        /// DbType.Int32.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Id of the header record. The entity and status filters in both queries are read from
        /// that header's columns, not from this row's own EntidadeId.
        /// </summary>
        private TableAdapterField m_RessarcimentoIcmsCat42Id = new TableAdapterField(FieldsName.RessarcimentoIcmsCat42Id, FieldsDescription.RessarcimentoIcmsCat42Id, DbType.Int32);
        /// <summary>
        /// Kept per row, but neither query below filters on it, because both take the entity from
        /// the joined header.
        /// </summary>
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        /// <summary>
        /// Stored per row; no query in this class filters on it.
        /// </summary>
        private TableAdapterField m_PeriodoId = new TableAdapterField(FieldsName.PeriodoId, FieldsDescription.PeriodoId, DbType.Int32);
        private TableAdapterField m_NumeroOrdemId = new TableAdapterField(FieldsName.NumeroOrdemId, FieldsDescription.NumeroOrdemId, DbType.Int32);
        /// <summary>
        /// Stored as a plain integer code and matched by equality in GetByDocumentosAnteriores, so
        /// callers must pass the same numeric code that was saved.
        /// </summary>
        private TableAdapterField m_IndOper = new TableAdapterField(FieldsName.IndOper, FieldsDescription.IndOper, DbType.Int32);
        /// <summary>
        /// GetByDocumento matches one exact ObjType together with DocEntry and SequencialItem,
        /// while GetByDocumentosAnteriores accepts a set of ObjType values through an IN filter.
        /// </summary>
        private TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        private TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        /// <summary>
        /// Text columns use the overload that passes a number where integer and date columns pass a
        /// DbType; TipoDocumento passes 30.
        /// </summary>
        private TableAdapterField m_TipoDocumento = new TableAdapterField(FieldsName.TipoDocumento, FieldsDescription.TipoDocumento, 30);
        private TableAdapterField m_DataMov = new TableAdapterField(FieldsName.DataMov, FieldsDescription.DataMov, DbType.DateTime);
        private TableAdapterField m_Modelo = new TableAdapterField(FieldsName.Modelo, FieldsDescription.Modelo, 10);
        private TableAdapterField m_NumeroSerieEquipamento = new TableAdapterField(FieldsName.NumeroSerieEquipamento, FieldsDescription.NumeroSerieEquipamento, 21);
        private TableAdapterField m_Serie = new TableAdapterField(FieldsName.Serie, FieldsDescription.Serie, 10);
        /// <summary>
        /// Serial is an integer column, while Serie beside it is text declared with 10.
        /// </summary>
        private TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, DbType.Int32);
        /// <summary>
        /// ChaveAcesso passes 44, the largest of the short code columns; the free-text columns
        /// below go up to 200 and PkAddres to 400.
        /// </summary>
        private TableAdapterField m_ChaveAcesso = new TableAdapterField(FieldsName.ChaveAcesso, FieldsDescription.ChaveAcesso, 44);
        private TableAdapterField m_Participante = new TableAdapterField(FieldsName.Participante, FieldsDescription.Participante, 30);
        private TableAdapterField m_BPCode = new TableAdapterField(FieldsName.BPCode, FieldsDescription.BPCode, 30);
        private TableAdapterField m_BPName = new TableAdapterField(FieldsName.BPName, FieldsDescription.BPName, 200);
        private TableAdapterField m_CNPJ = new TableAdapterField(FieldsName.CNPJ, FieldsDescription.CNPJ, 20);
        private TableAdapterField m_CPF = new TableAdapterField(FieldsName.CPF, FieldsDescription.CPF, 20);
        private TableAdapterField m_SUFRAMA = new TableAdapterField(FieldsName.SUFRAMA, FieldsDescription.SUFRAMA, 60);
        private TableAdapterField m_IE = new TableAdapterField(FieldsName.IE, FieldsDescription.IE, 200);
        private TableAdapterField m_UF = new TableAdapterField(FieldsName.UF, FieldsDescription.UF, 2);
        private TableAdapterField m_PkAddres = new TableAdapterField(FieldsName.PkAddres, FieldsDescription.PkAddres, 400);
        private TableAdapterField m_Municipio = new TableAdapterField(FieldsName.Municipio, FieldsDescription.Municipio, 60);
        private TableAdapterField m_Endereco = new TableAdapterField(FieldsName.Endereco, FieldsDescription.Endereco, 60);
        private TableAdapterField m_Numero = new TableAdapterField(FieldsName.Numero, FieldsDescription.Numero, 50);
        private TableAdapterField m_Complemento = new TableAdapterField(FieldsName.Complemento, FieldsDescription.Complemento, 200);
        private TableAdapterField m_Bairro = new TableAdapterField(FieldsName.Bairro, FieldsDescription.Bairro, 60);
        private TableAdapterField m_Cep = new TableAdapterField(FieldsName.Cep, FieldsDescription.Cep, 50);
        private TableAdapterField m_Pais = new TableAdapterField(FieldsName.Pais, FieldsDescription.Pais, 50);
        private TableAdapterField m_CodIBGE = new TableAdapterField(FieldsName.CodIBGE, FieldsDescription.CodIBGE, 50);
        /// <summary>
        /// These base-document references are kept apart from ObjType, DocEntry and SequencialItem,
        /// and neither query filters on them.
        /// </summary>
        private TableAdapterField m_BaseObjType = new TableAdapterField(FieldsName.BaseObjType, FieldsDescription.BaseObjType, DbType.Int32);
        private TableAdapterField m_BaseDocEntry = new TableAdapterField(FieldsName.BaseDocEntry, FieldsDescription.BaseDocEntry, DbType.Int32);
        private TableAdapterField m_BaseLineNum = new TableAdapterField(FieldsName.BaseLineNum, FieldsDescription.BaseLineNum, DbType.Int32);
        /// <summary>
        /// SequencialItem is the column GetByDocumento compares with its pLineNum argument.
        /// </summary>
        private TableAdapterField m_SequencialItem = new TableAdapterField(FieldsName.SequencialItem, FieldsDescription.SequencialItem, DbType.Int32);
        private TableAdapterField m_Item = new TableAdapterField(FieldsName.Item, FieldsDescription.Item, 40);
        private TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 200);
        private TableAdapterField m_Unidade = new TableAdapterField(FieldsName.Unidade, FieldsDescription.Unidade, 200);
        /// <summary>
        /// Decimal columns follow three argument patterns after DbType.Decimal. Quantities pass 19,
        /// 3; unit values, rates and MVASt pass 19, 6; money amounts pass 19, 2. Keep new columns
        /// in line with their group so stored values match the existing ones.
        /// </summary>
        private TableAdapterField m_Quantidade = new TableAdapterField(FieldsName.Quantidade, FieldsDescription.Quantidade, DbType.Decimal, 19, 3);        
        private TableAdapterField m_ValorUnitario = new TableAdapterField(FieldsName.ValorUnitario, FieldsDescription.ValorUnitario, DbType.Decimal, 19, 6);
        private TableAdapterField m_ValorMercadorias = new TableAdapterField(FieldsName.ValorMercadorias, FieldsDescription.ValorMercadorias, DbType.Decimal, 19, 2);
        private TableAdapterField m_ValorContabil = new TableAdapterField(FieldsName.ValorContabil, FieldsDescription.ValorContabil, DbType.Decimal, 19, 2);
        private TableAdapterField m_CFOP = new TableAdapterField(FieldsName.CFOP, FieldsDescription.CFOP, 10);
        private TableAdapterField m_BaseIcms = new TableAdapterField(FieldsName.BaseIcms, FieldsDescription.BaseIcms, DbType.Decimal, 19, 2);
        private TableAdapterField m_AliqIcms = new TableAdapterField(FieldsName.AliqIcms, FieldsDescription.AliqIcms, DbType.Decimal, 19, 6);
        private TableAdapterField m_ValorIcms = new TableAdapterField(FieldsName.ValorIcms, FieldsDescription.ValorIcms, DbType.Decimal, 19, 2);
        private TableAdapterField m_BaseIcmsSt = new TableAdapterField(FieldsName.BaseIcmsSt, FieldsDescription.BaseIcmsSt, DbType.Decimal, 19, 2);
        private TableAdapterField m_AliqIcmsSt = new TableAdapterField(FieldsName.AliqIcmsSt, FieldsDescription.AliqIcmsSt, DbType.Decimal, 19, 6);
        private TableAdapterField m_ValorIcmsSt = new TableAdapterField(FieldsName.ValorIcmsSt, FieldsDescription.ValorIcmsSt, DbType.Decimal, 19, 2);
        private TableAdapterField m_MVASt = new TableAdapterField(FieldsName.MVASt, FieldsDescription.MVASt, DbType.Decimal, 19, 6);
        private TableAdapterField m_BaseIcmsStAntecipado = new TableAdapterField(FieldsName.BaseIcmsStAntecipado, FieldsDescription.BaseIcmsStAntecipado, DbType.Decimal, 19, 2);
        private TableAdapterField m_AliqIcmsStAntecipado = new TableAdapterField(FieldsName.AliqIcmsStAntecipado, FieldsDescription.AliqIcmsStAntecipado, DbType.Decimal, 19, 6);
        private TableAdapterField m_ValorIcmsStAntecipado = new TableAdapterField(FieldsName.ValorIcmsStAntecipado, FieldsDescription.ValorIcmsStAntecipado, DbType.Decimal, 19, 2);
        private TableAdapterField m_ValorIcmsTotal = new TableAdapterField(FieldsName.ValorIcmsTotal, FieldsDescription.ValorIcmsTotal, DbType.Decimal, 19, 2);
        private TableAdapterField m_QuantidadeEntrada = new TableAdapterField(FieldsName.QuantidadeEntrada, FieldsDescription.QuantidadeEntrada, DbType.Decimal, 19, 3);
        private TableAdapterField m_QuantidadeSaida = new TableAdapterField(FieldsName.QuantidadeSaida, FieldsDescription.QuantidadeSaida, DbType.Decimal, 19, 3);
        private TableAdapterField m_QuantidadeSaldo = new TableAdapterField(FieldsName.QuantidadeSaldo, FieldsDescription.QuantidadeSaldo, DbType.Decimal, 19, 3);
        private TableAdapterField m_ValorUnitarioSaldo = new TableAdapterField(FieldsName.ValorUnitarioSaldo, FieldsDescription.ValorUnitarioSaldo, DbType.Decimal, 19, 6);
        private TableAdapterField m_ValorUnitarioSuportadoSaida = new TableAdapterField(FieldsName.ValorUnitarioSuportadoSaida, FieldsDescription.ValorUnitarioSuportadoSaida, DbType.Decimal, 19, 6);
        private TableAdapterField m_ValorUnitarioSuportadoEntrada = new TableAdapterField(FieldsName.ValorUnitarioSuportadoEntrada, FieldsDescription.ValorUnitarioSuportadoEntrada, DbType.Decimal, 19, 6);
        private TableAdapterField m_ValorSuportadoEntrada = new TableAdapterField(FieldsName.ValorSuportadoEntrada, FieldsDescription.ValorSuportadoEntrada, DbType.Decimal, 19, 2);
        private TableAdapterField m_ValorSuportadoSaida = new TableAdapterField(FieldsName.ValorSuportadoSaida, FieldsDescription.ValorSuportadoSaida, DbType.Decimal, 19, 2);
        private TableAdapterField m_ValorSuportadoSaldo = new TableAdapterField(FieldsName.ValorSuportadoSaldo, FieldsDescription.ValorSuportadoSaldo, DbType.Decimal, 19, 2);
        /// <summary>
        /// These are the exceptions to the patterns above. AliqIcmsConfronto passes 19, 3 where the
        /// other rate columns pass 19, 6, and ValorUnitarioConfronto passes 19, 2 where the other
        /// unit values pass 19, 6.
        /// </summary>
        private TableAdapterField m_AliqIcmsConfronto = new TableAdapterField(FieldsName.AliqIcmsConfronto, FieldsDescription.AliqIcmsConfronto, DbType.Decimal, 19, 3);
        private TableAdapterField m_ValorUnitarioConfronto = new TableAdapterField(FieldsName.ValorUnitarioConfronto, FieldsDescription.ValorUnitarioConfronto, DbType.Decimal, 19, 2);
        private TableAdapterField m_ValorConfronto = new TableAdapterField(FieldsName.ValorConfronto, FieldsDescription.ValorConfronto, DbType.Decimal, 19, 2);
        /// <summary>
        /// Stores an integer, and the RessarcimentoICMSCat42CodLegalEnum property further down
        /// reads and writes this same field, so the two views can't drift apart.
        /// </summary>
        private TableAdapterField m_CodLegal = new TableAdapterField(FieldsName.CodLegal, FieldsDescription.CodLegal, DbType.Int32);
        private TableAdapterField m_ValorRessarcimento = new TableAdapterField(FieldsName.ValorRessarcimento, FieldsDescription.ValorRessarcimento, DbType.Decimal, 19, 2);
        private TableAdapterField m_ValorComplemento = new TableAdapterField(FieldsName.ValorComplemento, FieldsDescription.ValorComplemento, DbType.Decimal, 19, 2);
        private TableAdapterField m_ValorIcmsCreditoOperacaoPropria = new TableAdapterField(FieldsName.ValorIcmsCreditoOperacaoPropria, FieldsDescription.ValorIcmsCreditoOperacaoPropria, DbType.Decimal, 19, 2);

        /// <summary>
        /// Passes the table name and false to TableAdapter; the query methods get their own working
        /// instances through DBTaxOne.CreateObject.
        /// </summary>
        public RessarcimentoIcmsCat42Apuracao() : base("RessarcimentoIcmsCat42Apuracao", false)
        {
        }

        /// <summary>
        /// Each property forwards to its TableAdapterField. The getter converts with the Get method
        /// for the declared type, and the setter stores the value in Value. Getters return
        /// non-nullable types, so what an unset column yields depends on the Get method.
        /// </summary>
        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }


        public int RessarcimentoIcmsCat42Id
        {
            get { return m_RessarcimentoIcmsCat42Id.GetInt32(); }
            set { m_RessarcimentoIcmsCat42Id.Value = value; }
        }


        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }


        public int PeriodoId
        {
            get { return m_PeriodoId.GetInt32(); }
            set { m_PeriodoId.Value = value; }
        }


        public int NumeroOrdemId
        {
            get { return m_NumeroOrdemId.GetInt32(); }
            set { m_NumeroOrdemId.Value = value; }
        }


        /// <summary>
        /// The value compared against pIndOper in GetByDocumentosAnteriores; an integer code with
        /// no enum wrapper here.
        /// </summary>
        public int IndOper
        {
            get { return m_IndOper.GetInt32(); }
            set { m_IndOper.Value = value; }
        }


        public int ObjType
        {
            get { return m_ObjType.GetInt32(); }
            set { m_ObjType.Value = value; }
        }


        /// <summary>
        /// Matched exactly in GetByDocumento along with ObjType and SequencialItem; the three
        /// together identify a document line.
        /// </summary>
        public int DocEntry
        {
            get { return m_DocEntry.GetInt32(); }
            set { m_DocEntry.Value = value; }
        }


        public string TipoDocumento
        {
            get { return m_TipoDocumento.GetString(); }
            set { m_TipoDocumento.Value = value; }
        }


        /// <summary>
        /// GetByDocumentosAnteriores filters on this value with less-than-or-equal and sorts on it
        /// descending. The comparison uses the full DateTime, so if pData carries a time of day and
        /// stored values carry times, rows later that same day are left out.
        /// </summary>
        public DateTime DataMov
        {
            get { return m_DataMov.GetDateTime(); }
            set { m_DataMov.Value = value; }
        }


        public string Modelo
        {
            get { return m_Modelo.GetString(); }
            set { m_Modelo.Value = value; }
        }

        public string NumeroSerieEquipamento
        {
            get { return m_NumeroSerieEquipamento.GetString(); }
            set { m_NumeroSerieEquipamento.Value = value; }
        }

        public string Serie
        {
            get { return m_Serie.GetString(); }
            set { m_Serie.Value = value; }
        }


        public int Serial
        {
            get { return m_Serial.GetInt32(); }
            set { m_Serial.Value = value; }
        }


        public string ChaveAcesso
        {
            get { return m_ChaveAcesso.GetString(); }
            set { m_ChaveAcesso.Value = value; }
        }


        public string Participante
        {
            get { return m_Participante.GetString(); }
            set { m_Participante.Value = value; }
        }


        public string BPCode
        {
            get { return m_BPCode.GetString(); }
            set { m_BPCode.Value = value; }
        }


        public string BPName
        {
            get { return m_BPName.GetString(); }
            set { m_BPName.Value = value; }
        }


        public string CNPJ
        {
            get { return m_CNPJ.GetString(); }
            set { m_CNPJ.Value = value; }
        }


        public string CPF
        {
            get { return m_CPF.GetString(); }
            set { m_CPF.Value = value; }
        }


        public string SUFRAMA
        {
            get { return m_SUFRAMA.GetString(); }
            set { m_SUFRAMA.Value = value; }
        }


        public string IE
        {
            get { return m_IE.GetString(); }
            set { m_IE.Value = value; }
        }


        public string UF
        {
            get { return m_UF.GetString(); }
            set { m_UF.Value = value; }
        }


        public string PkAddres
        {
            get { return m_PkAddres.GetString(); }
            set { m_PkAddres.Value = value; }
        }


        public string Municipio
        {
            get { return m_Municipio.GetString(); }
            set { m_Municipio.Value = value; }
        }


        public string Endereco
        {
            get { return m_Endereco.GetString(); }
            set { m_Endereco.Value = value; }
        }


        public string Numero
        {
            get { return m_Numero.GetString(); }
            set { m_Numero.Value = value; }
        }


        public string Complemento
        {
            get { return m_Complemento.GetString(); }
            set { m_Complemento.Value = value; }
        }


        public string Bairro
        {
            get { return m_Bairro.GetString(); }
            set { m_Bairro.Value = value; }
        }


        public string Cep
        {
            get { return m_Cep.GetString(); }
            set { m_Cep.Value = value; }
        }


        public string Pais
        {
            get { return m_Pais.GetString(); }
            set { m_Pais.Value = value; }
        }


        public string CodIBGE
        {
            get { return m_CodIBGE.GetString(); }
            set { m_CodIBGE.Value = value; }
        }


        public int BaseObjType
        {
            get { return m_BaseObjType.GetInt32(); }
            set { m_BaseObjType.Value = value; }
        }


        public int BaseDocEntry
        {
            get { return m_BaseDocEntry.GetInt32(); }
            set { m_BaseDocEntry.Value = value; }
        }


        public int BaseLineNum
        {
            get { return m_BaseLineNum.GetInt32(); }
            set { m_BaseLineNum.Value = value; }
        }


        /// <summary>
        /// Read by GetByDocumento as the line number; BaseLineNum is a separate column that no
        /// query uses.
        /// </summary>
        public int SequencialItem
        {
            get { return m_SequencialItem.GetInt32(); }
            set { m_SequencialItem.Value = value; }
        }


        /// <summary>
        /// Compared by equality with pitemcode in GetByDocumentosAnteriores, so the code must match
        /// the stored text exactly as the database compares it.
        /// </summary>
        public string Item
        {
            get { return m_Item.GetString(); }
            set { m_Item.Value = value; }
        }


        public string Descricao
        {
            get { return m_Descricao.GetString(); }
            set { m_Descricao.Value = value; }
        }

        public string Unidade
        {
            get { return m_Unidade.GetString(); }
            set { m_Unidade.Value = value; }
        }

        /// <summary>
        /// Quantity properties accept any decimal; the field's 19, 3 arguments describe the column,
        /// and nothing in this class rounds the value before storing it.
        /// </summary>
        public decimal Quantidade
        {
            get { return m_Quantidade.GetDecimal(); }
            set { m_Quantidade.Value = value; }
        }


        public decimal ValorUnitario
        {
            get { return m_ValorUnitario.GetDecimal(); }
            set { m_ValorUnitario.Value = value; }
        }


        public decimal ValorMercadorias
        {
            get { return m_ValorMercadorias.GetDecimal(); }
            set { m_ValorMercadorias.Value = value; }
        }


        public decimal ValorContabil
        {
            get { return m_ValorContabil.GetDecimal(); }
            set { m_ValorContabil.Value = value; }
        }


        public string CFOP
        {
            get { return m_CFOP.GetString(); }
            set { m_CFOP.Value = value; }
        }


        public decimal BaseIcms
        {
            get { return m_BaseIcms.GetDecimal(); }
            set { m_BaseIcms.Value = value; }
        }


        public decimal AliqIcms
        {
            get { return m_AliqIcms.GetDecimal(); }
            set { m_AliqIcms.Value = value; }
        }


        public decimal ValorIcms
        {
            get { return m_ValorIcms.GetDecimal(); }
            set { m_ValorIcms.Value = value; }
        }


        public decimal MVASt
        {
            get { return m_MVASt.GetDecimal(); }
            set { m_MVASt.Value = value; }
        }


        public decimal BaseIcmsStAntecipado
        {
            get { return m_BaseIcmsStAntecipado.GetDecimal(); }
            set { m_BaseIcmsStAntecipado.Value = value; }
        }


        public decimal AliqIcmsStAntecipado
        {
            get { return m_AliqIcmsStAntecipado.GetDecimal(); }
            set { m_AliqIcmsStAntecipado.Value = value; }
        }


        public decimal ValorIcmsStAntecipado
        {
            get { return m_ValorIcmsStAntecipado.GetDecimal(); }
            set { m_ValorIcmsStAntecipado.Value = value; }
        }


        public decimal ValorIcmsTotal
        {
            get { return m_ValorIcmsTotal.GetDecimal(); }
            set { m_ValorIcmsTotal.Value = value; }
        }


        /// <summary>
        /// Entry, exit and balance quantities are separate stored columns. Nothing in this class
        /// computes the balance from the other two; they hold whatever the caller sets.
        /// </summary>
        public decimal QuantidadeEntrada
        {
            get { return m_QuantidadeEntrada.GetDecimal(); }
            set { m_QuantidadeEntrada.Value = value; }
        }


        public decimal QuantidadeSaida
        {
            get { return m_QuantidadeSaida.GetDecimal(); }
            set { m_QuantidadeSaida.Value = value; }
        }

        public decimal QuantidadeSaldo
        {
            get { return m_QuantidadeSaldo.GetDecimal(); }
            set { m_QuantidadeSaldo.Value = value; }
        }


        public decimal ValorUnitarioSaldo
        {
            get { return m_ValorUnitarioSaldo.GetDecimal(); }
            set { m_ValorUnitarioSaldo.Value = value; }
        }


        /// <summary>
        /// The per-unit and total "Suportado" values are independent columns here: nothing in this
        /// class multiplies one by a quantity to get the other.
        /// </summary>
        public decimal ValorUnitarioSuportadoEntrada
        {
            get { return m_ValorUnitarioSuportadoEntrada.GetDecimal(); }
            set { m_ValorUnitarioSuportadoEntrada.Value = value; }
        }

        public decimal ValorUnitarioSuportadoSaida
        {
            get { return m_ValorUnitarioSuportadoSaida.GetDecimal(); }
            set { m_ValorUnitarioSuportadoSaida.Value = value; }
        }


        public decimal ValorSuportadoEntrada
        {
            get { return m_ValorSuportadoEntrada.GetDecimal(); }
            set { m_ValorSuportadoEntrada.Value = value; }
        }


        public decimal ValorSuportadoSaida
        {
            get { return m_ValorSuportadoSaida.GetDecimal(); }
            set { m_ValorSuportadoSaida.Value = value; }
        }


        public decimal ValorSuportadoSaldo
        {
            get { return m_ValorSuportadoSaldo.GetDecimal(); }
            set { m_ValorSuportadoSaldo.Value = value; }
        }


        public decimal AliqIcmsConfronto
        {
            get { return m_AliqIcmsConfronto.GetDecimal(); }
            set { m_AliqIcmsConfronto.Value = value; }
        }


        public decimal ValorUnitarioConfronto
        {
            get { return m_ValorUnitarioConfronto.GetDecimal(); }
            set { m_ValorUnitarioConfronto.Value = value; }
        }


        /// <summary>
        /// Stored as given; no property here derives it from ValorUnitarioConfronto or
        /// AliqIcmsConfronto.
        /// </summary>
        public decimal ValorConfronto
        {
            get { return m_ValorConfronto.GetDecimal(); }
            set { m_ValorConfronto.Value = value; }
        }


        public int CodLegal
        {
            get { return m_CodLegal.GetInt32(); }
            set { m_CodLegal.Value = value; }
        }


        /// <summary>
        /// Enum view over CodLegal. The getter casts the stored integer, and in C# a cast to an
        /// enum gives back a number with no named member as an enum value without error. The setter
        /// converts with To&lt;int&gt;() and stores through CodLegal.
        /// </summary>
        public RessarcimentoICMSCat42CodigoLegalEnum RessarcimentoICMSCat42CodLegalEnum
        {
            get { return (RessarcimentoICMSCat42CodigoLegalEnum)CodLegal; }
            set { CodLegal = value.To<int>(); }
        }

        /// <summary>
        /// ValorRessarcimento and ValorComplemento are plain stored amounts that any caller can
        /// set; this class does not keep them consistent with each other.
        /// </summary>
        public decimal ValorRessarcimento
        {
            get { return m_ValorRessarcimento.GetDecimal(); }
            set { m_ValorRessarcimento.Value = value; }
        }


        public decimal ValorComplemento
        {
            get { return m_ValorComplemento.GetDecimal(); }
            set { m_ValorComplemento.Value = value; }
        }


        public decimal ValorIcmsCreditoOperacaoPropria
        {
            get { return m_ValorIcmsCreditoOperacaoPropria.GetDecimal(); }
            set { m_ValorIcmsCreditoOperacaoPropria.Value = value; }
        }


        /// <summary>
        /// The ICMS-ST properties come after the other properties, though their fields are declared
        /// next to ValorIcms; each still reads its own field.
        /// </summary>
        public decimal BaseIcmsSt
        {
            get { return m_BaseIcmsSt.GetDecimal(); }
            set { m_BaseIcmsSt.Value = value; }
        }


        public decimal AliqIcmsSt
        {
            get { return m_AliqIcmsSt.GetDecimal(); }
            set { m_AliqIcmsSt.Value = value; }
        }


        public decimal ValorIcmsSt
        {
            get { return m_ValorIcmsSt.GetDecimal(); }
            set { m_ValorIcmsSt.Value = value; }
        }


        /// <summary>
        /// Returns up to pQtdRegistros rows for one item and one IndOper from closed headers of
        /// entity pEntity, dated on or before pData, with ObjType in pobjecType, newest first.
        /// Example: pQtdRegistros 2 and matching rows dated days 1, 5 and 9 of a month, with pData
        /// on day 7: the day-9 row fails the date filter, and the result is day 5 then day 1. With
        /// no match the method returns whatever FillCollection gives for an empty result.
        /// </summary>
        public List<RessarcimentoIcmsCat42Apuracao> GetByDocumentosAnteriores(int pEntity, int pQtdRegistros,  int pIndOper, string pitemcode, DateTime pData, int[] pobjecType)
        {

            // The query is built on new objects from DBTaxOne.CreateObject rather than on this
            // instance. tab supplies the header's columns and tab_item supplies the columns of
            // this table.
            RessarcimentoIcmsCat42 tab = DBTaxOne.CreateObject<RessarcimentoIcmsCat42>();
            RessarcimentoIcmsCat42Apuracao tab_item = DBTaxOne.CreateObject<RessarcimentoIcmsCat42Apuracao>();
            // T0 aliases this table and T1 the header. The WHERE mixes columns of both, so the
            // join added below is what gives the header columns a table to come from.
            TableQuery cmdQuery = new TableQuery(tab_item, true, "T0");
            TableQuery cmdQueryMain = new TableQuery(tab, false, "T1");
            // Top caps the number of rows returned; together with the descending DataMov order it
            // keeps the most recent ones.
            cmdQuery.Top = pQtdRegistros; 
            
            // The join compares an item column with the header's ID. The item column is looked up
            // under the name constant of
            // RessarcimentoIcmsCat42RegistroSaldos.FieldsName.RessarcimentoIcmsCat42Id, and the
            // header's ID column goes in Value1Column as the other side.
            QueryParam Param_Cab_Irr = new QueryParam(tab_item.Collumns[RessarcimentoIcmsCat42RegistroSaldos.FieldsName.RessarcimentoIcmsCat42Id]);
            Param_Cab_Irr.Value1Column = new QueryParam(tab.Collumns[RessarcimentoIcmsCat42.FieldsName.ID]);
            cmdQuery.Joins.Add(new Join(cmdQueryMain, new WhereCollection(Param_Cab_Irr)));
            // Entity is filtered on the header's EntidadeId, not on this table's own column.
            cmdQuery.Where.Add(new QueryParam(tab.Collumns[RessarcimentoIcmsCat42.FieldsName.EntidadeId], eCondition.EqualTo, pEntity));
            // Only rows whose header status equals RessarcimentoICMSCat42StatusEnum.Fechado
            // qualify, so movements in headers with any other status are ignored.
            cmdQuery.Where.Add(new QueryParam(tab.Collumns[RessarcimentoIcmsCat42.FieldsName.RessarcimentoStStatusId], eCondition.EqualTo, RessarcimentoICMSCat42StatusEnum.Fechado));
            // LessThanEqualTo keeps rows dated exactly at pData as well as earlier ones.
            cmdQuery.Where.Add(new QueryParam(tab_item.Collumns[RessarcimentoIcmsCat42Apuracao.FieldsName.DataMov], eCondition.LessThanEqualTo, pData));
            cmdQuery.Where.Add(new QueryParam(tab_item.Collumns[RessarcimentoIcmsCat42Apuracao.FieldsName.IndOper], eCondition.EqualTo, pIndOper));
            cmdQuery.Where.Add(new QueryParam(tab_item.Collumns[RessarcimentoIcmsCat42Apuracao.FieldsName.Item], eCondition.EqualTo, pitemcode));
            // Matches any of the ObjType codes in the pobjecType array, so one call can cover
            // several document types.
            cmdQuery.Where.Add(new QueryParam(tab_item.Collumns[RessarcimentoIcmsCat42Apuracao.FieldsName.ObjType], eCondition.In, pobjecType));
            // Sorting is by DataMov alone. Rows with equal dates come back in no order this query
            // fixes, so when Top cuts through such rows, which ones survive is not set here.
            cmdQuery.OrderBy.Add(new OrderBy(new QueryParam(tab_item.Collumns[RessarcimentoIcmsCat42Apuracao.FieldsName.DataMov])) { Order = eOrder.DESC  } );
            // FillCollection runs the query and returns the rows as new
            // RessarcimentoIcmsCat42Apuracao objects in the order set above.
            return FillCollection<RessarcimentoIcmsCat42Apuracao>(cmdQuery);
        }


        /// <summary>
        /// Returns the rows of closed headers of entity pEntity that record one document line,
        /// given by pObjType, pDocEntry and pLineNum. It returns a list because nothing in the
        /// query limits the result to one row: the same line may be stored under more than one
        /// closed header. There is no Top and no ordering.
        /// </summary>
        public List<RessarcimentoIcmsCat42Apuracao> GetByDocumento(int pEntity, int pObjType, int pDocEntry, int pLineNum)
        {

            // Like the method above, the query is built on fresh objects from
            // DBTaxOne.CreateObject, not on this instance's values.
            RessarcimentoIcmsCat42 tab = DBTaxOne.CreateObject<RessarcimentoIcmsCat42>();
            RessarcimentoIcmsCat42Apuracao tab_item = DBTaxOne.CreateObject<RessarcimentoIcmsCat42Apuracao>();
            TableQuery cmdQuery = new TableQuery(tab_item, true, "T0");
            TableQuery cmdQueryMain = new TableQuery(tab, false, "T1");

            // Same join as in GetByDocumentosAnteriores: the item column found under the
            // RegistroSaldos name constant is compared with the header's ID.
            QueryParam Param_Cab_Irr = new QueryParam(tab_item.Collumns[RessarcimentoIcmsCat42RegistroSaldos.FieldsName.RessarcimentoIcmsCat42Id]);
            Param_Cab_Irr.Value1Column = new QueryParam(tab.Collumns[RessarcimentoIcmsCat42.FieldsName.ID]);
            cmdQuery.Joins.Add(new Join(cmdQueryMain, new WhereCollection(Param_Cab_Irr)));
            // As above, the entity comes from the joined header's EntidadeId.
            cmdQuery.Where.Add(new QueryParam(tab.Collumns[RessarcimentoIcmsCat42.FieldsName.EntidadeId], eCondition.EqualTo, pEntity));
            // Lines that appear only in headers with a status other than Fechado are not returned,
            // so callers get an empty result for them.
            cmdQuery.Where.Add(new QueryParam(tab.Collumns[RessarcimentoIcmsCat42.FieldsName.RessarcimentoStStatusId], eCondition.EqualTo, RessarcimentoICMSCat42StatusEnum.Fechado));
            cmdQuery.Where.Add(new QueryParam(tab_item.Collumns[RessarcimentoIcmsCat42Apuracao.FieldsName.ObjType], eCondition.EqualTo, pObjType));
            cmdQuery.Where.Add(new QueryParam(tab_item.Collumns[RessarcimentoIcmsCat42Apuracao.FieldsName.DocEntry], eCondition.EqualTo, pDocEntry));
            // pLineNum is compared with SequencialItem, not with BaseLineNum, so callers must pass
            // the value stored in SequencialItem.
            cmdQuery.Where.Add(new QueryParam(tab_item.Collumns[RessarcimentoIcmsCat42Apuracao.FieldsName.SequencialItem], eCondition.EqualTo, pLineNum));
            // FillCollection runs the query and returns every matching row as a
            // RessarcimentoIcmsCat42Apuracao.
            return FillCollection<RessarcimentoIcmsCat42Apuracao>(cmdQuery);
        }

    }
}
