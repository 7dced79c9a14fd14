/*
 * Child "0455" record that writes one NORMA line for the norm text handed over by its parent
 * through AppendNorma.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco0
{
    public class Registro0455 : Registro, IRegistroInformacaoComplementar
    {
        private string _normaReferenciada;
        private readonly Campos.Alpha _norma = new Campos.Alpha("NORMA");

        public Registro0455() : base("0455")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_norma);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // A null, empty or whitespace-only norm writes nothing, so an entry without a norm
            // gets no 0455 line.
            if (string.IsNullOrWhiteSpace(_normaReferenciada))
                return;

            _norma.Value = _normaReferenciada;
            AppendLine(stringBuilder);
        }

        public void AppendNorma(IStringBuilder stringBuilder, string norma)
        {
            // Stored first because the params Append reads the norm from this field.
            _normaReferenciada = norma;
            Append(stringBuilder);
        }
    }
}
