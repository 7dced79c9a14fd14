/*
 * Writes the single 9999 line. Its QTD_LIN is the sum of every count that each register of each
 * block reports through GetCountSum; for example, blocks summing to 12, 30 and 8 give 50.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco9
{
    public class Registro9999 : Sped.Registro
    {
        private readonly IArquivo _arquivo;
        private readonly Numerico _quantidadeRegistros = new Numerico("QTD_LIN", 20, true, false, 0);

        public Registro9999(IArquivo arquivo) : base("9999")
        {
            _arquivo = arquivo;
            NewLineCharacter = "\r\n";
            this.AddField(_quantidadeRegistros);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            long value = 0;
            // Blocos is read when Append runs, not in the constructor. Blocks added to the file
            // after this register was built, including the block 9 that holds it, are therefore
            // counted.
            foreach (var bloco in _arquivo.Blocos)
            {
                value += GetCountSum(bloco as IBloco);
            }
            _quantidadeRegistros.Value = value;
            AppendLine(stringBuilder);
        }

        private long GetCountSum(IBloco bloco)
        {
            long sum = 0;
            foreach (var registro in bloco.Registros)
            {
                sum += registro.GetCountSum().Values.Sum();
            }
            return sum;
        }
    }
}
