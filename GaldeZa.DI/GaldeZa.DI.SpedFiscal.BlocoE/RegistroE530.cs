/*
 * Writes one E530 line for each tax adjustment movement in the fiscal store. The constructor
 * registers the child records and the six fields in output order. Append first checks the
 * establishment, then builds the joined list of adjustments. For each adjustment it loads the
 * shared field objects, writes a line, and for type 3 hands the matching movements to the child
 * records. The fields are reused for every line, so each write reflects only the adjustment loaded
 * just before it.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoE
{
    public class RegistroE530 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly List<IRegistroFilho> _registrosFilhos;

        private readonly Alpha _indicadorAjuste = new Alpha("IND_AJ", 1);
        private readonly Numerico _valorAjuste = new Numerico("VL_AJ", 18, false, false, 2);
        private readonly Alpha _codigoAjuste = new Alpha("COD_AJ", 3);
        private readonly Alpha _indOrigemDocumento = new Alpha("IND_DOC", 1);
        private readonly Alpha _numeroDocumento = new Alpha("NUM_DOC", 255);
        private readonly Alpha _descricaoAjuste = new Alpha("DESCR_AJ", 255); 

        public RegistroE530(IFiscalStore fiscalStore, List<IRegistroFilho> registroFilhos) : base("E530")
        {
            _fiscalStore = fiscalStore;
            _registrosFilhos = registroFilhos;
            // Children are kept both in the base record's Registros and in _registrosFilhos, which
            // Append uses to emit them under each qualifying line.
            registroFilhos.ForEach(c => Registros.Add(c));
            AddFields();
        }

        private void AddFields()
        {
            // The order of these calls is the column order of the written line.
            AddField(_indicadorAjuste);
            AddField(_valorAjuste);
            AddField(_codigoAjuste);
            AddField(_indOrigemDocumento);
            AddField(_numeroDocumento);
            AddField(_descricaoAjuste);
        }

        private IEnumerable<dynamic> ObterAjustes()
        {
            // Builds the cross product of movements, taxes and adjustments, then keeps rows whose
            // tax matches the movement and has Tipo 2, and whose adjustment matches the movement.
            // The cost grows with the product of the three counts, and the results are dynamic, so
            // member names are resolved only at runtime.
            return _fiscalStore.AjusteDaApuracaoMov
                .SelectMany(ajm => _fiscalStore.Impostos, (ajm, i) => new { ajm, i })
                .SelectMany(a => _fiscalStore.AjusteDaApuracao, (a, aj) => new { movimentoImposto = a, aj })
                .Where(a => a.movimentoImposto.ajm.Imposto == a.movimentoImposto.i.ID && a.movimentoImposto.i.Tipo == 2 && a.aj.ID == a.movimentoImposto.ajm.AjusteApuracao)
                .Select(a => new
                {
                    ID = a.movimentoImposto.ajm.ID,
                    ModeloFiscal = a.movimentoImposto.ajm.ModeloFiscal,
                    Descricao = a.aj.Descricao,
                    Sefaz = a.aj.Sefaz,
                    Complemento = a.movimentoImposto.ajm.Complemento,
                    Valor = a.movimentoImposto.ajm.Valor,
                    NumeroDeclaracao = a.movimentoImposto.ajm.NumeroDeclaracao,
                    ProcessoNumero = a.movimentoImposto.ajm.ProcessoNumero,
                    NumeroDocumento = a.movimentoImposto.ajm.NumeroDocumento,
                    TipoProcessoFiscalId = a.movimentoImposto.ajm.TipoProcessoFiscalId,
                });
        }

        private void DefinirAjuste(dynamic E530)
        {
            var ajustesApuracaoSfdipiTabela = _fiscalStore.AjusteApuracaoSfdipis.Where(c => c.ID == E530.Sefaz);

            // The value is "0" only when the greatest Natureza among table rows whose ID equals
            // the Sefaz code is "D". For example, natures "C" and "D" give "D", so the value is
            // "0".
            _indicadorAjuste.Value = ajustesApuracaoSfdipiTabela.Max(c => c.Natureza) == "D" ? "0" : "1";
            _valorAjuste.Value = E530.Valor;
            _indOrigemDocumento.Value = E530.TipoProcessoFiscalId;

            // Priority is ProcessoNumero, then NumeroDeclaracao, then NumeroDocumento, and only an
            // empty string counts as absent. If ProcessoNumero and NumeroDeclaracao are both "",
            // NumeroDocumento is used.
            if (E530.ProcessoNumero != string.Empty)
            {
                _numeroDocumento.Value = E530.ProcessoNumero;
            }
            else
            {
                _numeroDocumento.Value = E530.NumeroDeclaracao != string.Empty ? E530.NumeroDeclaracao : E530.NumeroDocumento;
            }

            _codigoAjuste.Value = E530.Sefaz;
            _descricaoAjuste.Value = E530.Complemento;
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var estabelecimentoTabela = _fiscalStore.Estabelecimento;

            // Nothing is written unless an establishment exists and its activity is
            // IndustrialOrTreatedIndustrial.
            if (estabelecimentoTabela == null)
                return;

            if (estabelecimentoTabela.IndicadorAtividade != Entidades.AtividadeEnum.IndustrialOrTreatedIndustrial)
                return;

            var ajustes = ObterAjustes();
            foreach (var E530 in ajustes)
            {
                DefinirAjuste(E530);
                AppendLine(stringBuilder);
                // Only adjustments of type 3 emit child records, which receive the movements with
                // this ID as their parent key.
                if (E530.TipoProcessoFiscalId == 3)
                {
                    var ajusteTipoDocumentoFiscal = _fiscalStore.AjusteDaApuracaoMov.Where(x => x.ID == E530.ID).ToList();
                    _registrosFilhos.ForEach(registroFilho => registroFilho.Append(stringBuilder, ajusteTipoDocumentoFiscal));
                }
            }
        }
    }
}
