/*
 * Base for the Barueri records. It holds the record code, the ordered field list and the child
 * record list, and each AppendLine call writes one line made of the code followed by every field.
 * Subclasses add fields in their constructors and override Append. Count tracks how many lines
 * this record has written, and GetSum adds the children's counts to it.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.DES.DesBarueri.Settings
{
    public abstract class RegistroDesBarueri : IRegistroDesBarueri
    {
        /// <summary>
        /// The default Append writes nothing, so a subclass that does not override it produces no
        /// line.
        /// </summary>
        public virtual void Append(IStringBuilder stringBuilder) { }

        private readonly Alpha _registro = new Alpha("REG", 3, true, true);
        private readonly ILog _log = LogFactory.GetLog<RegistroGiaSp>();

        /// <summary>
        /// The code passed here becomes the first value on every line and the RecordName. The lists
        /// start empty so that AddField and AddRecord work right away.
        /// </summary>
        protected RegistroDesBarueri(string registro)
        {
            _registro.Value = registro;
            Registros = new List<IRegistroGia>();
            Campos = new List<ICampo>();
        }

        
        public string RecordName => _registro.Value.ToString();
        /// <summary>
        /// Adds each child's Count to this record's own, and a null Registros counts as no
        /// children. For example, children with counts 3 and 5 plus an own count of 1 give 9. Only
        /// direct children are counted, and the int total is widened to long on return.
        /// </summary>
        public long GetSum()
        {
            var soma = 0;

            foreach (var registro in Registros ?? new List<IRegistroGia>())
                soma += registro.Count;

            return soma + Count;
        }
        public virtual IList<ICampo> Campos { get; set; }
        public virtual IList<IRegistroGia> Registros { get; set; }
        public virtual int Count { get; set; }

        /// <summary>
        /// Output from executeBefore is first written to a separate builder and then placed on a
        /// new line after this record's fields, so although it runs first, it appears below the
        /// record line.
        /// </summary>
        public void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore = null)
        {
            try
            {
                IStringBuilder executedStringBuilder = null;

                if (executeBefore != null)
                {
                    executedStringBuilder = new StringBuilderSped(new System.Text.StringBuilder());
                    executeBefore(executedStringBuilder);
                }

                var environmentNewLine = Environment.NewLine;

                // The newline goes before the record rather than after it, so the first line of
                // the output has no blank line ahead of it.
                if (stringBuilder.Length > 0)
                    stringBuilder.Append(environmentNewLine);

                AppendField(stringBuilder, _registro);

                foreach (var campo in Campos)
                {
                    try
                    {
                        AppendField(stringBuilder, campo);
                    }
                    catch (Exception ex)
                    {
                        // Field errors are wrapped with the field name, and the outer catch wraps
                        // them again with the record code, so the message chain names both.
                        throw new Exception($"Erro ao processar campo [{campo.Name}]", ex);
                    }
                }

                if (executedStringBuilder != null && executedStringBuilder.Length > 0)
                {
                    stringBuilder.Append(environmentNewLine);
                    stringBuilder.Append(executedStringBuilder);
                }

                // Count rises only after the whole line is written; a failure leaves it unchanged.
                Count++;
            }
            catch (Exception ex)
            {
                throw new Exception($"Erro ao processar registro [{_registro.Value}]", ex);
            }
        }

        protected void AddRecords(IList<IRegistroGia> registros)
        {
            // Nothing is added when IsEmpty reports the list empty; otherwise the children are
            // added in list order.
            if (registros.IsEmpty())
                return;

            foreach (var registro in registros)
                AddRecord(registro);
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


        public int Contador { get; set; }
    }
}
