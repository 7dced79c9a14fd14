/*
 * Writes the 1999 closing line, whose QTD_LIN is a line count. The count starts at 2 and adds, for
 * each block of the IArquivo that contains a Registro1000, the summed GetCountSum values of all of
 * that block's records.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.RessarcimentoICMSADRCST.Bloco1
{
    public class Registro1999 : Registro
    {
        private readonly IRessarcimentoADRCSTStore _ressarcimentoADRCSTfiscalStore;
        private readonly IArquivo _arquivo;

        private readonly Numerico _qtn_Lin = new Numerico("QTD_LIN", 9, true, false, 0);

        public Registro1999(IRessarcimentoADRCSTStore ressarcimentoADRCSTfiscalStore, IArquivo arquivo) : base("1999")
        {
            _ressarcimentoADRCSTfiscalStore = ressarcimentoADRCSTfiscalStore;
            _arquivo = arquivo;
            NotIncludeLineDelimiter = true;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_qtn_Lin);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The count starts at 2 before any block is added, so a file whose blocks contribute
            // nothing reports 2.
            var sum = 2L;

            foreach (var bloco in _arquivo.Blocos)
            {
                sum += GetCountSum(bloco as IBloco);
            }

            _qtn_Lin.Value = sum;

            AppendLine(stringBuilder);
        }

        private long GetCountSum(IBloco bloco)
        {
            var sum = 0L;
            // Blocks are matched by type name, and a block without a Registro1000 adds nothing;
            // Bloco0 here, which holds only Registro0000, contributes zero.
            if (!bloco.Registros.Any(c => c.GetType().Name == nameof(Registro1000)))
            {
                return sum;
            }

            foreach (var registro in bloco.Registros)
            {
                sum += registro.GetCountSum().Values.Sum();
            }

            return sum;
        }
    }
}
