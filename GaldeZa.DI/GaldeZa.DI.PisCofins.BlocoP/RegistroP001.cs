/*
 * Opening record P001 of block P; its children are added by the block after construction.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.PisCofins.BlocoP
{
    public class RegistroP001 : RegistroAbertura
    {
        private readonly IContribStore _storeContrib;

        public RegistroP001(IContribStore storeContrib) : base("P001")
        {
            _storeContrib = storeContrib;
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Both conditions must hold for indicator 0: the store's revenue-based contribution
            // flag and at least one movement from SomenteMovimentosContribuicaoPrevidenciaria.
            // Otherwise indicator 1 is written and no child record is emitted.
            var exibirRegistros = _storeContrib.ContribuicaoPrevidenciariaReceitaBruta &&
                _storeContrib.SomenteMovimentosContribuicaoPrevidenciaria().Any();

            AppendLineIndicadorMovimento(stringBuilder, (short)(exibirRegistros ? 0 : 1));

            if (!exibirRegistros) return;

            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }
        }
    }
}
