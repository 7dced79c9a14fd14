/*
 * Base for DCI records: each AppendLine call writes one record's fields, in Campos order, into the
 * builder, with Environment.NewLine between records.
 */
using System;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DCI.Mensal.Registros
{
    public abstract class RegistroDCI : Registro
    {
        public RegistroDCI(string registro) : base(registro)
        {
            NewLineCharacter = Environment.NewLine;
        }

        public override void AppendLine(IStringBuilder stringBuilder)
        {
            try
            {
                // The newline goes before a record only when the builder already has text, so the
                // output has no trailing newline.
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(NewLineCharacter);
                }

                // The delimiter flag controls the leading pipe and is also passed to ApendField
                // for each field.
                if (!NotIncludeLineDelimiter)
                {
                    stringBuilder.Append("|");
                }

                for (var i = 0; i < Campos.Count; i++)
                {
                    var c = Campos[i];
                    var notIncludeLineDelimiter = NotIncludeLineDelimiter;

                    ApendField(ref stringBuilder, ref c, notIncludeLineDelimiter);
                }
                // Count rises only after every field was appended without error.
                Count++;
            }
            catch (Exception ex)
            {
                throw new Exception($"Erro ao processar registro [{_registro.Value}]", ex);
            }
        }
    }
}
