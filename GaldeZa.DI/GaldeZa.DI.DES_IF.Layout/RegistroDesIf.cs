/*
 * Base class for DES-IF records. A record keeps its fields in Campos in the order they were added,
 * and AppendLine writes them as one line separated by '|'. Subclasses register their fields
 * through AddField in their constructors, then set the field values and call AppendLine once for
 * each line they write. Registros and AddRecords hold child records. Any exception raised while a
 * line is written is wrapped with a generic processing message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.DES_IF.Layout
{
    public abstract class RegistroDesIf : IRegistroDesIf
    {
        private const char Delimiter = '|';

        public abstract void Append(IStringBuilder stringBuilder);

        public bool NotIncludeLineDelimiter { get; set; }

        protected RegistroDesIf()
        {
            Registros = new List<IRegistroDesIf>();
            Campos = new List<ICampo>();
        }

        public IList<ICampo> Campos { get; set; }
        public IList<IRegistroDesIf> Registros { get; set; }

        /// <summary>
        /// A newline is written before the line, and only when the builder is not empty, so the
        /// file has neither a leading nor a trailing line break.
        /// </summary>
        public void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore = null)
        {
            try
            {

                // The output of executeBefore goes into a separate builder and is appended on its
                // own line after the record's fields.
                IStringBuilder executeBeforeBuilder = null;
                if (executeBefore != null)
                {
                    executeBeforeBuilder = new StringBuilderSped(new StringBuilder());
                    executeBefore(executeBeforeBuilder);
                }

                if (stringBuilder.Length > 0)
                    stringBuilder.Append(Environment.NewLine);

                var count = 0;
                foreach (var campo in this.Campos)
                {
                    count++;
                    var notIncludeDelimiter = this.NotIncludeLineDelimiter && Campos.First() == campo;
                    // Only the last field is written without a trailing delimiter; fields "a",
                    // "b", "c" come out as a|b|c.
                    if (count == Campos.Count)
                        notIncludeDelimiter = true;
                    else
                        notIncludeDelimiter = false;

                    ApendField(stringBuilder, campo, notIncludeDelimiter);
                }

                if (executeBeforeBuilder != null && executeBeforeBuilder.Length > 0)
                {
                    stringBuilder.Append(Environment.NewLine);
                    stringBuilder.Append(executeBeforeBuilder);
                }
            }
            catch (Exception ex)
            {

                // The original exception is kept as the inner exception.
                throw new Exception("Erro ao processar registro", ex);
            }
        }

        protected virtual void ApendField(IStringBuilder stringBuilder, ICampo campo, bool noIncludeDelimiter)
        {
            stringBuilder.Append(campo);
            if (!noIncludeDelimiter)
                stringBuilder.Append(Delimiter);
        }

        protected T AddField<T>(T field)
            where T : ICampo
        {
            Campos.Add(field);
            return field;
        }

        /// <summary>
        /// An empty list adds nothing; otherwise each record is appended to Registros in list
        /// order.
        /// </summary>
        protected void AddRecords(IList<IRegistroDesIf> registros)
        {
            if (registros.IsEmpty())
                return;

            foreach (var r in registros)
            {
                AddRecord(r);
            }
        }

        protected T AddRecord<T>(T registro)
            where T : IRegistroDesIf
        {
            Registros.Add(registro);
            return registro;
        }

    }

}
