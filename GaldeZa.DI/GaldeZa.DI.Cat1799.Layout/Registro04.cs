/*
 * Writes one fixed-width record of type 04 for each item in the CAT 17/99 store, holding the
 * item's code, description and unit. The three field objects are registered once and then reused:
 * their values are overwritten before each line is appended.
 */
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Cat1799.Layout
{
  public class Registro04 : Registro
  {
    /// <summary>
    /// Supplies the items that Append iterates.
    /// </summary>
    private readonly ICat1799Store _storeCat1799;
    /// <summary>
    /// Fixed widths of 14, 75 and 3 for code, description and unit.
    /// </summary>
    private readonly AlphaGiaSp _codigoMercadoria = new AlphaGiaSp("CodigoMercadoria", 14, false, false, null);
    private readonly AlphaGiaSp _descricaoMercadoria = new AlphaGiaSp("DescricaoMercadoria", 75, false, false, null);
    private readonly AlphaGiaSp _unidadeMercadoria = new AlphaGiaSp("UnidadeMercadoria", 3, false, false, null);

    /// <summary>
    /// Passes the record code 04 to the base. AddFields must then run, or the fields would not be
    /// part of the line that AppendLine builds.
    /// </summary>
    public Registro04(ICat1799Store storeCat1799) : base("04")
    {
      _storeCat1799 = storeCat1799;

      AddFields();
    }

    private void AddFields()
    {
      AddField(_codigoMercadoria);
      AddField(_descricaoMercadoria);
      AddField(_unidadeMercadoria);
    }

    /// <summary>
    /// Ignores chaveRegistroSuperior. If Items is empty, no line is written.
    /// </summary>
    public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
    {
      foreach (var itens in _storeCat1799.Items)
      {
        _codigoMercadoria.Value = itens.Codigo;
        _descricaoMercadoria.Value = itens.Descricao;
        _unidadeMercadoria.Value = itens.Unidade;

        AppendLine(stringBuilder);
      }
    }
  }
}
