/*
 * Base class for the Rio de Janeiro DES records. Each instance holds its record code, an ordered
 * list of fields, child records and a count of the lines it has written. Subclasses register
 * fields in their constructor and override Append to set values and call AppendLine. GetSum then
 * reports how many lines the record and its direct children wrote.
 */
using System.Collections.Generic;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.DES.DesRioJaneiroRj.Settings
{
    public abstract class RegistroDesRioJaneiroRj : IRegistroDesRioJaneiroRj, IRegistroGia
    {
        public virtual void Append(IStringBuilder stringBuilder) { }

        /// <summary>
        /// The record code passed to the constructor is written first on every line.
        /// </summary>
        private readonly Alpha _registro = new Alpha(name: "REG", length: 4, isMandatory: true, isFixed: true);
        private readonly ILog _log = LogFactory.GetLog<RegistroGiaSp>();

        protected RegistroDesRioJaneiroRj(string registro)
        {
            this._registro.Value = registro;
            this.Registros = new List<IRegistroGia>();
            this.Campos = new List<ICampo>();
        }

        public string RecordName
        {
            get { return this._registro.Value.ToString(); }
        }

        /// <summary>
        /// Adds the Count of each direct child to this record's own Count; for example own 1 plus
        /// children with 3 and 2 gives 6. A null Registros counts as no children.
        /// </summary>
        public long GetSum()
        {
            var sum = 0;
            foreach (var registro in this.Registros ?? new List<IRegistroGia>())
            {
                sum += registro.Count;
            }

            return sum + this.Count;
        }

        public virtual IList<ICampo> Campos { get; set; }
        public virtual IList<IRegistroGia> Registros { get; set; }
        public virtual int Count { get; set; }

        /// <summary>
        /// The callback writes into a separate buffer before the fields are output, so it can set
        /// field values for this line; its text follows this line after a line break.
        /// </summary>
        public void AppendLine(IStringBuilder stringBuilder, System.Action<IStringBuilder> executeBefore = null)
        {
            try
            {
                IStringBuilder stringBuilderAex = null;

                // Preenche campos antes de gravar no TXT
                if (executeBefore != null)
                {
                    stringBuilderAex = new StringBuilderSped(new System.Text.StringBuilder());
                    executeBefore(stringBuilderAex);
                }

                var newLine = "\r\n";
                // The line break goes before a line and only when the builder already holds text,
                // so the output has no leading or trailing blank line.
                if (stringBuilder.Length > 0)
                    stringBuilder.Append(newLine);

                AppendField(stringBuilder, this._registro);

                foreach (var campo in this.Campos)
                {
                    try
                    {
                        AppendField(stringBuilder, campo);
                    }
                    catch (System.Exception ex)
                    {
                        // A failing field is wrapped with its name, and the outer catch then adds
                        // the record code.
                        throw new System.Exception($"Erro ao processar campo [{campo.Name}]", ex);
                    }
                }
                //Adiciona montados antes do NewLine
                if (stringBuilderAex != null && stringBuilderAex.Length > 0)
                {
                    stringBuilder.Append(newLine);
                    stringBuilder.Append(stringBuilderAex);
                }

                // Count rises only after the whole line and the callback text have been written.
                this.Count++;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception($"Erro ao processar registro [{_registro.Value}]", ex);
            }

        }

        protected void AddRecords(IList<IRegistroGia> registros)
        {
            // An empty list adds nothing.
            if (registros.IsEmpty())
                return;

            foreach (var registro in registros)
            {
                this.AddRecord(registro);
            }
        }

        private static void AppendField(IStringBuilder stringBuilder, ICampo campo)
        {
            stringBuilder.Append(campo);
        }

        protected T AddRecord<T>(T registro) where T : IRegistroGia
        {
            this.Registros.Add(registro);
            return registro;
        }

        protected T AddField<T>(T field) where T : ICampo
        {
            this.Campos.Add(field);
            return field;
        }

        /// <summary>
        /// Running line number shared with the movement records: RegistroTipo10 passes it in and
        /// reads it back after each one.
        /// </summary>
        public int Contador { get; set; }
    }
}
