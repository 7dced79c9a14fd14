/*
 * Writes record 90, the trailer, whose only field QTD_DAC holds a line count. Append counts the
 * non-empty lines already in the builder and starts from 1 so the trailer itself is included. With
 * ten earlier lines, for example, the field gets 11, padded to five characters. It must be
 * appended after every other record.
 */
using System.IO;
using GaldeZa.DI.DAC.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAC.Registros
{
    public class Tipo90_Totalizador_Da_Dac : RegistroDac
    {
        private readonly NumericoDac _quantidadeDac =
            new NumericoDac("QTD_DAC", 5);

        public Tipo90_Totalizador_Da_Dac() : base("90")
        {
            AddField(_quantidadeDac);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var numeroDeLinhas = 1;

            using (var sr = new StringReader(stringBuilder.ToString()))
            {
                string linha;
                while ((linha = sr.ReadLine()) != null)
                {
                    if (!linha.Equals(string.Empty))
                    {
                        numeroDeLinhas++;
                    }
                }
            }

            _quantidadeDac.Value = numeroDeLinhas;

            AppendLine(stringBuilder);
        }
    }
}
