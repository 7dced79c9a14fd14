/*
 * Writes a single line with the file's total line count, summed from every value that each
 * register of each block returns from GetCountSum.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco9
{
    public class Registro9999 : Registro
    {
        private readonly IArquivo _arquivo;
        private readonly Numerico _quantidadeRegistros = new Numerico("QTD_LIN", 20, true, false, 0);

        public Registro9999(IArquivo arquivo) : base("9999")
        {
            _arquivo = arquivo;
            AddField(_quantidadeRegistros);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Starts at zero, so a file with no blocks prints 0.
            long totalLinhas = 0;
            foreach (var bloco in _arquivo.Blocos)
                totalLinhas += GetCountSum(bloco as IBloco);

            _quantidadeRegistros.Value = totalLinhas;
            AppendLine(stringBuilder);
        }

        private long GetCountSum(IBloco bloco)
        {
            long totalLinhas = 0;
            // Adds all counts of a register's code map; for {"A100": 3, "A170": 7} this adds 10.
            foreach (var registro in bloco.Registros)
                totalLinhas += registro.GetCountSum().Values.Sum();

            return totalLinhas;
        }
    }
}
