/*
 * Base for DES records. It holds the REG value, the ordered Campos written after it, child records
 * in Registros, and a Count of the lines it has written. Subclasses register fields with AddField
 * and call AppendLine from Append. GetSum gathers these line counts, and the trailer uses them for
 * its total.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.DES.DesCuritibaPr.Settings
{
    public abstract class RegistroDesPr : IRegistroDesPr
    {
        private readonly Alpha _registro = new Alpha("REG", 4, true, true);
        private readonly ILog _log = LogFactory.GetLog<RegistroGiaSp>();

        protected RegistroDesPr(string registro)
        {
            _registro.Value = registro;
            Registros = new List<IRegistroGia>();
            Campos = new List<ICampo>();
        }

        public string RecordName
        {
            get { return _registro.Value.ToString(); }
        }

        /// <summary>
        /// Adds the Count of each direct child to this record's own Count, treating a null
        /// Registros as empty; grandchildren are not visited. For example, children with Count 3
        /// and 4 and an own Count of 1 give 8.
        /// </summary>
        public long GetSum()
        {
            var sum = 0;

            foreach (var registro in Registros ?? new List<IRegistroGia>())
            {
                sum += registro.Count;
            }

            return sum + Count;
        }

        public virtual IList<ICampo> Campos { get; set; }
        public virtual IList<IRegistroGia> Registros { get; set; }
        public virtual int Count { get; set; }

        public abstract void Append(IStringBuilder stringBuilder);

        /// <summary>
        /// A line break is written only when the buffer already holds text, so the first line has
        /// no leading break. The callback writes into a separate buffer, which is appended on its
        /// own line after this record's fields. This lets a record produce dependent lines that
        /// follow its own.
        /// </summary>
        public void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore = null)
        {
            try
            {
                IStringBuilder extraContent = null;
                if (executeBefore != null)
                {
                    extraContent = new StringBuilderSped(new StringBuilder());
                    executeBefore(extraContent);
                }
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(Environment.NewLine);
                }
                AppendField(stringBuilder, _registro);
                foreach (var field in Campos)
                {
                    try
                    {
                        AppendField(stringBuilder, field);
                    }
                    catch (Exception ex)
                    {
                        // Errors are wrapped twice, first with the field name and then with the
                        // REG value, so the exception chain identifies both the record and the
                        // field.
                        throw new Exception($"Erro ao processar campo [{field.Name}]", ex);
                    }
                }
                if (extraContent != null && extraContent.Length > 0)
                {
                    stringBuilder.Append(Environment.NewLine);
                    stringBuilder.Append(extraContent);
                }
                // Count rises by one per call and counts only this record's line, not any lines
                // the callback produced.
                Count++;
            }
            catch (Exception ex)
            {
                throw new Exception($"Erro ao processar registro [{_registro.Value}]", ex);
            }
        }

        protected void AddRecords(IList<IRegistroGia> registros)
        {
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

        protected T AddRecord<T>(T registro)
            where T : IRegistroGia
        {
            Registros.Add(registro);
            return registro;
        }

        protected T AddField<T>(T field)
            where T : ICampo
        {
            // Fields are written in the order they are added.
            Campos.Add(field);
            return field;
        }

        public int Contador { get; set; }
    }
}
