/*
 * Writes the E025 child lines under an E020 document line, splitting one document's movements by
 * CFOP and ICMS rate. The parent hands over its per-document list through the List overload. The
 * params overload inherited from Registro throws NotSupportedException instead. For each CFOP and
 * rate pair the amount columns are summed, and the IPI columns are filled only for IPI
 * contributors. AppendLine then writes the line from field instances that are reassigned on every
 * pass.
 */
namespace GaldeZa.DI.SefII.BlocoE
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Sped;
    using Sped.Campos;
    using Sped.Extentions;
    using Tipos;

    public class RegistroE025 : Registro, IRegistroMovimentoFilho
    {
        private static readonly string[] ModelosRegistroE025 = { "01", "04", "55" };
        /// <summary>
        /// Read only for the contributor profile that gates the IPI columns.
        /// </summary>
        private readonly IStoreSef _storeSef;
        /// <summary>
        /// Field instances reused for every line; each loop pass assigns all sixteen of them before
        /// writing.
        /// </summary>
        private readonly Numerico _valorContabilP = new Numerico("VL_CONT_P", 1, false, false, 2);
        private readonly Numerico _valorOperacaoIssP = new Numerico("VL_OP_ISS_P", 1, false, false, 2);
        private readonly Numerico _cfop = new Numerico("CFOP", 1, true, false, 0);
        private readonly Numerico _valorBaseCalculoIcmsP = new Numerico("VL_BC_ICMS_P", 1, false, false, 2);
        private readonly Numerico _aliquotaIcms = new Numerico("ALIQ_ICMS", 1, false, false, 2);
        private readonly Numerico _valorIcmsP = new Numerico("VL_ICMS_P", 1, false, false, 2);
        private readonly Numerico _valorBaseCalculoStP = new Numerico("VL_BC_ST_P", 1, false, false, 2);
        private readonly Numerico _valorIcmsStP = new Numerico("VL_ICMS_ST_P", 1, false, false, 2);
        private readonly Numerico _valorIsentasNaoTributadasIcmsP = new Numerico("VL_ISNT_ICMS_P", 1, false, false, 2);
        private readonly Numerico _valorOutrasOperacoesIcmsP = new Numerico("VL_OUT_ICMS_P", 1, false, false, 2);
        private readonly Numerico _valorBaseCalculoIpiP = new Numerico("VL_BC_IPI_P", 1, false, false, 2);
        private readonly Numerico _valorIpiP = new Numerico("VL_IPI_P", 1, false, false, 2);
        private readonly Numerico _valorIsentasNaoTributadasIpiP = new Numerico("VL_ISNT_IPI_P", 1, false, false, 2);
        private readonly Numerico _valorOutrasOperacoesIpiP = new Numerico("VL_OUT_IPI_P", 1, false, false, 2);
        private readonly Numerico _indicadorOperacaoPetroleo = new Numerico("IND_PETR", 1, true, false, 0);
        private readonly Numerico _indicadorOperacaoImune = new Numerico("IND_IMUN", 1, false, false, 0);

        /// <summary>
        /// Stores the store before the fields are registered.
        /// </summary>
        public RegistroE025(IStoreSef storeSef)
            : base(RegistroNome.Registro_E025)
        {
            _storeSef = storeSef;
            AddField();
        }

        /// <summary>
        /// Registers the fields with the base Registro in sequence. AppendLine later writes from
        /// these same instances.
        /// </summary>
        private void AddField()
        {
            AddField(_valorContabilP);
            AddField(_valorOperacaoIssP);
            AddField(_cfop);
            AddField(_valorBaseCalculoIcmsP);
            AddField(_aliquotaIcms);
            AddField(_valorIcmsP);
            AddField(_valorBaseCalculoStP);
            AddField(_valorIcmsStP);
            AddField(_valorIsentasNaoTributadasIcmsP);
            AddField(_valorOutrasOperacoesIcmsP);
            AddField(_valorBaseCalculoIpiP);
            AddField(_valorIpiP);
            AddField(_valorIsentasNaoTributadasIpiP);
            AddField(_valorOutrasOperacoesIpiP);
            AddField(_indicadorOperacaoPetroleo);
            AddField(_indicadorOperacaoImune);
        }

        /// <summary>
        /// Calls without a movement list fail here. Output comes only through the overload below,
        /// called with a parent's document group.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Expects one document's movements, as RegistroE020 passes them. The grouping key also
        /// carries ObjType and DocEntry, so a list mixing documents still splits per document.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Example: a document with two items under one CFOP at rate 18 and a third item under
            // another CFOP yields two lines. The first of these sums both matching items.
            var movimentosAgrupados = movimentos.GroupBy(c => new { c.ObjType, c.DocEntry, c.Cfop, c.AliqIcms })
                .ToList();
            foreach (var movimentoAgrupado in movimentosAgrupados)
            {
                _valorContabilP.Value = movimentoAgrupado.Sum(c => c.ValorContabil);
                _valorOperacaoIssP.Value = movimentoAgrupado.Sum(c => c.ValorIss);
                _cfop.Value = movimentoAgrupado.Key.Cfop;
                _valorBaseCalculoIcmsP.Value = movimentoAgrupado.Sum(c => c.BaseIcms);
                // A zero rate goes through GetNullIfIsZero, while the summed amounts are assigned
                // as they are.
                _aliquotaIcms.Value = movimentoAgrupado.Key.AliqIcms.GetNullIfIsZero();
                _valorIcmsP.Value = movimentoAgrupado.Sum(c => c.ValorIcms);
                // Unlike the parent line, the ST sums here are not cleared when they are zero.
                _valorBaseCalculoStP.Value = movimentoAgrupado.Sum(c => c.BaseIcmsSt);
                _valorIcmsStP.Value = movimentoAgrupado.Sum(c => c.ValorIcmsSt);
                _valorIsentasNaoTributadasIcmsP.Value = movimentoAgrupado.Sum(c => c.ValorIcsmIsentas);
                _valorOutrasOperacoesIcmsP.Value = movimentoAgrupado.Sum(c => c.ValorIcmsOutras);
                // Cleared on every pass, so a previous group's IPI sums never remain when the
                // profile is not an IPI contributor.
                _valorBaseCalculoIpiP.Value = null;
                _valorIpiP.Value = null;
                _valorIsentasNaoTributadasIpiP.Value = null;
                _valorOutrasOperacoesIpiP.Value = null;
                if (_storeSef.PerfilContribuinte.IndIpi == PerfilContribuinte.IndicadorIpi.ContribuinteIpi)
                {
                    _valorBaseCalculoIpiP.Value = movimentoAgrupado.Sum(c => c.BaseIpi);
                    _valorIpiP.Value = movimentoAgrupado.Sum(c => c.ValorIpi);
                    _valorIsentasNaoTributadasIpiP.Value = movimentoAgrupado.Sum(c => c.ValorIpiIsentas);
                    _valorOutrasOperacoesIpiP.Value = movimentoAgrupado.Sum(c => c.ValorIpiOutras);
                }

                _indicadorOperacaoPetroleo.Value = null; //Sempre vazio
                _indicadorOperacaoImune.Value = null; //Sempre vazio

                // Written once per CFOP and rate group, after every field has been set for that
                // group.
                AppendLine(stringBuilder);
            }
        }
    }
}
