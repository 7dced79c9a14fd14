/*
 * Writes the master rows of register 4.3.1, one delimited line for each fiscal document held in an
 * IN86Apuracao. The class does two jobs. Through DelimitedRecord and the converter on each
 * property it is the FileHelpers record layout. It is also a reusable row buffer: Escrever copies
 * each source document onto this same instance and hands it to the inherited EscreverLinha. The
 * instance must be built with the IN86Apuracao constructor before Escrever runs. The 4.3.2 item
 * register walks the same collection to write each document's item lines.
 */
using System;
using FileHelpers;
using GaldeZa.DI.IN86.Arquivo.Wrappers;
using GaldeZa.DI.IN86.Dominio;

namespace GaldeZa.DI.IN86.Arquivo.Individual.Registros.Registros_4_3_DocumentosFiscais
{
    /// <summary>
    /// The separator is the constant named in the attribute. FileHelpers emits the fields in the
    /// order they are declared, so moving a property moves its column in the output.
    /// </summary>
    [DelimitedRecord(_chrDelimitadorColuna)]
    public class RArquivo_4_3_1_MestreMercadoriasServicosPJ : ArquivoIN86<RArquivo_4_3_1_MestreMercadoriasServicosPJ>
    {
        /// <summary>
        /// FieldHidden keeps this reference out of the layout, so it never becomes a column. It
        /// only supplies the rows that Escrever copies in.
        /// </summary>
        [FieldHidden]
        readonly IN86Apuracao _iN86Apuracao;

        /// <summary>
        /// This constructor leaves _iN86Apuracao null. An instance built here can describe the
        /// layout, but it cannot run Escrever, which reads that field before writing anything.
        /// </summary>
        public RArquivo_4_3_1_MestreMercadoriasServicosPJ()
        {
        }

        public RArquivo_4_3_1_MestreMercadoriasServicosPJ(IN86Apuracao iN86Apuracao)
        {
            _iN86Apuracao = iN86Apuracao;
        }

        /// <summary>
        /// Each converter is built from the type in the attribute, and the extra numbers are passed
        /// to it as constructor arguments. What those numbers control is decided inside the
        /// converter classes.
        /// </summary>
        [FieldConverter(typeof(StringConverter), 1)]
        public string IndicadorMovimento { get; set; }

        [FieldConverter(typeof(StringConverter), 2)]
        public string ModeloDocumento { get; set; }

        [FieldConverter(typeof(StringConverter), 5)]
        public string SerieSubserie { get; set; }

        [FieldConverter(typeof(IntConverter), 9)]
        public int NumeroDocumento { get; set; }

        [FieldConverter(typeof(DateTimeConverter))]
        public DateTime DataEmissaoDocumento { get; set; }

        [FieldConverter(typeof(StringConverter), 14)]
        public string CodParticipante { get; set; }

        [FieldConverter(typeof(DateTimeConverter))]
        public DateTime DataSaidaEntrada { get; set; }

        /// <summary>
        /// Amounts pass 17 and 2 to DecimalConverter. The weights further down pass 3 as the second
        /// argument, so that converter is built differently.
        /// </summary>
        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorTotalMercadorias { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorTotalDesconto { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorFrete { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorSeguro { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorOutrasDespesas { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorTotalIPI { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorTotalICMSST { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorTotalNotaFiscal { get; set; }

        [FieldConverter(typeof(StringConverter), 14)]
        public string IESubstitutoTributario { get; set; }

        [FieldConverter(typeof(StringConverter), 15)]
        public string ViaTransporte { get; set; }

        [FieldConverter(typeof(StringConverter), 14)]
        public string CodTransportador { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal QuantidadeVolumes { get; set; }

        [FieldConverter(typeof(StringConverter), 10)]
        public string EspecieVolume { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 3)]
        public decimal PesoBruto { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 3)]
        public decimal PesoLiquido { get; set; }

        [FieldConverter(typeof(StringConverter), 3)]
        public string ModalidadeFrete { get; set; }

        [FieldConverter(typeof(StringConverter), 15)]
        public string IdentificacaoVeiculo { get; set; }

        [FieldConverter(typeof(StringConverter), 1)]
        public string IndicadorSituacaoCancelamentoDocumento { get; set; }

        [FieldConverter(typeof(StringConverter), 1)]
        public string TipoFatura { get; set; }

        [FieldConverter(typeof(StringConverter), 45)]
        public string Observacao { get; set; }

        [FieldConverter(typeof(StringConverter), 50)]
        public string ADE { get; set; }

        [FieldConverter(typeof(StringConverter), 2)]
        public string ModeloDocReferenciado { get; set; }

        [FieldConverter(typeof(StringConverter), 5)]
        public string SerieSubserieDocReferenciado { get; set; }

        [FieldConverter(typeof(IntConverter), 9)]
        public int NumeroDocReferenciado { get; set; }

        /// <summary>
        /// This is the only nullable date in the record, so DateTimeConverter can receive null
        /// here. The other date columns always hold a value.
        /// </summary>
        [FieldConverter(typeof(DateTimeConverter))]
        public DateTime? DataEmissaoDocReferenciado { get; set; }

        [FieldConverter(typeof(StringConverter), 14)]
        public string CodParticipanteDocReferenciado { get; set; }

        /// <summary>
        /// Writes one line per element of the 4.3.1 collection, in collection order, and an empty
        /// collection writes nothing. Every property is assigned on each pass before the line is
        /// written. This matters because one instance carries all rows: a property left out here
        /// would repeat the previous document's value.
        /// </summary>
        public override void Escrever(string nomeArquivo)
        {
            foreach (var item in _iN86Apuracao.Arquivos_4_3_1_MestreMercadoriasServicosPJs)
            {
                this.IndicadorMovimento = item.IndicadorMovimento;
                this.ModeloDocumento = item.ModeloDocumento;
                this.SerieSubserie = item.SerieSubserie;
                this.NumeroDocumento = item.NumeroDocumento;
                this.DataEmissaoDocumento = item.DataEmissaoDocumento;
                this.CodParticipante = item.CodParticipante;
                this.DataSaidaEntrada = item.DataSaidaEntrada;
                // Several source names differ from their column names (ValorMercadoriasTotal,
                // ValorDescontoTotal, ValorICMSSTTotal, FreteModalidade), so searching by column
                // name will not find them.
                this.ValorTotalMercadorias = item.ValorMercadoriasTotal;
                this.ValorTotalDesconto = item.ValorDescontoTotal;
                this.ValorFrete = item.ValorFrete;
                this.ValorSeguro = item.ValorSeguro;
                this.ValorOutrasDespesas = item.ValorOutrasDespesas;
                this.ValorTotalIPI = item.ValorTotalIPI;
                this.ValorTotalICMSST = item.ValorICMSSTTotal;
                this.ValorTotalNotaFiscal = item.ValorTotalNotaFiscal;
                this.IESubstitutoTributario = item.IESubstitutoTributario;
                this.ViaTransporte = item.ViaTransporte;
                this.CodTransportador = item.CodTransportador;
                this.QuantidadeVolumes = item.QuantidadeVolumes;
                this.EspecieVolume = item.EspecieVolume;
                this.PesoBruto = item.PesoBruto;
                this.PesoLiquido = item.PesoLiquido;
                this.ModalidadeFrete = item.FreteModalidade;
                this.IdentificacaoVeiculo = item.IdentificacaoVeiculo;
                this.IndicadorSituacaoCancelamentoDocumento = item.IndicadorSituacaoCancelamentoDocumento;
                this.TipoFatura = item.TipoFatura;
                this.Observacao = item.Observacao;
                this.ADE = item.ADE;
                this.ModeloDocReferenciado = item.ModeloDocReferenciado;
                this.SerieSubserieDocReferenciado = item.SerieSubserieDocReferenciado;
                this.NumeroDocReferenciado = item.NumeroDocReferenciado;
                this.DataEmissaoDocReferenciado = item.DataEmissaoDocReferenciado;
                this.CodParticipanteDocReferenciado = item.CodParticipanteDocReferenciado;
                // EscreverLinha receives a reference to this object, so the line must be written
                // before the next pass overwrites its properties.
                base.EscreverLinha(nomeArquivo, this);
            }
        }
    }
}
