/*
 * Writes the exemptions record of the DIAP file. Append always emits exactly one line, with an
 * empty exemption code and a zero value, whatever movements are passed.
 */
using System.Collections.Generic;
using GaldeZa.DI.DIAP.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIAP.Registros
{
    public class Isencoes : RegistroDiap, IRegistroMovimentoDiap
    {
        private readonly AlphaGiaSp _codigo = new AlphaGiaSp("Código da Isenção", 3, false);
        private readonly NumericoGiaSp _valor = new NumericoGiaSp("Valor da Isenção", 15, true, true);

        List<Movimento> _movimentos;

        public Isencoes() : base("DIAPIS")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigo);
            AddField(_valor);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            this._codigo.Value = string.Empty;
            this._valor.Value = 0m;
            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Stores the list and delegates. The single blank line is written even for an empty or
        /// null list.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
