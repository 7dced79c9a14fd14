/*
 * Writes the trailer line: a single 8-digit count of all lines, taken from the repository's
 * quantLinhasRegistro. Registro3 and Registro4 raise that counter once per line they write.
 */
using System;
using GaldeZa.DI.DCR_e.Dominio;
using GaldeZa.DI.DCR_e.Registros.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Coletores;
using GaldeZa.DI.Sped.LinhaRegistro;

namespace GaldeZa.DI.DCR_e.Registros
{
    internal class Registro9 : RegistroDCRE
    {
        private readonly IDcreRepositorio _dcreRepositorio;
        /// <summary>
        /// Scale 0 and width 8, so the count is zero-padded, and errors name the field
        /// "QUANTIDADE".
        /// </summary>
        readonly NumericoDCRE QTD_REGISTROS = new NumericoDCRE("QUANTIDADE", 8, true, true);

        public Registro9(IDcreRepositorio dcreRepositorio) : base("9")
        {
            _dcreRepositorio = dcreRepositorio;
            NotIncludeLineDelimiter = true;
            AddFields();
        }

        private void AddFields()
        {
            AddField(this.QTD_REGISTROS);
        }
        /// <summary>
        /// Must run after every other record has appended, or the total misses their lines.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Incremented first so the trailer counts itself: 41 earlier lines make 42, written as
            // "00000042".
            _dcreRepositorio.quantLinhasRegistro++;
            QTD_REGISTROS.Value = _dcreRepositorio.quantLinhasRegistro;
            this.AppendLine(stringBuilder);
        }

        /// <summary>
        /// Same writer as the detail records; with one field and no pipes, the line is just the 8
        /// digits.
        /// </summary>
        public override void AppendLine(IStringBuilder stringBuilder)
        {
            try
            {
                if (stringBuilder.Length > 0)
                    stringBuilder.Append(NewLineCharacter);

                if (NotIncludeLineDelimiter == false)
                    stringBuilder.Append("|");

                var fieldCount = this.Campos.Count;

                for (var fieldPosition = 0; fieldPosition < this.Campos.Count; fieldPosition++)
                {

                    var campo = this.Campos[fieldPosition];
                    var NotIncludeFieldDelimiter = this.NotIncludeLineDelimiter;

                    this.ApendField(ref stringBuilder, ref campo, NotIncludeFieldDelimiter);

                }
                Count++;
            }
            catch (Exception exception)
            {
                throw new Exception($"Erro ao processar registro [{_registro.Value}]", exception);
            }
        }
    }
}
