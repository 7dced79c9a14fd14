/*
 * Writes one line with constant values for NUM_ORD, NAT_LIVR and TIPO. The line appears only when
 * the store's bookkeeping form is neither LivroGeral nor LivroBalancete.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Dominio.SpedContabil;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedContabil.BlocoI
{
    public class RegistroI012 : Registro
    {
        private IContabilStore _contabilStore;

        private readonly Numerico NUM_ORD = new Numerico("NUM_ORD", 1);
        private readonly Alpha NAT_LIVR = new Alpha("NAT_LIVR", 80);
        private readonly Numerico TIPO = new Numerico("TIPO", 1);
        private readonly Alpha COD_HASH_AUX = new Alpha("COD_HASH_AUX", 40);

        public RegistroI012(IContabilStore contabilStore) : base("I012")
        {
            _contabilStore = contabilStore;
            // Values are set once in the constructor. Append only decides whether to write them.
            SetFields();
            AddFields();
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The form is read when Append runs, not when the record is built. Either early return
            // means no I012 line appears at all for that form.
            if (_contabilStore.FormaDaEscrituracaoContabil == FormaDaEscrituracaoContabilEnum.LivroGeral.To<int>())
            {
                return;
            }

            if (_contabilStore.FormaDaEscrituracaoContabil == FormaDaEscrituracaoContabilEnum.LivroBalancete.To<int>())
            {
                return;
            }

            AppendLine(stringBuilder);
        }

        private void SetFields()
        {
            NUM_ORD.Value = "001";
            NAT_LIVR.Value = "LIVRO DIÁRIO DE ESCRITURAÇÃO RESUMIDA";
            TIPO.Value = "0";
        }

        private void AddFields()
        {
            this.AddField(NUM_ORD);
            this.AddField(NAT_LIVR);
            this.AddField(TIPO);
            this.AddField(COD_HASH_AUX);
        }
    }
}
