/*
 * Turns the masters and items held by an IN86Apuracao into fixed-width text lines, with one class
 * per record layout. Each class is both the FileHelpers record layout and the writer. Its Escrever
 * walks the matching list on the IN86Apuracao, copies one source entry into its own properties,
 * and appends itself as a line through EscreverLinha from ArquivoIN86. The item classes reach
 * their rows through each master's nested item list, so item lines come out grouped by master, in
 * list order. Column positions come only from the converter widths, because the empty delimiter
 * puts the fields side by side.
 */
using FileHelpers;
using System;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.IN86.Dominio;
using GaldeZa.DI.IN86.Dominio.Registros_4_3_DocumentosFiscais;
using GaldeZa.Tipos;

namespace GaldeZa.DI.IN86.Arquivo.Individual.Registros.Registros_4_3_DocumentosFiscais
{
    /// <summary>
    /// With an empty delimiter, FileHelpers joins the converted fields with nothing between them,
    /// so each converter must return exactly its width or every later column shifts. The widths
    /// given here add up to 5+9+8+3+20+45+17+17+5+17+17 = 163 characters per line.
    /// </summary>
    [DelimitedRecord("")]
    public class RArquivo_4_3_6_ItensNotasFiscaisServicoEmitidasPJ : ArquivoIN86<RArquivo_4_3_6_ItensNotasFiscaisServicoEmitidasPJ>
    {
        /// <summary>
        /// FieldHidden keeps this reference out of the record layout, so FileHelpers neither writes
        /// nor reads it. It is only the source that Escrever walks.
        /// </summary>
        [FieldHidden]
        private readonly IN86Apuracao _iN86Apuracao;

        /// <summary>
        /// Leaves _iN86Apuracao null, so Escrever has to be called on an instance built with the
        /// constructor that takes an IN86Apuracao.
        /// </summary>
        public RArquivo_4_3_6_ItensNotasFiscaisServicoEmitidasPJ()
        { }

        /// <summary>
        /// Only the reference is kept, so entries added to the apuracao lists before Escrever runs
        /// are still written.
        /// </summary>
        public RArquivo_4_3_6_ItensNotasFiscaisServicoEmitidasPJ(IN86Apuracao iN86Apuracao)
        {
            _iN86Apuracao = iN86Apuracao;
        }

        /// <summary>
        /// StringConverter right-aligns the text with leading spaces to 5 characters, so "A1" is
        /// written as three spaces followed by A1.
        /// </summary>
        [FieldConverter(typeof(StringConverter), 5)]  // X(5)
        public string SerieSubserieDoDocumento { get; set; }

        /// <summary>
        /// IntConverter pads with leading zeros, so 123 is written as 000000123.
        /// </summary>
        [FieldConverter(typeof(IntConverter), 9)]  // 9(9)
        public int NumeroDoDocumento { get; set; }

        /// <summary>
        /// DateTimeConverter writes ddMMyyyy in 8 columns. DateTime.MinValue, the default of a date
        /// that was never set, comes out as 8 spaces instead.
        /// </summary>
        [FieldConverter(typeof(DateTimeConverter))]  // 9(8)
        public DateTime DataDeEmissaoDoDocumento { get; set; }

        [FieldConverter(typeof(IntConverter), 3)]  // 9(3)
        public int NumeroDoItem { get; set; }

        [FieldConverter(typeof(StringConverter), 20)]  // X(20)
        public string CodigoDoServico { get; set; }

        [FieldConverter(typeof(StringConverter), 45)]  // X(45)
        public string DescricaoComplementarDoServico { get; set; }

        /// <summary>
        /// This column is 17 positions with 2 implied decimals. DecimalConverter zero-pads the
        /// integer part to 15 digits and rounds to 2 decimals.
        /// </summary>
        [FieldConverter(typeof(DecimalConverter), 17, 2)]  // 9(15)V99
        public decimal ValorDoServico { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]  // 9(15)V99
        public decimal ValorDoDescontoDoServico { get; set; }

        /// <summary>
        /// The rate has only 5 positions, 3 integer and 2 decimal digits. A rate of 1000 or more
        /// makes DecimalConverter throw while the line is being written.
        /// </summary>
        [FieldConverter(typeof(DecimalConverter), 5, 2)]  // 9(3)V99
        public decimal AliquotaDoISS { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]  // 9(15)V99
        public decimal BaseDeCalculoDoISS { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]  // 9(15)V99
        public decimal ValorDoISS { get; set; }

        /// <summary>
        /// Writes one line per item of every master: masters in list order, and each master's items
        /// in their own order. A master with no items adds nothing, and an empty master list makes
        /// no EscreverLinha call.
        /// </summary>
        public override void Escrever(string nomeArquivo)
        {
            foreach (Arquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ mestre in _iN86Apuracao.Arquivos_4_3_5_MestreNotasFiscaisServicoEmitidasPJs)
            {
                // The same instance is reused as the record for every item, and all eleven
                // properties are overwritten before each EscreverLinha. A property left out of
                // this block would carry the previous item's value into the next line.
                mestre.Arquivos_4_3_6_ItensNotasFiscaisServicoEmitidasPJs.ForEach(m =>
                {
                    SerieSubserieDoDocumento = m.SerieSubserieDoDocumento;
                    NumeroDoDocumento = m.NumeroDoDocumento;
                    DataDeEmissaoDoDocumento = m.DataDeEmissaoDoDocumento;
                    NumeroDoItem = m.NumeroDoItem;
                    CodigoDoServico = m.CodigoDoServico;
                    DescricaoComplementarDoServico = m.DescricaoComplementarDoServico;
                    ValorDoServico = m.ValorDoServico;
                    ValorDoDescontoDoServico = m.ValorDoDescontoDoServico;
                    AliquotaDoISS = m.AliquotaDoISS;
                    BaseDeCalculoDoISS = m.BaseDeCalculoDoISS;
                    ValorDoISS = m.ValorDoISS;

                    // Appends the current property values as one line. Later changes to this
                    // instance don't alter lines already written.
                    EscreverLinha(nomeArquivo, this);
                });
            }
        }
    }

    /// <summary>
    /// This is the master layout for the service documents, with widths adding up to
    /// 5+9+8+14+17+17+5+17+17+1 = 110 characters. It reads the same master list that
    /// RArquivo_4_3_6_ItensNotasFiscaisServicoEmitidasPJ walks for its items, so both outputs cover
    /// the same documents.
    /// </summary>
    [DelimitedRecord("")]
    public class RArquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ : ArquivoIN86<RArquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ>
    {
        [FieldHidden]
        private readonly IN86Apuracao _iN86Apuracao;
        
        /// <summary>
        /// Leaves _iN86Apuracao null, so only an instance built with the apuracao can run Escrever.
        /// </summary>
        public RArquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ()
        { }

        public RArquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ(IN86Apuracao iN86Apuracao)
        {
            _iN86Apuracao = iN86Apuracao;
        }

        [FieldConverter(typeof(StringConverter), 5)]  // X(5)
        public string SerieSubserieDoDocumento { get; set; }

        [FieldConverter(typeof(IntConverter), 9)]  // 9(9)
        public int NumeroDoDocumento { get; set; }

        [FieldConverter(typeof(DateTimeConverter))]  // 9(8)
        public DateTime DataDeEmissaoDoDocumento { get; set; }

        [FieldConverter(typeof(StringConverter), 14)]  // X(14)
        public string CodigoDoParticipante { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]  // 9(15)V99
        public decimal ValorTotalDoServico { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]  // 9(15)V99
        public decimal ValorTotalDoDesconto { get; set; }

        /// <summary>
        /// Same 5-position, 2-decimal limit as the ISS rate in the item layout: 1000 or more throws
        /// while writing.
        /// </summary>
        [FieldConverter(typeof(DecimalConverter), 5, 2)]  // 9(3)V99
        public decimal AliquotaDoIRRF { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]  // 9(15)V99
        public decimal BaseDeCalculoDoIRRF { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]  // 9(15)V99
        public decimal ValorDoIRRF { get; set; }

        [FieldConverter(typeof(StringConverter), 1)]  // X(1)
        public string IndicadorDeSituacaoDeCancelamentoDoDocumento { get; set; }

        /// <summary>
        /// Writes one line per master, in list order, with no sorting or grouping. The items of
        /// these masters are written by the 4.3.6 class from each master's nested list.
        /// </summary>
        public override void Escrever(string nomeArquivo)
        {
            // All ten layout properties are reassigned for each master, because this instance is
            // reused as the record for every line.
            foreach (Arquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ entradaTerceiro in _iN86Apuracao.Arquivos_4_3_5_MestreNotasFiscaisServicoEmitidasPJs)
            {
                SerieSubserieDoDocumento = entradaTerceiro.SerieSubserieDoDocumento;
                NumeroDoDocumento = entradaTerceiro.NumeroDoDocumento;
                DataDeEmissaoDoDocumento = entradaTerceiro.DataDeEmissaoDoDocumento;
                CodigoDoParticipante = entradaTerceiro.CodigoDoParticipante;
                ValorTotalDoServico = entradaTerceiro.ValorTotalDoServico;
                ValorTotalDoDesconto = entradaTerceiro.ValorTotalDoDesconto;
                AliquotaDoIRRF = entradaTerceiro.AliquotaDoIRRF;
                BaseDeCalculoDoIRRF = entradaTerceiro.BaseDeCalculoDoIRRF;
                ValorDoIRRF = entradaTerceiro.ValorDoIRRF;
                IndicadorDeSituacaoDeCancelamentoDoDocumento = entradaTerceiro.IndicadorDeSituacaoDeCancelamentoDoDocumento;

                EscreverLinha(nomeArquivo, this);
            }
        }
    }

    /// <summary>
    /// This is the item layout for goods and services entered from third parties. Its converter
    /// widths add up to 315 characters per line.
    /// </summary>
    [DelimitedRecord("")]
    public class RArquivo_4_3_4_ItensMercadoriasServicosEntradasTerceiros : ArquivoIN86<RArquivo_4_3_4_ItensMercadoriasServicosEntradasTerceiros>
    {
        /// <summary>
        /// Hidden from the layout, like the other records' source reference.
        /// </summary>
        [FieldHidden]
        private readonly IN86Apuracao _iN86Apuracao;
        
        /// <summary>
        /// Leaves _iN86Apuracao null, so Escrever needs the other constructor.
        /// </summary>
        public RArquivo_4_3_4_ItensMercadoriasServicosEntradasTerceiros()
        { }

        public RArquivo_4_3_4_ItensMercadoriasServicosEntradasTerceiros(IN86Apuracao iN86Apuracao)
        {
            _iN86Apuracao = iN86Apuracao;
        }

        [FieldConverter(typeof(StringConverter), 2)]  // X(2)
        public string ModeloDocumento { get; set; }

        [FieldConverter(typeof(StringConverter), 5)]  // X(5)
        public string SerieSubserie { get; set; }

        [FieldConverter(typeof(IntConverter), 9)]  // 9(9)
        public int NumeroDocumento { get; set; }

        [FieldConverter(typeof(DateTimeConverter))]  // 9(8)
        public DateTime DataEmissaoDocumento { get; set; }

        [FieldConverter(typeof(StringConverter), 14)]  // X(14)
        public string CodParticipante { get; set; }

        [FieldConverter(typeof(IntConverter), 3)]  // 9(3)
        public int NumeroItem { get; set; }

        [FieldConverter(typeof(StringConverter), 20)]  // X(20)
        public string CodMercadoriaServico { get; set; }

        [FieldConverter(typeof(StringConverter), 45)]  // X(45)
        public string DescricaoComplementar { get; set; }

        [FieldConverter(typeof(StringConverter), 4)]  // X(4)
        public string CFOP { get; set; }

        [FieldConverter(typeof(StringConverter), 6)]  // X(6)
        public string NaturezaOperacao { get; set; }

        [FieldConverter(typeof(StringConverter), 8)]  // X(8)
        public string ClassificacaoFiscalMercadoria { get; set; }

        /// <summary>
        /// Quantity keeps 3 implied decimals, unlike the 2 used by the money columns. A reader has
        /// to divide the 17 digits by 1000, which DecimalConverter.StringToField does from its
        /// scale.
        /// </summary>
        [FieldConverter(typeof(DecimalConverter), 17, 3)]  // 9(14)V9(3)
        public decimal Quantidade { get; set; }

        [FieldConverter(typeof(StringConverter), 3)]  // X(3)
        public string Unidade { get; set; }

        /// <summary>
        /// Unit price keeps 4 implied decimals, so 12.3456 is written in full and a fifth decimal
        /// is rounded by the format pattern.
        /// </summary>
        [FieldConverter(typeof(DecimalConverter), 17, 4)]  // 9(13)V9(4)
        public decimal ValorUnitario { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]  // 9(15)V99
        public decimal ValorTotalItem { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]  // 9(15)V99
        public decimal ValorDescontoItem { get; set; }

        [FieldConverter(typeof(StringConverter), 1)]  // X(1)
        public string IndicadorTributacaoIPI { get; set; }
        
        /// <summary>
        /// Rates in this layout have 3 integer digits and 2 decimals, so any rate of 1000 or more
        /// throws while writing.
        /// </summary>
        [FieldConverter(typeof(DecimalConverter), 5, 2)]  // 9(3)V99
        public decimal AliquotaIPI { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]  // 9(15)V99
        public decimal BaseCalculoIPI { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]  // 9(15)V99
        public decimal ValorIPI { get; set; }

        [FieldConverter(typeof(StringConverter), 3)]  // X(3)
        public string SituacaoTributariaEstadual { get; set; }

        [FieldConverter(typeof(StringConverter), 1)]  // X(1)
        public string IndicadorTributacaoICMS { get; set; }

        [FieldConverter(typeof(DecimalConverter), 5, 2)]  // 9(3)V99
        public decimal AliquotaICMS { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]  // 9(15)V99
        public decimal BaseCalculoICMSProprio { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]  // 9(15)V99
        public decimal ValorICMSProprio { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]  // 9(15)V99
        public decimal BaseCalculoICMSST { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]  // 9(15)V99
        public decimal ValorICMSST { get; set; }

        [FieldConverter(typeof(StringConverter), 1)]  // X(1)
        public string IndicadorMovimentacaoFisicaMercadoria { get; set; }

        [FieldConverter(typeof(StringConverter), 2)]  // X(2)
        public string CodSituacaoTributariaIPI { get; set; }

        /// <summary>
        /// Follows the same walk as the 4.3.6 class: masters from Arquivos_4_3_3 in order, then
        /// each master's item list. Masters with no items write nothing.
        /// </summary>
        public override void Escrever(string nomeArquivo)
        {
            foreach (Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros iN86ApuracaoArquivoMestre in _iN86Apuracao.Arquivos_4_3_3_MestreMercadoriasServicosEntradasTerceiros)
            {
                // All 29 properties are set for each item, because this instance is the reused
                // record. A property dropped here would repeat the previous item's value.
                iN86ApuracaoArquivoMestre.Arquivos_4_3_4_ItensMercadoriasServicosEntradasTerceiros.ForEach(item =>
                {
                    ModeloDocumento = item.ModeloDocumento;
                    SerieSubserie = item.SerieSubserie;
                    NumeroDocumento = item.NumeroDocumento;
                    DataEmissaoDocumento = item.DataEmissaoDocumento;
                    CodParticipante = item.CodParticipante;
                    NumeroItem = item.NumeroItem;
                    CodMercadoriaServico = item.CodMercadoriaServico;
                    DescricaoComplementar = item.DescricaoComplementar;
                    CFOP = item.CFOP;
                    NaturezaOperacao = item.NaturezaOperacao;
                    // NoSimbols is applied to this column alone before it reaches its 8-position
                    // StringConverter. The other text columns are copied as they are.
                    ClassificacaoFiscalMercadoria = item.ClassificacaoFiscalMercadoria.NoSimbols();
                    Quantidade = item.Quantidade;
                    Unidade = item.Unidade;
                    ValorUnitario = item.ValorUnitario;
                    ValorTotalItem = item.ValorTotalItem;
                    ValorDescontoItem = item.ValorDescontoItem;
                    IndicadorTributacaoIPI = item.IndicadorTributacaoIPI;
                    AliquotaIPI = item.AliquotaIPI;
                    BaseCalculoIPI = item.BaseCalculoIPI;
                    ValorIPI = item.ValorIPI;
                    SituacaoTributariaEstadual = item.SituacaoTributariaEstadual;
                    IndicadorTributacaoICMS = item.IndicadorTributacaoICMS;
                    AliquotaICMS = item.AliquotaICMS;
                    BaseCalculoICMSProprio = item.BaseCalculoICMSProprio;
                    ValorICMSProprio = item.ValorICMSProprio;
                    BaseCalculoICMSST = item.BaseCalculoICMSST;
                    ValorICMSST = item.ValorICMSST;
                    // Set to the literal S for every item instead of being copied from the source
                    // item.
                    IndicadorMovimentacaoFisicaMercadoria = "S";
                    CodSituacaoTributariaIPI = item.CodSituacaoTributariaIPI;

                    // Each call appends one 315-character record for the current item.
                    EscreverLinha(nomeArquivo, this);
                });
            }
        }
    }

    /// <summary>
    /// This is the master layout for goods and services entered from third parties. Its widths add
    /// up to 330 characters, and its list is the parent of the items written by the 4.3.4 class.
    /// </summary>
    [DelimitedRecord("")]
    public class RArquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros : ArquivoIN86<RArquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros>
    {
        /// <summary>
        /// Hidden from the layout, so only the declared properties form the line.
        /// </summary>
        [FieldHidden]
        private readonly IN86Apuracao _iN86Apuracao;

        /// <summary>
        /// Leaves _iN86Apuracao null, so Escrever needs the other constructor.
        /// </summary>
        public RArquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros()
        { }

        public RArquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros(IN86Apuracao iN86Apuracao)
        {
            _iN86Apuracao = iN86Apuracao;
        }

        [FieldConverter(typeof(StringConverter), 2)]  // X(2)
        public string ModeloDocumento { get; set; }

        [FieldConverter(typeof(StringConverter), 5)]  // X(5)
        public string SerieSubserie { get; set; }

        [FieldConverter(typeof(IntConverter), 9)]  // 9(9)
        public int NumeroDocumento { get; set; }

        [FieldConverter(typeof(DateTimeConverter))]  // 9(8)
        public DateTime DataEmissaoDocumento { get; set; }

        [FieldConverter(typeof(StringConverter), 14)]  // X(14)
        public string CodParticipante { get; set; }

        [FieldConverter(typeof(DateTimeConverter))]  // 9(8)
        public DateTime DataEntrada { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]  // 9(15)V99
        public decimal ValorTotalMercadorias { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]  // 9(15)V99
        public decimal ValorTotalDesconto { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]  // 9(15)V99
        public decimal ValorFrete { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]  // 9(15)V99
        public decimal ValorSeguro { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]  // 9(15)V99
        public decimal ValorOutrasDespesas { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]  // 9(15)V99
        public decimal ValorTotalIPI { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]  // 9(15)V99
        public decimal ValorTotalICMSST { get; set; }

        [FieldConverter(typeof(DecimalConverter), 17, 2)]  // 9(15)V99
        public decimal ValorTotalNotaFiscal { get; set; }

        [FieldConverter(typeof(StringConverter), 14)]  // X(14)
        public string IESubstitutoTributario { get; set; }

        [FieldConverter(typeof(StringConverter), 1)]  // X(1)
        public string TipoFatura { get; set; }

        [FieldConverter(typeof(StringConverter), 45)]  // X(45)
        public string Observacao { get; set; }

        [FieldConverter(typeof(StringConverter), 50)]  // X(50)
        public string ADE { get; set; }

        [FieldConverter(typeof(StringConverter), 2)]  // X(2)
        public string ModeloDocReferenciado { get; set; }

        [FieldConverter(typeof(StringConverter), 5)]  // X(5)
        public string SerieSubserieDocReferenciado { get; set; }

        /// <summary>
        /// When a master has no referenced document and this number is 0, IntConverter writes
        /// 000000000, not blanks.
        /// </summary>
        [FieldConverter(typeof(IntConverter), 9)]  // 9(9)
        public int NumeroDocReferenciado { get; set; }

        /// <summary>
        /// This is the only nullable date. A null value is written as 8 spaces, the same as
        /// DateTime.MinValue, but a blank column read back gives DateTime.MinValue, not null.
        /// </summary>
        [FieldConverter(typeof(DateTimeConverter))]  // 9(8)
        public DateTime? DataEmissaoDocReferenciado { get; set; }

        [FieldConverter(typeof(StringConverter), 14)]  // X(14)
        public string CodParticipanteDocReferenciado { get; set; }

        /// <summary>
        /// Writes one line per master, in list order. The matching item lines are written
        /// separately by the 4.3.4 class from each master's nested list.
        /// </summary>
        public override void Escrever(string nomeArquivo)
        {
            // All 23 properties are overwritten for each master, because the instance is reused as
            // the record for every line.
            foreach (Arquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros entradaTerceiro in _iN86Apuracao.Arquivos_4_3_3_MestreMercadoriasServicosEntradasTerceiros)
            {
                ModeloDocumento = entradaTerceiro.ModeloDocumento;
                SerieSubserie = entradaTerceiro.SerieSubserie;
                NumeroDocumento = entradaTerceiro.NumeroDocumento;
                DataEmissaoDocumento = entradaTerceiro.DataEmissaoDocumento;
                CodParticipante = entradaTerceiro.CodParticipante;
                DataEntrada = entradaTerceiro.DataEntrada;
                // Some source members are named differently from the layout columns, such as
                // ValorMercadoriasTotal, ValorDescontoTotal and ValorICMSSTTotal. These
                // assignments are the only mapping between the two.
                ValorTotalMercadorias = entradaTerceiro.ValorMercadoriasTotal;
                ValorTotalDesconto = entradaTerceiro.ValorDescontoTotal;
                ValorFrete = entradaTerceiro.ValorFrete;
                ValorSeguro = entradaTerceiro.ValorSeguro;
                ValorOutrasDespesas = entradaTerceiro.ValorOutrasDespesas;
                ValorTotalIPI = entradaTerceiro.ValorTotalIPI;
                ValorTotalICMSST = entradaTerceiro.ValorICMSSTTotal;
                ValorTotalNotaFiscal = entradaTerceiro.ValorTotalNotaFiscal;
                IESubstitutoTributario = entradaTerceiro.IESubstitutoTributario;
                TipoFatura = entradaTerceiro.TipoFatura;
                Observacao = entradaTerceiro.Observacao;
                ADE = entradaTerceiro.ADE;
                ModeloDocReferenciado = entradaTerceiro.ModeloDocReferenciado;
                SerieSubserieDocReferenciado = entradaTerceiro.SerieSubserieDocReferenciado;
                NumeroDocReferenciado = entradaTerceiro.NumeroDocReferenciado;
                DataEmissaoDocReferenciado = entradaTerceiro.DataEmissaoDocReferenciado;
                CodParticipanteDocReferenciado = entradaTerceiro.CodParticipanteDocReferenciado;

                EscreverLinha(nomeArquivo, this);
            }
        }
    }
}
