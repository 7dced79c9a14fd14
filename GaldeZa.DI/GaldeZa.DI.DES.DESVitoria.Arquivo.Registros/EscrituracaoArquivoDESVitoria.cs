/*
 * Writes the two service declaration text files, DSP for services rendered and DST for services
 * taken. Each public method loads the entity into the shared _entidade field, builds a timestamped
 * file name inside the given folder, appends one type 1 summary line and then one type 2 line per
 * service, and returns the full path. Every line gets an extra trailing "|" from the
 * AfterWriteRecord handler. All writes append, so the summary line comes first only because it is
 * written before the detail loop.
 */
using FileHelpers;
using Obberel.DI;
using GaldeZa.DI.DES.DESVitoria.Dominio;
using GaldeZa.DI.Entidades;
using TaxOne.Tipos;

namespace GaldeZa.DI.DES.DESVitoria.Arquivo.Registros
{
    public class EscrituracaoArquivoDESVitoria
    {
        /// <summary>
        /// Set by DefinirEntidade and read by ObterNomeArquivo and the type 1 methods, so
        /// DefinirEntidade must run first in each flow; it keeps the last loaded entity between
        /// calls.
        /// </summary>
        Entidade _entidade;

        private readonly Infra.DESVitoriaServico _desVitoriaServico = new Infra.DESVitoriaServico();

        /// <summary>
        /// caminhoArquivo is the target folder; the generated name is joined to it with a backslash
        /// and the resulting full path is returned.
        /// </summary>
        public string GerarArquivoServicosPrestados(string caminhoArquivo, DESVitoriaEscrituracao escrituracao)
        {
            DefinirEntidade(escrituracao);
            var nomeArquivo = ObterNomeArquivo(caminhoArquivo, "DSP");
            DefinirRegistroTipo1Prestador(nomeArquivo, escrituracao);
            DefinirRegistroTipo2Prestador(nomeArquivo, escrituracao);
            return nomeArquivo;
        }

        private void DefinirEntidade(DESVitoriaEscrituracao escrituracao)
        {
            // Loaded by escrituracao.EntidadeId; the entity's IM feeds both the file name and the
            // IM column of the type 1 line.
            _entidade = DBTaxOne.GetByKey<Entidade>(escrituracao.EntidadeId, "Entidade");
        }

        private string ObterNomeArquivo(string caminhoArquivo, string tipo)
        {
            // The timestamp comes from DataBaseAdapter.GetServerDate and goes down to seconds, so
            // two calls of the same type for the same entity within one second get the same name
            // and append to one file.
            var dataHoraAtual = DataBaseAdapter.GetServerDate();
            // Shape: folder\EXP_DES_<DSP or DST>_<IM after
            // SomenteNumeros>_<day>-<month>-<year>_<hour>h<minute>m<second>s.txt.
            return caminhoArquivo + $"\\EXP_DES_{tipo}_{_entidade.IM.SomenteNumeros()}_{dataHoraAtual:dd-MM-yyy}_{dataHoraAtual:hh}h{dataHoraAtual:mm}m{dataHoraAtual:ss}s.txt";
        }

        /// <summary>
        /// Attached to AfterWriteRecord; FileHelpers writes e.RecordLine after this event, so a
        /// line a|b|c comes out as a|b|c|, closing the last column with the delimiter.
        /// </summary>
        private void AntesDeEscrever<T>(EngineBase engine, FileHelpers.Events.AfterWriteEventArgs<T> e) where T : class
        {
            e.RecordLine += "|";
        }

        private void DefinirRegistroTipo1Prestador(string caminhoArquivo, DESVitoriaEscrituracao escrituracao)
        {
            var fileHelperEngine = new FileHelperEngine<RegistroTipo1Prestador>();

            var registro = new RegistroTipo1Prestador
            {
                SiglaDeclaracao = "DSP",
                IM = _entidade.IM.NoSimbols(),
                MesCompetencia = ObterMesReferencia(escrituracao.DataInicial.Month),
                AnoCompetencia = escrituracao.DataInicial.Year,
                QuantidadeItensDeclaracao = escrituracao.QuantidadeItensPrestados,
                ValorDeclaracao = escrituracao.ValorDeclaracaoServicosPrestados,
                ValorBaseCalculoDeclaracao = escrituracao.ValorBaseCalculoServicosPrestados,
                ValorISSRetido = escrituracao.ValorISSRetidoServicosPrestados,
                CodigoMunicipio = escrituracao.CodigoMunicipio
            };
            // The handler must be attached before AppendToFile, or the summary line is written
            // without its trailing "|".
            fileHelperEngine.AfterWriteRecord += AntesDeEscrever;
            fileHelperEngine.AppendToFile(caminhoArquivo, registro);
        }

        private string ObterMesReferencia(int mes)
        {
            string mesString = mes.ToString();
            // Pads single-digit months to two characters: 3 gives "03", 11 stays "11".
            return mesString.Length <= 1 ? "0" + mesString : mesString;
        }

        private void DefinirRegistroTipo2Prestador(string caminhoArquivo, DESVitoriaEscrituracao escrituracao)
        {
            var fileHelperEngine = new FileHelperEngine<RegistroTipo2Prestador>();
            // One engine and one subscription serve every line of the loop; subscribing inside the
            // loop would run the handler once more per record and add extra "|" characters.
            fileHelperEngine.AfterWriteRecord += AntesDeEscrever;

            // Lines follow collection order; an empty collection leaves only the type 1 line, and
            // a null collection throws before any detail line is written.
            foreach (var servico in escrituracao.DESVitoriaServicosPrestados)
            {
                var registro = new RegistroTipo2Prestador
                {
                    NumeroDocumento = servico.NumeroDocumentoFiscal,
                    NumeroAIDF = servico.NumeroAIDF,
                    AnoAIDF = servico.AnoAIDF,
                    DataDeEmissao = servico.DataEmissao,
                    SituacaoDocumento = servico.Situacao,
                    CNAE = servico.CNAE,
                    ValorDocumento = servico.ValorDocumento,
                    ValorBaseCalculo = servico.ValorBaseCalculo,
                    TipoPessoaTomador = servico.TipoPessoaTomador,
                    ValorISSRetido = servico.ValorISSRetido,
                    IMTomador = servico.IMTomador,
                    CNPJTomador = servico.CNPJTomador
                };
                fileHelperEngine.AppendToFile(caminhoArquivo, registro);
            }
        }

        /// <summary>
        /// Same flow as the DSP file, with the DST prefix and the services-taken totals and
        /// collection.
        /// </summary>
        public string GerarArquivoServicosTomados(string caminhoArquivo, DESVitoriaEscrituracao escrituracao)
        {
            DefinirEntidade(escrituracao);
            var nomeArquivo = ObterNomeArquivo(caminhoArquivo, "DST");
            DefinirRegistroTipo1Tomador(nomeArquivo, escrituracao);
            DefinirRegistroTipo2Tomador(nomeArquivo, escrituracao);
            return nomeArquivo;
        }

        /// <summary>
        /// No calculation-base value is set here, matching RegistroTipo1Tomador, which has no such
        /// column.
        /// </summary>
        private void DefinirRegistroTipo1Tomador(string caminhoArquivo, DESVitoriaEscrituracao escrituracao)
        {
            var fileHelperEngine = new FileHelperEngine<RegistroTipo1Tomador>();
            var registro = new RegistroTipo1Tomador
            {
                SiglaDeclaracao = "DST",
                IM = _entidade.IM.NoSimbols(),
                MesCompetencia = ObterMesReferencia(escrituracao.DataInicial.Month),
                AnoCompetencia = escrituracao.DataInicial.Year,
                QuantidadeItensDeclaracao = escrituracao.QuantidadeItensTomados,
                ValorDeclaracao = escrituracao.ValorDeclaracaoServicosTomados,
                ValorISSRetido = escrituracao.ValorISSRetidoServicosTomados,
                CodigoMunicipio = escrituracao.CodigoMunicipio
            };
            fileHelperEngine.AfterWriteRecord += AntesDeEscrever;
            fileHelperEngine.AppendToFile(caminhoArquivo, registro);
        }

        private void DefinirRegistroTipo2Tomador(string caminhoArquivo, DESVitoriaEscrituracao escrituracao)
        {
            var fileHelperEngine = new FileHelperEngine<RegistroTipo2Tomador>();
            fileHelperEngine.AfterWriteRecord += AntesDeEscrever;
            
            foreach (var servico in escrituracao.DESVitoriaServicosTomados)
            {
                var registro = new RegistroTipo2Tomador
                {
                    NumeroDocumento = servico.NumeroDocumentoFiscal,
                    ModeloDocumento = servico.ModeloDocumentoFiscal,
                    SerieDocumento = servico.SerieDocumentoFiscal,
                    TipoDocumento = servico.TipoDocumentoFiscal,
                    NumeroContrato = servico.NumeroContrato,
                    DataEmissaoDocumento = servico.DataEmissaoDocumento,
                    DataPagamento = servico.DataPagamentoDocumento,
                    SituacaoDocumento = servico.SituacaoDocumentoFiscal,
                    AliquotaImpostoIncidente = servico.AliqImpostoIncidente,
                    ValorDocumento = servico.ValorDocumento,
                    ValorGlosaAplicada = servico.ValorGlosaAplicada,
                    ValorMaterialIncluido = servico.ValorMaterial,
                    ValorSubempreitadaIncluida = servico.ValorSubempreitadaIncluida,
                    ValorISSRetido = servico.ValorISSRetido,
                    CNPJPrestador = servico.CNPJPrestador,
                    CPFPrestador = servico.CPFPrestador
                };

                fileHelperEngine.AppendToFile(caminhoArquivo, registro);
            }
        }
    }
}
