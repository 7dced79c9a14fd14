/*
 * Formats per-day production lines for record "1391" from a sequence of ProducaoDiariaDaUsina
 * objects. The constructor stores the IFiscalStore and then registers field definitions with the
 * base Registro. It picks one of three field sets by the store's layout version.
 * Append(IStringBuilder, IEnumerable<object>) copies each object's values into the shared field
 * instances and calls AppendLine once per object, so the fields work as a one-row buffer that is
 * overwritten for every line. The params overload of Append has an empty body, so calls through it
 * emit nothing.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedFiscal.SpedFiscal1390;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1391:Registro,IRegistroFilho
    {
        /// <summary>
        /// Read only in AddFields during construction, so the field set is fixed for the life of
        /// the instance; later changes to the store's layout version do not re-register anything.
        /// </summary>
        private readonly IFiscalStore _fiscalStore;
        /// <summary>
        /// Every field is created once per instance and reused for every output line. Append
        /// assigns each one before every AppendLine, so no value carries over from the previous
        /// object.
        /// </summary>
        private readonly NumericoData _dataProducao = new NumericoData("DT_REGISTRO", true);
        private readonly Numerico _qtde = new Numerico("QTD_MOID", 18, false, false, 2);
        private readonly Numerico _estoqueInicial = new Numerico("ESTQ_INI", 18, false, false, 2);
        private readonly Numerico _qtdeProduzida = new Numerico("QTD_PRODUZ", 18, false, false, 2);
        private readonly Numerico _entradaAlcool= new Numerico("ENT_ANID_HID", 18, false, false, 2);
        private readonly Numerico _outrasEntradas = new Numerico("OUTR_ENTR", 18, false, false, 2);
        private readonly Numerico _perda = new Numerico("PERDA", 18, false, false, 2);
        private readonly Numerico _consumo = new Numerico("CONS", 18, false, false, 2);
        private readonly Numerico _saidaTransformacao = new Numerico("SAI_ANI_HID", 18, false, false, 2);
        private readonly Numerico _saidas = new Numerico("SAIDAS", 18, false, false, 2);
        private readonly Numerico _estoqueFinal = new Numerico("ESTQ_FIN", 18, false, false, 2);
        private readonly Numerico _estqueInicioMel = new Numerico("ESTQ_INI_MEL", 18, false, false, 2);
        private readonly Numerico _entradasMel = new Numerico("PROD_DIA_MEL", 18, false, false, 2);
        private readonly Numerico _saidasMel = new Numerico("UTIL_MEL", 18, false, false, 2);
        private readonly Numerico _valorProducao = new Numerico("PROD_ALC_MEL", 18, false, false, 2);
        private readonly Alpha _observacao = new Alpha("OBS", 255);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60);
        private readonly Alpha _tipoResiduo = new Alpha("TP_RESIDUO", 2);
        /// <summary>
        /// QTD_RESIDUO is registered from the layout 14 set on, while the DDG, WDG and CANA
        /// variants below are registered only by the layout 18 set.
        /// </summary>
        private readonly Numerico _quantidadeResidio = new Numerico("QTD_RESIDUO", 18, false, false, 2);
        private readonly Numerico _quantidadeResidioDdg = new Numerico("QTD_RESIDUO_DDG", 18, false, false, 2);
        private readonly Numerico _quantidadeResidioWdg = new Numerico("QTD_RESIDUO_WDG", 18, false, false, 2);
        private readonly Numerico _quantidadeResidioCana = new Numerico("QTD_RESIDUO_CANA", 18, false, false, 2);

        public Registro1391(IFiscalStore fiscalStore) : base("1391")
        {
            // Must come before AddFields, which reads VersaoLayoutEnum from the store; a null
            // store makes that read throw NullReferenceException.
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            // The checks run from newest to oldest, so the first threshold met wins. For a version
            // at or above _014 but below _018, the first test fails and the second passes, which
            // gives the 19-field set; anything below _014 gets the 16-field set.
            if (_fiscalStore.VersaoLayoutEnum >= VersaoLayoutEnum._018)
            {
                AddFieldsLayout18();
            }
            else if (_fiscalStore.VersaoLayoutEnum >= VersaoLayoutEnum._014)
            {
                AddFieldsLayout14();
            }
            else
            {
                AddFieldsLayout13();
            }
        }

        private void AddFieldsLayout18()
        {
            // Layout 18 set: 22 fields, the layout 14 set followed by QTD_RESIDUO_DDG,
            // QTD_RESIDUO_WDG and QTD_RESIDUO_CANA.
            AddField<NumericoData>(_dataProducao);
            AddField<Numerico>(_qtde);
            AddField<Numerico>(_estoqueInicial);
            AddField<Numerico>(_qtdeProduzida);
            AddField<Numerico>(_entradaAlcool);
            AddField<Numerico>(_outrasEntradas);
            AddField<Numerico>(_perda);
            AddField<Numerico>(_consumo);
            AddField<Numerico>(_saidaTransformacao);
            AddField<Numerico>(_saidas);
            AddField<Numerico>(_estoqueFinal);
            AddField<Numerico>(_estqueInicioMel);
            AddField<Numerico>(_entradasMel);
            AddField<Numerico>(_saidasMel);
            AddField<Numerico>(_valorProducao);
            AddField<Alpha>(_observacao);
            AddField<Alpha>(_codigoItem);
            AddField<Alpha>(_tipoResiduo);
            AddField<Numerico>(_quantidadeResidio);
            AddField<Numerico>(_quantidadeResidioDdg);
            AddField<Numerico>(_quantidadeResidioWdg);
            AddField<Numerico>(_quantidadeResidioCana);
        }

        private void AddFieldsLayout14()
        {
            // Layout 14 set: 19 fields, the layout 13 set followed by COD_ITEM, TP_RESIDUO and
            // QTD_RESIDUO.
            AddField<NumericoData>(_dataProducao);
            AddField<Numerico>(_qtde);
            AddField<Numerico>(_estoqueInicial);
            AddField<Numerico>(_qtdeProduzida);
            AddField<Numerico>(_entradaAlcool);
            AddField<Numerico>(_outrasEntradas);
            AddField<Numerico>(_perda);
            AddField<Numerico>(_consumo);
            AddField<Numerico>(_saidaTransformacao);
            AddField<Numerico>(_saidas);
            AddField<Numerico>(_estoqueFinal);
            AddField<Numerico>(_estqueInicioMel);
            AddField<Numerico>(_entradasMel);
            AddField<Numerico>(_saidasMel);
            AddField<Numerico>(_valorProducao);
            AddField<Alpha>(_observacao);
            AddField<Alpha>(_codigoItem);
            AddField<Alpha>(_tipoResiduo);
            AddField<Numerico>(_quantidadeResidio);
        }

        private void AddFieldsLayout13()
        {
            // Base set of 16 fields, DT_REGISTRO through OBS.
            AddField<NumericoData>(_dataProducao);
            AddField<Numerico>(_qtde);
            AddField<Numerico>(_estoqueInicial);
            AddField<Numerico>(_qtdeProduzida);
            AddField<Numerico>(_entradaAlcool);
            AddField<Numerico>(_outrasEntradas);
            AddField<Numerico>(_perda);
            AddField<Numerico>(_consumo);
            AddField<Numerico>(_saidaTransformacao);
            AddField<Numerico>(_saidas);
            AddField<Numerico>(_estoqueFinal);
            AddField<Numerico>(_estqueInicioMel);
            AddField<Numerico>(_entradasMel);
            AddField<Numerico>(_saidasMel);
            AddField<Numerico>(_valorProducao);
            AddField<Alpha>(_observacao);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        /// <summary>
        /// Takes the records to write instead of a parent key. Each element must be a
        /// ProducaoDiariaDaUsina, or the cast throws InvalidCastException. An empty sequence writes
        /// nothing, and a null sequence throws when the foreach starts.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            foreach (var registro in registros)
            {
                var producaoDiariaDaUsina = (ProducaoDiariaDaUsina)registro;
                _dataProducao.Value = producaoDiariaDaUsina.DataDeProducao;
                _qtde.Value = producaoDiariaDaUsina.QtdCanaMoida;
                _estoqueInicial.Value = producaoDiariaDaUsina.EstoqueInicial;
                _qtdeProduzida.Value = producaoDiariaDaUsina.QtdProduzida;
                _entradaAlcool.Value = producaoDiariaDaUsina.EntradaDeAlcoolAnidro;
                _outrasEntradas.Value = producaoDiariaDaUsina.OutrasEntradas;
                _perda.Value = producaoDiariaDaUsina.Perdas;
                _consumo.Value = producaoDiariaDaUsina.Consumos;
                _saidaTransformacao.Value = producaoDiariaDaUsina.SaidaParaTransformacao;
                _saidas.Value = producaoDiariaDaUsina.Saidas;
                _estoqueFinal.Value = producaoDiariaDaUsina.EstoqueFinal;
                _estqueInicioMel.Value = producaoDiariaDaUsina.EstoqueInicialDeMelResidual;
                _entradasMel.Value = producaoDiariaDaUsina.ProducaoDeMelResidual;
                _saidasMel.Value = producaoDiariaDaUsina.SaidaDeMelResidual;
                _valorProducao.Value = producaoDiariaDaUsina.ProdAlcoolProvMelResidual;
                _observacao.Value = producaoDiariaDaUsina.Observacao;
                // COD_ITEM and the residue fields are assigned even when the current layout did
                // not register them, so the same loop serves all three field sets.
                _codigoItem.Value = producaoDiariaDaUsina.CodigoItem;
                _tipoResiduo.Value = producaoDiariaDaUsina.TipoResiduoProduzido;
                _quantidadeResidio.Value = producaoDiariaDaUsina.QtdResiduoProduzido;
                _quantidadeResidioDdg.Value = producaoDiariaDaUsina.QtdResiduoProduzidoDdg;
                _quantidadeResidioWdg.Value = producaoDiariaDaUsina.QtdResiduoProduzidoWdg;
                _quantidadeResidioCana.Value = producaoDiariaDaUsina.QtdResiduoProduzidoCana;
                // One line per element, built from the values assigned just above.
                AppendLine(stringBuilder);
            }
        }
    }
}
