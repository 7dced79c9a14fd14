/*
 * Maps record 4.2.1 (suppliers and customers) onto a delimited FileHelpers layout and writes it
 * from an IN86Apuracao. The instance doubles as a row buffer: Escrever copies each entry from the
 * apuração into its own properties, then hands itself to the base class's line writer, one line
 * per entry.
 */
using System;
using FileHelpers;
using GaldeZa.DI.IN86.Arquivo.Wrappers;
using GaldeZa.DI.IN86.Dominio;

namespace GaldeZa.DI.IN86.Arquivo.Individual.Registros.Registros_4_2_ArquivosFornecedoresEClientes
{
    /// <summary>
    /// The delimiter constant is not declared here; it comes from the base class ArquivoIN86.
    /// </summary>
    [DelimitedRecord(_chrDelimitadorColuna)]
    public class RArquivo_4_2_1_FornecedoresEClientes : ArquivoIN86<RArquivo_4_2_1_FornecedoresEClientes>
    {
        /// <summary>
        /// FieldHidden keeps this reference out of the record's columns, so only the twelve
        /// properties below are written.
        /// </summary>
        [FieldHidden]
        readonly IN86Apuracao _iN86Apuracao;

        /// <summary>
        /// Escrever reads its data from this object, so an instance that will write must be built
        /// through this constructor.
        /// </summary>
        public RArquivo_4_2_1_FornecedoresEClientes(IN86Apuracao iN86Apuracao)
        {
            _iN86Apuracao = iN86Apuracao;
        }

        /// <summary>
        /// Leaves _iN86Apuracao null, so calling Escrever on an instance built this way fails when
        /// it reads the collection.
        /// </summary>
        public RArquivo_4_2_1_FornecedoresEClientes()
        {
        }

        /// <remarks>
        /// Posição: 021-048
        /// </remarks>
        [FieldConverter(typeof(StringConverter), 28)]
        public string CodigoDaContaAnalitica { get; set; }

        /// <remarks>
        /// Posição: 049-062
        /// </remarks>
        [FieldConverter(typeof(StringConverter), 14)]
        public string CodigoDoParticipante { get; set; }

        /// <remarks>
        /// Posição: 063-070
        /// </remarks>
        [FieldConverter(typeof(DateTimeConverter))]
        public DateTime DataDaOperacao { get; set; }

        /// <remarks>
        /// Posição: 071-120
        /// </remarks>
        [FieldConverter(typeof(StringConverter), 50)]
        public string Historico { get; set; }

        /// <remarks>
        /// Posição: 121-137
        /// </remarks>
        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorDaOperacao { get; set; }

        /// <remarks>
        /// Posição: 138-138
        /// </remarks>
        [FieldConverter(typeof(StringConverter), 1)]
        public string TipoDeOperacao { get; set; }

        /// <remarks>
        /// Posição: 139-141
        /// </remarks>
        [FieldConverter(typeof(StringConverter), 3)]
        public string TipoDeDocumento { get; set; }

        /// <remarks>
        /// Posição: 142-153
        /// </remarks>
        [FieldConverter(typeof(StringConverter), 12)]
        public string NumeroDoDocumento { get; set; }

        /// <remarks>
        /// Posição: 154-170
        /// </remarks>
        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorOriginalDoTitulo { get; set; }

        /// <remarks>
        /// Posição: 171-178
        /// </remarks>
        [FieldConverter(typeof(DateTimeConverter))]
        public DateTime DataDeEmissaoDoDocumento { get; set; }

        /// <remarks>
        /// Posição: 179-186
        /// </remarks>
        [FieldConverter(typeof(DateTimeConverter))]
        public DateTime DataDoVencimento { get; set; }

        /// <remarks>
        /// Posição: 187-198
        /// </remarks>
        [FieldConverter(typeof(StringConverter), 12)]
        public string NumeroDeArquivamento { get; set; }

        /// <summary>
        /// The output path is passed unchanged to EscreverLinha for every row.
        /// </summary>
        public override void Escrever(string nomeArquivo)
        {
            // Each entry produces one line, in the collection's order. An empty collection writes
            // nothing.
            foreach (var item in _iN86Apuracao.Arquivos_4_2_1_FornecedoresEClientes)
            {
                // The same instance is reused for every row. All twelve properties are reassigned,
                // so no value carries over from the previous entry.
                this.CodigoDaContaAnalitica = item.CodigoDaContaAnalitica;
                this.CodigoDoParticipante= item.CodigoDoParticipante;
                this.DataDaOperacao= item.DataDaOperacao;
                this.Historico= item.Historico;
                this.ValorDaOperacao= item.ValorDaOperacao;
                this.TipoDeOperacao= item.TipoDeOperacao;
                this.TipoDeDocumento= item.TipoDeDocumento;
                this.NumeroDoDocumento= item.NumeroDoDocumento;
                this.ValorOriginalDoTitulo= item.ValorOriginalDoTitulo;
                this.DataDeEmissaoDoDocumento= item.DataDeEmissaoDoDocumento;
                this.DataDoVencimento= item.DataDoVencimento;
                this.NumeroDeArquivamento= item.NumeroDeArquivamento;
                // Writes the current property values as one record to nomeArquivo.
                base.EscreverLinha(nomeArquivo, this);
            }
        }
    }
}
