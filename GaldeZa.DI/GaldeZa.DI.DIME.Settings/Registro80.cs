/*
 * Writes the "80" lines only when the store's BalancoCheck is set: three lines, items 10, 20 and
 * 30, taking their values from EstoqueInicial, EstoqueFinal and EstoqueTotal. The item list is a
 * fixed in-code array, so adding a line means adding an enum member, an array entry and a switch
 * case.
 */
using System.Linq;
using FileHelpers;
using GaldeZa.DI.DIME;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro80 : RegistroDime, IRegistroMovimentoDime
    {
        /// <summary>
        /// These values are what _item receives for each line.
        /// </summary>
        public enum ResumoLivroRegistroInventarioReceitaBruta
        {
            EstoqueInicioExercicio = 10,

            EstoqueFimExercicio = 20,

            ReceitaBrutaVendas = 30
        }

        private readonly IDimeStore _dimeStore;

        private readonly GIA.Campos.AlphaGiaSp _quadro = new GIA.Campos.AlphaGiaSp("quadro", 2, false, true);
        private readonly NumericoCodigoIdentificacaoDmaBa _item = new NumericoCodigoIdentificacaoDmaBa("item", 3, true);
        private readonly GIA.Campos.NumericoGiaSp _valorTotal = new GIA.Campos.NumericoGiaSp("ValorTotal", 17, false, true);

        public Registro80(IDimeStore dimeStore) : base("80")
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

        /// <summary>
        /// A false BalancoCheck writes nothing; the three lines come out together or not at all.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            if (!_dimeStore.BalancoCheck)
            {
                return;
            }

            // The array holds a single anonymous object, so FirstOrDefault returns it and the loop
            // below runs over the three items in declaration order.
            var detalhamentos = new[]
            {
                new
                {
                    Detalhamentos = new[]
                    {
                        new { TipoValor = ResumoLivroRegistroInventarioReceitaBruta.EstoqueInicioExercicio },
                        new { TipoValor = ResumoLivroRegistroInventarioReceitaBruta.EstoqueFimExercicio },
                        new { TipoValor = ResumoLivroRegistroInventarioReceitaBruta.ReceitaBrutaVendas },
                    }
                }
            }.FirstOrDefault();

            if (detalhamentos != null)
            {
                foreach (var registro in detalhamentos.Detalhamentos)
                {
                    _quadro.Value = "80";
                    _item.Value = registro.TipoValor;
                    // Clearing the value first means an item without a matching case is written
                    // with a null total instead of the previous line's value.
                    _valorTotal.Value = null;

                    switch (registro.TipoValor)
                    {
                        case ResumoLivroRegistroInventarioReceitaBruta.EstoqueInicioExercicio:
                            _valorTotal.Value = _dimeStore.EstoqueInicial;
                            break;
                        case ResumoLivroRegistroInventarioReceitaBruta.EstoqueFimExercicio:
                            _valorTotal.Value = _dimeStore.EstoqueFinal;
                            break;
                        case ResumoLivroRegistroInventarioReceitaBruta.ReceitaBrutaVendas:
                            // The sales-revenue item takes EstoqueTotal from the store.
                            _valorTotal.Value = _dimeStore.EstoqueTotal;
                            break;
                    }

                    AppendLine(stringBuilder);
                }
            }
        }

        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos)
        {

        }
    }
}
