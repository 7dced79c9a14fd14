/*
 * Writes the closing "F" record, whose single five-digit field is a line total. The total is 1 for
 * the F line itself plus the current Count of every record in every block of the file. For
 * example, blocks whose records have counts 3 and 5 give 1 + 3 + 5 = 9.
 */
using System.Collections.Generic;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DMS
{
    public class RegistroF : RegistroDms, IRegistroMovimentoGia
    {
        private readonly IArquivo _arquivo;
        private readonly NumericoGiaSp _qtdeLinhas = new NumericoGiaSp("Qtde", 5, true, true);

        public RegistroF(IArquivo arquivo) : base("F")
        {
            _arquivo = arquivo;
            AddField(_qtdeLinhas);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            throw new System.NotImplementedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Starts at 1 so the F line itself is included in the total.
            var sum = 1L;

            foreach (var blocoArquivo in _arquivo.Blocos)
            {
                // Each block is read as an IBlocoGia to reach its Registros.
                sum = sum + GetCountSum(blocoArquivo as IBlocoGia);
            }

            _qtdeLinhas.Value = sum;

            // No child writer is passed, so only the F line is written.
            AppendLine(stringBuilder);
        }

        private long GetCountSum(IBlocoGia bloco)
        {
            long sum = 0;

            foreach (var registroGia in bloco.Registros)
            {
                sum += registroGia.Count;
            }

            return sum;
        }
    }
}
