/*
 * Base for DIRF records: subclasses register their fields with AddField and their child records
 * with AddRecord or AddRecords, and AppendLine writes the fields as one pipe-delimited line.
 * ApendField is the per-field hook, so a subclass can change how a field and its delimiter are
 * written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Dirf.Layout
{
    public abstract class RegistroDirf : IRegistroDirf
    {
        private const char Delimiter = '|';

        /// <summary>
        /// Registro Dirf
        /// </summary>
        protected RegistroDirf()
        {
            Registros = new List<IRegistroDirf>();
            Campos = new List<ICampo>();
        }

        public IList<ICampo> Campos { get; set; }

        public IList<IRegistroDirf> Registros { get; set; }

        /// <summary>
        /// Starts a new line only when the output already has text, so the first record has no
        /// leading blank line. The executeBefore callback runs first, but into a separate buffer
        /// whose text is added after this record's fields, on its own line, and only if non-empty.
        /// Any failure, including one from the callback, is rethrown wrapped with the original as
        /// the inner exception.
        /// </summary>
        public void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore = null)
        {
            try
            {
                IStringBuilder auxStringBilder = null;

                if (executeBefore != null)
                {
                    auxStringBilder = new StringBuilderSped(new System.Text.StringBuilder());
                    executeBefore(auxStringBilder);
                }

                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(Environment.NewLine);
                }

                foreach (var campo in Campos)
                {
                    // Only the first field can drop its delimiter: with NotIncludeLineDelimiter
                    // set, fields A and B give AB|, and without it A|B|.
                    var noIncludeDelimiter = NotIncludeLineDelimiter && Campos.First() == campo;

                    ApendField(stringBuilder, campo, noIncludeDelimiter);
                }

                if (auxStringBilder != null && auxStringBilder.Length > 0)
                {
                    stringBuilder.Append(Environment.NewLine);
                    stringBuilder.Append(auxStringBilder);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao processar registro", ex);
            }
        }

        public abstract void Append(IStringBuilder stringBuilder);

        public abstract void Append(IStringBuilder stringBuilder, params object[] parametro);

        public bool NotIncludeLineDelimiter { get; set; }

        protected virtual void ApendField(IStringBuilder stringBuilder, ICampo campo, bool noIncludeDelimiter)
        {
            stringBuilder.Append(campo);
            if (noIncludeDelimiter == false)
            {
                stringBuilder.Append(Delimiter);
            }
        }

        protected T AddField<T>(T field) where T : ICampo
        {
            Campos.Add(field);
            return field;
        }

        protected void AddRecords(IList<IRegistroDirf> registros)
        {
            if (registros.IsEmpty())
            {
                return;
            }

            foreach (var registro in registros)
            {
                AddRecord(registro);
            }
        }

        protected T AddRecord<T>(T registro) where T : IRegistroDirf
        {
            Registros.Add(registro);
            return registro;
        }
    }
}
