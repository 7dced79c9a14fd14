/*
 * Builds the DES-BH export text file for one bookkeeping record with FileHelpers. GerarArquivo
 * loads the Entidade and derives a path from the server clock. It then appends to that one file,
 * in order: one H header line, one E line per provided-service note and one R line per
 * taken-service note. Partner data, city codes and country codes come from the repository held by
 * the class. One RegistroE and one RegistroR object are reused across loop passes, with their
 * fields reassigned before each append.
 */
using FileHelpers;
using TaxOne.Tipos;
using System;
using GaldeZa.DI.Entidades;
using Obberel.DI;

namespace GaldeZa.DI.DES_BH.Registros
{
    using ParceiroDeNegocioDesBh = DesBhRepository.ParceiroDeNegocioDesBh;

    public class EscrituracaoArquivo
    {
        /// <summary>
        /// Set once in the constructor from ObterInstacia; it serves every partner, city-code and
        /// country-code lookup in GerarArquivo.
        /// </summary>
        private readonly DesBhRepository _repository;
        public EscrituracaoArquivo()
        {
            _repository = DesBhRepository.ObterInstacia();
        }
        /// <summary>
        /// Returns the path written to. Every write uses AppendToFile, so an existing file with the
        /// same name is extended, not replaced. A record with no notes yields a file holding only
        /// the H line.
        /// </summary>
        public string GerarArquivo(string folder, EscrituracaoDesBh escrituracao)
        {
            // The entidade's IM, CNPJ/CPF, municipality, country and CompanyDb feed the header,
            // the file name and every repository lookup below.
            Entidade entidade = DBTaxOne.GetByKey<Entidade>(escrituracao.Entidade);
            string path = GetFileName(folder, escrituracao, entidade);

            //R001
            FileHelperEngine<RegistroH> engineH = new FileHelperEngine<RegistroH>();
            // For the header, CNPJ with symbols removed is used when it is non-empty; otherwise
            // the CPF reduced to digits is used.
            RegistroH recH = new RegistroH
            {
                TipoDoRegistro = "H",
                InscricaoMunicipal = entidade.IM.NoSimbols(),
                CNPJCPF = !string.IsNullOrEmpty(entidade.CNPJ) ? entidade.CNPJ.NoSimbols() : entidade.CPF.OnlyNumbers(),
                VersaoDoSistema = escrituracao.VersaoSistema
            };
            engineH.AppendToFile(path, recH);

            //R002
            RegistroE recE = new RegistroE();
            // The same engine and record serve every provided-service note.
            FileHelperEngine<RegistroE> engineE = new FileHelperEngine<RegistroE>();

            foreach (NotaDeServicoPrestadoDesBh nota in escrituracao.NotasDeServicoPrestado)
            {
                // Both partners are fetched for each note from the entidade's company database,
                // using the repository's nested partner type through the alias above.
                ParceiroDeNegocioDesBh tomador = _repository.GetParceiroDeNegocio(entidade.CompanyDb, nota.CardCodeTomador);
                ParceiroDeNegocioDesBh terceiro = _repository.GetParceiroDeNegocio(entidade.CompanyDb, nota.CardCodeTerceiro);

                recE.TipoDoRegistro = "E";
                recE.DataDeEmissao = nota.DataEmissao;
                recE.CodTribMunicipio = nota.CodAtividadeEconomica;
                recE.CodSubitem = nota.CodServicoPrestado;
                recE.ModeloDocumento = nota.ModeloDocumento;
                recE.SerieDocumento = nota.SerieDocumento;
                recE.SubserieDocumento = nota.SubSerieDocumento;
                recE.TipoNegocio = nota.TipoNegocio;
                recE.ExigibilidadeISS = nota.ExigibilidadeISS;
                // On E lines the incidence location is the entidade's own municipality code. On R
                // lines it is the prestador's city code.
                recE.LocalIncidencia = _repository.GetCodigoIBGEMunicipio(entidade.Municipio.ToString(), entidade.CompanyDb);
                recE.RegimeTributacao = nota.RegimeEspecialTrib;
                recE.TipoRecolhimentoISS = nota.TipoRecolhimentoISSQN.To<string>();
                recE.NumeroDocumento = nota.NumeroDocumento;
                recE.NumeroFinal = nota.NumeroFinal;
                recE.ValorBruto = nota.ValorBrutoDocumento;
                recE.ValorServico = nota.ValorServico;
                recE.Aliquota = nota.Aliquota;
                recE.SituacaoDocumento = nota.SituacaoDoDocumento;
                recE.SimplesNacional = tomador.SimplesNacional;
                // The municipal registration is filled only when the partner's Cidade is exactly
                // "1410"; otherwise an empty string is written.
                recE.InscricaoMunicipal = DeveInformarIm(tomador.Cidade) ? tomador.InscricaoMunicipal.OnlyNumbers() : string.Empty;
                recE.CNPJ = tomador.CNPJ.NoSimbols();
                recE.CPF = tomador.CPF.OnlyNumbers();
                recE.Nome = tomador.Nome;
                recE.Logradouro = tomador.Logradouro;
                recE.NumeroImovel = tomador.NumeroImovel.OnlyNumbers();
                recE.Complemento = tomador.Complemento;
                recE.Bairro = tomador.Bairro;
                recE.Cidade = _repository.GetCodigoIBGEMunicipio(tomador.Cidade, entidade.CompanyDb);
                recE.Pais = _repository.GetCodigoBacemPais(tomador.Pais);
                recE.CEP = tomador.CEP.OnlyNumbers();
                recE.Telefone = tomador.Telefone.OnlyNumbers();
                recE.Email = tomador.Email;
                recE.InscricaoMunicipalTerceiro = DeveInformarIm(terceiro.Cidade) ? terceiro.InscricaoMunicipal.OnlyNumbers() : string.Empty;
                recE.CNPJTerceiro = terceiro.CNPJ.NoSimbols();
                recE.CPFTerceiro = terceiro.CPF.OnlyNumbers();
                recE.NomeTerceiro = terceiro.Nome;
                recE.LogradouroTerceiro = terceiro.Logradouro;
                recE.NumeroTerceiro = terceiro.NumeroImovel.OnlyNumbers();
                recE.ComplementoTerceiro = terceiro.Complemento;
                recE.BairroTerceiro = terceiro.Bairro;
                recE.CidadeTerceiro = _repository.GetCodigoIBGEMunicipio(terceiro.Cidade, entidade.CompanyDb);
                recE.PaisTerceiro = _repository.GetCodigoBacemPais(terceiro.Pais);
                recE.CEPTerceiro = terceiro.CEP.OnlyNumbers();
                recE.TelefoneTerceiro = terceiro.Telefone.OnlyNumbers();
                recE.EmailTerceiro = terceiro.Email;
                // With TomadorServIntermed set, the place of service is the terceiro's city code
                // and the country is the terceiro's. Otherwise the note's LocalDoServicoPrestado
                // and the tomador's country are used.
                recE.LocalPrestacao = nota.TomadorServIntermed ? _repository.GetCodigoIBGEMunicipio(terceiro.Cidade, entidade.CompanyDb) : nota.LocalDoServicoPrestado;
                recE.PaisPrestacao = nota.TomadorServIntermed ? _repository.GetCodigoBacemPais(terceiro.Pais) : _repository.GetCodigoBacemPais(tomador.Pais);
                recE.DescricaoEvento = nota.DescricaoEvento;
                recE.DataEvento = nota.DataEvento;
                recE.DataCompetencia = nota.DataCompetencia;
                // DateTime.MinValue marks an unset closing date and becomes null in the record.
                recE.DataCancelamento = nota.DataDeEncerramento != DateTime.MinValue ? (DateTime?)nota.DataDeEncerramento : null;
                recE.MotivoCancelamento = nota.MotivoCancelamento.To<string>();

                // The line is written before the next pass overwrites recE, so reusing one record
                // loses nothing.
                engineE.AppendToFile(path, recE);
            }

            RegistroR recR = new RegistroR();
            FileHelperEngine<RegistroR> engineR = new FileHelperEngine<RegistroR>();

            //R003
            foreach (NotaDeServicoTomadoDesBh notaTomado in escrituracao.NotasDeServicoTomado)
            {
                ParceiroDeNegocioDesBh prestador = _repository.GetParceiroDeNegocio(entidade.CompanyDb, notaTomado.CardCodePrestador);
                ParceiroDeNegocioDesBh terceiro = _repository.GetParceiroDeNegocio(entidade.CompanyDb, notaTomado.CardCodeTerceiro);

                recR.TipoRegistro = "R";
                recR.DataPagamento = notaTomado.DataPagamento;
                recR.DataEmissao = notaTomado.DataEmissao;
                recR.ModeloDocumento = notaTomado.ModeloDocumento;
                recR.SerieDocumento = notaTomado.SerieDocumento;
                recR.SubserieDocumento = notaTomado.SubSerieDocumento;
                recR.SituacaoEspecialResp = notaTomado.SitEspecResponsabil;
                recR.MotivoNaoRetencao = notaTomado.MotivoNaoRetencao;
                recR.LocalIncidencia = _repository.GetCodigoIBGEMunicipio(prestador.Cidade, entidade.CompanyDb);
                // The boolean is written as "1" when true and "2" when false.
                recR.TipoRecolhimento = notaTomado.TipoRecolhimentoISSQN ? "1" : "2";
                // The emission year is prefixed unless the number already starts with it.
                recR.NumeroDocumento = ObterNumeroDocumentoComAno(notaTomado.NumeroDocumento, notaTomado.DataEmissao);
                recR.ValorBruto = notaTomado.ValorBrutoDocumento;
                recR.ValorServico = notaTomado.ValorServico;
                recR.Aliquota = notaTomado.Aliquota;
                recR.SimplesNacional = prestador.SimplesNacional;
                recR.InscricaoMunicipal = DeveInformarIm(prestador.Cidade) ? prestador.InscricaoMunicipal.OnlyNumbers() : string.Empty;
                recR.CNPJ = prestador.CNPJ.NoSimbols();
                recR.CPF = prestador.CPF.OnlyNumbers();
                recR.NomePrestador = prestador.Nome;
                recR.Logradouro = prestador.Logradouro;
                recR.Numero = prestador.NumeroImovel;
                recR.Complemento = prestador.Complemento;
                recR.Bairro = prestador.Bairro;
                recR.Cidade = _repository.GetCodigoIBGEMunicipio(prestador.Cidade, entidade.CompanyDb);
                recR.Pais = _repository.GetCodigoBacemPais(prestador.Pais);
                recR.CEP = prestador.CEP.OnlyNumbers();
                recR.Telefone = prestador.Telefone.OnlyNumbers();
                recR.Email = prestador.Email;
                recR.InscricaoMunicipalTomador = DeveInformarIm(terceiro.Cidade) ? terceiro.InscricaoMunicipal.OnlyNumbers() : string.Empty;
                recR.CNPJTomador = terceiro.CNPJ.NoSimbols();
                recR.CPFTomador = terceiro.CPF.OnlyNumbers();
                recR.NomeTomador = terceiro.Nome;
                recR.LogradouroTomador = terceiro.Logradouro;
                recR.NumeroTomador = terceiro.NumeroImovel.OnlyNumbers();
                recR.ComplementoTomador = terceiro.Complemento;
                recR.BairroTomador = terceiro.Bairro;
                recR.CidadeTomador = _repository.GetCodigoIBGEMunicipio(terceiro.Cidade, entidade.CompanyDb);
                recR.PaisTomador = _repository.GetCodigoBacemPais(terceiro.Pais);
                recR.CEPTomador = terceiro.CEP.OnlyNumbers();
                recR.TelefoneTomador = terceiro.Telefone.OnlyNumbers();
                recR.EmailTomador = terceiro.Email;
                recR.LocalPrestacao = notaTomado.LocalDoServicoPrestado;
                // Intermediated notes take the terceiro's country; all other notes take the
                // entidade's country, not the prestador's.
                recR.PaisPrestacao = notaTomado.TomadorServIntermed ? _repository.GetCodigoBacemPais(terceiro.Pais) : _repository.GetCodigoBacemPais(entidade.Pais);
                recR.DescricaoEvento = notaTomado.DescricaoEvento;
                // This gives ddMMyyyy text, or an empty string for MinValue. E lines pass
                // DataEvento unchanged instead.
                recR.DataEvento = ObterDataDoEvento(notaTomado.DataEvento);

                engineR.AppendToFile(path, recR);
            }

            return path;
        }

        /// <summary>
        /// Uses an ordinal string comparison: only the exact text "1410" gives true, and null or
        /// any other value gives false.
        /// </summary>
        private bool DeveInformarIm(string cidade)
        {
            if (cidade == "1410")
                return true;
            else
                return false;
        }

        /// <summary>
        /// MinValue means no event date and gives an empty string. Other dates become day, month
        /// and four-digit year with no separators; day 7, month 3 gives "0703" followed by the
        /// year.
        /// </summary>
        private string ObterDataDoEvento(DateTime servicoTomadoDataEvento)
        {
            if (servicoTomadoDataEvento == DateTime.MinValue)
            {
                return string.Empty;
            }
            else
            {
                return string.Format("{0:00}{1:00}{2:0000}", servicoTomadoDataEvento.Day, servicoTomadoDataEvento.Month, servicoTomadoDataEvento.Year);
            }
        }

        /// <summary>
        /// Builds folder\EXP_DES_&lt;IM
        /// digits&gt;_&lt;date&gt;_&lt;hour&gt;h&lt;minute&gt;m&lt;second&gt;s.txt from the
        /// database server's clock. Two runs in the same second produce the same name, so they
        /// append to one file.
        /// </summary>
        private string GetFileName(string folder, EscrituracaoDesBh escrituracao, Entidade entidade)
        {
            DateTime data = DataBaseAdapter.GetServerDate();
            return folder + "\\EXP_DES_" + entidade.IM.SomenteNumeros() + "_" + data.ToString("dd-MM-yyy") + "_" + data.ToString("hh") + "h" + data.ToString("mm") + "m" + data.ToString("ss") + "s.txt";
        }

        /// <summary>
        /// For emission year YYYY, "15" becomes "YYYY15", "YYYY001" stays as it is, and "12345"
        /// becomes "YYYY12345".
        /// </summary>
        private string ObterNumeroDocumentoComAno(string numeroDocumento, DateTime dataEmissao)
        {
            // Null or empty input gives an empty string rather than a bare year.
            if (string.IsNullOrEmpty(numeroDocumento))
                return string.Empty;

            // With no emission date there is no year to add, so the number is returned unchanged.
            if (dataEmissao == DateTime.MinValue)
                return numeroDocumento;

            string ano = dataEmissao.Year.ToString();

            
            // Numbers shorter than four characters cannot hold the year, and the Substring(0, 4)
            // below would throw on them, so they are prefixed directly.
            if (numeroDocumento.Length < 4)
            {
                return ano + numeroDocumento;
            }

            // Only the first four characters are compared. A number that merely begins with the
            // same digits as the year is left as is.
            if (numeroDocumento.Substring(0, 4) == ano)
            {
                return numeroDocumento;
            }
            else
            {
                return ano + numeroDocumento;
            }
        }

    }
}
