/*
 * Describes the columns of the table registered as OMVF and the SQL Server indexes to build on it.
 * The public FieldsName struct holds each column name once as a string. A private
 * TableAdapterField per column pairs that name with an integer or a DbType, and decimal columns
 * add a precision and scale from the constants below. The constructor hands "OMVF" to
 * TaxOneTabelaTemporaria, whose DBName and TableName later fill the index statements built by
 * GetQueryForCreateIndex. No SQL runs here: the caller executes the returned statements, and the
 * table must already exist for any of them to succeed.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;

namespace GaldeZa.DI.TabelasTemporarias
{
    /// <summary>
    /// Column definitions are instance fields, so each OMVF object builds its own set of
    /// TableAdapterField objects when it is created. Every one of them passes null as its second
    /// argument.
    /// </summary>
    public class OMVF : TaxOneTabelaTemporaria, ICreateIndex
    {
        /// <summary>
        /// Precision shared by most decimal columns. With scale 6, precision 19 leaves 13 digits
        /// before the point, so the largest value is 9999999999999.999999.
        /// </summary>
        private const int iDecimalPrecion = 19;
        /// <summary>
        /// Used by only two columns, VatSum and DocTotal. Precision 20 with scale 6 allows 14
        /// integer digits, one more than iDecimalPrecion, so these two columns hold values up to
        /// ten times larger than the other decimals.
        /// </summary>
        private const int iDecimalPrecionHana = 20;
        /// <summary>
        /// Scale shared by every decimal column here. A value such as 12.3456789 has more
        /// fractional digits than fit and can be kept only as 12.345679. Changing this constant
        /// changes all decimal columns at once.
        /// </summary>
        private const int iDecimalScale = 6;

        /// <summary>
        /// Passes the literal "OMVF" and false to TaxOneTabelaTemporaria. C# runs the field
        /// initializers below before this base constructor call, so every TableAdapterField already
        /// exists when the base constructor runs.
        /// </summary>
        public OMVF() : base("OMVF", false)
        {
        }

        /// <summary>
        /// Each public static readonly string equals its own member name. Callers and the field
        /// definitions below therefore name a column through one member instead of repeating
        /// literals. The struct has only static members and is never instantiated here. Changing a
        /// value renames the column in the field definitions but not in the index SQL, which spells
        /// Computador, Usuario, IndOper, ObjType, DocEntry and DocDate by hand.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Computador = "Computador";
            public static readonly string Usuario = "Usuario";
            public static readonly string Entidade = "Entidade";
            public static readonly string IndOper = "IndOper";
            public static readonly string BusinessPlaceId = "BusinessPlaceId";
            public static readonly string ObjType = "ObjType";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string DocCur = "DocCur";
            public static readonly string Comments = "Comments";
            public static readonly string TransId = "TransId";
            public static readonly string Status = "Status";
            public static readonly string NaoTributarOperacaoNaoRealizada = "NaoTributarOperacaoNaoRealizada";
            public static readonly string GroupName = "GroupName";
            public static readonly string CardCode = "CardCode";
            public static readonly string CardName = "CardName";
            public static readonly string TaxDate = "TaxDate";
            public static readonly string DocDate = "DocDate";
            public static readonly string DocTime = "DocTime";
            public static readonly string CompDate = "CompDate";
            public static readonly string Project = "Project";
            public static readonly string SeqCode = "SeqCode";
            public static readonly string Model = "Model";
            /// <summary>
            /// Modelo is a separate column from Model above. Their fields take the integers 3 and
            /// 20 respectively, so the two must not be swapped.
            /// </summary>
            public static readonly string Modelo = "Modelo";
            public static readonly string Especie = "Especie";
            public static readonly string SeriesStr = "SeriesStr";
            public static readonly string SubStr = "SubStr";
            public static readonly string Serial = "Serial";
            public static readonly string POSManufSN = "POSManufSN";
            public static readonly string ChaveAcesso = "ChaveAcesso";
            public static readonly string DiscPrcnt = "DiscPrcnt";
            public static readonly string DisSum = "DisSum";
            public static readonly string VatSum = "VatSum";
            public static readonly string DpmAmnt = "DpmAmnt";
            public static readonly string DocTotal = "DocTotal";
            public static readonly string Incoterms = "Incoterms";
            public static readonly string Vehicle = "Vehicle";
            public static readonly string VidState = "VidState";
            public static readonly string Carrier = "Carrier";
            public static readonly string QoP = "QoP";
            public static readonly string PackDesk = "PackDesk";
            public static readonly string Brand = "Brand";
            public static readonly string NetWeight = "NetWeight";
            public static readonly string GrsWeight = "GrsWeight";
            public static readonly string DocDueDate = "DocDueDate";
            public static readonly string Installmnt = "Installmnt";
            public static readonly string EnergConsCls = "EnergConsCls";
            public static readonly string Participante = "Participante";
            public static readonly string State = "State";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string IE = "IE";
            public static readonly string IM = "IM";
            public static readonly string CPF = "CPF";
            public static readonly string Suframa = "Suframa";
            public static readonly string Municipio = "Municipio";
            public static readonly string Endereco = "Endereco";
            public static readonly string Numero = "Numero";
            public static readonly string Complemento = "Complemento";
            public static readonly string Pais = "Pais";
            public static readonly string Bairro = "Bairro";
            public static readonly string CodIBGE = "CodIBGE";
            public static readonly string Cep = "Cep";
            public static readonly string ProdutorRural = "ProdutorRural";
            public static readonly string Email = "Email";
            public static readonly string Fone1 = "Fone1";
            public static readonly string Fone2 = "Fone2";
            public static readonly string FoneFax = "FoneFax";
            public static readonly string Footer = "Footer";
            public static readonly string Header = "Header";
            public static readonly string NfRef = "NfRef";
            public static readonly string U_B1SYS_SubscrCode = "U_B1SYS_SubscrCode";
            public static readonly string FaseTipoUtilizacao = "FaseTipoUtilizacao";
            /// <summary>
            /// U_B1SYS_TensGrpCode is a different column from CodGrupoTensao further down. This one
            /// is declared as DbType.Int32, the other as DbType.Int16.
            /// </summary>
            public static readonly string U_B1SYS_TensGrpCode = "U_B1SYS_TensGrpCode";
            public static readonly string NumeroTerminalTelefonico = "NumeroTerminalTelefonico";
            public static readonly string NumeroTerminalTelefonicoPrincipal = "NumeroTerminalTelefonicoPrincipal";
            public static readonly string TipoCliente = "TipoCliente";
            public static readonly string CodigoClasseConsumo = "CodigoClasseConsumo";
            public static readonly string ChaveAutenticacao = "ChaveAutenticacao";
            public static readonly string OrigemIbge = "OrigemIbge";
            public static readonly string DocRate = "DocRate";
            public static readonly string U_SituacaoDocumento = "U_SituacaoDocumento";
            public static readonly string IndNatFrete = "IndNatFrete";
            public static readonly string Participacao = "Participacao";
            public static readonly string EntregaFutura = "EntregaFutura";
            public static readonly string EntregaFuturaVinculado = "EntregaFuturaVinculado";
            public static readonly string SerialNfse = "SerialNfse";
            public static readonly string IndicadorTitulo = "IndicadorTitulo";
            public static readonly string MunIBGEOrigem = "MunIBGEOrigem";
            public static readonly string MunIBGEDestino = "MunIBGEDestino";
            public static readonly string UFOrigemIbge = "UFOrigemIbge";
            public static readonly string UFDestinoIbge = "UFDestinoIbge";
            public static readonly string TipoNeg = "TipoNeg";
            public static readonly string ExigibIss = "ExigibIss";
            public static readonly string RegEspTrib = "RegEspTrib";
            public static readonly string MotivNRet = "MotivNRet";
            public static readonly string BensIntermediarios = "BensIntermediarios";
            public static readonly string DescontoCondicionado = "DescontoCondicionado";
            public static readonly string RetOrgaoPublico = "RetOrgaoPublico";
            public static readonly string CodigoCei = "CodigoCei";
            public static readonly string CodigoObra = "CodigoObra";
            public static readonly string NaturezaOperacao = "NaturezaOperacao";
            public static readonly string OrgaoPublico = "OrgaoPublico";
            public static readonly string DocNum = "DocNum";
            public static readonly string ExibilidadeISSNFe = "ExibilidadeISSNFe";
            public static readonly string IndicadorIE = "IndicadorIE";
            public static readonly string SimplesNacional = "SimplesNacional";
            public static readonly string IndicadorConsumidor = "IndicadorConsumidor";
            public static readonly string TipoReceitaD600 = "TipoReceitaD600";
            public static readonly string SistemaOrigem = "SistemaOrigem";
            public static readonly string NumeroFiscalEletronico = "NumeroFiscalEletronico";
            public static readonly string DataCompetencia = "DataCompetencia";
            public static readonly string ValorTotalFaturaComercial = "ValorTotalFaturaComercial";
            public static readonly string PrestadorServico = "PrestadorServico";
            public static readonly string NumAtCard = "NumAtCard";
            public static readonly string DataLeituraAnterior = "DataLeituraAnterior";
            public static readonly string DataLeituraAtual = "DataLeituraAtual";
            public static readonly string PaidSum = "PaidSum";
            public static readonly string GnreProd = "GnreProd";
            public static readonly string CancelamentoForaPeriodo = "CancelamentoForaPeriodo";
            public static readonly string CodNatRend = "CodNatRend";
            public static readonly string TipoObraReinf = "TipoObraReinf";
            public static readonly string TipoRepasseReinf = "TipoRepasseReinf";
            public static readonly string IndComReinf = "IndComReinf";
            public static readonly string IndAquisReinf = "IndAquisReinf";
            public static readonly string NroInscRuralReinf = "NroInscRuralReinf";
            public static readonly string CreateDate = "CreateDate";
            public static readonly string TipoCTe = "TipoCTe";
            public static readonly string MunUfOrigem = "MunUfOrigem";
            public static readonly string MunUfDestino = "MunUfDestino";
            public static readonly string TipoDocArrecadacao = "TipoDocArrecadacao";
            public static readonly string NumDocArrecadacaoEstadual = "NumDocArrecadacaoEstadual";
            public static readonly string UFPrestacao = "UFPrestacao";
            public static readonly string MunicipioPrestacao = "MunicipioPrestacao";
            public static readonly string ChaveAcessoCTeSubstituido = "ChaveAcessoCTeSubstituido";
            public static readonly string FinalidadeDoc = "FinalidadeDoc";
            public static readonly string TipoFaturamento = "TipoFaturamento";
            public static readonly string IndicadorPrePago = "IndicadorPrePago";
            public static readonly string TipoLigacao = "TipoLigacao";
            public static readonly string CodGrupoTensao = "CodGrupoTensao";            
            public static readonly string CodRegEspecTrib = "CodRegEspecTrib";
            public static readonly string IndIncidenciaISS = "IndIncidenciaISS";
            public static readonly string IdEstrangeiro = "IdEstrangeiro";
            public static readonly string BplName = "BplName";
            public static readonly string BplCnpj = "BplCnpj";
            public static readonly string BplIE = "BplIE";
            public static readonly string BplState = "BplState";
            public static readonly string BplMunicipio = "BplMunicipio";
            /// <summary>
            /// Unlike NaoTributarOperacaoNaoRealizada, whose field is declared with the integer 1,
            /// this column's field uses DbType.Boolean. The two similar names therefore carry
            /// values of different types.
            /// </summary>
            public static readonly string NaoTributarOperacaoNaoRealizadaICMSST = "NaoTributarOperacaoNaoRealizadaICMSST";
            public static readonly string Observacao = "Observacao";
            public static readonly string PesoLiquido = "PesoLiquido";
            public static readonly string PesoBruto = "PesoBruto";
        }

        /// <summary>
        /// First of the per-column definitions. Each passes a FieldsName value, null, and then
        /// either an integer (100 here) or a DbType. Decimal columns also pass precision and scale
        /// from the constants above. Computador is the leading key column of IDX_COMP_USU_INDOPER.
        /// </summary>
        private TableAdapterField m_Computador = new TableAdapterField(FieldsName.Computador, null, 100);
        /// <summary>
        /// Usuario is an Int32 column and the second key column of IDX_COMP_USU_INDOPER, after
        /// Computador.
        /// </summary>
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, null, DbType.Int32);
        private TableAdapterField m_Entidade = new TableAdapterField(FieldsName.Entidade, null, DbType.Int32);
        /// <summary>
        /// IndOper takes the integer 1 and is the third and last key column of
        /// IDX_COMP_USU_INDOPER.
        /// </summary>
        private TableAdapterField m_IndOper = new TableAdapterField(FieldsName.IndOper, null, 1);
        private TableAdapterField m_BusinessPlaceId = new TableAdapterField(FieldsName.BusinessPlaceId, null, DbType.Int32);
        /// <summary>
        /// ObjType is the leading column of IDX_OBJTYPE_DOCENTRY, and DocEntry below is its second.
        /// </summary>
        private TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, null, 40);
        private TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, null, DbType.Int32);
        private TableAdapterField m_DocCur = new TableAdapterField(FieldsName.DocCur, null, 5);
        private TableAdapterField m_Comments = new TableAdapterField(FieldsName.Comments, null, 300);
        private TableAdapterField m_TransId = new TableAdapterField(FieldsName.TransId, null, DbType.Int32);
        private TableAdapterField m_Status = new TableAdapterField(FieldsName.Status, null, 2);
        private TableAdapterField m_NaoTributarOperacaoNaoRealizada = new TableAdapterField(FieldsName.NaoTributarOperacaoNaoRealizada, null, 1);
        private TableAdapterField m_GroupName = new TableAdapterField(FieldsName.GroupName, null, 400);
        private TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, null, 30);
        private TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, null, 200);
        private TableAdapterField m_TaxDate = new TableAdapterField(FieldsName.TaxDate, null, DbType.DateTime);
        /// <summary>
        /// DocDate is the only key column of IDX_DOCDATE.
        /// </summary>
        private TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, null, DbType.DateTime);
        /// <summary>
        /// DocTime is declared with the integer 5 rather than DbType.DateTime, so it is stored
        /// apart from and differently from DocDate.
        /// </summary>
        private TableAdapterField m_DocTime = new TableAdapterField(FieldsName.DocTime, null, 5);
        private TableAdapterField m_CompDate = new TableAdapterField(FieldsName.CompDate, null, DbType.DateTime);
        private TableAdapterField m_Project = new TableAdapterField(FieldsName.Project, null, 50);
        private TableAdapterField m_SeqCode = new TableAdapterField(FieldsName.SeqCode, null, DbType.Int32);
        private TableAdapterField m_Model = new TableAdapterField(FieldsName.Model, null, 20);
        private TableAdapterField m_Modelo = new TableAdapterField(FieldsName.Modelo, null, 3);
        private TableAdapterField m_Especie = new TableAdapterField(FieldsName.Especie, null, 10);
        private TableAdapterField m_SeriesStr = new TableAdapterField(FieldsName.SeriesStr, null, 6);
        private TableAdapterField m_SubStr = new TableAdapterField(FieldsName.SubStr, null, 6);
        private TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, null, DbType.Int32);
        private TableAdapterField m_POSManufSN = new TableAdapterField(FieldsName.POSManufSN, null, 20);
        private TableAdapterField m_ChaveAcesso = new TableAdapterField(FieldsName.ChaveAcesso, null, 60);
        /// <summary>
        /// DiscPrcnt, DisSum and DpmAmnt use iDecimalPrecion and iDecimalScale, giving precision 19
        /// and scale 6.
        /// </summary>
        private TableAdapterField m_DiscPrcnt = new TableAdapterField(FieldsName.DiscPrcnt, null, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        private TableAdapterField m_DisSum = new TableAdapterField(FieldsName.DisSum, null, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        /// <summary>
        /// VatSum uses iDecimalPrecionHana, so it gets precision 20 while its neighbours DisSum and
        /// DpmAmnt get 19.
        /// </summary>
        private TableAdapterField m_VatSum = new TableAdapterField(FieldsName.VatSum, null, DbType.Decimal, iDecimalPrecionHana, iDecimalScale);
        private TableAdapterField m_DpmAmnt = new TableAdapterField(FieldsName.DpmAmnt, null, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        /// <summary>
        /// DocTotal also uses iDecimalPrecionHana. It is the only other column at precision 20
        /// besides VatSum.
        /// </summary>
        private TableAdapterField m_DocTotal = new TableAdapterField(FieldsName.DocTotal, null, DbType.Decimal, iDecimalPrecionHana, iDecimalScale);
        private TableAdapterField m_Incoterms = new TableAdapterField(FieldsName.Incoterms, null, 6);
        private TableAdapterField m_Vehicle = new TableAdapterField(FieldsName.Vehicle, null, 20);
        private TableAdapterField m_VidState = new TableAdapterField(FieldsName.VidState, null, 6);
        private TableAdapterField m_Carrier = new TableAdapterField(FieldsName.Carrier, null, 30);
        private TableAdapterField m_QoP = new TableAdapterField(FieldsName.QoP, null, DbType.Int32);
        private TableAdapterField m_PackDesk = new TableAdapterField(FieldsName.PackDesk, null, 20);
        private TableAdapterField m_Brand = new TableAdapterField(FieldsName.Brand, null, 40);
        private TableAdapterField m_NetWeight = new TableAdapterField(FieldsName.NetWeight, null, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        private TableAdapterField m_GrsWeight = new TableAdapterField(FieldsName.GrsWeight, null, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        private TableAdapterField m_DocDueDate = new TableAdapterField(FieldsName.DocDueDate, null, DbType.DateTime);
        private TableAdapterField m_Installmnt = new TableAdapterField(FieldsName.Installmnt, null, DbType.Int32);
        private TableAdapterField m_EnergConsCls = new TableAdapterField(FieldsName.EnergConsCls, null, DbType.Int32);
        private TableAdapterField m_Participante = new TableAdapterField(FieldsName.Participante, null, 60);
        private TableAdapterField m_State = new TableAdapterField(FieldsName.State, null, 2);
        private TableAdapterField m_CNPJ = new TableAdapterField(FieldsName.CNPJ, null, 200);
        private TableAdapterField m_IE = new TableAdapterField(FieldsName.IE, null, 200);
        private TableAdapterField m_IM = new TableAdapterField(FieldsName.IM, null, 200);
        private TableAdapterField m_CPF = new TableAdapterField(FieldsName.CPF, null, 200);
        private TableAdapterField m_Suframa = new TableAdapterField(FieldsName.Suframa, null, 9);
        private TableAdapterField m_Municipio = new TableAdapterField(FieldsName.Municipio, null, 100);
        private TableAdapterField m_Endereco = new TableAdapterField(FieldsName.Endereco, null, 60);
        private TableAdapterField m_Numero = new TableAdapterField(FieldsName.Numero, null, 10);
        private TableAdapterField m_Complemento = new TableAdapterField(FieldsName.Complemento, null, 200);
        private TableAdapterField m_Pais = new TableAdapterField(FieldsName.Pais, null, 5);
        private TableAdapterField m_Bairro = new TableAdapterField(FieldsName.Bairro, null, 60);
        private TableAdapterField m_CodIBGE = new TableAdapterField(FieldsName.CodIBGE, null, 7);
        private TableAdapterField m_Cep = new TableAdapterField(FieldsName.Cep, null, 20);
        private TableAdapterField m_ProdutorRural = new TableAdapterField(FieldsName.ProdutorRural, null, 1);
        private TableAdapterField m_Email = new TableAdapterField(FieldsName.Email, null, 200);
        private TableAdapterField m_Fone1 = new TableAdapterField(FieldsName.Fone1, null, 200);
        private TableAdapterField m_Fone2 = new TableAdapterField(FieldsName.Fone2, null, 200);
        private TableAdapterField m_FoneFax = new TableAdapterField(FieldsName.FoneFax, null, 200);
        private TableAdapterField m_Footer = new TableAdapterField(FieldsName.Footer, null, 500);
        private TableAdapterField m_Header = new TableAdapterField(FieldsName.Header, null, 500);
        private TableAdapterField m_NfRef = new TableAdapterField(FieldsName.NfRef, null, 240);
        private TableAdapterField m_U_B1SYS_SubscrCode = new TableAdapterField(FieldsName.U_B1SYS_SubscrCode, null, DbType.Int32);
        private TableAdapterField m_U_B1SYS_TensGrpCode = new TableAdapterField(FieldsName.U_B1SYS_TensGrpCode, null, DbType.Int32);        
        private TableAdapterField m_NumeroTerminalTelefonico = new TableAdapterField(FieldsName.NumeroTerminalTelefonico, null, 11);
        private TableAdapterField m_NumeroTerminalTelefonicoPrincipal = new TableAdapterField(FieldsName.NumeroTerminalTelefonicoPrincipal, null, 11);
        private TableAdapterField m_TipoCliente = new TableAdapterField(FieldsName.TipoCliente, null, 2);        
        private TableAdapterField m_CodigoClasseConsumo = new TableAdapterField(FieldsName.CodigoClasseConsumo, null, 100);
        private TableAdapterField m_FaseTipoUtilizacao = new TableAdapterField(FieldsName.FaseTipoUtilizacao, null, DbType.Int32);
        private TableAdapterField m_ChaveAutenticacao = new TableAdapterField(FieldsName.ChaveAutenticacao, null, 44);
        private TableAdapterField m_OrigemIbge = new TableAdapterField(FieldsName.OrigemIbge, null, 7);
        /// <summary>
        /// DocRate takes the same decimal shape as the discount fields: precision 19, scale 6.
        /// </summary>
        private TableAdapterField m_DocRate = new TableAdapterField(FieldsName.DocRate, null, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        private TableAdapterField m_U_SituacaoDocumento = new TableAdapterField(FieldsName.U_SituacaoDocumento, null, 7);
        /// <summary>
        /// The field is named m_IndFrete, but its column comes from FieldsName.IndNatFrete, so the
        /// column is IndNatFrete. Search by the FieldsName member, not by the field name.
        /// </summary>
        private TableAdapterField m_IndFrete = new TableAdapterField(FieldsName.IndNatFrete, null, 7);
        private TableAdapterField m_Participacao = new TableAdapterField(FieldsName.Participacao, null, 60);
        private TableAdapterField m_EntregaFutura = new TableAdapterField(FieldsName.EntregaFutura, null, 10);
        private TableAdapterField m_EntregaFuturaVinculado = new TableAdapterField(FieldsName.EntregaFuturaVinculado, null, 10);
        private TableAdapterField m_SerialNfse = new TableAdapterField(FieldsName.SerialNfse, null, 50);
        private TableAdapterField m_IndicadorTitulo = new TableAdapterField(FieldsName.IndicadorTitulo, null, 60);
        private TableAdapterField m_MunIBGEOrigem = new TableAdapterField(FieldsName.MunIBGEOrigem, null, 10);
        private TableAdapterField m_MunIBGEDestino = new TableAdapterField(FieldsName.MunIBGEDestino, null, 10);
        private TableAdapterField m_UFOrigemIbge = new TableAdapterField(FieldsName.UFOrigemIbge, null, 7);
        private TableAdapterField m_UFDestinoIbge = new TableAdapterField(FieldsName.UFDestinoIbge, null, 7);
        private TableAdapterField m_TipoNeg = new TableAdapterField(FieldsName.TipoNeg, null, 1);
        private TableAdapterField m_ExigibIss = new TableAdapterField(FieldsName.ExigibIss, null, 1);
        private TableAdapterField m_RegEspTrib = new TableAdapterField(FieldsName.RegEspTrib, null, 2);
        private TableAdapterField m_MotivNRet = new TableAdapterField(FieldsName.MotivNRet, null, 2);
        private TableAdapterField m_BensIntermediarios = new TableAdapterField(FieldsName.BensIntermediarios, null, 1);
        private TableAdapterField m_DescontoCondicionado = new TableAdapterField(FieldsName.DescontoCondicionado, null, 2);
        private TableAdapterField m_RetOrgaoPublico = new TableAdapterField(FieldsName.RetOrgaoPublico, null, 2);
        private TableAdapterField m_CodigoCei = new TableAdapterField(FieldsName.CodigoCei, null, 30);
        private TableAdapterField m_CodigoObra = new TableAdapterField(FieldsName.CodigoObra, null, 20);
        private TableAdapterField m_NaturezaOperacao = new TableAdapterField(FieldsName.NaturezaOperacao, null, 5);
        private TableAdapterField m_OrgaoPublico = new TableAdapterField(FieldsName.OrgaoPublico, null, DbType.Int32);
        private TableAdapterField m_DocNum = new TableAdapterField(FieldsName.DocNum, null, DbType.Int32);
        private TableAdapterField m_ExibilidadeISSNFe = new TableAdapterField(FieldsName.ExibilidadeISSNFe, null, 10);
        private TableAdapterField m_IndicadorIE = new TableAdapterField(FieldsName.IndicadorIE, null, DbType.Int32);
        private TableAdapterField m_SimplesNacional = new TableAdapterField(FieldsName.SimplesNacional, null, DbType.Int32);
        private TableAdapterField m_IndicadorConsumidor = new TableAdapterField(FieldsName.IndicadorConsumidor, null, DbType.Int32);
        private TableAdapterField m_TipoReceitaD600 = new TableAdapterField(FieldsName.TipoReceitaD600, null, DbType.Int32);
        private TableAdapterField m_SistemaOrigem = new TableAdapterField(FieldsName.SistemaOrigem, null, 50);
        private TableAdapterField m_NumeroFiscalEletronico = new TableAdapterField(FieldsName.NumeroFiscalEletronico, null, 20);
        private TableAdapterField m_DataCompetencia = new TableAdapterField(FieldsName.DataCompetencia, null, DbType.DateTime);
        private TableAdapterField m_ValorTotalFaturaComercial = new TableAdapterField(FieldsName.ValorTotalFaturaComercial, null, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        /// <summary>
        /// PrestadorServico is one of exactly three DbType.Boolean columns here. The other two are
        /// CancelamentoForaPeriodo and NaoTributarOperacaoNaoRealizadaICMSST.
        /// </summary>
        private TableAdapterField m_PrestadorServico = new TableAdapterField(FieldsName.PrestadorServico, null, DbType.Boolean);
        private TableAdapterField m_NumAtCard = new TableAdapterField(FieldsName.NumAtCard, null, 200);
        private TableAdapterField m_DataLeituraAnterior = new TableAdapterField(FieldsName.DataLeituraAnterior, null, DbType.DateTime);
        private TableAdapterField m_DataLeituraAtual = new TableAdapterField(FieldsName.DataLeituraAtual, null, DbType.DateTime);
        private TableAdapterField m_PaidSum = new TableAdapterField(FieldsName.PaidSum, null, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        private TableAdapterField m_GnreProd = new TableAdapterField(FieldsName.GnreProd, null, 10);
        private TableAdapterField m_CancelamentoForaPeriodo = new TableAdapterField(FieldsName.CancelamentoForaPeriodo, null, DbType.Boolean);
        private TableAdapterField m_CodNatRend = new TableAdapterField(FieldsName.CodNatRend, null, 100);
        private TableAdapterField m_TipoObraReinf = new TableAdapterField(FieldsName.TipoObraReinf, null, 2);
        private TableAdapterField m_TipoRepasseReinf = new TableAdapterField(FieldsName.TipoRepasseReinf, null, 2);
        private TableAdapterField m_IndComReinf = new TableAdapterField(FieldsName.IndComReinf, null, 2);
        private TableAdapterField m_IndAquisReinf = new TableAdapterField(FieldsName.IndAquisReinf, null, 2);
        private TableAdapterField m_NroInscRuralReinf = new TableAdapterField(FieldsName.NroInscRuralReinf, null, 20);
        private TableAdapterField m_CreateDate = new TableAdapterField(FieldsName.CreateDate, null, DbType.DateTime);
        private TableAdapterField m_TipoCTe = new TableAdapterField(FieldsName.TipoCTe, null, 70);
        private TableAdapterField m_MunUfOrigem = new TableAdapterField(FieldsName.MunUfOrigem, null, 200);
        private TableAdapterField m_MunUfDestino = new TableAdapterField(FieldsName.MunUfDestino, null, 200);
        private TableAdapterField m_TipoDocArrecadacao = new TableAdapterField(FieldsName.TipoDocArrecadacao, null, 2);
        private TableAdapterField m_NumDocArrecadacaoEstadual = new TableAdapterField(FieldsName.NumDocArrecadacaoEstadual, null, 30);
        private TableAdapterField m_UFPrestacao = new TableAdapterField(FieldsName.UFPrestacao, null, 3);
        private TableAdapterField m_MunicipioPrestacao = new TableAdapterField(FieldsName.MunicipioPrestacao, null, 100);
        private TableAdapterField m_ChaveAcessoCTeSubstituido = new TableAdapterField(FieldsName.ChaveAcessoCTeSubstituido, null, 60);
        /// <summary>
        /// Boolean, while the similarly named NaoTributarOperacaoNaoRealizada field is declared
        /// with the integer 1.
        /// </summary>
        private TableAdapterField m_NaoTributarOperacaoNaoRealizadaICMSST = new TableAdapterField(FieldsName.NaoTributarOperacaoNaoRealizadaICMSST, null, DbType.Boolean);
        private TableAdapterField m_FinalidadeDoc = new TableAdapterField(FieldsName.FinalidadeDoc, null, 10);
        private TableAdapterField m_TipoFaturamento = new TableAdapterField(FieldsName.TipoFaturamento, null, 10);
        private TableAdapterField m_IndicadorPrePago = new TableAdapterField(FieldsName.IndicadorPrePago, null, 10);
        /// <summary>
        /// TipoLigacao and CodGrupoTensao are the only DbType.Int16 columns. Every other
        /// integer-typed column here uses DbType.Int32.
        /// </summary>
        private TableAdapterField m_TipoLigacao = new TableAdapterField(FieldsName.TipoLigacao, null, DbType.Int16);
        /// <summary>
        /// This field carries the same name as its FieldsName member, without the m_ prefix the
        /// other fields use. The column it defines is CodGrupoTensao.
        /// </summary>
        private TableAdapterField CodGrupoTensao = new TableAdapterField(FieldsName.CodGrupoTensao, null, DbType.Int16);
        private TableAdapterField m_CodRegEspecTrib = new TableAdapterField(FieldsName.CodRegEspecTrib, null, 1);
        private TableAdapterField m_IndIncidenciaISS = new TableAdapterField(FieldsName.IndIncidenciaISS, null, 1);
        private TableAdapterField m_IdEstrangeiro = new TableAdapterField(FieldsName.IdEstrangeiro, null, 100);
        private TableAdapterField m_BplName = new TableAdapterField(FieldsName.BplName, null, 255);
        private TableAdapterField m_BplCnpj = new TableAdapterField(FieldsName.BplCnpj, null, 50);
        private TableAdapterField m_BplIE = new TableAdapterField(FieldsName.BplIE, null, 50);
        private TableAdapterField m_BplState = new TableAdapterField(FieldsName.BplState, null, 150);
        private TableAdapterField m_BplMunicipio = new TableAdapterField(FieldsName.BplMunicipio, null, 255);
        /// <summary>
        /// PesoLiquido and PesoBruto are decimals at precision 19 and scale 6. They are separate
        /// columns from NetWeight and GrsWeight, which share the same decimal shape.
        /// </summary>
        private TableAdapterField m_PesoLiquido = new TableAdapterField(FieldsName.PesoLiquido, null, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        private TableAdapterField m_PesoBruto = new TableAdapterField(FieldsName.PesoBruto, null, DbType.Decimal, iDecimalPrecion, iDecimalScale);
        private TableAdapterField m_Observacao = new TableAdapterField(FieldsName.Observacao, null, 500);

        /// <summary>
        /// Builds, without running, one CREATE NONCLUSTERED INDEX statement per index. Each
        /// statement is keyed by the index name it creates, so a key always matches the name in its
        /// SQL. DBName and TableName are read when this method is called, so whatever values the
        /// base class holds at that moment go into the text. A caller can execute the entries in
        /// any order, because none depends on another.
        /// </summary>
        public Dictionary<string, string> GetQueryForCreateIndex()
        {
            // A new dictionary is created on every call, so a caller may add or remove entries
            // without affecting later calls.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // The key is Computador, Usuario, IndOper in that order. SQL Server can seek with
            // Computador alone or with Computador plus Usuario, but a filter on Usuario alone
            // cannot use this index for a seek. [{0}]..[{1}] is database..table with the schema
            // left empty, so SQL Server resolves the user's default schema. With DROP_EXISTING =
            // OFF, running this when the index already exists raises an error instead of
            // rebuilding it.
            dic.Add("IDX_COMP_USU_INDOPER", string.Format(@"CREATE NONCLUSTERED INDEX [IDX_COMP_USU_INDOPER] ON [{0}]..[{1}] 
                                (
	                                [Computador] ASC,
	                                [Usuario] ASC,
	                                [IndOper] ASC
                                )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) 
                                ON [PRIMARY]", DBName, TableName));
            // ObjType leads, so a lookup by ObjType and DocEntry, or by ObjType alone, can seek.
            // The verbatim string keeps its line breaks and tabs, which SQL Server reads as
            // ordinary whitespace. The options match the first index, including IGNORE_DUP_KEY =
            // OFF, which has no effect on a non-unique index.
            dic.Add("IDX_OBJTYPE_DOCENTRY", string.Format(@"CREATE NONCLUSTERED INDEX [IDX_OBJTYPE_DOCENTRY] ON [{0}]..[{1}] 
                                (
	                                	[ObjType] ASC,
	                                    [DocEntry] ASC
                                )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON)
                                ON [PRIMARY]", DBName, TableName));
            // A single-column index on DocDate serves date-range filters such as a monthly period.
            // ON [PRIMARY] places it on the PRIMARY filegroup of the database named by DBName,
            // like the other two. Dictionary.Add throws ArgumentException on a repeated key, so a
            // new entry needs an index name not already used here.
            dic.Add("IDX_DOCDATE", string.Format(@"CREATE NONCLUSTERED INDEX [IDX_DOCDATE] ON [{0}]..[{1}] 
                                (
	                                	[DocDate] ASC
                                )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON)
                                ON [PRIMARY]", DBName, TableName));
            // Returns exactly three statements. Dictionary enumeration order is not a documented
            // guarantee, so nothing should depend on the order in which a caller visits them.
            return dic;
        }
    }
}
