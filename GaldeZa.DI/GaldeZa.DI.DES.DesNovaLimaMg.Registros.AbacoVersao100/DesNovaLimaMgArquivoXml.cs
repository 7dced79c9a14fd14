/*
 * Builds an XML lot of service-invoice records and saves it to disk. NovaLimaFileCreatorService
 * loads the movements into the injected store and then calls GetXmlSendFile, which wraps the array
 * from GetListRps in an EnviarLoteNFSenvio, serializes it and adds the XML declaration.
 * GetFileName then combines the lot number, the entity's CPF or CNPJ and the current time into the
 * target path. In every record the participant fills the provider block and the store's Entidade
 * fills the taker block. The small helpers round amounts, strip dots, trim text to a length and
 * look up service items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GaldeZa.DI.DES.DesNovaLimaMg.Settings;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;
using Item = GaldeZa.DI.Sped.Item;
using XsdDesNovaLima;
using System.Xml;

namespace GaldeZa.DI.DES.DesNovaLimaMg.Registros.AbacoVersao100
{
    public class DesNovaLimaMgArquivoXml
    {
        private readonly IDesNovaLimaMgStore _desNovaLimaMgRepository;
        int TIPO_NOTA_FISCAL = 1;
        string PAIS_BRASIL = "1058";
        string CPF_CNPJ_EXTERIOR = "00000000000000";
        int MUNICIPIO_EXTERIOR = 99999;

        public DesNovaLimaMgArquivoXml(IDesNovaLimaMgStore store)
        {
            _desNovaLimaMgRepository = store;
            
            if (store == null) throw new ArgumentNullException(nameof(store), "Parâmetro não pode ser nulo");
        }

        /// <summary>
        /// Movements are loaded through the injected store, while the invoices written come from
        /// the store argument. SequencialArquivo provides both the lot number inside the XML and
        /// the number in the file name.
        /// </summary>
        public void NovaLimaFileCreatorService(DesNovaLimaMgStore store, string pathForFile)
        {
            _desNovaLimaMgRepository.LoadMovimento();

            var xmlSend = GetXmlSendFile(store, _desNovaLimaMgRepository.Entidade, _desNovaLimaMgRepository.SequencialArquivo.ToString());
            string fileName = GetFileName(pathForFile, GetCpfCnpj(_desNovaLimaMgRepository.Entidade), _desNovaLimaMgRepository.SequencialArquivo.ToString());

            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xmlSend);
            // PreserveWhitespace is set after LoadXml and before Save, so it takes effect only
            // when the document is written out.
            xmlDocument.PreserveWhitespace = true;
            xmlDocument.Save(fileName);            
        }

        private string GetXmlSendFile(DesNovaLimaMgStore invoices, Entidade entity, string loteNum)
        {
            var sendFile = new EnviarLoteNFSenvio
            {
                LoteNfse = new XsdDesNovaLima.LoteNfse
                {
                    NumeroLote = loteNum,
                    id = loteNum ?? "",
                    Cnpj = entity.CNPJ.NoSimbols(),
                    InscricaoMunicipal = entity.IM,
                    QuantidadeNfs = invoices.Movimentos.Count,
                    ListaNfse = GetListRps(invoices)
                }
            };

            // The declaration is prepended by hand, so the string handed to LoadXml begins with an
            // explicit utf-8 declaration.
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + sendFile.GetXmlByObject();
        }

        private XsdDesNovaLima.tcListaNfse[] GetListRps(DesNovaLimaMgStore invoices)
        {
            List<XsdDesNovaLima.tcListaNfse> LISTAnfse = new List<XsdDesNovaLima.tcListaNfse>();

            // One tcListaNfse is built per movement, in list order. Id and Numero both take
            // SerialNfse, and Tipo is always TIPO_NOTA_FISCAL.
            foreach (var nota in invoices.Movimentos)
            {
                XsdDesNovaLima.tcListaNfse DESnfse = new XsdDesNovaLima.tcListaNfse
                {
                    InfNfse = new XsdDesNovaLima.tcInfListaNfse
                    {
                        id = nota.SerialNfse.ToString(),
                        DataEmissao = nota.DataEntradaSaida,
                        Numero = nota.SerialNfse.ToString(),
                        Serie = nota.SeriesStr,
                        Tipo = TIPO_NOTA_FISCAL,
                        NaturezaOperacao = nota.NaturezaOperacao,
                        Competencia = nota.CompDate == DateTime.MinValue ?
                                        nota.DocLanc.ToString("yyyy-MM-dd") :
                                        nota.CompDate.ToString("yyyy-MM-dd"),
                        Servico = new XsdDesNovaLima.tcDadosServico
                        {
                            Valores = new XsdDesNovaLima.tcValores
                            {
                                ValorServicos = GetXmlValue(nota.ValorContabil),                                
                                ValorDeducoes = GetXmlValue(GetDeducoes(nota)),
                                ValorDeducoesSpecified = true,
                                ValorPis = GetXmlValue(nota.ValorPis),
                                ValorPisSpecified = false,
                                ValorCofins = GetXmlValue(nota.ValorCofins),
                                ValorCofinsSpecified = false,
                                ValorInss = GetXmlValue(0),
                                ValorInssSpecified = false,
                                ValorIr = GetXmlValue(nota.ValorIRRF),
                                ValorIrSpecified = nota.ValorIRRF > 0,
                                ValorCsll = GetXmlValue(nota.ValorCSLLRF),
                                ValorCsllSpecified = nota.ValorCSLLRF > 0,
                                OutrasRetencoes = GetXmlValue(0),
                                OutrasRetencoesSpecified = false,
                                ValorIss = nota.ValorIss,
                                ValorIssSpecified = true,
                                Aliquota = nota.AliqIssValor / 100,
                                AliquotaSpecified = true,
                                DescontoIncondicionado = GetXmlValue(0),
                                DescontoIncondicionadoSpecified = false,
                                DescontoCondicionado = GetXmlValue(0),
                                DescontoCondicionadoSpecified = false,
                                IssRetido = nota.ValorIssRetido > 0 ? 1.To<sbyte>() : 2.To<sbyte>(),
                                BaseCalculo = nota.ValorContabil,
                                BaseCalculoSpecified = true,
                                ValorIssRetido = nota.ValorIssRetido,
                                ValorIssRetidoSpecified = true,
                                ValorLiquidoNfseSpecified = true,
                                ValorLiquidoNfse = nota.ValorContabil
                            },                            
                            ItemListaServico = RemovePoits(ObterItemServico(nota.Item).CodigoServicoFornecimento),
                            Discriminacao = nota.Descricao.Replace("|", "\\s\\n"),
                        },
                        PrestadorServico = new XsdDesNovaLima.tcIdentificacaoPrestador
                        {
                            IdentificacaoPrestador = new XsdDesNovaLima.tcDadosPrestador
                            {
                                Cnpj = nota.Participante.CodigoPais != PAIS_BRASIL ? CPF_CNPJ_EXTERIOR : (string.IsNullOrEmpty(nota.Participante.Cnpj) ?
                                                nota.Participante.Cpf :
                                                nota.Participante.Cnpj).NoSimbols(),
                            },
                            RazaoSocial = nota.Participante.Nome,
                            Endereco = new XsdDesNovaLima.tcEndereco
                            {
                                CodigoMunicipio = nota.Participante.CodigoPais != PAIS_BRASIL ? MUNICIPIO_EXTERIOR : nota.CodigoIbgeMunicipio.NoSimbols() == string.Empty ? 0 : nota.CodigoIbgeMunicipio.NoSimbols().To<int>(),
                                CodigoMunicipioSpecified = true,
                            },
                            Contato = ObterContato(nota)
                        },
                        TomadorServico = new XsdDesNovaLima.tcDadosTomador
                        {
                            IdentificacaoTomador = new XsdDesNovaLima.tcIdentificacaoTomador
                            {
                                CpfCnpj = new XsdDesNovaLima.tcCpfCnpj
                                {
                                    Item = (_desNovaLimaMgRepository.Entidade.CNPJ.IsEmpty() ?
                                    _desNovaLimaMgRepository.Entidade.CPF.NoSimbols() :
                                    _desNovaLimaMgRepository.Entidade.CNPJ.NoSimbols()),
                                    ItemElementName = (_desNovaLimaMgRepository.Entidade.CNPJ.IsEmpty() ? XsdDesNovaLima.ItemChoiceType.Cpf : XsdDesNovaLima.ItemChoiceType.Cnpj),
                                },
                                InscricaoMunicipal = !string.IsNullOrEmpty(_desNovaLimaMgRepository.Entidade.IM) ? _desNovaLimaMgRepository.Entidade.IM.NoSimbols() : null,
                            }
                        }
                    }
                };

                LISTAnfse.Add(DESnfse);
            }            

            return LISTAnfse.ToArray();
        }

        /// <summary>
        /// Returns a contact holding only Email when either phone or the email is non-empty. When
        /// all three are empty it returns null, and the contact is left out.
        /// </summary>
        private tcContato ObterContato(Movimento movimento)
        {
            if (!string.IsNullOrEmpty(movimento.Participante.Fone1 + movimento.Participante.Fone2) || !string.IsNullOrEmpty(movimento.Participante.Email))
            {
                return new XsdDesNovaLima.tcContato
                {
                    Email = movimento.Participante.Email,
                };
            }

            return null;
        }

        /// <summary>
        /// Builds the participant's address. The municipality and CEP are parsed to int, and each
        /// is marked Specified only when the parsed value is non-zero.
        /// </summary>
        private tcEndereco GetEnderecoTomador(Movimento invoice)
        {
            return new XsdDesNovaLima.tcEndereco
            {
                Endereco = invoice.Participante.Endereco,
                Numero = invoice.Participante.Numero,
                Complemento = invoice.Participante.Complemento,
                Bairro = invoice.Participante.Bairro,
                CodigoMunicipio = invoice.Participante.OrigemIbge.To<int>(),
                CodigoMunicipioSpecified = invoice.Participante.OrigemIbge.To<int>() != 0,
                Uf = invoice.Participante.State,
                Cep = invoice.Participante.Cep.To<int>(),
                CepSpecified = invoice.Participante.Cep.To<int>() != 0,
            };
        }

        /// <summary>
        /// Builds an RPS identity from the serial and series with Tipo 1. Both branches produce the
        /// same field values.
        /// </summary>
        private tcIdentificacaoRps GetRps(Movimento invoice)
        {
            var rps = new XsdDesNovaLima.tcIdentificacaoRps
            {               
                Numero = invoice.SerialNfse.ToString(),
                Serie = invoice.SeriesStr,
                Tipo = 1,
            };

            if (invoice.ValorICMSSubstituido > 0)
            {
                return new XsdDesNovaLima.tcIdentificacaoRps
                {                    
                    Numero = invoice.SerialNfse.ToString(),
                    Serie = invoice.SeriesStr,
                    Tipo = 1,
                };
            }

            return rps;
        }

        public string GetFileName(string path, string cpfCnpj, string loteNum)
        {
            // The name has the form DES_NOVALIMA_{lot}_{cpfCnpj}_{dd_MM_yyyy_HH_mm_ss}.xml, using
            // local time to the second. It is joined to path with Path.Combine.
            string fileName = $"DES_NOVALIMA_{loteNum}_{cpfCnpj}_{DateTime.Now:dd_MM_yyyy_HH_mm_ss}.xml";

            return Path.Combine(path, fileName);
        }

        /// <summary>
        /// Prefers the CNPJ digits and returns the CPF digits only when the stripped CNPJ is empty.
        /// </summary>
        public string GetCpfCnpj(Entidade entity)
        {
            if (!string.IsNullOrEmpty(entity.CNPJ.NoSimbols())) return entity.CNPJ.NoSimbols();

            return entity.CPF.NoSimbols();
        }

        /// <summary>
        /// Cuts text to the allowed length, so ("abcdef", 3) gives "abc". Null or empty input gives
        /// an empty string.
        /// </summary>
        private string GetSizeAllowed(string valor, int tamnanhoPermitido)
        {
            if (string.IsNullOrEmpty(valor)) return string.Empty;

            if (valor.Length <= tamnanhoPermitido) return valor;

            return valor.Substring(0, tamnanhoPermitido);
        }

        private string RemovePoits(string valor)
        {
            if (!string.IsNullOrEmpty(valor)) return valor.Replace(".", "").Trim();

            return string.Empty;
        }

        private decimal GetXmlValue(decimal value)
        {
            // Math.Round with its default midpoint rule rounds half to even, so 2.345 gives 2.34
            // and 2.355 gives 2.36.
            return Math.Round(value, 2);
        }

        /// <summary>
        /// The deduction is the part of the accounting value above the retained-ISS base. For
        /// example, 1000 with a base of 800 gives 200, and a base of 0 or less gives 0.
        /// </summary>
        private decimal GetDeducoes(Movimento movimento)
        {
            if (movimento.ValorBaseIssRetido > 0)
                return movimento.ValorContabil - movimento.ValorBaseIssRetido;

            return 0;
        }

        private Item ObterItemServico(string codigoItem)
        {
            // Takes the first item whose Codigo matches. When none matches it returns a new Item,
            // so the caller can read CodigoServicoFornecimento without checking for null.
            var ITEM = _desNovaLimaMgRepository.ItensServico.Where(c => c.Codigo == codigoItem).FirstOrDefault();

            if (ITEM == null) ITEM = new Item();

            return ITEM;
        }

    }
}
