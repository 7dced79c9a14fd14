/*
 * Base for the records of a GIA-ST layout. Each subclass registers ordered fields and child
 * records, and AppendLine writes one line: the REG code followed by every field. When a callback
 * is given, AppendLine renders the children first into a separate buffer. It then fills the
 * child-quantity fields from the children's counts and writes the parent line ahead of the
 * buffered child lines. Count is the number of lines the record has written, and GetSum adds the
 * direct children's counts to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.GIA.GiaST;

namespace GaldeZa.DI.GIA.GiaSt
{
    public abstract class RegistroGiaSt : IRegistroGia
    {
        /// <summary>
        /// Records are written through AppendLine, not Append.
        /// </summary>
        public virtual void Append(IStringBuilder stringBuilder) => throw new NotSupportedException();

        /// <summary>
        /// Only direct children are added, and by their Count rather than their GetSum. For
        /// example, a record with Count 1 and two children with Count 3 and 2 gives 6.
        /// </summary>
        public long GetSum() => (Registros ?? new List<IRegistroGia>()).Sum(registro => registro.Count) + Count;

        public virtual IList<ICampo> Campos { get; set; }
        public virtual IList<IRegistroGia> Registros { get; set; }
        public virtual int Count { get; set; }

        private readonly ILog _log = LogFactory.GetLog<RegistroGiaSt>();

        /// <summary>
        /// The record code written first on each line. Its value comes from the constructor.
        /// </summary>
        private readonly Alpha _registro = new Alpha("REG", 2, true, true, null);

        protected RegistroGiaSt(string registro)
        {
            _registro.Value = registro;
            Registros = new List<IRegistroGia>();
            Campos = new List<ICampo>();
        }

        public void AppendLine(IStringBuilder stringBuilder, Action<IStringBuilder> executeBefore = null)
        {
            try
            {
                // Children are rendered into their own buffer so their lines can follow the parent
                // line even though they are produced first.
                IStringBuilder stringBuilderChield = null;
                if (executeBefore != null)
                {
                    stringBuilderChield = new StringBuilderSped(new StringBuilder());
                    executeBefore(stringBuilderChield);
                    // This has to run after the callback so that the child counts include the
                    // lines just written.
                    SetChieldQuantity();
                }

                //realiza a luinha com o que esta dentro do campos do registro pai
                if (stringBuilder.Length > 0)
                {
                    // The newline only separates lines, so the output never starts with an empty
                    // line.
                    stringBuilder.Append(Environment.NewLine);
                }
                AppendField(stringBuilder, _registro);

                foreach (var item in this.Campos)
                {
                    try
                    {
                        AppendField(stringBuilder, item);
                    }
                    catch (Exception exception)
                    {
                        // The field name is added here, and the outer catch adds the record code
                        // as well.
                        throw new Exception(string.Format("Erro ao processar campo [{0}]", item.Name), exception);
                    }
                }
                if (stringBuilderChield != null && stringBuilderChield.Length > 0)
                {
                    stringBuilder.Append(Environment.NewLine);
                    stringBuilder.Append(stringBuilderChield); 
                }

                // Count grows only when the whole line, including its children, was written
                // without error.
                Count += 1;
            }
            catch (Exception exception)
            {
                throw new Exception(string.Format("Erro ao processar registro [{0}]", _registro.Value), exception);
            }
        }

        private void SetChieldQuantity()
        {
            foreach (var campo in Campos)
            {
                if (campo is NumericoQuantidadeFilhoGiaST campoForQuantity) 
                {
                    // Children are matched by record code. If several children share a code, the
                    // first one is used.
                    var registroGia = Registros.FirstOrDefault(c => c.RecordName == campoForQuantity.RecordName);
                
                    if(registroGia == null)
                    {
                        _log.WarnFormat("Não encontrado registro filho [{0}] para o campo [{1}]", campoForQuantity.RecordName, campoForQuantity.Name);
                        continue;
                    }

                    campoForQuantity.Value = registroGia.Count;
                    // Resetting the child's count means a child that wrote 3 lines reports 3 here,
                    // and the next parent line starts again from 0.
                    registroGia.Count = 0;
                }
            }
        }

        protected void AddRecords(List<IRegistroGia> registros)
        {
            if (registros.IsEmpty())
            {
                return;
            }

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
            Registros.Add(registro);
            return registro;
        }

        protected T AddField<T>(T field) where T : ICampo
        {
            Campos.Add(field);
            return field;
        }

        public string RecordName => this._registro.Value.ToString();
    }
}
