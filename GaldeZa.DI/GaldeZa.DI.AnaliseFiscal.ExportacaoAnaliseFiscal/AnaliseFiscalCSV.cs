/*
 * Defines the semicolon-separated row layout that a FileHelpers engine uses to write or read
 * fiscal-analysis lines. Each instance is one line, and each public property is one column.
 * FileHelpers places the properties in the order they are declared, so the declaration order in
 * this class is the file format. The class has no logic of its own. Text and integer columns use
 * FileHelpers' default conversion, the one enum column uses its enum handling, and every decimal
 * column uses the FormatadorValorDecimal converter, so number formatting is decided in that
 * converter and not here.
 */
using FileHelpers;
using GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais;

namespace GaldeZa.DI.AnaliseFiscal.ExportacaoAnaliseFiscal
{
    /// <summary>
    /// The delimiter is a single semicolon, and no property carries a quoting attribute, so every
    /// value is emitted as it stands. A text value that contains ';' would be seen as two columns
    /// and shift every later column by one, so text columns must not contain the delimiter.
    /// IgnoreFirst makes the engine skip the first line when reading, treating it as a header. A
    /// file that starts directly with data therefore loses its first record when read.
    /// </summary>
    [DelimitedRecord(";")]
    [IgnoreFirst]
    public class AnaliseFiscalCSV
    {
        /// <summary>
        /// This is the first column and the only enum-typed one. It is converted by FileHelpers'
        /// built-in enum handling, not by FormatadorValorDecimal. On read, text that matches no
        /// member of IndicadorOperacaoEnum cannot be converted.
        /// </summary>
        public IndicadorOperacaoEnum IndicadorOperacao { get; set; }

        /// <summary>
        /// Plain int columns like this one have no converter attribute, so FileHelpers' default
        /// integer conversion applies. They are not nullable, so a row whose value was never set
        /// writes 0.
        /// </summary>
        public int ObjType { get; set; }

        /// <summary>
        /// Text columns are carried as raw strings, with no trimming, padding or validation in this
        /// class. What the filling code assigns is exactly what lands between the delimiters.
        /// </summary>
        public string Processo { get; set; }

        /// <summary>
        /// Emissao, and the columns named as dates further down (DocDate, DataCriacao,
        /// DataEntradaSaida, DocDueDate), are strings. No date parsing or formatting happens here,
        /// so the text format of these columns is whatever the code filling the row produced. On
        /// read, they come back as that same text.
        /// </summary>
        public string Emissao { get; set; }

        /// <summary>
        /// DocEntry and DocNum are two separate integer columns in this order. Swapping the two
        /// declarations would swap their positions in the file without any compile error.
        /// </summary>
        public int DocEntry { get; set; }

        public int DocNum { get; set; }

        /// <summary>
        /// SeriesStr and SerialNfse are kept as text, so any leading zeros or letters in them
        /// survive unchanged.
        /// </summary>
        public string SeriesStr { get; set; }

        public string SerialNfse { get; set; }

        /// <summary>
        /// Entidade and EntidadeOrigem are integers, but the free-text Observacoes column sits
        /// between them. Grouping related properties together would move Observacoes and change the
        /// file layout.
        /// </summary>
        public int Entidade { get; set; }

        /// <summary>
        /// Observacoes is free text, so it is the column most likely to need the no-semicolon rule
        /// described at the top of the class.
        /// </summary>
        public string Observacoes { get; set; }

        public int EntidadeOrigem { get; set; }

        /// <summary>
        /// RazaoSocialEntidade through MunicipioEntidade form a run of seven text columns
        /// describing the entity, all passed through unchanged.
        /// </summary>
        public string RazaoSocialEntidade { get; set; }

        public string CNPJEntidade { get; set; }

        public string IEEntidade { get; set; }

        public string IMEntidade { get; set; }

        public string UFEntidade { get; set; }

        public string MunicipioEntidade { get; set; }

        /// <summary>
        /// Model is a single text column placed ahead of the group of columns named as dates.
        /// </summary>
        public string Model { get; set; }

        public string DocDate { get; set; }

        public string DataCriacao { get; set; }

        public string DataEntradaSaida { get; set; }

        public string DocDueDate { get; set; }

        /// <summary>
        /// CardCode through InscrEstadual are text columns. Cnpj and CPF are strings, so separators
        /// or leading zeros written into them are kept exactly.
        /// </summary>
        public string CardCode { get; set; }

        public string CardName { get; set; }

        public string GrupoPN { get; set; }

        public string Cnpj { get; set; }

        public string CPF { get; set; }

        public string InscrEstadual { get; set; }

        /// <summary>
        /// This is the first decimal column. Like every decimal property in the class, it is
        /// formatted and parsed by FormatadorValorDecimal, so the decimal separator, precision and
        /// the text written for zero are all decided by that converter. Changing the converter
        /// changes every numeric column in the file at once.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorAbatimento { get; set; }

        /// <summary>
        /// Estado, CodIBGE and Municipio are text columns, so a code in CodIBGE is kept with its
        /// exact digits.
        /// </summary>
        public string Estado { get; set; }

        public string CodIBGE { get; set; }

        public string Municipio { get; set; }

        /// <summary>
        /// Situacao and SituacaoNome are adjacent text columns in the order code, then name.
        /// </summary>
        public string Situacao { get; set; }

        public string SituacaoNome { get; set; }

        /// <summary>
        /// CstICMS is text and comes before the product columns. It sits well apart from the ICMS
        /// value columns, because positions follow declaration order and not any grouping by name.
        /// </summary>
        public string CstICMS { get; set; }

        public string ItemCode { get; set; }

        public string ItemName { get; set; }

        /// <summary>
        /// GrupoItem, NCM and CFOP are text, so codes keep any leading zeros or dots exactly as
        /// assigned.
        /// </summary>
        public string GrupoItem { get; set; }

        public string NCM { get; set; }

        public string CFOP { get; set; }

        /// <summary>
        /// Qtd goes through the same decimal converter as the monetary columns. A quantity is
        /// therefore written in the same numeric format as a value.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal Qtd { get; set; }

        /// <summary>
        /// Utilizacao (an int) and UtilizacaoD (a string) are two separate adjacent columns, even
        /// though no blank line separates them. DescricaoUtilizacao follows as a third column.
        /// </summary>
        public int Utilizacao { get; set; }
        public string UtilizacaoD { get; set; }

        public string DescricaoUtilizacao { get; set; }

        public string UFPrestacao { get; set; }

        public string MunicipioPrestacao { get; set; }

        /// <summary>
        /// ValorMercadoria and ValorContabil are independent columns. The class computes no total
        /// and checks no relation between them.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorMercadoria { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorContabil { get; set; }

        /// <summary>
        /// Gratuito is text, not bool, so the exact flag text assigned is what appears in the file.
        /// </summary>
        public string Gratuito { get; set; }

        /// <summary>
        /// From here the tax columns mostly come as Base, Aliq and Valor groups sharing a suffix.
        /// The class only carries the assigned numbers. It never derives the Valor from the Base
        /// and Aliq, and never checks that they agree.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseICMS { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqICMS { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorICMS { get; set; }

        /// <summary>
        /// ValorICMSIsentas and ValorICMSOutras are two columns with no Base or Aliq of their own,
        /// even though they are declared with no blank line between them.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorICMSIsentas { get; set; }
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorICMSOutras { get; set; }

        /// <summary>
        /// In this group AdRemICMS sits between the Base and the Aliq, so the order is Base, AdRem,
        /// Aliq, Valor. A consumer reading by position must not assume that every group is a
        /// contiguous Base, Aliq, Valor triple.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseICMSDestacado { get; set; }
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AdRemICMS { get; set; }
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqICMSDestacado { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorICMSDestacado { get; set; }

        /// <summary>
        /// Property bodies split over several lines behave exactly like the single-line ones. Line
        /// layout has no effect on column order or conversion.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseFCPICMS {
            get;
            set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqFCPICMS {
            get;
            set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorFCPICMS {
            get;
            set;
        }

        /// <summary>
        /// The Protege and Presumido groups follow the plain Base, Aliq, Valor order.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseICMSProtege { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqICMSProtege { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorICMSProtege { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseICMSPresumido { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqICMSPresumido { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorICMSPresumido { get; set; }

        /// <summary>
        /// CstIPI is text and directly precedes its six IPI value columns. The Isentas, Outras and
        /// Destacado values appear without their own Base or Aliq.
        /// </summary>
        public string CstIPI { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseIPI { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqIPI { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorIPI { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorIPIIsentas { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorIPIOutras { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorIPIDestacado { get; set; }

        /// <summary>
        /// The Iss group is a plain triple. The ISSRF triple and ValorIssIsentas follow before the
        /// ICMS St block begins.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseIss { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqIss { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorIss { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseISSRF { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqISSRF { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorISSRF { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorIssIsentas { get; set; }

        /// <summary>
        /// As in the earlier ICMS group, AdRemICMSRetencao sits between the Base and the Aliq of
        /// the St group.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseICMSSt { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AdRemICMSRetencao { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqICMSSt { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorICMSSt { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseICMSStDestacado { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqICMSStDestacado { get; set; }

        /// <summary>
        /// The case differs between ValorICMSSTDestacado and BaseICMSStDestacado. This does not
        /// affect placement, which depends only on declaration position. The difference matters
        /// only to code that refers to the properties by name.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorICMSSTDestacado { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseICMSStRetido { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqICMSStRetido { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorICMSSTRetido { get; set; }

        /// <summary>
        /// ValorICMSSubstituido is a single value with no Base or Aliq column, followed by the
        /// three FCP St columns.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorICMSSubstituido { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseFCPICMSSt {
            get;
            set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqFCPICMSSt {
            get;
            set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorFCPICMSSt {
            get;
            set;
        }

        /// <summary>
        /// CstPis is a text column that directly precedes its Base, Aliq, Valor triple. CstCOFINS
        /// below repeats the same four-column pattern.
        /// </summary>
        public string CstPis { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BasePIS { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqPIS { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorPIS { get; set; }

        public string CstCOFINS { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseCOFINS { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqCOFINS { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorCOFINS { get; set; }


        /// <summary>
        /// These four values stand alone, with no matching Base or Aliq columns, and are each
        /// converted independently.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorBaseBCUFD { get; set; }


        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorIcmsPartilhaICUFR { get; set; }


        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorIcmsICUFD { get; set; }


        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorIcmsPobrezaFCUFD { get; set; }

        /// <summary>
        /// ChaveNfe and ChaveAutenticacao are strings. A long digit sequence is therefore written
        /// exactly, with its length and leading zeros, which a numeric type would not keep.
        /// </summary>
        public string ChaveNfe { get; set; }

        public string ChaveAutenticacao { get; set; }

        /// <summary>
        /// ValorFrete through ValorDescontoLinha are separate monetary columns. ValorDesconto and
        /// ValorDescontoLinha are distinct columns, and neither is derived from the other here.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorFrete { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorSeguro { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorDesconto { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorDescontoLinha { get; set; }

        /// <summary>
        /// PorcentagemDesconto uses the same converter as the monetary values, so it gets no
        /// scaling of its own. Whatever number is assigned is written in the shared decimal format.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal PorcentagemDesconto { get; set; }


        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorOutrasDA { get; set; }


        /// <summary>
        /// ValorICMSDif is a standalone column, separate from ValorICMSDiferido declared much
        /// later. The two occupy different positions.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorICMSDif { get; set; }


        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseICMSAdicionalFCP { get; set; }


        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqICMSAdicionalFCP { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorICMSAdicionalFCP { get; set; }

        /// <summary>
        /// The OutraUF group is a plain triple, followed by three text columns and one integer
        /// column.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseICMSOutraUF {
            get;
            set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqICMSOutraUF { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorICMSOutraUF { get; set; }

        public string BensIntermediarios { get; set; }

        /// <summary>
        /// MovimentoFisico is an int, not a bool or text flag, so it writes 0 when never assigned.
        /// </summary>
        public int MovimentoFisico { get; set; }

        public string NaoTributarContribuicoesNaoRealizadas { get; set; }

        /// <summary>
        /// UFOrigemIbge and UFDestinoIbge are text, so the codes keep their exact digits.
        /// </summary>
        public string UFOrigemIbge { get; set; }

        public string UFDestinoIbge { get; set; }

        public string ThirdParty { get; set; }

        public string CodigoInfAdicional { get; set; }

        public string Deposito { get; set; }


        /// <summary>
        /// InvQty is a second quantity column, separate from Qtd near the top. Both go through the
        /// decimal converter.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal InvQty { get; set; }

        /// <summary>
        /// The PISRF, COFINSRF, IRRF and CSLLRF groups are each declared in the order Base, Valor,
        /// Aliq, unlike the Base, Aliq, Valor order used elsewhere. When mapping these columns by
        /// index, the middle one is the value.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BasePISRF { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorPISRF { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqPISRF { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseCOFINSRF { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorCOFINSRF { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqCOFINSRF { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseIRRF { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorIRRF { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqIRRF { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseCSLLRF { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorCSLLRF { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqCSLLRF { get; set; }

        /// <summary>
        /// The INSSRF group goes back to the Base, Aliq, Valor order.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseINSSRF { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqINSSRF { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorINSSRF { get; set; }

        /// <summary>
        /// OrgaoPublico through NumeroFiscalEletronico are seven consecutive text columns.
        /// </summary>
        public string OrgaoPublico { get; set; }

        public string AccountCode { get; set; }

        public string AccountName { get; set; }

        public string DimensaoFiscal { get; set; }

        public string DimensaoFiscalDescricao { get; set; }

        public string SistemaOrigem { get; set; }

        public string NumeroFiscalEletronico { get; set; }

        /// <summary>
        /// ValorFUNRURALRF stands alone. It is followed by the retained GILRAT, SENAR and CSRF
        /// triples in Base, Aliq, Valor order.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorFUNRURALRF { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseGILRATRetido { get; set; }


        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqGILRATRetido { get; set; }


        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorGILRATRetido { get; set; }


        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseSENARRetido { get; set; }


        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqSENARRetido { get; set; }


        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorSENARRetido { get; set; }


        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseCSRF { get; set; }


        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqCSRF { get; set; }


        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorCSRF { get; set; }


        /// <summary>
        /// The Fethab and IAGRO triples are followed by their Retido counterparts. Each is a
        /// separate group of three columns.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseFethab { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqFethab { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorFethab { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseIAGRO { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqIAGRO { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorIAGRO { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseFETHABRetido { get; set; }
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqFETHABRetido { get; set; }
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorFETHABRetido { get; set; }
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseIAGRORetido { get; set; }
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqIAGRORetido { get; set; }
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorIAGRORetido { get; set; }

        /// <summary>
        /// ObservacaoComplementar and ObservacaoLancamentoFiscal are free text and are subject to
        /// the same no-delimiter rule as Observacoes.
        /// </summary>
        public string ObservacaoComplementar { get; set; }

        public string ObservacaoLancamentoFiscal { get; set; }

        /// <summary>
        /// Five code-and-name pairs follow. The first has no numeric suffix, and the next four are
        /// suffixed 2 to 5. Each pair is code first, then name.
        /// </summary>
        public string OcrCode { get; set; }

        public string OcrCodeName { get; set; }

        public string OcrCode2 { get; set; }

        public string OcrCodeName2 { get; set; }

        public string OcrCode3 { get; set; }

        public string OcrCodeName3 { get; set; }

        public string OcrCode4 { get; set; }

        public string OcrCodeName4 { get; set; }

        public string OcrCode5 { get; set; }

        public string OcrCodeName5 { get; set; }

        /// <summary>
        /// The StAnt and Ant groups are plain Base, Aliq, Valor triples placed after the OcrCode
        /// pairs.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseICMSStAnt { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqICMSStAnt { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorICMSStAnt { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseICMSAnt { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqICMSAnt { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorICMSAnt { get; set; }

        /// <summary>
        /// Participacao and UnidadeDeMedidaDaApuracaoFiscal are text columns placed between two
        /// groups of tax triples.
        /// </summary>
        public string Participacao { get; set; }

        public string UnidadeDeMedidaDaApuracaoFiscal { get; set; }

        /// <summary>
        /// The Inss, Gilrat and Senar triples are separate columns from the retained GILRAT and
        /// SENAR triples declared earlier. Similar names do not merge columns.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseInss { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqInss { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorInss { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseGilrat { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqGilrat { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorGilrat { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseSenar { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqSenar { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorSenar { get; set; }

        /// <summary>
        /// IndicadorIE is a string, unlike the enum IndicadorOperacao. No enum conversion applies
        /// here, and any text is accepted.
        /// </summary>
        public string IndicadorIE { get; set; }

        public string IndicadorIENome { get; set; }

        public string IndicadorDeNatureza { get; set; }

        /// <summary>
        /// TaxCode, EXTIPI and CodigoCest are text columns copied unchanged.
        /// </summary>
        public string TaxCode { get; set; }

        public string EXTIPI { get; set; }

        public string CodigoCest { get; set; }

        public string Pais {
            get; set;
        }

        /// <summary>
        /// NumAtCard and CodigoServicoFederal are text and sit between Pais and the II triple.
        /// </summary>
        public string NumAtCard { get; set; }

        public string CodigoServicoFederal {
            get;
            set;
        }

        /// <summary>
        /// The II group is a plain triple.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseII { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqII { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorII { get; set; }

        /// <summary>
        /// FUST is declared in the order Valor, Base, Aliq. FUNTTEL uses the order Valor, Base, and
        /// then Aliq after a gap. A reader that maps these columns by index must follow this order.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorFUST { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseFUST { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqFUST { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorFUNTTEL {
            get;
            set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseFUNTTEL {
            get;
            set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqFUNTTEL { get; set; }

        /// <summary>
        /// The four Emissao columns, including the lower-case pSTEmissao, are converted like any
        /// other decimal. The case of a property name has no effect on its column position.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseICMSSTEmissao { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal pSTEmissao { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ICMSSTRetEmissao { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ICMSSubSTEmissao { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseFUNDAP { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqFUNDAP { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorFUNDAP { get; set; }

        /// <summary>
        /// Two triples follow: Efetivo, then EfetivoEmissao.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseICMSEfetivo { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqICMSEfetivo { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorICMSEfetivo { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseICMSEfetivoEmissao { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqICMSEfetivoEmissao { get; set; }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorICMSEfetivoEmissao { get; set; }

        /// <summary>
        /// ValorICMSDiferido is a single column with no Base or Aliq.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorICMSDiferido { get; set; }

        /// <summary>
        /// TipoServReinf through NroInscRuralReinf are nine consecutive text columns.
        /// </summary>
        public string TipoServReinf {
            get; set;
        }

        public string CodNatRendItem
        {
            get; set;
        }

        public string CodNatRend
        {
            get; set;
        }

        public string TipoObraReinf
        {
            get; set;
        }

        public string CodigoObra
        {
            get; set;
        }

        public string TipoRepasseReinf
        {
            get; set;
        }

        public string IndComReinf
        {
            get; set;
        }
        public string IndAquisReinf
        {
            get; set;
        }
        public string NroInscRuralReinf
        {
            get; set;
        }

        /// <summary>
        /// TipoCTe through TipoDocArrecadacaoNome are text columns. MunUfOrigem and MunUfDestino
        /// are separate from UFOrigemIbge and UFDestinoIbge declared earlier.
        /// </summary>
        public string TipoCTe {
            get;set;
        }

        public string MunUfOrigem {
            get;
            set;
        }

        public string MunUfDestino {
            get;
            set;
        }

        public string NumDocArrecadacaoEstadual {
            get;set;
        }

        public string TipoDocArrecadacaoNome {
            get;
            set;
        }

        public string SimplesNacionalDescricao { get; set; }

        /// <summary>
        /// IVAST is a single decimal column and goes through the shared converter.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal IVAST { get; set; }

        public string Projeto { get; set; }

        /// <summary>
        /// IndCreditoEst, TipoLigacao and CodGrupoTensao are ints. Each writes 0 when never
        /// assigned.
        /// </summary>
        public int IndCreditoEst { get; set; }

        public int TipoLigacao { get; set; }

        public int CodGrupoTensao { get; set; }

        public string CodigoNaturezaDaReceita { get; set; }

        /// <summary>
        /// BplId is an int, and the five Bpl columns after it are text. Together they form a
        /// contiguous run of six columns.
        /// </summary>
        public int BplId {
            get;
            set;
        }

        public string BplName {
            get;
            set;
        }

        public string BplCnpj {
            get;
            set;
        }

        public string BplIE {
            get;
            set;
        }

        public string BplEstado {
            get;
            set;
        }

        public string BplMunicipio {
            get;
            set;
        }

        /// <summary>
        /// AgrupadorE115 and UFEntrega are text, followed by two decimal value columns.
        /// </summary>
        public string AgrupadorE115
        {
            get; set;
        }

        public string UFEntrega
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorICMSDifalDEntrega
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorICMSFCPDEntrega
        {
            get; set;
        }

        /// <summary>
        /// CSTIBSCBS and Cclasstrib are text and precede the CBS, IbsUF and IbsMun blocks.
        /// </summary>
        public string CSTIBSCBS
        {
            get; set;
        }

        public string Cclasstrib
        {
            get; set;
        }

        /// <summary>
        /// The CBS block has seven decimal columns in this order: Base, Aliq, pRedAliq, pAliqEfet,
        /// pDif, vDif, Valor. The class only carries these numbers and never derives one from
        /// another.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseCBS
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqCBS
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal pRedAliqCBS
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal pAliqEfetCBS
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal pDifCBS
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal vDifCBS
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorCBS
        {
            get; set;
        }

        /// <summary>
        /// The IbsUF block repeats the same seven-column order as CBS. Here the Base, Aliq and
        /// Valor names use "IbsUF", while the percentage and difference names use "IBSUF".
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseIbsUF
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqIbsUF
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal pRedAliqIBSUF
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal pAliqEfetIBSUF
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal pDifIBSUF
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal vDifIBSUF
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorIbsUF
        {
            get; set;
        }

        /// <summary>
        /// The IbsMun block repeats the same seven-column order, ending with ValorIbsMun.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseIbsMun
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqIbsMun
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal pRedAliqIBSMun
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal pAliqEfetIBSMun
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal pDifIBSMun
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal vDifIBSMun
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorIbsMun
        {
            get; set;
        }

        /// <summary>
        /// The IS group is a plain Base, Aliq, Valor triple.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseIS
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqIS
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorIS
        {
            get; set;
        }

        /// <summary>
        /// Two triples follow, FCPSTAnt and then ICMSSTFCPAnt. They are distinct columns despite
        /// their similar names.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseFCPSTAnt
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqFCPSTAnt
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorFCPSTAnt
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal BaseICMSSTFCPAnt
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal AliqICMSSTFCPAnt
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorICMSSTFCPAnt
        {
            get; set;
        }

        /// <summary>
        /// CSTReg and CclasstribReg are text. After them come three pairs in the order IBSUF,
        /// IBSMun, CBS, which differs from the CBS, IbsUF, IbsMun order of the main block above.
        /// </summary>
        public string CSTReg
        {
            get; set;
        }

        public string CclasstribReg
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal pAliqEfetRegIBSUF
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal vTribRegIBSUF
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal pAliqEfetRegIBSMun
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal vTribRegIBSMun
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal pAliqEfetRegCBS
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal vTribRegCBS
        {
            get; set;
        }

        /// <summary>
        /// MVA and MVAStAnt are two decimal columns.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal MVA
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal MVAStAnt
        {
            get; set;
        }

        /// <summary>
        /// ChaveNFCom is text, so its digits are written exactly as assigned.
        /// </summary>
        public string ChaveNFCom
        {
            get; set;
        }

        /// <summary>
        /// PesoLiquido and PesoBruto are two decimal columns, written in the shared numeric format.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal PesoLiquido
        {
            get; set;
        }

        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal PesoBruto
        {
            get; set;
        }

        /// <summary>
        /// ValorICMSStSemFCP is a single value, separate from ValorICMSSt declared earlier.
        /// </summary>
        [FieldConverter(typeof(FormatadorValorDecimal))]
        public decimal ValorICMSStSemFCP
        {
            get; set;
        }

        /// <summary>
        /// CodNBS and CodBenef are text and are the final two columns.
        /// </summary>
        public string CodNBS
        {
            get; set;
        }

        /// <summary>
        /// CodBenef is the last column. A new property appended after it leaves every existing
        /// column at its current position. Inserting a property anywhere else shifts every later
        /// column by one.
        /// </summary>
        public string CodBenef
        {
            get; set;
        }
    }
}
