/*
 * Writes a single line whose QTD_LIN field is the grand total of every value returned by
 * GetCountSum, across every register of every block in the file.
 */
using System.Linq;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.SpedFiscal.Bloco9
{
    public class Registro9999 : Registro
    {
        private readonly IArquivo _arquivo;

        private readonly Sped.Campos.Numerico _quantidadeRegistros = new Sped.Campos.Numerico("QTD_LIN", 20, true, false, 0);

        public Registro9999(IArquivo arquivo) : base("9999")
        {
            _arquivo = arquivo;
            AddField(_quantidadeRegistros);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            long linhas = 0;
            foreach (var bloco in _arquivo.Blocos)
                linhas += GetCountSum(bloco as IBloco);

            _quantidadeRegistros.Value = linhas;
            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Adds up all the counts a register reports, so counts of 1 and 5 contribute 6, and a
        /// block with no registers gives 0.
        /// </summary>
        private long GetCountSum(IBloco bloco)
        {
            long soma = 0;
            foreach (var registro in bloco.Registros)
                soma += registro.GetCountSum().Values.Sum();
            return soma;
        }
    }
}
