/*
 * Holds the D359 layout, a process number and an origin indicator, as a child of a parent that
 * hands it movements. The parent does this through the list overload of Append, which stores them
 * in _movimentos.
 */
using System.Collections.Generic;
using GaldeZa.DI.ProcessosReferenciado;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.BlocoD
{
    public class RegistroD359 : Registro, IRegistroMovimentoFilho
    {
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Overwritten on every call from the parent, so only the latest list is kept.
        /// </summary>
        private List<Movimento> _movimentos;
        private readonly Alpha _identificacaoProcesso = new Alpha("NUM_PROC", 20, false);
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1);

        public RegistroD359(IContribStore storeContrib)
            : base("D359")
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
