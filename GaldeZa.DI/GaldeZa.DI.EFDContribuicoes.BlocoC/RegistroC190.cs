/*
 * Builds C190 lines for one establishment. It narrows the store's movements through the chained
 * filters and joins the credit subset with the devolution-CFOP subset. It then writes one line per
 * item carrying the item's summed accounting value. The reference dates are the earliest and
 * latest DocLanc over all valid movements, set once and shared by every item line. After each item
 * line, every child record in Registros is appended with only that item's movements as its parent
 * key.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
  /// <summary>
  /// C190
  /// </summary>
  public class RegistroC190 : Registro
  {
    private readonly IContribStore _storeContrib;

    private readonly Alpha _codigoModelo = new("COD_MOD" , 2, false, true, "55");
    private readonly NumericoData _dataEmissaoInicial = new ("DT_REF_INI", true);
    private readonly NumericoData _dataEmissaoFinal = new ("DT_REF_FIN", true);
    private readonly Alpha _codigoItem =  new ("COD_ITEM" , 60, false, true);
    private readonly NumericoCodigoIdentificacao _codigoNcm = new("COD_NCM", 8, false);
    private readonly NumericoCodigoIdentificacao _codigoIncidenciaIpi = new ("EX_IPI" , 3, false);
    private readonly Numerico _valorTotalItem = new ("VL_TOT_ITEM" , 19, true);

    public RegistroC190(IContribStore storeContrib) : base("C190")
    {
      _storeContrib = storeContrib;
      AddFields();
    }

    private void AddFields()
    {
      AddField(_codigoModelo);
      AddField(_dataEmissaoInicial);
      AddField(_dataEmissaoFinal);
      AddField(_codigoItem);
      AddField(_codigoNcm);
      AddField(_codigoIncidenciaIpi);
      AddField(_valorTotalItem);
    }

    public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
    {

      var estabelecimento = chaveRegistroSuperior.PrimeiroEstabelecimento();
      var movimentos = _storeContrib.Movimentos
        .SomenteEstabelecimento(estabelecimento)
        .SomenteModelos(new[] { "55" })
        .SomenteComPisOuCofins()
        .SomenteSituacoes(new[] { "00", "08" })
        .SomenteSemCfops(ConstsPisCofins.CfopAquisicaoEnergiaEletrica)
        .SomenteSemCst(ConstsPisCofins.CST_Sem_Direito_Credito);
      
      var creditos = movimentos.SomenteCredito();

      var devolucoes = movimentos.SomenteComCfops(Consts.CfopsDevolucaoEntrada);

      // Union drops repeated elements by the element type's default equality, so a movement found
      // in both subsets counts once in the totals.
      var movimentosValidos = creditos.Union(devolucoes);

      if (!movimentosValidos.Any())
      {
        return;
      }

      _dataEmissaoInicial.Value = movimentosValidos.Min(c => c.DocLanc);

      _dataEmissaoFinal.Value = movimentosValidos.Max(c => c.DocLanc);

      foreach (var movimento in movimentosValidos.GroupBy(x => x.Item).ToList())
      {
        var movimentosDoItem = movimento.ToList();

        // When no item matches both the code and the establishment-derived Computador value, an
        // empty ItemContrib is used, so NCM and EX_IPI take its default values instead of the line
        // being skipped.
        var item = _storeContrib.Items.FirstOrDefault(c => c.Item == movimento.Key && c.Computador == estabelecimento.Codigo.PrefixoComUsuarioEMaquina()) ?? new ItemContrib();

        _codigoItem.Value = movimento.Key;
        _codigoNcm.Value = item.Ncm;
        _codigoIncidenciaIpi.Value = item.ExIPI;

        // For example, movements of 100.00 and 50.50 for one item give VL_TOT_ITEM 150.50.
        _valorTotalItem.Value = movimentosDoItem.Sum(c => c.ValorContabil);
        AppendLine(stringBuilder);

        foreach (var registro in Registros)
        {
          registro.Append(stringBuilder, movimentosDoItem);
        }
      }
    }
  }
}
