/*
 * Builds an XML declaration of services that one entity took from providers, and saves it to a
 * file. GerarArquivoXML first loads the Entidade and its filtered inbound movements into instance
 * properties, and every later builder reads that shared state, so those two loads must run first.
 * Movements are grouped by DocEntry, Model, Serial and SeriesStr. Each group becomes one invoice
 * declaration, whose header, service and provider data come from the group's first movement, while
 * its items take every movement. The object tree is serialized, stripped of the xsd/xsi
 * attributes, prefixed with an XML declaration and written under a name built from the CNPJ and
 * the current time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using GaldeZa.DI.DES.DESBaixaGrandeDoRibeiro.Dominio;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.Dominio.Sbo.Parceiros;
using GaldeZa.Dominio.Sbo.Produtos;
using GaldeZa.Ecf.UI;
using GaldeZa.Tipos;
using TDominio = GaldeZa.DI.DES.DESBaixaGrandeDoRibeiro.Dominio;

namespace GaldeZa.DI.DES.DESBaixaGrandeDoRibeiro.Repositorio
{
    public class DESBaixaGrandeDoRibeiroServico
    {
        /// <summary>
        /// Used to read the Simples Nacional user field of a partner by its card code.
        /// </summary>
        private readonly ITodosOsParceirosDoSap _todosOsParceiros;
        /// <summary>
        /// Used to read the economic activity user field of a product by its item code.
        /// </summary>
        private readonly ITodosOsProdutosDoSap _todosOsProdutosDoSap;
        /// <summary>
        /// Set by CarregarEntidade and null until then; the tomador data, the movement query, the
        /// file name and both user-field lookups read it.
        /// </summary>
        private Entidade Entidade { get; set; }
        private readonly MovimentoRepositorio _movimentoRepositorio = new MovimentoRepositorio();
        /// <summary>
        /// Replaced on every generation by CarregarMovimentosFiscais, so the instance keeps the
        /// last run's movements between calls.
        /// </summary>
        private List<Movimento> Movimentos { get; set; } = new List<Movimento>();
        /// <summary>
        /// Yes/no flags use 1 for yes and 2 for no; they fill IssRetido, OptanteSimplesNacional and
        /// IncentivoFiscal.
        /// </summary>
        private readonly sbyte _sim = sbyte.Parse("1");
        private readonly sbyte _nao = sbyte.Parse("2");

        /// <summary>
        /// Written as CodEmpresa for both the tomador and the prestador.
        /// </summary>
        private readonly string _codPrefeitura = "1";
        /// <summary>
        /// Used as both Especie and Serie of every invoice identification.
        /// </summary>
        private readonly string _nfePrefeitura = "2";

        public DESBaixaGrandeDoRibeiroServico()
        {
            _todosOsParceiros = AppExtentions.Resolve<ITodosOsParceirosDoSap>(this);
            _todosOsProdutosDoSap = AppExtentions.Resolve<ITodosOsProdutosDoSap>(this);
        }

        /// <summary>
        /// Returns every stored configuration, with no filtering.
        /// </summary>
        public List<DESBaixaGrandeRibeiroConfiguracao> ObterTodasConfiguracoes()
        {
            return DBGaldeZa.GetAll<DESBaixaGrandeRibeiroConfiguracao>().ToList();
        }

        public void GerarArquivoXML(DESBaixaGrandeRibeiroConfiguracao desBaixaGrandeRibeiroConfiguracao,
            string caminhoDoArquivo)
        {
            // Entidade must be loaded before the movements, because the movement query uses
            // Entidade.ID.
            CarregarEntidade(desBaixaGrandeRibeiroConfiguracao);
            CarregarMovimentosFiscais(desBaixaGrandeRibeiroConfiguracao);

            var declaracao = ObterXMLDeclaracao(desBaixaGrandeRibeiroConfiguracao);

            // The file name always takes the CNPJ, even when the tomador is identified by CPF in
            // the XML.
            string nomeDoArquivo = ObterNomeDoArquivo(caminhoDoArquivo, Entidade.CNPJ);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(declaracao);
            // Set after loading so that Save writes the text as it is, unformatted on one line,
            // instead of indenting it.
            doc.PreserveWhitespace = true;
            doc.Save(nomeDoArquivo);
        }

        private void CarregarEntidade(DESBaixaGrandeRibeiroConfiguracao desBaixaGrandeRibeiroConfiguracao)
        {
            Entidade = DBGaldeZa.GetByKey<Entidade>(desBaixaGrandeRibeiroConfiguracao.EntidadeId, "Entidade");
        }

        private void CarregarMovimentosFiscais(DESBaixaGrandeRibeiroConfiguracao desBaixaGrandeRibeiroConfiguracao)
        {
            // Only Entrada movements in the configured date range are read, since the entity is
            // the service taker here.
            var movimentos = _movimentoRepositorio.GetAll(Entidade.ID,
                IndicadorOperacaoEnum.Entrada,
                desBaixaGrandeRibeiroConfiguracao.DataInicial,
                desBaixaGrandeRibeiroConfiguracao.DataFinal);

            movimentos = FiltrarMovimentosFiscais(movimentos);

            Movimentos = movimentos;
        }

        private List<Movimento> FiltrarMovimentosFiscais(List<Movimento> movimentos)
        {
            //Situação do Movimento 00 Documento Regular 01 Documento Regular Extemporâneo 02 Documento Cancelado 03 Documento Cancelado Extemporâneo 04 NF-e ou CT-e denegadas 05 Numeração Inutilizada 06 Documento Fiscal Complementar 07 Escrituração Extemporânea de Documento Regular 08 Documento Fiscal Cancelado em Razão da Substituição
            string[] situacaoMovimentosConsiderados = { "02", "00" };
            string[] modelos = ObterModelosFiscaisUsados();

            // A movement stays only if all three hold: its model is in the fixed list, its
            // situation is 00 or 02, and ItemServico is true; anything else is dropped.
            return movimentos
                .Where(c => modelos.Contains(c.Model) &&
                            situacaoMovimentosConsiderados.Contains(c.Situacao) &&
                            c.ItemServico).ToList();
        }

        /// <summary>
        /// Fixed set of four model codes; a movement whose Model is outside it never reaches the
        /// XML.
        /// </summary>
        private string[] ObterModelosFiscaisUsados()
        {
            return new string[] { "99", "3A", "3B", "03" };
        }

        private string ObterXMLDeclaracao(DESBaixaGrandeRibeiroConfiguracao desBaixaGrandeRibeiroConfiguracao)
        {
            // Referencia uses only the month and year of DataInicial, so a range that spans months
            // is reported under its first month.
            var loteNotasFiscaisTomador = new loteNotaFiscalTomador()
            {
                Tomador = ObterInformacoesDoTomador(),
                Referencia = desBaixaGrandeRibeiroConfiguracao.DataInicial.ToString("MM/yyyy"),
                LoteNotaFiscalTomador = ObterDeclaracaoPrestacaoServicoTomador(),
                QuantidadeNotas = Movimentos.GroupBy(c => new {c.DocEntry, c.Model, c.Serial, c.SeriesStr}).ToList().Count
            };

            // The declaration is prepended by hand because XElement.ToString, used by
            // ObterXMLEmTexto, never emits one.
            var declaracaoXml = "<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>" +
                                ObterXMLEmTexto(loteNotasFiscaisTomador);

            return declaracaoXml;
        }

        private identificacaoTomador ObterInformacoesDoTomador()
        {
            // CPF is used only when CNPJ is exactly the empty string; a null CNPJ takes the CNPJ
            // branch.
            return new identificacaoTomador()
            {
                CodEmpresa = _codPrefeitura,
                CpfCnpj = new TDominio.cpfCnpj
                {
                    Item = Entidade.CNPJ == string.Empty ? Entidade.CPF.NoSimbols() : Entidade.CNPJ.NoSimbols()
                },
                InscricaoMunicipal = Entidade.IM.NoSimbols()
            };
        }

        private declaracaoPrestacaoServicoTomador[] ObterDeclaracaoPrestacaoServicoTomador()
        {
            var declaracaoPrestacaoServicoTomadorList = new List<declaracaoPrestacaoServicoTomador>();
            
            // The anonymous-type key compares by the values of all four properties, so the lines
            // of one document fall into one group.
            foreach (var movimento in Movimentos.GroupBy(c => new {c.DocEntry, c.Model, c.Serial, c.SeriesStr}))
            {
                var declaracaoPrestacaoServicoTomador = new declaracaoPrestacaoServicoTomador()
                {
                    InfDeclaracaoPrestacaoServicoTomador = new infDeclaracaoPrestacaoServicoTomador()
                    {
                        DadosNotaFiscal = ObterDadosDaNotaFical(movimento),
                        Servico = ObterDadosServicoTomador(movimento),
                        Prestador = ObterDadosPrestador(movimento),
                        ItensNotas = ObterItensDaNota(movimento)
                    }
                };

                declaracaoPrestacaoServicoTomadorList.Add(declaracaoPrestacaoServicoTomador);
            }

            return declaracaoPrestacaoServicoTomadorList.ToArray();
        }

        /// <summary>
        /// The group key is typed as object, so the Serial of the anonymous key is reached through
        /// dynamic; the emission date is the first movement's DocLanc.
        /// </summary>
        private TDominio.infNotaFiscal ObterDadosDaNotaFical(IGrouping<object, Movimento> movimentos)
        {
            var infoNotaFical = new TDominio.infNotaFiscal();
            infoNotaFical.DataEmissao = movimentos.First().DocLanc;

            var identificacaoNotaFiscal = new TDominio.identificacaoNotaFiscal();
            identificacaoNotaFiscal.Especie = _nfePrefeitura;
            identificacaoNotaFiscal.Numero = ((dynamic)movimentos.Key).Serial.ToString();
            identificacaoNotaFiscal.Serie = _nfePrefeitura;

            infoNotaFical.IdentificacaoNotaFiscal = identificacaoNotaFiscal;

            return infoNotaFical;
        }

        private dadosServicoTomador ObterDadosServicoTomador(IGrouping<object, Movimento> movimentos)
        {
            var dadosServicoTomador = new dadosServicoTomador();

            // Every rate comes from the group's first movement, rounded to two places; each
            // Specified flag is true only when the rounded rate is above zero, so a rate of 0.004
            // rounds to 0.00 and is left out of the XML.
            var aliquotas = new TDominio.aliquotasDeclaracaoServico
            {
                Aliquota = ObterValorArrendondado(movimentos.First().AliqIss),
                AliquotaSpecified = ConsiderarValorDecimal(ObterValorArrendondado(movimentos.First().AliqIss)),
                AliquotaCofins = ObterValorArrendondado(movimentos.First().AliqCofins),
                AliquotaCofinsSpecified = ConsiderarValorDecimal(ObterValorArrendondado(movimentos.First().AliqCofins)),
                AliquotaCsll = ObterValorArrendondado(movimentos.First().AliqCSLLRF),
                AliquotaCsllSpecified = ConsiderarValorDecimal(ObterValorArrendondado(movimentos.First().AliqCSLLRF)),
                AliquotaInss = ObterValorArrendondado(movimentos.First().AliqINSSRF),
                AliquotaInssSpecified = ConsiderarValorDecimal(ObterValorArrendondado(movimentos.First().AliqINSSRF)),
                AliquotaIr = ObterValorArrendondado(movimentos.First().AliqIRRF),
                AliquotaIrSpecified = ConsiderarValorDecimal(ObterValorArrendondado(movimentos.First().AliqIRRF)),
                AliquotaPis = ObterValorArrendondado(movimentos.First().AliqPis),
                AliquotaPisSpecified = ConsiderarValorDecimal(ObterValorArrendondado(movimentos.First().AliqPis))
            };

            dadosServicoTomador.Aliquotas = aliquotas;
            // The ISS is marked as retained whenever the first movement's retained ISS rate is
            // positive.
            dadosServicoTomador.IssRetido = movimentos.First().AliqIssRetido > 0 ? _sim : _nao;
            dadosServicoTomador.CodigoPais = movimentos.First().CodigoPais;
            // An empty IBGE code gives 0; a non-numeric code makes Convert.ToInt32 throw
            // FormatException.
            dadosServicoTomador.CodigoMunicipio = movimentos.First().CodigoIbgeMunicipio != string.Empty
                ? Convert.ToInt32(movimentos.First().CodigoIbgeMunicipio)
                : 0;
            dadosServicoTomador.CodAtividade = ObterCodigoAtividade(movimentos);
            dadosServicoTomador.CodAtividadeDesdobro = movimentos.First().CodigoAuxiliar;

            return dadosServicoTomador;
        }

        /// <summary>
        /// Reads the U_TX_CodAtivEcon user field of the first movement's product; when the lookup
        /// returns null, the result stays the empty string, and a non-string value becomes null
        /// through the as cast.
        /// </summary>
        private string ObterCodigoAtividade(IGrouping<object, Movimento> movimentos)
        {
            object result = string.Empty;

            var campoUsuario = new[] { "U_TX_CodAtivEcon" };

            // A minimal entity is built carrying only CompanyDb, which is all this lookup is
            // given.
            var entidade = new global::GaldeZa.Dominio.ConfiguracoesGerais.Entidades.Entidade()
            {
                CompanyDb = Entidade.CompanyDb
            };

            var produtoSap = _todosOsProdutosDoSap.ObterComCampoDeUsuario(entidade, movimentos.First().Item, campoUsuario);

            produtoSap?.CamposDeUsuario.TryGetValue(campoUsuario[0], out result);

            return result as string;
        }

        private dadosPrestador ObterDadosPrestador(IGrouping<object, Movimento> movimentos)
        {
            // Provider data comes from the first movement's participant; RazaoSocial and
            // NomeFantasia both receive Nome, and IncentivoFiscal is always no.
            return new dadosPrestador()
            {
                IdentificacaoPrestador = ObterIdentificacaoPrestador(movimentos),
                RazaoSocial = movimentos.First().Participante.Nome,
                NomeFantasia = movimentos.First().Participante.Nome,
                Endereco = ObterEnderecoPrestador(movimentos),
                ExigibilidadeISS = ObterExibilidadeISS(movimentos),
                RegimeEspecialTributacao = ObterRegimeEspecialTributacao(movimentos),
                OptanteSimplesNacional = ObterSimplesNacional(movimentos.First().Participante.CardCode),
                IncentivoFiscal = _nao
            };
        }

        private identificacaoPrestador ObterIdentificacaoPrestador(IGrouping<object, Movimento> movimentos)
        {
            // CPF is used when the participant's CNPJ is empty; an empty municipal registration is
            // sent as "0" and is otherwise passed through without NoSimbols, unlike the tomador's.
            return new identificacaoPrestador()
            {
                CodEmpresa = _codPrefeitura,
                CpfCnpj = new TDominio.cpfCnpj()
                {
                    Item = movimentos.First().Participante.Cnpj == string.Empty
                        ? movimentos.First().Participante.Cpf.NoSimbols()
                        : movimentos.First().Participante.Cnpj.NoSimbols()
                },
                InscricaoMunicipal = movimentos.First().Participante.Im == string.Empty
                    ? "0"
                    : movimentos.First().Participante.Im
            };
        }

        private sbyte ObterExibilidadeISS(IGrouping<object, Movimento> movimentos)
        {
            // An empty value defaults to 1; any other text must parse as an sbyte, or Parse
            // throws.
            if (movimentos.First().ExibilidadeISSNFe == string.Empty)
                return sbyte.Parse("1");

            return sbyte.Parse(movimentos.First().ExibilidadeISSNFe);
        }

        private TDominio.endereco ObterEnderecoPrestador(IGrouping<object, Movimento> movimentos)
        {
            // Empty fields get fillers: the number becomes "S/N", the complement "Sem complemento"
            // once stripped of symbols, and the municipality code 0.
            return new TDominio.endereco()
            {
                Endereco = movimentos.First().Participante.Endereco.NoSimbols(),
                Numero = movimentos.First().Participante.Numero == string.Empty
                    ? "S/N"
                    : movimentos.First().Participante.Numero,
                Complemento = movimentos.First().Participante.Complemento.NoSimbols() == string.Empty
                    ? "Sem complemento"
                    : movimentos.First().Participante.Complemento.NoSimbols(),
                Bairro = movimentos.First().Participante.Bairro,
                CodigoMunicipio = movimentos.First().Participante.CodigoMunicipio == string.Empty
                    ? 0
                    : Convert.ToInt32(movimentos.First().Participante.CodigoMunicipio),
                Uf = movimentos.First().Participante.State,
                Cep = movimentos.First().Participante.Cep.NoSimbols()
            };
        }

        private sbyte ObterRegimeEspecialTributacao(IGrouping<object, Movimento> movimentos)
        {
            // Maps the movement's regime code onto the codes 0 to 6 written to the XML; for
            // example "11" gives 1, and any code not listed gives 0.
            switch (movimentos.First().RegimeEspecialTributacao)
            {
                case "12": //Simples Nacional
                case "0":
                case "1":
                case "6":
                    return sbyte.Parse("0"); //Nenhum

                case "11": //Lucro Presumido
                case "7":
                case "8":
                    return sbyte.Parse("1"); //Ato Cooperativo

                case "2":
                    return sbyte.Parse("2"); //Estimativa

                case "3":
                    return sbyte.Parse("3"); //Microempresa Municipal

                case "4":
                    return sbyte.Parse("4"); //Notário ou Registrador

                case "10": //Lucro real
                    return sbyte.Parse("5"); //Sociedade Profissional...

                case "9":
                    return sbyte.Parse("6"); //Microempreendedor Individual (MEI)

                default:
                    return sbyte.Parse("0");
            }
        }
        
        /// <summary>
        /// Reads the U_TX_SN user field of the partner; "1" and "3" give yes, while "2", a missing
        /// partner or any other value give no.
        /// </summary>
        private sbyte ObterSimplesNacional(string cardCode)
        {
            object result = string.Empty;

            var campoUsuario = new[] { "U_TX_SN" };

            var entidade = new global::GaldeZa.Dominio.ConfiguracoesGerais.Entidades.Entidade()
            {
                CompanyDb = Entidade.CompanyDb
            };

            var parceiroSap = _todosOsParceiros.ObterComCampoDeUsuario(entidade, cardCode,campoUsuario);

            parceiroSap?.CamposDeUsuario.TryGetValue(campoUsuario[0], out result);

            switch (result as string)
            {
                case "1":
                    return _sim;
                case "2":
                    return _nao;
                case "3":
                    return _sim; //Não deveria haver esta opção
                default:
                    return _nao;
            }
        }

        private TDominio.itensNota[] ObterItensDaNota(IGrouping<object, Movimento> movimentos)
        {
            var itensNotaList = new List<TDominio.itensNota>();

            // One item per movement in the group, so an invoice with several lines keeps them all
            // even though its header uses only the first.
            foreach (Movimento movimento in movimentos)
            {
                var itemNota = new TDominio.itensNota()
                {
                    DescriNfi = movimento.Descricao,
                    MedidaNfi = movimento.UnitMsr,
                    QuantidadeNfi = ObterValorArrendondado(movimento.Qtd),
                    // a divisão perde os zeros da escala; o XML leva o valor com duas casas
                    VlrUnitarioNfi = ObterValorArrendondado(movimento.Qtd != 0
                        ? movimento.ValorContabil / movimento.Qtd
                        : movimento.ValorContabil) + 0.00m,
                    DesccondicionalNfi = ObterValorArrendondado(movimento.ValorDesconto),
                    DesccondicionalNfiSpecified = ConsiderarValorDecimal(ObterValorArrendondado(movimento.ValorDesconto))
                };
                itensNotaList.Add(itemNota);
            }

            return itensNotaList.ToArray();
        }

        /// <summary>
        /// Serializes any object to a single-line XML string without a declaration, and without the
        /// xsd/xsi namespace attributes that XmlSerializer adds to the root.
        /// </summary>
        public string ObterXMLEmTexto<T>(T objeto)
        {
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));

            System.Xml.Linq.XElement element;

            using (MemoryStream mem = new MemoryStream())
            using (TextReader xmlText = new StreamReader(mem, System.Text.Encoding.UTF8))
            {
                serializer.Serialize(mem, objeto);

                // Serialize leaves the stream at its end, so it is rewound before the reader loads
                // it.
                mem.Position = 0;

                element = System.Xml.Linq.XElement.Load(xmlText);

                // Only the root element's attributes are checked; any xsd or xsi declarations on
                // descendants would stay.
                element.Attributes()
                    .Where(x => x.Name.LocalName.Equals("xsd") || x.Name.LocalName.Equals("xsi")).Remove();
            }

            // Re-parsing and printing with DisableFormatting gives the text on one line with no
            // indentation.
            var xmlNota = System.Xml.Linq.XElement.Parse(element.ToString())
                .ToString(System.Xml.Linq.SaveOptions.DisableFormatting);

            return xmlNota;
        }

        public string ObterNomeDoArquivo(string path, string cpfCnpj)
        {
            // The timestamp has one-second resolution, so two runs for the same CNPJ within the
            // same second give the same path, and Save replaces the earlier file.
            var nomeArquivo = $"DES_BAIXA_GRANDE_DO_RIBEIRO_{cpfCnpj.NoSimbols()}_{DateTime.Now:dd_MM_yyyy_HH_mm_ss}.xml";

            return Path.Combine(path, nomeArquivo);
        }

        private decimal ObterValorArrendondado(decimal value)
        {
            // Math.Round with no mode rounds midpoints to even, so 2.345 gives 2.34 and 2.355
            // gives 2.36.
            return Math.Round(value, 2);
        }

        private bool ConsiderarValorDecimal(decimal valor)
        {
            // Feeds the Specified flags; zero and negative values make the optional element drop
            // out of the XML.
            return valor > 0;
        }
    }
}
