/*
 * Writes one line per item of Arquivos_4_11_1_ComplementaresRegistrosSaidasMercadoriasServicos,
 * copying each item into this instance and passing it to the inherited EscreverLinha. After the
 * document fields come alíquota, base and value triplets for PIS, COFINS, IRRF and CSLL, then a
 * base and value pair for the previdenciária retention. Unlike the 4_10 records, it has no
 * NumeroItem, CST or DataApropriacao columns. DelimitedRecord("") joins the converted fields with
 * no separator.
 */
using System;
using FileHelpers;
using GaldeZa.DI.IN86.Dominio;

namespace GaldeZa.DI.IN86.Arquivo.Individual.Registros.Registros_4_11_ArquivosComplementaresRetencaoFontePrevidenciaSocial
{
    [DelimitedRecord("")]
    public class RArquivo_4_11_1_ComplementarRegistroSaidaMercadoriasServicos : ArquivoIN86<RArquivo_4_11_1_ComplementarRegistroSaidaMercadoriasServicos>
    {
        /// <summary>
        /// FieldHidden excludes the source from the record's columns.
        /// </summary>
        [FieldHidden]
        private readonly IN86Apuracao _iN86Apuracao;
        /// <summary>
        /// Leaves _iN86Apuracao null, so Escrever on this instance throws at the foreach.
        /// </summary>
        public RArquivo_4_11_1_ComplementarRegistroSaidaMercadoriasServicos()
        {

        }
        public RArquivo_4_11_1_ComplementarRegistroSaidaMercadoriasServicos(IN86Apuracao iN86Apuracao)
        {
            _iN86Apuracao = iN86Apuracao;
        }

        /// <summary>
        /// Properties are written in declaration order, and each converter receives the numbers
        /// after its type as constructor arguments.
        /// </summary>
        [FieldConverter(typeof(StringConverter), 2)]
        public string ModeloDocumento { get; set; }

        [FieldConverter(typeof(StringConverter), 5)]
        public string SerieSubserie { get; set; }

        [FieldConverter(typeof(IntConverter), 9)]
        public int NumeroDocumento { get; set; }

        [FieldConverter(typeof(DateTimeConverter))]
        public DateTime DataEmissaoDocumento { get; set; }

        /// <summary>
        /// Retention alíquotas pass 5 and 2 to DecimalConverter, where the 4_10 records pass 8 and
        /// 4. Each record keeps its own converter arguments.
        /// </summary>
        [FieldConverter(typeof(DecimalConverter), 5, 2)]
        public decimal AliquotaRetencaoPIS { get; set; }

        /// <summary>
        /// Base fields here pass 17 and 2, not the 17 and 3 used for bases in the 4_10 records.
        /// </summary>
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

        /// <summary>
        /// The previdenciária retention has only a base and a value, with no alíquota column before
        /// them.
        /// </summary>
        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal BaseCalculoRetencaoPrevidenciaria { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorRetencaoPrevidenciaria { get; set; }

        public override void Escrever(string nomeArquivo)
        {
            // An empty collection writes nothing. A null collection throws NullReferenceException.
            foreach (var x in _iN86Apuracao.Arquivos_4_11_1_ComplementaresRegistrosSaidasMercadoriasServicos)
            {
                // All eighteen properties are overwritten for each item, so no value carries into
                // the next line.
                ModeloDocumento = x.ModeloDocumento;
                SerieSubserie = x.SerieSubserie;
                NumeroDocumento = x.NumeroDocumento;
                DataEmissaoDocumento = x.DataEmissaoDocumento;
                AliquotaRetencaoPIS = x.AliquotaRetencaoPIS;
                BaseCalculoRetencaoPIS = x.BaseCalculoRetencaoPIS;
                ValorPISRetido = x.ValorPISRetido;
                AliquotaRetencaoCOFINS = x.AliquotaRetencaoCOFINS;
                BaseCalculoRetencaoCOFINS = x.BaseCalculoRetencaoCOFINS;
                ValorCOFINSRetido = x.ValorCOFINSRetido;
                AliquotaIRRF = x.AliquotaIRRF;
                BaseCalculoIRRF = x.BaseCalculoIRRF;
                ValorIRRF = x.ValorIRRF;
                AliquotaRetencaoCSLL = x.AliquotaRetencaoCSLL;
                BaseCalculoRetencaoCSLL = x.BaseCalculoRetencaoCSLL;
                ValorCSLLRetido = x.ValorCSLLRetido;
                BaseCalculoRetencaoPrevidenciaria = x.BaseCalculoRetencaoPrevidenciaria;
                ValorRetencaoPrevidenciaria = x.ValorRetencaoPrevidenciaria;

                // Called once per item with the same instance, which keeps the last item's values
                // after the loop.
                EscreverLinha(nomeArquivo, this);
            }
        }
    }
}
