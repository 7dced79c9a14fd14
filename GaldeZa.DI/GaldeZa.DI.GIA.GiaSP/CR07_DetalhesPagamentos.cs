/*
 * Writes GIA-SP type "07" records, one line per movement: the two-argument Append stores the list
 * and calls the overridden Append, which copies each movement's ICMS value into the tax field and
 * emits a line via AppendLine.
 */
using System.Collections.Generic;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaSP
{
    public class CR07_DetalhesPagamentos : RegistroGiaSp, IRegistroMovimentoGia
    {
        private readonly NumericoGiaSp _propriaOuSubstituicaoTributaria = new NumericoGiaSp("PropriaOuST", 1, true);
        private readonly NumericoGiaSp _imposto = new NumericoGiaSp("Imposto", 19, true, true, 2);
        private readonly NumericoDataGiaSp _data = new NumericoDataGiaSp("Data", true);
        private IParametroGiaSP _parametroGiaSp;
        /// <summary>
        /// Filled only by the two-argument Append, which must run before the single-argument Append
        /// iterates it.
        /// </summary>
        private List<Movimento> _movimentos;

        public CR07_DetalhesPagamentos(IParametroGiaSP parametroGiaSp) : base("07")
        {
            _parametroGiaSp = parametroGiaSp;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_propriaOuSubstituicaoTributaria);
            AddField(_imposto);
            AddField(_data);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            foreach (Movimento movimento in _movimentos)
            {
                // Only the tax field is set per movement; the other two fields keep their values
                // across lines.
                SetMovimento(movimento);
                AppendLine(stringBuilder, null);
            }
        }

        private void SetMovimento(Movimento movimento)
        {
            _imposto.Value = movimento.ValorIcms;
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // An empty list writes no lines.
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
