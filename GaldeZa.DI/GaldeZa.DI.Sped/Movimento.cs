/*
 * Holds one fiscal document line as a flat, mutable record. It carries header data, participant
 * identification, item data and base, rate and amount values for each tax. A few getters and
 * predicates derive values from those properties each time they are called, so they reflect
 * whatever has been set by then. Two nested structs supply string constants: FieldsName holds keys
 * and FieldsDescription holds display labels, under mostly matching member names. No setter
 * validates input, and several predicates read Cfop or AccountCode with no null check, so those
 * must be filled before the predicates are called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Policy;
using GaldeZa.Comum;
using GaldeZa.Comum.PisCofins;
using GaldeZa.DI.PisCofins.Settings;

namespace GaldeZa.DI.Sped
{
    /// <summary>
    /// Nothing is computed at assignment time, and no property depends on set order. Decimals start
    /// at 0, strings and lists at null (except CodigosObservacaoLancamentoFiscal), chars at '\0',
    /// DateTimes at DateTime.MinValue and enums at their zero value. An unset value therefore looks
    /// exactly like a real zero to the derived getters below.
    /// </summary>
    public class Movimento
    {
        /// <summary>
        /// Holds one string key per static member, and most keys equal their own member name. Qtd
        /// maps to "Quantidade", and the three ICMS Ant members map to names ending in
        /// "Antecipado", so code that pairs a key with a property must use the key's value rather
        /// than nameof. Being static readonly rather than const, the values are read at run time
        /// and are not copied into other assemblies when those are compiled.
        /// </summary>
        public struct FieldsName
        {
            /// <summary>
            /// Header keys. Most pair with the Movimento property of the same name; for example,
            /// the ObjType key goes with the int ObjType that ValorMercadoriaCustoEstoque compares
            /// against SAPbobsCOM object types.
            /// </summary>
            public static readonly string ObjType = "ObjType";
            public static readonly string Entidade = "Entidade";
            public static readonly string DocCur = "DocCur";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string DocDoc = "DocDoc";
            public static readonly string CompDate = "CompDate";
            public static readonly string Processo = "Processo";
            public static readonly string SeqCode = "SeqCode";
            public static readonly string Situacao = "Situacao";
            public static readonly string Cnpj = "Cnpj";
            public static readonly string Cpf = "Cpf";
            public static readonly string InscrEstadual = "InscrEstadual";
            public static readonly string Estado = "Estado";
            public static readonly string ValorAbatimento = "ValorAbatimento";
            /// <summary>
            /// The IndicadorFrete property this key names is a short, not an int, so anything that
            /// fills it from a generic numeric value must convert to that width.
            /// </summary>
            public static readonly string IndicadorFrete = "IndicadorFrete";
            /// <summary>
            /// Cancelado is a plain bool with its own setter, while the IsCancelado key two entries
            /// below names a read-only property computed from Situacao. Setting one does not change
            /// the other.
            /// </summary>
            public static readonly string Cancelado = "Cancelado";
            public static readonly string TipoDocumentoImportacao = "TipoDocumentoImportacao";
            public static readonly string NumeroDocumentoImportacao = "NumeroDocumentoImportacao";
            public static readonly string NumeroDI = "NumeroDI";
            public static readonly string NumeroDrawBack = "NumeroDrawBack";
            /// <summary>
            /// Names a read-only property that is derived from MovimentoFisico. A value read under
            /// this key can only be read, never assigned back through a setter.
            /// </summary>
            public static readonly string IndicadorMovimento = "IndicadorMovimento";
            public static readonly string IndicadorPeriodoApuracaoIpi = "IndicadorPeriodoApuracaoIpi";
            /// <summary>
            /// IsCancelado has no setter; its value comes only from Situacao being "02" or "03".
            /// </summary>
            public static readonly string IsCancelado = "IsCancelado";
            public static readonly string NaturezaFreteContratadoId = "NaturezaFreteContratadoId";
            public static readonly string CodigoIbgeMunicipio = "CodigoIbgeMunicipio";
            public static readonly string Participante = "Participante";
            public static readonly string HasServico = "HasServico";
            public static readonly string ClassificacaoServico = "ClassificacaoServico";
            public static readonly string AliqIss = "AliqIss";
            public static readonly string ValorIpiDestacado = "ValorIpiDestacado";
            public static readonly string SaldoDevedor = "SaldoDevedor";
            public static readonly string OutrosDebitos = "OutrosDebitos";
            public static readonly string EstornoCredito = "EstornoCredito";
            public static readonly string SaldoCredor = "SaldoCredor";
            public static readonly string OutrosCreditos = "OutrosCreditos";
            public static readonly string EstornoDebito = "EstornoDebito";
            /// <summary>
            /// InvntSttus is a char on the class, so a key-based filler has to turn the incoming
            /// value into a single character.
            /// </summary>
            public static readonly string InvntSttus = "InvntSttus";
            public static readonly string Utilizacao = "Utilizacao";
            public static readonly string ValorSeguro = "ValorSeguro";
            public static readonly string ValorIss = "ValorIss";
            public static readonly string ValorBaseIss = "ValorBaseIss";
            public static readonly string ValorBaseIssRetido = "ValorBaseIssRetido";
            public static readonly string CstIss = "CstIss";
            public static readonly string CstIcms = "CstIcms";
            /// <summary>
            /// The key is upper-case "CFOP", while the property is Cfop. An ordinal comparison of
            /// key to property name misses it; only a case-insensitive one pairs them.
            /// </summary>
            public static readonly string CFOP = "CFOP";
            public static readonly string Model = "Model";
            public static readonly string GrupoPN = "GrupoPN";
            public static readonly string CardCode = "CardCode";
            public static readonly string CardName = "CardName";
            public static readonly string BaseCalculoCreditoId = "BaseCalculoCreditoId";
            public static readonly string TipoReceitaD600 = "TipoReceitaD600";
            public static readonly string ContribuicaoSocialApuradaId = "ContribuicaoSocialApuradaId";
            public static readonly string TipoCreditoId = "TipoCreditoId";
            public static readonly string TipoPagamento = "TipoPagamento";
            public static readonly string ValorPisRetido = "ValorPisRetido";
            public static readonly string ValorCofinsRetido = "ValorCofinsRetido";
            public static readonly string ValorIssRetido = "ValorIssRetido";
            public static readonly string CustoItem = "CustoItem";
            public static readonly string Comments = "Comments";
            public static readonly string ClasseConsumoTipoAssinante = "ClasseConsumoTipoAssinante";
            public static readonly string FaseTipoUtilizacao = "FaseTipoUtilizacao";
            public static readonly string GrupoTensao = "GrupoTensao";
            public static readonly string ChaveAutenticacao = "ChaveAutenticacao";
            /// <summary>
            /// "AliqPISValor" and "AliqCOFINSValor" differ in case from the properties AliqPisValor
            /// and AliqCofinsValor, so they match only when compared case-insensitively.
            /// </summary>
            public static readonly string AliqPISValor = "AliqPISValor";
            public static readonly string AliqCOFINSValor = "AliqCOFINSValor";
            public static readonly string BaseIcmsDif = "BaseIcmsDif";
            public static readonly string AliqIcmsDif = "AliqIcmsDif";
            public static readonly string ValorICMSDif = "ValorICMSDif";
            /// <summary>
            /// The three values here end in "Antecipado" and equal no property name. The properties
            /// are BaseICMSAnt, AliqICMSAnt and ValorICMSAnt; the separate BaseIcmsStAntecipado
            /// family is different data.
            /// </summary>
            public static readonly string BaseICMSAnt = "BaseIcmsAntecipado";
            public static readonly string AliqICMSAnt = "AliqICMSAntecipado";
            public static readonly string ValorICMSAnt = "ValorICMSAntecipado";
            public static readonly string BaseICMSAdicionalFCP = "BaseICMSAdicionalFCP";
            public static readonly string AliqICMSAdicionalFCP = "AliqICMSAdicionalFCP";
            public static readonly string ValorICMSAdicionalFCP = "ValorICMSAdicionalFCP";
            public static readonly string BaseICMSProtege = "BaseICMSProtege";
            public static readonly string AliqICMSProtege = "AliqICMSProtege";
            public static readonly string ValorICMSProtege = "ValorICMSProtege";
            public static readonly string ValorICMSSTDestacado = "ValorICMSSTDestacado";
            /// <summary>
            /// The key text is "Quantidade", while the property is Qtd. This is one of the few
            /// entries whose value differs from its member name.
            /// </summary>
            public static readonly string Qtd = "Quantidade";
            public static readonly string CstIpi = "CstIpi";
            public static readonly string BaseIpi = "BaseIpi";
            public static readonly string AliqIpi = "AliqIpi";
            public static readonly string ValorIpi = "ValorIpi";
            public static readonly string ValorIpiIsentas = "ValorIpiIsentas";
            public static readonly string ValorIpiOutras = "ValorIpiOutras";
            public static readonly string BaseIcms = "BaseIcms";
            public static readonly string AliqIcms = "AliqIcms";
            public static readonly string ValorIcms = "ValorIcms";
            /// <summary>
            /// The key keeps the same spelling as the property ValorIcsmIsentas, so key and
            /// property match exactly despite the unusual letter order.
            /// </summary>
            public static readonly string ValorIcsmIsentas = "ValorIcsmIsentas";
            public static readonly string ValorIcmsOutras = "ValorIcmsOutras";
            public static readonly string BaseIcmsDestacado = "BaseIcmsDestacado";
            public static readonly string AliqIcmsDestacado = "AliqIcmsDestacado";
            public static readonly string ValorIcmsDestacado = "ValorIcmsDestacado";
            public static readonly string BaseIcmsOutraUF = "BaseIcmsOutraUF";
            public static readonly string AliqIcmsOutraUF = "AliqIcmsOutraUF";
            public static readonly string ValorIcmsOutraUF = "ValorIcmsOutraUF";
            public static readonly string BaseFcpIcms = "BaseFcpIcms";
            public static readonly string AliqFcpIcms = "AliqFcpIcms";
            public static readonly string ValorFcpIcms = "ValorFcpIcms";
            public static readonly string BaseIcmsPresumido = "BaseIcmsPresumido";
            public static readonly string AliqIcmsPresumido = "AliqIcmsPresumido";
            public static readonly string ValorIcmsPresumido = "ValorIcmsPresumido";
            /// <summary>
            /// These ST keys end in upper-case "ST", while the matching properties (BaseIcmsSt,
            /// AliqIcmsSt, ValorIcmsSt, BaseFcpIcmsSt and so on) end in "St". They pair only
            /// case-insensitively.
            /// </summary>
            public static readonly string BaseIcmsST = "BaseIcmsST";
            public static readonly string AliqIcmsST = "AliqIcmsST";
            public static readonly string ValorIcmsST = "ValorIcmsST";
            public static readonly string BaseFcpIcmsST = "BaseFcpIcmsST";
            public static readonly string AliqFcpIcmsST = "AliqFcpIcmsST";
            public static readonly string ValorFcpIcmsST = "ValorFcpIcmsST";
            /// <summary>
            /// "ValorFcpIcmsSTRetido" matches the property ValorFcpIcmsStRetido only
            /// case-insensitively.
            /// </summary>
            public static readonly string ValorFcpIcmsSTRetido = "ValorFcpIcmsSTRetido";
            public static readonly string BaseICMSStRetido = "BaseICMSStRetido";
            public static readonly string AliqICMSStRetido = "AliqICMSStRetido";
            public static readonly string ValorICMSSTRetido = "ValorICMSSTRetido";
            public static readonly string ValorICMSSubstituido = "ValorICMSSubstituido";
            public static readonly string MVASt = "MVASt";
            /// <summary>
            /// "BaseICMSSTDestacado" matches the property BaseIcmsStDestacado only
            /// case-insensitively.
            /// </summary>
            public static readonly string BaseICMSSTDestacado = "BaseICMSSTDestacado";
            /// <summary>
            /// Names the bool property RemoveLine. Nothing in this class reads it, so its effect
            /// lies with whatever consumes the line.
            /// </summary>
            public static readonly string RemoveLine = "RemoveLine";
            public static readonly string SerialNfse = "SerialNfse";
            public static readonly string SerialPrefeitura = "SerialPrefeitura";
            public static readonly string NatReceita = "NatReceita";
            public static readonly string AliqIssValor = "AliqIssValor";
            public static readonly string CstPis = "CstPis";
            public static readonly string BasePis = "BasePis";
            public static readonly string AliqPis = "AliqPis";
            public static readonly string ValorPis = "ValorPis";
            public static readonly string CstCofins = "CstCofins";
            public static readonly string BaseCofins = "BaseCofins";
            public static readonly string AliqCofins = "AliqCofins";
            public static readonly string ValorCofins = "ValorCofins";
            public static readonly string ValorIcmsPartilhaICUFR = "ValorIcmsPartilhaICUFR";
            public static readonly string ValorIcmsPobrezaFCUFD = "ValorIcmsPobrezaFCUFD";
            public static readonly string ValorIcmsICUFD = "ValorIcmsICUFD";
            public static readonly string ValorContabil = "ValorContabil";
            public static readonly string MotivoNaoRetencao = "MotivoNaoRetencao";
            public static readonly string TipoNegocio = "TipoNegocio";
            public static readonly string ExigibilidadeISS = "ExigibilidadeISS";
            public static readonly string RegimeEspecialTributacao = "RegimeEspecialTributacao";
            public static readonly string ValorFrete = "ValorFrete";
            /// <summary>
            /// "ValorOutrasDA" differs in case from the property ValorOutrasDa.
            /// </summary>
            public static readonly string ValorOutrasDA = "ValorOutrasDA";
            public static readonly string ValorDesconto = "ValorDesconto";
            public static readonly string ValorDescontoLinha = "ValorDescontoLinha";
            public static readonly string MunIBGEOrigem = "MunIBGEOrigem";
            public static readonly string MunIBGEDestino = "MunIBGEDestino";
            public static readonly string IndicadorApuracaoICMS = "IndicadorApuracaoICMS";
            public static readonly string CodigoParticipacaoMunicipio = "CodigoParticipacaoMunicipio";
            /// <summary>
            /// Names a computed, read-only property. It returns CodigoParticipacaoMunicipio or Item
            /// depending on Estado, so it cannot be set through this key.
            /// </summary>
            public static readonly string CodigoItemValorAgregado = "CodigoItemValorAgregado";
            public static readonly string BensIntermediarios = "BensIntermediarios";
            public static readonly string MovimentoFisico = "MovimentoFisico";
            public static readonly string NaoTributarContribuicoesNaoRealizadas = "NaoTributarContribuicoesNaoRealizadas";
            public static readonly string BaseType = "BaseType";
            public static readonly string BaseEntry = "BaseEntry";
            public static readonly string BaseLineNum = "BaseLineNum";
            public static readonly string UFOrigemIbge = "UFOrigemIbge";
            public static readonly string MovTerceiros = "MovTerceiros";
            public static readonly string CodigoInfAdicional = "CodigoInfAdicional";
            public static readonly string DescontoCondicionado = "DescontoCondicionado";
            public static readonly string RetOrgaoPublico = "RetOrgaoPublico";
            public static readonly string CodigoCei = "CodigoCei";
            public static readonly string CodigoObra = "CodigoObra";
            public static readonly string BasePISRF = "BasePISRF";
            public static readonly string ValorPISRF = "ValorPISRF";
            public static readonly string AliqPISRF = "AliqPISRF";
            public static readonly string BaseCOFINSRF = "BaseCOFINSRF";
            public static readonly string ValorCOFINSRF = "ValorCOFINSRF";
            public static readonly string AliqCOFINSRF = "AliqCOFINSRF";
            public static readonly string BaseIRRF = "BaseIRRF";
            public static readonly string ValorIRRF = "ValorIRRF";
            public static readonly string AliqIRRF = "AliqIRRF";
            public static readonly string BaseCSLLRF = "BaseCSLLRF";
            public static readonly string ValorCSLLRF = "ValorCSLLRF";
            public static readonly string AliqCSLLRF = "AliqCSLLRF";
            public static readonly string ItemServico = "ItemServico";
            public static readonly string CodigoAuxiliar = "CodigoAuxiliar";
            /// <summary>
            /// OrgaoPublico is a bool on the class, while RetOrgaoPublico (above) is a string. The
            /// two keys fill different types.
            /// </summary>
            public static readonly string OrgaoPublico = "OrgaoPublico";
            public static readonly string BaseINSSRF = "BaseINSSRF";
            public static readonly string AliqINSSRF = "AliqINSSRF";
            public static readonly string ValorINSSRF = "ValorINSSRF";
            public static readonly string BaseFUST = "BaseFUST";
            public static readonly string AliqFUST = "AliqFUST";
            public static readonly string ValorFUST = "ValorFUST";
            public static readonly string BaseFUNTTEL = "BaseFUNTTEL";
            public static readonly string AliqFUNTTEL = "AliqFUNTTEL";
            public static readonly string ValorFUNTTEL = "ValorFUNTTEL";
            public static readonly string BaseInss = "BaseInss";
            public static readonly string AliqInss = "AliqInss";
            public static readonly string ValorInss = "ValorInss";
            public static readonly string BaseSenar = "BaseSenar";
            public static readonly string AliqSenar = "AliqSenar";
            public static readonly string ValorSenar = "ValorSenar";
            public static readonly string BaseGilrat = "BaseGilrat";
            public static readonly string AliqGilrat = "AliqGilrat";
            public static readonly string ValorGilrat = "ValorGilrat";
            public static readonly string InscrMunicipal = "InscrMunicipal";
            public static readonly string CodigoServicoFederal = "CodigoServicoFederal";
            public static readonly string AdRemICMS = "AdRemICMS";
            public static readonly string IndCreditoEst = "IndCreditoEst";
            public static readonly string BaseICMSSTEmissao = "BaseICMSSTEmissao";
            /// <summary>
            /// This key starts with a lower-case "p", exactly like its property pSTEmissao, so an
            /// exact name match works here.
            /// </summary>
            public static readonly string pSTEmissao = "pSTEmissao";
            public static readonly string ICMSSTRetEmissao = "ICMSSTRetEmissao";
            public static readonly string ICMSSubSTEmissao = "ICMSSubSTEmissao";
            public static readonly string BaseICMSEfetivo = "BaseICMSEfetivo";
            public static readonly string AliqICMSEfetivo = "AliqICMSEfetivo";
            public static readonly string ValorICMSEfetivo = "ValorICMSEfetivo";
            public static readonly string BaseICMSEfetivoEmissao = "BaseICMSEfetivoEmissao";
            public static readonly string AliqICMSEfetivoEmissao = "AliqICMSEfetivoEmissao";
            public static readonly string ValorICMSEfetivoEmissao = "ValorICMSEfetivoEmissao";
            public static readonly string TipoServReinf = "TipoServReinf";
            public static readonly string CodNatRendItem = "CodNatRendItem";
            public static readonly string CodNatRend = "CodNatRend";
            public static readonly string TipoObraReinf = "TipoObraReinf";
            public static readonly string TipoRepasseReinf = "TipoRepasseReinf";
            public static readonly string IndComReinf = "IndComReinf";
            public static readonly string IndAquisReinf = "IndAquisReinf";
            public static readonly string NroInscRuralReinf = "NroInscRuralReinf";
            public static readonly string TipoCTe = "TipoCTe";
            public static readonly string MunUfOrigem = "MunUfOrigem";
            public static readonly string MunUfDestino = "MunUfDestino";
            /// <summary>
            /// The key text is "NumDocArrecadacao", but the property holding that number is
            /// NumDocArrecadacaoEstadual. Pairing by identical name does not connect them.
            /// </summary>
            public static readonly string NumDocArrecadacao = "NumDocArrecadacao";
            public static readonly string TipoDocArrecadacao = "TipoDocArrecadacao";
            public static readonly string ChaveAcessoCTeSubstituido = "ChaveAcessoCTeSubstituido";
            public static readonly string ValorICMSDiferido = "ValorICMSDiferido";
            public static readonly string Projeto = "Projeto";
            public static readonly string TipoLigacao = "TipoLigacao";
            public static readonly string CodGrupoTensao = "CodGrupoTensao";
            public static readonly string CodigoNaturezaDaReceita = "CodigoNaturezaDaReceita";
            public static readonly string NaoTributarOperacaoNaoRealizadaICMSST = "NaoTributarOperacaoNaoRealizadaICMSST";
            /// <summary>
            /// CBS, IBS (state and municipal) and IS each come as base, rate and amount keys. They
            /// map one-to-one onto the decimal properties of the same names.
            /// </summary>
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
            public static readonly string FinalidadeDoc = "FinalidadeDoc";
            public static readonly string ChaveNFCom = "ChaveNFCom";
            public static readonly string TipoFaturamento = "TipoFaturamento";
            public static readonly string IndicadorPrePago = "IndicadorPrePago";
            public static readonly string CodClassificacaoItem = "CodClassificacaoItem";

            public static readonly string UFEntrega = "UFEntrega";
            public static readonly string ValorICMSDifalDEntrega = "ValorICMSDifalDEntrega";
            public static readonly string ValorICMSFCPDEntrega = "ValorICMSFCPDEntrega";
            public static readonly string Cclasstrib = "Cclasstrib";
            /// <summary>
            /// These key strings contain spaces around a dash. The pRedAliq keys use an ASCII
            /// hyphen, while the pAliqEfet keys use an en dash. Lookups compare exact characters,
            /// so the two families cannot be typed interchangeably, and no key here equals its
            /// property name.
            /// </summary>
            public static readonly string pRedAliqIBSUF = "pRedAliq - IBSUF"; // Percentual de redução de alíquota do IBS UF
            public static readonly string pAliqEfetIBSUF = "pAliqEfet – IBSUF"; // Alíquota efetiva do IBS UF
            public static readonly string pRedAliqIBSMun = "pRedAliq - IBSMun"; // Percentual de redução de alíquota do IBS Município
            public static readonly string pAliqEfetIBSMun = "pAliqEfet – IBSMun"; // Alíquota efetiva do IBS Município
            public static readonly string pRedAliqCBS = "pRedAliq - CBS"; // Percentual de redução de alíquota da CBS
            public static readonly string pAliqEfetCBS = "pAliqEfet – CBS"; // Alíquota efetiva da CBS
            /// <summary>
            /// CSTReg and CclasstribReg are strings on the class; the Reg rate and value keys that
            /// follow map to decimals.
            /// </summary>
            public static readonly string CSTReg = "CSTReg";
            public static readonly string CclasstribReg = "CclasstribReg";
            public static readonly string pAliqEfetRegIBSUF = "pAliqEfetRegIBSUF";
            public static readonly string vTribRegIBSMun = "vTribRegIBSMun";
            public static readonly string pAliqEfetRegCBS = "pAliqEfetRegCBS";
            public static readonly string vTribRegCBS = "vTribRegCBS";
            public static readonly string pDifIBSUF = "pDifIBSUF"; // Percentual do Diferimento do IBS UF (vDifUF / vIBSUF)
            public static readonly string vDifIBSUF = "vDifIBSUF";  // Valor Diferimento do IBS UF
            public static readonly string pDifIBSMun = "pDifIBSMun"; // Percentual do Diferimento do IBS Município (vDifMun / vIBSMun)
            public static readonly string vDifIBSMun = "vDifIBSMun"; // Valor Diferimento do IBS Município
            public static readonly string pDifCBS = "pDifCBS"; // Percentual do Diferimento da CBS
            public static readonly string vDifCBS = "vDifCBS"; // Valor Diferimento da CBS
            /// <summary>
            /// The weight keys map to decimal properties PesoLiquido and PesoBruto. Nothing here
            /// checks that net stays at or below gross.
            /// </summary>
            public static readonly string PesoLiquido = "PesoLiquido";
            public static readonly string PesoBruto = "PesoBruto";
            /// <summary>
            /// Distinct from FinalidadeDoc above. The class keeps FinalidadeDoc,
            /// FinalidadeEmissaoNfe and FinDoce as three separate strings.
            /// </summary>
            public static readonly string FinalidadeEmissaoNfe = "FinalidadeEmissaoNfe";
        }

        /// <summary>
        /// Holds display labels, mostly under the same member names as FieldsName. Labels are not
        /// unique: CstConfins and CstCofins are both "CST COFINS", and ValorBaseIssRetido and
        /// BaseIssRetido share one text, so a label cannot be mapped back to a single field. Some
        /// names exist only here (DataEntradaSaida, DocDueDate, SeriesStr, ChaveNfe,
        /// ValorMercadoria, InvQty) and some only in FieldsName (DocCur), so pairing the two
        /// structs by member name covers only the shared names.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ObjType = "Tipo do objeto";
            public static readonly string Entidade = "Entidade";
            public static readonly string Processo = "Processo";
            public static readonly string DocEntry = "Nº interno";
            public static readonly string DocDoc = "Data do doc.";
            /// <summary>
            /// Labels the DataEntradaSaida property, which FieldsName has no key for.
            /// </summary>
            public static readonly string DataEntradaSaida = "Data do lanc.";
            public static readonly string DocDueDate = "Data venc.";
            public static readonly string Model = "Modelo";
            public static readonly string SeriesStr = "Série";
            public static readonly string SerialNfse = "Serial";
            public static readonly string SerialPrefeitura = "Serial prefeitura";
            public static readonly string GrupoPN = "Grupo. PN";
            public static readonly string CardCode = "Cód. PN";
            public static readonly string CardName = "Nome PN";
            public static readonly string Cnpj = "CNPJ";
            public static readonly string Cpf = "CPF";
            public static readonly string InscrEstadual = "Inscr. Estadual (I.E)";
            public static readonly string Estado = "UF";
            public static readonly string Situacao = "Situação";
            public static readonly string Qtd = "Quantidade";
            public static readonly string CstIcms = "CST ICMS";
            public static readonly string CFOP = "CFOP";
            public static readonly string BaseIcms = "Valor base ICMS";
            public static readonly string AliqIcms = "% Alíq. ICMS";
            public static readonly string ValorIcms = "Valor ICMS";
            public static readonly string BaseIcmsDestacado = "Valor base ICMS destacado";
            public static readonly string AliqIcmsDestacado = "% Alíq. ICMS destacado";
            public static readonly string ValorIcmsDestacado = "Valor ICMS destacado";
            public static readonly string BaseIcmsOutraUF = "Valor base ICMS Outra UF";
            public static readonly string AliqIcmsOutraUF = "% Alíq. ICMS outras UF";
            public static readonly string ValorIcmsOutraUF = "Valor ICMS outras UF";
            public static readonly string BaseFcpIcms = "Valor base FCP ICMS";
            public static readonly string AliqFcpIcms = "% Alíq. FCP ICMS";
            public static readonly string ValorFcpIcms = "Valor FCP ICMS";
            public static readonly string BaseIcmsPresumido = "Base ICMS Presumido";
            public static readonly string AliqIcmsPresumido = "Aliq. ICMS Presumido";
            public static readonly string ValorIcmsPresumido = "Valor ICMS Presumido";
            public static readonly string CstIpi = "CST IPI";
            public static readonly string BaseIpi = "Valor base IPI";
            public static readonly string AliqIpi = "% Alíq. IPI";
            public static readonly string ValorIpi = "Valor IPI";
            public static readonly string ValorIpiIsentas = "Valor IPI isentas";
            public static readonly string ValorIpiOutras = "Valor IPI outras";
            public static readonly string ValorIpiDestacado = "Valor IPI destacado";
            public static readonly string BaseIcmsST = "Valor base ICMS-ST";
            public static readonly string AliqIcmsST = "% Alíq. ICMS-ST";
            public static readonly string ValorIcmsST = "Valor ICMS-ST";
            public static readonly string BaseFcpIcmsST = "Valor base FCP ICMS-ST";
            public static readonly string AliqFcpIcmsST = "% Alíq. FCP ICMS-ST";
            public static readonly string ValorFcpIcmsST = "Valor FCP ICMS-ST";
            public static readonly string ValorFcpIcmsSTRetido = "Valor FCP ICMS-ST Retido";
            public static readonly string BaseICMSSTDestacado = "Valor base ICMS-ST destacado";
            /// <summary>
            /// Spelled AliqIcmsStDestacado, the same as the property. FieldsName has no member by
            /// this exact name.
            /// </summary>
            public static readonly string AliqIcmsStDestacado = "% Alíq. ICMS-ST destacado";
            public static readonly string ValorICMSSTDestacado = "Valor ICMS-ST destacado";
            public static readonly string BaseICMSStRetido = "Valor base ICMS-ST retido";
            public static readonly string AliqICMSStRetido = "% Alíq ICMS-ST retido";
            public static readonly string ValorICMSSTRetido = "Valor ICMS-ST retido";
            public static readonly string ValorICMSSubstituido = "Valor ICMS substituído";


            /// <summary>
            /// These four "Confins" members repeat the texts of the CstCofins, BaseCofins,
            /// AliqCofins and ValorCofins labels further down, up to letter case. Either name
            /// yields the same text on screen.
            /// </summary>
            public static readonly string CstConfins = "CST COFINS";
            public static readonly string BaseConfins = "Valor Base COFINS";
            public static readonly string AliqConfins = "% Alíq. COFINS";
            public static readonly string ValorConfins = "Valor COFINS";

            /// <summary>
            /// Labels the property ValorvDifal. Pairing by member name does not find it because the
            /// names differ.
            /// </summary>
            public static readonly string ValorDifal = "Valor difal";
            public static readonly string ValorIcsmIsentas = "Valor ICMS isentas";
            public static readonly string ValorIcmsOutras = "Valor ICMS outras";
            public static readonly string ValorICUFR = "Valor ICMS UF origem";
            public static readonly string CstPis = "CST PIS";
            public static readonly string BasePis = "Valor base PIS";
            public static readonly string AliqPis = "% Alíq. PIS";
            public static readonly string ValorPis = "Valor PIS";
            public static readonly string CstCofins = "CST COFINS";
            public static readonly string BaseCofins = "Valor base COFINS";
            public static readonly string AliqCofins = "% Alíq. COFINS";
            public static readonly string ValorCofins = "Valor COFINS";
            public static readonly string ValorIcmsPartilhaICUFR = "Valor difal remetente";
            public static readonly string ValorIcmsICUFD = "Valor difal destino";
            public static readonly string ValorIcmsPobrezaFCUFD = "Fundo combate pobreza";

            public static readonly string ValorIss = "Valor ISS";
            public static readonly string ValorBaseIss = "Valor base ISS";
            public static readonly string AliqIssValor = "% Alíq. ISS";

            /// <summary>
            /// ValorBaseIssRetido and BaseIssRetido below carry the identical label, though they
            /// label two separate properties.
            /// </summary>
            public static readonly string ValorBaseIssRetido = "Valor base ISS retido";
            public static readonly string ValorIssRetido = "Valor ISS retido";
            public static readonly string BaseIssRetido = "Valor base ISS retido";
            public static readonly string AliqIssRetido = "% Alíq. ISS retido";

            public static readonly string ValorMercadoria = "Valor mercadorias";
            public static readonly string ValorContabil = "Valor contábil";
            public static readonly string ChaveNfe = "Chave acesso";
            public static readonly string ChaveAutenticacao = "Chave autenticação";
            public static readonly string MotivoNaoRetencao = "Motivo da não retenção";
            public static readonly string TipoNegocio = "Tipo de negócio";
            public static readonly string ExigibilidadeISS = "Exigibilidade do ISS";
            public static readonly string RegimeEspecialTributacao = "Regime especial de tributação";

            public static readonly string ValorFrete = "Valor frete";
            public static readonly string ValorSeguro = "Valor seguro";

            public static readonly string ValorDesconto = "Valor desconto";
            public static readonly string ValorDescontoLinha = "Valor desconto linha";
            public static readonly string ValorOutrasDA = "Valor outras desp. adicionais";
            /// <summary>
            /// The label equals the raw field name, so this column shows the identifier rather than
            /// a translated caption. The same holds for MunIBGEDestino and the other raw-text
            /// entries further down.
            /// </summary>
            public static readonly string MunIBGEOrigem = "MunIBGEOrigem";
            public static readonly string MunIBGEDestino = "MunIBGEDestino";

            /// <summary>
            /// Labels the ValorBaseBCUFD property, which FieldsName has no key for.
            /// </summary>
            public static readonly string ValorBaseBCUFD = "Valor base ICMS partilha dest.";
            public static readonly string ValorICMSDif = "Valor diferencial ICMS (Entradas)";

            public static readonly string BaseICMSAnt = "Base ICMS Antecipado";
            public static readonly string AliqICMSAnt = "Aliq ICMS Antecipado";
            public static readonly string ValorICMSAnt = "Valor ICMS Antecipado";

            public static readonly string BaseICMSAdicionalFCP = "Base ICMS Adicional FCP";
            public static readonly string AliqICMSAdicionalFCP = "Aliq ICMS Adicional FCP";
            public static readonly string ValorICMSAdicionalFCP = "Valor ICMS Adicional FCP";
            public static readonly string BaseICMSProtege = "Base ICMS Protege";
            public static readonly string AliqICMSProtege = "Aliq ICMS Protege";
            public static readonly string ValorICMSProtege = "Valor ICMS Protege";
            public static readonly string IndicadorApuracaoICMS = "Indicador apuração ICMS";
            public static readonly string CodigoParticipacaoMunicipio = "Cód. participação município";
            public static readonly string CodigoItemValorAgregado = "Cód. item valor agregado";
            public static readonly string BensIntermediarios = "Bens intermediários";
            public static readonly string MovimentoFisico = "Ind. mov. física do item";
            public static readonly string NaoTributarContribuicoesNaoRealizadas = "Não trib. contrib. não realizadas";
            public static readonly string BaseType = "BaseType";
            public static readonly string BaseEntry = "BaseEntry";
            public static readonly string BaseLineNum = "BaseLineNum";
            public static readonly string UFOrigemIbge = "UF origem";
            public static readonly string MovTerceiros = "Mov. terceiros";
            public static readonly string CodigoInfAdicional = "Codigo Inf.Adicional";
            public static readonly string InvQty = "Qtd.Mov.Estoque";
            public static readonly string DescontoCondicionado = "Desconto Condicionado";
            public static readonly string RetOrgaoPublico = "Retenção Orgão Publico";
            public static readonly string CodigoCei = "Código Cei";
            public static readonly string CodigoObra = "Código Obra";
            public static readonly string Utilizacao = "Utilização";
            public static readonly string BasePISRF = "Base PISRF";
            public static readonly string ValorPISRF = "Valor PISRF";
            public static readonly string AliqPISRF = "% Alíq. PISRF";
            public static readonly string BaseCOFINSRF = "Base COFINSRF";
            public static readonly string ValorCOFINSRF = "Valor COFINSRF";
            public static readonly string AliqCOFINSRF = "% Alíq. COFINSRF";
            public static readonly string BaseIRRF = "Base IRRF";
            public static readonly string ValorIRRF = "ValorIRRF";
            public static readonly string AliqIRRF = "% Alíq. IRRF";
            public static readonly string BaseCSLLRF = "Base CSLLRF";
            public static readonly string ValorCSLLRF = "Valor CSLLRF";
            public static readonly string AliqCSLLRF = "% Alíq. CSLLRF";
            public static readonly string ItemServico = "Item Servico";
            public static readonly string CodigoAuxiliar = "Código Auxiliar";
            public static readonly string OrgaoPublico = "Orgao Publico";
            public static readonly string BaseINSSRF = "Base INSSRF";
            public static readonly string AliqINSSRF = "% Alíq. INSSRF";
            public static readonly string ValorINSSRF = "Valor INSSRF";
            public static readonly string BaseFUST = "Base FUST";
            public static readonly string AliqFUST = "% Aliq. FUST";
            public static readonly string ValorFUST = "Valor FUST";
            public static readonly string BaseFUNTTEL = "Base FUNTTEL";
            public static readonly string AliqFUNTTEL = "% Aliq. FUNTTEL";
            public static readonly string ValorFUNTTEL = "Valor FUNTTEL";
            public static readonly string BaseInss = "Base Inss";
            public static readonly string AliqInss = "Aliquota Inss";
            public static readonly string ValorInss = "Valor Inss";
            public static readonly string BaseSenar = "Base Senar";
            public static readonly string AliqSenar = "Aliquota Senar";
            public static readonly string ValorSenar = "Valor Senar";
            public static readonly string BaseGilrat = "Base Gilrat";
            public static readonly string AliqGilrat = "Aliquota Gilrat";
            public static readonly string ValorGilrat = "Valor Gilrat";
            public static readonly string InscrMunicipal = "Inscr Municipal";
            public static readonly string CodigoServicoFederal = "Código Servico Federal";
            public static readonly string AdRemICMS = "Icms Monofásico";
            public static readonly string IndCreditoEst = "Indicador Credito Est";
            /// <summary>
            /// These four labels are identifier-like strings rather than readable captions, and
            /// they are shown exactly as written.
            /// </summary>
            public static readonly string BaseICMSSTEmissao = "U_TX_vBCSTRet";
            public static readonly string pSTEmissao = "U_TX_pST";
            public static readonly string ICMSSTRetEmissao = "U_TX_vICMSSTRet";
            public static readonly string ICMSSubSTEmissao = "U_TX_vICMSSubst";
            public static readonly string BaseICMSEfetivo = "Base ICMS Efetivo";
            public static readonly string AliqICMSEfetivo = "Alíq. ICMS Efetivo";
            public static readonly string ValorICMSEfetivo = "Valor ICMS Efetivo";

            /// <summary>
            /// BaseICMSEmissao, AliqICMSEmissao and ValorICMSEmissao carry the same texts as the
            /// three Efetivo labels above. The Efetivo Emissão labels further down are the distinct
            /// ones.
            /// </summary>
            public static readonly string BaseICMSEmissao = "Base ICMS Efetivo";
            public static readonly string AliqICMSEmissao = "Alíq. ICMS Efetivo";
            public static readonly string ValorICMSEmissao = "Valor ICMS Efetivo";
            public static readonly string TipoServReinf = "Tipo Serviço-REINF";
            public static readonly string CodNatRendItem = "Cód. Nat. Rend. Item";
            public static readonly string CodNatRend = "Cód. Nat. Rend.";
            public static readonly string TipoObraReinf = "Tipo Obra-REINF";
            public static readonly string TipoRepasseReinf = "Tipo Repasse-REINF";
            public static readonly string IndComReinf = "Ind.Com-REINF";
            public static readonly string IndAquisReinf = "Ind.AquiS-REINF";
            public static readonly string NroInscRuralReinf = "Nro Inscrição Rural-REINF";
            public static readonly string BaseICMSEfetivoEmissao = "Base ICMS Efetivo Emissão";
            public static readonly string AliqICMSEfetivoEmissao = "Alíq. ICMS Efetivo Emissão";
            public static readonly string ValorICMSEfetivoEmissao = "Valor ICMS Efetivo Emissão";
            public static readonly string TipoCTe = "Tipo CT-e";
            public static readonly string MunUfOrigem = "Município/UF de Origem";
            public static readonly string MunUfDestino = "Município/UF de Destino";
            public static readonly string NumDocArrecadacao = "Número Documento de Arrecadação";
            public static readonly string TipoDocArrecadacao = "Tipo Documento de Arrecadação";
            public static readonly string ChaveAcessoCTeSubstituido = "Chave Acesso CTe Substituído";
            public static readonly string ValorICMSDiferido = "Valor ICMS Diferido";
            /// <summary>
            /// The member is named ProjetoI here, while FieldsName and the property use Projeto, so
            /// pairing by member name misses it.
            /// </summary>
            public static readonly string ProjetoI = "Projeto";
            public static readonly string TipoLigacao = "Tipo De Ligação";
            public static readonly string CodGrupoTensao = "Código Grupo Tensão";
            /// <summary>
            /// These two labels are the raw key text. Wherever this label is used, it shows the
            /// identifier itself.
            /// </summary>
            public static readonly string CodigoNaturezaDaReceita = "CodigoNaturezaDaReceita";
            public static readonly string NaoTributarOperacaoNaoRealizadaICMSST = "NaoTributarOperacaoNaoRealizadaICMSST";
            public static readonly string BaseCBS = "Base CBS";
            public static readonly string AliqCBS = "Aliq CBS";
            public static readonly string ValorCBS = "Valor CBS";
            public static readonly string BaseIbsUF = "Base IBS UF";
            public static readonly string AliqIbsUF = "Aliq IBS UF";
            public static readonly string ValorIbsUF = "Valor IBS UF";
            public static readonly string BaseIbsMun = "Base IBS Mun";
            public static readonly string AliqIbsMun = "Aliq IBS Mun";
            public static readonly string ValorIbsMun = "Valor IBS Mun";
            public static readonly string BaseIS = "Base IS";
            public static readonly string AliqIS = "Aliq IS";
            public static readonly string ValorIS = "Valor IS";
            public static readonly string FinalidadeDoc = "FinalidadeDoc";
            public static readonly string ChaveNFCom = "ChaveNFCom";
            public static readonly string TipoFaturamento = "TipoFaturamento";
            public static readonly string IndicadorPrePago = "IndicadorPrePago";
            public static readonly string CodClassificacaoItem = "CodClassificacaoItem";

            public static readonly string UFEntrega = "UF Entrega";
            public static readonly string ValorICMSDifalDEntrega = "Valor ICMS Difal de Entrega";
            public static readonly string ValorICMSFCPDEntrega = "Valor ICMS FCP de Entrega";
            public static readonly string Cclasstrib = "Cód Classif Trib";

            /// <summary>
            /// These labels use plain spaces with no dash, so they differ from the FieldsName key
            /// strings for the same members and cannot stand in for them.
            /// </summary>
            public static readonly string pRedAliqIBSUF = "pRed Aliq IBS UF";
            public static readonly string pAliqEfetIBSUF = "pAliq IBS UF";
            public static readonly string pRedAliqIBSMun = "pRed Aliq IBS Mun";
            public static readonly string pAliqEfetIBSMun = "pAliq IBS Mun";
            public static readonly string pRedAliqCBS = "pRed Aliq CBS";
            public static readonly string pAliqEfetCBS = "pAliq CBS";
            public static readonly string CSTReg = "CST Reg";
            public static readonly string CclasstribReg = "Cód Classif Trib Reg";
            public static readonly string pAliqEfetRegIBSUF = "pAliq Reg IBS UF";
            public static readonly string vTribRegIBSMun = "vTrib Reg IBS Mun";
            public static readonly string pAliqEfetRegCBS = "pAliq Reg CBS";
            public static readonly string vTribRegCBS = "vTrib Reg CBS";
            public static readonly string pDifIBSUF = "pDif IBS UF";
            public static readonly string vDifIBSUF = "vDif IBS UF";
            public static readonly string pDifIBSMun = "pDif IBS Mun";
            public static readonly string vDifIBSMun = "vDif IBS Mun";
            public static readonly string pDifCBS = "pDif CBS";
            public static readonly string vDifCBS = "vDif CBS";
            public static readonly string PesoLiquido = "Peso Liquido";
            public static readonly string PesoBruto = "Peso Bruto";
            public static readonly string FinalidadeEmissaoNfe = "Finalidade Emissão NFe";
             }

        #region Properties

        /// <summary>
        /// Código da Entidade, <br/>
        /// campo de identificação da entidade.
        /// </summary>
        public int Entidade { get; set; }
        /// <summary>
        /// Compared against 0 in IsImportacao and ValorMercadoriaCustoEstoque, and against
        /// IndicadorOperacaoEnum.Saida in the latter. An unset line holds the enum's zero value and
        /// takes the branches that test for zero.
        /// </summary>
        public IndicadorOperacaoEnum IndicadorOperacao { get; set; }
        public IndicadorEmitenteEnum IndicadorEmitente { get; set; }
        /// <summary>
        /// ValorMercadoriaCustoEstoque compares this int with four SAPbobsCOM.BoObjectTypes values
        /// cast to int.
        /// </summary>
        public int ObjType { get; set; }
        public string DocCur { get; set; }
        public int DocEntry { get; set; }
        public int TransId { get; set; }
        public int SeqCode { get; set; }
        public string Model { get; set; }
        public string SeriesStr { get; set; }
        public string SubStr { get; set; }
        public int Serial { get; set; }
        public string NumeroSerieEquipamento { get; set; }
        public string Processo { get; set; }
        /// <summary>
        /// None of these dates is validated. Any of them left unset is DateTime.MinValue, which
        /// does not equal an empty or absent date to code that checks for null.
        /// </summary>
        public DateTime DocLanc { get; set; }
        public DateTime DataEntradaSaida { get; set; }
        public DateTime DocDoc { get; set; }
        public DateTime CompDate { get; set; }
        /// <summary>
        /// Read by IsCancelado ("02", "03") and IsDocumentoComplementar ("06", "07") using exact
        /// string equality. A value such as "2" or "02 " matches neither.
        /// </summary>
        public string Situacao { get; set; }
        public string EspecieDoc { get; set; }
        public string GrupoPN { get; set; }
        public string CardCode { get; set; }
        public string CardName { get; set; }
        public string Cnpj { get; set; }
        public string InscrEstadual { get; set; }
        public string Cpf { get; set; }
        public int EnergConsCls { get; set; }
        /// <summary>
        /// Read by IsExtrangeiro ("EX"), CodigoItemValorAgregado (the two-letter list) and, as the
        /// last fallback, by EstadoGIASP. Every comparison is exact and case-sensitive.
        /// </summary>
        public string Estado { get; set; }
        public int LineNum { get; set; }
        /// <summary>
        /// Left unset, this char is '\0'.
        /// </summary>
        public char InvntSttus { get; set; }
        public string Item { get; set; }
        public string ItemCode { get; set; }
        public string Descricao { get; set; }
        public string DiscriminacaoServicosNfts { get; set; }
        public int Utilizacao { get; set; }
        public string CstIcms { get; set; }
        /// <summary>
        /// Read by IsImportacao, IsVendaNaoContribuinte, IsSaidasDentroEstado,
        /// ValorMercadoriaCustoEstoque and both GIASP getters. Only IsImportacao and the GIASP
        /// getters guard against null or blank.
        /// </summary>
        public string Cfop { get; set; }
        public string UnitMsr { get; set; }
        public string NameUntMsr { get; set; }
        /// <summary>
        /// NumPerMsr, Qtd and InvQty are stored independently. Nothing here derives InvQty from Qtd
        /// and NumPerMsr, so each must be filled on its own.
        /// </summary>
        public decimal NumPerMsr { get; set; }
        public decimal Qtd { get; set; }
        public decimal InvQty { get; set; }
        public decimal ValorUnitario { get; set; }
        /// <summary>
        /// ValorDesconto and ValorDescontoLinha are added together by DescontoTotalLinha, which
        /// DescontoExclusaoContribuicoes falls back to.
        /// </summary>
        public decimal ValorDesconto { get; set; }
        public decimal ValorDescontoLinha { get; set; }
        /// <summary>
        /// The starting amount for ValorMercadoriaCustoEstoque and for the difference computed in
        /// DescontoExclusaoContribuicoes.
        /// </summary>
        public decimal ValorMercadoria { get; set; }
        /// <summary>
        /// Base, rate and amount are kept as separate values here and for every tax family below.
        /// No member of this class recomputes one from the others, so the code that fills the line
        /// must keep them consistent.
        /// </summary>
        public decimal BaseIcms { get; set; }
        public decimal AliqIcms { get; set; }
        public decimal ValorIcms { get; set; }
        public decimal ValorIcsmIsentas { get; set; }
        public decimal ValorIcmsOutras { get; set; }
        /// <summary>
        /// The Destacado values are stored apart from BaseIcms, AliqIcms and ValorIcms. A line can
        /// carry different figures in each set.
        /// </summary>
        public decimal BaseIcmsDestacado { get; set; }
        public decimal AliqIcmsDestacado { get; set; }
        public decimal ValorIcmsDestacado { get; set; }
        /// <summary>Nomes que as informações adicionais automáticas da apuração (RS, MT) usam: a base do ICMS e o valor contábil da operação.</summary>
        public decimal VlrBcIcms => BaseIcms;
        public decimal VlrIcmsOperacaoTotal => ValorContabil;
        public decimal BaseIcmsOutraUF { get; set; }
        public decimal AliqIcmsOutraUF { get; set; }
        public decimal ValorIcmsOutraUF { get; set; }
        public decimal BaseFcpIcms { get; set; }
        public decimal AliqFcpIcms { get; set; }
        public decimal ValorFcpIcms { get; set; }
        public decimal BaseICMSProtege { get; set; }
        public decimal AliqICMSProtege { get; set; }
        public decimal ValorICMSProtege { get; set; }
        public decimal BaseIcmsPresumido { get; set; }
        public decimal AliqIcmsPresumido { get; set; }
        public decimal ValorIcmsPresumido { get; set; }
        public decimal BaseICMSAdicionalFCP { get; set; }
        public decimal AliqICMSAdicionalFCP { get; set; }
        public decimal ValorICMSAdicionalFCP { get; set; }
        /// <summary>
        /// Stored as given. Nothing here applies it to any ST base.
        /// </summary>
        public decimal MVASt { get; set; }
        public string CstIpi { get; set; }
        public decimal BaseIpi { get; set; }
        public decimal AliqIpi { get; set; }
        /// <summary>
        /// ValorMercadoriaCustoEstoque branches on this value: at exactly 0 it adds
        /// ValorIpiDestacado to the cost, and when greater than 0 it does not add it.
        /// </summary>
        public decimal ValorIpi { get; set; }
        public decimal ValorIpiIsentas { get; set; }
        public decimal ValorIpiOutras { get; set; }
        /// <summary>
        /// IsSt reports true whenever this is nonzero, including negative values.
        /// </summary>
        public decimal BaseIcmsSt { get; set; }
        public decimal AliqIcmsSt { get; set; }
        public decimal ValorIcmsSt { get; set; }
        public decimal BaseIcmsStDestacado { get; set; }
        public decimal AliqIcmsStDestacado { get; set; }
        /// <summary>
        /// Added to ValorMercadoria in all four non-default branches of
        /// ValorMercadoriaCustoEstoque, and tested for &gt; 0 in two of them.
        /// </summary>
        public decimal ValorICMSSTDestacado { get; set; }
        /// <summary>
        /// These Antecipado ST values are a separate set from BaseICMSAnt, AliqICMSAnt and
        /// ValorICMSAnt further down, and they have no FieldsName key of their own.
        /// </summary>
        public decimal BaseIcmsStAntecipado { get; set; }
        public decimal AliqIcmsStAntecipado { get; set; }
        public decimal ValorICMSStAntecipado { get; set; }
        public decimal BaseFcpIcmsSt { get; set; }
        public decimal AliqFcpIcmsSt { get; set; }
        public decimal ValorFcpIcmsSt { get; set; }
        public decimal ValorFcpIcmsStRetido { get; set; }
        public decimal BaseICMSStRetido { get; set; }
        public decimal AliqICMSStRetido { get; set; }
        public decimal ValorICMSSTRetido { get; set; }
        public decimal ValorICMSSubstituido { get; set; }
        public decimal ValorFrete { get; set; }
        public decimal ValorSeguro { get; set; }
        /// <summary>
        /// The key for this value is FieldsName.ValorOutrasDA, which differs from this property
        /// only in letter case.
        /// </summary>
        public decimal ValorOutrasDa { get; set; }

        public string CstPis { get; set; }
        /// <summary>
        /// Feeds BasePisSomada, and DescontoExclusaoContribuicoes compares it against
        /// ValorMercadoria.
        /// </summary>
        public decimal BasePis { get; set; }
        public decimal AliqPis { get; set; }
        public decimal ValorPis { get; set; }
        /// <summary>
        /// Summed with BasePis by BasePisSomada. Neither value is deducted from anything else here.
        /// </summary>
        public decimal ValorPisIsentas { get; set; }
        public decimal ValorPisOutras { get; set; }
        /// <summary>
        /// A public field rather than a property, so Type.GetProperties does not return it.
        /// IsMovimentoEcf reports true only when it is above 0.
        /// </summary>
        public int ReducaoZId;

        /// <summary>
        /// Adds the taxed base to the exempt and other amounts. For example, BasePis 80 with 15
        /// isentas and 5 outras gives 100.
        /// </summary>
        public decimal BasePisSomada
        {
            get { return BasePis + ValorPisIsentas + ValorPisOutras; }
        }

        /// <summary>
        /// Six loose balances stored as given. No getter here nets debits against credits.
        /// </summary>
        public decimal SaldoDevedor { get; set; }
        public decimal OutrosDebitos { get; set; }
        public decimal EstornoCredito { get; set; }
        public decimal SaldoCredor { get; set; }
        public decimal OutrosCreditos { get; set; }
        public decimal EstornoDebito { get; set; }
        public string Comments { get; set; }
        public int ClasseConsumoTipoAssinante { get; set; }
        public int FaseTipoUtilizacao { get; set; }
        /// <summary>
        /// A public field, like ReducaoZId and NumeroRegistroExportacao, so reflection over
        /// properties skips it.
        /// </summary>
        public char CodigoConsumoEnergia;
        public string NumeroTerminalTelefonico { get; set; }
        public string NumeroTerminalTelefonicoPrincipal { get; set; }
        public string TipoCliente { get; set; }

        /// <summary>
        /// An int kept apart from CodGrupoTensao further down. Each has its own key, and nothing
        /// here copies one into the other.
        /// </summary>
        public int GrupoTensao { get; set; }

        /// <summary>
        /// A municipal code. When it is non-empty, EstadoGIASP returns UFOrigemIbge and
        /// CodigoIbgeGIASP returns this value itself, provided the CT-e branches did not apply
        /// first.
        /// </summary>
        public string OrigemIbge { get; set; }
        /// <summary>
        /// Must be non-blank, together with Cfop, for either GIASP getter to consider its CT-e
        /// branches. The value "SP" switches those getters to the destination values.
        /// </summary>
        public string UFOrigemIbge { get; set; }
        public string ChaveAutenticacao { get; set; }
        public string CodObservacaoComplementar { get; set; }


        public string ObservacaoComplementar { get; set; }

        public string ObservacaoLancamentoFiscal { get; set; }
        public string NfRef { get; set; }

        /// <summary>
        /// The single code here and the list in CodigosObservacaoLancamentoFiscal are kept
        /// separately; nothing in this class synchronises them.
        /// </summary>
        public string CodObservacaoLancamentoFiscal { get; set; }
        public string MovTerceiros { get; set; }
        public string CodigoInfAdicional { get; set; }
        public string FinalidadeDoc { get; set; }
        public string ChaveNFCom { get; set; }
        public string TipoFaturamento { get; set; }
        public string IndicadorPrePago { get; set; }
        /// <summary>
        /// A public field, not an auto-property, so reflection over properties skips it.
        /// </summary>
        public string NumeroRegistroExportacao;
        public string CodClassificacaoItem { get; set; }

        /// <summary>
        /// For example, a header share of 3 plus a line discount of 2 gives 5.
        /// </summary>
        public decimal DescontoTotalLinha { get { return ValorDesconto + ValorDescontoLinha; } }
        /// <summary>
        /// Yields the amount that separates the goods value from the PIS base, or the recorded
        /// discounts when that gap cannot be used.
        /// </summary>
        public decimal DescontoExclusaoContribuicoes
        {
            get
            {
                // Chosen only when the base is positive and below the goods value. For example,
                // ValorMercadoria 100 and BasePis 92 give 8.
                if (ValorMercadoria > BasePis && BasePis > 0)
                {
                    return ValorMercadoria - BasePis;
                }
                else
                {
                    // Reached when BasePis is 0, negative, or at least ValorMercadoria. For
                    // example, BasePis 0 with discounts of 3 and 2 gives 5, whatever
                    // ValorMercadoria is.
                    return DescontoTotalLinha;
                }
            }
        }
        public string CstCofins { get; set; }
        public decimal BaseCofins { get; set; }
        public decimal AliqCofins { get; set; }
        public decimal ValorCofins { get; set; }
        public decimal ValorCofinsIsentas { get; set; }
        public decimal ValorCofinsOutras { get; set; }
        /// <summary>
        /// Works the same way as BasePisSomada: for example, 80 + 15 + 5 = 100 on the COFINS side.
        /// </summary>
        public decimal BaseCofinsSomada
        {
            get { return BaseCofins + ValorCofinsIsentas + ValorCofinsOutras; }
        }
        public decimal ValorPisSt { get; set; }
        public decimal ValorCofinsSt { get; set; }
        /// <summary>
        /// Exposed again as VlrIcmsOperacaoTotal.
        /// </summary>
        public decimal ValorContabil { get; set; }
        /// <summary>
        /// IsContaAtivo calls StartsWith on this with no null check, so it must be set before that
        /// call.
        /// </summary>
        public string AccountCode { get; set; }
        public string Oberservacao { get; set; }
        /// <summary>
        /// Added to the stock cost only in the branches of ValorMercadoriaCustoEstoque where
        /// ValorIpi is exactly 0.
        /// </summary>
        public decimal ValorIpiDestacado { get; set; }
        public int TipoPagamento { get; set; }
        public string ChaveNfe { get; set; }
        public decimal ValorAbatimento { get; set; }
        public short IndicadorFrete { get; set; }
        /// <summary>
        /// Independent of IsCancelado, which reads only Situacao. Setting this to true does not
        /// make IsCancelado true.
        /// </summary>
        public bool Cancelado { get; set; }
        public string Deposito { get; set; }
        public String DimensaoFiscal { get; set; }
        /// <summary>
        /// Requires a non-blank Cfop whose first character is '3', and IndicadorOperacao equal to
        /// the enum's zero value.
        /// </summary>
        internal bool IsImportacao()
        {
            if (string.IsNullOrWhiteSpace(Cfop))
            {
                return false;
            }
            // IsNullOrWhiteSpace does not trim. " 3102" passes the guard, but its first character
            // is a space, so the result is false; "3102" gives true when the operation indicator
            // is zero.
            return IndicadorOperacao == 0 && Cfop.Length > 0 && Cfop[0] == '3';
        }

        public char TipoDocumentoImportacao { get; set; }
        public string NumeroDocumentoImportacao { get; set; }
        public string NumeroDI { get; set; }
        public string NumeroDrawBack { get; set; }
        /// <summary>
        /// Any nonzero value, including negatives, makes IndicadorMovimento return
        /// Consts.IndicadorMovimentoNao.
        /// </summary>
        public int MovimentoFisico { get; set; }
        /// <summary>
        /// The value depends only on MovimentoFisico: 0 maps to Consts.IndicadorMovimentoSim, and
        /// anything else maps to Consts.IndicadorMovimentoNao.
        /// </summary>
        public char IndicadorMovimento
        {
            get
            {
                if (MovimentoFisico != 0)
                    return Consts.IndicadorMovimentoNao;
                else
                    return Consts.IndicadorMovimentoSim;
            }
        }

        /// <summary>
        /// Returns the goods value, sometimes with the highlighted IPI and ICMS-ST amounts added,
        /// depending on the operation indicator, the CFOP, ObjType and whether ValorIpi is 0. The
        /// branches are tested in order, and the first match wins.
        /// </summary>
        public decimal ValorMercadoriaCustoEstoque
        {
            get

            {
                // Sixteen CFOP codes matched by exact string equality. A Cfop written with
                // punctuation or padding is not in the set.
                var CFOPEndsMovTerceiros = new string[] {"1410", "1411", "1414", "1415",
                                                     "1660", "1661", "1662", "1603",
                                                     "2410", "2411", "2414", "2415",
                                                     "2660", "2661", "2662", "2603"
                                                    };

                // The comparison is a plain string ==, so a null Cfop yields false here instead of
                // throwing.
                var CFOPmovTerceiros = CFOPEndsMovTerceiros.Any(c => c == this.Cfop);


                // The local MovTerceiros hides the string property of the same name inside this
                // getter. It is true when ObjType equals the int value of oCreditNotes or
                // oReturns.
                int docTypeFatCompra = (int)SAPbobsCOM.BoObjectTypes.oCreditNotes;
                int docTypeDevCompra = (int)SAPbobsCOM.BoObjectTypes.oReturns;
                var MovTerceiros = this.ObjType == docTypeFatCompra || this.ObjType == docTypeDevCompra ? true : false;

                // True when ObjType equals the int value of oPurchaseCreditNotes or
                // oPurchaseReturns.
                int docTypeFatVenda = (int)SAPbobsCOM.BoObjectTypes.oPurchaseCreditNotes;
                int docTypeDevVenda = (int)SAPbobsCOM.BoObjectTypes.oPurchaseReturns;
                var docTypeVenda = this.ObjType == docTypeFatVenda || this.ObjType == docTypeDevVenda ? true : false;





                // Example: operation indicator 0, CFOP not in the list, ObjType matching neither
                // of the first two types, ValorIpi 0, goods 100, highlighted IPI 10 and ST 5 give
                // 115.
                if (this.IndicadorOperacao == 0 &&  !CFOPmovTerceiros && !MovTerceiros && this.ValorIpi == 0)
                {
                    return this.ValorMercadoria + this.ValorIpiDestacado + this.ValorICMSSTDestacado;
                }
                else if (this.IndicadorOperacao == 0 &&  !CFOPmovTerceiros && !MovTerceiros && this.ValorIpi > 0 && this.ValorICMSSTDestacado > 0)
                {
                    return this.ValorMercadoria + this.ValorICMSSTDestacado;
                }
                else if (this.IndicadorOperacao == IndicadorOperacaoEnum.Saida && docTypeVenda && this.ValorIpi == 0)
                {
                    return this.ValorMercadoria + this.ValorIpiDestacado + this.ValorICMSSTDestacado;
                }
                else if (this.IndicadorOperacao == IndicadorOperacaoEnum.Saida && docTypeVenda && this.ValorIpi > 0 && this.ValorICMSSTDestacado > 0)
                {
                    return this.ValorMercadoria + this.ValorICMSSTDestacado;
                }
                else
                {
                    // Reached by every other combination, such as a CFOP in the list, ValorIpi
                    // above 0 with ST 0, or an unmatched ObjType on a Saida line. The result is
                    // the plain goods value.
                    return this.ValorMercadoria;
                }

            }
        }
        public char IndicadorPeriodoApuracaoIpi { get; set; }
        /// <summary>
        /// The four enum properties default to their zero member when not set.
        /// </summary>
        public BaseCalculoCreditoEnum BaseCalculoCreditoId { get; set; }
        public TipoReceitaEnum TipoReceitaD600 { get; set; }
        public ContribuicaoSocialApuradaEnum ContribuicaoSocialApuradaId { get; set; }
        public TipoCreditoEnum TipoCreditoId { get; set; }
        /// <summary>
        /// Exact equality against two codes, so it is false for null, for other codes, and for
        /// padded values.
        /// </summary>
        public bool IsCancelado { get { return Situacao == "02" || Situacao == "03"; } }
        public string NaturezaFreteContratadoId { get; set; }

        public string CodigoIbgeMunicipio { get; set; }
        public string Municipio { get; set; }
        public decimal TaxaCambio { get; set; }

        public int ClassificacaoServico { get; set; }

        /// <summary>
        /// Null until assigned. The flat participant fields further down (CodigoParticipante,
        /// Endereco, Cep and so on) are separate copies that nothing here fills from this object.
        /// </summary>
        public Participante Participante { get; set; }

        public decimal ValorPisRetido { get; set; }
        public decimal ValorCofinsRetido { get; set; }
        public decimal ValorIss { get; set; }
        public bool HasServico { get; set; }
        public decimal ValorBaseIss { get; set; }
        public decimal ValorBaseIssRetido { get; set; }
        public decimal ValorIssRetido { get; set; }
        public string CstIss { get; set; }
        public decimal AliqIss { get; set; }
        public decimal CustoItem { get; set; }
        public decimal AliqIssValor { get; set; }
        public decimal BaseIssRetido { get; set; }
        public decimal AliqIssRetido { get; set; }
        public decimal AliqPisValor { get; set; }
        public decimal AliqCofinsValor { get; set; }
        /// <summary>
        /// These differencial values are separate from ValorICMSDiferido further down, which has
        /// its own key and label.
        /// </summary>
        public decimal BaseIcmsDif { get; set; }
        public decimal AliqIcmsDif { get; set; }
        public decimal ValorICMSDif { get; set; }
        public string TipoMedicamento { get; set; }
        public decimal ContabilMod21 { get; set; }
        public decimal BaseIcmsMod21 { get; set; }
        public decimal ValorIcmsMod21 { get; set; }

        /// <summary>
        /// The partilha percentages and amounts below are all stored as given. Nothing here derives
        /// ValorIcmsICUFD or ValorIcmsPartilhaICUFR from the rates.
        /// </summary>
        public decimal AliqInternaICUFD { get; set; }
        public decimal AliqInterestadualICIn { get; set; }
        public decimal PercentualEstadosICInP { get; set; }
        public decimal PercentualBaseIcmsBCUFD { get; set; }
        public decimal PercentualPobrezaFCUFD { get; set; }

        public decimal ValorBaseBCUFD { get; set; }
        public decimal ValorIcmsICUFD { get; set; }
        public decimal ValorIcmsPartilhaICUFR { get; set; }
        public decimal ValorIcmsPobrezaFCUFD { get; set; }
        /// <summary>
        /// FieldsDescription labels this value through a member named ValorDifal, not ValorvDifal.
        /// </summary>
        public decimal ValorvDifal { get; set; }


        /// <summary>
        /// These are strings, separate from the int Serial above.
        /// </summary>
        public string SerialNfse { get; set; }
        public string SerialPrefeitura { get; set; }
        public string NatReceita { get; set; }

        public string IndicadorTitulo { get; set; }
        public string MotivoNaoRetencao { get; set; }
        public string TipoNegocio { get; set; }
        public string ExigibilidadeISS { get; set; }
        public string RegimeEspecialTributacao { get; set; }
        /// <summary>
        /// CodigoIbgeGIASP returns these for CT-e models instead of the participant's municipality
        /// code.
        /// </summary>
        public string MunIBGEOrigem { get; set; }
        public string MunIBGEDestino { get; set; }
        public int IndicadorApuracaoICMS { get; set; }
        public string DescontoCondicionado { get; set; }
        public string RetOrgaoPublico { get; set; }

        public string CodigoCei { get; set; }

        public string CodigoObra { get; set; }
        /// <summary>
        /// Calls Equals on Cfop directly, so a null Cfop raises NullReferenceException. It matches
        /// exactly two codes.
        /// </summary>
        internal bool IsVendaNaoContribuinte()
        {
            return Cfop.Equals("6107") || Cfop.Equals("6108");
        }
        /// <summary>
        /// Throws on a null AccountCode. Any code beginning with the character '1' counts.
        /// </summary>
        public bool IsContaAtivo()
        {
            return AccountCode.StartsWith("1");
        }

        /// <summary>
        /// Throws on a null Cfop. Only the first character is checked.
        /// </summary>
        public bool IsSaidasDentroEstado()
        {
            return Cfop.StartsWith("5");
        }

        /// <summary>
        /// True only when IndicadorIE is exactly 1 and CodigoIbgeMunicipio equals one of thirteen
        /// listed codes.
        /// </summary>
        internal bool IsZonaFrancaManaus()
        {
            // The IndicadorIE test sits inside the lambda. When it is not 1, every element fails
            // and the result is false, whatever the municipality.
            return new[]
                        {
                                "1100106",
                                "1200104",
                                "1200203",
                                "1302603",
                                "1400159",
                                "1600303",
                                "1600600",
                                "1303536",
                                "1303569",
                                "1304062",
                                "1200252",
                                "1400456",
                                "1400100"
                         }.Any(c => c == CodigoIbgeMunicipio && IndicadorIE == 1);
        }

        /// <summary>
        /// Exact comparison, so "ex" or " EX" returns false.
        /// </summary>
        public bool IsExtrangeiro()
        {
            return Estado == "EX";
        }

        /// <summary>
        /// Tests the base only. A line with an ST amount but a zero ST base reports false.
        /// </summary>
        public bool IsSt()
        {
            return BaseIcmsSt != 0;
        }

        /// <summary>
        /// Reads the ReducaoZId field, so 0 or any negative value means false.
        /// </summary>
        public bool IsMovimentoEcf()
        {
            return this.ReducaoZId > 0;
        }
        /// <summary>
        /// Checks only Situacao, not SituacaoSef.
        /// </summary>
        public bool IsDocumentoComplementar()
        {
            return this.Situacao == "06" || this.Situacao == "07";
        }
        public bool OrgaoPublico { get; set; }
        public bool RemoveLine { get; set; }
        /// <summary>
        /// Kept apart from Situacao. None of the predicates in this class read it.
        /// </summary>
        public string SituacaoSef { get; set; }
        public string CodigoClasseConsumo { get; set; }
        public DateTime DocDueDate { get; set; }
        /// <summary>
        /// Takes priority in CodigoItemValorAgregado whenever it is non-empty.
        /// </summary>
        public string CodigoParticipacaoMunicipio { get; set; }
        /// <summary>
        /// Returns the explicit municipal participation code if present. Otherwise it returns Item
        /// for the thirteen listed two-letter state codes, and otherwise the empty or null code.
        /// </summary>
        public string CodigoItemValorAgregado
        {
            get
            {
                // IsNullOrEmpty, not IsNullOrWhiteSpace, so a code of spaces is returned as is.
                if (!string.IsNullOrEmpty(CodigoParticipacaoMunicipio)) { return CodigoParticipacaoMunicipio; }

                // The comparison is exact and case-sensitive against Estado. For example, Estado
                // "GO" with no participation code returns Item.
                if (new[] { "PB", "PA", "SE", "RO", "DF", "MT", "CE", "AL", "RR", "MS", "GO", "AP", "AM", }.Any(c => c == Estado))
                {
                    return Item;
                }
                // On this path the participation code is null or empty, so callers receive exactly
                // that.
                return CodigoParticipacaoMunicipio;
            }
        }

        public string BensIntermediarios { get; set; }
        public string NaoTributarContribuicoesNaoRealizadas { get; set; }
        /// <summary>
        /// These three ints identify a source document line. They default to 0 when the line has
        /// none.
        /// </summary>
        public int BaseType { get; set; }
        public int BaseEntry { get; set; }
        public int BaseLineNum { get; set; }

        /// <summary>
        /// Readable everywhere, but assignable only from inside this assembly.
        /// </summary>
        public string ModeloFiscal { get; internal set; }

        /// <summary>
        /// Picks the state to report: for CT-e models it uses origin and destination states, with
        /// an origin of "SP" redirecting to the destination; otherwise it uses UFOrigemIbge when
        /// OrigemIbge is set, and otherwise Estado.
        /// </summary>
        public string EstadoGIASP
        {
            get
            {
                // When Cfop or UFOrigemIbge is blank, the getter skips straight to Estado.
                if (!string.IsNullOrWhiteSpace(this.Cfop) &&
                    !string.IsNullOrWhiteSpace(this.UFOrigemIbge))
                {
                    // Applies when Cfop starts with "2" or "6" and Model is in Consts.ModelosCTe.
                    if ((this.Cfop.StartsWith("2") || this.Cfop.StartsWith("6")) &&
                        Consts.ModelosCTe.Contains(this.Model))
                    {
                        // Example: UFOrigemIbge "SP" and UFDestinoIbge "MG" give "MG". With origin
                        // "SP" and a blank destination, "SP" is returned.
                        if (this.UFOrigemIbge.Equals("SP") && !string.IsNullOrWhiteSpace(this.UFDestinoIbge))
                        {
                            return UFDestinoIbge;
                        }
                        else
                        {
                            return UFOrigemIbge;
                        }

                    }
                    else if (!string.IsNullOrWhiteSpace(this.UFOrigemIbge) &&
                         Consts.ModelosCTe.Contains(this.Model))
                    {

                        return UFOrigemIbge;
                    }
                    else if (!string.IsNullOrEmpty(this.OrigemIbge))
                    {
                        return UFOrigemIbge;
                    }
                }
                // Reached when the guard fails, or when the line is not a CT-e and OrigemIbge is
                // empty.
                return this.Estado;
            }
        }

        /// <summary>
        /// The municipal-code counterpart of EstadoGIASP, built on the same guard and CT-e
        /// branches. It returns MunIBGEDestino or MunIBGEOrigem where EstadoGIASP returns states,
        /// and falls back to OrigemIbge or CodigoIbgeMunicipio.
        /// </summary>
        public string CodigoIbgeGIASP
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this.Cfop) &&
                    !string.IsNullOrWhiteSpace(this.UFOrigemIbge))
                {
                    if ((this.Cfop.StartsWith("2") || this.Cfop.StartsWith("6")) &&
                        Consts.ModelosCTe.Contains(this.Model))
                    {
                        // Example: origin state "SP" with MunIBGEDestino set returns that
                        // destination code.
                        if (this.UFOrigemIbge.Equals("SP") && !string.IsNullOrWhiteSpace(this.MunIBGEDestino))
                        {
                            return MunIBGEDestino;
                        }
                        else if (!string.IsNullOrWhiteSpace(this.MunIBGEOrigem))
                        {
                            return MunIBGEOrigem;
                        }
                    }
                    else if (!string.IsNullOrWhiteSpace(this.MunIBGEOrigem) &&
                         Consts.ModelosCTe.Contains(this.Model))
                    {
                        return MunIBGEOrigem;
                    }
                }
                // Unlike EstadoGIASP, this fallback returns OrigemIbge itself when it is present,
                // and CodigoIbgeMunicipio otherwise.
                if (string.IsNullOrEmpty(this.OrigemIbge))
                {
                    return this.CodigoIbgeMunicipio;
                }
                else
                {
                    return this.OrigemIbge;
                }
            }
        }

        /// <summary>
        /// The retained federal taxes are stored as base, value and rate each. Nothing here checks
        /// that value equals base times rate.
        /// </summary>
        public decimal BasePISRF { get; set; }
        public decimal ValorPISRF { get; set; }
        public decimal BaseCOFINSRF { get; set; }
        public decimal ValorCOFINSRF { get; set; }
        public decimal BaseIRRF { get; set; }
        public decimal ValorIRRF { get; set; }
        public decimal BaseCSLLRF { get; set; }
        public decimal ValorCSLLRF { get; set; }
        public decimal AliqPISRF { get; set; }
        public decimal AliqCOFINSRF { get; set; }
        public decimal AliqIRRF { get; set; }
        public decimal AliqCSLLRF { get; set; }
        /// <summary>
        /// A flat copy of participant data, held apart from the Participante object above.
        /// </summary>
        public string CodigoParticipante { get; set; }
        public string Suframa { get; set; }
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string CodigoPais { get; set; }
        public string Bairro { get; set; }
        public string Cep { get; set; }
        public string IndOper { get; set; }
        /// <summary>
        /// Stored apart from DocDoc, DocLanc, DataEntradaSaida and CompDate. Each date is set
        /// independently.
        /// </summary>
        public DateTime DocDate { get; set; }
        public string ThirdParty { get; set; }
        public string Email { get; set; }
        public string Fone1 { get; set; }
        public string Fone2 { get; set; }
        public string FoneFax { get; set; }
        public string CodIBGE { get; set; }
        public string ProdutorRural { get; set; }
        /// <summary>
        /// A short, like IndicadorFrete.
        /// </summary>
        public short Incoterms { get; set; }
        public int NumberSeq { get; set; }
        public bool ItemServico { get; set; }
        public string Ncm { get; set; }
        public string CodigoAuxiliar { get; set; }
        public string NaturezaOperacao { get; set; }
        public int DocNum { get; set; }
        public string GrupoItem { get; set; }
        public bool Gratuito { get; set; }
        public decimal BaseINSSRF { get; set; }
        public decimal AliqINSSRF { get; set; }
        public decimal ValorINSSRF { get; set; }
        public string ExibilidadeISSNFe { get; set; }
        public decimal ValorDoPmc { get; set; }
        /// <summary>
        /// IsZonaFrancaManaus requires this to be exactly 1.
        /// </summary>
        public int IndicadorIE { get; set; }
        public int SimplesNacional { get; set; }
        public int IndicadorConsumidor { get; set; }
        public string SistemaOrigem { get; set; }
        public string NumeroFiscalEletronico { get; set; }
        public decimal BaseGILRATRetido { get; set; }
        public decimal AliqGILRATRetido { get; set; }
        public decimal ValorGILRATRetido { get; set; }
        public decimal BaseSENARRetido { get; set; }
        public decimal AliqSENARRetido { get; set; }
        public decimal ValorSENARRetido { get; set; }
        public int ViaTransporte { get; set; }
        public int PossuiDire { get; set; }
        public bool DocConsumidorFinal { get; set; }
        /// <summary>
        /// Separate from CompDate. Nothing here keeps the two equal.
        /// </summary>
        public DateTime DataCompetencia { get; set; }
        public decimal ValorTotalFaturaComercial { get; set; }
        public decimal BaseFUST { get; set; }
        public decimal AliqFUST { get; set; }
        public decimal ValorFUST { get; set; }
        public decimal BaseFUNTTEL { get; set; }
        public decimal AliqFUNTTEL { get; set; }
        public decimal ValorFUNTTEL { get; set; }
        public bool PrestadorServico { get; set; }
        public decimal BaseSimplesNacional { get; set; }
        public decimal AliqSimplesNacional { get; set; }
        public decimal ValorSimplesNacional { get; set; }
        public decimal BaseInss { get; set; }
        public decimal AliqInss { get; set; }
        public decimal ValorInss { get; set; }
        public decimal BaseGilrat { get; set; }
        public decimal AliqGilrat { get; set; }
        public decimal ValorGilrat { get; set; }
        public decimal BaseSenar { get; set; }
        public decimal AliqSenar { get; set; }
        public decimal ValorSenar { get; set; }
        public decimal BaseICMSAnt { get; set; }
        public decimal AliqICMSAnt { get; set; }
        public decimal ValorICMSAnt { get; set; }
        public decimal ValorIssIsentas { get; set; }
        public int NumeroDeParcelas { get; set; }
        public string InscrMunicipal { get; set; }
        public string Pais { get; set; }
        /// <summary>
        /// EstadoGIASP returns this for CT-e lines whose origin state is "SP" and whose value is
        /// non-blank.
        /// </summary>
        public string UFDestinoIbge { get; set; }
        public DateTime DataLeituraAnterior { get; set; }
        public DateTime DataLeituraAtual { get; set; }
        public decimal BaseICMSSTRERetido { get; set; }
        public decimal AliqICMSSTRERetido { get; set; }
        public decimal ValorICMSSTRERetido { get; set; }
        public string CodigoServicoFederal { get; set; }
        public decimal AdRemICMS { get; set; }
        public int IndCreditoEst { get; set; }
        /// <summary>
        /// The Emissao ST amounts are kept beside the ICMSSTRetido family. The two sets are not
        /// reconciled.
        /// </summary>
        public decimal BaseICMSSTEmissao { get; set; }
        public decimal pSTEmissao { get; set; }
        public decimal ICMSSTRetEmissao { get; set; }
        public decimal ICMSSubSTEmissao { get; set; }
        public decimal DiscSum { get; set; }
        public decimal BaseFUNDAP { get; set; }
        public decimal AliqFUNDAP { get; set; }
        public decimal ValorFUNDAP { get; set; }
        /// <summary>
        /// Efetivo values and their Emissao counterparts are separate triples, each with its own
        /// key.
        /// </summary>
        public decimal BaseICMSEfetivo { get; set; }
        public decimal AliqICMSEfetivo { get; set; }
        public decimal ValorICMSEfetivo { get; set; }
        public decimal BaseICMSEfetivoEmissao { get; set; }
        public decimal AliqICMSEfetivoEmissao { get; set; }
        public decimal ValorICMSEfetivoEmissao { get; set; }
        /// <summary>
        /// REINF classification values are plain strings. None is validated here.
        /// </summary>
        public string TipoServReinf { get; set; }
        public string CodNatRendItem { get; set; }
        public string CodNatRend { get; set; }
        public string TipoObraReinf { get; set; }
        public string TipoRepasseReinf { get; set; }
        public string IndComReinf { get; set; }
        public string IndAquisReinf { get; set; }
        public string NroInscRuralReinf { get; set; }
        public string TipoCTe { get; set; }
        public string MunUfOrigem { get; set; }
        public string MunUfDestino { get; set; }
        /// <summary>
        /// Its key and label are registered under the member name NumDocArrecadacao.
        /// </summary>
        public string NumDocArrecadacaoEstadual { get; set; }
        public string TipoDocArrecadacao { get; set; }
        public decimal BaseFethab { get; set; }
        public decimal AliqFethab { get; set; }
        public decimal ValorFethab { get; set; }
        public decimal BaseIAGRO { get; set; }
        public decimal AliqIAGRO { get; set; }
        public decimal ValorIAGRO { get; set; }
        public decimal BaseFETHABRetido { get; set; }
        public decimal AliqFETHABRetido { get; set; }
        public decimal ValorFETHABRetido { get; set; }
        public decimal BaseIAGRORetido { get; set; }
        public decimal AliqIAGRORetido { get; set; }
        public decimal ValorIAGRORetido { get; set; }
        public string ChaveAcessoCTeSubstituido { get; set; }
        public decimal ValorICMSDiferido { get; set; }
        public string Projeto { get; set; }
        public int TipoLigacao { get; set; }
        public int CodGrupoTensao { get; set; }
        public string CodigoNaturezaDaReceita { get; set; }
        /// <summary>
        /// A bool, with a key of the same name in FieldsName.
        /// </summary>
        public bool NaoTributarOperacaoNaoRealizadaICMSST { get; set; }
        /// <summary>
        /// Each of these amounts is stored directly; no total across CBS, IBS UF and IBS Mun is
        /// computed here.
        /// </summary>
        public decimal BaseCBS { get; set; }
        public decimal AliqCBS { get; set; }
        public decimal ValorCBS { get; set; }
        public decimal BaseIbsUF { get; set; }
        public decimal AliqIbsUF { get; set; }
        public decimal ValorIbsUF { get; set; }
        public decimal BaseIbsMun { get; set; }
        public decimal AliqIbsMun { get; set; }
        public decimal ValorIbsMun { get; set; }
        public decimal BaseIS { get; set; }
        public decimal AliqIS { get; set; }
        public decimal ValorIS { get; set; }
        public string CodRegEspecTrib { get; set; }
        public string IndIncidenciaISS { get; set; }
        public string SujeitoIrf { get; set; }
        public decimal PorcentagemDesconto { get; set; }
        public decimal ValorTotalRt { get; set; }
        

        public string AgrupadorE115 { get; set; }
        public string FinDoce { get; set; }


        public string UFEntrega { get; set; }
        public decimal ValorICMSDifalDEntrega { get; set; }
        public decimal ValorICMSFCPDEntrega { get; set; }

        public string Cclasstrib { get; set; }

        /// <summary>
        /// The property names differ from their FieldsName key strings, which contain spaces and
        /// dashes, so name-based pairing needs the explicit key.
        /// </summary>
        public decimal pRedAliqIBSUF { get; set; }
        public decimal pAliqEfetIBSUF { get; set; }
        public decimal pRedAliqIBSMun { get; set; }
        public decimal pAliqEfetIBSMun { get; set; }
        public decimal pRedAliqCBS { get; set; }
        public decimal pAliqEfetCBS { get; set; }
        /// <summary>
        /// A regime CST and classification, kept separate from the main Cclasstrib.
        /// </summary>
        public string CSTReg { get; set; }
        public string CclasstribReg { get; set; }
        public string CodBenef { get; set; }
        public decimal pAliqEfetRegIBSUF { get; set; }
        public decimal vTribRegIBSMun { get; set; }
        public decimal pAliqEfetRegCBS { get; set; }
        public decimal vTribRegCBS { get; set; }
        /// <summary>
        /// The deferral percentage and amount are stored independently, and nothing here checks the
        /// ratio described on the matching keys.
        /// </summary>
        public decimal pDifIBSUF { get; set; }
        public decimal vDifIBSUF { get; set; }
        public decimal pDifIBSMun { get; set; }
        public decimal vDifIBSMun { get; set; }
        public decimal pDifCBS { get; set; }
        public decimal vDifCBS { get; set; }

        /// <summary>
        /// Null until assigned, so callers must create the list before adding to it.
        /// </summary>
        public List<string> DIsLinha { get; set; }
        /// <summary>
        /// Starts as an empty list, so callers can add to it directly.
        /// </summary>
        public List<string> CodigosObservacaoLancamentoFiscal { get; set; } = new List<string>();
        public decimal PesoLiquido { get; set; }
        public decimal PesoBruto { get; set; }
        /// <summary>
        /// A separate figure. It is not derived from ValorIcmsSt minus any FCP amount here.
        /// </summary>
        public decimal ValorICMSStSemFCP { get; set; }
        /// <summary>
        /// These FCP ST Ant triples stand apart from the other FCP and Antecipado sets.
        /// </summary>
        public decimal BaseFCPSTAnt { get; set; }
        public decimal AliqFCPSTAnt { get; set; }
        public decimal ValorFCPSTAnt { get; set; }
        public decimal BaseICMSSTFCPAnt { get; set; }
        public decimal AliqICMSSTFCPAnt { get; set; }
        public decimal ValorICMSSTFCPAnt { get; set; }
        /// <summary>
        /// Held separately from FinalidadeDoc and FinDoce.
        /// </summary>
        public string FinalidadeEmissaoNfe { get; set; }


        #endregion
    }
}
