/*
 * Writes C505 lines for the movements of one parent document, which come in through the list
 * overload of Append. Movements that pass SomenteComCofins are grouped by COFINS tax code, credit
 * base nature, rate and account code. Each group becomes one line with its summed item value, base
 * and COFINS value.
 */
using System.Linq;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    using Sped;
	using Sped.Campos;
    using Sped.Extentions;
    using System.Collections.Generic;

    public class RegistroC505 : Registro, IRegistroMovimentoFilho
	{
        public RegistroC505() : base("C505")
		{
			AddFields();
		}
		
		private void AddFields()
		{
			AddField(_cstCofins);
			AddField(_valorItem);
			AddField(_naturezaBaseCredito);
			AddField(_valorBaseCofins);
			AddField(_aliqCofins);
			AddField(_valorCofins);
			AddField(_codigoContaContabil);
		}
				
		private List<Movimento> _movimentos;

		private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
		private readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, true, false, 2);
		private readonly NumericoCodigoIdentificacao _naturezaBaseCredito = new NumericoCodigoIdentificacao("NAT_BC_CRD", 2, false);
		private readonly Numerico _valorBaseCofins = new Numerico("VL_BC_COFINS", 19, true, false, 2);
		private readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8, true, false, 4);
		private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, true, false, 2);
		private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60, false, false);

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
		{
			// Example: two movements sharing the key with BaseCofins 80.00 and 20.00 produce one
			// line with VL_BC_COFINS 100.00, and a different account code starts another line. An
			// empty filtered list writes nothing.
			foreach (var grupo in _movimentos.SomenteComCofins().GroupBy(c => new {c.CstCofins, c.BaseCalculoCreditoId, c.AliqCofins, c.AccountCode}))
			{
				_cstCofins.Value = grupo.Key.CstCofins;
				_valorItem.Value = grupo.Sum(c => c.ValorContabil);
				_naturezaBaseCredito.Value = grupo.Key.BaseCalculoCreditoId;
				_valorBaseCofins.Value = grupo.Sum(c => c.BaseCofins);
				_aliqCofins.Value = grupo.Key.AliqCofins;
				_valorCofins.Value = grupo.Sum(c => c.ValorCofins);
				_codigoContaContabil.Value = grupo.Key.AccountCode;
				AppendLine(stringBuilder);
            }
		}
        /// <summary>
        /// Must run before the override, which reads _movimentos; the one-argument call below binds
        /// to the params override.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
