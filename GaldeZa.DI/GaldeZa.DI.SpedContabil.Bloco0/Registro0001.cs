/*
 * Opens block 0. The constructor creates Registro0007 and then Registro0035 from the same store.
 * Append writes the opening line with an indicator argument of 0, then asks each child to write
 * itself, logging start and end messages around the whole block and around each child.
 */
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.SpedContabil.Bloco0
{
    public class Registro0001 : RegistroAbertura
    {
        private IContabilStore contabilStore;

        public Registro0001(IContabilStore contabilStore) : base("0001")
        {
            this.contabilStore = contabilStore;
            AddRecords();
        }

        private void AddRecords()
        {
            AddRecord<Registro0007>(new Registro0007(contabilStore));

            AddRecord<Registro0035>(new Registro0035(contabilStore));
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The logger name uses the first character of the record code's text, so a code of
            // "0001" yields "BLOCO 0".
            ILog log = LogFactory.GetLog($"BLOCO {_registro.Value.ToString()[0]}");
            log.Info($"Inicio de Abertura");

            AppendLineIndicadorMovimento(stringBuilder, 0);

            foreach (var registro in Registros)
            {
                log.Info($"[{registro.NumeroRegistro}] Inicio");
                registro.Append(stringBuilder);
                log.Info($"[{registro.NumeroRegistro}] Fim");
            }
            log.Info($"Final de Abertura");

        }
    }
}
