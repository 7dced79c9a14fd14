/*
 * Writes a single I550 line with RZ_CONT fixed to X0001. Nothing is written when the store's
 * bookkeeping form is LivroGeral, LivroBalancete or LivroEscrituacaoResumida.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedContabil;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedContabil.BlocoI
{
    public class RegistroI550 : Registro
    {
        private IContabilStore _contabilStore;

        private readonly Alpha RZ_CONT = new Alpha("RZ_CONT", 255);

        public RegistroI550(IContabilStore contabilStore) : base("I550")
        {
            _contabilStore = contabilStore;
            SetFields();
            AddFields();
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Each check compares the store's int form with the enum member converted by To<int>;
            // a match returns before AppendLine.
            if (_contabilStore.FormaDaEscrituracaoContabil == FormaDaEscrituracaoContabilEnum.LivroGeral.To<int>())
                return;

            if (_contabilStore.FormaDaEscrituracaoContabil == FormaDaEscrituracaoContabilEnum.LivroBalancete.To<int>())
                return;

            if (_contabilStore.FormaDaEscrituracaoContabil == FormaDaEscrituracaoContabilEnum.LivroEscrituacaoResumida.To<int>())
                return;

            AppendLine(stringBuilder);
        }

        private void SetFields()
        {
            // Fixed in the constructor, so every written line carries the same text.
            RZ_CONT.Value = "X0001";
        }

        private void AddFields()
        {
            AddField(RZ_CONT);
        }
    }
}
