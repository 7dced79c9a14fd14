/*
 * Writes the opening record of block C and, through it, the rest of the block. Nothing is written
 * when the store's IsFinanceira check is true. Otherwise it writes a movement indicator, and its
 * child C010, built from the same store, is appended only when some movement uses a block C model
 * code.
 */
using System.Linq;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    public class RegistroC001 : RegistroAbertura
    {
        private readonly IContribStore _storeContrib;

        public RegistroC001(IContribStore storeContrib) : base("C001")
        {
            _storeContrib = storeContrib;
            AddRegistroC010();
        }

        private void AddRegistroC010()
        {
            AddRecord(new RegistroC010(_storeContrib));
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            if (_storeContrib.IsFinanceira())
                return;

            var temMovimento = _storeContrib.Movimentos.SomenteModelos(BlocoC.ModelosBlocoC).Any();
            // The indicator is 0 when a matching movement exists and 1 when none does. With no
            // matches it writes 1 and stops before any child.
            AppendLineIndicadorMovimento(stringBuilder, (short)(temMovimento ? 0 : 1));
            if (!temMovimento)
                return;

            foreach (var registro in Registros)
                registro.Append(stringBuilder);
        }
    }
}
