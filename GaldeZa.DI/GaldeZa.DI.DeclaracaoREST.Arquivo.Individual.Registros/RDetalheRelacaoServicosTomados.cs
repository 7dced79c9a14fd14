/*
 * Writes the detail lines of a REST file, one per service taken under a given header. The instance
 * holds the header and reuses its own properties as a buffer: for each detail item it copies and
 * adjusts the values, then appends itself through ArquivoREST. The declared field widths add up to
 * 245 characters, the same as the header and trailer records, and the empty delimiter puts the
 * converters' padded outputs side by side.
 */
using FileHelpers;
using System;
using GaldeZa.DI.DeclaracaoREST.Dominio;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DeclaracaoREST.Arquivo.Individual.Registros
{
    [DelimitedRecord("")]
    public class RDetalheRelacaoServicosTomados : ArquivoREST<RDetalheRelacaoServicosTomados>
    {
        /// <summary>
        /// FieldHidden keeps the header reference out of the line layout.
        /// </summary>
        [FieldHidden]
        private RegistroHeaderIdentificacaoPrestadorServico _registroHeader;
        /// <summary>
        /// The parameterless constructor lets the FileHelpers engine create instances when reading
        /// a file back; an instance built this way has no header, so writing needs the other
        /// constructor.
        /// </summary>
        public RDetalheRelacaoServicosTomados() { }

        public RDetalheRelacaoServicosTomados(RegistroHeaderIdentificacaoPrestadorServico registroHeader)
        {
            _registroHeader = registroHeader;
        }

        #region PROPERTIES

        [FieldConverter(typeof(StringConverter), 1)]
        public string IdentificadorTipoRegistro { get; set; }

        [FieldConverter(typeof(IntConverter), 4)]
        public int NumeroServico { get; set; }

        [FieldConverter(typeof(StringConverter), 12)]
        public string InscricaoMunicipalTerceiroPrestador { get; set; }

        [FieldConverter(typeof(StringConverter), 50)]
        public string NomeTerceiroPrestador { get; set; }

        [FieldConverter(typeof(StringConverter), 14)]
        public string CnpjCpfTerceiroPrestador { get; set; }

        [FieldConverter(typeof(IntConverter), 10)]
        public int NumeroNotaFiscalTerceiroPrestador { get; set; }

        [FieldConverter(typeof(IntConverter), 10)]
        public int NumeroReciboTerceiroPrestador { get; set; }

        /// <summary>
        /// DateTimeConverter writes yyyyMMdd in eight characters, or eight spaces for
        /// DateTime.MinValue.
        /// </summary>
        [FieldConverter(typeof(DateTimeConverter))]
        public DateTime DataPagamentoServico { get; set; }

        /// <summary>
        /// Filler fields are set to empty strings and come out as runs of spaces of their width.
        /// </summary>
        [FieldConverter(typeof(StringConverter), 26)]
        public string Filler { get; set; }

        [FieldConverter(typeof(StringConverter), 1)]
        public string TipoPessoa { get; set; }

        [FieldConverter(typeof(StringConverter), 26)]
        public string Filler2 { get; set; }

        /// <summary>
        /// Four digits with two implied decimals: reading "0500" gives 5.00.
        /// </summary>
        [FieldConverter(typeof(DecimalConverter), 4, 2)]
        public decimal AliquotaImposto { get; set; }

        [FieldConverter(typeof(DateTimeConverter))]
        public DateTime DataEmissaoNotaFiscalRecibo { get; set; }

        [FieldConverter(typeof(IntConverter), 1)]
        public int PrestadorCadastradoPrefeituraGoiania { get; set; }

        [FieldConverter(typeof(IntConverter), 6)]
        public int CodigoCidadeDoPrestadorServico { get; set; }

        [FieldConverter(typeof(StringConverter), 2)]
        public string Filler3 { get; set; }

        /// <summary>
        /// Thirteen digits with two implied decimals, so reading "0000000012345" gives 123.45.
        /// </summary>
        [FieldConverter(typeof(DecimalConverter), 13, 2)]
        public decimal ValorBaseCalculoISS { get; set; }

        [FieldConverter(typeof(DecimalConverter), 13, 2)]
        public decimal ValorNotaFiscal { get; set; }

        [FieldConverter(typeof(IntConverter), 1)]
        public int TipoRecolhimento { get; set; }

        [FieldConverter(typeof(IntConverter), 7)]
        public int NumeroAIDFNotaFiscal { get; set; }

        [FieldConverter(typeof(IntConverter), 4)]
        public int AnoAIDFNotaFiscal { get; set; }

        [FieldConverter(typeof(IntConverter), 1)]
        public int TipoServicoPrestador { get; set; }

        [FieldConverter(typeof(StringConverter), 2)]
        public string AtividadeBaseCalculoReduzida { get; set; }

        [FieldConverter(typeof(StringConverter), 21)]
        public string Filler4 { get; set; }

        #endregion

        /// <summary>
        /// Writes one line per detail of the header, in list order; an empty list writes nothing.
        /// Because the same object is overwritten on each pass, every field is reassigned, fillers
        /// included.
        /// </summary>
        public override void Escrever(string nomeArquivo)
        {
            foreach (var item in _registroHeader.RegistrosDetalheRelacaoServicosTomados)
            {
                IdentificadorTipoRegistro = item.IdentificadorTipoRegistro;
                NumeroServico = item.NumeroServico;
                InscricaoMunicipalTerceiroPrestador = item.InscricaoMunicipalTerceiroPrestador.NoSimbols();
                NomeTerceiroPrestador = item.NomeTerceiroPrestador;
                CnpjCpfTerceiroPrestador = item.CnpjCpfTerceiroPrestador.NoSimbols();
                NumeroNotaFiscalTerceiroPrestador = item.NumeroNotaFiscalTerceiroPrestador;
                NumeroReciboTerceiroPrestador = item.NumeroReciboTerceiroPrestador;
                DataPagamentoServico = item.DataPagamentoServico;
                Filler = string.Empty;
                TipoPessoa = item.TipoPessoa;
                Filler2 = string.Empty;
                AliquotaImposto = item.AliquotaImposto;
                DataEmissaoNotaFiscalRecibo = item.DataEmissaoNotaFiscalRecibo;
                // The one-digit field holds 1 for true and 0 for false.
                PrestadorCadastradoPrefeituraGoiania = item.PrestadorCadastradoPrefeituraGoiania ? 1 : 0;
                CodigoCidadeDoPrestadorServico = item.CodigoCidadeDoPrestadorServico.To<int>();
                Filler3 = string.Empty;
                ValorBaseCalculoISS = item.ValorBaseCalculoISS;
                ValorNotaFiscal = item.ValorNotaFiscal;
                TipoRecolhimento = item.TipoRecolhimento;
                // AIDF number and year are written as zeros, "0000000" and "0000", whatever the
                // item holds.
                NumeroAIDFNotaFiscal = 0;
                AnoAIDFNotaFiscal = 0;
                TipoServicoPrestador = item.TipoServicoDoPrestador;
                AtividadeBaseCalculoReduzida = item.AtividadeBaseCalculoReduzida;
                Filler4 = string.Empty;

                // Each call appends to the file already started by the header writer.
                EscreverLinha(nomeArquivo, this);
            }
        }
    }
}
