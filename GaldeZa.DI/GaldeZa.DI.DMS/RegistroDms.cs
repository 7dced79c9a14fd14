/*
 * Base for one DMS record line: it writes the three-character record code, then every field in the
 * order added, and may append the lines of child records below it. Subclasses add fields and child
 * records in their constructors. Each line written raises Count. A parent with quantity fields
 * copies a child's Count into the field and then resets that count to 0. For that to work,
 * AppendLine runs the child writer before it writes the parent's own line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GaldeZa.DI.GIA.GiaSP;
using TaxOne.Tipos;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.DMS
{
    public abstract class RegistroDms : IRegistroGia
    {
        /// <summary>
        /// Record code field, always written first on each line, ahead of the fields in Campos.
        /// </summary>
        private readonly Sped.Campos.Alpha _registro = new Sped.Campos.Alpha("REG", 3, true, true);
        private readonly ILog _log = LogFactory.GetLog<RegistroDms>();

        /// <summary>
        /// Sets the record code and starts with empty field and child lists, so AddField and
        /// AddRecord can be called from subclass constructors.
        /// </summary>
        protected RegistroDms(string registro)
        {
            _registro.Value = registro;
            Registros = new List<IRegistroGia>();
            Campos = new List<Sped.ICampo>();
        }

        public string RecordName => _registro.Value.ToString();
        public abstract void Append(Sped.IStringBuilder stringBuilder);

        /// <summary>
        /// When executeBefore is given, the child lines are built first into a separate buffer.
        /// That raises the children's Count, so SetChieldQuantity can fill the parent's quantity
        /// fields. The parent line is written next and the buffer after it, so in the output the
        /// children follow their parent even though they were built first.
        /// </summary>
        public void AppendLine(Sped.IStringBuilder stringBuilder, Action<Sped.IStringBuilder> executeBefore = null)
        {
            try
            {
                Sped.IStringBuilder apendArea = null;
                if (executeBefore != null)
                {
                    apendArea = new Sped.StringBuilderSped(new StringBuilder());
                    executeBefore.Invoke(apendArea);
                    SetChieldQuantity();
                }

                // Writes a line break only between lines, so the output never starts with an empty
                // line.
                if (stringBuilder.Length > 0)
                    stringBuilder.Append(Environment.NewLine);

                AppendField(stringBuilder, _registro);

                foreach (var campo in Campos)
                {
                    try
                    {
                        AppendField(stringBuilder, campo);
                    }
                    catch (Exception exception)
                    {
                        // Wraps the error with the field name; the outer catch wraps it again with
                        // the record code, so the message reads record, then field, then the
                        // original cause.
                        throw new Exception(string.Format("Erro ao processar campo [{0}]", campo.Name), exception);
                    }
                }

                if (apendArea != null && apendArea.Length > 0)
                {
                    stringBuilder.Append(Environment.NewLine);
                    stringBuilder.Append(apendArea);
                }

                // Raised only after the whole line, children included, was written without an
                // exception.
                Count++;
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("Erro ao processar registro [{0}]", _registro.Value), e);
            }
        }

        /// <summary>
        /// For each quantity field, takes the first child in Registros whose RecordName matches the
        /// field's RecordName. It copies that child's Count into the field and resets the count to
        /// 0. If no child matches, a warning is logged and the field keeps its earlier value.
        /// </summary>
        private void SetChieldQuantity()
        {
            foreach (var c in Campos)
            {
                if (!(c is GIA.Campos.NumericoQuantidadeFilhoGiaSp campoForQuantity)) continue;

                var recordChield =
                    Registros.FirstOrDefault(x => x.RecordName == campoForQuantity.RecordName);

                if (recordChield == null)
                {
                    _log.WarnFormat("Não encontrado registro filho [{0}] para o campo [{1}]",
                        campoForQuantity.RecordName, campoForQuantity.Name);
                    continue;
                }

                campoForQuantity.Value = recordChield.Count;
                recordChield.Count = 0;
            }
        }

        protected void AddRecords(IList<IRegistroGia> registros)
        {
            // An empty list adds nothing.
            if (registros.IsEmpty()) return;

            foreach (var registro in registros)
            {
                AddRecord(registro);
            }
        }

        private static void AppendField(Sped.IStringBuilder stringBuilder, Sped.ICampo campo)
        {
            stringBuilder.Append(campo);
        }

        /// <summary>
        /// Returns the same instance so a subclass can add and keep a child record in one
        /// expression.
        /// </summary>
        protected T AddRecord<T>(T registro) where T : IRegistroGia
        {
            Registros.Add(registro);
            return registro;
        }

        /// <summary>
        /// Fields are written in the order they are added, after the record code.
        /// </summary>
        protected T AddField<T>(T field) where T : Sped.ICampo
        {
            Campos.Add(field);
            return field;
        }

#pragma warning disable CS0108 // O membro oculta o membro herdado; falta uma palavra-chave new
        public virtual IList<Sped.ICampo> Campos { get; set; }
#pragma warning restore CS0108 // O membro oculta o membro herdado; falta uma palavra-chave new
#pragma warning disable CS0108 // O membro oculta o membro herdado; falta uma palavra-chave new
        public virtual IList<IRegistroGia> Registros { get; set; }
#pragma warning restore CS0108 // O membro oculta o membro herdado; falta uma palavra-chave new
#pragma warning disable CS0108 // O membro oculta o membro herdado; falta uma palavra-chave new
        /// <summary>
        /// Number of lines this record has written since the last reset by a parent's
        /// SetChieldQuantity.
        /// </summary>
        public virtual int Count { get; set; }
#pragma warning restore CS0108 // O membro oculta o membro herdado; falta uma palavra-chave new

        public long GetSum()
        {
            throw new NotImplementedException();
        }
    }
}
