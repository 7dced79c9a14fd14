/*
 * Base for GIA RS output records. Each record holds a REG field, an ordered list of fields and a
 * list of child records, and writes itself as one line of text. Subclasses register their fields
 * and children in their constructors through AddField and AddRecord. They then call AppendLine,
 * which writes REG followed by every field in the order added and counts each line written.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.GIA.GiaRS
{
    public abstract class RegistroGiaRS : IRegistroGia
    {
        /// <summary>
        /// The default does nothing; subclasses override it to write their line.
        /// </summary>
        public virtual void Append(IStringBuilder stringBuilder) { }

        public virtual IList<ICampo> Campos { get; set; }

        public virtual IList<IRegistroGia> Registros { get; set; }

        /// <summary>
        /// Incremented once per successful AppendLine and never reset in this class.
        /// </summary>
        public virtual int Count { get; set; }

        private readonly Alpha _registro = new Alpha("REG", 4, true);
        private ILog log = LogFactory.GetLog<RegistroGiaRS>();

        /// <summary>
        /// Sets the REG value and creates empty lists, so Campos and Registros start non-null.
        /// </summary>
        protected RegistroGiaRS(string registro)
        {
            _registro.Value = registro;
            Registros = new List<IRegistroGia>();
            Campos = new List<ICampo>();
        }

        public void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore = null)
        {
            try
            {
                // executeBefore runs first into its own buffer, but its output is placed after
                // this record's line, on a new line, and only when it wrote something.
                IStringBuilder before = null;
                if (executeBefore != null)
                {
                    before = new StringBuilderSped(new System.Text.StringBuilder(1000));
                    executeBefore(before);
                }
                // The newline goes before the record rather than after, so the first record
                // written into an empty builder does not start with a blank line.
                if (stringBuilder.Length > 0) stringBuilder.Append(Environment.NewLine);
                AppendField(stringBuilder, _registro);
                foreach (ICampo campo in Campos)
                {
                    try
                    {
                        AppendField(stringBuilder, campo);
                    }
                    catch (Exception ex)
                    {
                        // Wrapping with the field name here, and again with the record name in the
                        // outer catch, gives an exception chain that names both the record and the
                        // failing field. Count is not incremented when anything throws.
                        throw new Exception(string.Format("Erro ao processar campo [{0}]",
                            campo.Name), ex);
                    }
                }
                if (before != null && before.Length > 0)
                {
                    stringBuilder.Append(Environment.NewLine);
                    stringBuilder.Append(before);
                }
                Count++;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Erro ao processar registro [{0}]", _registro.Value), ex);
            }
        }

        protected void AddRecords(IList<IRegistroGia> registros)
        {
            // An empty list adds nothing; otherwise the children keep the given order.
            if (registros.IsEmpty()) return;
            foreach (IRegistroGia reg in registros)
                AddRecord(reg);
        }

        private static void AppendField(IStringBuilder stringBuilder, ICampo campo)
        {
            stringBuilder.Append(campo);
        }

        /// <summary>
        /// Returns its argument so a subclass can register a record and keep a typed reference to
        /// it in one expression.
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

        public string RecordName
        {
            get { return _registro.Value.ToString(); }
        }
        public long GetSum()
        {
            // This base type does not compute sums; any call throws.
            throw new NotSupportedException();
        }

    }
}
