/*
 * Writes the single closing line of a REST file: a fixed "T" marker, the number of detail records
 * across all headers, and 240 spaces of blank padding.
 */
using FileHelpers;
using System.Linq;
using GaldeZa.DI.DeclaracaoREST.Dominio;

namespace GaldeZa.DI.DeclaracaoREST.Arquivo.Individual.Registros
{
    [DelimitedRecord("")]
    public class RTrailerIdentificacaoFinalDoArquivo : ArquivoREST<RTrailerIdentificacaoFinalDoArquivo>
    {
        [FieldHidden]
        private RESTApuracao _apuracao;
        public RTrailerIdentificacaoFinalDoArquivo() { }

        public RTrailerIdentificacaoFinalDoArquivo(RESTApuracao apuracao)
        {
            _apuracao = apuracao;
        }

        #region PROPERTIES

        [FieldConverter(typeof(StringConverter), 1)]
        public string IdentificadorTipoRegistro { get; set; }

        [FieldConverter(typeof(IntConverter), 4)]
        public int QuantidadeRegistrosDoTipoD { get; set; }

        [FieldConverter(typeof(StringConverter), 240)]
        public string EspacoesEmBranco { get; set; }

        #endregion

        public override void Escrever(string nomeArquivo)
        {
            IdentificadorTipoRegistro = "T";
            // Flattens the details of every header before counting; for example, headers with 3
            // and 2 details give 5, written as "0005".
            QuantidadeRegistrosDoTipoD = _apuracao.RegistrosHeaderIdentificacaoPrestadorServicos.SelectMany(c => c.RegistrosDetalheRelacaoServicosTomados).Count();
            // StringConverter turns this empty string into 240 spaces.
            EspacoesEmBranco = string.Empty;

            EscreverLinha(nomeArquivo, this);
        }
    }
}
