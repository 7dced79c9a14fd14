/*
 * Base for records of a GIA RJ text file. A subclass registers its fields with AddField and its
 * child records with AddRecord. AppendLine then writes one line made of the record code, the
 * fields in registration order and a five-digit line number. Contador numbers the lines and Count
 * counts the lines written, and GetSum adds Count to the Count of each direct child record. Errors
 * are rethrown wrapped first with the failing field name, then with the record code.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.GIA.GiaRJ.Settings
{
    public abstract class RegistroGiaRj : IRegistroGiaRj
    {
        private readonly ILog _log = LogFactory.GetLog<RegistroGiaSp>();

        protected RegistroGiaRj(string registro)
        {
            _registro.Value = registro;
            Registros = new List<IRegistroGia>();
            Campos = new List<ICampo>();
        }
        
        private readonly Alpha _registro = new Alpha("REG", 4, true);
        private readonly NumericoGiaSp _contador = new NumericoGiaSp("NumeroDaLinha", 5, true);
        
        public string RecordName => _registro.Value.ToString();

        /// <summary>
        /// Sums only one level: each child's Count, not its own children's; a null Registros counts
        /// as none.
        /// </summary>
        public long GetSum()
        {
            var soma = 0;
            foreach (var value in Registros ?? new List<IRegistroGia>())
            {
                soma = soma + value.Count;
            }
            return soma + Count;

        }

        public virtual IList<ICampo> Campos { get; set; }

        public virtual IList<IRegistroGia> Registros{ get; set; }

        public virtual void Append(IStringBuilder stringBuilder) { }

        public virtual void Append(IStringBuilder stringBuilder, List<GaldeZa.DI.Sped.Movimento> movimentos) { }

        public virtual int Count { get; set; } = 0;

        public int Contador { get; set; } = 0;

        /// <summary>
        /// executeBefore writes into a separate builder before this line is rendered, but its text
        /// is appended after this line, so content produced first still comes out below it.
        /// </summary>
        public void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore = null)
        {
            try
            {
                IStringBuilder subStrb = null;

                if (executeBefore != null)
                {
                    subStrb = new StringBuilderSped(new System.Text.StringBuilder());
                    executeBefore(subStrb);
                }

                // A newline goes before the line only when text already exists, so the output does
                // not start with a blank line.
                if (stringBuilder.Length > 0) 
                    stringBuilder.Append(Environment.NewLine);

                AppendField(stringBuilder, _registro);

                foreach (var item in Campos)
                {
                    try
                    {
                        AppendField(stringBuilder, item);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(String.Format("Erro ao processar campo [{0}]", item.Name), ex);
                    }
                }

                // Pre-increment makes the first line number 1; the five-digit counter pads 3 to
                // "00003".
                _contador.Value = ++Contador;
                AppendField(stringBuilder, _contador);

                if (subStrb != null)
                {
                    if (subStrb.Length > 0)
                    {
                        stringBuilder.Append(Environment.NewLine);
                        stringBuilder.Append(subStrb);
                    }
                }

                // Count grows only after the whole line, including the sub-builder text, has been
                // written.
                Count++;
            }
            catch(Exception ex)
            {
                throw new Exception(string.Format("Erro ao processar registro [{0}]", _registro.Value), ex);
            }
        }

        protected void AddRecords(IList< IRegistroGia> registros)
        {
            if (registros.IsEmpty())
                return;

            foreach (var item in registros)
            {
                AddRecord(item);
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
    }
}
