/*
 * Base for fixed-layout records: each record writes its REG field and then its registered fields
 * as one line of text, and it can hold child records whose line counts roll up into a total.
 * Subclasses add fields with AddField in the order they must appear and set their values before
 * calling AppendLine. AppendLine can also take a callback that writes child lines into a separate
 * buffer. That callback runs first, but its lines are placed after the parent line. Count tracks
 * the lines this record wrote, and GetSum adds the Count of each direct child.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.DIF.DIF_TO
{
    public abstract class RegistroDifTo : IRegistroGia
    {
        /// <summary>
        /// One-character REG field, set to the record letter by the constructor and written first
        /// on every line.
        /// </summary>
        private readonly Alpha _registro = new Alpha("REG", 1, isMandatory: true, isFixed: true);

        protected RegistroDifTo(string registro)
        {
            _registro.Value = registro;
            Registros = new List<IRegistroGia>();
            Campos = new List<ICampo>();
        }

        public void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore = null)
        {
            try
            {
                IStringBuilder stringBuilderBefore = null;
                // The callback runs into its own builder before the parent fields are written, so
                // its lines can be placed after this record's line instead of ahead of it.
                if (executeBefore != null)
                {
                    stringBuilderBefore = new StringBuilderSped(new System.Text.StringBuilder());
                    executeBefore(stringBuilderBefore);
                }

                // A newline goes in only between lines, so the first line written to an empty
                // builder has no leading blank line.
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
                        // The field name is added here, and the outer catch wraps the error again
                        // with the record letter, so a failure names both the record and the
                        // field.
                        throw new Exception($"Erro ao processar campo [{campo.Name}]", ex);
                    }
                }

                // Child output is appended only when non-empty, which avoids a trailing blank line
                // when the callback wrote nothing.
                if (stringBuilderBefore is { Length: > 0 })
                {
                    stringBuilder.Append(Environment.NewLine);
                    stringBuilder.Append(stringBuilderBefore);
                }

                // Counts this record's own line; it is reached only when every field was written
                // without error.
                Count++;
            }
            catch (Exception ex)
            {
                throw new Exception($"Erro ao processar registro [{_registro.Value}]", ex);
            }
        }

        protected void AddRecords(List<IRegistroGia> registros)
        {
            if (registros.IsEmpty()) { return; }
            foreach (var registro in registros)
            {
                AddRecord(registro);
            }
        }

        private static void AppendField(IStringBuilder stringBuilder, ICampo campo)
        {
            stringBuilder.Append(campo);
        }

        protected T AddRecord<T>(T registro) where T : IRegistroGia
        {
            Registros.Add(registro);
            return registro;
        }

        protected T AddField<T>(T field) where T : ICampo
        {
            Campos.Add(field);
            return field;
        }

        public virtual void Append(IStringBuilder stringBuilder) { }

        public virtual IList<ICampo> Campos { get; set; }
        public virtual IList<IRegistroGia> Registros { get; set; }
        public virtual int Count { get; set; }

        public string RecordName => _registro.Value.ToString();

        /// <summary>
        /// Sums only direct children, not grandchildren. Example: a record that wrote one line and
        /// has two children that wrote 1 and 0 lines returns 2.
        /// </summary>
        public long GetSum()
        {
            var totalRegistrosDestaRecord = 0;
            var registros = Registros ?? new List<IRegistroGia>();
            foreach (var registro in registros)
            {
                totalRegistrosDestaRecord += registro.Count;
            }
            return totalRegistrosDestaRecord + Count;
        }
    }
}
