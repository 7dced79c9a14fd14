/*
 * Provides the base for every DMED record. It keeps an ordered list of fields, Campos, and
 * AppendLine writes them as one pipe-delimited line into a shared builder. Subclasses register
 * fields in their constructors, set the field values in Append, and then call AppendLine. A line
 * is preceded by a newline only when the builder already holds text. Optional content from
 * executeBefore is built first in a separate buffer and written on the following line.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.Dmed.Layout
{
    public abstract class RegistroDmed : IRegistroDmed
    {
        private const char Delimiter = '|';

        /// <summary>
        /// When true, only the first field of the line is written without its trailing delimiter.
        /// </summary>
        public bool NotIncludeLineDelimiter { get; set; }

        protected RegistroDmed()
        {
            Registros = new List<IRegistroDmed>();
            Campos = new List<ICampo>();
        }
        public IList<ICampo> Campos { get; set; }
        public IList<IRegistroDmed> Registros { get; set; }

        public void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore = null)
        {
            try
            {
                IStringBuilder body = null;
                // The callback runs before the line is written, but into its own buffer. Its
                // output can therefore be placed after this line without mixing into the shared
                // builder.
                if (executeBefore != null)
                {
                    body = new StringBuilderSped(new System.Text.StringBuilder());
                    executeBefore(body);
                }

                // A newline goes only between lines, so the output never starts with a blank line
                // and the last line has no trailing newline.
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(Environment.NewLine);
                }

                foreach (var campo in Campos)
                {
                    // Every field is normally followed by a pipe. With fields RESPO and 123, the
                    // line is RESPO|123|, and with the flag set it is RESPO123|.
                    var setSemDelimiter = NotIncludeLineDelimiter && Campos.First() == campo;
                    ApendField(stringBuilder, campo, setSemDelimiter);
                }

                // An empty callback buffer adds nothing, not even a newline.
                if (body != null && body.Length > 0)
                {
                    stringBuilder.Append(Environment.NewLine);
                    stringBuilder.Append(body);
                }

            }
            catch (Exception ex)
            {
                // Any failure while building the line is wrapped, and the original exception is
                // kept as the inner exception.
                throw new Exception("Erro ao processar registro", ex);
            }
        }

        protected virtual void ApendField(IStringBuilder stringBuilder, ICampo campo, bool noIncludeDelimiter)
        {
            stringBuilder.Append(campo);
            if (!noIncludeDelimiter)
            {
                stringBuilder.Append(Delimiter);
            }
        }

        /// <summary>
        /// The field is returned so that a subclass can register and keep it in one expression.
        /// Registration order is the output order.
        /// </summary>
        protected T AddField<T>(T field) where T : ICampo
        {
            Campos.Add(field);
            return field;
        }

        protected void AddRecords(IList<IRegistroDmed> registros)
        {
            // An empty list returns early and adds nothing.
            if (registros.IsEmpty())
            {
                return;
            }

            foreach (var registro in registros)
            {
                AddRecord(registro);
            }
        }

        protected T AddRecord<T>(T registro) where T : IRegistroDmed
        {
            Registros.Add(registro);
            return registro;
        }


        public abstract void Append(IStringBuilder stringBuilder);
    }
}
