/*
 * Abstract base for a DIME record. It holds a REG field whose value comes from the constructor, an
 * ordered Campos list and a list of child Registros. Subclasses add fields with AddField and
 * children with AddRecord or AddRecords, and they implement Append to decide when to call
 * AppendLine. AppendLine writes nothing if any field value is null. Otherwise it writes the REG
 * field and then every field in order, appends any text produced by executeBefore, and increments
 * Count only after all of that succeeded. GetCountSum then adds the direct children's Count to
 * this record's own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.DIME
{
    public abstract class RegistroDime : IRegistroDime
    {
        /// <summary>
        /// Written first on every line and exposed as RecordName. Its Value is set once in the
        /// constructor.
        /// </summary>
        private readonly Alpha _registro = new Alpha("REG", 2, true); // REGISTRO
        protected RegistroDime(string registro)
        {
            _registro.Value = registro;

            Registros = new List<IRegistroDime>();

            Campos = new List<ICampo>();
        }

        public abstract void Append(IStringBuilder stringBuilder);

        public virtual IList<ICampo> Campos { get; set; }

        public virtual IList<IRegistroDime> Registros { get; set; }

        /// <summary>
        /// Append all Campos.Value in delimited mode
        /// </summary>
        /// <exception cref="Exception"></exception>
        public void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore = null)
        {
            try
            {
                // Se algum campo estiver nulo
                // não precisa gravar
                if (Campos.Any(v => v.Value == null))
                {
                    return;
                }

                // executeBefore runs into a separate buffer before this record's line is written,
                // yet its output is appended after the fields. The callback's text therefore ends
                // up on the line or lines that follow this record.
                IStringBuilder result = null;
                if (executeBefore != null)
                {
                    result = new StringBuilderSped(new StringBuilder());
                    executeBefore(result);
                }


                // It's not the first line
                if (stringBuilder.Length > 0)
                {
                    // A newline is added only between lines, so the output never starts with a
                    // blank line and ends without a trailing newline.
                    stringBuilder.Append(Environment.NewLine);
                }

                AppendField(stringBuilder, _registro);

                foreach (var campo in Campos)
                {
                    try
                    {
                        // A failing field is wrapped with its Name, and the outer catch wraps it
                        // again with the REG value. The message chain therefore reads record, then
                        // field, then the original error.
                        AppendField(stringBuilder, campo);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception($"Erro ao processar campo [{campo.Name}]", ex);
                    }
                }

                // A callback that wrote nothing adds no extra newline.
                if (result != null && result.Length > 0)
                {
                    stringBuilder.Append(Environment.NewLine);
                    stringBuilder.Append(result);
                }

                // somente depois de tudo ter sido processado
                Count++;
            }
            catch (Exception ex)
            {
                throw new Exception($"Erro ao processar registro [{_registro.Value}]", ex);
            }
        }

        protected void AddRecords(List<IRegistroDime> registros)
        {
            // An empty list adds no children.
            if (registros.IsEmpty())
                return;

            foreach (var registro in registros)
            {
                AddRecord(registro);
            }
        }

        private static void AppendField(IStringBuilder stringBuilder, ICampo campo)
        {
            stringBuilder.Append(campo);
        }

        /// <summary>
        /// Returns the same instance, so a subclass can add a child and keep a reference to it in
        /// one expression.
        /// </summary>
        protected T AddRecord<T>(T registro) where T : IRegistroDime
        {
            Registros.Add(registro);
            return registro;
        }

        /// <summary>
        /// Fields are written in the order they are added, so the order of AddField calls sets the
        /// column order on the line.
        /// </summary>
        protected T AddField<T>(T field) where T : ICampo
        {
            Campos.Add(field);
            return field;
        }

        public string RecordName => _registro.Value.ToString();

        public virtual int Count { get; set; }

        /// <summary>
        /// Adds only the direct children's Count, not their GetCountSum, so grandchildren are left
        /// out. For example, an own Count of 1 and two children with Count 3 and 2 give 6. A null
        /// Registros list counts as no children.
        /// </summary>
        public long GetCountSum()
        {
            var totalRegistros = 0;

            foreach (var registro in Registros ?? new List<IRegistroDime>())
            {
                totalRegistros += registro.Count;
            }

            return totalRegistros + Count;
        }
    }
}
