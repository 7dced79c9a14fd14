using System.Linq;
using GaldeZa.DI.Lcdpr.Layout.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Lcdpr.Layout.Bloco0
{
    public class Registro0010 : RegistroLcdpr
    {
        private readonly ILcdprStore _LcdprStore;
        /// <summary>
        /// Single-digit, zero-padded numeric field holding the only value this record writes.
        /// </summary>
        private readonly NumericoZeroEsquerdaLcpr _FormadeApuracao = new NumericoZeroEsquerdaLcpr("FormadeApuracao",1, true, true);

        public Registro0010(ILcdprStore LcdprStore)
            : base("0010")
        {
            _LcdprStore = LcdprStore;
            NotIncludeLineDelimiter = true;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_FormadeApuracao);

        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            SetCamposFixos();
            AppendLine(stringBuilder);

            foreach (var registro in Registros)
                registro.Append(stringBuilder);
        }

        private void SetCamposFixos()
        {
            // Requires at least one entry in lcdprRegistro0010. Only the first entry is read, and
            // any others are ignored.
            var Registro0010 = _LcdprStore.LcdprRegistro0000.lcdprRegistro0010.FirstOrDefault();
            // The counter is incremented once for the one line this record writes.
            _LcdprStore.QuantidadeRegistros++;
            _FormadeApuracao.Value = Registro0010.FormadeApuracao;
        }
    }
}
