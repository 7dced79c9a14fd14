/*
 * Writes record 0001, whose single field holds fixed text, and then any child records in
 * Registros.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.FCI.Bloco0
{
    public class Registro0001 : Registro
    {
        #region Atributos Privados.
        
        readonly Alpha _textoPadraoUtf8 = new Alpha("TEXTO_PADRAO_UTF8", 150);
        #endregion

        public Registro0001()
            : base("0001")
        {
            AddFields();
        }

        private void AddFields()
        {
            this.AddField(_textoPadraoUtf8);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            SetCampos();

            AppendLine(stringBuilder);

            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }
        }

        private void SetCampos()
        {
            // Assigned on every Append even though the value never changes. The string mixes plain
            // text with characters such as ç, ñ, Ü and ß.
            _textoPadraoUtf8.Value = "Texto em caracteres UTF-8: (dígrafo BR)'ção',(dígrafo espanhol-enhe)'ñ',(trema)'Ü',(ordinais)'ªº',(ligamento s+z alemão)'ß'.";
        }
    }
}
