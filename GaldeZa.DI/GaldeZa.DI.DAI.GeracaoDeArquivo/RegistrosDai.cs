/*
 * Base for every DAI record: it holds the record code and an ordered list of fields. AppendLine
 * renders one line as the code followed by each field, in the order AddField received them.
 * Subclasses set the field values and call AppendLine from their Append override, once for each
 * line they emit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GaldeZa.DI.Comum;
using GaldeZa.DI.Dimob;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;
using ICampo = GaldeZa.DI.Sped.ICampo;

namespace GaldeZa.DI.DAI.GeracaoDeArquivo
{
    public abstract class RegistrosDai : IRegistros, IRegistroDaiSp
    {
        #region Properties
        
        public List<ICampo> Campos { get; set; }
        public int Contador { get; set; }
        
        /// <summary>
        /// Holds the record code, such as "00", "10" or "20", which AppendLine writes first on
        /// every line.
        /// </summary>
        private ICampo _registro = new GaldeZa.DI.Sped.Campos.Alpha("REG", 255, false, false, null);

        #endregion

        #region Contructor

        /// <summary>
        /// Construtor Default
        /// </summary>
        /// <param name="registro"></param>
        protected RegistrosDai(string registro)
        {
            _registro.Value = registro;
            Campos = new List<ICampo>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the field so it can be registered and assigned in one expression.
        /// </summary>
        protected T AddField<T>(T field) where T : ICampo
        {
            Campos.Add(field);
            return field;
        }

        protected void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore = null)
        {
            try
            {
                IStringBuilder stringBuilderBefore = null;

                #region Executando antes de sua ação
                if (executeBefore != null)
                {
                    // The callback writes into its own buffer so that its output can be placed
                    // after this record's line.
                    stringBuilderBefore = new StringBuilderSped(new StringBuilder());
                    executeBefore(stringBuilderBefore);
                }
                #endregion

                // A newline is added only between lines, so the output never starts with one.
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
                    catch(Exception e)
                    {
                        // Field errors are wrapped with the field name, and the original is kept
                        // as the inner exception.
                        throw new Exception(string.Format("Erro ao processar campo [{0}]", campo.Name), e);
                    }
                }

                // The callback's output goes after the record line, on a new line, and only when
                // it produced text.
                if (stringBuilderBefore != null && stringBuilderBefore.Length > 0)
                {
                    stringBuilder.Append(Environment.NewLine);
                    stringBuilder.Append(stringBuilderBefore);
                }
            }
            catch(Exception e)
            {
                // The outer message adds the record code and embeds the inner exception's text
                // instead of keeping it as the inner exception.
                throw new Exception(string.Format("Erro ao processar registro [{0}] {1}", _registro.Value, e));
            }
        }

        private static void AppendField(IStringBuilder stringBuilder, ICampo campo)
        {
            stringBuilder.Append(campo);
        }

        public abstract void Append(IStringBuilder stringBuilder, DaiSpDetalhe daiSpDetalhe = null);
        #endregion
    }
}
