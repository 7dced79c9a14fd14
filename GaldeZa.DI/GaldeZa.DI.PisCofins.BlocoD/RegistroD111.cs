/*
 * Declares the two fields of the D111 register, NUM_PROC and IND_PROC, both passed isMandatory:
 * true. Neither Append overload writes a line: the list overload only stores the movements it
 * receives, and the override has an empty body.
 */
using System.Collections.Generic;
using GaldeZa.Dominio.ModelosContabeis;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins.BlocoD {
    public class RegistroD111 : Registro, IRegistroMovimentoFilho {

        private readonly IContribStore _storeContrib;
        private List<Movimento> _movimentos;

        private readonly Alpha _identificacaoProcesso = new Alpha("NUM_PROC", 20, false, isMandatory: true);
        private readonly Alpha _indicadorOrigemProcesso = new Alpha("IND_PROC", 1, false, isMandatory: true);

        public RegistroD111(IContribStore storeContrib) : base("D111") {

            _storeContrib = storeContrib;

            AddiFields();
        }

        private void AddiFields() {

            AddField(_identificacaoProcesso);
            AddField(_indicadorOrigemProcesso);
        }

        /// <summary>
        /// Takes the parent group's movements like the other child registers, which lets this
        /// register be placed in a D200 child list.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos) {
            _movimentos = movimentos;
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) {
        }
    }
}
