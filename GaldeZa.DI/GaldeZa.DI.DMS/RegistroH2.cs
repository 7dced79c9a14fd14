/*
 * Writes an "H02" record whose only field is the count of its "L02" child records. The child lines
 * come right after it and are built from the movements passed through SomenteEntradas.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.DMS
{
    public class RegistroH2 : RegistroDms, IRegistroMovimentoGia
    {
        private readonly IStoreDms _storeDms;
        private readonly List<IRegistroMovimentoGia> _registroMovimentoGias;
        /// <summary>
        /// Linked by name to the "L02" child; SetChieldQuantity sets it from that child's Count and
        /// then resets the child's count to 0.
        /// </summary>
        private readonly NumericoQuantidadeFilhoGiaSp _qtdeRegistro = new NumericoQuantidadeFilhoGiaSp("QtdeRegistro", "L02");

        public RegistroH2(IStoreDms storeDms,
            List<IRegistroMovimentoGia> registroMovimentoGias)
            : base("H02")
        {
            _storeDms = storeDms;
            _registroMovimentoGias = registroMovimentoGias;

            AddFields();

            // Movement records are also kept in Registros so the quantity field can be matched to
            // a child by RecordName.
            AddRecords(registroMovimentoGias.Cast<IRegistroGia>().ToList());
        }

        private void AddFields()
        {
            AddField(_qtdeRegistro);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            throw new System.NotImplementedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // The children are written first into a separate buffer, so the H02 line holds their
            // count but still appears above them.
            AppendLine(stringBuilder, builder => _registroMovimentoGias.ForEach(b => b.Append(builder, movimentos.SomenteEntradas().ToList())));
        }
    }
}
