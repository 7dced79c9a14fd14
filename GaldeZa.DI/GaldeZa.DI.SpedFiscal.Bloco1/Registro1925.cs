/*
 * Writes one 1925 line for each additional-information entry the store holds for a given summary
 * period, copying its code, value and complement. The period is the first element of registros
 * cast to ApuracaoPeriodoResumo, and SomenteMovimentoDoRegistro_1925 filters the store's list for
 * it. The params overload writes nothing.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using System.Linq;
using System.Collections.Generic;
using GaldeZa.DI.Apuracao.InormacoesAdicionais;
using GaldeZa.DI.Apuracao;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1925 : Registro, IRegistroFilho
    {

        private readonly Alpha _codigoInfoAdicional = new Alpha("COD_INF_ADIC", 8);
        private readonly Numerico _valorInfoAdicional = new Numerico("VL_INF_ADIC", 18, false, false, 2);
        private readonly Alpha _descricao = new Alpha("DESCR_COMPL_AJ", 255);

        private readonly IFiscalStore _fiscalStore;

        public Registro1925(IFiscalStore fiscalStore) : base("1925")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoInfoAdicional);
            AddField(_valorInfoAdicional);
            AddField(_descricao);
        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            List<ApuracaoPeriodoInfAdicional> apuracoesInfAdcs = _fiscalStore.ResumoApuracaoSubIcmsInfAdicional;

            // Entries are written in the order the filter returns them, with no grouping, so two
            // entries with the same code give two lines.
            foreach (ApuracaoPeriodoInfAdicional item in apuracoesInfAdcs.SomenteMovimentoDoRegistro_1925((ApuracaoPeriodoResumo)registros.FirstOrDefault()))
            {
                _codigoInfoAdicional.Value = item.CodInfAdicional;
                _valorInfoAdicional.Value = item.Valor;
                _descricao.Value = item.Complemento;
                AppendLine(stringBuilder);
            }
        }
    }
}
