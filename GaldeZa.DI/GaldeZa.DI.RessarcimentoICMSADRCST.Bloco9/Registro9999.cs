/*
 * Writes the 9999 closing line with the file's total line count. Append starts at one for this
 * line and adds, for every block in the file, the counts that each of its records reports through
 * GetCountSum.
 */
using System.Linq;
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.RessarcimentoICMSADRCST.Bloco9
{
    public class Registro9999 : Registro
    {
        private readonly IRessarcimentoADRCSTStore _ressarcimentoADRCSTfiscalStore;
        private readonly IArquivo _arquivo;

        private readonly Numerico _qtn_Lin = new Numerico("QTD_LIN", 9, true, false, scale: 0);

        public Registro9999(IRessarcimentoADRCSTStore ressarcimentoADRCSTfiscalStore, IArquivo arquivo)
            : base("9999")
        {
            _ressarcimentoADRCSTfiscalStore = ressarcimentoADRCSTfiscalStore;
            _arquivo = arquivo;

            NotIncludeLineDelimiter = true;

            AddFields();
        }

        private void AddFields()
        {
            AddField<Numerico>(_qtn_Lin);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            long count = 1; //registro 9999

            foreach (IBlocoArquivo bloco in _arquivo.Blocos)
            {
                // Each block is cast to IBloco so that its Registros list can be walked.
                count += GetCountSum(bloco as IBloco);
            }

            _qtn_Lin.Value = count;
            AppendLine(stringBuilder);
        }

        private long GetCountSum(IBloco bloco)
        {
            long count = 0;

            foreach (IRegistro registro in bloco.Registros)
            {
                // GetCountSum returns a keyed set of counts, and all of its Values are added for
                // each record.
                count += registro.GetCountSum().Values.Sum();
            }

            return count;
        }
    }
}
