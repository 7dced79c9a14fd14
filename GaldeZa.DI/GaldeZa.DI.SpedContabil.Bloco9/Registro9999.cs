/*
 * Writes the final 9999 line with the file's total line count, summed from every register's
 * GetCountSum across all blocks. The total is also stored on the file object. Append then puts the
 * total into any text already in the builder that holds the placeholder QuantidadeTotal.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedContabil;
using System;
using System.Linq;

namespace GaldeZa.DI.SpedContabil.Bloco9
{
    public class Registro9999 : Registro
    {
        private readonly SpedContabilArquivo arquivo;

        private readonly Numerico QTD_LIN = new Numerico("QTD_LIN", 1, true);

        public Registro9999(IArquivo arquivo) : base("9999")
        {
            // Only a SpedContabilArquivo is accepted, because Append writes
            // QuantidadeTotalDeLinhas back to it; any other file throws here.
            this.arquivo = arquivo as SpedContabilArquivo ?? throw new Exception("arquivo não eh SpedContabilArquivo");
            AddFields();
        }

        private void AddFields()
        {
            AddField(QTD_LIN);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            arquivo.QuantidadeTotalDeLinhas = arquivo.Blocos.Sum(bloco => GetCountSum(bloco as IBloco));
            QTD_LIN.Value = arquivo.QuantidadeTotalDeLinhas;
            AppendLine(stringBuilder);
            stringBuilder.Replace("QuantidadeTotal", arquivo.QuantidadeTotalDeLinhas.ToString());
        }

        private long GetCountSum(IBloco bloco)
        {
            long result = 0;

            foreach (IRegistro registro in bloco.Registros)
            {
                result = result + registro.GetCountSum().Values.Sum();
            }

            return result;
        }
    }
}
