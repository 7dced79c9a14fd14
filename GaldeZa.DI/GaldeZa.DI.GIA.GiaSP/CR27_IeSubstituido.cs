/*
 * Writes type 27 lines from a list of movements rather than from adjustments. It writes one line
 * per distinct pair of InscrEstadual and DocEntry among the filtered movements.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.GIA.GiaSP
{
    public class CR27_IeSubstituido : RegistroGiaSp, IRegistroSubItemGia
    {
        private IParametroGiaSP _parametroGiaSp;
        private List<Movimento> _movimentos;

        private readonly NumericoGiaSp _inscricaoEstadualSubstituido = new NumericoGiaSp("IESubstituído", 12, true, true);
        private readonly NumericoGiaSp _notaFiscal = new NumericoGiaSp("NF", 9, true, true);
        private readonly NumericoGiaSp _valor = new NumericoGiaSp("Valor", 15, true, true, 2);

        public CR27_IeSubstituido(IParametroGiaSP parametroGiaSp) : base("27")
        {
            _parametroGiaSp = parametroGiaSp;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_inscricaoEstadualSubstituido);
            AddField(_notaFiscal);
            AddField(_valor);
        }

        /// <summary>
        /// Requires _movimentos to have been set first through the list overload.
        /// </summary>
        public override void Append(GaldeZa.DI.Sped.IStringBuilder stringBuilder)
        {
            // Grouping by InscrEstadual and DocEntry merges the movements of one document into a
            // single line.
            foreach (var _movimentoIeSubstituido in _movimentos.SomenteInscricoesEstaduaisDiferentesDeOito().GroupBy(c => new { c.InscrEstadual, c.DocEntry }))
            {
                SetMovimento(_movimentoIeSubstituido.ToList());
                
                AppendLine(stringBuilder);
            }
        }

        private void SetMovimento(List<Movimento> _movimentoIeSubstituido)
        {
            // Only the group's first movement supplies the value; the ValorContabil of the other
            // movements is not added.
            var movimento = _movimentoIeSubstituido.First();

            _inscricaoEstadualSubstituido.Value = movimento.InscrEstadual;
            _notaFiscal.Value = movimento.DocEntry;
            _valor.Value = movimento.ValorContabil;
        }


        public void Append(GaldeZa.DI.Sped.IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;

            Append(stringBuilder);
        }

        /// <summary>
        /// Writes nothing, so when the occurrence register calls it with a code, this class adds no
        /// lines.
        /// </summary>
        public void Append(GaldeZa.DI.Sped.IStringBuilder stringBuilder, int pCodigoSubItem)
        {
        }
    }
}
