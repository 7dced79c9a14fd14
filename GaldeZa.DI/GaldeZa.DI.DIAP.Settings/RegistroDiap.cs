/*
 * Base class for DIAP records. It keeps an ordered field list whose first entry is the record code
 * set in the constructor, and AppendLine writes those fields as one delimited text line.
 * Subclasses add their fields with AddField in column order and implement Append, which sets the
 * field values and calls AppendLine. Child records collected with AddRecord are kept in Registros,
 * but AppendLine does not write them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.DIAP.Settings
{
    public abstract class RegistroDiap : IRegistroDiap
    {
        private const char Delimiter = ';';
        private readonly AlphaGiaSp _registro = new AlphaGiaSp("REG", 6);

        protected RegistroDiap(string registro)
        {
            _registro.Value = registro;
            Registros = new List<IRegistroDiap>();
            Campos = new List<ICampo> { _registro };
        }

        public bool NotIncludeLineDelimiter { get; set; }
        public IList<ICampo> Campos { get; set; }
        public IList<IRegistroDiap> Registros { get; set; }

        public abstract void Append(IStringBuilder stringBuilder);

        /// <summary>
        /// Starts a new line only when the builder already has text, so the first record has no
        /// leading break. Every field is followed by a semicolon, the last one included, except
        /// that NotIncludeLineDelimiter drops the semicolon after the first field. For example,
        /// DIAPBF with fields x and y writes DIAPBF;x;y; normally and DIAPBFx;y; with the flag set.
        /// Output from executeBefore is built before the fields, in its own builder, but is placed
        /// after them on a new line. Any failure is rethrown with the record code in the message.
        /// </summary>
        public void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore = null)
        {
            try
            {
                IStringBuilder stringBuilderExecuteBefore = null;
                if (executeBefore != null)
                {
                    stringBuilderExecuteBefore = new StringBuilderSped(new StringBuilder());
                    executeBefore(stringBuilderExecuteBefore);
                }

                if (stringBuilder.Length > 0)
                {
                    stringBuilder.Append(Environment.NewLine);
                }

                foreach (var c in Campos)
                {
                    var noIncludeLineDelimiter = NotIncludeLineDelimiter && Campos.First() == c;
                    ApendField(stringBuilder, c, noIncludeLineDelimiter);
                }

                if (stringBuilderExecuteBefore != null && stringBuilderExecuteBefore.Length > 0)
                {
                    stringBuilder.Append(Environment.NewLine);
                    stringBuilder.Append(stringBuilderExecuteBefore);
                }
            }
            catch (Exception e)
            {
                throw new Exception(string.Format("Erro ao processar registro [{0}]", _registro.Value), e);
            }
        }

        protected virtual void ApendField(IStringBuilder stringBuilder, ICampo campo, bool noIncludeDelimiter)
        {
            stringBuilder.Append(campo);
            if (!noIncludeDelimiter)
            {
                stringBuilder.Append(Delimiter);
            }
        }

        protected T AddField<T>(T field) where T : ICampo
        {
            Campos.Add(field);
            return field;
        }

        protected void AddRecords(IList<IRegistroDiap> registros)
        {
            if (registros.IsEmpty())
            {
                return;
            }

            foreach (var registro in registros)
            {
                AddRecord(registro);
            }
        }

        protected T AddRecord<T>(T registro) where T : IRegistroDiap
        {
            Registros.Add(registro);
            return registro;
        }
    }
}
