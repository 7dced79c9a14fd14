/*
 * A plain data holder for one account's amounts, type, nature, notes, codes, description, level
 * and parent, handed as the second argument to ConfiguracaoDemonstrativo.PreencherValores.
 */
namespace GaldeZa.DI.BACEN.Repositorio
{
  public class ConfiguracaoValores
  {
    public decimal Valor { get; set; }

    public decimal ValorApresentado { get; set; }

    public string TipoConta { get; set; }

    public int NaturezaConta { get; set; }

    public string Notas { get; set; }

    public string ContaContabil { get; set; }

    public string CodigoConta { get; set; }

    public string DescricaoConta { get; set; }

    public string Nivel { get; set; }

    public string ContaPai { get; set; }

    public string IdNotas { get; set; }
  }
}
