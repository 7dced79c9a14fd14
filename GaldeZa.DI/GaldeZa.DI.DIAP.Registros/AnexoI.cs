/*
 * Writes the DIAPA1 record line. The base class puts the record code first, and the annex code,
 * municipality code and value fields follow in the order AddFields registers them.
 */
using System.Collections.Generic;
using GaldeZa.DI.DIAP.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.DIAP.Registros
{
    public class AnexoI : RegistroDiap, IRegistroMovimentoDiap
    {
        private List<Movimento> _movimentos;
        private readonly AlphaGiaSp _codigo = new AlphaGiaSp("Código do Anexo 1", 6, false, false);
        private readonly NumericoGiaSp _municipio = new NumericoGiaSp("Código do Municipio", 6);
        private readonly NumericoGiaSp _valor = new NumericoGiaSp("Valor para o Anexo 1", 15, true, true, 2);

        public AnexoI() : base("DIAPA1")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigo);
            AddField(_municipio);
            AddField(_valor);
        }


        /// <summary>
        /// Resets all three fields before AppendLine, so each call writes a line with an empty code
        /// and a zero municipality and value, whatever an earlier call left in them.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            _codigo.Value = string.Empty;
            _municipio.Value = 0M;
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
