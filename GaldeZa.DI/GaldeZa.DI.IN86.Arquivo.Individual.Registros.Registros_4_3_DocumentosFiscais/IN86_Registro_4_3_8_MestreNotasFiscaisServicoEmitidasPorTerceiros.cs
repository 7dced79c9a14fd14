/*
 * Writes the master rows of register 4.3.8, one delimited line per service invoice in the
 * apuração's 4.3.8 collection. This instance serves as both the FileHelpers layout and a reusable
 * row buffer for the inherited EscreverLinha. It has only nine columns, with no movement indicator
 * or document model. The 4.3.9 item register walks the same collection for its own lines.
 */
using System;
using FileHelpers;
using GaldeZa.DI.IN86.Arquivo.Wrappers;
using GaldeZa.DI.IN86.Dominio;

namespace GaldeZa.DI.IN86.Arquivo.Individual.Registros.Registros_4_3_DocumentosFiscais
{

    [DelimitedRecord(_chrDelimitadorColuna)]
    public class RArquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros : ArquivoIN86<RArquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros>
    {
        /// <summary>
        /// Hidden from the layout. Escrever reads this field first, so the instance needs the
        /// constructor that sets it.
        /// </summary>
        [FieldHidden]
        readonly IN86Apuracao _iN86Apuracao;

        public RArquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros()
        {
        }

        public RArquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros(IN86Apuracao iN86Apuracao)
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

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorTotalDoServico { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorTotalDoDesconto { get; set; }

        /// <summary>
        /// The IRRF rate passes 5 and 2 to DecimalConverter, unlike the 17 and 2 used by the
        /// amounts.
        /// </summary>
        [FieldConverter(typeof(DecimalConverter), 5, 2)]
        public decimal AliquotaDoIRRF { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal BaseDeCalculoDoIRRF { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]
        public decimal ValorDoIRRF { get; set; }

        /// <summary>
        /// Writes one line per element, in collection order. All nine properties are reassigned on
        /// each pass, so no value carries over from the previous invoice.
        /// </summary>
        public override void Escrever(string nomeArquivo)
        {
            foreach (var item in _iN86Apuracao.Arquivos_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros)
            {
                this.SerieSubserieDoDocumento = item.SerieSubserieDoDocumento;
                this.NumeroDoDocumento = item.NumeroDoDocumento;
                this.DataDeEmissaoDoDocumento = item.DataDeEmissaoDoDocumento;
                this.CodigoDoParticipante = item.CodigoDoParticipante;
                this.ValorTotalDoServico = item.ValorTotalDoServico;
                this.ValorTotalDoDesconto = item.ValorTotalDoDesconto;
                this.AliquotaDoIRRF = item.AliquotaDoIRRF;
                this.BaseDeCalculoDoIRRF = item.BaseDeCalculoDoIRRF;
                this.ValorDoIRRF = item.ValorDoIRRF;
                
                base.EscreverLinha(nomeArquivo, this);
            }
        }
    }
}
