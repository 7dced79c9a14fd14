/*
 * A configuration object that holds a demonstrative's type (as text and as an enum), a prefix
 * string, and a set of delegates. The delegates obtain, clear, create, fill, number and attach
 * demonstrative items, and test accounts for totalizing and sign inversion. Items are passed
 * around as plain object, and PreencherValores receives its values through a ConfiguracaoValores
 * instance.
 */
using System;
using System.Collections.Generic;
using Obberel.DI;
using GaldeZa.DI.BACEN.Dominio;
using GaldeZa.DI.BACEN.Enumeradores;

namespace GaldeZa.DI.BACEN.Repositorio
{
  public class ConfiguracaoDemonstrativo
  {
    public string TipoDemonstrativo { get; set; }

    public TipoDemonstrativoEnum TipoDemonstrativoEnum { get; set; }

    public string PrefixoDataBase { get; set; }

    public Func<int, int, bool> RegraContaTotalizadora { get; set; }

    public Func<BacenApuracao, List<TableAdapter>> ObterListaDemonstrativo { get; set; }

    public Action<BacenApuracao, List<TableAdapter>> LimparListaDemonstrativo { get; set; }

    public Func<object> CriarDemonstrativo { get; set; }

    public Action<object, ConfiguracaoValores> PreencherValores { get; set; }

    public Action<object, int> SetarBacenApuracaoId { get; set; }

    public Action<object, int> SetarOrdem { get; set; }

    public Action<BacenApuracao, object> AdicionarNaLista { get; set; }

    public Func<object, decimal> ObterValorApresentado { get; set; }

    public Func<string, object> CriarRelacionado { get; set; }

    public Action<object, object> AdicionarRelacionado { get; set; }

    public Func<int, bool> RegraInversaoSinal { get; set; }
  }
}
