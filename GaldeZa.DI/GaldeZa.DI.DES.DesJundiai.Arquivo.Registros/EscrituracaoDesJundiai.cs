/*
 * Exports an escrituração's service-taken rows to one fixed-width text file. The public entry
 * loads the Entidade first, because the file name needs its IM. It then collects the records and
 * writes them in a single pass of a FileHelpers multi-record engine that knows both line layouts.
 * Records go into one shared list in a fixed order: every domestic-provider row from all layout
 * interfaces comes first, then every foreign-provider row, so the two kinds are not interleaved
 * per layout.
 */
using GaldeZa.DI.DES.DesJundiai.Dominio;
using GaldeZa.DI.DES.DesJundiai.Infra;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES.DesJundiai.Arquivo.Registros.TomadorLayoutInterface;
using FileHelpers;
using Obberel.DI;
using GaldeZa.DI.DES.DesJundiai.Dominio.LayoutInterface;
using GaldeZa.DI.DES.DesJundiai.Dominio.TomadorLayoutInterface;
using GaldeZa.DI.DES.DESJaparatingaAL;
using GaldeZa.DI.Entidades;
using GaldeZa.Tipos;



namespace GaldeZa.DI.DES.DesJundiai.Arquivo.Registros
{
    public class EscrituracaoDesJundiai
    {
        private readonly DesJundiaiServico _desServico = new DesJundiaiServico(null);

        /// <summary>
        /// This is state shared between calls: it is set at the start of each export and read when
        /// the name is built, so one instance handles one export at a time.
        /// </summary>
        private Entidade _entidade;
        /// <summary>
        /// Returns the directory it was given, not the full name of the file written.
        /// </summary>
        public string GerarArquivoLayoutInterface(string caminhoArquivo, DesJundiaiEscrituracao escrituracao)
        {
            // Must run before the name is built, because the name builder reads _entidade.IM.
            _entidade = DBGaldeZa.GetByKey<Entidade>(escrituracao.EntidadeId, "Entidade");
            var nomeArquivo = ObterArquivoEscrituracaoDesSantana(caminhoArquivo, ConstantesDESJaparatingaAL.Escrituracao);
            var records = new List<object>();
            GerarRegistroTomadorLayoutInterface(escrituracao, records);
            GerarArquivo(nomeArquivo, records);
            return caminhoArquivo;
        }

       

        private void GerarRegistroTomadorLayoutInterface(DesJundiaiEscrituracao escrituracao, List<object> records)
        {
            // Domestic rows are added before foreign ones, and that order becomes the line order
            // in the output.
            GerarRegistroTomadorDePrestadorResidenteNoPaisComNota(escrituracao, records);
            GerarRegistroTomadorPrestadorResidenteForaDoPaisComNota(escrituracao, records);
        }

        private void GerarRegistroTomadorDePrestadorResidenteNoPaisComNota(DesJundiaiEscrituracao escrituracao, List<object> records)
        {
            // Each layout interface contributes its own list, taken in layout order; a layout with
            // an empty list adds nothing.
            foreach (
                List<DesJundiaiTomadorResidentePaisComNota> listRegistro in
                    escrituracao.LayoutInterface.Select(c => c.TomadorResidentePaisComNota))
            {
                foreach (DesJundiaiTomadorResidentePaisComNota registro in listRegistro)
                {
                    // Copies every source field one-to-one, with two exceptions. The CNPJ/CPF
                    // passes through NoSimbols before the record zero-pads it to 14 characters,
                    // and InscriMunicipal feeds InscricaoMunicipal.
                    var tomado = new TomadoDePrestadorResidentePaisComNota()
                    {
                        Registro = registro.Registro,
                        NumeroNotaFiscalInicial = registro.NumeroNotaFiscalInicial,
                        SerieNotaFiscal = registro.SerieNotaFiscal,
                        DataEmissaoNotaFiscal = registro.DataEmissaoNotaFiscal,
                        TipoNotaFiscal = registro.TipoNotaFiscal,
                        ValorNotaFiscal = registro.ValorNotaFiscal,
                        ServicoPrestado = registro.ServicoPrestado,
                        Prestador =registro.Prestador,
                        PrestadorEstabelcidoNoMunicipio = registro.PrestadorEstabelcidoNoMunicipio,
                        RazaoSocialPrestador = registro.RazaoSocialPrestador,
                        InscricaoMunicipalPrestador = registro.InscricaoMunicipalPrestador,
                        InscricaoMunicipal = registro.InscriMunicipal,
                        CnpjOuCpfPrestador = registro.CnpjOuCpfPrestador.NoSimbols(),
                        PrestadorIsentoInscricaoEstadual = registro.PrestadorIsentoInscricaoEstadual,
                        InscricaoEstadualPrestador = registro.InscricaoEstadualPrestador,
                        CepLogradouroPrestador = registro.CepLogradouroPrestador,
                        TipoLogradouroPrestador = registro.TipoLogradouroPrestador,
                        TituloLogradouroPrestador = registro.TituloLogradouroPrestador,
                        LogradouroPrestador = registro.LogradouroPrestador,
                        ComplementoLogradouroPrestador = registro.ComplementoLogradouroPrestador,
                        NumeroLogradouroPrestador = registro.NumeroLogradouroPrestador,
                        BairroLogradourodoPrestador = registro.BairroLogradourodoPrestador,
                        EstadoLoradouroPrestador = registro.EstadoLogradouroPrestador,
                        CidadeLogradouro = registro.CidadeLogradouro,
                        LocalPrestacaoServico = registro.LocalPrestacaoServico,
                        PrestadorOptante = registro.PrestadorOptante,
                        AliquotaSimplesNacional = registro.AliquotaSimplesNacional
                    };
                    records.Add(tomado);
                }
            }
        }

        private void GerarRegistroTomadorPrestadorResidenteForaDoPaisComNota(DesJundiaiEscrituracao escrituracao,
            List<object> records)
        {
            foreach (
                List<DesJundiaiTomadorResidenteForaComNota> listRegistro in
                    escrituracao.LayoutInterface.Select(c => c.TomadorResidenteForaComNota))
            {
                foreach (DesJundiaiTomadorResidenteForaComNota registro in listRegistro)
                {
                    // The invoice number and type are converted with To<string>() because this
                    // layout declares them as strings; the other fields copy straight across.
                    var tomado = new TomadorPrestadorResidenteForaDoPaisComNota()
                    {
                        Registro = registro.Registro,
                        NumeroNotaFiscalInicial = registro.NumeroNotaFiscalInicial.To<string>(),
                        SerieNotaFiscal = registro.SerieNotaFiscal,
                        DataEmissaoNotaFiscal = registro.DataEmissaoNotaFiscal,
                        TipoNotaFiscal = registro.TipoNotaFiscal.To<string>(),
                        ValorNotaFiscal = registro.ValorNotaFiscal,
                        ServicoEmpresa = registro.ServicoEmpresa,
                        SiglaPais = registro.SiglaPais,
                        NomeEmpresa = registro.NomeEmpresa,
                        InformacoesGeraisEmpresa = registro.InformacoesGeraisEmpresa,
                        LocalPrestacaoServico = registro.LocalPrestacaoServico
                    };
                    records.Add(tomado);
                }
            }
        }

        /// <summary>
        /// WriteFile creates or replaces the file and writes each record with the layout of its own
        /// type.
        /// </summary>
        private void GerarArquivo(string nomeArquivo, List<object> records)
        {
            GetEngine().WriteFile(nomeArquivo, records);
        }

        /// <summary>
        /// Creates a new engine for each export, registered with both record types so either kind
        /// can appear in the list.
        /// </summary>
        private MultiRecordEngine GetEngine()
        {
            return new MultiRecordEngine(typeof (TomadoDePrestadorResidentePaisComNota),
                typeof (TomadorPrestadorResidenteForaDoPaisComNota));
        }

        /// <summary>
        /// Builds
        /// &lt;path&gt;\EXP_DES_&lt;tipo&gt;_&lt;IM&gt;_&lt;dd-MM-yyy&gt;_&lt;hh&gt;h&lt;mm&gt;m&lt;ss&gt;s.txt;
        /// with tipo Escrituracao the name starts with EXP_DES_Escrituração_.
        /// </summary>
        private string ObterArquivoEscrituracaoDesSantana(string caminhoArquivo, string tipo)
        {
            // Reads the server's clock once, so the date and time parts come from the same instant
            // and do not depend on the local machine.
            DateTime agora = DataBaseAdapter.GetServerDate();
            return caminhoArquivo + @"\EXP_DES_"+ tipo +"_"+ _entidade.IM.SomenteNumeros() +"_" + agora.ToString("dd-MM-yyy") + "_" + agora.ToString("hh") +
            "h" +
            agora.ToString("mm") + "m" +
            agora.ToString("ss") + "s.txt";
        }
    }
}
