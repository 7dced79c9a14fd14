/*
 * Writes at most one 0206 line per item, holding the ANP fuel code from the store that equals the
 * item's CodCombustivel. Items with no match get no line.
 */
using System;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using System.Linq;

namespace GaldeZa.DI.EFDContribuicoes.Bloco0
{
	internal class Registro0206 : Registro
	{
        private readonly IContribStore _storeContrib;

        private readonly Alpha _codCombustivel = new Alpha("COD_COMB", 255, false, false, null);

        public Registro0206(IContribStore storeContrib) : base("0206")
		{
            _storeContrib = storeContrib;
            AddField(_codCombustivel);
        }

		public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
		{
            var estabelecimento = chaveRegistroSuperior[0] as Estabelecimento ?? throw new Exception("Estabelecimento não passado como parametro");
            var item = chaveRegistroSuperior[1] as ItemContrib ?? throw new Exception("Item não passado como parametro");

            // The written value is the matched Code, so it always equals item.CodCombustivel; the
            // lookup only checks that the code exists in the table.
            var anpsCombustivel = _storeContrib.CodigoProdutoTabelaAnps.Where(c => c.Code == item.CodCombustivel).ToList().FirstOrDefault();

            if(anpsCombustivel == null)
            {
                return;
            }
            _codCombustivel.Value = anpsCombustivel.Code;
            AppendLine(stringBuilder);
        }        
    }
}
