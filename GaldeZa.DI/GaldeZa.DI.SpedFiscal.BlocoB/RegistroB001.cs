/*
 * Writes the B001 opening record and, when there is matching movement, the block's child records.
 * Movements are filtered to BlocoB.ModelosBlocoB only when the store's BlocoB flag is set. The
 * indicator is then written, 0 with movement and 1 without. Child records follow in Registros
 * order, with log and progress messages before and after each.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.SpedFiscal.Utils;
using TaxOne.Tipos;
using TaxOne.Tipos.Log;
using System.Linq;

namespace GaldeZa.DI.SpedFiscal.BlocoB
{
    public class RegistroB001 : RegistroAbertura
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly ILog _log = LogFactory.GetLog<RegistroB001>();
        
        public RegistroB001(IFiscalStore fiscalStore) : base("B001")
        {
            _fiscalStore = fiscalStore;
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var temAIIM = false;
            // When BlocoB is false, temAIIM stays false, so the block is written as empty whatever
            // the movements.
            if (_fiscalStore.BlocoB)
                temAIIM = !(_fiscalStore.Movimentos.SomenteModelos(BlocoB.ModelosBlocoB)).IsEmpty();

            AppendLineIndicadorMovimento(stringBuilder, (short) (temAIIM ? 0: 1));
            // Returning here leaves only the opening line, and no child record is written.
            if (!temAIIM)
                return;

            foreach (var registro in Registros)
            {
                _log.InfoFormat("[{0}] Inicio", registro.NumeroRegistro);
                ProgressoUtilsSingleton.Instance.ReportarProgresso("Arquivo Magético", $"[{registro.NumeroRegistro}] Inicio");
                registro.Append(stringBuilder);
                _log.InfoFormat("[{0}] Fim", registro.NumeroRegistro);
                ProgressoUtilsSingleton.Instance.ReportarProgresso("Arquivo Magético", $"[{registro.NumeroRegistro}] Fim");
            }
        }
    }
}
