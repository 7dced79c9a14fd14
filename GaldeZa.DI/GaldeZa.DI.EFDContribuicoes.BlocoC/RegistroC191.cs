/*
 * Writes C191 PIS detail lines for the movements passed as the parent key, after keeping those
 * that the PIS, positive-value and CST filters let through. Movements are grouped by participant
 * document, PIS CST, CFOP, account code and PIS rate. Each group fills the reused field objects
 * with its key and summed values, then AppendLine writes one line.
 */
using System.Linq;

using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

using GaldeZa.Tipos;


namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
  /// <summary>
  ///   C191 - 
  ///   Detalhamento da consolidação - PIS/Pasep
  /// </summary>
  public class RegistroC191 : Registro
  {
    private readonly Alpha _cnpjCpf = new("CNPJ_CPF_PART", 14, false);
    private readonly NumericoCodigoIdentificacao _cstPis = new("CST_PIS", 2, true);
    private readonly NumericoCodigoIdentificacao _cfop = new("CFOP", 4, true);
    private readonly Numerico _valorItem = new("VL_ITEM", 19, true);
    private readonly Numerico _valorDesconto = new("VL_DESC", 19, false);

    private readonly Numerico _valorBasePis = new("VL_BC_PIS", 19, false);
    private readonly Numerico _aliqPis = new("ALIQ_PIS", 8, false, false, 4);
    private readonly Numerico _quantidadeBasePis = new("QUANT_BC_PIS", 19, false, false, 3);
    private readonly Numerico _quantidadeAliquotaPis = new("ALIQ_PIS_QUANT", 19, false, false, 4);
    private readonly Numerico _valorPis = new("VL_PIS", 19, false);

    private readonly Alpha _codigoContaContabil = new("COD_CTA", 60, false);

    public RegistroC191() : base("C191")
    {
      AddFields();
    }

    private void AddFields()
    {
      AddField(_cnpjCpf);
      AddField(_cstPis);
      AddField(_cfop);
      AddField(_valorItem);
      AddField(_valorDesconto);

      AddField(_valorBasePis);
      AddField(_aliqPis);
      AddField(_quantidadeBasePis);
      AddField(_quantidadeAliquotaPis);
      AddField(_valorPis);

      AddField(_codigoContaContabil);
    }

    public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
    {
      var movimentos = chaveRegistroSuperior.ChaveSuperiorComoMovimentoContribs()
        .SomenteComPis()
        .SomenteComValorContabilMaiorQueZero()
        .SomenteSemCst(ConstsPisCofins.CST_Sem_Direito_Credito);

      foreach (var movimento in movimentos.GroupBy(c => new
      {
        cnpjCpf = string.IsNullOrWhiteSpace(c.Cnpj) ? c.CPF : c.Cnpj, c.CstPis, Cfop = c.CFOP, c.AccountCode, AliqPis = c.AliqPIS
      }))
      {
        // Length is measured on the raw key before OnlyNumbers: a value of 14 or more characters
        // gets 14 and anything shorter gets 11, so an 11-character CPF gives 11.
        _cnpjCpf.Length = (movimento.Key.cnpjCpf.Length < 14 ? 11 : 14).To<short>();
        _cnpjCpf.Value = movimento.Key.cnpjCpf.OnlyNumbers();

        _cstPis.Value = movimento.Key.CstPis;
        _cfop.Value = movimento.Key.Cfop;

        _codigoContaContabil.Value = movimento.Key.AccountCode;
        _aliqPis.Value = movimento.Key.AliqPis;

        // Values are summed across the group, so two lines of 200.00 and 300.00 under the same key
        // give VL_ITEM 500.00.
        _valorItem.Value = movimento.Sum(c => c.ValorContabil);
        _valorDesconto.Value = movimento.Sum(c => c.DescontoTotalLinha());

        _valorBasePis.Value = movimento.Sum(c => c.BasePIS);

        _valorPis.Value = movimento.Sum(c => c.ValorPIS);

        // The quantity-based base and rate are set to null on every line, so only the value-based
        // base and rate are reported.
        _quantidadeBasePis.Value = null;
        _quantidadeAliquotaPis.Value = null;
        AppendLine(stringBuilder);
      }
    }
  }
}
