// Nomes que variam de arquivo para arquivo: cada um aponta para a classe que o contém.
global using TaxOne.Tipos;
// O serviço de e-mail (GaldeZa.Comum.Email) abre MimeKit e OpenPop.Mime, que têm os dois um MessagePart: o serviço de e-mail devolve o do OpenPop.
global using MessagePart = OpenPop.Mime.MessagePart;
global using CamposFileHelper = GaldeZa.DI.Sped.Campos.CamposFileHelper;
global using TaxOneStoredProcedure = Obberel.DI.StoredProcedure;
global using GaldeZaStoredProcedure = Obberel.DI.StoredProcedure;
global using TaxOneTabelaTemporaria = Obberel.DI.TableAdapter;
global using GaldeZaTabelaTemporaria = Obberel.DI.TableAdapter;
global using DataObject = Obberel.DI.TableAdapter;
global using DataConnection = TaxOne.Infra.BancoDeDados.DataConnection;
global using IDataConnectionFactory = TaxOne.Infra.BancoDeDados.IDataConnectionFactory;
global using TaxOne.Tipos.Log;
global using GaldeZa.Ecf.UI;
// Fmt é chamado pelos arquivos que abrem GaldeZa.Tipos ou TaxOne.Tipos e pelos que abrem Obberel.Framework: um só, o de Obberel.Framework.
global using static Obberel.Framework.StringExtensions;
global using DBGaldeZa = GaldeZa.DI.DBTaxOne;
// Os registros do namespace GaldeZa.DI.PisCofins recebem o IContribStore da EFD Contribuições sem o importar.
global using IContribStore = GaldeZa.DI.EFDContribuicoes.IContribStore;
global using EnumStatusApuracaoPisCofins = GaldeZa.DI.PisCofins.Settings.StatusApuracaoPisCofinsEnum;
global using EnumStatusApuracao = GaldeZa.DI.PisCofins.Settings.StatusApuracaoPisCofinsEnum;
global using IndTipoAjusteEnum = GaldeZa.DI.PisCofins.Settings.IndicadorTipoAjusteEnum;
global using TipoAcaoJudicial = GaldeZa.DI.ProcessosReferenciado.AcaoJudicialEnum;
global using EnumEFDContribVersoes = GaldeZa.DI.EFDContribuicoes.VersaoLayoutEnum;
// Os registros do namespace GaldeZa.DI.PisCofins filtram o movimento da EFD Contribuições com as extensões dela sem as importar.
global using static GaldeZa.DI.EFDContribuicoes.MovimentoListExtentions;
global using static GaldeZa.DI.EFDContribuicoes.MovimentoContribExtentions;
global using static GaldeZa.DI.EFDContribuicoes.MovimentoContribEstabelecimentoExtentions;
global using LayoutVersions = GaldeZa.DI.EFDContribuicoes.VersaoLayoutEnum;
global using static GaldeZa.DI.EFDContribuicoes.ContribuicaoPrevidenciariaExtentions;
global using TOTipoImpostoEnum = GaldeZa.DI.Impostos.TipoImpostoEnum;
global using EntidadeCategoriaImpostoTipoImposto = GaldeZa.DI.Impostos.TipoImpostoEnum;
// A FciService grava a origem do custo e a do cálculo pelos nomes eOrigemCustoFCI e eOrigemCalculoFCI, com membros gêmeos dos de OrigemCustoEnum e OrigemCalculoEnum.
global using eOrigemCustoFCI = GaldeZa.DI.FCI.OrigemCustoEnum;
global using eOrigemCalculoFCI = GaldeZa.DI.FCI.OrigemCalculoEnum;
global using MovEcfBandCartaoPagamentoEnum = GaldeZa.DI.CartoesDeCredito.CartoesCreditoBandeiraEnum;
// Os registros do SEF II comparam o Movimento.IndicadorOperacao com IndicadorOperacao e IndicadorOperacaoSped.
global using IndicadorOperacao = GaldeZa.DI.Sped.IndicadorOperacaoEnum;
global using IndicadorOperacaoSped = GaldeZa.DI.Sped.IndicadorOperacaoEnum;
// A provisão e a contabilização PIS/COFINS chamam por outros nomes os enumerados do campo da apuração, do cenário e dos status.
global using TipoCampoApuracaoEnum = GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao.CampoApuracaoPISCOFINSEnum;
global using TipoCenarioEnum = GaldeZa.DI.Impostos.Contabilizacao.Dominio.TipoCenarioContabilizacaoEnum;
global using HistoricoContabilizacaoPISCOFINSStatusEnum = GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao.StatusHistoricoContabilizacaoPISCOFINSEnum;
global using HistoricoProvisaoPISCOFINSStatusEnum = GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao.StatusHistoricoContabilizacaoPISCOFINSEnum;
global using ApuracaoPisCofinsStatusEnum = GaldeZa.DI.PisCofins.Settings.StatusApuracaoPisCofinsEnum;
global using LancamentosContabeisDoRegistroF120Contribuicoes = GaldeZa.Dominio.FonteDeDadosFiscais.LancamentosContabeis.LancamentosContabeisDoRegistroF120Contribuicoes;
// A conexão com o banco da empresa do SAP Business One (DES Jundiaí) é a própria Connection.
global using SBOConnection = Obberel.DI.Connection;
// O DCR-e confere a situação da nota na tabela Process do emissor com a situação dos documentos eletrônicos (DocStatus).
global using ProcessStatus = GaldeZa.DI.Nfse.DocStatusEnum;
// Os impostos do item do CF-e ECF são os grupos do CF-e SAT (ICMS 00, 40, SN102 e SN900, PIS e COFINS).
global using CFeECFInfCFeECFDetImposto = GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeSat.Xsd007.envCFeCFeInfCFeDetImposto;
global using CFeECFInfCFeECFDetImpostoICMS = GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeSat.Xsd007.envCFeCFeInfCFeDetImpostoICMS;
global using CFeECFInfCFeECFDetImpostoICMS00 = GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeSat.Xsd007.envCFeCFeInfCFeDetImpostoICMSICMS00;
global using CFeECFInfCFeECFDetImpostoICMS40 = GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeSat.Xsd007.envCFeCFeInfCFeDetImpostoICMSICMS40;
global using CFeECFInfCFeECFDetImpostoICMSICMSSN102 = GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeSat.Xsd007.envCFeCFeInfCFeDetImpostoICMSICMSSN102;
global using CFeECFInfCFeECFDetImpostoICMSICMSSN900 = GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls.CFeSat.Xsd007.envCFeCFeInfCFeDetImpostoICMSICMSSN900;
// XmlImportService marca os itens do cupom com o tipo de objeto da nota fiscal de saída do SAP Business One.
global using BoObjectTypes = SAPbobsCOM.BoObjectTypes;
// O repositório de itens tem o nome completo GaldeZa.DI.PisCofins.IItemRepository (GIA-RS, ressarcimento ADRC-ST); os outros o chamam só IItemRepository.
global using IItemRepository = GaldeZa.DI.PisCofins.IItemRepository;
// O ressarcimento ADRC-ST e o da CAT 42 chamam IndOperacaoEnum e IndOper o indicador da operação (0 entrada, 1 saída).
global using IndOperacaoEnum = GaldeZa.DI.Sped.IndicadorOperacaoEnum;
global using IndOper = GaldeZa.DI.Sped.IndicadorOperacaoEnum;
// O ressarcimento ADRC-ST compara o ObjType do movimento com os tipos de documento do SAP Business One pelo nome GaldeZaObjectEnum.
global using GaldeZaObjectEnum = Obberel.DI.B1.Documents.eDocumentObjectType;
// O store da GIA-RJ lê a apuração pelo código do imposto com o nome TributosEnum.
global using TributosEnum = GaldeZa.DI.Impostos.ImpostoTipoEnum;
// O cancelamento de documentos (SboDocumentCancel) compara a linha só de imposto com o sim/não do SAP sem abrir Obberel.DI.B1.
global using eYesNo = Obberel.DI.B1.eYesNo;
// A DES de Baixa Grande do Ribeiro tira atributos do XML (Attributes().Remove()) sem importar System.Xml.Linq.
global using static System.Xml.Linq.Extensions;
// O campo 110 da DAPI lê o tipo de imposto como Enumeracoes.ImpostoTipoEnum.
global using Enumeracoes = GaldeZa.DI.Impostos;
// A impressão das notas modelo 21/22 compara o modelo do documento com eDocumentModelID sem abrir Obberel.DI.B1.Documents.
global using eDocumentModelID = Obberel.DI.B1.Documents.eDocumentModelID;
// A DES de Recife lê a escrituração e o detalhe pelo domínio novo (GaldeZa.Dominio.FonteDeDadosFiscais.DES.DesRecifePE); elas estão em GaldeZa.DI.DES.DESRecifePE.Dominio.
global using DESRecifeEscrituracao = GaldeZa.DI.DES.DESRecifePE.Dominio.DESRecifeEscrituracao;
global using DESRecifeDetalhe = GaldeZa.DI.DES.DESRecifePE.Dominio.DESRecifeDetalhe;
// A exportação da análise fiscal lê o tipo do arquivo (Excel, CSV ou os dois) e a operação (entradas, saídas ou RE, as duas) por estes nomes.
global using eTipoArquivo = TipoArquivoEnum;
global using eIndicadorOperacaoFiscal = GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais.IndicadorOperacaoEnum;
// O BlocoMService da EFD Contribuições chama os dialetos do framework pelo nome curto do namespace.
global using SqlDialects = Obberel.DI.SqlDialects;
