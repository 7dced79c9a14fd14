/*
 * Writes C101 lines carrying interstate ICMS totals for model 55 movements, one line per operation
 * direction, and hands each group to the child records. The entity setting read from the fiscal
 * store picks one of three filters: all operations to other states, all non-return operations plus
 * returns covered by a substitute IE, or non-return operations only. Each path sums the three
 * amounts for its group into the shared field objects, appends the line, and then lets the
 * children write for the same group.
 */
using Obberel.Framework;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.SpedFiscal.Validacao;
using GaldeZa.DI.SpedContribuicoes.Validacao;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC101 : Registro, IRegistroMovimentoPai, IRegistroMovimentoFilho
    {
        /// <summary>
        /// Only documents whose model is "55" pass SomenteModelos in each of the three write paths.
        /// </summary>
        private static readonly string[] ModelosRegistroC101 = { "55" };

        /// <summary>
        /// Supplies both the entity setting that selects the write path and the establishment data,
        /// meaning its UF and its substitute taxpayer list.
        /// </summary>
        private IFiscalStore _fiscalStore;
        /// <summary>
        /// These three field objects are reused for every group, and their values are overwritten
        /// before each AppendLine.
        /// </summary>
        private readonly Numerico _valorFcpUfDest = new Numerico("VL_FCP_UF_ DEST", 18, false, false, 2);
        private readonly Numerico _valorIcmsUFDest = new Numerico("VL_ICMS_UF_DEST", 18, false, false, 2);
        private readonly Numerico _valorIcmsUFRem = new Numerico("VL_ICMS_UF_REM", 18, false, false, 2);

        /// <summary>
        /// Must be assigned by the caller before Append is called with movements, because the
        /// constructor leaves it null and every written line calls into it.
        /// </summary>
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }

        public RegistroC101(IFiscalStore fiscalStore) : base("C101")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_valorFcpUfDest);
            AddField(_valorIcmsUFDest);
            AddField(_valorIcmsUFRem);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // A setting that matches none of the three cases writes nothing.
            switch (_fiscalStore.Entidade.ApuracaoDIFALRegistroC101)
            {
                case ApurarDIFALRegistroC101.Todas_as_Operacoes:
                    EscreverTodasOperacoes(stringBuilder, movimentos);
                    break;
                case ApurarDIFALRegistroC101.Operacoes_Devolucoes_Com_IE_Substituto_No_Estado:
                    EscreverOperacoesDevolucoesComIESubstitutoNoEstado(stringBuilder, movimentos);
                    break;
                case ApurarDIFALRegistroC101.Operacoes_Sem_Devolucoes:
                    EscreverOperacoesSemDevolucoes(stringBuilder, movimentos);
                    break;
            }
        }

        private void EscreverTodasOperacoes(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var estabelecimento = _fiscalStore.Estabelecimento;
            // Keeps movements with at least one positive amount whose Estado differs from the
            // establishment UF, then forms one group, and so one line, per IndicadorOperacao.
            foreach (var grupo in movimentos
                .SomenteModelos(ModelosRegistroC101)
                .Where(c => (c.ValorIcmsICUFD > 0 || c.ValorIcmsPartilhaICUFR > 0 || c.ValorIcmsPobrezaFCUFD > 0) && c.Estado != estabelecimento.UF)
                .GroupBy(c => new { IndicadorOperacao = c.IndicadorOperacao }))
            {
                _valorFcpUfDest.Value = grupo.Sum(c => c.ValorIcmsPobrezaFCUFD);

                // The destination and sender values swap sources by direction. For example, a
                // Saida group with ICUFD 100 and ICUFR 40 gives UF_DEST 100 and UF_REM 40, while
                // the same sums for an entry group give UF_DEST 40 and UF_REM 100.
                _valorIcmsUFDest.Value = grupo.Key.IndicadorOperacao == IndicadorOperacaoEnum.Saida
                        ? grupo.Sum(c => c.ValorIcmsICUFD)
                        : grupo.Sum(c => c.ValorIcmsPartilhaICUFR);

                _valorIcmsUFRem.Value = grupo.Key.IndicadorOperacao == IndicadorOperacaoEnum.Saida
                    ? grupo.Sum(c => c.ValorIcmsPartilhaICUFR)
                    : grupo.Sum(c => c.ValorIcmsICUFD);

                AppendLine(stringBuilder);
                // Children receive the group right after its parent line, so their output follows
                // that line.
                RegistroFilhos.Append(stringBuilder, grupo);
            }
        }

        private void EscreverOperacoesDevolucoesComIESubstitutoNoEstado(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Unlike the all-operations path, there is no state comparison here, so any non-14
            // movement with a positive amount qualifies.
            var movimentosReg1 = movimentos
                .SomenteModelos(ModelosRegistroC101)
                .Where(c =>
                    (c.ValorIcmsICUFD > 0 || c.ValorIcmsPartilhaICUFR > 0 || c.ValorIcmsPobrezaFCUFD > 0)
                    && c.ObjType != 14) //Devolução de Entrada
                    .ToList();

            // ObjType 14 movements are kept only when the establishment has a substitute IE
            // registered for the movement's Estado.
            var movimentosReg2 = movimentos
                .SomenteModelos(ModelosRegistroC101)
                .Where(c =>
                    (c.ValorIcmsICUFD > 0 || c.ValorIcmsPartilhaICUFR > 0 || c.ValorIcmsPobrezaFCUFD > 0)
                    && (c.ObjType == 14 && !string.IsNullOrEmpty(ObterIeStUF(c.Estado))))
                    .ToList();

            // Merging before grouping sums qualifying returns and other movements with the same
            // IndicadorOperacao into a single line.
            movimentosReg1.AddRange(movimentosReg2);

            foreach (var grupo in movimentosReg1
                .GroupBy(c => new { IndicadorOperacao = c.IndicadorOperacao }))
            {
                _valorFcpUfDest.Value = grupo.Sum(c => c.ValorIcmsPobrezaFCUFD);

                _valorIcmsUFDest.Value = grupo.Key.IndicadorOperacao == IndicadorOperacaoEnum.Saida
                        ? grupo.Sum(c => c.ValorIcmsICUFD)
                        : grupo.Sum(c => c.ValorIcmsPartilhaICUFR);

                _valorIcmsUFRem.Value = grupo.Key.IndicadorOperacao == IndicadorOperacaoEnum.Saida
                    ? grupo.Sum(c => c.ValorIcmsPartilhaICUFR)
                    : grupo.Sum(c => c.ValorIcmsICUFD);

                AppendLine(stringBuilder);
                RegistroFilhos.Append(stringBuilder, grupo);
            }
        }

        private void EscreverOperacoesSemDevolucoes(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var estabelecimento = _fiscalStore.Estabelecimento;
            // Same filter as the all-operations path, except that it has no state comparison and
            // drops ObjType 14 movements entirely.
            foreach (var grupo in movimentos
                .SomenteModelos(ModelosRegistroC101)
                .Where(c =>
                    (c.ValorIcmsICUFD > 0 || c.ValorIcmsPartilhaICUFR > 0 || c.ValorIcmsPobrezaFCUFD > 0)
                    && c.ObjType != 14) //Devolução de Entrada
                .ToList().GroupBy(c => new { IndicadorOperacao = c.IndicadorOperacao }))
            {
                _valorFcpUfDest.Value = grupo.Sum(c => c.ValorIcmsPobrezaFCUFD);

                _valorIcmsUFDest.Value = grupo.Key.IndicadorOperacao == IndicadorOperacaoEnum.Saida
                        ? grupo.Sum(c => c.ValorIcmsICUFD)
                        : grupo.Sum(c => c.ValorIcmsPartilhaICUFR);

                _valorIcmsUFRem.Value = grupo.Key.IndicadorOperacao == IndicadorOperacaoEnum.Saida
                    ? grupo.Sum(c => c.ValorIcmsPartilhaICUFR)
                    : grupo.Sum(c => c.ValorIcmsICUFD);

                AppendLine(stringBuilder);
                RegistroFilhos.Append(stringBuilder, grupo);
            }
        }

        /// <summary>
        /// Returns the IE of the first substitute entry whose UF equals the given state. No match,
        /// or a null IE, yields an empty string, which the caller reads as no substitute IE.
        /// </summary>
        private string ObterIeStUF(string estadoDifal)
        {
            var ieStUf = _fiscalStore.Estabelecimento.EntidadeSubstitutoTributarios.Where(c => c.UF == estadoDifal).Select(c => c.IE).FirstOrDefault();

            return ieStUf ?? string.Empty;
        }
    }
}
