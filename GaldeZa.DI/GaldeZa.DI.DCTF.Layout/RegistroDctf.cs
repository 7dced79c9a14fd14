/*
 * Base for DCTF records. Each record holds ordered fields (Campos) that are written as one text
 * line, child records (Registros) and a Count of the lines it has written. Subclasses implement
 * Append to set field values and call AppendLine for each line, and GetSum then totals the lines
 * of the record and its direct children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DCTF.Layout
{
    public abstract class RegistroDctf : IRegistroDctf
    {
        public IList<ICampo> Campos { get; set; }

        public IList<IRegistroDctf> Registros { get; set; }

        public int Count { get; set; }

        protected RegistroDctf()
        {
            Registros = new List<IRegistroDctf>();
            Campos = new List<ICampo>();
        }

        public abstract void Append(IStringBuilder stringBuilder);

        /// <summary>
        /// A newline is added only when the builder already has text, so the output has no leading
        /// blank line and no trailing newline. Count rises only after every field is written, and
        /// any failure is rethrown wrapped, with the original as the inner exception.
        /// </summary>
        public void AppendLine(IStringBuilder stringBuilder)
        {
            try
            {
                if (stringBuilder.Length > 0)
                    stringBuilder.Append(Environment.NewLine);

                foreach (var campo in Campos)
                    ApendField(stringBuilder, campo);


                this.Count++;
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao processar registro", e);

            }
        }

        /// <summary>
        /// Counts one level only: the record's own Count plus each direct child's Count, not
        /// grandchildren. Example: 3 own lines and children with 2 and 5 give 10.
        /// </summary>
        public long GetSum() => (Registros ?? new List<IRegistroDctf>()).Sum(registroGia => registroGia.Count) + Count;

        /// <summary>
        /// Virtual so a subclass can change how a single field is written; the default appends the
        /// field as given.
        /// </summary>
        protected virtual void ApendField(IStringBuilder stringBuilder, ICampo campo) => stringBuilder.Append(campo);

        protected T AddField<T>(T field) where T : ICampo
        {
            Campos.Add(field);
            return field;
        }

        /// <summary>
        /// An empty list returns early; otherwise each entry is added in order.
        /// </summary>
        protected void AddRecords(IList<IRegistroDctf> registros)
        {
            if (registros.IsEmpty())
                return;

            foreach (var registro in registros)
                AddRecord<IRegistroDctf>(registro);
        }

        protected T AddRecord<T>(T registro) where T : IRegistroDctf
        {
            this.Registros.Add(registro);
            return registro;
        }
    }
}
