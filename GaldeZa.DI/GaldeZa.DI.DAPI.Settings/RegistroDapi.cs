/*
 * Base for DAPI records. A subclass registers fields with AddField and child records with
 * AddRecord, and AppendLine writes one line made of the REG code followed by each field in
 * registration order. Output of an optional executeBefore callback is buffered and written on its
 * own line after that line. Each written line increments Count, GetSum adds the direct children's
 * counts, and errors are wrapped with the field and record names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.DAPI.Settings
{
    public abstract class RegistroDapi : IRegistroGia
    {
        /// <summary>
        /// Two-character mandatory REG field, written first on every line of this record; its value
        /// is the code given to the constructor.
        /// </summary>
        private readonly Alpha _registro = new Alpha("REG", 2, true);

        private readonly ILog _log = LogFactory.GetLog<RegistroDapi>();

        protected RegistroDapi(string registro)
        {
            _registro.Value = registro;
            Registros = new List<IRegistroGia>();
            Campos = new List<ICampo>();
        }

        public abstract void Append(IStringBuilder stringBuilder);

        /// <summary>
        /// The movements are ignored by default; a subclass that needs them overrides this
        /// overload.
        /// </summary>
        public virtual void Append(IStringBuilder stringBuilder, List<Movimento> movimentos) => Append(stringBuilder);

        public void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore = null)
        {
            try
            {
                IStringBuilder tempStringBuilder = null;

                // The callback writes into a separate builder, so its content can follow this
                // record's line even though the callback runs first.
                if (executeBefore != null)
                {
                    tempStringBuilder = new StringBuilderSped(new StringBuilder());
                    executeBefore(tempStringBuilder);
                }

                // A newline is inserted only after existing content, so the first line written has
                // no leading blank line.
                if (stringBuilder.Length > 0)
                    stringBuilder.Append(Environment.NewLine);

                AppendField(stringBuilder, _registro);

                foreach (ICampo campo in Campos)
                {
                    try
                    {
                        AppendField(stringBuilder, campo);
                    }
                    catch (Exception exception)
                    {
                        // Field failures are wrapped with the field name, and the outer catch
                        // wraps again with the record code, giving a record, field, cause chain.
                        throw new Exception(String.Format("Erro ao processar campo [{0}]", campo.Name), exception);
                    }
                }

                if(tempStringBuilder != null && tempStringBuilder.Length > 0)
                {
                    stringBuilder.Append(Environment.NewLine);
                    stringBuilder.Append(tempStringBuilder);
                }

                // Incremented only after the line and any buffered content were written, so a
                // failure leaves Count unchanged.
                Count++;
            }
            catch (Exception exception)
            {
                throw new Exception(String.Format("Erro ao processar registro [{0}]", _registro.Value), exception);
            }
        }

        public IList<ICampo> Campos { get; set; }

        public IList<IRegistroGia> Registros { get; set; }

        public int Count { get; set; }

        protected void AddRecords(List<IRegistroGia> registros)
        {
            if (registros.IsEmpty())
                return;

            foreach (var registroGia in registros)
            {
                AddRecord(registroGia);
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

        public string RecordName
        {
            get { return _registro.Value.ToString(); }
        }

        public long GetSum()
        {
            // Adds only the direct children's Count values, not their children's, and a null
            // Registros counts as none; e.g. own Count 1 with children at 3 and 2 gives 6.
            return (Registros ?? new List<IRegistroGia>()).Sum(registroGia => registroGia.Count) + Count;
        }

        public void LogMemory(string memo)
        {
            _log.Info($"[{RecordName}] Memory [{GC.GetTotalMemory(false) / 1048576} MB] ::: [{memo}] ");
        }
    }
}
