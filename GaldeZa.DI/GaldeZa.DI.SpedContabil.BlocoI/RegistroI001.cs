/*
 * Writes an indicator line for block I, then appends each child record, logging the start and end
 * of each one. The constructor builds fourteen children on the same store. Append then walks
 * Registros, which holds the children registered in AddRecords. The order of the AddRecord calls
 * is the order the block's lines come out.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.Dominio.SpedContabil;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.SpedContabil.BlocoI
{
    public class RegistroI001 : RegistroAbertura
    {
        public RegistroI001(IContabilStore contabilStore) : base("I001")
        {
            AddRecords(contabilStore);
        }

        /// <summary>
        /// Each child gets the same store and reads its data from it when appended, so moving a
        /// call here moves that record's lines in the output.
        /// </summary>
        private void AddRecords(IContabilStore contabilStore)
        {
            this.AddRecord(new RegistroI010(contabilStore));
            this.AddRecord(new RegistroI012(contabilStore));
            this.AddRecord(new RegistroI015(contabilStore));
            this.AddRecord(new RegistroI030(contabilStore));
            this.AddRecord(new RegistroI050(contabilStore));
            this.AddRecord(new RegistroI075(contabilStore));
            this.AddRecord(new RegistroI100(contabilStore));
            this.AddRecord(new RegistroI150(contabilStore));
            this.AddRecord(new RegistroI200(contabilStore));
            this.AddRecord(new RegistroI300(contabilStore));
            this.AddRecord(new RegistroI350(contabilStore));
            this.AddRecord(new RegistroI500(contabilStore));
            this.AddRecord(new RegistroI510(contabilStore));
            this.AddRecord(new RegistroI550(contabilStore));
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            ILog log = LogFactory.GetLog($"BLOCO {_registro.Value.ToString()[0]}");
            log.Info($"Inicio de Abertura");
            // The indicator line is written before the loop, so it comes before every child line.
            AppendLineIndicadorMovimento(stringBuilder, 0);

            foreach (var record in Registros)
            {
                log.Info($"[{record.NumeroRegistro}] Inicio");
                // Children are appended with no parent key, so each one works only from its own
                // store.
                record.Append(stringBuilder);
                log.Info($"[{record.NumeroRegistro}] Fim");

            }
            log.Info($"Final de Abertura");

        }
    }
}
