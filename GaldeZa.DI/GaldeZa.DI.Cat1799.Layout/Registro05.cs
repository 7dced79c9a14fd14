/*
 * Writes type 05 records: one line per distinct item among the store's movements. Each line
 * carries the item code, the store's start and end dates, and an ICMS rate. The field objects are
 * filled and then written by AppendLine once per group.
 */
using System.Linq;
using FileHelpers;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Cat1799.Layout
{
  /// <summary>
  /// Carries the FileHelpers fixed-length attribute in addition to deriving from Registro.
  /// </summary>
  [FixedLengthRecord]
  public class Registro05 : Registro
  {
    private readonly ICat1799Store _storeCat1799;
    private readonly AlphaGiaSp _codigoMercadoria = new AlphaGiaSp("CodigoMercadoria", 14, false, false, null);
    private readonly NumericoDataGiaSp _dataInicialAliqIcms = new NumericoDataGiaSp("DataInicialAliqIcms", true, 8);
    private readonly NumericoDataGiaSp _dataFinalAliqIcms = new NumericoDataGiaSp("DataFinalAliqIcms", true, 8);
    /// <summary>
    /// The rate is numeric, with widths given by the constructor arguments 4 and 2.
    /// </summary>
    private readonly NumericoGiaSp _aliqIcms = new NumericoGiaSp("AliqIcms", 4, true, true, 2);

    public Registro05(ICat1799Store storeCat1799) : base("05")
    {
      _storeCat1799 = storeCat1799;

      AddFields();
    }

    private void AddFields()
    {
      AddField(_codigoMercadoria);
      AddField(_dataInicialAliqIcms);
      AddField(_dataFinalAliqIcms);
      AddField(_aliqIcms);
    }

    public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
    {
      // The same rate of 18 is written on every line, whatever the movement.
      var pAliqIcms = 18;
      
      //É agrupado por mercadoria uma vez que poderá haver mais de uma mercadoria na nota fiscal
      var registrosGroup = from t in _storeCat1799.Movimentos.AsParallel()
                           group t by new
                           {
                               t.Item
                           }
                           into grp
                           select grp;

      foreach (var movimento in registrosGroup)
      {
        _codigoMercadoria.Value = movimento.Key.Item;
        // The start and end dates come from the store, so every line in the run repeats the same
        // period.
        _dataInicialAliqIcms.Value = _storeCat1799.DataInicio;
        _dataFinalAliqIcms.Value = _storeCat1799.DataFinal;
        _aliqIcms.Value = pAliqIcms;

        AppendLine(stringBuilder);
      }
    }
  }
}
