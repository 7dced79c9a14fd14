/*
 * Writes the opening line of block C with a movement indicator and then, only when there is
 * something to report, has each child record in Registros append its own lines. The indicator is 0
 * when the fiscal store holds movements of the block C models that pass the cancellation filter,
 * and 1 otherwise. A company that is not an ICMS contributor, while block B is being generated,
 * always gets 1. Each child's start and end are logged and reported as progress.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using System.Linq;
using GaldeZa.DI.SpedFiscal.Utils;
using GaldeZa.Tipos;
using GaldeZa.DI.Sped.Registros;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC001 : RegistroAbertura
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly ILog _log = LogFactory.GetLog<RegistroC001>();

        public RegistroC001(IFiscalStore fiscalStore) : base("C001")
        {
            _fiscalStore = fiscalStore;
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var existeMovimentoDoblocoC = !_fiscalStore.Movimentos.SomenteModelos(BlocoC.ModelosBlocoC).SomenteNaoCanceladosMenosOComSituacaoCancelada().IsEmpty();

            // Se a empresa não for contribuinte do ICMS e estiver na geração do bloco B, indica se dados serão apresentados neste bloco
            if (_fiscalStore.Estabelecimento.EmpresaNaoContribuinteICMS && _fiscalStore.BlocoB)
                existeMovimentoDoblocoC = false;

            AppendLineIndicadorMovimento(stringBuilder, (short)(existeMovimentoDoblocoC ? 0 : 1));

            // When this returns, the block holds only its opening line, and none of the records in
            // Registros are asked to write.
            if (!existeMovimentoDoblocoC)
                return;

            foreach (IRegistro registro in Registros)
            {
                _log.InfoFormat("[{0}] Inicio", registro.NumeroRegistro);
                ProgressoUtilsSingleton.Instance.ReportarProgresso("Arquivo Magético", $"[{registro.NumeroRegistro}] Inicio", 0, 0);

                registro.Append(stringBuilder);

                _log.InfoFormat("[{0}] Fim", registro.NumeroRegistro);
                ProgressoUtilsSingleton.Instance.ReportarProgresso("Arquivo Magético", $"[{registro.NumeroRegistro}] Fim", 0, 0);
            }
        }
    }
}
