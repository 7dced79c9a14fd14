/*
 * Writes one "1300" register line per record in an IContribStore's PisCofins1300Records
 * collection. Seven field objects are declared and registered with the base once, in the
 * constructor; Append then copies each record's values into those same objects and calls
 * AppendLine. The fields therefore act as a shared buffer that is overwritten on every pass. The
 * store is supplied through the constructor and read only when Append runs.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco1
{
    public class Registro1300 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly NumericoCodigoIdentificacao _indNaturezaRetencao = new NumericoCodigoIdentificacao("IND_NAT_RET", 2, true);
        private readonly NumericoPeriodo _periodoRecebimentoERetencao = new NumericoPeriodo("PR_REC_RET", true);
        private readonly Numerico _valorRetencao = new Numerico("VL_RET_APU", 19, true);
        private readonly Numerico _valorRetencaoDeduzida = new Numerico("VL_RET_DED", 19, true);
        private readonly Numerico _valorRetencaoUtilizadaPedidoRestit = new Numerico("VL_RET_PER", 19, true);
        private readonly Numerico _valorRetencaoUtilizadaDeclaracaoComp = new Numerico("VL_RET_DCOMP", 19, true);
        private readonly Numerico _valorSaldoRetencao = new Numerico("SLD_RET", 19, true);

        public Registro1300(IContribStore storeContrib) : base("1300")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }
        private void AddiFields()
        {
            AddField(_indNaturezaRetencao);
            AddField(_periodoRecebimentoERetencao);
            AddField(_valorRetencao);
            AddField(_valorRetencaoDeduzida);
            AddField(_valorRetencaoUtilizadaPedidoRestit);
            AddField(_valorRetencaoUtilizadaDeclaracaoComp);
            AddField(_valorSaldoRetencao);

        }

        /// <summary>
        /// An empty PisCofins1300Records yields no lines. For each record, all seven Value setters
        /// run before AppendLine, so a written line takes its values from one record; a new field
        /// must be assigned here as well as registered, or it is not set from the record.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var registro1300 in _storeContrib.PisCofins1300Records)
            {
                _indNaturezaRetencao.Value = registro1300.NaturezaRetencaoFonteEnum;
                _periodoRecebimentoERetencao.Value = registro1300.Periodo;
                _valorRetencao.Value = registro1300.ValorTotalRetencao;
                _valorRetencaoDeduzida.Value = registro1300.ValorRetencaoDeduzida;
                _valorRetencaoUtilizadaPedidoRestit.Value = registro1300.ValorRetencaoUtilizadaRestituicao;
                _valorRetencaoUtilizadaDeclaracaoComp.Value = registro1300.ValorRetencaoDeclaracaoCompensacao;
                _valorSaldoRetencao.Value = registro1300.SaldoRetencao;
                AppendLine(stringBuilder);
            }
        }
    }
}
