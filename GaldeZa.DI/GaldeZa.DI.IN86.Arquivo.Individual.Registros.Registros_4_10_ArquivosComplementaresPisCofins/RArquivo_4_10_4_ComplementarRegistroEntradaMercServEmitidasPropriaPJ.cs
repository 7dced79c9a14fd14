/*
 * Writes the complementary PIS and COFINS entry records as text lines through FileHelpers.
 * Escrever walks the collection held by an IN86Apuracao, copies each item's twenty values onto
 * this same record object, and hands the object to EscreverLinha once per item. The object is both
 * the FileHelpers record layout and the writer. The IN86Apuracao must therefore come in through
 * the constructor before Escrever runs, and each line carries only the values copied in its own
 * loop pass.
 */
namespace GaldeZa.DI.IN86.Arquivo.Individual.Registros.Registros_4_10_ArquivosComplementaresPisCofins
{
    using FileHelpers;
    using GaldeZa.DI.IN86.Dominio;

    [DelimitedRecord("")]
    public class RArquivo_4_10_4_ComplementarRegistroEntradaMercServEmitidasPropriaPJ : ArquivoIN86<RArquivo_4_10_4_ComplementarRegistroEntradaMercServEmitidasPropriaPJ>
    {
        /// <summary>
        /// FieldHidden keeps FileHelpers from treating the data source as a column, so it never
        /// appears in a written line.
        /// </summary>
        [FieldHidden]
        private readonly IN86Apuracao _iN86Apuracao;

        /// <summary>
        /// Leaves _iN86Apuracao null, so an instance built this way has no collection for Escrever
        /// to iterate.
        /// </summary>
        public RArquivo_4_10_4_ComplementarRegistroEntradaMercServEmitidasPropriaPJ() { }

        /// <summary>
        /// Stores the source whose
        /// Arquivos_4_10_4_RegistroComplementarEntradaMercServEmitidasPropriaPJ collection Escrever
        /// turns into lines.
        /// </summary>
        public RArquivo_4_10_4_ComplementarRegistroEntradaMercServEmitidasPropriaPJ(IN86Apuracao iN86Apuracao)
        {
            _iN86Apuracao = iN86Apuracao;
        }

        /// <summary>
        /// The numbers after the converter type go to that converter's constructor, so the
        /// converter decides how each field looks on the line. The PIS block below and the COFINS
        /// block starting at CstCofins use the same converters and arguments, field for field.
        /// </summary>
        [FieldConverter(typeof(StringConverter), 2)]
        public string ModeloDocumento { get; set; }

        [FieldConverter(typeof(StringConverter), 5)]
        public string SerieSubserie { get; set; }

        [FieldConverter(typeof(IntConverter), 9)]
        public int NumeroDocumento { get; set; }

        /// <summary>
        /// Both dates use DateTimeConverter with no extra arguments, so that converter alone fixes
        /// their format.
        /// </summary>
        [FieldConverter(typeof(DateTimeConverter))]
        public System.DateTime DataEmissaoDocumento { get; set; }

        [FieldConverter(typeof(IntConverter), 3)]
        public int NumeroItem { get; set; }

        [FieldConverter(typeof(StringConverter), 2)]
        public string CSTPIS { get; set; }

        [FieldConverter(typeof(DecimalConverter), 8, 4)]
        public decimal AliquotaPis { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 3)]
        public decimal BaseCalculoPIS { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorPisExportacao { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorPisTributadaMercadoInterno { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorPisNaoTributadaMercadoInterno { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorPIS { get; set; }

        [FieldConverter(typeof(StringConverter), 2)]
        public string CstCofins { get; set; }

        [FieldConverter(typeof(DecimalConverter), 8, 4)]
        public decimal AliquotaCofins { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 3)]
        public decimal BaseCalculoCofins { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorCofinsExportacao { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorCofinsTributadaMercadoInterno { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorCofinsNaoTributadaMercadoInterno { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorCofins { get; set; }

        [FieldConverter(typeof(DateTimeConverter))]
        public System.DateTime DataApropriacao { get; set; }

        /// <summary>
        /// Appends one line per source item, in the collection's enumeration order. An empty
        /// collection writes nothing, and afterwards the properties keep whatever the last item
        /// set.
        /// </summary>
        public override void Escrever(string nomeArquivo)
        {
            foreach (GaldeZa.DI.IN86.Dominio.Registros_4_10_ArquivosComplementaresPisCofins.Arquivo_4_10_4_RegistroComplementarEntradaMercServEmitidasPropriaPJ arquivo in _iN86Apuracao.Arquivos_4_10_4_RegistroComplementarEntradaMercServEmitidasPropriaPJ)
            {

                // Every column is overwritten on each pass, so no value from the previous item can
                // carry into the next line.
                ModeloDocumento = arquivo.ModeloDocumento;
                SerieSubserie = arquivo.SerieSubserie;
                NumeroDocumento = arquivo.NumeroDocumento;
                DataEmissaoDocumento = arquivo.DataEmissaoDocumento;
                NumeroItem = arquivo.NumeroItem;
                CSTPIS = arquivo.CSTPIS;
                AliquotaPis = arquivo.AliquotaPis;
                BaseCalculoPIS = arquivo.BaseCalculoPIS;
                ValorPisExportacao = arquivo.ValorPisExportacao;
                ValorPisTributadaMercadoInterno = arquivo.ValorPisTributadaMercadoInterno;
                ValorPisNaoTributadaMercadoInterno = arquivo.ValorPisNaoTributadaMercadoInterno;
                ValorPIS = arquivo.ValorPIS;
                CstCofins = arquivo.CstCofins;
                AliquotaCofins = arquivo.AliquotaCofins;
                BaseCalculoCofins = arquivo.BaseCalculoCofins;
                ValorCofinsExportacao = arquivo.ValorCofinsExportacao;
                ValorCofinsTributadaMercadoInterno = arquivo.ValorCofinsTributadaMercadoInterno;
                ValorCofinsNaoTributadaMercadoInterno = arquivo.ValorCofinsNaoTributadaMercadoInterno;
                ValorCofins = arquivo.ValorCofins;
                DataApropriacao = arquivo.DataApropriacao;

                // Passes this object only after all twenty assignments. Moving the call above any
                // of them would write that field with the previous item's value.
                EscreverLinha(nomeArquivo, this);
            }


        }
    }
}
