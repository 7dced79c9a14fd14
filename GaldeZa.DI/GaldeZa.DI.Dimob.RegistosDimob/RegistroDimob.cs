/*
 * Base class for Dimob records. Subclasses register fields with AddField in column order and call
 * AppendLine once per output line, which writes the register code and then each field's text.
 * Newlines separate lines rather than ending them. Errors are rethrown first with the failing
 * field's name, then again with the register code.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Dimob.RegistosDimob;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Validations;

namespace GaldeZa.DI.Dimob.RegistosDimob
{
    public abstract class RegistroDimob : IRegistros, IRegistroDimob
    {
        /// <summary>
        /// Holds the register code, such as R03 or T9, that is written first on every line. It is
        /// set once, in the constructor.
        /// </summary>
        private ICampo _registro = new Alpha("REG", 255, false, false);
        public int Contador { get; set; }

        protected RegistroDimob(string registro)
        {
            _registro.Value = registro;
            // Campos is created here, before subclass constructor bodies run, so their AddField
            // calls have a list to fill.
            this.Campos = new List<ICampo>();
        }

        protected void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore = null)
        {
            try
            {
                IStringBuilder preSuccessor = null;
                // executeBefore runs first but writes into its own buffer. Its text is placed
                // after this record's line on a new line, and is skipped when empty.
                if(executeBefore != null)
                {
                    preSuccessor = new StringBuilderSped(new System.Text.StringBuilder());
                    executeBefore(preSuccessor);
                }
                // A newline is added only when the builder already holds text, so the output has
                // no leading or trailing newline.
                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(Environment.NewLine);
                }

                AppendField(stringBuilder, _registro);
                foreach (ICampo campo in this.Campos)
                {
                    try
                    {
                        // Fields are appended in Campos order with no separator, so each field's
                        // own padding defines the columns.
                        AppendField(stringBuilder, campo);
                    }
                    catch (Exception exception)
                    {
                        throw new Exception(string.Format("Erro ao processar campo [{0}]", (object) campo.Name), exception);
                    }
                }
                if(preSuccessor != null && preSuccessor.Length > 0)
                {
                    stringBuilder.Append(Environment.NewLine);
                    stringBuilder.Append(preSuccessor);
                }
            }
            catch (Exception ex)
            {
                throw new Exception($"Erro ao processar registro [{_registro.Value}] {ex}");
            }
        }

        private static void AppendField(IStringBuilder stringBuilder, ICampo campo)
        {
            stringBuilder.Append(campo);
        }

        /// <summary>
        /// Retorna uma referencia ao precisar usar em casos onde o campo pode ser constante
        /// </summary>
        protected T AddField<T>(T field) where T : ICampo
        {
            Campos.Add(field);
            return field;
        }

        public abstract void Append(IStringBuilder stringBuilder);

        public virtual IList<ICampo> Campos { get; set; }
        
    }
}
