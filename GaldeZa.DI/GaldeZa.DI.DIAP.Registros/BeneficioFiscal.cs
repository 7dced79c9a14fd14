/*
 * Writes the DIAPBF record line: the record code followed by a benefit code field and a value
 * field, in the order AddFields adds them.
 */
using System.Collections.Generic;
using GaldeZa.DI.DIAP.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.DIAP.Registros
{
    public class BeneficioFiscal : RegistroDiap, IRegistroMovimentoDiap
    {
        private List<Movimento> _movimentos;
        private readonly AlphaGiaSp _codigo = new AlphaGiaSp("Código do Benefício Fiscal", 3, false, false);
        private readonly NumericoGiaSp _valor = new NumericoGiaSp("Valor do Benefício Fiscal", 15, true, true, 2);

        public BeneficioFiscal() : base("DIAPBF")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigo);
            AddField(_valor);
        }
        


        /// <summary>
        /// Clears the code and zeroes the value before AppendLine, so the line written never
        /// carries values from a previous call.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            _codigo.Value = string.Empty;
            _valor.Value = 0M;
            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Stores the list and then delegates to the single-argument Append, which writes the line.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
