/*
 * Converts one fiscal movement record from the domain data source into a SPED Movimento, and
 * attaches a Participante built from the same record. Mapear copies most values by name in one
 * object initializer, using a few enum casts and To conversions along the way. It then sets a
 * short list of further properties after construction: the parsed Incoterms, the PIS contribution
 * enum, the participant and some plain copies. MapearParticipante is called only from Mapear and
 * reads only its argument. The class holds no fields, so calls are independent and can come in any
 * order.
 */
using System;
using TaxOne.Tipos;
using MovimentoFiscal = GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais.Movimento;
using SettingsPis = GaldeZa.DI.PisCofins.Settings;

namespace GaldeZa.DI.Sped.Repositories
{
    /// <summary>
    /// Has no fields and no constructor logic, so each result depends only on the record passed in,
    /// and one instance can map any number of records one after another.
    /// </summary>
    internal class MovFiscalParaMovimentoSpedMapper
    {
        /// <summary>
        /// Returns a new Movimento on each call. Most values are one-to-one copies. The ones to
        /// watch when changing this are the unchecked enum casts, the To conversions for IndOper
        /// and IndicadorIE, and the constant TipoDocumentoImportacao. Several targets are also
        /// filled twice from one source: DocDoc and DocDate from DocDate, CodigoPais and Pais from
        /// Pais, CodigoIbgeMunicipio and CodIBGE from CodIBGE, and ValorPisRetido and
        /// ValorCofinsRetido from the same values as ValorPISRF and ValorCOFINSRF.
        /// </summary>
        public Movimento Mapear(MovimentoFiscal m)
        {
            // The initializer performs its assignments in the order written, and all of them run
            // before any statement after the closing brace. A property set both here and below
            // ends with the later value. An explicit cast to an enum does not check that the
            // number names a defined member, so an unknown code such as 99 passes through as that
            // enum holding 99 rather than failing here. TipoDocumentoImportacao is the one value
            // that never comes from the source.
            var mov = new Movimento
            {
                #region Header

                Entidade = m.Entidade,
                IndicadorOperacao = m.IndicadorOperacao,
                IndicadorEmitente = (IndicadorEmitenteEnum)m.IndicadorEmitente,
                CodigoParticipante = m.Participante,
                ObjType = m.ObjType,
                DocCur = m.DocCur,
                DocEntry = m.DocEntry,
                TransId = m.TransID,
                SeqCode = m.SeqCode,
                Model = m.Model,
                SeriesStr = m.SeriesStr,
                SubStr = m.SubStr,
                Serial = m.Serial,
                NumeroSerieEquipamento = m.NumeroSerieEquipamento,
                Processo = m.Processo,
                DocLanc = m.DocLanc,
                DataEntradaSaida = m.DataEntradaSaida,
                DocDoc = m.DocDate,
                DocDate = m.DocDate,
                CompDate = m.CompDate,
                Situacao = m.Situacao,
                EspecieDoc = m.EspecieDoc,
                CardCode = m.CardCode,
                CardName = m.CardName,
                Cnpj = m.Cnpj,
                InscrEstadual = m.InscrEstadual,
                Cpf = m.CPF,
                Suframa = m.Suframa,
                ProdutorRural = m.ProdutorRural,
                EnergConsCls = m.EnergConsCls,
                Estado = m.Estado,
                LineNum = m.LineNum,
                InvntSttus = m.InvntSttus,
                Item = m.Item,
                ItemCode = m.ItemCode,
                Descricao = m.Descridao,
                Utilizacao = m.Utilizacao,
                CstIcms = m.CstICMS,
                Cfop = m.CFOP,
                UnitMsr = m.UnitMsr,
                NameUntMsr = m.NameUntMsr,
                NumPerMsr = m.NumPerMsr,
                Qtd = m.Qtd,
                InvQty = m.InvQty,
                ValorUnitario = m.ValorUnitario,
                ValorDesconto = m.ValorDesconto,

                ValorDescontoLinha = m.ValorDescontoLinha,

                PorcentagemDesconto = m.PorcentagemDesconto,
                ValorMercadoria = m.ValorMercadoria,

                #endregion

                #region Impostos

                BaseIcms = m.BaseICMS,
                AliqIcms = m.AliqICMS,
                ValorIcms = m.ValorICMS,
                ValorIcsmIsentas = m.ValorICMSIsentas,
                ValorIcmsOutras = m.ValorICMSOutras,
                BaseIcmsDestacado = m.BaseICMSDestacado,
                AliqIcmsDestacado = m.AliqICMSDestacado,
                ValorIcmsDestacado = m.ValorICMSDestacado,
                BaseIcmsOutraUF = m.BaseICMSOutraUF,
                AliqIcmsOutraUF = m.AliqICMSOutraUF,
                ValorIcmsOutraUF = m.ValorICMSOutraUF,
                BaseFcpIcms = m.BaseFCPICMS,
                AliqFcpIcms = m.AliqFCPICMS,
                ValorFcpIcms = m.ValorFCPICMS,
                BaseICMSProtege = m.BaseICMSProtege,
                AliqICMSProtege = m.AliqICMSProtege,
                ValorICMSProtege = m.ValorICMSProtege,
                BaseIcmsPresumido = m.BaseICMSPresumido,
                AliqIcmsPresumido = m.AliqICMSPresumido,
                ValorIcmsPresumido = m.ValorICMSPresumido,
                BaseICMSAdicionalFCP = m.BaseICMSAdicionalFCP,
                AliqICMSAdicionalFCP = m.AliqICMSAdicionalFCP,
                ValorICMSAdicionalFCP = m.ValorICMSAdicionalFCP,
                MVASt = m.MVASt,
                CstIpi = m.CstIPI,
                BaseIpi = m.BaseIPI,
                AliqIpi = m.AliqIPI,
                ValorIpi = m.ValorIPI,

                ValorIpiIsentas = m.ValorIPIIsentas,
                ValorIpiOutras = m.ValorIPIOutras,
                BaseIcmsSt = m.BaseICMSSt,
                AliqIcmsSt = m.AliqICMSSt,
                ValorIcmsSt = m.ValorICMSSt,
                BaseIcmsStDestacado = m.BaseICMSStDestacado,
                AliqIcmsStDestacado = m.AliqICMSStDestacado,
                ValorICMSSTDestacado = m.ValorICMSSTDestacado,
                BaseIcmsStAntecipado = m.BaseICMSStAnt,
                AliqIcmsStAntecipado = m.AliqICMSStAnt,
                ValorICMSStAntecipado = m.ValorICMSStAnt,
                BaseFcpIcmsSt = m.BaseFCPICMSSt,
                AliqFcpIcmsSt = m.AliqFCPICMSSt,
                ValorFcpIcmsSt = m.ValorFCPICMSSt,
                BaseICMSStRetido = m.BaseICMSStRetido,
                AliqICMSStRetido = m.AliqICMSStRetido,
                ValorICMSSTRetido = m.ValorICMSSTRetido,
                ValorICMSSubstituido = m.ValorICMSSubstituido,

                ValorFrete = m.ValorFrete,
                ValorSeguro = m.ValorSeguro,
                ValorOutrasDa = m.ValorOutrasDA,

                CstPis = m.CstPis,
                BasePis = m.BasePIS,
                AliqPis = m.AliqPIS,
                ValorPis = m.ValorPIS,
                ValorPisIsentas = m.ValorPISIsentas,
                ValorPisOutras = m.ValorPISOutras,
                CstCofins = m.CstCOFINS,
                BaseCofins = m.BaseCOFINS,
                AliqCofins = m.AliqCOFINS,
                ValorCofins = m.ValorCOFINS,
                ValorCofinsIsentas = m.ValorCOFINSIsentas,
                ValorCofinsOutras = m.ValorCOFINSOutras,

                ValorPisSt = m.ValorPISST,
                ValorCofinsSt = m.ValorCOFINSST,


                #endregion

                ValorContabil = m.ValorContabil,
                AccountCode = m.AccountCode,
                Oberservacao = m.Observacao,
                ValorIpiDestacado = m.ValorIPIDestacado,
                TipoPagamento = m.TipoPagamento,
                ChaveNfe = m.ChaveNfe,
                ValorAbatimento = m.ValorAbatimento,
                Cancelado = m.Cancelado,
                Deposito = m.Deposito,
                DimensaoFiscal = m.DimensaoFiscal,
                NumeroDocumentoImportacao = m.NumeroDocumentoImportacao,
                NumeroDI = m.NumeroDI,
                BaseCalculoCreditoId = (SettingsPis.BaseCalculoCreditoEnum)m.BaseCalculoCreditoId,
                TipoCreditoId = (SettingsPis.TipoCreditoEnum)m.TipoCreditoId,
                MovimentoFisico = m.MovimentoFisico,
                ReducaoZId = m.ReducaoZId,

                // Bloco B
                NaturezaFreteContratadoId = m.IndNatFrete,

                // Bloco C
                CodigoIbgeMunicipio = m.CodIBGE,
                Municipio = m.Municipio,

                // Bloco D
                TaxaCambio = m.TaxaCambio,

                // registro D590
                Comments = m.Comments,

                // Bloco F
                ClasseConsumoTipoAssinante = m.ClasseConsumoTipoAssinante,
                FaseTipoUtilizacao = m.FaseTipoUtilizacao,
                NumeroTerminalTelefonico = m.NumeroTerminalTelefonico,
                NumeroTerminalTelefonicoPrincipal = m.NumeroTerminalTelefonicoPrincipal,
                TipoCliente = m.TipoCliente,
                GrupoTensao = m.GrupoTensao,
                OrigemIbge = m.OrigemIbge,
                UFOrigemIbge = m.UFOrigemIbge,

                // Registro C800
                ChaveAutenticacao = m.ChaveAutenticacao,

                // F
                ObservacaoComplementar = m.ObservacaoComplementar,
                ObservacaoLancamentoFiscal = m.ObservacaoLancamentoFiscal,
                NfRef = m.NfRef,

                // Bloco 0
                ThirdParty = m.ThirdParty,

                //Registro C113 da EFD
                CodigoInfAdicional = m.CodigoInfAdicional,
                ValorBaseIss = m.BaseIss,
                AliqIss = m.AliqIss,
                ValorIss = m.ValorIss,
                CustoItem = m.CustoItem,
                AliqPisValor = m.AliqPisValor,
                AliqCofinsValor = m.AliqCofinsValor,

                // Dados de Dif. Aliquota - Realizado NF Saída
                BaseIcmsDif = m.BaseICMSDif,
                AliqIcmsDif = m.AliqICMSDif,
                ValorICMSDif = m.ValorICMSDif,

                // Dados da Indústria Farmacéutica
                TipoMedicamento = m.TipoMedicamento,

                ContabilMod21 = m.ContabilMod21,
                BaseIcmsMod21 = m.BaseIcmsMod21,
                ValorIcmsMod21 = m.ValorIcmsMod21,

                //NT2015.003 CST20 e 51 (DIFAL)
                AliqInternaICUFD = m.AliqInternaICUFD,
                AliqInterestadualICIn = m.AliqInterestadualICIn,
                PercentualEstadosICInP = m.PercentualEstadosICInP,
                PercentualBaseIcmsBCUFD = m.PercentualBaseIcmsBCUFD,
                PercentualPobrezaFCUFD = m.PercentualPobrezaFCUFD,
                ValorBaseBCUFD = m.ValorBaseBCUFD,
                ValorIcmsICUFD = m.ValorIcmsICUFD,
                ValorIcmsPartilhaICUFR = m.ValorIcmsPartilhaICUFR,
                ValorIcmsPobrezaFCUFD = m.ValorIcmsPobrezaFCUFD,
                ValorvDifal = m.ValorvDifal,
                SerialNfse = m.SerialNfse,
                SerialPrefeitura = m.SerialPrefeitura,

                IndicadorTitulo = m.IndicadorTitulo,
                MotivoNaoRetencao = m.MotivoNaoRetencao,
                TipoNegocio = m.TipoNegocio,
                ExigibilidadeISS = m.ExigibilidadeISS,
                RegimeEspecialTributacao = m.RegimeEspecialTributacao,
                MunIBGEOrigem = m.MunIBGEOrigem,
                MunIBGEDestino = m.MunIBGEDestino,
                IndicadorApuracaoICMS = m.IndicadorApuracaoICMS,
                DescontoCondicionado = m.DescontoCondicionado,
                RetOrgaoPublico = m.RetOrgaoPublico,

                //PCD1392-1/PCD2252
                CodigoCei = m.CodigoCei,
                CodigoObra = m.CodigoObra,
                OrgaoPublico = m.OrgaoPublico,
                SituacaoSef = m.SituacaoSef,
                CodigoClasseConsumo = m.CodigoClasseConsumo,
     

                //CVR 3456 - ECD 
                DocDueDate = m.DocDueDate,
                CodigoParticipacaoMunicipio = m.Participacao,

                //CVR 3457 - ECD
                BensIntermediarios = m.BensIntermediarios,
                NaoTributarContribuicoesNaoRealizadas = m.NaoTributarContribuicoesNaoRealizadas,

                //Impostos Retidos de Serviço
                BaseType = m.BaseObjType,
                BaseEntry = m.BaseDocEntry,
                BaseLineNum = m.BaseLineNum,
                BasePISRF = m.BasePISRF,
                ValorPISRF = m.ValorPISRF,
                BaseCOFINSRF = m.BaseCOFINSRF,
                ValorCOFINSRF = m.ValorCOFINSRF,
                BaseIRRF = m.BaseIRRF,
                ValorIRRF = m.ValorIRRF,
                BaseCSLLRF = m.BaseCSLLRF,
                ValorCSLLRF = m.ValorCSLLRF,
                AliqPISRF = m.AliqPISRF,
                AliqCOFINSRF = m.AliqCOFINSRF,
                AliqIRRF = m.AliqIRRF,
                AliqCSLLRF = m.AliqCSLLRF,
                BaseIssRetido = m.BaseISSRF,
                AliqIssRetido = m.AliqISSRF,

                ValorPisRetido = m.ValorPISRF,
                ValorCofinsRetido = m.ValorCOFINSRF,
                ValorIssRetido = m.ValorISSRF,

                Endereco = m.Endereco,
                Numero = m.Numero,
                Complemento = m.Complemento,
                CodigoPais = m.Pais,
                Bairro = m.Bairro,
                Cep = m.Cep,
                Email = m.Email,
                Fone1 = m.Fone1,
                Fone2 = m.Fone2,
                FoneFax = m.FoneFax,
                CodIBGE = m.CodIBGE,
                Pais = m.Pais,
                IndOper = m.IndOper.To<short>().ToString(),

                Ncm = m.Ncm,
                ItemServico = m.ItemServico,
                NaturezaOperacao = m.NaturezaOperacao,
                CodigoAuxiliar = m.CodigoAuxiliar,
                DocNum = m.DocNum,
                GrupoItem = m.GrupoItem,
                Gratuito = m.Gratuito,
                BaseINSSRF = m.BaseINSSRF,
                AliqINSSRF = m.AliqINSSRF,
                ValorINSSRF = m.ValorINSSRF,
                SimplesNacional = m.SimplesNacional,
                //CVR 3052
                IndicadorIE = m.IndicadorIE.To<Int32>(),
                TipoReceitaD600 = (SettingsPis.TipoReceitaEnum)m.TipoReceitaD600,

                // CVR 566 - Bloco C - Campos F de ICMS/ISS
                SistemaOrigem = m.SistemaOrigem,
                NumeroFiscalEletronico = m.NumeroFiscalEletronico,
                DocConsumidorFinal = m.DocConsumidorFinal,
                DataCompetencia = m.DataCompetencia,


                ValorTotalFaturaComercial = m.ValorTotalFaturaComercial,

                //CVR 3071
                BaseGILRATRetido = m.BaseGILRATRetido,
                AliqGILRATRetido = m.AliqGILRATRetido,
                ValorGILRATRetido = m.ValorGILRATRetido,
                BaseSENARRetido = m.BaseSENARRetido,
                AliqSENARRetido = m.AliqSENARRetido,
                ValorSENARRetido = m.ValorSENARRetido,

                //CVR 3073
                BaseFUST = m.BaseFUST,
                AliqFUST = m.AliqFUST,
                ValorFUST = m.ValorFUST,
                BaseFUNTTEL = m.BaseFUNTTEL,
                AliqFUNTTEL = m.AliqFUNTTEL,
                ValorFUNTTEL = m.ValorFUNTTEL,

                //CVR 3325
                BaseICMSAnt = m.BaseICMSAnt,
                AliqICMSAnt = m.AliqICMSAnt,
                ValorICMSAnt = m.ValorICMSAnt,

                //CVR 3847
                BaseSimplesNacional = m.BaseSimplesNacional,
                AliqSimplesNacional = m.AliqSimplesNacional,
                ValorSimplesNacional = m.ValorSimplesNacional,
                BaseInss = m.BaseInss,
                AliqInss = m.AliqInss,
                ValorInss = m.ValorInss,
                BaseGilrat = m.BaseGilrat,
                AliqGilrat = m.AliqGilrat,
                ValorGilrat = m.ValorGilrat,
                BaseSenar = m.BaseSenar,
                AliqSenar = m.AliqSenar,
                ValorSenar = m.ValorSenar,
                ValorIssIsentas = m.ValorIssIsentas,

                //CVR 3899
                NumeroDeParcelas = m.NumeroDeParcelas,
                InscrMunicipal = m.InscrMunicipal,

                //CVR 3933
                UFDestinoIbge = m.UFDestinoIbge,

                // CVR 3082 - Leitura NFCom
                DataLeituraAnterior = m.DataLeituraAnterior,
                DataLeituraAtual = m.DataLeituraAtual,

                //CVR 4156
                BaseICMSSTRERetido = m.BaseICMSSTRERetido,
                AliqICMSSTRERetido = m.AliqICMSSTRERetido,
                ValorICMSSTRERetido = m.ValorICMSSTRERetido,

                CodigoServicoFederal = m.CodigoServicoFederal,

                //CVR 4249
                AdRemICMS = m.AdRemICMS,
                IndCreditoEst = m.IndCreditoEst,
                
                //CVR 4416
                BaseICMSSTEmissao = m.BaseICMSSTEmissao,
                pSTEmissao = m.pSTEmissao,
                ICMSSTRetEmissao = m.ICMSSTRetEmissao,
                ICMSSubSTEmissao = m.ICMSSubSTEmissao,
                BaseICMSEfetivo = m.BaseICMSEfetivo,
                AliqICMSEfetivo = m.AliqICMSEfetivo,
                ValorICMSEfetivo = m.ValorICMSEfetivo,

                // CVR 4514
                BaseFUNDAP = m.BaseFUNDAP,
                AliqFUNDAP = m.AliqFUNDAP,
                ValorFUNDAP = m.ValorFUNDAP,
                BaseICMSEfetivoEmissao = m.BaseICMSEfetivoEmissao,
                AliqICMSEfetivoEmissao = m.AliqICMSEfetivoEmissao,
                ValorICMSEfetivoEmissao = m.ValorICMSEfetivoEmissao,

                TipoCTe = m.TipoCTe,
                NumDocArrecadacaoEstadual = m.NumDocArrecadacaoEstadual,
                TipoDocArrecadacao = m.TipoDocArrecadacao,

                // CVR 4735
                BaseFethab = m.BaseFethab,
                AliqFethab = m.AliqFethab,
                ValorFethab = m.ValorFethab,
                BaseIAGRO = m.BaseIAGRO,
                AliqIAGRO = m.AliqIAGRO,
                ValorIAGRO = m.ValorIAGRO,
                BaseFETHABRetido = m.BaseFETHABRetido,
                AliqFETHABRetido = m.AliqFETHABRetido,
                ValorFETHABRetido = m.ValorFETHABRetido,
                BaseIAGRORetido = m.BaseIAGRORetido,
                AliqIAGRORetido = m.AliqIAGRORetido,
                ValorIAGRORetido = m.ValorIAGRORetido,

                // CVR 4880
                ValorICMSDiferido = m.ValorICMSDiferido,

                // CVR 4726
                TipoLigacao = m.TipoLigacao,
                CodGrupoTensao = m.CodGrupoTensao,
                CodigoNaturezaDaReceita = m.CodigoNaturezaDaReceita,
                Projeto = m.Projeto,
                NaoTributarOperacaoNaoRealizadaICMSST = m.NaoTributarOperacaoNaoRealizadaICMSST,
                
                BaseCBS = m.BaseCBS,
                AliqCBS = m.AliqCBS,
                ValorCBS = m.ValorCBS,
                
                BaseIbsUF = m.BaseIbsUF,
                AliqIbsUF = m.AliqIbsUF,
                ValorIbsUF = m.ValorIbsUF,
                
                BaseIbsMun = m.BaseIbsMun,
                AliqIbsMun = m.AliqIbsMun,
                ValorIbsMun = m.ValorIbsMun,
                
                BaseIS = m.BaseIS,
                AliqIS = m.AliqIS,
                ValorIS = m.ValorIS,
                
                AgrupadorE115 = m.AgrupadorE115,
                ChaveNFCom = m.ChaveNFCom,
                UFEntrega = m.UFEntrega,
                
                ValorICMSDifalDEntrega = m.ValorICMSDifalDEntrega,
                ValorICMSFCPDEntrega = m.ValorICMSFCPDEntrega,
                
                CodRegEspecTrib = m.CodRegEspecTrib,
                IndIncidenciaISS = m.IndIncidenciaISS,
                SujeitoIrf = m.SujeitoIrf,
                ValorTotalRt = m.ValorTotalRt,
                Cclasstrib = m.Cclasstrib,
                pRedAliqIBSUF = m.pRedAliqIBSUF,
                pAliqEfetIBSUF = m.pAliqEfetIBSUF,
                pRedAliqIBSMun = m.pRedAliqIBSMun,
                pAliqEfetIBSMun = m.pAliqEfetIBSMun,
                pRedAliqCBS = m.pRedAliqCBS,
                pAliqEfetCBS = m.pAliqEfetCBS,
                CSTReg = m.CSTReg,
                CclasstribReg = m.CclasstribReg,
                pAliqEfetRegIBSUF = m.pAliqEfetRegIBSUF,
                vTribRegIBSMun = m.vTribRegIBSMun,
                pAliqEfetRegCBS = m.pAliqEfetRegCBS,
                vTribRegCBS = m.vTribRegCBS,
                pDifIBSUF = m.pDifIBSUF,
                vDifIBSUF = m.vDifIBSUF,
                pDifIBSMun = m.pDifIBSMun,
                vDifIBSMun = m.vDifIBSMun,
                pDifCBS = m.pDifCBS,
                vDifCBS = m.vDifCBS,


                PesoLiquido = m.PesoLiquido,
                PesoBruto = m.PesoBruto,
                //CVR 6890
                ValorICMSStSemFCP = m.ValorICMSStSemFCP,
                BaseFCPSTAnt = m.BaseFCPSTAnt,
                AliqFCPSTAnt = m.AliqFCPSTAnt,
                ValorFCPSTAnt = m.ValorFCPSTAnt,
                BaseICMSSTFCPAnt = m.BaseICMSSTFCPAnt,
                AliqICMSSTFCPAnt = m.AliqICMSSTFCPAnt,
                ValorICMSSTFCPAnt = m.ValorICMSSTFCPAnt,


                DiscriminacaoServicosNfts = m.DiscriminacaoServicosNfts,

                FinalidadeEmissaoNfe = m.FinalidadeEmissaoNfe,

                TipoDocumentoImportacao = Consts.DocumentoImportacaoNormal


            };


            // Incoterms arrives as text and is only applied when it parses as a 16-bit integer
            // under the default integer style. For example, "3" gives 3, " 9 " gives 9 and "-1"
            // gives -1. Null, an empty string, "CIF" or "40000" (above the Int16 limit of 32767)
            // all fail the parse. In that case this method assigns neither Incoterms nor
            // IndicadorFrete.
            if (Int16.TryParse(m.Incoterms, out var valor))
            {
                mov.Incoterms = valor;
                // The same parsed number is stored as IndicadorFrete too, so on a successful parse
                // the two properties always hold equal values.
                mov.IndicadorFrete = valor;
            }
            
            // Set outside the initializer but with the same unchecked enum cast as the other PIS
            // settings values, so an undefined code is carried through unchanged.
            mov.ContribuicaoSocialApuradaId =
            (SettingsPis.ContribuicaoSocialApuradaEnum)m.ContribuicaoSocialApuradaId;
            
            // The participant is built from the same source record. Its name, documents, address
            // and contact fields therefore repeat values already copied onto the movement. A
            // change to how one of those fields is mapped has to be made in both methods for the
            // two objects to stay consistent.
            mov.Participante = MapearParticipante(m);
            
            // This and the assignments down to the return are plain one-to-one copies with no
            // conversion. None of them targets a property already set in the initializer, so their
            // order does not matter.
            mov.CodClassificacaoItem = m.CodClassificacaoItem;

            // FinalidadeDoc is copied from its own source property, separately from
            // FinalidadeEmissaoNfe, which the initializer already filled.
            mov.FinalidadeDoc = m.FinalidadeDoc;
            
            mov.TipoFaturamento = m.TipoFaturamento;
            
            mov.IndicadorPrePago = m.IndicadorPrePago;

            // The source AliqIss feeds two targets: AliqIss in the initializer and AliqIssValor
            // here. Both start out equal. AliqPisValor and AliqCofinsValor, by contrast, come from
            // their own source fields.
            mov.AliqIssValor = m.AliqIss;
            
            // Taken from its own source property, separate from ExigibilidadeISS set in the
            // initializer; the two are never derived from each other here.
            mov.ExibilidadeISSNFe = m.ExibilidadeISSNFe;
            
            mov.ValorDoPmc = m.ValorDoPmc;
            
            mov.PossuiDire = m.PossuiDire;

            mov.ViaTransporte = m.ViaTransporte;
            
            // The source ValorFCPICMSStRetido lands in a property with different casing,
            // ValorFcpIcmsStRetido. It is separate from ValorICMSSTRetido and ValorFcpIcmsSt set
            // in the initializer.
            mov.ValorFcpIcmsStRetido = m.ValorFCPICMSStRetido;
            
            // Copied as is, alongside ChaveNfe and ChaveNFCom from the initializer; each key keeps
            // its own source field.
            mov.ChaveAcessoCTeSubstituido =  m.ChaveAcessoCTeSubstituido;
            
            mov.IndicadorConsumidor = m.IndicadorConsumidor;
            
            mov.PrestadorServico = m.PrestadorServico;

            // The returned object is new for each call. This method assigns nothing on the source
            // record.
            return mov;
        }
        /// <summary>
        /// Static because it reads nothing but its argument. It builds a fresh Participante through
        /// plain property assignments, one source field each. The exception is IndicadorIe, which
        /// goes through the same To&lt;Int32&gt; conversion the movement uses for IndicadorIE.
        /// </summary>
        private static Participante MapearParticipante(MovimentoFiscal m)
        {
            var participante = new Participante();
            // EstabelecimentoId takes Entidade, the same value the movement stores under Entidade,
            // which ties the participant to the movement's establishment.
            participante.EstabelecimentoId = m.Entidade;
            // Codigo gets the source Participante value, which the movement keeps as
            // CodigoParticipante. This object's own CodigoParticipante is set further down from a
            // different source field, Participacao.
            participante.Codigo = m.Participante;
            // The participant name is the CardName, while CardCode is kept separately below; the
            // movement receives both as well.
            participante.Nome = m.CardName;
            participante.Suframa = m.Suframa;
            // The municipality code comes from CodIBGE, the value the movement stores twice, as
            // CodigoIbgeMunicipio and CodIBGE.
            participante.CodigoMunicipio = m.CodIBGE;
            participante.NomeMunicipio = m.Municipio;
            participante.Endereco = m.Endereco;
            participante.Numero = m.Numero;
            participante.Complemento = m.Complemento;
            // Pais is the only country source. Here it fills CodigoPais alone, while the movement
            // carries it as both CodigoPais and Pais.
            participante.CodigoPais = m.Pais;
            participante.Bairro = m.Bairro;
            // Cnpj and Cpf are both copied without any check that only one is filled, so the
            // participant mirrors whatever the source holds.
            participante.Cnpj = m.Cnpj;
            participante.Cpf = m.CPF;
            // Ie takes InscrEstadual and Im takes InscrMunicipal; on the movement these keep their
            // source names.
            participante.Ie = m.InscrEstadual;
            participante.Im = m.InscrMunicipal;
            participante.CardCode = m.CardCode;
            // OrigemIbge is copied here as well as onto the movement, next to UFOrigemIbge, which
            // only the movement receives.
            participante.OrigemIbge = m.OrigemIbge;
            participante.Cep = m.Cep;
            // State takes Estado, the same value the movement stores under Estado.
            participante.State = m.Estado;
            participante.ProdutorRural = m.ProdutorRural;
            // Phone and e-mail values repeat what the initializer already put on the movement,
            // each from the same source property.
            participante.Fone1 = m.Fone1;
            participante.Fone2 = m.Fone2;
            participante.FoneFax = m.FoneFax;
            participante.Email = m.Email;
            // Uses the same conversion as the movement's IndicadorIE, so both objects carry the
            // same integer for any given source value.
            participante.IndicadorIe = m.IndicadorIE.To<Int32>();
            // Filled from Participacao, the value the movement stores as
            // CodigoParticipacaoMunicipio.
            participante.CodigoParticipante = m.Participacao;

            // Returned detached; Mapear is the only caller and assigns it to mov.Participante.
            return participante;
        }
    }
}
