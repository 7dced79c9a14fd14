/*
 * Writes C195 COFINS detail lines for the movements passed as the parent key, mirroring the PIS
 * record with COFINS CST, rate, base and value. After the COFINS, positive-value and CST filters,
 * movements are grouped by participant document, COFINS CST, CFOP, COFINS rate and account code.
 * Each group fills the reused field objects and writes one line through AppendLine.
 */
using System.Linq;

using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

using GaldeZa.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
  /// <summary>
  ///   C195 -  Detalhamento da consolidação - Cofins
  /// </summary>
  public class RegistroC195 : Registro
  {
    private readonly Alpha _cnpjCpf = new("CNPJ_CPF_PART", 14, false);

    private readonly NumericoCodigoIdentificacao _cstCofins = new("CST_COFINS", 2, true);
    private readonly NumericoCodigoIdentificacao _cfop = new("CFOP", 4, true);
    private readonly Numerico _valorItem = new("VL_ITEM", 19, true);
    private readonly Numerico _valorDesconto = new("VL_DESC", 19, false);
    private readonly Numerico _valorBaseCofins = new("VL_BC_COFINS", 19, false);

    private readonly Numerico _aliqCofins = new("ALIQ_COFINS", 8, false, false, 4);
    private readonly Numerico _quantidadeBaseCofins = new("QUANT_BC_COFINS", 19, false, false, 3);
    private readonly Numerico _quantidadeAliquotaCofins = new("ALIQ_COFINS_QUANT", 19, false, false, 4);
    private readonly Numerico _valorCofins = new("VL_COFINS", 19, false);
    private readonly Alpha _codigoContaContabil = new("COD_CTA", 60, false);

    public RegistroC195() : base("C195")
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
      var movimentos = chaveRegistroSuperior.ChaveSuperiorComoMovimentoContribs()
        .SomenteComCofins()
        .SomenteComValorContabilMaiorQueZero()
        .SomenteSemCst(ConstsPisCofins.CST_Sem_Direito_Credito);

      foreach (var movimento in movimentos.GroupBy(c => new
               {
                 cnpjCpf = string.IsNullOrWhiteSpace(c.Cnpj) ? c.CPF : c.Cnpj,
                 CstCofins = c.CstCOFINS,
                 Cfop = c.CFOP,
                 AliqCofins = c.AliqCOFINS,
                 c.AccountCode
               }))
      {
        // The length comes from the raw key before OnlyNumbers strips characters: 14 or more
        // characters gives 14, and fewer gives 11.
        _cnpjCpf.Length = (movimento.Key.cnpjCpf.Length < 14 ? 11 : 14).To<short>();
        _cnpjCpf.Value = movimento.Key.cnpjCpf.OnlyNumbers();

        _cstCofins.Value = movimento.Key.CstCofins;
        _cfop.Value = movimento.Key.Cfop;
        _aliqCofins.Value = movimento.Key.AliqCofins;
        _codigoContaContabil.Value = movimento.Key.AccountCode;

        // Each value is the sum over the group, so items of 120.00 and 80.00 under one key give
        // VL_ITEM 200.00; the discount, base and COFINS value add up the same way.
        _valorItem.Value = movimento.Sum(c => c.ValorContabil);
        _valorDesconto.Value = movimento.Sum(c => c.DescontoTotalLinha());

        _valorBaseCofins.Value = movimento.Sum(c => c.BaseCOFINS);

        _valorCofins.Value = movimento.Sum(c => c.ValorCOFINS);
        
        // The quantity-based fields are cleared on every line, so the COFINS is reported only by
        // value base and percentage rate.
        _quantidadeBaseCofins.Value = null;
        _quantidadeAliquotaCofins.Value = null;
        AppendLine(stringBuilder);
      }
    }
  }
}
