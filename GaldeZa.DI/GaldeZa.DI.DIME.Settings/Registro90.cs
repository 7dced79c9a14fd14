/*
 * Builds register 90, stock inventory and gross revenue. When the store's balance flag is set,
 * Append writes three lines with quadro "90" and items 10, 20 and 30, in that order. Unlike
 * register 84, it sums nothing: each total is copied directly from a single store property.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DIME;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro90 : RegistroDime, IRegistroMovimentoDime
    {
        private readonly IDimeStore _dimeStore;
        private readonly AlphaGiaSp _quadro = new AlphaGiaSp("quadro", 2, false, true, null);
        private readonly NumericoCodigoIdentificacao _item = new NumericoCodigoIdentificacao("item", 3, true);
        private readonly NumericoGiaSp _valorTotal = new NumericoGiaSp("ValorTotal", 17, false, true, scale: 2);

        public Registro90(IDimeStore dimeStore) : base("90")
        {
            _dimeStore = dimeStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_quadro);
            AddField(_item);
            AddField(_valorTotal);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // With no balance, none of the three lines is written.
            if (!_dimeStore.BalancoCheck) return;

            var stucture = new[]
            {
                new
                {
                    Detalhamentos = new[]
                    {
                        new { TipoValor = ResumoLivroRegistroInventarioReceitaBruta.EstoqueIniciExercicio },
                        new { TipoValor = ResumoLivroRegistroInventarioReceitaBruta.EstoqueFimExercicio },
                        new { TipoValor = ResumoLivroRegistroInventarioReceitaBruta.ReceitaBruta }
                    }
                }
            }.FirstOrDefault();
            if (stucture != null)
            {
                // The array order fixes the line order: initial stock, final stock, then revenue.
                foreach (var itemTipoValor in stucture.Detalhamentos)
                {
                    _quadro.Value = "90";
                    _item.Value = itemTipoValor.TipoValor;
                    // Cleared per item so a value never carries over to the next line.
                    _valorTotal.Value = null;

                    // 90 - INVENTARIO DE ESTOQUE E RECEITA BRUTA 
                    //90	10	EXIE	Estoque inicial no exercício	 							
                    //90	20	EXFE	Estoque final do exercício	 							
                    //90	30	RB	Receita bruta	Receita Bruta 							
                    switch (itemTipoValor.TipoValor)
                    {
                        case ResumoLivroRegistroInventarioReceitaBruta.EstoqueIniciExercicio:
                            // Totals are taken as the store holds them when Append runs, with no
                            // filtering or summing here.
                            _valorTotal.Value = _dimeStore.EstoqueInicial;
                            break;
                        case ResumoLivroRegistroInventarioReceitaBruta.EstoqueFimExercicio:
                            _valorTotal.Value = _dimeStore.EstoqueFinal;
                            break;
                        case ResumoLivroRegistroInventarioReceitaBruta.ReceitaBruta:
                            _valorTotal.Value = _dimeStore.EstoqueTotal;
                            break;
                    }

                    // One line per item, so each call with a balance writes three lines.
                    AppendLine(stringBuilder);
                }
            }
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }

        public enum ResumoLivroRegistroInventarioReceitaBruta
        {
            /// <summary>
            /// Numeric values are the item codes placed in _item; for example,
            /// EstoqueIniciExercicio writes item 10.
            /// </summary>
            EstoqueIniciExercicio = 10,
            EstoqueFimExercicio = 20,
            ReceitaBruta = 30
        }
    }
}
