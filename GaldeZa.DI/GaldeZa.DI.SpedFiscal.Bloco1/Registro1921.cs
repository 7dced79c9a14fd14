/*
 * Writes the 1921 adjustment lines for one summary period by grouping the store's adjustment
 * movements by adjustment code. After each grouped line it writes the 1922 and 1923 child lines
 * for that code, so the children sit directly under their parent. The filtered movement list is
 * built once and used for both the grouping and the child pass.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.ApuracaoAjustes;
using GaldeZa.DI.Apuracao;
using System.Collections.Generic;


namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1921 : Registro, IRegistroFilho
    {
        #region [ Variaveis ]
        private Alpha _codigoAjuste = new Alpha("COD_AJ_APUR", 8);

        private Alpha _descricao = new Alpha("DESCR_COMPL_AJ", 255);

        private Numerico _valorAjuste = new Numerico("VL_AJ_APUR", 18, false, false, 2);

        private readonly IFiscalStore _fiscalStore;

        private Registro1922 _registro1922;
        private Registro1923 _registro1923;

        #endregion

        private const int semProcesso = 0;

        public Registro1921(IFiscalStore fiscalStore) : base("1921")
        {
            _fiscalStore = fiscalStore;
            AddRecords();
            AddFields();
        }

        private void AddRecords()
        {
            _registro1922 = new Registro1922(_fiscalStore);
            AddRecord(_registro1922);

            _registro1923 = new Registro1923(_fiscalStore);
            AddRecord(_registro1923);
        }

        private void AddFields()
        {
            AddField(_codigoAjuste);
            AddField(_descricao);
            AddField(_valorAjuste);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        /// <summary>
        /// The period is the first element of registros, cast to ApuracaoPeriodoResumo; the
        /// overload with params keys writes nothing.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            List<AjusteApuracaoMovimento> ajustesApuracaoMovimento = _fiscalStore.AjusteDaApuracaoMov;

            IFiscalStore dadosFiscais = _fiscalStore;

            List<AjusteApuracaoMovimento> SomenteMovimentoDoRegistro_1921 = ajustesApuracaoMovimento.SomenteMovimentoDoRegistro_1921(dadosFiscais, ((ApuracaoPeriodoResumo)registros.FirstOrDefault()));

            // Example: movement A with 10.00 and an empty complement, plus movement A with 5.50
            // and complement "x", give one group A with description "x" and value 15.50. A group
            // with no non-empty complement gets an empty description.
            var X = from x in SomenteMovimentoDoRegistro_1921.GroupBy(x => new { coddAjuste = x.CodAjuste })
                    select new { CodAjuste = x.Key.coddAjuste, Descricao = x.FirstOrDefault(a => a.Complemento != string.Empty)?.Complemento ?? string.Empty, Valor = x.Sum(s => s.Valor) };
            foreach (var grupo in X) {
                _codigoAjuste.Value = grupo.CodAjuste;
                _descricao.Value = grupo.Descricao;
                _valorAjuste.Value = grupo.Valor;
                AppendLine(stringBuilder);
                // Each movement of the group is checked on its own, so one movement can add a 1922
                // line, a 1923 line, both or neither.
                foreach (var item in SomenteMovimentoDoRegistro_1921.Where(m => m.CodAjuste == grupo.CodAjuste))
                {
                    // A 1922 line needs both a process number and a document number that are not
                    // empty.
                    if (item.ProcessoNumero != string.Empty && item.NumeroDocumento != string.Empty)
                    {
                        _registro1922.DefinirValoresNosCampos(item);
                        _registro1922.Append(stringBuilder);
                    }
                    if (item.Participante != null && item.Participante != string.Empty)
                    {
                        _registro1923.SetFields(item);
                        _registro1923.Append(stringBuilder);
                    }
                }
            }
        }
    }
}
