/*
 * Writes one line per entry of Arquivos_4_10_6_ComplementaresEntradaServNaoSujeitoIcms through the
 * inherited EscreverLinha, reusing this instance as the row. Its layout matches the 4_10_5 record
 * without the leading ModeloDocumento column. CodParticipante follows the emission date, and the
 * three partial columns come before ValorPIS and before ValorCofins. Fields are joined with no
 * separator because of DelimitedRecord("").
 */
using System;
using FileHelpers;
using GaldeZa.DI.IN86.Dominio;

namespace GaldeZa.DI.IN86.Arquivo.Individual.Registros.Registros_4_10_ArquivosComplementaresPisCofins
{
    [DelimitedRecord("")]
    public class RArquivo_4_10_6_ComplementarRegistroEntradaServNaoSujeitoIcms : ArquivoIN86<RArquivo_4_10_6_ComplementarRegistroEntradaServNaoSujeitoIcms>
    {
        /// <summary>
        /// FieldHidden keeps this reference from being written as a column.
        /// </summary>
        [FieldHidden]
        private readonly IN86Apuracao _iN86Apuracao;
        /// <summary>
        /// Leaves the source null. Only the IN86Apuracao constructor lets Escrever enumerate
        /// entries.
        /// </summary>
        public RArquivo_4_10_6_ComplementarRegistroEntradaServNaoSujeitoIcms()
        {

        }

        public RArquivo_4_10_6_ComplementarRegistroEntradaServNaoSujeitoIcms(IN86Apuracao iN86Apuracao)
        {
            _iN86Apuracao = iN86Apuracao;
        }

        /// <summary>
        /// This is the first column here. Declaration order sets column order, and converter
        /// arguments are handed to each converter's constructor.
        /// </summary>
        [FieldConverter(typeof(StringConverter), 5)]
        public string SerieSubserie { get; set; }

        [FieldConverter(typeof(IntConverter), 9)]
        public int NumeroDocumento { get; set; }

        [FieldConverter(typeof(DateTimeConverter))]
        public DateTime DataEmissaoDocumento { get; set; }

        /// <summary>
        /// Comes right after the emission date, so the item and tax columns sit one position later
        /// than in 4_10_2.
        /// </summary>
        [FieldConverter(typeof(StringConverter), 14)]
        public string CodParticipante { get; set; }

        [FieldConverter(typeof(IntConverter), 3)]
        public int NumeroItem { get; set; }

        [FieldConverter(typeof(StringConverter), 2)]
        public string CSTPIS { get; set; }

        [FieldConverter(typeof(DecimalConverter), 8, 4)]
        public decimal AliquotaPis { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 3)]
        public decimal BaseCalculoPIS { get; set; }

        /// <summary>
        /// The partial PIS values are written as their own columns. ValorPIS is copied from the
        /// source, not computed from them.
        /// </summary>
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

        /// <summary>
        /// The partial COFINS values are likewise copied as given, with no link to ValorCofins in
        /// this code.
        /// </summary>
        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorCofinsExportacao { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorCofinsTributadaMercadoInterno { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorCofinsNaoTributadaMercadoInterno { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorCofins { get; set; }

        [FieldConverter(typeof(DateTimeConverter))]
        public DateTime DataApropriacao { get; set; }

        public override void Escrever(string nomeArquivo)
        {
            // No entries means no lines are written. A null collection throws
            // NullReferenceException.
            foreach (var x in _iN86Apuracao.Arquivos_4_10_6_ComplementaresEntradaServNaoSujeitoIcms)
            {
                // All twenty properties are reassigned for each entry, so none keeps a value from
                // the previous line.
                SerieSubserie = x.SerieSubserie;
                NumeroDocumento = x.NumeroDocumento;
                DataEmissaoDocumento = x.DataEmissaoDocumento;
                CodParticipante = x.CodParticipante;
                NumeroItem = x.NumeroItem;
                CSTPIS = x.CSTPIS;
                AliquotaPis = x.AliquotaPis;
                BaseCalculoPIS = x.BaseCalculoPIS;
                ValorPisExportacao = x.ValorPisExportacao;
                ValorPisTributadaMercadoInterno = x.ValorPisTributadaMercadoInterno;
                ValorPisNaoTributadaMercadoInterno = x.ValorPisNaoTributadaMercadoInterno;
                ValorPIS = x.ValorPIS;
                CstCofins = x.CstCofins;
                AliquotaCofins = x.AliquotaCofins;
                BaseCalculoCofins = x.BaseCalculoCofins;
                ValorCofinsExportacao = x.ValorCofinsExportacao;
                ValorCofinsTributadaMercadoInterno = x.ValorCofinsTributadaMercadoInterno;
                ValorCofinsNaoTributadaMercadoInterno = x.ValorCofinsNaoTributadaMercadoInterno;
                ValorCofins = x.ValorCofins;
                DataApropriacao = x.DataApropriacao;

                // Writes the current entry. The shared instance keeps the last entry's values
                // afterwards.
                EscreverLinha(nomeArquivo, this);
            }
        }
    }
}
