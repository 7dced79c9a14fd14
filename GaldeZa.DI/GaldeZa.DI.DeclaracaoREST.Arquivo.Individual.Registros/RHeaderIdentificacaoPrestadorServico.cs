/*
 * Writes a whole REST file and is its entry point: it deletes any old file, then for each header
 * item in the apuracao appends a header line followed by that header's detail lines, and ends with
 * one trailer line. Order matters, because every record appends to the same file and the trailer
 * counts the details. As in the other records, the declared widths total 245 characters.
 */
using FileHelpers;
using System;
using GaldeZa.DI.DeclaracaoREST.Dominio;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DeclaracaoREST.Arquivo.Individual.Registros
{
    [DelimitedRecord("")]
    public class RHeaderIdentificacaoPrestadorServico : ArquivoREST<RHeaderIdentificacaoPrestadorServico>
    {
        [FieldHidden]
        private RESTApuracao _apuracao;

        public RHeaderIdentificacaoPrestadorServico() { }

        public RHeaderIdentificacaoPrestadorServico(RESTApuracao apuracao)
        {
            _apuracao = apuracao;
        }

        #region PROPERTIES

        [FieldConverter(typeof(StringConverter), 1)]
        public string IdentificadorTipoRegistro { get; set; }

        [FieldConverter(typeof(StringConverter), 7)]
        public string InscricaoMunicipalTomador { get; set; }

        [FieldConverter(typeof(IntConverter), 6)]
        public int PeriodoReferenciaREST { get; set; }

        [FieldConverter(typeof(StringConverter), 50)]
        public string IdentificacaoTomador { get; set; }

        [FieldConverter(typeof(StringConverter), 14)]
        public string CnpjCpfTomador { get; set; }

        [FieldConverter(typeof(StringConverter), 1)]
        public string Filler { get; set; }

        [FieldConverter(typeof(StringConverter), 1)]
        public string RestNegativa { get; set; }

        [FieldConverter(typeof(StringConverter), 82)]
        public string Filler2 { get; set; }

        [FieldConverter(typeof(DateTimeConverter))]
        public DateTime DataGeracaoArquivo { get; set; }

        [FieldConverter(typeof(StringConverter), 35)]
        public string EmailContato { get; set; }

        [FieldConverter(typeof(StringConverter), 5)]
        public string VersaoLayout { get; set; }

        [FieldConverter(typeof(StringConverter), 1)]
        public string ContribuinteSubstitutoNomeadoPorDecreto { get; set; }

        [FieldConverter(typeof(StringConverter), 34)]
        public string Filler3 { get; set; }

        #endregion

        public override void Escrever(string nomeArquivo)
        {
            // Needed because every write appends; without it a rerun would add to the previous
            // file's lines.
            RemoverArquivoCasoExista(nomeArquivo);

            foreach (var item in _apuracao.RegistrosHeaderIdentificacaoPrestadorServicos)
            {

                IdentificadorTipoRegistro = item.IdentificadorTipoRegistro;
                // A blank inscription becomes "0", which the seven-wide StringConverter writes as
                // six spaces and the zero.
                InscricaoMunicipalTomador = string.IsNullOrWhiteSpace(item.InscricaoMunicipalTomador) ? "0" : item.InscricaoMunicipalTomador;
                // Formats the period as yyyyMM and parses it back to an int, giving the six-digit
                // number the IntConverter field writes.
                PeriodoReferenciaREST = int.Parse(item.PeriodoReferenciaREST.ToString("yyyyMM"));
                IdentificacaoTomador = item.IdentificacaoTomador;
                CnpjCpfTomador = item.CnpjCpfTomador.NoSimbols();
                Filler = string.Empty;
                RestNegativa = item.RestNegativa;
                Filler2 = string.Empty;
                DataGeracaoArquivo = item.DataGeracaoArquivo;
                EmailContato = item.EmailContato;
                VersaoLayout = item.VersaoLayout;
                ContribuinteSubstitutoNomeadoPorDecreto = item.ContribuinteSubstitutoNomeadoPorDecreto;
                Filler3 = string.Empty;

                EscreverLinha(nomeArquivo, this);

                // Details go right after their header line, before the next header.
                new RDetalheRelacaoServicosTomados(item).Escrever(nomeArquivo);
            }

            // A single trailer, written once after all headers, even when there are none.
            new RTrailerIdentificacaoFinalDoArquivo(_apuracao).Escrever(nomeArquivo);

        }
    }
}
