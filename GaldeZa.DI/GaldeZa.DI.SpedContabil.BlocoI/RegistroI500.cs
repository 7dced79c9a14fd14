/*
 * Writes a single I500 line with TAM_FONTE fixed at 10. Nothing is written when the store's
 * bookkeeping form is LivroGeral, LivroBalancete or LivroEscrituacaoResumida.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedContabil;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedContabil.BlocoI
{
    public class RegistroI500 : Registro
    {
        private IContabilStore _contabilStore;

        private readonly Numerico TAM_FONTE = new Numerico("TAM_FONTE", 2, true);

        public RegistroI500(IContabilStore contabilStore) : base("I500")
        {
            _contabilStore = contabilStore;
            SetFields();
            AddFields();
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The store gives the form as an int, so each enum member is converted with To<int>
            // before comparing; any other value falls through to the write.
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
            // Set once here and never changed, so every written line carries the same value.
            TAM_FONTE.Value = 10;
        }

        private void AddFields()
        {
            AddField(TAM_FONTE);
        }
    }
}
