/*
 * Base class for the records of a GIA SP text file. Each record holds its record code, an ordered
 * list of fields and a list of child records. AppendLine writes one line per call. It first
 * renders any children into a separate buffer through the executeBefore callback, then fills the
 * child-quantity fields from the children's counts, then writes the record's own fields, and
 * finally appends the children's text after that line. Each record counts its own lines in Count,
 * which GetSum and the parent's quantity fields read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.GIA.GiaSP
{
    public abstract class RegistroGiaSp : IRegistroGia
    {
        public abstract void Append(IStringBuilder stringBuilder);

        /// <summary>
        /// The record code, written as the first field of every line this record produces.
        /// </summary>
        private readonly AlphaGiaSp _registro = new AlphaGiaSp("REG", 2, true, true);
        private ILog log = LogFactory.GetLog<RegistroGiaSp>();

        protected RegistroGiaSp(string registro)
        {
            _registro.Value = registro;

            Registros = new List<IRegistroGia>();

            Campos = new List<ICampo>();
        }

        public string RecordName
        {
            get { return _registro.Value.ToString(); }
        }

        public virtual IList<ICampo> Campos { get; set; }
        public virtual IList<IRegistroGia> Registros { get; set; }
        public virtual int Count { get; set; }
        /// <summary>
        /// Adds this record's Count to each direct child's Count, and goes only one level deep. For
        /// example, a record written once with children at 3 and 2 gives 6. After an AppendLine
        /// with executeBefore, though, the children counted by quantity fields have been reset to
        /// 0.
        /// </summary>
        public long GetSum() => (Registros ?? new List<IRegistroGia>()).Sum(registro => registro.Count) + Count;

        public void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore = null)
        {
            try
            {
                IStringBuilder childrenRecords = null;

                // Children are rendered first so their counts are known when this record's
                // quantity fields are written. They go into a separate buffer so their text lands
                // after the parent line.
                if (executeBefore != null)
                {
                    childrenRecords = new StringBuilderSped(new System.Text.StringBuilder());
                    executeBefore(childrenRecords);

                    SetChieldQuantity();
                }

                // A newline is written only when the builder already holds text, so the output has
                // no leading or trailing blank line.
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
                        // Wraps a field failure with the field name. The outer catch then wraps it
                        // again with the record code, so the message chain reads record, then
                        // field, then the original error.
                        throw new Exception($"Erro ao processar campo [{field.Name}]", ex);
                    }
                }

                if (childrenRecords != null && childrenRecords.Length > 0)
                {
                    stringBuilder.Append(Environment.NewLine);
                    stringBuilder.Append(childrenRecords);
                }

                // Count rises only after the whole line, including the children's text, has been
                // written without an exception.
                Count++;
            }
            catch (Exception ex)
            {
                throw new Exception($"Erro ao processar registro [{_registro.Value}]", ex);
            }
        }

        /// <summary>
        /// For each child-quantity field, finds the first child whose RecordName matches, copies
        /// that child's Count into the field and resets the child to 0. This way the next parent
        /// line counts only its own children. For example, a child written 3 times during
        /// executeBefore sets the field to 3. If no child matches, a warning is logged and the
        /// field keeps its previous value.
        /// </summary>
        private void SetChieldQuantity()
        {
            foreach (var field in Campos)
            {
                if (field is NumericoQuantidadeFilhoGiaSp campoForQuantity)
                {
                    var reg = Registros.FirstOrDefault(c => c.RecordName == campoForQuantity.RecordName);
                    if (reg == null)
                    {
                        log.WarnFormat("Não encontrado registro filho [{0}] para o campo [{1}]", campoForQuantity.RecordName, campoForQuantity.Name);
                        continue;
                    }
                    campoForQuantity.Value = reg.Count;
                    reg.Count = 0;
                }
            }
        }

        /// <summary>
        /// Returns at once for an empty list. Otherwise each record is added in order through
        /// AddRecord.
        /// </summary>
        protected void AddRecords(IList<IRegistroGia> registros)
        {
            if (registros.IsEmpty()) return;

            foreach (var c in registros)
            {
                AddRecord(c);
            }
        }

        private static void AppendField(IStringBuilder stringBuilder, ICampo campo)
        {
            stringBuilder.Append(campo);
        }

        /// <summary>
        /// Returns its argument unchanged, so a subclass can add a child and keep a typed reference
        /// in one expression. AddField follows the same pattern.
        /// </summary>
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
    }
}
