/*
 * Base class for the declaration's records, each holding a REG code field plus ordered lists of
 * fields and child records. Subclasses register fields with AddField and children with AddRecord,
 * and implement Append. AppendLine writes one line, REG then each field in insertion order,
 * optionally followed by extra text, and counts the lines written. GetSum adds this record's count
 * to its children's counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GaldeZa.DI.DES.DesNovaLimaMg.Settings;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using TaxOne.Tipos.Log;
using TaxOne.Tipos;

namespace GaldeZa.DI.DES.DesNovaLimaMg.Settings
{
    public abstract class RegistroDesNovaLimaMg : IRegistroDesNovaLimaMg, IRegistroGia
    {
        public abstract void Append(IStringBuilder stringBuilder);

        readonly GaldeZa.DI.Sped.Campos.Alpha _registro = new GaldeZa.DI.Sped.Campos.Alpha("REG", 4, true, true, null);
        readonly ILog _log = LogFactory.GetLog<RegistroGiaSp>();

        /// <summary>
        /// The code goes into the REG field, and the lists start empty so subclass constructors can
        /// call AddField and AddRecord.
        /// </summary>
        protected RegistroDesNovaLimaMg(string registro)
        {
            _registro.Value = registro;
            Registros = new List<IRegistroGia>();
            Campos = new List<ICampo>();
        }

        public string RecordName { get { return _registro.Value.ToString(); } }

        /// <summary>
        /// Counts one level only, adding each direct child's Count but not its children's; for
        /// example, own Count 2 with children at 3 and 4 gives 9. A null Registros counts as no
        /// children.
        /// </summary>
        public long GetSum()
        {
            var regCount = 0;
            foreach (var registro in Registros ?? new List<IRegistroGia>())
                regCount += registro.Count;

            return regCount + Count;
        }

        public virtual IList<ICampo> Campos { get; set; }
        public virtual IList<IRegistroGia> Registros { get; set; }
        public virtual int Count { get; set; }

        public void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore = null)
        {
            try
            {
                IStringBuilder sbTemp = null;
                // The callback runs first but writes into a separate builder; its text is placed
                // after this record's line.
                if (executeBefore != null)
                {
                    sbTemp = new StringBuilderSped(new StringBuilder());
                    executeBefore(sbTemp);
                }

                // A newline goes only between lines, so the first line written to an empty builder
                // gets none.
                if (stringBuilder.Length > 0)
                    stringBuilder.Append(Environment.NewLine);

                AppendField(stringBuilder, _registro);

                foreach (var campo in Campos)
                {
                    try
                    {
                        AppendField(stringBuilder, campo);
                    }
                    catch (Exception ex)
                    {
                        // Adds the field name to the error, and the outer catch then adds the
                        // register code.
                        throw new Exception(string.Format("Erro ao processar campo [{0}]", campo.Name), ex);
                    }
                }

                if (sbTemp != null && sbTemp.Length > 0)
                {
                    stringBuilder.Append(Environment.NewLine);
                    stringBuilder.Append(sbTemp);
                }

                // Count rises only when the whole line has been written without an exception.
                Count++;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Erro ao processar registro [{0}]", _registro.Value), ex);
            }
        }

        protected void AddRecords(IList<IRegistroGia> registros)
        {
            // An empty list adds nothing.
            if (registros.IsEmpty())
                return;

            foreach (var item in registros)
                AddRecord(item as IRegistroGia);
        }

        static void AppendField(IStringBuilder stringBuilder, ICampo campo)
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
