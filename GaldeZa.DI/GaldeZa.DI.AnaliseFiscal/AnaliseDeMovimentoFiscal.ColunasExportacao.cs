/*
 * Gives the fiscal movement the column names that the spreadsheet and CSV export use, and a title
 * for each column. The property aliases forward get and set to members spelled in another casing,
 * so setting AliqCOFINS changes AliqCofins as well. The auto-properties hold data the movement
 * does not carry; the repository's ObterMovimentos sets RazaoSocialEntidade, CNPJEntidade,
 * IEEntidade and UFEntidade on every movement it returns. ObterColunasAnaliseFiscal reads the
 * description fields and the AnaliseFiscalCSV properties by reflection, and pairs each column with
 * its title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.AnaliseFiscal.ExportacaoAnaliseFiscal;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.AnaliseFiscal
{
    /// <summary>
    /// As colunas da exportação da análise fiscal: os valores do movimento pelos nomes da planilha e do CSV (AnaliseFiscalCSV),
    /// e os dados da entidade, do documento e da linha que o movimento não tem.
    /// </summary>
    public partial class AnaliseDeMovimentoFiscal
    {
        /// <summary>
        /// Each alias holds no value of its own and reads and writes the target member, so an alias
        /// and its target always agree. Assigning through either name is enough.
        /// </summary>
        public decimal AliqCOFINS { get => AliqCofins; set => AliqCofins = value; }
        public decimal AliqFCPICMS { get => AliqFcpIcms; set => AliqFcpIcms = value; }
        public decimal AliqFCPICMSSt { get => AliqFcpIcmsSt; set => AliqFcpIcmsSt = value; }
        public decimal AliqICMS { get => AliqIcms; set => AliqIcms = value; }
        public decimal AliqICMSDestacado { get => AliqIcmsDestacado; set => AliqIcmsDestacado = value; }
        public decimal AliqICMSOutraUF { get => AliqIcmsOutraUF; set => AliqIcmsOutraUF = value; }
        public decimal AliqICMSPresumido { get => AliqIcmsPresumido; set => AliqIcmsPresumido = value; }
        public decimal AliqICMSSt { get => AliqIcmsSt; set => AliqIcmsSt = value; }
        public decimal AliqICMSStDestacado { get => AliqIcmsStDestacado; set => AliqIcmsStDestacado = value; }
        public decimal AliqIPI { get => AliqIpi; set => AliqIpi = value; }
        public decimal AliqPIS { get => AliqPis; set => AliqPis = value; }
        public decimal BaseCOFINS { get => BaseCofins; set => BaseCofins = value; }
        public decimal BaseFCPICMS { get => BaseFcpIcms; set => BaseFcpIcms = value; }
        public decimal BaseFCPICMSSt { get => BaseFcpIcmsSt; set => BaseFcpIcmsSt = value; }
        public decimal BaseICMS { get => BaseIcms; set => BaseIcms = value; }
        public decimal BaseICMSDestacado { get => BaseIcmsDestacado; set => BaseIcmsDestacado = value; }
        public decimal BaseICMSOutraUF { get => BaseIcmsOutraUF; set => BaseIcmsOutraUF = value; }
        public decimal BaseICMSPresumido { get => BaseIcmsPresumido; set => BaseIcmsPresumido = value; }
        public decimal BaseICMSSt { get => BaseIcmsSt; set => BaseIcmsSt = value; }
        public decimal BaseICMSStDestacado { get => BaseIcmsStDestacado; set => BaseIcmsStDestacado = value; }
        public decimal BaseIPI { get => BaseIpi; set => BaseIpi = value; }
        public decimal BasePIS { get => BasePis; set => BasePis = value; }
        public string CFOP { get => Cfop; set => Cfop = value; }
        public string CPF { get => Cpf; set => Cpf = value; }
        public string CstCOFINS { get => CstCofins; set => CstCofins = value; }
        public string CstICMS { get => CstIcms; set => CstIcms = value; }
        public string CstIPI { get => CstIpi; set => CstIpi = value; }
        public decimal ValorCOFINS { get => ValorCofins; set => ValorCofins = value; }
        public decimal ValorFCPICMS { get => ValorFcpIcms; set => ValorFcpIcms = value; }
        public decimal ValorFCPICMSSt { get => ValorFcpIcmsSt; set => ValorFcpIcmsSt = value; }
        public decimal ValorICMS { get => ValorIcms; set => ValorIcms = value; }
        public decimal ValorICMSDestacado { get => ValorIcmsDestacado; set => ValorIcmsDestacado = value; }
        public decimal ValorICMSOutraUF { get => ValorIcmsOutraUF; set => ValorIcmsOutraUF = value; }
        public decimal ValorICMSOutras { get => ValorIcmsOutras; set => ValorIcmsOutras = value; }
        public decimal ValorICMSPresumido { get => ValorIcmsPresumido; set => ValorIcmsPresumido = value; }
        public decimal ValorICMSSt { get => ValorIcmsSt; set => ValorIcmsSt = value; }
        public decimal ValorIPI { get => ValorIpi; set => ValorIpi = value; }
        public decimal ValorIPIDestacado { get => ValorIpiDestacado; set => ValorIpiDestacado = value; }
        public decimal ValorIPIIsentas { get => ValorIpiIsentas; set => ValorIpiIsentas = value; }
        public decimal ValorIPIOutras { get => ValorIpiOutras; set => ValorIpiOutras = value; }
        public decimal ValorOutrasDA { get => ValorOutrasDa; set => ValorOutrasDa = value; }
        public decimal ValorPIS { get => ValorPis; set => ValorPis = value; }
        /// <summary>
        /// The target is ValorIcsmIsentas as spelled, so this alias differs from its target by more
        /// than casing, unlike most of the aliases above.
        /// </summary>
        public decimal ValorICMSIsentas { get => ValorIcsmIsentas; set => ValorIcsmIsentas = value; }
        /// <summary>
        /// BaseIss reaches ValorBaseIss, and the three ISSRF columns reach the members ending in
        /// Retido, so a search by casing alone will not find these targets.
        /// </summary>
        public decimal BaseIss { get => ValorBaseIss; set => ValorBaseIss = value; }
        public decimal BaseISSRF { get => BaseIssRetido; set => BaseIssRetido = value; }
        public decimal AliqISSRF { get => AliqIssRetido; set => AliqIssRetido = value; }
        public decimal ValorISSRF { get => ValorIssRetido; set => ValorIssRetido = value; }

        /// <summary>
        /// These are plain stored values with no alias. Apart from the four entity fields that
        /// ObterMovimentos sets, they keep their defaults (null, zero, or DateTime.MinValue for
        /// DataCriacao) until some other code assigns them.
        /// </summary>
        public string AccountName { get; set; }
        public decimal AdRemICMSRetencao { get; set; }
        public decimal AliqCSRF { get; set; }
        public decimal AliqICMSStAnt { get; set; }
        public decimal AliqII { get; set; }
        public decimal BaseCSRF { get; set; }
        public decimal BaseICMSStAnt { get; set; }
        public decimal BaseII { get; set; }
        public string BplCnpj { get; set; }
        public int BplId { get; set; }
        public string BplName { get; set; }
        public string CNPJEntidade { get; set; }
        public string CSTIBSCBS { get; set; }
        public string CodNBS { get; set; }
        public string CodigoCest { get; set; }
        public DateTime DataCriacao { get; set; }
        public string DescricaoUtilizacao { get; set; }
        public string DimensaoFiscalDescricao { get; set; }
        public string EXTIPI { get; set; }
        public string Emissao { get; set; }
        public int EntidadeOrigem { get; set; }
        public string IEEntidade { get; set; }
        public string IMEntidade { get; set; }
        public decimal IVAST { get; set; }
        public string IndicadorDeNatureza { get; set; }
        public string IndicadorIENome { get; set; }
        public decimal MVA { get; set; }
        public decimal MVAStAnt { get; set; }
        public string MunicipioEntidade { get; set; }
        public string MunicipioPrestacao { get; set; }
        public string NumAtCard { get; set; }
        public string Observacoes { get; set; }
        public string OcrCode { get; set; }
        public string OcrCode2 { get; set; }
        public string OcrCode3 { get; set; }
        public string OcrCode4 { get; set; }
        public string OcrCode5 { get; set; }
        public string OcrCodeName { get; set; }
        public string OcrCodeName2 { get; set; }
        public string OcrCodeName3 { get; set; }
        public string OcrCodeName4 { get; set; }
        public string OcrCodeName5 { get; set; }
        public string Participacao { get; set; }
        public string RazaoSocialEntidade { get; set; }
        public string SimplesNacionalDescricao { get; set; }
        public string TaxCode { get; set; }
        public string TipoDocArrecadacaoNome { get; set; }
        public string UFEntidade { get; set; }
        public string UFPrestacao { get; set; }
        public string UnidadeDeMedidaDaApuracaoFiscal { get; set; }
        public string UtilizacaoD { get; set; }
        public decimal ValorCSRF { get; set; }
        public decimal ValorFUNRURALRF { get; set; }
        public decimal ValorICMSStAnt { get; set; }
        public decimal ValorII { get; set; }
        public decimal pAliqEfetRegIBSMun { get; set; }
        public decimal vTribRegIBSUF { get; set; }

        /// <summary>As colunas da análise fiscal (as do CSV, sem o indicador da operação, que a exportação põe à frente): a propriedade e o seu título, o do movimento
        /// ou o do item quando há, senão o próprio nome.</summary>
        public Dictionary<string, string> ObterColunasAnaliseFiscal()
        {
            // Builds a case-insensitive map from field name to title out of the public fields of
            // both description types. The fields are read with a null target, which works only for
            // static fields. Concat puts the Movimento fields first and GroupBy keeps that order,
            // so g.First() lets the movement title win when both types declare the same name in
            // any casing. A field holding null gives an empty title, because Convert.ToString
            // returns string.Empty for null, and the property name is not used in that case.
            var titulos = typeof(Movimento.FieldsDescription).GetFields().Concat(typeof(FieldsDescriptioItem).GetFields())
                .GroupBy(f => f.Name, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => Convert.ToString(g.First().GetValue(null)), StringComparer.OrdinalIgnoreCase);
            // Each AnaliseFiscalCSV property except IndicadorOperacao becomes a key. Because the
            // title lookup ignores case, a property BaseICMS finds a field named BaseIcms. A
            // property with no matching field takes its own name as title, so a property Foo
            // yields "Foo" → "Foo". Only properties are listed, and properties that the CSV type
            // does not declare never appear, whatever this class adds.
            return typeof(AnaliseFiscalCSV).GetProperties().Where(p => p.Name != nameof(IndicadorOperacao))
                .ToDictionary(p => p.Name, p => titulos.TryGetValue(p.Name, out var titulo) ? titulo : p.Name);
        }
    }
}
