/*
 * Writes the item rows of register 4.3.9. It walks every master in the apuração's 4.3.8 collection
 * and, inside each, that master's item list, emitting one delimited line per item through the
 * inherited EscreverLinha. The instance is both the FileHelpers layout and the row buffer,
 * refilled for each item. Output is grouped by master in master order, and each line repeats the
 * document key read from the item itself.
 */
using System;
using FileHelpers;
using GaldeZa.DI.IN86.Arquivo.Wrappers;
using GaldeZa.DI.IN86.Dominio;

namespace GaldeZa.DI.IN86.Arquivo.Individual.Registros.Registros_4_3_DocumentosFiscais
{
    [DelimitedRecord(_chrDelimitadorColuna)]
    public class RArquivo_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros : ArquivoIN86<RArquivo_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros>
    {
        /// <summary>
        /// FieldHidden keeps this from becoming a column. Only the constructor taking IN86Apuracao
        /// sets it, and Escrever needs it set.
        /// </summary>
        [FieldHidden]
        readonly IN86Apuracao _iN86Apuracao;

        public RArquivo_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros()
        {
        }

        public RArquivo_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros(IN86Apuracao iN86Apuracao)
        {
            _iN86Apuracao = iN86Apuracao;
        }

        [FieldConverter(typeof(StringConverter), 5)]
        public string SerieSubserieDoDocumento { get; set; }

        [FieldConverter(typeof(IntConverter), 9)]
        public int NumeroDoDocumento { get; set; }

        [FieldConverter(typeof(DateTimeConverter))]
        public DateTime DataDeEmissaoDoDocumento { get; set; }

        [FieldConverter(typeof(StringConverter), 14)]
        public string CodigoDoParticipante { get; set; }

        /// <summary>
        /// Item columns begin here. The four above repeat the invoice key on every item line.
        /// </summary>
        [FieldConverter(typeof(IntConverter), 3)]
        public int NumeroDoItem { get; set; }

        [FieldConverter(typeof(StringConverter), 20)]
        public string CodigoDoServico { get; set; }

        [FieldConverter(typeof(StringConverter), 45)]
        public string DescricaoComplementarDoServico  { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorDoServico { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorDoDescontoDoServico { get; set; }

        /// <summary>
        /// The ISS rate uses 5 and 2 as converter arguments, while the amounts use 17 and 2.
        /// </summary>
        [FieldConverter(typeof(DecimalConverter), 5, 2)]
        public decimal AliquotaDoISS { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal BaseDeCalculoDoISS { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorDoISS { get; set; }


        /// <summary>
        /// Because List.ForEach runs over each master's items, a null item list throws and an empty
        /// one adds no lines. All twelve properties are reassigned per item, since one object
        /// carries every row and is written inside the lambda before the next item overwrites it.
        /// </summary>
        public override void Escrever(string nomeArquivo)
        {
            foreach (var mestre in _iN86Apuracao.Arquivos_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros)
            {
                mestre.Arquivos_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros.ForEach(item =>
                {
                    this.SerieSubserieDoDocumento = item.SerieSubserieDoDocumento;
                    this.NumeroDoDocumento = item.NumeroDoDocumento;
                    this.DataDeEmissaoDoDocumento = item.DataDeEmissaoDoDocumento;
                    this.CodigoDoParticipante = item.CodigoDoParticipante;
                    this.NumeroDoItem = item.NumeroDoItem;
                    this.CodigoDoServico = item.CodigoDoServico;
                    this.DescricaoComplementarDoServico = item.DescricaoComplementarDoServico;
                    this.ValorDoServico = item.ValorDoServico;
                    this.ValorDoDescontoDoServico = item.ValorDoDescontoDoServico;
                    this.AliquotaDoISS = item.AliquotaDoISS;
                    this.BaseDeCalculoDoISS = item.BaseDeCalculoDoISS;
                    this.ValorDoISS = item.ValorDoISS;
                    base.EscreverLinha(nomeArquivo, this);
                });
            }
        }
    }
}
