/*
 * Base for convênio records. Each record has a leading REG field holding the identifier given to
 * the constructor, followed by the fields that subclasses register with AddField, in registration
 * order. AppendLine writes them as one line into a shared builder and puts a newline before it
 * only when the builder already has text, so the output has no blank first line. Output from
 * executeBefore is built in a separate builder first but appended after this record's line. Field
 * errors are wrapped with the field name, then with the record identifier.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.Convenio
{
    /// <summary>
    /// Representação de um registro.
    /// </summary>
    public abstract class RegistroConvenio : IRegistroConvenio
    {
        public int Contador { get; set; }

        /// <summary>
        /// The REG field always comes first on the line. Its value is set once, by the constructor.
        /// </summary>
        private ICampo _registro = new Alpha("REG", 255, false, false);

        protected RegistroConvenio(string registro)
        {
            _registro.Value = registro;
            Campos = new List<ICampo>();
        }

        protected void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore = null)
        {
            try
            {
                IStringBuilder outLines = null;

                if (executeBefore != null)
                {
                    outLines = new StringBuilderSped(new StringBuilder());
                    // This runs before the record is written, yet its output is placed on the
                    // lines that follow the record.
                    executeBefore(outLines);
                }

                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(Environment.NewLine);
                }

                AppendField(stringBuilder, _registro);

                foreach (var campo in Campos)
                {
                    try
                    {
                        AppendField(stringBuilder, campo);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception($"Erro ao processar campo [{campo.Name}]", ex);
                    }
                }

                // Added only when executeBefore produced text, so an empty callback adds no blank
                // line.
                if (outLines != null && outLines.Length > 0)
                {
                    stringBuilder.Append(Environment.NewLine);
                    stringBuilder.Append(outLines);
                }
            }
            catch (Exception e)
            {
                throw new Exception($"Erro ao processar registro [{_registro.Value}] {e}");
            }
        }

        private static void AppendField(IStringBuilder stringBuilder, ICampo campo)
        {
            stringBuilder.Append(campo);
        }

        /// <summary>
        /// Returns the same field so a subclass can keep a reference and set its Value later. The
        /// order of calls fixes the column order.
        /// </summary>
        protected T AddField<T>(T field) where T : ICampo
        {
            Campos.Add(field);
            return field;
        }

        public virtual IList<ICampo> Campos { get; set; }

        /// <summary>
        /// Appends the specified stringBuilder.
        /// </summary>
        /// <param name="stringBuilder">The stringBuilder.</param>
        public abstract void Append(IStringBuilder stringBuilder);
    }
}
