/*
 * Writes C195 lines for COFINS, one per group of participant document number, CST, CFOP,
 * percentage rate and account code. It only considers movements kept by SomenteComCofins and
 * SomenteComValorContabilMaiorQueZero, which come from the two-argument Append. Each line sums
 * item value, line discount, base and COFINS over the group and always leaves the quantity fields
 * null. The field length of CNPJ_CPF_PART is reset per group before its value is assigned.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;


namespace GaldeZa.DI.PisCofins.BlocoC
{
	public class RegistroC195 : Registro, IRegistroMovimentoFilho
	{
		private List<Movimento> _movimentos;
		private readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
		private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4, true);
        private readonly Alpha _cnpjCpf = new Alpha("CNPJ_CPF_PART", 14, false);
        private readonly Numerico _quantidadeAliquotaCofins = new Numerico("ALIQ_COFINS_QUANT", 19, false, false, 4);
		private readonly Numerico _quantidadeBaseCofins = new Numerico("QUANT_BC_COFINS", 19, false, false, 3);
        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        private readonly Numerico _valorBaseCofins = new Numerico("VL_BC_COFINS", 19, false, false, 2);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, false, false, 2);
		private readonly Numerico _valorDesconto = new Numerico("VL_DESC", 19, false, false, 2);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, true, false, 2);
        private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60, false);

        public RegistroC195()
            : base("C195")
        {
			AddFields();
        }

		private void AddFields()
		{
			AddField(_cnpjCpf);
            AddField(_cstCofins);
            AddField(_cfop);
            AddField(_valorItem);
            AddField(_valorDesconto);
            AddField(_valorBaseCofins);
            AddField(_aliqCofins);
            AddField(_quantidadeBaseCofins);
            AddField(_quantidadeAliquotaCofins);
            AddField(_valorCofins);
            AddField(_codigoContaContabil);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The participant key is Cnpj, falling back to Cpf when Cnpj is null or whitespace.
            // The quantity rate is not part of the key.
            var movimentosAgrupados = _movimentos.SomenteComCofins().SomenteComValorContabilMaiorQueZero().GroupBy(c => new
            {
				cnpjCpf = string.IsNullOrWhiteSpace(c.Cnpj) ? c.Cpf : c.Cnpj,
                c.CstCofins,
                c.Cfop,
                c.AliqCofins,
                c.AccountCode
            });

            foreach (var movimento in movimentosAgrupados)
            {
                // A null key becomes an empty string before OnlyNumbers runs.
                var cnpjCpf = (movimento.Key.cnpjCpf ?? string.Empty).OnlyNumbers();
                // Fewer than 14 characters sets the length to 11, otherwise 14. An 11-digit number
                // gives 11, and an empty string also gives 11.
                _cnpjCpf.Length = (cnpjCpf.Length < 14 ? 11 : 14).To<short>();
                _cnpjCpf.Value = cnpjCpf;
                _cstCofins.Value = movimento.Key.CstCofins;
                _cfop.Value = movimento.Key.Cfop;
                _aliqCofins.Value = movimento.Key.AliqCofins;
                _codigoContaContabil.Value = movimento.Key.AccountCode;
                _valorItem.Value = movimento.Sum(c => c.ValorContabil);
                // Unlike C181 and C185, the discount is summed from DescontoTotalLinha rather than
                // derived from item minus base.
                _valorDesconto.Value = movimento.Sum(c => c.DescontoTotalLinha);
                _valorBaseCofins.Value = movimento.Sum(c => c.BaseCofins);
                _valorCofins.Value = movimento.Sum(c => c.ValorCofins);
                // Nulled on every group because this record only writes the value form.
                _quantidadeBaseCofins.Value = null;
                _quantidadeAliquotaCofins.Value = null;

                AppendLine(stringBuilder);
            }
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
