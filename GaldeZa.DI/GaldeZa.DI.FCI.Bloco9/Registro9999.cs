/*
 * Writes the final 9999 line with a total line count. The total sums the GetCountSum values of
 * every record in every block of the file and adds one.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

// ReSharper disable once CheckNamespace
namespace GaldeZa.DI.FCI.Bloco9
{
    public class Registro9999 : Registro
    {
        private readonly IArquivo _arquivo;
        private readonly Numerico _quantidadeLinhasArquivo = new Numerico("QUANTIDADE_LINHAS_ARQUIVO", 1, true, false, 0);

        public Registro9999(IArquivo arquivo) : base("9999")
        {
            _arquivo = arquivo;
            AddField(_quantidadeLinhasArquivo);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Starting at 1 adds one line to the block totals, e.g. blocks summing to 12 lines
            // give 13.
            long count = 1;

            foreach (IBlocoArquivo bloco in _arquivo.Blocos)
            {
                count += GetCountSum(bloco as IBloco);
            }

            _quantidadeLinhasArquivo.Value = count;
            AppendLine(stringBuilder);
        }

        private long GetCountSum(IBloco bloco)
        {
            long count = 0;

            foreach (IRegistro registro in bloco.Registros)
            {
                // Values from all types in the record's dictionary are added, not just the
                // record's own type.
                count += registro.GetCountSum().Values.Sum();
            }

            return count;
        }
    }
}
