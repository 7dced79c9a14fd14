/*
 * Four domain tables follow one pattern. Each constructor passes a literal table name to
 * TableAdapterDomain and subscribes a lambda to OnBeforeLoadValues that sets InicialValues from
 * ValoresIniciais. Each row pairs an enum member, as ID, with a display description.
 * OrigemProcessoFiscal and TipoObrigacaoIss list four rows; TipoProcessoFiscal and
 * TipoDeducaoApuracaoIss list five.
 */
using System.Collections.Generic;
using Obberel.DI;

namespace GaldeZa.DI.Apuracao
{
    // As tabelas de domínio dos campos do ajuste da apuração que a planilha de ajustes traz por código ou por descrição,
    // como TipoDocArrecadacao: os valores iniciais são os dos enumerados.

    public class OrigemProcessoFiscal : TableAdapterDomain<OrigemProcessoFiscalEnum>
    {
        /// <summary>
        /// The table name is a literal here rather than a Definition.TableName as in StatusPeriodo,
        /// so renaming the table means editing this string.
        /// </summary>
        public OrigemProcessoFiscal() : base("OrigemProcessoFiscal") { OnBeforeLoadValues += (s, e) => InicialValues = ValoresIniciais(); }

        /// <summary>
        /// Expression-bodied, so each load event gets a new list of new instances rather than a
        /// shared one.
        /// </summary>
        private List<TableAdapter> ValoresIniciais() => new List<TableAdapter>
        {
            new OrigemProcessoFiscal { ID = OrigemProcessoFiscalEnum.Sefaz, Description = "Sefaz" },
            new OrigemProcessoFiscal { ID = OrigemProcessoFiscalEnum.JusticaFederal, Description = "Justiça Federal" },
            new OrigemProcessoFiscal { ID = OrigemProcessoFiscalEnum.JusticaEstadual, Description = "Justiça Estadual" },
            new OrigemProcessoFiscal { ID = OrigemProcessoFiscalEnum.Outros, Description = "Outros" }
        };
    }

    public class TipoProcessoFiscal : TableAdapterDomain<TipoProcessoFiscalEnum>
    {
        /// <summary>
        /// Same lambda subscription as the other tables, replacing InicialValues on every load.
        /// </summary>
        public TipoProcessoFiscal() : base("TipoProcessoFiscal") { OnBeforeLoadValues += (s, e) => InicialValues = ValoresIniciais(); }

        /// <summary>
        /// Five rows, with no NaoDefinido entry, as in OrigemProcessoFiscal.
        /// </summary>
        private List<TableAdapter> ValoresIniciais() => new List<TableAdapter>
        {
            new TipoProcessoFiscal { ID = TipoProcessoFiscalEnum.ProcessoJudicial, Description = "Processo Judicial" },
            new TipoProcessoFiscal { ID = TipoProcessoFiscalEnum.ProcessoAdministrativo, Description = "Processo Administrativo" },
            new TipoProcessoFiscal { ID = TipoProcessoFiscalEnum.PerdComp, Description = "PER/DCOMP" },
            new TipoProcessoFiscal { ID = TipoProcessoFiscalEnum.DocumentoFiscal, Description = "Documento Fiscal" },
            new TipoProcessoFiscal { ID = TipoProcessoFiscalEnum.Outros, Description = "Outros" }
        };
    }

    public class TipoObrigacaoIss : TableAdapterDomain<TipoObrigacaoIssEnum>
    {
        public TipoObrigacaoIss() : base("TipoObrigacaoIss") { OnBeforeLoadValues += (s, e) => InicialValues = ValoresIniciais(); }

        /// <summary>
        /// NaoDefinido is listed first here and in TipoDeducaoApuracaoIss, the only two of these
        /// tables with such a row.
        /// </summary>
        private List<TableAdapter> ValoresIniciais() => new List<TableAdapter>
        {
            new TipoObrigacaoIss { ID = TipoObrigacaoIssEnum.NaoDefinido, Description = "Não Definido" },
            new TipoObrigacaoIss { ID = TipoObrigacaoIssEnum.IssProprio, Description = "ISS Próprio" },
            new TipoObrigacaoIss { ID = TipoObrigacaoIssEnum.IssSubstituto, Description = "ISS Substituto" },
            new TipoObrigacaoIss { ID = TipoObrigacaoIssEnum.IssUniprofissionais, Description = "ISS Uniprofissionais" }
        };
    }

    public class TipoDeducaoApuracaoIss : TableAdapterDomain<TipoDeducaoApuracaoIssEnum>
    {
        public TipoDeducaoApuracaoIss() : base("TipoDeducaoApuracaoIss") { OnBeforeLoadValues += (s, e) => InicialValues = ValoresIniciais(); }

        /// <summary>
        /// Beneficiofiscalcultura is used exactly as the enum declares it; only the description
        /// carries the full wording.
        /// </summary>
        private List<TableAdapter> ValoresIniciais() => new List<TableAdapter>
        {
            new TipoDeducaoApuracaoIss { ID = TipoDeducaoApuracaoIssEnum.NaoDefinido, Description = "Não Definido" },
            new TipoDeducaoApuracaoIss { ID = TipoDeducaoApuracaoIssEnum.CompensacaoIss, Description = "Compensação de ISS" },
            new TipoDeducaoApuracaoIss { ID = TipoDeducaoApuracaoIssEnum.Beneficiofiscalcultura, Description = "Benefício Fiscal de Incentivo à Cultura" },
            new TipoDeducaoApuracaoIss { ID = TipoDeducaoApuracaoIssEnum.DecisaoJudicial, Description = "Decisão Judicial" },
            new TipoDeducaoApuracaoIss { ID = TipoDeducaoApuracaoIssEnum.Outros, Description = "Outros" }
        };
    }
}
