/*
 * Writes the DIAPA2 record line with the same three-field layout as the DIAPA1 record, but
 * registers the fields inline in the constructor rather than in a separate method.
 */
using System.Collections.Generic;
using GaldeZa.DI.DIAP.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.DIAP.Registros
{
    public class AnexoII : RegistroDiap, IRegistroMovimentoDiap
    {
        private List<Movimento> _movimentos;

        public AnexoII() : base("DIAPA2")
        {

            // AddField returns the field it appends, which lets the readonly fields be assigned
            // here. The order of these three calls sets the column order after the record code.
            _codigo = AddField(new AlphaGiaSp("Código do Anexo 2", 6, false, false));
            _municipio = AddField(new NumericoGiaSp("Código do Municipio", 6));
            _valor = AddField(new NumericoGiaSp("Valor para o Anexo 1", 15, true, true, 2));
        }

        private readonly AlphaGiaSp _codigo;
        private readonly NumericoGiaSp _municipio;
        private readonly NumericoGiaSp _valor;

        public override void Append(IStringBuilder stringBuilder)
        {
            _codigo.Value = string.Empty;
            _municipio.Value = 0M;
            _valor.Value = 0M;
            AppendLine(stringBuilder);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
