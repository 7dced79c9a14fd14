/*
 * Writes the item rows of register 4.3.2. For each master document in the apuração's 4.3.1
 * collection, it walks that document's item list and emits one delimited line per item. As in the
 * master register, this single instance is both the FileHelpers layout and the row buffer that is
 * refilled and handed to EscreverLinha for every item. Lines come out grouped by master, first in
 * master order and then in list order. The document identification columns are copied from each
 * item rather than from its master.
 */
using System;
using FileHelpers;
using GaldeZa.DI.IN86.Arquivo.Wrappers;
using GaldeZa.DI.IN86.Dominio;

namespace GaldeZa.DI.IN86.Arquivo.Individual.Registros.Registros_4_3_DocumentosFiscais
{
    [DelimitedRecord(_chrDelimitadorColuna)]
    public class RArquivo_4_3_2_ItensMercadoriasServicosPJ : ArquivoIN86<RArquivo_4_3_2_ItensMercadoriasServicosPJ>
    {
        /// <summary>
        /// FieldHidden excludes this from the layout. Only the constructor below sets it, and
        /// Escrever depends on it.
        /// </summary>
        [FieldHidden]
        readonly IN86Apuracao _iN86Apuracao;

        
        public RArquivo_4_3_2_ItensMercadoriasServicosPJ(IN86Apuracao iN86Apuracao)
        {
            _iN86Apuracao = iN86Apuracao;
        }

        /// <summary>
        /// This constructor leaves the apuração null, so Escrever cannot run on an instance built
        /// here.
        /// </summary>
        public RArquivo_4_3_2_ItensMercadoriasServicosPJ()
        {
        }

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

        /// <summary>
        /// The columns from here on describe the item itself. The five columns above repeat the
        /// document key on every item line.
        /// </summary>
        [FieldConverter(typeof(IntConverter), 3)]
        public int NumeroItem { get; set; }

        [FieldConverter(typeof(StringConverter), 20)]
        public string CodMercadoriaServico { get; set; }

        [FieldConverter(typeof(StringConverter), 45)]
        public string DescricaoComplementar { get; set; }

        [FieldConverter(typeof(StringConverter), 4)]
        public string CFOP { get; set; }

        [FieldConverter(typeof(StringConverter), 6)]
        public string CodNaturezaOperacao { get; set; }

        [FieldConverter(typeof(StringConverter), 8)]
        public string ClassificacaoFiscalMercadoria { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 3)]
        public decimal Quantidade { get; set; }

        [FieldConverter(typeof(StringConverter), 3)]
        public string Unidade { get; set; }

        /// <summary>
        /// The unit value passes 4 as the second converter argument, where the other amounts pass
        /// 2.
        /// </summary>
        [FieldConverter(typeof(DecimalConverter), 17, 4)]
        public decimal ValorUnitario { get; set; }
        
        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorTotalItem { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorDescontoItem { get; set; }

        [FieldConverter(typeof(StringConverter), 1)]
        public string IndicadorTributacaoIPI { get; set; }

        /// <summary>
        /// Rates pass 5 and 2 to DecimalConverter instead of the 17 used by amounts.
        /// </summary>
        [FieldConverter(typeof(DecimalConverter), 5, 2)]
        public decimal AliquotaIPI { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal BaseCalculoIPI { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorIPI { get; set; }

        [FieldConverter(typeof(StringConverter), 3)]
        public string SituacaoTributariaEstadual { get; set; }


        [FieldConverter(typeof(StringConverter), 1)]
        public string IndicadorTributacaoICMS { get; set; }

        [FieldConverter(typeof(DecimalConverter), 5, 2)]
        public decimal AliquotaICMS { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal BaseCalculoICMSProprio { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorICMSProprio { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal BaseCalculoICMSST { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorICMSST { get; set; }

        [FieldConverter(typeof(StringConverter), 1)]
        public string IndicadorMovimentacaoFisicaMercadoria { get; set; }
        /// <summary>
        /// The last declared property is the last column, so new properties added after it land at
        /// the end of each line.
        /// </summary>
        [FieldConverter(typeof(StringConverter), 2)]
        public string CodSituacaoTributariaIPI { get; set; }

        
        /// <summary>
        /// Runs two nested walks: the outer one over the masters, the inner one with List.ForEach
        /// over each master's items. A master whose item list is null throws before any of its
        /// items are written, and a master with an empty list adds no lines. Every property is
        /// reassigned for each item because one instance is shared across all rows.
        /// </summary>
        public override void Escrever(string nomeArquivo)
        {
            foreach (var mestre in _iN86Apuracao.Arquivos_4_3_1_MestreMercadoriasServicosPJs)
            {
                mestre.Arquivos_4_3_2_ItensMercadoriasServicosPJs.ForEach(item =>
                {
                    this.IndicadorMovimento = item.IndicadorMovimento;
                    this.ModeloDocumento = item.ModeloDocumento;
                    this.SerieSubserie = item.SerieSubserie;
                    this.NumeroDocumento = item.NumeroDocumento;
                    this.DataEmissaoDocumento = item.DataEmissaoDocumento;
                    this.NumeroItem = item.NumeroItem;
                    this.CodMercadoriaServico = item.CodMercadoriaServico;
                    this.DescricaoComplementar = item.DescricaoComplementar;
                    this.CFOP = item.CFOP;
                    this.CodNaturezaOperacao = item.CodNaturezaOperacao;
                    this.ClassificacaoFiscalMercadoria = item.ClassificacaoFiscalMercadoria;
                    this.Quantidade = item.Quantidade;
                    this.Unidade = item.Unidade;
                    this.ValorUnitario = item.ValorUnitario;
                    this.ValorUnitario = item.ValorUnitario;
                    this.ValorTotalItem = item.ValorTotalItem;
                    this.ValorDescontoItem = item.ValorDescontoItem;
                    this.IndicadorTributacaoIPI = item.IndicadorTributacaoIPI;
                    this.AliquotaIPI = item.AliquotaIPI;
                    this.BaseCalculoIPI = item.BaseCalculoIPI;
                    this.ValorIPI = item.ValorIPI;
                    this.SituacaoTributariaEstadual = item.SituacaoTributariaEstadual;
                    this.IndicadorTributacaoICMS = item.IndicadorTributacaoICMS;
                    this.AliquotaICMS = item.AliquotaICMS;
                    this.BaseCalculoICMSProprio = item.BaseCalculoICMSProprio;
                    this.ValorICMSProprio = item.ValorICMSProprio;
                    this.BaseCalculoICMSST = item.BaseCalculoICMSST;
                    this.ValorICMSST = item.ValorICMSST;
                    this.IndicadorMovimentacaoFisicaMercadoria = item.IndicadorMovimentacaoFisicaMercadoria;
                    this.CodSituacaoTributariaIPI = item.CodSituacaoTributariaIPI;
                    // The shared instance is written here, inside the lambda, so each item's
                    // values are emitted before the next item overwrites them.
                    base.EscreverLinha(nomeArquivo, this);
                });
            }
        }
    }
}
