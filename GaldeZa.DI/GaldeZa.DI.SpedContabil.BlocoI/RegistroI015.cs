/*
 * Writes one line holding a fixed COD_CTA_RES value. It uses the same rule as I012: it is skipped
 * when the bookkeeping form is LivroGeral or LivroBalancete.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Dominio.SpedContabil;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedContabil.BlocoI
{
    public class RegistroI015 : Registro
    {
        private IContabilStore _contabilStore;

        private readonly Alpha COD_CTA_RES = new Alpha("COD_CTA_RES");

        public RegistroI015(IContabilStore contabilStore) : base("I015")
        {
            _contabilStore = contabilStore;
            SetFields();
            AddFields();
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The check reads the store at write time. The field value itself was fixed in the
            // constructor.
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
            COD_CTA_RES.Value = "XXXXXXX";
        }

        private void AddFields()
        {
            this.AddField(COD_CTA_RES);
        }
    }
}
