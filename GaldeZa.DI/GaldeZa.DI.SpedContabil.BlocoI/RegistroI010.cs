/*
 * Emits a single line holding a one-letter bookkeeping form and the layout version text. Both
 * values are fixed in the constructor from the store.
 */
using System.Globalization;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Dominio.SpedContabil;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedContabil.BlocoI
{
    public class RegistroI010 : Registro
    {
        private IContabilStore contabilStore;

        private readonly Alpha IND_ESC = new Alpha("IND_ESC", 1);
        private readonly Alpha COD_VER_LC = new Alpha("COD_VER_LC");

        public RegistroI010(IContabilStore contabilStore) : base("I010")
        {
            this.contabilStore = contabilStore;
            // Values are computed once here. A store change made after construction will not show
            // up when Append runs.
            SetFields();
            AddFields();
        }

        private void SetFields()
        {
            // The layout code is cast to int and formatted with two decimals under invariant
            // culture. For example, a code of 5 becomes "5.00" whatever the machine locale.
            var codigoVersaoLayout = ((int)contabilStore.CodigoLayoutEcd).To<int>().ToString("0.00", CultureInfo.InvariantCulture);

            // Maps the stored form to a letter: LivroBalancete gives B, LivroEscrituacaoResumida
            // gives R and LivroRazaoAuxiliar gives Z. Any other value, including one with no enum
            // member, falls through to G.
            if (contabilStore.FormaDaEscrituracaoContabil == FormaDaEscrituracaoContabilEnum.LivroBalancete.To<int>())
            {
                IND_ESC.Value = "B";
            }
            else if (contabilStore.FormaDaEscrituracaoContabil == FormaDaEscrituracaoContabilEnum.LivroEscrituacaoResumida.To<int>())
            {
                IND_ESC.Value = "R";
            }
            else if (contabilStore.FormaDaEscrituracaoContabil == FormaDaEscrituracaoContabilEnum.LivroRazaoAuxiliar.To<int>())
            {
                IND_ESC.Value = "Z";
            }
            else
            {
                IND_ESC.Value = "G";
            }

            COD_VER_LC.Value = codigoVersaoLayout;
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The line is written on every call, with no condition on the store.
            AppendLine(stringBuilder);
        }

        private void AddFields()
        {
            this.AddField(IND_ESC);
            this.AddField(COD_VER_LC);
        }
    }
}
