/*
 * Opens block A. The constructor builds a fixed record tree, A010 over one A100 that owns A110,
 * A111, A120 and A170, all sharing one IContribStore. Append writes the opening line and then
 * walks that tree.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.PisCofins.BlocoA
{
    public class RegistroA001 : RegistroAbertura
    {
        private readonly IContribStore _storeContrib;

        public RegistroA001(IContribStore storeContrib) : base("A001")
        {
            _storeContrib = storeContrib;
            AddRegistroA010();
        }

        private void AddRegistroA010()
        {
            var registroEstabelecimentos = new List<IRegistroEstabelecimento> { GetRegistroA100() };
            AddRecord(new RegistroA010(_storeContrib, registroEstabelecimentos));
        }

        private IRegistroEstabelecimento GetRegistroA100()
        {
            var registroFilhos = new List<IRegistroMovimentoFilho>
            {
                new RegistroA110(_storeContrib),
                new RegistroA111(_storeContrib),
                new RegistroA120(_storeContrib),
                new RegistroA170()
            };
            return new RegistroA100(_storeContrib, registroFilhos);
        }

        /// <summary>
        /// When IsFinanceira is true nothing is written, not even the opening line. Otherwise the
        /// indicator is 0 when some movement matches BlocoA.modelos and 1 when none does. Children
        /// are appended only in the 0 case.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            if (_storeContrib.IsFinanceira())
            {
                return;
            }

            var possuiModeloValido = !_storeContrib.Movimentos.SomenteModelos(BlocoA.modelos).IsEmpty();
            AppendLineIndicadorMovimento(stringBuilder, (short)(possuiModeloValido ? 0 : 1));

            if (!possuiModeloValido)
            {
                return;
            }

            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }
        }
    }
}
