/*
 * Writes the file's last record, whose only field is the total line count. That total is the sum,
 * over every block and every record in it, of all values returned by GetCountSum.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.Bloco9
{
    public class Registro9999 : Registro
    {
        private IArquivo _arquivo;

        #region Campos

        private Numerico _quantidadeRegistros = new Numerico("QTD_LIN", 20);
        #endregion Campos

        public Registro9999(IArquivo arquivo) : base("9999")
        {
            this._arquivo = arquivo;
            this.AddField(this._quantidadeRegistros);
        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            long valor = 0;

            foreach (var bloco in _arquivo.Blocos)
                valor += GetCountSum(bloco as IBloco);

            this._quantidadeRegistros.Value = valor;
            AppendLine(stringBuilder);
        }

        private long GetCountSum(IBloco bloco)
        {
            long sum = 0;

            // Each record's map of counts is summed whole: counts of C600 = 3 and C610 = 7 add 10
            // to the block total.
            foreach (var registro in bloco.Registros)
                sum += registro.GetCountSum().Values.Sum();

            return sum;
        }
    }
}
