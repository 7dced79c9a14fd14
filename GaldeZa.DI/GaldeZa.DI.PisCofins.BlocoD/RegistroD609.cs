/*
 * Defines record D609 as a movement child record on a base coded D609, with two process fields:
 * NUM_PROC at width 20 and IND_PROC at width 1. The movement overload of Append keeps the given
 * list in _movimentos, replacing any earlier list. The store passed to the constructor is kept in
 * _storeContrib.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoD
{
    public class RegistroD609 : Registro, IRegistroMovimentoFilho
    {
        private readonly IContribStore _storeContrib;
        private List<Movimento> _movimentos;
        private readonly Campos.Alpha _identificacaoProcesso = new Campos.Alpha("NUM_PROC", 20, false, true);
        private readonly Campos.Alpha _indicadorOrigemProcesso = new Campos.Alpha("IND_PROC", 1, false, true);

        public RegistroD609(IContribStore storeContrib) : base("D609")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_identificacaoProcesso);
            AddField(_indicadorOrigemProcesso);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
