/*
 * Writes a single record 98 line whose count is the total of GetCountSum over every record in
 * every block of the file. The file's blocks are walked at append time, so the count reflects
 * whatever records exist when Append is called.
 */
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro98 : RegistroDime
    {
        private readonly IDimeStore _dimeStore;
        private readonly IArquivo _arquivo;
        private readonly AlphaGiaSp _quadro = new AlphaGiaSp("quadro", 2, false, true, null);
        private readonly NumericoGiaSp _qtdeRegistros = new NumericoGiaSp("QtdeRegistros", 5, true, true, 0);

        public Registro98(IDimeStore dimeStore, IArquivo arquivo) : base("98")
        {
            _dimeStore = dimeStore;
            _arquivo = arquivo;
            AddFields();
        }

        private void AddFields()
        {
            base.AddField(_quadro);
            base.AddField(_qtdeRegistros);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // A long accumulator is used for the running total across all blocks.
            long qtdeRegistrosTotal = 0;
            foreach (IBlocoArquivo bloco in _arquivo.Blocos)
            {
                qtdeRegistrosTotal += GetCountSum(bloco as IBlocoDime);
            }

            // Quadro is written empty on this line. Only the count carries data.
            _quadro.Value = string.Empty;
            _qtdeRegistros.Value = qtdeRegistrosTotal;
            AppendLine(stringBuilder);
        }

        /// <summary>
        /// This adds only the records' own counts, with nothing added per block. For example,
        /// records reporting 2 and 3 give 5.
        /// </summary>
        private long GetCountSum(IBlocoDime bloco)
        {
            long countSum = 0;
            foreach (IRegistroDime registro in bloco.Registros)
            {
                countSum += registro.GetCountSum();
            }

            return countSum;
        }
    }
}
