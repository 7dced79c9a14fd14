/*
 * Abstract base for one record of a text layout: a fixed "REG" field holding the record code, then
 * the fields in Campos, plus child records in Registros. Subclasses build their content by calling
 * AddField and AddRecord. AppendLine writes the code and then each field, in list order, as one
 * line. It can also attach extra lines produced by a callback. Count tallies the lines written,
 * and GetSum adds the children's counts to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.GIA.GiaSP;
using TaxOne.Tipos;

namespace GaldeZa.DI.DiefPA.Settings
{
    public abstract class RegistroDiefPa : IRegistroGia
    {
        private readonly Alpha _registro = new Alpha("REG", 2, true, true);
        public IList<ICampo> Campos { get; set; }
        public virtual void Append(Sped.IStringBuilder stringBuilder) => throw new NotSupportedException();
        public IList<IRegistroGia> Registros { get; set; }
        public int Count { get; set; }

        protected RegistroDiefPa(string registro)
        {
            _registro.Value = registro;
            Registros = new List<IRegistroGia>();
            Campos = new List<ICampo>();
        }
        
        public void AppendLine(Sped.IStringBuilder stringBuilder, Action<Sped.IStringBuilder> executeBefore = null)
        {
            try
            {
                Sped.IStringBuilder custom = null;
                if (executeBefore != null)
                {
                    // The callback writes into its own builder first. That way its output can be
                    // placed after this record's fields even though it runs before them.
                    custom = new StringBuilderSped(new StringBuilder());
                    executeBefore(custom);
                }

                // A newline separates records, and an empty builder gets none, so the output never
                // starts with a blank line.
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(Environment.NewLine);
                }

                AppendField(stringBuilder, _registro);

                foreach (ICampo campo in Campos)
                {
                    try
                    {
                        AppendField(stringBuilder, campo);
                    }
                    catch (Exception ex)
                    {
                        // The outer catch wraps this again with the record code, so the exception
                        // chain reads record, then field.
                        throw new Exception($"Erro ao processar campo [{campo.Name}]", ex);
                    }
                }

                if (custom != null && custom.Length > 0)
                {
                    stringBuilder.Append(Environment.NewLine);
                    stringBuilder.Append(custom);
                }

                // Counts one per call, whatever the callback added, and only after every field was
                // appended; a throw leaves Count unchanged.
                Count++;
            }
            catch (Exception e)
            {
                throw new Exception($"Erro ao processar registro [{_registro.Value}]", e);
            }
        }

        protected void AddRecords(IEnumerable<IRegistroGia> registros)
        {
            if (registros.IsEmpty())
            {
                return;
            }

            foreach (IRegistroGia registro in registros)
            {
                AddRecord(registro);
            }
        }

        private static void AppendField(Sped.IStringBuilder stringBuilder, ICampo campo)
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

        public string RecordName => _registro.Value.ToString();

        public long GetSum()
        {
            // Adds each child's Count, not its GetSum, so grandchildren are not included. For
            // example, Count 1 with children counting 3 and 2 gives 6. A null Registros counts as
            // no children.
            return (Registros ?? new List<IRegistroGia>()).Sum(registroGia => registroGia.Count) + Count;
        }
    }   
}
