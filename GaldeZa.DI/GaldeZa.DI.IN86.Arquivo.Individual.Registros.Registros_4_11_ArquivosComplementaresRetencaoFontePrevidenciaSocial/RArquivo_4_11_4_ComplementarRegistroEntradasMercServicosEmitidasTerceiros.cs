/*
 * Writes 4.11.4 complementary lines from one IN86Apuracao collection. Each item's values are
 * copied into this object's properties, then the inherited EscreverLinha is called with the
 * object. The record matches the 4.11.3 layout up to the previdenciária pair, adds a participant
 * code after the issue date, and has no rural subrogation group. Column order follows property
 * declaration order under FileHelpers.
 */
using FileHelpers;
using System;
using GaldeZa.DI.IN86.Arquivo;
using GaldeZa.DI.IN86.Dominio;

namespace GaldeZa.DI.IN86.Arquivo.Individual.Registros.Registros_4_11_ArquivosComplementaresRetencaoFontePrevidenciaSocial
{
    [DelimitedRecord("")]
    public class RArquivo_4_11_4_ComplementarRegistroEntradaMercServEmitidasTerceiros : ArquivoIN86<RArquivo_4_11_4_ComplementarRegistroEntradaMercServEmitidasTerceiros>
    {
        /// <summary>
        /// Excluded from the record layout by FieldHidden. It is the only source Escrever iterates
        /// over.
        /// </summary>
        [FieldHidden]
        private readonly IN86Apuracao _iN86Apuracao;

        /// <summary>
        /// Leaves the source null, so this instance cannot run Escrever.
        /// </summary>
        public RArquivo_4_11_4_ComplementarRegistroEntradaMercServEmitidasTerceiros()
        {
        }

        public RArquivo_4_11_4_ComplementarRegistroEntradaMercServEmitidasTerceiros(IN86Apuracao iN86Apuracao)
        {
            _iN86Apuracao = iN86Apuracao;
        }

        [FieldConverter(typeof(StringConverter), 2)]
        public string ModeloDocumento { get; set; }

        [FieldConverter(typeof(StringConverter), 5)]
        public string SerieSubserie { get; set; }

        [FieldConverter(typeof(IntConverter), 9)]
        public int NumeroDocumento { get; set; }

        [FieldConverter(typeof(DateTimeConverter))]
        public DateTime DataEmissaoDocumento { get; set; }

        /// <summary>
        /// The participant code sits between the issue date and the PIS group and gets 14 as its
        /// converter argument.
        /// </summary>
        [FieldConverter(typeof(StringConverter), 14)]
        public string CodigoParticipante { get; set; }

        [FieldConverter(typeof(DecimalConverter), 5, 2)]
        public decimal AliquotaRetencaoPIS { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal BaseCalculoRetencaoPIS { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorPISRetido { get; set; }

        [FieldConverter(typeof(DecimalConverter), 5, 2)]
        public decimal AliquotaRetencaoCOFINS { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal BaseCalculoRetencaoCOFINS { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorCOFINSRetido { get; set; }

        [FieldConverter(typeof(DecimalConverter), 5, 2)]
        public decimal AliquotaIRRF { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal BaseCalculoIRRF { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorIRRF { get; set; }

        [FieldConverter(typeof(DecimalConverter), 5, 2)]
        public decimal AliquotaRetencaoCSLL { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal BaseCalculoRetencaoCSLL { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorCSLLRetido { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal BaseCalculoRetencaoPrevidenciaria { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorRetencaoPrevidenciaria { get; set; }

        /// <summary>
        /// Emits lines in the collection's order, one per item, and emits nothing when the
        /// collection is empty.
        /// </summary>
        public override void Escrever(string nomeArquivo)
        {
            // The same object is rewritten on each pass. Assignments must cover every column
            // property, or stale values from the prior item leak into the line.
            foreach (var item in _iN86Apuracao.Arquivos_4_11_4_ComplementaresRegistrosEntradasMercServEmitidasTerceiros)
            {
                ModeloDocumento = item.ModeloDocumento;
                SerieSubserie = item.SerieSubserie;
                NumeroDocumento = item.NumeroDocumento;
                DataEmissaoDocumento = item.DataEmissaoDocumento;
                CodigoParticipante = item.CodigoParticipante;
                AliquotaRetencaoPIS = item.AliquotaRetencaoPIS;
                BaseCalculoRetencaoPIS = item.BaseCalculoRetencaoPIS;
                ValorPISRetido = item.ValorPISRetido;
                AliquotaRetencaoCOFINS = item.AliquotaRetencaoCOFINS;
                BaseCalculoRetencaoCOFINS = item.BaseCalculoRetencaoCOFINS;
                ValorCOFINSRetido = item.ValorCOFINSRetido;
                AliquotaIRRF = item.AliquotaIRRF;
                BaseCalculoIRRF = item.BaseCalculoIRRF;
                ValorIRRF = item.ValorIRRF;
                AliquotaRetencaoCSLL = item.AliquotaRetencaoCSLL;
                BaseCalculoRetencaoCSLL = item.BaseCalculoRetencaoCSLL;
                ValorCSLLRetido = item.ValorCSLLRetido;
                BaseCalculoRetencaoPrevidenciaria = item.BaseCalculoRetencaoPrevidenciaria;
                ValorRetencaoPrevidenciaria = item.ValorRetencaoPrevidenciaria;
                // Hands over this instance rather than item, because the FileHelpers layout
                // belongs to this class.
                this.EscreverLinha(nomeArquivo, this);
            }
        }
    }
}
